using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.Common.GUI.Conn;
using GH1x00Configurator.GUI;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Tests.Gsm;
using GH1x00Configurator.Tests.Shared;
using Xunit;

namespace GH1x00Configurator.Tests.Maps
{
    /// <summary>
    /// The map and geofence tests' hold on the run's main window (Shared.MainWindow, with the
    /// MapPoint plug-in from Mapping/ on its stand-in), with helpers that reach the parts they check.
    /// </summary>
    public sealed class MainFormFixture
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public MainFormFixture()
        {
            // Windows of earlier tests may still be hooked to the program's singletons.
            WindowHooks.Unhook(control => control.IsDisposed);
            UseUiContext();
            MainWindow.WaitFor(() => MainWindow.Form.Visible);
        }

        public MainForm Form
        {
            get { return MainWindow.Form; }
        }

        public IMap Map
        {
            get { return MapManager.Default.Maps["MapPoint"]; }
        }

        /// <summary>
        /// The stand-in's control inside the plug-in's map control.
        /// </summary>
        public Control MapControl
        {
            get { return Map.MapControl.Controls[0]; }
        }

        /// <summary>
        /// The stand-in's map (MapPoint.Map).
        /// </summary>
        public object StandIn
        {
            get { return Get(MapControl, "ActiveMap"); }
        }

        public int Shapes
        {
            get { return (int)Get(Get(StandIn, "Shapes"), "Count"); }
        }

        public int Pushpins
        {
            get
            {
                int count = 0;
                foreach (object dataSet in (IEnumerable)Get(StandIn, "DataSets"))
                {
                    count += ((ICollection)Get(dataSet, "Pushpins")).Count;
                }
                return count;
            }
        }

        /// <summary>
        /// Posts of background work (AsyncOperation) then come back through the message loop.
        /// </summary>
        public static void UseUiContext()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        /// <summary>
        /// A property or field of any visibility.
        /// </summary>
        public static object Get(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                PropertyInfo property = type.GetProperty(name, Members | BindingFlags.DeclaredOnly);
                if (property != null)
                    return property.GetValue(target, null);
                FieldInfo field = type.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static object Call(object target, string name, params object[] arguments)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, Members | BindingFlags.DeclaredOnly);
                if (method != null)
                    return method.Invoke(target, arguments);
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        /// <summary>
        /// Presses the left button at one pixel of the map, drags to another and lets go.
        /// </summary>
        public void Drag(int x1, int y1, int x2, int y2)
        {
            Call(MapControl, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
            Call(MapControl, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
            Call(MapControl, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
        }

        /// <summary>
        /// The latitude and longitude the stand-in shows at a pixel.
        /// </summary>
        public double[] LocationAt(int x, int y)
        {
            object location = Call(StandIn, "XYToLocation", x, y);
            return new[] { (double)Get(location, "Latitude"), (double)Get(location, "Longitude") };
        }

        /// <summary>
        /// Connects the modem stand-in as the main window does; the window asks whether to move
        /// the modem's messages to the computer, and No is answered.
        /// </summary>
        public static bool ConnectModem(ModemStandIn modem)
        {
            GsmSerialPortConfig config = new GsmSerialPortConfig();
            config.PortName = modem.Port;
            using (Answer("No"))
            {
                return ConnHandler.ModemConnHandler.Connect(config);
            }
        }

        /// <summary>
        /// Clicks a button of one of these texts (e.g. "Yes") in each modal window that opens,
        /// until the returned object is disposed.
        /// </summary>
        public static IDisposable Answer(params string[] buttonTexts)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    foreach (Control control in form.Controls)
                    {
                        if (form.Modal && control is Button && Array.IndexOf(buttonTexts, control.Text.Replace("&", "")) >= 0)
                        {
                            ((Button)control).PerformClick();
                            return;
                        }
                    }
                }
            };
            timer.Start();
            return timer;
        }
    }
}
