/*
 * Runs the built Example host twice as a separate mono process against the same data folder. It
 * expects the run count printed for Open file to be one higher the second time, which shows the
 * count was stored between runs. It then replaces the stored tracking file with a directory and
 * runs once more, expecting exit code 0.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Welrano.PluginFramework.Tests
{
	public class ExampleTests
	{
		static string RunExample(string pluginDirectory, string dataHome)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono");
			start.Arguments = string.Format("\"{0}\" \"{1}\"", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Example.exe"), pluginDirectory);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			// Points the per-user files at the test's own data folder, which is where the search
			// near the end of the test finds OpenFile.config.
			start.EnvironmentVariables["XDG_DATA_HOME"] = dataHome;
			using( Process process = Process.Start(start) )
			{
				// Output is read to the end before WaitForExit, because waiting first could block
				// once the child fills the redirected pipe.
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
				return output;
			}
		}

		static int OpenFileRunCount(string output)
		{
			// Takes the number after "run count" on the Open file line. For "Open file: ... run
			// count 3" it returns 3.
			return int.Parse(Regex.Match(output, @"Open file:.*run count (\d+)").Groups[1].Value);
		}

		[Fact]
		public void ExampleRunRaisesPersistedRunCount()
		{
			string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			string plugins = Path.Combine(root, "plugins");
			string data = Path.Combine(root, "data");
			Directory.CreateDirectory(plugins);
			try
			{
				int first = OpenFileRunCount(RunExample(plugins, data));
				int second = OpenFileRunCount(RunExample(plugins, data));
				Assert.Equal(first + 1, second);

				// A tracking file that can't be written is logged, and the host still ends cleanly.
				string tracking = Directory.GetFiles(data, "OpenFile.config", SearchOption.AllDirectories)[0];
				File.Delete(tracking);
				// A directory at the file's path makes writing the file fail. RunExample still
				// asserts exit code 0.
				Directory.CreateDirectory(tracking);
				RunExample(plugins, data);
			}
			finally
			{
				// Removes both the plugin and data folders even when an assertion fails.
				Directory.Delete(root, true);
			}
		}
	}
}
