using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.GUI.Conn;
using GH1x00Configurator.GPS;
using GH1x00Configurator.GSM;
using GH1x00Configurator.Mapping;

namespace GH1x00Configurator.Tests.Shared
{
    /// <summary>
    /// For tests that build the main window (or other windows that hook the program's singletons):
    /// a disposed window stays subscribed to SMS.Default, GpsSerialPort.Instance, ConfigManager and
    /// the others, and would answer (with dialogs) events raised by later tests.
    /// </summary>
    public static class WindowHooks
    {
        /// <summary>
        /// Takes handlers of windows off the program's long-lived objects (singletons and static
        /// classes), so that later tests do not reach disposed windows, or their questions.
        /// </summary>
        public static void Unhook(Func<Control, bool> which)
        {
            List<object> sources = new List<object> { SMS.Default, GpsSerialPort.Instance, ConfigManager.Instance, AppConfig.Default,
                CommonConfig.Instance, MapManager.Default, typeof(ConnHandler.TrackerConnHandler), typeof(ConnHandler.ModemConnHandler) };
            sources.AddRange(MapManager.Default.Maps.Values);
            foreach (object source in sources)
            {
                object target = source is Type ? null : source;
                BindingFlags kind = (target == null ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type type = target == null ? (Type)source : source.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(kind))
                    {
                        Delegate handlers = field.GetValue(target) as Delegate;
                        if (handlers == null)
                            continue;
                        foreach (Delegate handler in handlers.GetInvocationList())
                        {
                            if (handler.Target is Control && which((Control)handler.Target))
                                handlers = Delegate.Remove(handlers, handler);
                        }
                        field.SetValue(target, handlers);
                    }
                }
            }
        }
    }
}
