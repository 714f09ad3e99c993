using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace GH1x00Configurator.Common
{
    /// <summary>
    /// Ends other programs.
    /// </summary>
    public static class ProcessManager
    {
        /// <summary>
        /// Ends every running process of the program file named, e.g. "MapPoint.exe".
        /// </summary>
        /// <param name="exeName">The program's file name; the extension may be left out.</param>
        /// <param name="waitForExit">Wait until each process has ended.</param>
        /// <returns>True if at least one process was ended.</returns>
        public static bool Terminate(string exeName, bool waitForExit)
        {
            bool terminated = false;
            foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(exeName)))
            {
                using (process)
                {
                    try
                    {
                        process.Kill();
                        if (waitForExit)
                            process.WaitForExit();
                        terminated = true;
                    }
                    catch (Win32Exception)
                    {
                        // Not ours to end, or already ending.
                    }
                    catch (InvalidOperationException)
                    {
                        // Ended meanwhile.
                    }
                }
            }
            return terminated;
        }
    }
}
