using System;
using System.Diagnostics;
using System.IO;
using Bradanor.PrivaVio.IO;

namespace PrivaVio.Tests
{
	/// <summary>
	/// The shipped data folder laid out in a temporary folder by the same script the start
	/// command uses, with the program's Preferencer and language Localizer over it, as Main and
	/// the main window create them.
	/// </summary>
	public static class TestData
	{
		public const string LanguageFile = "Data\\Languages\\English.lng";

		public static string RepositoryRoot
		{
			get
			{
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				while (!File.Exists(Path.Combine(dir, "stage-data.sh")))
					dir = Path.GetDirectoryName(dir);
				return dir;
			}
		}

		/// <summary>
		/// A fresh copy of the data folder; Preferencer.Instance, Preferencer.CurrentDir and
		/// Localizer.Instance point into it.
		/// </summary>
		public static string Install()
		{
			string target = Path.Combine(Path.GetTempPath(), "privavio-" + Guid.NewGuid().ToString("N"));
			Run("sh", "\"" + Path.Combine(RepositoryRoot, "stage-data.sh") + "\" \"" + target + "\"");
			new Preferencer(target + "\\Data\\preferences.dat");
			Localizer.Instance = new Localizer(LanguageFile, 42);
			return target;
		}

		private static void Run(string file, string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo(file, arguments);
			info.UseShellExecute = false;
			info.RedirectStandardError = true;
			using (Process process = Process.Start(info))
			{
				string error = process.StandardError.ReadToEnd();
				process.WaitForExit();
				if (process.ExitCode != 0)
					throw new InvalidOperationException(file + " " + arguments + ": " + error);
			}
		}
	}
}
