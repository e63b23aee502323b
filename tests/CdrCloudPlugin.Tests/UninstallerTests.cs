extern alias Uninstaller;

using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using Xunit;

namespace CdrCloudPlugin.Tests
{
    using CdrUtil = Uninstaller::CdrCloudPlugin.CdrUtil;
    using HttpRequestUtil = Uninstaller::CdrCloudPlugin.HttpRequestUtil;
    using WindowsProcessUtil = Uninstaller::CdrCloudPlugin.WindowsProcessUtil;

    public class UninstallerTests
    {
        [Fact]
        public void KillProcessEndsARunningProcessByName()
        {
            string dir = TestDirs.Create();
            string exe = Path.Combine(dir, "ccp-test-sleeper");
            File.Copy("/bin/sleep", exe);
            Process.Start("chmod", "+x " + exe).WaitForExit();
            using (Process process = Process.Start(exe, "60"))
            {
                Assert.True(WindowsProcessUtil.IsProcessExists("ccp-test-sleeper"));

                WindowsProcessUtil.KillProcess("ccp-test-sleeper");

                Assert.True(process.WaitForExit(5000));
                Assert.False(WindowsProcessUtil.IsProcessExists("ccp-test-sleeper"));
            }
        }

        [Fact]
        public async Task PostJsonDeliversTheFeedbackToTheListener()
        {
            string url = TestDirs.LocalUrl();
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                Task<string> received = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    byte[] reply = Encoding.UTF8.GetBytes("{\"ok\":true}");
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                    return context.Request.HttpMethod + " " + body;
                });

                string response = HttpRequestUtil.PostJson(url + "uninstall", "{\"reason\":\"不好用\"}");

                Assert.Equal("{\"ok\":true}", response);
                Assert.Equal("POST {\"reason\":\"不好用\"}", await received);
            }
        }

        [Fact]
        public void GetCdrAppListSinceX7FindsTheInstallFolderAndSkipsAMissingExe()
        {
            string dir = TestDirs.Create();
            string exe = Path.Combine(dir, "CorelDRW.exe");
            File.WriteAllText(exe, "");
            try
            {
                Registry.ClassesRoot.CreateSubKey(@"CorelDRAW.Graphic.17\shell\Open\command").SetValue(null, "\"" + exe + "\" \"%1\"");
                Registry.ClassesRoot.CreateSubKey(@"CorelDRAW.Graphic.18\shell\Open\command").SetValue(null, "\"" + Path.Combine(dir, "gone", "CorelDRW.exe") + "\" \"%1\"");

                var apps = CdrUtil.GetCdrAppListSinceX7();

                Assert.Equal(dir, apps["CorelDRAW X7"]);
                Assert.False(apps.ContainsKey("CorelDRAW X8"));
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree("CorelDRAW.Graphic.17", false);
                Registry.ClassesRoot.DeleteSubKeyTree("CorelDRAW.Graphic.18", false);
            }
        }
    }

    internal static class TestDirs
    {
        public static string Create()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ccp-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string LocalUrl()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }
    }
}
