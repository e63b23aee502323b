extern alias Installer;

using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Xunit;

namespace CdrCloudPlugin.Tests
{
    using AppManager = Installer::CdrCloudPlugin.AppManager;
    using CcpPathConstant = Installer::CdrCloudPlugin.CcpPathConstant;
    using CdrUtil = Installer::CdrCloudPlugin.CdrUtil;
    using CorelDRAWFinder = Installer::CdrCloudPlugin.CorelDRAWFinder;
    using DataCleanHelper = Installer::CdrCloudPlugin.DataCleanHelper;
    using VersionCompareUtil = Installer::CdrCloudPlugin.VersionCompareUtil;

    public class InstallerTests
    {
        static InstallerTests()
        {
            // The installer's folders live under the local application data root, which Mono
            // takes from XDG_DATA_HOME; it is set before CcpPathConstant is first used.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", TestDirs.Create());
        }

        [Fact]
        public void GetCdrExeListFindsARegisteredExe()
        {
            string exe = Path.Combine(TestDirs.Create(), "CorelDRW.exe");
            File.WriteAllText(exe, "");
            try
            {
                Registry.ClassesRoot.CreateSubKey(@"CorelDRAW.Graphic.25\shell\Open\command").SetValue(null, "\"" + exe + "\" \"%1\"");

                Assert.Contains(exe, CdrUtil.GetCdrExeList());
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree("CorelDRAW.Graphic.25", false);
            }
        }

        [Fact]
        public void CorelDrawFinderFindsTheExeUnderProgramFiles()
        {
            string programFiles = TestDirs.Create();
            string programs64 = Path.Combine(programFiles, "Corel", "CorelDRAW Graphics Suite", "Programs64");
            Directory.CreateDirectory(programs64);
            File.WriteAllText(Path.Combine(programs64, "CorelDRW.exe"), "");
            File.WriteAllText(Path.Combine(programs64, "Other.exe"), "");
            string saved = Environment.GetEnvironmentVariable("ProgramFiles");
            Environment.SetEnvironmentVariable("ProgramFiles", programFiles);
            try
            {
                Assert.Equal(new[] { Path.Combine(programs64, "CorelDRW.exe") }, CorelDRAWFinder.FindCorelDRAWPathsParallel().FoundPaths);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ProgramFiles", saved);
            }
        }

        [Fact]
        public void CompareVersionsOrdersPartsAsNumbersAroundTheMinimum()
        {
            Assert.Equal(-1, VersionCompareUtil.CompareVersions("17.4.0.886", "17.4.0.887"));
            Assert.Equal(0, VersionCompareUtil.CompareVersions("17.4.0.887", "17.4.0.887"));
            Assert.Equal(1, VersionCompareUtil.CompareVersions("17.10.0.1", "17.4.0.887"));
            Assert.Equal(-1, VersionCompareUtil.CompareVersions("17.4", "17.4.0.887"));
            Assert.Equal(1, VersionCompareUtil.CompareVersions("25.0.0.230 ", "17.4.0.887"));
        }

        [Fact]
        public void CleanProgramDataLetsASecondInstallExtractItsZip()
        {
            string zip = Path.Combine(TestDirs.Create(), "ccp_fixed_plugin.zip");
            using (Stream resource = typeof(AppManager).Assembly.GetManifestResourceStream("CdrCloudPlugin.Resources.ccp_fixed_plugin.zip"))
            using (FileStream file = File.Create(zip))
            {
                resource.CopyTo(file);
            }
            Directory.CreateDirectory(CcpPathConstant.CCP_SYSTEM_FIXED_PLUGIN_PATH);
            ZipFile.ExtractToDirectory(zip, CcpPathConstant.CCP_SYSTEM_FIXED_PLUGIN_PATH + "\\");
            Assert.ThrowsAny<IOException>(() => ZipFile.ExtractToDirectory(zip, CcpPathConstant.CCP_SYSTEM_FIXED_PLUGIN_PATH + "\\"));

            DataCleanHelper.CleanProgramData();
            ZipFile.ExtractToDirectory(zip, CcpPathConstant.CCP_SYSTEM_FIXED_PLUGIN_PATH + "\\");

            Assert.Single(Directory.GetFiles(CcpPathConstant.CCP_SYSTEM_FIXED_PLUGIN_PATH));
        }

        [Fact]
        public void EveryResourceThatTheInstallReleasesIsEmbedded()
        {
            string source = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "003_CdrCloudPlugin", "src", "FrmInstallStatus.xaml.cs"));
            var named = Regex.Matches(source, "prefix \\+ \"([^\"]+)\"").Cast<Match>().Select(m => "CdrCloudPlugin.Resources." + m.Groups[1].Value).Distinct().ToList();

            var embedded = typeof(AppManager).Assembly.GetManifestResourceNames();

            Assert.True(named.Count >= 30);
            Assert.Empty(named.Except(embedded));
        }
    }
}
