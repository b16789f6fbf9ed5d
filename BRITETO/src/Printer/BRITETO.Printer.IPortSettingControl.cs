using System.Windows.Forms;
using BRITETO.EntLib.Ports;

namespace BRITETO.Printer
{
    /// <summary>
    /// 端口设备设置控件
    /// </summary>
    public interface IPortSettingControl : IContainerControl
    {
        /// <summary>
        /// 获取与设置端口设置
        /// </summary>
        IPortSettings PortSettings { get; set; }
    }
}
