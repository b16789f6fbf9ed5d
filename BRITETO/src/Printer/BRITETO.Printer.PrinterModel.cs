using System;

namespace BRITETO.Printer
{
    /// <summary>
    /// 打印机支持类型
    /// </summary>
    public struct dalnerix_printer_model_struct
    {
        /// <summary>
        /// ID
        /// </summary>
        public Int32 id;

        /// <summary>
        /// 厂商
        /// </summary>
        public string manufacture;

        /// <summary>
        /// 型号
        /// </summary>
        public string name;

        /// <summary>
        /// 识别码
        /// </summary>
        public string identity;

        /// <summary>
        /// 说明
        /// </summary>
        public string description;

        /// <summary>
        /// 打印机类型
        /// </summary>
        public Int32 printer_class;

        /// <summary>
        /// 纸宽
        /// </summary>
        public Int32 width;

        /// <summary>
        /// USB 厂商ID
        /// </summary>
        public Int32 vid;

        /// <summary>
        /// USB 产品ID
        /// </summary>
        public Int32 pid;

        /// <summary>
        /// 切纸类型
        /// </summary>
        public byte cut;

        /// <summary>
        /// 切纸空间
        /// </summary>
        public byte cut_spacing;

        /// <summary>
        /// 撕纸距离
        /// </summary>
        public byte tear_spacing;

        /// <summary>
        /// 钱箱输出针脚数
        /// </summary>
        public byte drawer;

        /// <summary>
        /// 蜂鸣器数
        /// </summary>
        public byte beep;

        /// <summary>
        /// 支持页面模式
        /// </summary>
        public byte pagemode;

        /// <summary>
        /// 页面模式打印区域
        /// </summary>
        public string pagemode_area;

        /// <summary>
        /// 条码
        /// </summary>
        public string barcodeset;

        /// <summary>
        /// 位图
        /// </summary>
        public string bitmapmode;

        /// <summary>
        /// 支持字体
        /// </summary>
        public string fonts;

        /// <summary>
        /// 加粗标准字符数
        /// </summary>
        public byte bold;

        /// <summary>
        /// 下划线字符数
        /// </summary>
        public byte underline;

        /// <summary>
        /// 字体最大缩放倍数
        /// </summary>
        public byte max_font_scale_size;

        /// <summary>
        /// 打印精度
        /// </summary>
        public uint dpi;

        /// <summary>
        /// 移动单位
        /// </summary>
        public Single motion_v;

        /// <summary>
        /// 移动单位
        /// </summary>
        public Single motion_h;
    }
}
