/*
 * Decodes a base64 UTF-8 argument into '|'-separated fields (process id, target path, source
 * path), waits for that process to exit, copies the source over the target, then starts the
 * target.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Updater {
	static class Program {
		[STAThread]
		public static void Main(string[] args) {
			RegisterExceptionHook();
			var parts = Encoding.UTF8.GetString(Convert.FromBase64String(args[0])).Split('|');

			Console.WriteLine("Wait main process exit...");

			try {
				// Any exception, such as a process that has already exited, is swallowed so the
				// copy still runs.
				Process.GetProcessById(int.Parse(parts[0])).WaitForExit();
			} catch(Exception) { }
			File.Copy(parts[2], parts[1], true);
			Process.Start(parts[1]);
		}

		private static void RegisterExceptionHook() {
			// Unhandled exceptions are shown in a dialog, then the process exits with code -1.
			AppDomain.CurrentDomain.UnhandledException += (sender, args) => {
				MessageBox.Show((args.ExceptionObject as Exception)?.ToString(), "Updater", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Environment.Exit(-1);
			};
		}
	}
}
