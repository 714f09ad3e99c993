using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GH1x00Configurator.Tests.Config;
using GH1x00Configurator.Tests.Maps;
using Xunit;

namespace GH1x00Configurator.Tests.Start
{
    /// <summary>
    /// Tools ▸ Check for updates: the update server, here an HTTP listener of the test's own on
    /// 127.0.0.1, is asked for the latest version number.
    /// </summary>
    public class UpdateCheckTests
    {
        /// <summary>
        /// Runs the check and returns the text of the message box it shows.
        /// </summary>
        private static string Check()
        {
            string text = null;
            ProfileTests.WhenShown(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                text = (string)MainFormFixture.Get(f, "msgbox_text");
                f.DialogResult = DialogResult.OK;
            });
            AssistantUpdater.AssistantUpdate();
            return text;
        }

        [Fact]
        public void TheServersVersionIsComparedWithTheRunningOneAndAnUnreachableServerIsAnError()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The program's version: under the test runner Application.ProductVersion, called from
            // the program, reads the program's assembly.
            Version current = typeof(AssistantUpdater).Assembly.GetName().Version;
            string answer = new Version(current.Major + 1, 0).ToString();
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = server.GetContext();
                        byte[] body = Encoding.ASCII.GetBytes(answer + "\n");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // The listener was closed.
                }
            });
            string saved = AppConfig.Default.UpdateServerUrl;
            AppConfig.Default.UpdateServerUrl = "http://127.0.0.1:" + port + "/latest-version.txt";
            try
            {
                Assert.EndsWith(" " + answer + " is available; you have " + current + ".", Check());

                answer = current.ToString();
                Assert.EndsWith(" " + current + " is the latest version.", Check());

                answer = "none";
                Assert.Equal("The update server's answer is not a version number: none", Check());

                server.Close();
                Assert.StartsWith("The update server cannot be reached: ", Check());
            }
            finally
            {
                server.Close();
                AppConfig.Default.UpdateServerUrl = saved;
            }
        }
    }
}
