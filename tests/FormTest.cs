using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelteRen.Tests
{
    /// <summary>
    /// Runs each test in a new empty working folder, where the program keeps its files.
    /// </summary>
    public abstract class FormTest : IDisposable
    {
        private readonly string oldFolder = Environment.CurrentDirectory;
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected FormTest()
        {
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldFolder;
            Directory.Delete(folder, true);
        }

        protected static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, false)[0];
        }

        /// <summary>
        /// Clicks the button and closes the message box the click shows; returns how many were closed.
        /// </summary>
        protected static int ClickAndCloseMessageBox(Button button)
        {
            Form owner = button.FindForm();
            int closed = 0;
            using (Timer timer = new Timer())
            {
                timer.Interval = 200;
                timer.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open != owner)
                        {
                            open.Close();
                            closed++;
                            return;
                        }
                    }
                };
                timer.Start();
                button.PerformClick();
            }
            return closed;
        }
    }
}
