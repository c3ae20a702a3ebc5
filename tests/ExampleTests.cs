/*
 * Runs the built example program under mono as a separate process against a local TestServer: once
 * in production mode with a registry version, and once in staging mode without one. Each run
 * builds a temp folder with an updater directory holding the exe and its libraries, plus a sibling
 * app directory. It writes the server URL to test_url.txt and sets or clears the Version value
 * under the current user's key. The assertions expect the version to come from that value, with
 * 1.0.0 used when it is missing. They also expect staging mode when staging.txt exists in the
 * sibling folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class ExampleTests
    {
        /// <summary>
        /// Sub-key under HKEY_CURRENT_USER whose Version value is set before each run and removed
        /// afterwards.
        /// </summary>
        const string VersionKey = @"SOFTWARE\TorbevikEdu_Gen_4";

        [Fact]
        public void ProductionCheckSendsTheRegistryVersionAndPrintsTheAnswer()
        {
            // Booleans are expected to print as True and False, which is how Console writes a
            // bool.
            var answer = "{\"result\":{\"result\":true,\"code\":200,\"message\":\"OK\"},\"data\":{\"client_version\":\"1.1.5\",\"server_version\":\"1.2.0\",\"is_update\":true,\"is_force_update\":false,\"link_download\":\"http://127.0.0.1/setup.exe\"}}";
            var (exitCode, output, request) = RunExample(false, "1.1.5", answer);
            Assert.Equal(0, exitCode);
            // The request carries the version from the registry, not the server's version.
            Assert.Equal("{\"client_version\":\"1.1.5\"}", request);
            Assert.Contains("CURRENT_VERSION: 1.1.5", output);
            Assert.Contains("ENV: production", output);
            Assert.Contains("URL_OF_API_CHECK_UPDATE: https://api.updates.example/apis/", output);
            Assert.Contains("server_version: 1.2.0", output);
            Assert.Contains("is_update: True", output);
            Assert.Contains("is_force_update: False", output);
            Assert.Contains("link_download: http://127.0.0.1/setup.exe", output);
        }

        [Fact]
        public void StagingCheckWithoutVersionReportsARefusal()
        {
            // data is null here, and Program returns before it reads data.
            var answer = "{\"result\":{\"result\":false,\"code\":403,\"message\":\"client blocked\"},\"data\":null}";
            var (exitCode, output, request) = RunExample(true, null, answer);
            Assert.Equal(1, exitCode);
            // With no Version value the program is expected to send 1.0.0.
            Assert.Equal("{\"client_version\":\"1.0.0\"}", request);
            Assert.Contains("CURRENT_VERSION: 1.0.0", output);
            Assert.Contains("ENV: staging", output);
            Assert.Contains("URL_OF_API_CHECK_UPDATE: https://beta.api.updates.example/apis/", output);
            Assert.Contains("code 403, message client blocked", output);
        }

        static (int, string, string) RunExample(bool staging, string version, string answer)
        {
            // A GUID-named folder per run keeps runs apart; it is removed in the finally block.
            var root = Path.Combine(Path.GetTempPath(), "example-" + Guid.NewGuid());
            var updater = Directory.CreateDirectory(Path.Combine(root, "updater")).FullName;
            var app = Directory.CreateDirectory(Path.Combine(root, "TorbevikEdu_Gen_4")).FullName;
            // Copies what the program needs to start, including the logger config, so it runs from
            // the temp folder.
            foreach (var name in new[] { "Example.exe", "LoggerRALMEDEX.dll", "Helper_Lib_RALMEDEX.dll", "Helpers.dll", "log4net.dll", "Newtonsoft.Json.dll", "loggerRALMEDEX.config" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(updater, name));
            }
            if (staging)
            {
                // Staging is chosen by the file's presence, so an empty file is enough.
                File.WriteAllText(Path.Combine(app, "staging.txt"), "");
            }
            using (var server = new TestServer())
            {
                server.Handle = request => (200, answer);
                // The program reads this file and posts to the test server instead of the
                // configured URL.
                File.WriteAllText(Path.Combine(updater, "test_url.txt"), server.Url);
                SetVersion(version);
                try
                {
                    // UseShellExecute must be false for RedirectStandardOutput to work.
                    var start = new ProcessStartInfo("mono", "\"" + Path.Combine(updater, "Example.exe") + "\"")
                    {
                        UseShellExecute = false,
                        RedirectStandardOutput = true
                    };
                    using (var process = Process.Start(start))
                    {
                        // Reading all output before WaitForExit avoids a deadlock if the child
                        // fills the pipe buffer.
                        var output = process.StandardOutput.ReadToEnd();
                        process.WaitForExit();
                        // server.Body holds the last body received, which is the program's update
                        // check.
                        return (process.ExitCode, output, server.Body);
                    }
                }
                finally
                {
                    // Runs even when the process fails, clearing the Version value and deleting
                    // the temp folder.
                    SetVersion(null);
                    Directory.Delete(root, true);
                }
            }
        }

        static void SetVersion(string version)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(VersionKey))
            {
                if (version == null)
                {
                    // Passing false means a missing value is not treated as an error.
                    key.DeleteValue("Version", false);
                }
                else
                {
                    key.SetValue("Version", version);
                }
            }
        }
    }
}
