/*
 * Tests AppUpdate: the version it reports must match the assembly's build version, getHTML must
 * return the body served by a local HTTP listener, and a request to a port with no listener must
 * throw.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace RegSkip.Tests
{
    public class AppUpdateTests
    {
        static int FreePort()
        {
            // Port 0 lets the OS pick a free loopback port; stopping releases it for a test to
            // use.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void ShowVersionInAbout_ReturnsTheBuildVersion()
        {
            Assert.Equal(typeof(AppUpdate).Assembly.GetName().Version.ToString(), AppUpdate.ShowVersionInAbout());
        }

        [Fact]
        public async Task GetHTML_FetchesTheOnlineVersion()
        {
            string prefix = string.Format("http://127.0.0.1:{0}/", FreePort());
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(prefix);
                server.Start();
                // Answers just one request; awaiting it after the assertion surfaces any error
                // raised in the handler.
                Task serve = server.GetContextAsync().ContinueWith(t =>
                {
                    byte[] body = Encoding.UTF8.GetBytes("2.1.0.5");
                    t.Result.Response.OutputStream.Write(body, 0, body.Length);
                    t.Result.Response.Close();
                });

                Assert.Equal(new Version(2, 1, 0, 5), new Version(AppUpdate.getHTML(prefix + "regskip-version.txt")));
                await serve;
            }
        }

        [Fact]
        public void GetHTML_ThrowsWithoutServer()
        {
            // FreePort leaves nothing listening on this port, so the connection fails.
            string url = string.Format("http://127.0.0.1:{0}/regskip-version.txt", FreePort());
            Assert.Throws<WebException>(() => AppUpdate.getHTML(url));
        }
    }
}
