using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// Application.OpenForms is shared by every test class, so the classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs a step of a form on the test thread while a timer handles each window the step opens
    /// (message boxes and modal dialogs): the test's handler may drive it, then it is closed.
    /// The texts of the message boxes are kept, in order.
    /// </summary>
    public static class Ui
    {
        public static List<string> Dismiss(Action action, Action<Form> onDialog = null)
        {
            var before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var seen = new HashSet<Form>();
            var texts = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (before.Contains(form) || !seen.Add(form))
                            continue;
                        KeepMessage(form, texts);
                        // Driven after this tick returns, so the timer goes on ticking for the
                        // windows that the handler opens in turn.
                        form.BeginInvoke((Action)(() =>
                        {
                            if (onDialog != null && form.GetType().DeclaringType != typeof(MessageBox))
                                onDialog(form);
                            if (!form.IsDisposed)
                                form.Close();
                        }));
                    }
                };
                timer.Start();
                action();
                timer.Stop();
            }
            return texts;
        }

        private static void KeepMessage(Form form, List<string> texts)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (text != null)
                texts.Add((string)text.GetValue(form));
        }
    }
}
