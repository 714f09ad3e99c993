using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using log4net;
using GH1x00Configurator;
using GH1x00Configurator.Common;
using GH1x00Configurator.Configuration;
using GH1x00Configurator.DataStorage;
using GH1x00Configurator.GSM;
using GH1x00Configurator.GUI;
using Jalterex.Localization;
using Jalterex.Windows.Forms;

namespace GH1x00Configurator
{
	internal static class Program
	{
		// The delegate must have the same signature as the method we want to call.
		private delegate void LogAndShowExceptionHandler(Exception exception, bool isTerminating);
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Gets a guid for this application
		/// </summary>
		public static readonly System.Guid TRACK_ASSISTANT_GUID = new System.Guid("{ 0xd6dcc3db, 0x5918, 0x450f, { 0x91, 0xf8, 0x2b, 0xb0, 0x83, 0xe0, 0x89, 0x41 } }");

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			using (var trackAssistantInstanceRunner = SingleInstanceRunner.Instance)
			{
				SingleInstanceRunner.Instance.Acquire();

				if (!SingleInstanceRunner.Instance.IsAcquired)
				{
					// Show a warning message box
					MessageBox.Show(
						string.Format(CultureInfo.CurrentCulture, Properties.Resources.OneInstanceWarning, Properties.Resources.ProgramNames, Environment.NewLine),
						string.Empty,
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk);

					// Send a message to currently running application so to have it's main form “raised” as foreground window
					IntPtr alreadyRunningApplicationHandle = Common.User32Imports.FindWindow(TRACK_ASSISTANT_GUID.ToString(), null);
					if (alreadyRunningApplicationHandle != IntPtr.Zero)
					{
						// The receiving window is found by the application guid as its class name,
						// so the main form must register under that exact name for this message to
						// reach it.
						Common.User32Imports.SendMessage(alreadyRunningApplicationHandle, 0x401, IntPtr.Zero, IntPtr.Zero);
					}
				}
				else
				{
					// Check if the config file extensions are added to the extensions registry
					if (!FileAssociator.IsExtensionAssociated("tfg"))
					{
						FileAssociator.AddFileExtensionAssociation("tfg", Application.ProductName + " file with single configuration", Application.ExecutablePath);
					}

					if (!FileAssociator.IsExtensionAssociated("afg"))
					{
						FileAssociator.AddFileExtensionAssociation("afg", Application.ProductName + " file with multiple configurations", Application.ExecutablePath);
					}

					AssistantUpdater.CheckUpdateRegister();

					// Catching unhandled exceptions and log them
					AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
					// Catching unhandled exceptions thrown by window message loop handling code
					Application.ThreadException += Application_ThreadException;

					log.InfoFormat("Starting: {0}, Version: {1}", Application.ProductName, Application.ProductVersion);

					try
					{
						DataStorage.StorageAccess.Initialize();

					}
					catch (DataStorageException exception)
					{
						log.Error("Initializing data storage", exception);
						// The dialog appears before any cleanup: Abort ends the program; Retry or
						// Ignore delete the file (if corrupt) and restart.
						LogAndShowException(exception, false);

						// If db file was corrupted, delete that file.
						if (exception.ErrorType == ErrorType.DbCorrupted)
						{
							log.Debug("DB corrupted. Deleting file ...");
							try
							{
								// A failed delete ends the program without a restart, which would
								// only meet the same corrupted storage again.
								DataStorage.StorageAccess.DeleteStorage();
							}
							catch (Exception ex)
							{
								log.Error("Deleting DB file", ex);
								return;
							}
						}

						// Restart application.
						SingleInstanceRunner.Instance.Release();
						// The mutex is released first so the new copy can acquire it; this process
						// stops here and the new copy takes over.
						Application.Restart();
						return;
					}

					// Locating prefered UI language and loading translated resources.
					LocalizedCultureCollection resourcedCultures = new LocalizedCultureCollection(Assembly.GetExecutingAssembly());

					CultureInfo prefUI = new CultureInfo(AppConfig.Default.UICulture);

					// Fixing bad culture values
					if (!resourcedCultures.Contains(prefUI))
					{
						// Reset to the default culture (en).
						AppConfig.Default.UICulture = "en"; // Setting back to default [English]
						prefUI = new CultureInfo(AppConfig.Default.UICulture);
					}

					// Set before MainForm is created so its resources load in the chosen language.
					Thread.CurrentThread.CurrentUICulture = prefUI;

					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);
					Application.Run(new MainForm());
				}

			}
		}

		/// <summary>
		/// Logging thread exceptions description and stack trace.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Program.LogAndShowException(e.Exception, false);
		}

		/// <summary>
		/// Logging unhandled exceptions stack trace
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// This trace is of the handler's own call stack, not of the thrown exception; each
			// deeper frame is indented one more tab.
			System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
			string indent = "";
			for (int i = 0; i < stackTrace.FrameCount; i++)
			{
				System.Diagnostics.StackFrame frame = stackTrace.GetFrame(i);
				log.Fatal(Environment.NewLine);
				log.FatalFormat(indent + "Method: {0}", frame.GetMethod());
				log.FatalFormat(indent + "File: {0}", frame.GetFileName());
				log.FatalFormat(indent + "Line Number: {0}", frame.GetFileLineNumber());
				indent += "\t";
			}

			// ExceptionObject can be any object, not only an Exception, so non-exceptions are only
			// logged.
			if (e.ExceptionObject is Exception)
			{
				// Skipping handling as these object may be the source of the true exception.
				if (e.ExceptionObject is System.ObjectDisposedException)
				{
					log.FatalFormat("ObjectDisposedException: ExceptionObject = {0}; IsTerminating = {1}.", e.ExceptionObject, e.IsTerminating);
					return;
				}
				Program.LogAndShowException((Exception)e.ExceptionObject, e.IsTerminating);
			}
			else
			{
				log.FatalFormat("CurrentDomain_UnhandledException: ExceptionObject = {0}; IsTerminating = {1}.", e.ExceptionObject, e.IsTerminating);
			}

		}

		/// <summary>
		/// Message box showing error and logging exception with its stack trace
		/// </summary>
		/// <param name="exception">An exception occured</param>
		/// <param name="isTerminating">Terminating application</param>
		public static void LogAndShowException(Exception exception, bool isTerminating)
		{
			// If this method is called from a thread that didn't create the form/main window, this code will re-execute itself
			// on the main UI thread.

			if ((MainForm.Default != null) &&
				(MainForm.Default.InvokeRequired))
			{
				// BeginInvoke queues the call on the UI thread and returns at once, so a worker
				// thread is not blocked while the user answers the dialog; the queued call
				// re-enters here with InvokeRequired false.
				MainForm.Default.BeginInvoke(new LogAndShowExceptionHandler(LogAndShowException), exception, isTerminating);
				return;
			}

			// Explanations
			DialogResult result = DialogResult.Abort;
			string errorSummary = String.Format(CultureInfo.InvariantCulture, "{0}:\n\n\t{1}", GH1x00Configurator.Properties.Resources.ErrorMessage, exception.Message);
			string errorAdvice = GH1x00Configurator.Properties.Resources.ErrorUserInstructions;
			string fatalExit = GH1x00Configurator.Properties.Resources.ErrorFatalExit;

			string errorMessage = exception.Message;
			string detailedError = exception.ToString();

			// Exceptions.
			Exception innerException = exception.InnerException;
			// Every inner exception message is appended to the summary on its own indented line,
			// outermost first.
			while (innerException != null)
			{
				errorSummary = String.Format(CultureInfo.InvariantCulture, "{0}\n\t{1}", errorSummary, innerException.Message);
				innerException = innerException.InnerException;
			}

			// Logging to Trace.
			try // not to crash with other exceptions.
			{
				if (isTerminating == true)
				{
					log.Fatal(errorMessage, exception);
				}
				else
				{
					log.Error(errorMessage, exception);
				}
			}
			catch { }

			// Calculating parent of MessageBox.
			IWin32Window parent = null;
			// The dialog gets the main form as owner only when it is visible and on this thread;
			// otherwise it shows without an owner, which also covers errors raised before the form
			// exists.
			if (MainForm.Default != null && MainForm.Default.Visible == true && MainForm.Default.InvokeRequired == false)
			{
				parent = MainForm.Default;
			}

			// COM port error
			if (exception is GsmException)
			{
				// GSM errors give only an OK button, so the result never matches Abort or Ignore
				// and the program continues.
				result = RtlAwareMessageBox.Show(parent, String.Format(CultureInfo.InvariantCulture, "{1}{0}{0}{2}", Environment.NewLine, errorSummary, errorAdvice), String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else // All other exceptions.
			{
				// Ignore is the default button, so pressing Enter keeps the program running.
				result = RtlAwareMessageBox.Show(parent, String.Format(CultureInfo.InvariantCulture, "{1}{0}{0}{2}", Environment.NewLine, errorSummary, errorAdvice), GH1x00Configurator.Properties.Resources.ErrorTitle, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button3);
			}

			// Quiting or ignoring.
			if (result == DialogResult.Abort)
			{
				if (log.IsFatalEnabled) log.Fatal("User has chosen to abort application.");
				try
				{
					// Exit asks the message loops to close; before any loop runs it does nothing,
					// so the process is ended directly. If it throws, control falls through and
					// the method ends as for Retry.
					Application.Exit();
					if (!Application.MessageLoop) Environment.Exit(1);
					return;
				}
				catch { }
			}

			// Retry leads to the same outcome as Ignore: the method returns and the program
			// continues.
			if (result == DialogResult.Ignore)
			{
				if (log.IsInfoEnabled) log.Info("User has chosen to ignore error.");
				return;
			}
		}

	}
}
