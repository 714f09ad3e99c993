/*
 * Reads the connected device's IMEI, firmware version and battery state on a background thread and
 * shows them in a read-only dialog. The read starts when the form is first shown and again on each
 * Refresh click. DoWork stores its results in the _tmp fields and reports 33, 66 and 100 percent.
 * RunWorkerCompleted then runs on the UI thread and copies those fields into the text boxes and
 * the charge bar. A failed step is passed to the UI thread through OnError, which overwrites the
 * battery fields with the "no response" state; it does not stop the read.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using GH1x00Configurator.GPS;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator.GUI
{
    public partial class DeviceInfoForm : Form
    {
        /// <summary>
        /// Parameterless delegate passed to Control.Invoke so that OnError runs on the UI thread
        /// when called from the worker thread.
        /// </summary>
        private delegate void OnErrorDelegate();

        #region Private Members
        /// <summary>
        /// Holds the exception caught in DoWork. It stays null when no step threw, and no later
        /// Refresh resets it.
        /// </summary>
        private Exception _error;

        /// <summary>
        /// Written by the worker thread and read by RunWorkerCompleted on the UI thread. The fields
        /// are reused, so values from a previous read stay in place when a later step fails.
        /// </summary>
        private String _tmpIMEI;
        private System.Version _tmpVersion;
        private int _tmpBatteryStatus;
        private int _tmpBatteryLevel;
        #endregion

        public DeviceInfoForm()
        {
            InitializeComponent();

            // ReportProgress throws unless this is enabled, so it has to be set before the first
            // RunWorkerAsync.
            this.mainBackgroundWorker.WorkerReportsProgress = true;
            this.mainBackgroundWorker.DoWork += new DoWorkEventHandler(mainBackgroundWorker_DoWork);
            this.mainBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(mainBackgroundWorker_RunWorkerCompleted);
            this.mainBackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(mainBackgroundWorker_ProgressChanged);
        }

        public Exception Error
        {
            get { return _error; }
        }

        private void mainBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = sender as BackgroundWorker;

            GpsSerialPort gps = GpsSerialPort.Instance;
            OpCompletionStatus status = OpCompletionStatus.COMPLETED_SUCCESS;

            // Sprobuj odczytac parametry urzadzenia
            try
            {
                _tmpIMEI = gps.GetIMEI();
                CheckStatus(status);
                // The values 33, 66 and 100 mark the three reads; ProgressChanged hides the bar
                // only when it reaches 100.
                bw.ReportProgress(33);
                // Firmware Version
                _tmpVersion = gps.GetVersion();
                CheckStatus(status);
                bw.ReportProgress(66);
                // Battery status (level + charge status)
                status = gps.GetBatteryStatus(out _tmpBatteryStatus, out _tmpBatteryLevel);
                // Sprobuj odczytac stan baterii przez kilka sekund.
                // Pomiar stanu baterii odbywa sie w tle i moze sie nie udac za pierwszym razem.
                if (status == OpCompletionStatus.BAT_MEAS_IN_PROGRESS)
                {
                    // Allows up to five retries two seconds apart, about ten seconds at most. A
                    // success sets trials to 0 and ends the loop. For example, if the third retry
                    // succeeds, trials goes 5, 4, 3 and then 0, after about six seconds. If no
                    // retry succeeds, the last status falls through to CheckStatus.
                    int trials = 5;
                    do
                    {
                        Thread.Sleep(2000);
                        status = gps.GetBatteryStatus(out _tmpBatteryStatus, out _tmpBatteryLevel);
                        if (status == OpCompletionStatus.COMPLETED_SUCCESS)
                            trials = 0;
                        else
                            trials--;
                    }
                    while (trials > 0);
                }
                CheckStatus(status);
                bw.ReportProgress(100);
            }
            catch (Exception ex)
            {
                // Keeps the exception for the Error property and marks the battery as not
                // responding. RunWorkerCompleted still runs afterwards, because the exception
                // never leaves DoWork.
                _error = ex;
                this.Invoke(new OnErrorDelegate(OnError));
            }
        }

        private void mainBackgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so the controls can be set directly.
            mainProgressBar.Value = e.ProgressPercentage;
            // Ukryc progress bar jesli konczy sie proces
            if (mainProgressBar.Value == 100)
            {
                mainProgressBar.Visible = false;
            }
            else
            {
                // Shown again for a read started by Refresh.
                mainProgressBar.Visible = true;
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns, whether or not a step failed, and shows
        /// whatever the _tmp fields hold at that moment.
        /// </summary>
        private void mainBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ConfigManager manager = ConfigManager.Instance;
            // A profile with a matching IMEI names both the group box and the profile box. With no
            // match, the group box title is cleared but profileTextBox keeps its earlier text.
            Profile profile = Profiles.Instance.FindByImei(_tmpIMEI);
            if (profile != null)
            {
                string profileName = profile.Name;
                this.mainGroupBox.Text = profileName;
                this.profileTextBox.Text = profileName;
            }
            else
                this.mainGroupBox.Text = String.Empty;
            // IMEI
            this.imeiTextBox.Text = _tmpIMEI;
            // Version
            this.versionTextBox.Text = _tmpVersion != null ? _tmpVersion.ToString() : String.Empty;
            // Codes 0 to 4 map to resource strings, and 4 is also the value OnError sets. Any
            // other value leaves the previous text in place.
            switch (_tmpBatteryStatus)
            {
                case 0:
                    this.batteryStatusTextBox.Text = Resources.BatteryIsPowered;
                    break;
                case 1:
                    this.batteryStatusTextBox.Text = Resources.BatteryConnectedNotPowered;
                    break;
                case 2:
                    this.batteryStatusTextBox.Text = Resources.BatteryNotConnected;
                    break;
                case 3:
                    this.batteryStatusTextBox.Text = Resources.BatteryPowerFault;
                    break;
                case 4:
                    this.batteryStatusTextBox.Text = Resources.BatteryNotResponse;
                    break;
            }
            // A connected but unpowered battery (status 1) that reports level 0 is shown as level
            // 1, so the charge bar is not drawn empty in that state.
            if (_tmpBatteryStatus == 1 && _tmpBatteryLevel == 0) _tmpBatteryLevel = 1;
            batteryChargeBar.Value = _tmpBatteryLevel;
        }

        private void DeviceInfoForm_Shown(object sender, EventArgs e)
        {
            // Because the read starts here and not in the constructor, the dialog is already
            // visible while the read runs.
            mainBackgroundWorker.RunWorkerAsync();

            closeButton.Select();
        }

        private void CheckStatus(OpCompletionStatus status)
        {
            if (status != OpCompletionStatus.COMPLETED_SUCCESS)
            {
                // Invoke blocks the worker thread until OnError has finished on the UI thread.
                this.Invoke(new OnErrorDelegate(OnError));
            }
        }

        private void OnError()
        {
            _tmpBatteryStatus = 4;
            _tmpBatteryLevel = 0;
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // RunWorkerAsync throws InvalidOperationException while a read is still running;
                // the empty catch makes a click during a read do nothing.
                mainBackgroundWorker.RunWorkerAsync();
            }
            catch
            { ; }
        }
    }
}
