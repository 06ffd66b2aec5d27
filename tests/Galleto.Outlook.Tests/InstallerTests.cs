using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Galleto.Outlook.Tests
{
    // Galleto.Installer: the installer's Install step with verifyMSOutlookSettings=1 under Mono's installutil, against the
    // Outlook stand-in registered as a 64-bit Outlook (stubs/outlook/register.sh) in a temporary registry
    public class InstallerTests
    {
        [Theory]
        [InlineData("x64", null)]
        [InlineData("x86", "Please install 64-bit version. MS Outlook that installed on your computer is 64-bit.")]
        public void InstallChecksOutlookBitness(string cpu, string message)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "outlook", "register.sh")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            string registry = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                Run(registry, "sh", Path.Combine(root, "stubs", "outlook", "register.sh") + " x64");
                string output = Run(registry, "xvfb-run", "-a sh " + Path.Combine(root, "tests", "Galleto.Outlook.Tests", "installutil.sh") + " Galleto.Installer.dll",
                    "verifyMSOutlookSettings=1", "cpu=" + cpu);

                Assert.Equal(message == null, output.Contains("OnAfterInstall"));
                Assert.Equal(message != null, output.Contains("Can not create installer of type Installer.Installer"));
                if (message != null) Assert.Contains(message, output);
            }
            finally
            {
                Directory.Delete(registry, true);
            }
        }

        private static string Run(string registry, string command, string arguments, params string[] environment)
        {
            var start = new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // Mono's installutil takes an argument that begins with '/' for an option: the assembly is named from its folder
            start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            foreach (string variable in environment)
                start.EnvironmentVariables[variable.Split('=')[0]] = variable.Split('=')[1];
            for (int attempt = 1; ; attempt++)
            {
                using (var process = Process.Start(start))
                {
                    var error = process.StandardError.ReadToEndAsync();
                    string output = process.StandardOutput.ReadToEnd() + error.Result;
                    process.WaitForExit();
                    // Mono itself dies now and then in its timer thread while the runtime shuts down: run it once more
                    if (process.ExitCode != 0 && attempt == 1 && output.Contains("FATAL UNHANDLED EXCEPTION") && output.Contains("Timer+Scheduler"))
                        continue;
                    Assert.True(process.ExitCode == 0, output);
                    return output;
                }
            }
        }
    }
}
