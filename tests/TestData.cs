using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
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
		private static ArrayList s_fonts = new ArrayList();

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

		/// <summary>
		/// Keeps the fonts of the open forms' controls to the end of the run. Under Mono, freeing a
		/// font that has drawn text on the finalizer thread crashes or hangs libgdiplus, and the
		/// designer fonts of the screens a test showed would otherwise be freed there.
		/// </summary>
		public static void KeepFonts()
		{
			foreach (Form form in Application.OpenForms)
				KeepFonts(form);
		}

		private static void KeepFonts(Control control)
		{
			s_fonts.Add(control.Font);
			foreach (Control child in control.Controls)
				KeepFonts(child);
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
