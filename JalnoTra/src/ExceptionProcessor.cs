/*
 * Provides shared default service instances and an exception handler that shows and logs errors.
 * CurrentProvider's static fields are created once and can be replaced by assignment.
 * CurrentExceptionHandler takes its message text and action flags from an ExceptionData; any other
 * exception is shown and then logged. ShowMessage uses the sender's own IShowMessage when it has
 * one and a MessageBox otherwise. Failures while showing a message go to the log, and a failure of
 * that log write is ignored.
 */
using System;
using System.Windows.Forms;
using BRITETO.ProvideBase;

namespace JalnoTra
{
    public static class CurrentProvider
    {
        public static ILogger Logger = new BRITETO.ProvideBase.BaseLogger();
        public static IProfile Profile = new BaseProfile();
        public static IExceptionHandler ExceptionHandler = new CurrentExceptionHandler();
    }
    public class CurrentExceptionHandler : IExceptionHandler
    {
        public CurrentExceptionHandler()
        {
            // The handler writes to its own BaseLogger and not to CurrentProvider.Logger.
            logger = new BaseLogger(
                BaseLogger.CombineLogFileFullName("", "Error", "log", true, 0));
        }
        private ILogger logger;

        #region IExceptionHandler 成员

        public void ProcessException(object sender, Exception ex)
        {
            if (ex is ExceptionData)
            {
                ProcessException(sender, ex, ((ExceptionData)ex).Message, ((ExceptionData)ex).ExceptionAction);
                return;
            }
            // The check is by type name only, so a type with either name from any namespace
            // matches. Such exceptions return with no message and no log entry.
            if (ex.GetType().Name == "OutOfMemoryException" || ex.GetType().Name == "AccessViolationException")
                return;
            // The message appears before the log write, so a failed write produces a second
            // message.
            ShowMessage(sender, ex.Message);
            try
            {
                logger.WriteExceptionInfo(ex);
            }
            catch (Exception exception)
            {
                ShowMessage(sender, JalnoTra.MyResources.WriteErrorLog + exception.Message);
            }
        }

        /// <summary>
        /// The flags combine: Prompt shows the message and BackGround logs the exception. With both
        /// set the message comes first, and with neither set nothing happens.
        /// </summary>
        public void ProcessException(object sender, Exception ex, string message, ExceptionAction exceptionAction)
        {
            if ((exceptionAction & ExceptionAction.Prompt) == ExceptionAction.Prompt)
            {
                ShowMessage(sender, message);
            }

            if ((exceptionAction & ExceptionAction.BackGround) == ExceptionAction.BackGround)
            {
                try
                {
                    logger.WriteExceptionInfo(ex);
                }
                catch (Exception exception)
                {
                    ShowMessage(sender, JalnoTra.MyResources.WriteErrorLog + exception.Message);
                }
            }
        }

        #endregion
        private void ShowMessage(object sender, string message)
        {
            try
            {
                if (sender is IShowMessage)
                    ((IShowMessage)sender).ShowMessage(message);
                else
                    MessageBox.Show(message);
            }
            catch (Exception e)
            {
                // This nested try keeps a logging failure in the fallback path from escaping the
                // handler.
                try
                {
                    logger.WriteExceptionInfo(e);
                }
                catch { }
            }
        }
    }
}
