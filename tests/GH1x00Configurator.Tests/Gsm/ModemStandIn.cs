using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace GH1x00Configurator.Tests.Gsm
{
    /// <summary>
    /// Starts the GSM modem stand-in (stubs/modem/modem.py) behind socat on a pseudo-terminal of
    /// its own, with its own inbox and sent files, and stops it on Dispose. With a null program
    /// line the pty is served by a program that answers nothing.
    /// </summary>
    public sealed class ModemStandIn : IDisposable
    {
        private readonly Process socat;
        private readonly string folder;

        public ModemStandIn(string arguments = "", bool silent = false)
        {
            folder = Path.Combine(Path.GetTempPath(), "gh-modem-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Port = Path.Combine(folder, "tty");
            InboxFile = Path.Combine(folder, "inbox");
            SentFile = Path.Combine(folder, "sent");
            File.WriteAllText(InboxFile, string.Empty);
            string program = silent ? "sleep 30" : string.Format("python3 {0} --inbox {1} --sent {2} {3}",
                Path.Combine(RepositoryRoot, "stubs", "modem", "modem.py"), InboxFile, SentFile, arguments).Trim();
            socat = Process.Start(new ProcessStartInfo("socat", "PTY,link=" + Port + ",raw,echo=0 EXEC:\"" + program + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true
            });
            for (int i = 0; i < 100 && !File.Exists(Port); i++)
            {
                Thread.Sleep(50);
            }
        }

        public string Port { get; private set; }

        public string InboxFile { get; private set; }

        public string SentFile { get; private set; }

        public static string RepositoryRoot
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "stubs", "modem", "modem.py")))
                {
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                }
                return dir;
            }
        }

        /// <summary>
        /// Delivers an incoming SMS to the stand-in.
        /// </summary>
        public void Receive(string sender, string text)
        {
            File.AppendAllText(InboxFile, sender + " " + text + "\n");
        }

        /// <summary>
        /// The lines "recipient\ttext" of the messages sent so far.
        /// </summary>
        public string[] Sent()
        {
            return File.Exists(SentFile) ? File.ReadAllLines(SentFile) : new string[0];
        }

        /// <summary>
        /// Waits until the condition holds (true) or the time is up (false).
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            for (int waited = 0; waited < milliseconds; waited += 50)
            {
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(50);
            }
            return condition();
        }

        public void Dispose()
        {
            if (!socat.HasExited)
            {
                socat.Kill();
                socat.WaitForExit(5000);
            }
            socat.Dispose();
            try
            {
                Directory.Delete(folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
