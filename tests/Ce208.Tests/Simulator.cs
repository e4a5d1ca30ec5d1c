/*
 * Starts a Python simulator script from stubs/sim in a new temporary folder, links its device
 * there as COM1, waits for the script's "ready" line, and kills the process on Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
	/// <summary>
	/// Starts a simulator script of stubs/sim on a pseudo-terminal linked as Port, and ends it on
	/// Dispose.
	/// </summary>
	public sealed class Simulator : IDisposable
	{
		public Simulator(string script, string args)
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the output directory to the first folder that holds stubs/sim.
			while (!Directory.Exists(Path.Combine(root, "stubs", "sim")))
			{
				root = Path.GetDirectoryName(root);
			}
			Folder = Path.Combine(Path.GetTempPath(), "sim" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
			Port = Path.Combine(Folder, "COM1");
			// -u keeps python's output unbuffered, so the ready line reaches ReadLine at once.
			ProcessStartInfo info = new ProcessStartInfo("python3", string.Format("-u \"{0}\" --link \"{1}\" {2}", Path.Combine(root, "stubs", "sim", script), Port, args));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			// LD_PRELOAD is removed so the python child does not load what the test host was
			// started with.
			info.EnvironmentVariables.Remove("LD_PRELOAD");
			process = Process.Start(info);
			// Blocks until the first output line; if the script exits first, ReadLine gives null
			// and StartsWith throws.
			if (!process.StandardOutput.ReadLine().StartsWith("ready"))
			{
				throw new InvalidOperationException("simulator did not start");
			}
		}

		public string Folder { get; }

		public string Port { get; }

		public void Dispose()
		{
			process.Kill();
			process.WaitForExit();
		}

		private readonly Process process;
	}
}
