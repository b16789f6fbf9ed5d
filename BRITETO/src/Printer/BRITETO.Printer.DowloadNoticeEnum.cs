namespace BRITETO.Printer
{
    /// <summary>
    /// Picks the payload of a download. Fonts also covers firmware, since
    /// Command.FONT_PREPARE_DOWNLOAD is documented as preparing a firmware download.
    /// </summary>
    public enum DownloadType
    {
        Fonts = 0,
        /// <summary>
        /// Image downloads add six packets to the CountPackets total.
        /// </summary>
        Images = 1
    }
    /// <summary>
    /// 下载事件类型
    /// </summary>
    public enum DownloadNoticeEventType
    {
        /// <summary>
        /// <para>计算包数时被触发,参数为所有下载文件时计算的总包数，</para>
        /// <para>若是图片下载将追加上6个(5各将下载指定的ID及5个图片的包数)</para>
        /// </summary>
        CountPackets,
        /// <summary>
        /// <para>打开端口前触发，可以通过引用参数ignoreOpenPort来指定是否需端口打开，</para>
        /// <para>为true则不会先打开串口，即内部不会去打开端口</para>
        /// </summary>
        OpenPort,
        /// <summary>
        /// 下载开始时触发 打开端口成后
        /// </summary>
        StartDownload,
        /// <summary>
        /// 一个包下载后触发，带有下载后的包数
        /// </summary>
        Downloading,
        /// <summary>
        /// 完成一个包的下载后触发
        /// </summary>
        CompleteOnePacket,
        /// <summary>
        /// 下载完成成功时触发
        /// </summary>
        DownloadCompleteSuccessful,
        /// <summary>
        /// 下载完成失败时触发
        /// </summary>
        DownloadCompleteFailed,
        /// <summary>
        /// 下载停止时触发
        /// </summary>
        StopDownload,
        /// <summary>
        /// 下载完成后关闭端口时触发
        /// </summary>
        ClosePort,
        /// <summary>
        /// <para>部分机型下载固件或图片成功时，将重启后才能使新固件起作用</para>
        /// <para>也就是发送Restart指令后触发</para>
        /// </summary>
        DownloadCompleteSuccessfulAndRestart,

        /// <summary>
        /// 下载过程中产生的错误
        /// </summary>
        Error
    }
}
