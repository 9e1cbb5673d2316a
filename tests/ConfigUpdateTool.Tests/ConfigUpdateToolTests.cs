/*
 * Each test builds a fresh tree under a unique temp root, runs the config programs as child
 * processes, and judges them by exit code and by the files they leave in the work folder under the
 * test's HOME. Tests that need the network start UpdateServer on a package of a chosen version and
 * write its address into the reference file beside the programs before running CheckConfig. The
 * server process is kept in a field so that Dispose can end it, because its request loop never
 * exits on its own. Every helper works inside the folders that the constructor creates.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Xunit;

namespace ConfigUpdateTool.Tests
{
    /// <summary>
    /// Runs the built CheckConfig, UpdateConfig and RestoreConfig under Mono as a user does: each
    /// test copies the programs into a temp folder, gives them a home folder of their own, and
    /// points their reference file at the stand-in update server on a free port.
    /// </summary>
    public class ConfigUpdateToolTests : IDisposable
    {
        /// <summary>
        /// Both the programs under test and UpdateServer.exe are taken from the test's output
        /// folder.
        /// </summary>
        static readonly string binDir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own root and nothing
        /// carries over between tests.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "ConfigUpdateToolTests-" + Guid.NewGuid().ToString("N"));
        readonly string appDir;
        readonly string homeDir;
        readonly string workDir;
        Process server;

        public ConfigUpdateToolTests()
        {
            appDir = Directory.CreateDirectory(Path.Combine(root, "app")).FullName;
            homeDir = Path.Combine(root, "home");
            // The tests expect the programs to keep their work files in this folder under HOME.
            // Creating it up front lets a test put config files there before a run.
            workDir = Directory.CreateDirectory(Path.Combine(homeDir, "AppData", "Local", "Bellerio", "NXTether")).FullName;
            // Only these files are copied, so SetReference edits the shipped reference file in
            // this copy and never in the build output.
            foreach (string name in new[] { "CheckConfig.exe", "UpdateConfig.exe", "RestoreConfig.exe", "Newtonsoft.Json.dll", "ConfigUpdateTool.xml" })
            {
                File.Copy(Path.Combine(binDir, name), Path.Combine(appDir, name));
            }
        }

        public void Dispose()
        {
            // The server is stopped first because its loop never ends and the package it serves
            // lies inside root.
            if (server != null)
            {
                server.Kill();
                server.WaitForExit();
            }
            Directory.Delete(root, true);
        }

        /// <summary>Writes the two config files that the shipped reference file lists.</summary>
        static void WriteProfile(string dir, string version)
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "DC_PTP_Config.config"), "<Config><ProfileVersion>" + version + "</ProfileVersion>\n</Config>\n");
            File.WriteAllText(Path.Combine(dir, "ConfigVersion.xml"), "<Links><Link><name>ConfigVersion.xml</name><value>" + version + "</value></Link></Links>");
        }

        /// <summary>Sets a value in the reference file beside the programs.</summary>
        void SetReference(string name, string value)
        {
            string path = Path.Combine(appDir, "ConfigUpdateTool.xml");
            XElement sections = XElement.Load(path);
            sections.Elements("section").Single(s => s.Element("name").Value == name).Element("value").Value = value;
            sections.Save(path);
        }

        /// <summary>Reads a value from the reference file that the programs keep in their work folder.</summary>
        string WorkReference(string name)
        {
            return XElement.Load(Path.Combine(workDir, "ConfigUpdateTool.xml")).Elements("section").Single(s => s.Element("name").Value == name).Element("value").Value;
        }

        string WorkFile(string name)
        {
            return File.ReadAllText(Path.Combine(workDir, name));
        }

        Process Start(string exe, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            // Pointing HOME at the test's own home folder puts the programs' work folder inside
            // root, where Dispose removes it.
            start.EnvironmentVariables["HOME"] = homeDir;
            // This turns on Mono's path portability layer, which maps backslashes and letter case
            // in file paths.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(start);
        }

        int Run(string program)
        {
            using (Process process = Start(Path.Combine(appDir, program + ".exe"), ""))
            {
                // All output is read before waiting, because a child that fills the redirected
                // pipe would block and WaitForExit would never return.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        /// <summary>Starts the stand-in server on a package built from a folder of config files of that version.</summary>
        string StartServer(string version)
        {
            string packageDir = Path.Combine(root, "package");
            WriteProfile(packageDir, version);
            // Port 0 asks the OS for a free port. The probe is stopped again so that UpdateServer
            // can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = Start(Path.Combine(binDir, "UpdateServer.exe"), "\"" + packageDir + "\" " + version + " " + port);
            // UpdateServer prints its Serving line only after its listener has started, so reading
            // that line waits until requests will be accepted.
            server.StandardOutput.ReadLine();
            // The trailing slash matches the prefix the server listens on, so the package URL it
            // announces resolves against the same address.
            SetReference("ServerURL", "http://127.0.0.1:" + port + "/");
            return packageDir;
        }

        [Fact]
        public void CheckConfig_FindsUpdate_DownloadsChecksAndUnpacks()
        {
            // The installed profile is 1.00 and the package is 1.01, so the package is the newer
            // one. An exit code of 1 is what this test expects when an update was found and
            // unpacked.
            WriteProfile(workDir, "1.00");
            string packageDir = StartServer("1.01");

            Assert.Equal(1, Run("CheckConfig"));
            // The two profiles differ only in their version text, so equal contents show that the
            // package's file was unpacked.
            Assert.Equal(File.ReadAllText(Path.Combine(packageDir, "DC_PTP_Config.config")), WorkFile("ConfigUpdateToolDir/DC_PTP_Config.config"));
            Assert.Equal("1.01", WorkReference("LatestVersion"));
            Assert.Contains("CheckConfig ExitCode [1]", WorkFile("ConfigUpdateTool.log"));
        }

        [Fact]
        public void CheckConfig_NoNewerPackage_ExitsZero()
        {
            // The server answers data_exist as version > requested. No Version parsed from a
            // string is greater than 0.0 from below, so 0.00 is never newer and no update is
            // announced.
            StartServer("0.00");

            Assert.Equal(0, Run("CheckConfig"));
            Assert.False(File.Exists(Path.Combine(workDir, "ConfigUpdate.zip")));
        }

        [Fact]
        public void CheckConfig_ServerAnswersErrorStatus_Exits18()
        {
            // the server answers a version it can't read with 400 and a plain text body
            SetReference("LatestVersion", "1");
            StartServer("1.01");

            Assert.Equal(18, Run("CheckConfig"));
        }

        [Fact]
        public void CheckConfig_PackageAlteredAfterPublishing_IsRefused()
        {
            string packageDir = StartServer("1.01");
            // The server took the hash and size of the package at start, so one appended byte
            // makes the served file disagree with both. The refusal (21) must come before anything
            // is unpacked.
            File.AppendAllText(packageDir + ".zip", "x");

            Assert.Equal(21, Run("CheckConfig"));
            Assert.False(Directory.Exists(Path.Combine(workDir, "ConfigUpdateToolDir")));
        }

        [Fact]
        public void CheckConfig_TestProfile_PacksItAsTheUpdate()
        {
            // No server is started here, so exit 1 and the new LatestVersion come from the
            // TestProfile folder alone.
            WriteProfile(Path.Combine(workDir, "TestProfile"), "2.00");

            Assert.Equal(1, Run("CheckConfig"));
            Assert.True(File.Exists(Path.Combine(workDir, "ConfigUpdate.zip")));
            Assert.Equal("2.00", WorkReference("LatestVersion"));
        }

        [Fact]
        public void CheckConfig_TestProfileErrorFile_GivesExitCode()
        {
            Directory.CreateDirectory(Path.Combine(workDir, "TestProfile"));
            // The file holds 23 with a trailing newline, and the test expects that number as the
            // exit code.
            File.WriteAllText(Path.Combine(workDir, "TestProfile", "error.txt"), "23\n");

            Assert.Equal(23, Run("CheckConfig"));
        }

        [Fact]
        public void UpdateConfig_InstallsPackage_RestoreConfig_PutsBackupBack()
        {
            WriteProfile(workDir, "1.00");
            // The original content is taken before any run so that RestoreConfig can be checked
            // against it.
            string before = WorkFile("DC_PTP_Config.config");
            string packageDir = StartServer("1.01");
            Assert.Equal(1, Run("CheckConfig"));

            Assert.Equal(0, Run("UpdateConfig"));
            Assert.Equal(File.ReadAllText(Path.Combine(packageDir, "DC_PTP_Config.config")), WorkFile("DC_PTP_Config.config"));
            // Each counter starts from the shipped reference file, so one update and one restore
            // give 1 each.
            Assert.Equal("1", WorkReference("UpdateCount"));

            Assert.Equal(0, Run("RestoreConfig"));
            Assert.Equal(before, WorkFile("DC_PTP_Config.config"));
            Assert.Equal("1", WorkReference("RestoreCount"));
            Assert.Contains("RestoreConfig ExitCode [0]", WorkFile("ConfigUpdateTool.log"));
        }

        [Theory]
        [InlineData("CheckDate", "29991231", 15)] // next check day not reached
        [InlineData("CheckConfig", "0", 17)] // more CheckConfig processes than allowed
        public void CheckConfig_StopsBeforeAskingTheServer(string name, string value, int exitCode)
        {
            // Each row changes one reference value that should stop CheckConfig before it contacts
            // a server. No server is started here.
            SetReference(name, value);

            Assert.Equal(exitCode, Run("CheckConfig"));
        }

        [Fact]
        public void CheckConfig_WithoutReferenceFile_Exits12()
        {
            // Only the copy beside the programs is deleted. The work folder holds no copy yet,
            // because nothing has run.
            File.Delete(Path.Combine(appDir, "ConfigUpdateTool.xml"));

            Assert.Equal(12, Run("CheckConfig"));
        }
    }
}
