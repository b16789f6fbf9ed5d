using System;
using System.Windows.Forms;

namespace JalnoTra
{
    public static class Program
    {
        /// <summary>
        /// The role switch from the command line: "-Factory", "-Dealer", "-Technical",
        /// "-Customer", "-RAD" or "-DQA"; empty without one.
        /// </summary>
        public static string ProgramType = "";

        /// <summary>
        /// Set by the language handlers before they close the main window, so it opens again.
        /// </summary>
        public static bool isRun;

        public static bool isBRITETOPrinterTest;

        public static bool isUS;

        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                ProgramType = args[0];
            }
            Application.EnableVisualStyles();
            // An error that no handler catches goes to the shared handler: a message and the error log.
            Application.ThreadException += (sender, e) => CurrentProvider.ExceptionHandler.ProcessException(sender, e.Exception);
            do
            {
                Application.Run(new FormFunctionTest(args));
            }
            while (isRun);
        }
    }
}
