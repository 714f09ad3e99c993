using System;
using System.IO;

namespace GH1x00Configurator.DataStorage
{
    /// <summary>
    /// Opens a shared settings or data file up to every user of the computer, so that a file one
    /// user created can be written by the others.
    /// </summary>
    public static class FilePermisionsGranter
    {
        public static void GrantPermisions(string path)
        {
            File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // rw for owner, group and others
                System.Diagnostics.Process chmod = System.Diagnostics.Process.Start(
                    new System.Diagnostics.ProcessStartInfo("chmod", "666 \"" + path + "\"") { UseShellExecute = false });
                chmod.WaitForExit();
            }
        }
    }
}
