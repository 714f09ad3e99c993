using System;
using System.Drawing;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Com.Windows.Forms;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.GUI;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Tests.Shared;
using Xunit;

namespace GH1x00Configurator.Tests.Start
{
    /// <summary>
    /// Tools ▸ Options as the main window opens it: OK stores what was changed where the program
    /// reads it, Cancel stores nothing.
    /// </summary>
    [Collection("MainWindow")]
    public class OptionsTests : IDisposable
    {
        // Building controls installs a Windows Forms context on the test thread; later tests of
        // background work must not post to it.
        private readonly SynchronizationContext context = SynchronizationContext.Current;

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(context);
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static OptionsForm Open()
        {
            OptionsForm form = new OptionsForm();
            form.Show(MainWindow.Form);
            // The time zone is on the General tab, whose controls (and binding) exist once shown.
            Field<TabControl>(form, "tabControl").SelectedTab = Field<TabPage>(form, "miscOptionsTabPage");
            MainWindow.WaitFor(() => false, 200);
            return form;
        }

        [Fact]
        public void OkStoresTimeZoneColourAlarmPopupAndModemFlowControl()
        {
            Assert.NotNull(MainWindow.Form);
            using (OptionsForm form = Open())
            {
                Field<ComboBox>(form, "timeZoneComboBox").SelectedValue = 2.0;
                Field<ColorPicker>(form, "trackLineColorPicker").Value = Color.Red;
                Field<CheckBox>(form, "smsPopupOnAlarmCheckbox").Checked = true;
                SerialPortOptionsUserControl modem = Field<SerialPortOptionsUserControl>(form, "gsmModemSerialPortOptionsUserControl");
                Field<ComboBox>(modem, "flowControlComboBox").SelectedValue = (int)Handshake.None;
                Field<Button>(form, "okButton").PerformClick();
            }
            try
            {
                Assert.Equal(2.0, CommonConfig.Instance.TimeOffset);
                Assert.Equal(Color.Red, MapConfig.Default.MapLineColor);
                Assert.Equal(SmsEventType.Alarm, AppConfig.Default.AutomaticallyPopupSmsEvents);
                // What the next start reads: the chosen flow control, and a stamped version, so
                // the first-run block does not put RTS/CTS back.
                GsmSerialPortConfig next = new GsmSerialPortConfig();
                Assert.Equal(Handshake.None, next.Handshake);
                Assert.False(string.IsNullOrEmpty(next.Version));
            }
            finally
            {
                CommonConfig.Instance.TimeOffset = 0;
                MapConfig.Default.MapLineColor = Color.SteelBlue;
                AppConfig.Default.AutomaticallyPopupSmsEvents = SmsEventType.None;
            }
        }

        [Fact]
        public void CancelStoresNothing()
        {
            using (OptionsForm form = Open())
            {
                ComboBox timeZone = Field<ComboBox>(form, "timeZoneComboBox");
                Assert.True(MainWindow.WaitFor(() => timeZone.Focus() && timeZone.Focused));
                timeZone.SelectedValue = 3.0;
                // Leaving the box validates it, as a user moving on to the next setting does.
                ComboBox language = Field<ComboBox>(form, "languageComboBox");
                Assert.True(MainWindow.WaitFor(() => language.Focus() && language.Focused));
                Field<ColorPicker>(form, "trackLineColorPicker").Value = Color.Red;
                Field<Button>(form, "cancelButton").PerformClick();
            }
            Assert.Equal(0.0, CommonConfig.Instance.TimeOffset);
            Assert.Equal(Color.SteelBlue, MapConfig.Default.MapLineColor);
        }
    }
}
