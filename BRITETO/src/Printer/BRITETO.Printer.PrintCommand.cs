namespace BRITETO.Printer
{
    /// <summary>
    /// Codes pair up: each even value is a request and the next odd value is the reply to it.
    /// </summary>
    public enum PrintCommand
    {
        /// <summary>
        /// 下载图像
        /// </summary>
        DOWNLOAD_IMG_CMD = 0x00,

        /// <summary>
        /// 下载图片响应
        /// </summary>
        DOWNLOAD_IMG_RESPONSE = 0x01,

        /// <summary>
        /// 下载字体
        /// </summary>
        DOWNLOAD_FONTS_CMD = 0x02,

        /// <summary>
        /// 下载字体响应
        /// </summary>
        DOWNLOAD_FONTS_RESPONSE = 0x03
    }
}
