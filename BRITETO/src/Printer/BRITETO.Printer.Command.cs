using BRITETO.Printer;

namespace BRITETO.Printer
{
    /// <summary>
    /// 打印机指令类型
    /// </summary>
    public enum Command
    {
        /// <summary>
        /// 准备下载固件
        /// </summary>
        FONT_PREPARE_DOWNLOAD = 0x00,

        /// <summary>
        /// 准备下载图片
        /// </summary>
        IMAGE_QUERY_IMAGES = 0x01,

        /// <summary>
        /// 删除所有图片
        /// </summary>
        IMAGE_DELETE_ALL = 0x02,

        /// <summary>
        /// 删除指定图片
        /// </summary>
        IMAGE_DELETE_ONE = 0x03,

        /// <summary>
        /// 查询剩余空间
        /// </summary>
        IMAGE_QUERY_SPACE = 0x04,

        /// <summary>
        /// 查询总空间
        /// </summary>
        IMAGE_QUERY_TOTAL_SPACE = 0x05,

        /// <summary>
        /// 写入ID和SN
        /// </summary>
        SET_ID_SN = 0x06,

        /// <summary>
        /// 写入ID
        /// </summary>
        SET_ID = 0x07,

        /// <summary>
        /// 写入SN
        /// </summary>
        SET_SN = 0x08,

        /// <summary>
        /// 读取ID
        /// </summary>
        GET_ID = 0x09,

        /// <summary>
        /// 读取SN
        /// </summary>
        GET_SN = 0x0A,

        /// <summary>
        /// 获取设备信息
        /// </summary>
        GET_DEVICE_ID = 0x0B,

        /// <summary>
        /// 打印ID
        /// </summary>
        PRINT_ID = 0x0C,

        /// <summary>
        /// 打印SN
        /// </summary>
        PRINT_SN = 0x0D,

        /// <summary>
        /// 读取厂商信息
        /// </summary>
        GET_FACTORY_INFO = 0x0E,

        /// <summary>
        /// 读取打印机名称
        /// </summary>
        GET_PRINTER_NAME = 0x0F,

        /// <summary>
        /// 读取生产日期
        /// </summary>
        GET_PRODUCE_DATE = 0x10,

        /// <summary>
        /// 写厂商信息
        /// </summary>
        SET_FACTORY_INFO = 0x11,

        /// <summary>
        /// 写打印机名称
        /// </summary>
        SET_PRINTER_NAME = 0x12,

        /// <summary>
        /// 读取MAC地址
        /// </summary>
        GET_MAC = 0x13,

        /// <summary>
        /// 写入MAC地址
        /// </summary>
        SET_MAC = 0x14,

        /// <summary>
        /// TSC写入ID
        /// </summary>
        SET_ID_TSC = 0x15,

        /// <summary>
        /// TSC写入SN
        /// </summary>
        SET_SN_TSC = 0x16,

        /// <summary>
        /// TSC读取ID
        /// </summary>
        GET_ID_TSC = 0x17,

        /// <summary>
        /// TSC读取SN
        /// </summary>
        GET_SN_TSC = 0x18,

        /// <summary>
        /// 打印ID
        /// </summary>
        PRINT_ID_TSC = 0x19,

        /// <summary>
        /// 打印SN
        /// </summary>
        PRINT_SN_TSC = 0x1A,

        /// <summary>
        /// TSC读取厂商信息
        /// </summary>
        GET_FACTORY_INFO_TSC = 0x1B,

        /// <summary>
        /// TSC读取打印机名称
        /// </summary>
        GET_PRINTER_NAME_TSC = 0x1C,

        /// <summary>
        /// TSC写厂商信息
        /// </summary>
        SET_FACTORY_INFO_TSC = 0x1D,

        /// <summary>
        /// TSC写打印机名称
        /// </summary>
        SET_PRINTER_NAME_TSC = 0x1E,

        /// <summary>
        /// 读取AD值
        /// </summary>
        GET_AD = 0x1F,

        /// <summary>
        /// ADFRead
        /// </summary>
        GET_ADF = 0x20,

        /// <summary>
        /// ADFWrite
        /// </summary>
        SET_ADF = 0x21,

        /// <summary>
        /// 18F打开一元钱
        /// </summary>
        SET_OPENPT_US = 0x22,

        /// <summary>
        /// 18F打开人民币
        /// </summary>
        SET_OPENPT_CH = 0x23,

        /// <summary>
        /// 获取硬件版本号
        /// </summary>
        GET_HARDWARE_SETTING = 0x24,

        /// <summary>
        /// 写入硬件版本号
        /// </summary>
        SET_HARDWARE_SETTING = 0x25,

        /// <summary>
        /// 获取打印机状态
        /// </summary>
        PRINTER_STATUS = 0x26,

        /// <summary>
        /// 获取打印开盖和无纸状态
        /// </summary>
        PRINTER_OFFLINE_STATUS = 0x27,

        /// <summary>
        /// 获取打印机错误状态
        /// </summary>
        PRINTER_ERROR_STATUS = 0x28,

        /// <summary>
        /// 查询打印机缺纸状态
        /// </summary>
        GET_PRINTER_PAPER_STATUS = 0x29,

        /// <summary>
        /// 获取硬件拨码值
        /// </summary>
        GET_HARDWARE_DIP = 0x2A,

        /// <summary>
        /// 获取拨码值
        /// </summary>
        GET_DIP = 0x2B,

        /// <summary>
        /// 设置拨码值
        /// </summary>
        SET_DIP = 0x2C,

        /// <summary>
        /// 获取接口板名称
        /// </summary>
        GET_INTERFACE_BOARD = 0x2D,

        /// <summary>
        /// 打开出钞提醒声音
        /// </summary>
        SET_OPEN_CUTTED_SOUNDING = 0x2E,

        /// <summary>
        /// 关闭出钞提醒声音
        /// </summary>
        SET_CLOSE_COUTTED_SOUNDING = 0x2F,

        /// <summary>
        /// PPTIIA 设置波特率
        /// </summary>
        SET_PPTIIA_BAUDRATE = 0x30,

        /// <summary>
        /// PPTIIA 设置针密度
        /// </summary>
        SET_PPTIIA_PIN_DENSITY = 0x31,

        /// <summary>
        /// ESC命令打印对齐
        /// </summary>
        ALGINMENT_ESC = 0x32,

        /// <summary>
        /// STAR命令打印对齐
        /// </summary>
        ALGINMENT_STAR = 0x33,
        /// <summary>
        /// 获取头长度
        /// </summary>
        GET_HEAD_LENGTH = 0x34

    }
}
