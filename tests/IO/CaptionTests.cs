/*
 * Builds a list of path patterns to skip, from the Compile Remove entries of PrivaVio.csproj and
 * from the files named in README.md's "Built but not reached" section, then scans every .cs file
 * under each folder of src for calls that read a caption by an XmlNodes name. Each name found must
 * give non-empty text from Localizer.Instance; the names that don't are collected, with their
 * file, into a sorted set so a failure lists them in a stable order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Bradanor.PrivaVio.IO;
using Xunit;

namespace PrivaVio.Tests.IO
{
	public class CaptionTests
	{
		/// <summary>
		/// Every caption node that the built code reads (GetString, or a message box shown by
		/// node) has a caption in the shipped language file, but for the files the project leaves
		/// out of the build and the screens README.md lists as not reached.
		/// </summary>
		[Fact]
		public void EveryCaptionAReachedScreenReadsIsInTheLanguageFile()
		{
			TestData.Install();
			string root = TestData.RepositoryRoot;
			List<Regex> skipped = new List<Regex>();
			foreach (Match remove in Regex.Matches(File.ReadAllText(Path.Combine(root, "PrivaVio.csproj")), "Compile Remove=\"([^\"]*)\""))
			{
				foreach (string pattern in remove.Groups[1].Value.Split(';'))
					skipped.Add(Glob(pattern));
			}
			string readme = File.ReadAllText(Path.Combine(root, "README.md"));
			int start = readme.IndexOf("Built but not reached");
			foreach (string row in readme.Substring(start, readme.IndexOf("## Stand-ins") - start).Split('\n'))
			{
				// A bare file name takes the folder of the last name with a slash in the same row,
				// so `src/Gui/A.cs` then `B.cs` gives src/Gui/B.cs; the folder starts empty again
				// on each row.
				string folder = string.Empty;
				foreach (Match file in Regex.Matches(row, "`([^`]*\\.cs)`"))
				{
					string path = file.Groups[1].Value;
					if (path.Contains("/"))
						folder = path.Substring(0, path.LastIndexOf('/') + 1);
					else
						path = folder + path;
					skipped.Add(Glob(path));
				}
			}

			// Matches GetString, any MessageShower method or MessageDlg.Show, an optional first
			// argument, and an optionally qualified XmlNodes member, capturing the member:
			// "MessageDlg.Show(this, XmlNodes.Foo" yields Foo.
			Regex read = new Regex(@"(?:GetString|MessageShower\.\w+|MessageDlg\.Show)\s*\((?:\s*\w+\s*,)?\s*(?:[\w.]*\.)?XmlNodes\s*\.\s*(\w+)");
			SortedSet<string> missing = new SortedSet<string>();
			int reads = 0;
			foreach (string dir in Directory.GetDirectories(Path.Combine(root, "src")))
			{
				foreach (string file in Directory.GetFiles(dir, "*.cs", SearchOption.AllDirectories))
				{
					string path = file.Substring(root.Length).TrimStart('/');
					if (skipped.Exists(delegate(Regex r) { return r.IsMatch(path); }))
						continue;
					// Line comments are dropped first, so a commented-out call is not counted.
					string code = Regex.Replace(File.ReadAllText(file), "//[^\n]*", string.Empty);
					foreach (Match node in read.Matches(code))
					{
						reads++;
						// A name that is not an XmlNodes member makes Enum.Parse throw, which
						// fails the test.
						XmlNodes name = (XmlNodes)Enum.Parse(typeof(XmlNodes), node.Groups[1].Value);
						if (Localizer.Instance.GetString(name) == string.Empty)
							missing.Add(name + " (" + path + ")");
					}
				}
			}

			// Without reads the empty set would pass even if the pattern matched nothing.
			Assert.True(reads > 0);
			Assert.Empty(missing);
		}

		private static Regex Glob(string pattern)
		{
			string expression = Regex.Escape(pattern.Trim()).Replace(@"\*\*/", "(.*/)?").Replace(@"\*", "[^/]*");
			return new Regex("^" + expression + "$");
		}
	}
}
