using System.Text;

namespace BRITETO.Printer
{
    /// <summary>
    /// GDS参数存储: the printer's parameters and actions over its text protocol,
    /// ESC FS "&amp; V1 getval|setval|do" followed by the key in quotes, ended by CR LF. A getval
    /// is answered by the value and CR LF.
    /// </summary>
    public class PrinterGDS
    {
        public const string PARA_bt_get_version = "bt_get_version";
        public const string PARA_bt_multiconn = "bt_multiconn";
        public const string PARA_bt_randomaddr = "bt_randomaddr";
        public const string PARA_bt_svcmask = "bt_svcmask";
        public const string DO_bt_para_reset = "bt_para_reset";
        public const string DO_reset_printer = "reset_printer";
        public const string DO_bt_enter_ota = "bt_enter_ota";
        public const string DO_tph_test_page = "tph_test_page";
        public const string DO_configguration_page = "configguration_page";

        private readonly BasePrinter printer;

        public PrinterGDS(BasePrinter printer)
        {
            this.printer = printer;
        }

        private void Send(string text)
        {
            byte[] command = Encoding.ASCII.GetBytes("\u001B\u001C& V1 " + text + "\r\n");
            printer.WriteData(command, command.Length);
        }

        /// <summary>
        /// 读取参数值; empty when the printer does not answer.
        /// </summary>
        public string GetVal(string key)
        {
            Send("getval \"" + key + "\"");
            byte[] reply = new byte[256];
            int length = printer.ReadDataUtilEOF(reply, 0, 0x0A, reply.Length - 1);
            return Encoding.ASCII.GetString(reply, 0, length).TrimEnd('\0', '\n', '\r').Trim('"');
        }

        /// <summary>
        /// 设置参数值; a value that is not a string (a number such as a mask) goes without quotes.
        /// </summary>
        public void SetVal(string key, string value, bool isString = true)
        {
            Send("setval \"" + key + "\" " + (isString ? "\"" + value + "\"" : value));
        }

        /// <summary>
        /// 执行动作
        /// </summary>
        public void DoActive(string key)
        {
            Send("do \"" + key + "\"");
        }
    }
}
