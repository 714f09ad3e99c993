using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GH1x00Configurator.GUI;

namespace GH1x00Configurator.Tests.Shared
{
    /// <summary>
    /// The one main window of a test run, shown as Program.Main shows it. A process can build only
    /// one MainForm (the map plug-in's control goes with the first), so every test that needs the
    /// main window takes it from here; it stays open until the run ends.
    /// </summary>
    public static class MainWindow
    {
        private static MainForm form;

        public static MainForm Form
        {
            get
            {
                if (form == null)
                {
                    // The test runner shadow-copies the program; ConfigManager reads data/ beside it.
                    string data = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "data");
                    string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
                    if (data != source)
                    {
                        Directory.CreateDirectory(data);
                        File.Copy(Path.Combine(source, "DefaultConfiguration.xml"), Path.Combine(data, "DefaultConfiguration.xml"), true);
                    }
                    // Shown on screen, not minimised to the tray.
                    AppConfig.Default.MinimizeToTrayAfterStart = false;
                    // Posts of background work (AsyncOperation) come back through the message loop.
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    form = new MainForm();
                    form.Show();
                    WaitFor(() => false, 300);
                }
                return form;
            }
        }

        /// <summary>
        /// Runs the window's events until the condition holds or the time is up.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }
    }
}
