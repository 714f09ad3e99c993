using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.GUI.Conn;
using GH1x00Configurator.GPS;
using GH1x00Configurator.GSM;
using GH1x00Configurator.GUI;
using GH1x00Configurator.Mapping;
using Xunit;

namespace GH1x00Configurator.Tests.Shared
{
    /// <summary>
    /// The one main window of a test run, shown as Program.Main shows it, for the tests of the
    /// "MainWindow" collection (every test class that needs a main window: xunit orders collections
    /// at random, so the window's hooks must go before any other collection runs). A process can
    /// build only one MainForm (the map plug-in's control goes with the first), and a main window
    /// reacts to tracker and modem connections with modal questions, so when the collection ends
    /// the window is hidden and the windows are taken off the program's shared objects rather than
    /// closed.
    /// </summary>
    [CollectionDefinition("MainWindow")]
    public sealed class MainWindow : ICollectionFixture<MainWindow>, IDisposable
    {
        private const BindingFlags Fields = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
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
                    // Shown on screen, not minimised to the tray, and no modem sought at start.
                    AppConfig.Default.MinimizeToTrayAfterStart = false;
                    AppConfig.Default.AutoConnectModem = false;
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

        public void Dispose()
        {
            if (form == null)
                return;
            form.Hide();
            foreach (Type type in typeof(ConnHandler).GetNestedTypes(Fields))
                Detach(type, null);
            Detach(typeof(ConnHandler), null);
            Detach(typeof(SMS), SMS.Default);
            Detach(typeof(GpsSerialPort), GpsSerialPort.Instance);
            Detach(typeof(ConfigManager), ConfigManager.Instance);
            Detach(typeof(SmsEventObserver), SmsEventObserver.Instance);
            Detach(typeof(MapManager), MapManager.Default);
            Detach(typeof(AppConfig), AppConfig.Default);
        }

        /// <summary>
        /// Removes the window from the fields of a shared object: references to it, and the event
        /// handlers (also in lists of handlers) of it and of the other windows and controls.
        /// </summary>
        private static void Detach(Type type, object owner)
        {
            for (; type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(Fields | BindingFlags.DeclaredOnly))
                {
                    object target = field.IsStatic ? null : owner;
                    if (!field.IsStatic && owner == null)
                        continue;
                    object value = field.GetValue(target);
                    if (value == form)
                        field.SetValue(target, null);
                    else if (value is Delegate)
                        field.SetValue(target, Without((Delegate)value));
                    else if (value is IDictionary)
                        foreach (object list in ((IDictionary)value).Values)
                            RemoveFrom(list as IList);
                    else
                        RemoveFrom(value as IList);
                }
            }
        }

        private static void RemoveFrom(IList handlers)
        {
            if (handlers == null || handlers.IsFixedSize)
                return;
            for (int i = handlers.Count - 1; i >= 0; i--)
            {
                Delegate handler = handlers[i] as Delegate;
                if (handler != null && handler.Target is Control)
                    handlers.RemoveAt(i);
            }
        }

        private static Delegate Without(Delegate handlers)
        {
            Delegate kept = null;
            foreach (Delegate handler in handlers.GetInvocationList())
            {
                if (!(handler.Target is Control))
                    kept = Delegate.Combine(kept, handler);
            }
            return kept;
        }
    }
}
