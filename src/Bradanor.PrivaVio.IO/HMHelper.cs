using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Bradanor.PrivaVio.IO
{
	/// <summary>
	/// Shared helpers: the database connection, the feature switches that the language file
	/// holds, the data folders, the activation code and a few value checks.
	/// </summary>
	public class HMHelper
	{
		#region Constants
		private const string JET_PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=";
		private const string UNAVAILABLE = "Unavailable";
		private const string HIDDEN = "Hidden";
		private const string ENABLE = "ENABLE";
		private const string ACT_CODE = "ActCode";
		private const int CONNECTION_TIMEOUT = 5000;
		#endregion

		[System.Runtime.InteropServices.DllImport("HMCode.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		static extern UInt32 LicenseTest(UInt32 dwCode);

		private HMHelper()
		{
		}

		#region Database
		/// <summary>
		/// The main database: the file that the preferences name under DataBase@Location, relative
		/// to Preferencer.CurrentDir.
		/// </summary>
		public static string ConnectionString
		{
			get
			{
				object dataBase = Preferencer.Instance.GetAttribute(XmlNodes.DataBase, XmlAttributes.Location);
				return JET_PROVIDER + DataPath(dataBase == null ? string.Empty : dataBase.ToString());
			}
		}
		#endregion

		#region Switches
		/// <summary>
		/// A node of the language file is shown unless its Visibility attribute says Hidden.
		/// </summary>
		public static bool ItemIsVisible(XmlNodes node)
		{
			return !IsSwitchedOff(node, XmlAttributes.Visibility, HIDDEN);
		}

		/// <summary>
		/// A node of the language file is available unless its Value attribute says Unavailable,
		/// as Localizer.DisableNode writes it.
		/// </summary>
		public static bool ItemIsAvailable(XmlNodes node)
		{
			return !IsSwitchedOff(node, XmlAttributes.Value, UNAVAILABLE);
		}

		private static bool IsSwitchedOff(XmlNodes node, XmlAttributes attr, string offValue)
		{
			if (Localizer.Instance == null)
				return false;
			object value = Localizer.Instance.GetAttribute(node, attr);
			return value != null && string.Compare(value.ToString().Trim(), offValue, true) == 0;
		}

		/// <summary>
		/// True where this installation keeps the shared catalogue (preferences
		/// AdministrativeSave@Value is ENABLE): parts saved here are not user parts.
		/// </summary>
		public static bool isServer()
		{
			object value = Preferencer.Instance.GetAttribute(XmlNodes.AdministrativeSave, XmlAttributes.Value);
			return value != null && value.ToString().Trim().ToUpper() == ENABLE;
		}
		#endregion

		#region Activation
		/// <summary>
		/// Checks an activation code with the licence library, as the activation dialog does, and
		/// keeps it when it passes. Where the library cannot be loaded the code is refused.
		/// </summary>
		public static bool Register(string code)
		{
			try
			{
				uint dwCode = Convert.ToUInt32(code);
				if (LicenseTest(dwCode) == 0)
					return false;
				Application.UserAppDataRegistry.SetValue(ACT_CODE, dwCode);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		#endregion

		#region Folders
		public static string StylesPath
		{
			get { return DataPath("Styles"); }
		}

		public static string HairsPath
		{
			get { return DataPath("UserProfile\\Hairs"); }
		}

		public static string FacesPath
		{
			get { return DataPath("UserProfile\\Faces"); }
		}

		public static string EyesPath
		{
			get { return DataPath("UserProfile\\Eyes"); }
		}

		public static string LipsPath
		{
			get { return DataPath("UserProfile\\Lips"); }
		}

		public static string BackgroundsPath
		{
			get { return DataPath("Backgrounds"); }
		}

		private static string DataPath(string name)
		{
			string dir = Preferencer.CurrentDir;
			if (dir.EndsWith("\\"))
				dir = dir.Substring(0, dir.Length - 1);
			return dir + "\\Data\\" + name;
		}

		/// <summary>
		/// The folder of the parts catalogue that the user pointed at when the installed one was
		/// not found; null until then.
		/// </summary>
		public static object DataLocationInReg
		{
			get { return Application.UserAppDataRegistry.GetValue(XmlNodes.DataLocation.ToString()); }
			set { Application.UserAppDataRegistry.SetValue(XmlNodes.DataLocation.ToString(), value); }
		}
		#endregion

		#region Checks
		public static bool IsInt(string value)
		{
			int result;
			return value != null && int.TryParse(value.Trim(), out result);
		}

		/// <summary>
		/// True for a colour written as "R;G;B", each part a number from 0 to 255.
		/// </summary>
		public static bool IsColor(object value)
		{
			if (value == null || value == DBNull.Value)
				return false;
			string[] parts = value.ToString().Split(';');
			if (parts.Length != 3)
				return false;
			foreach (string part in parts)
			{
				int channel;
				if (!int.TryParse(part.Trim(), out channel) || channel < 0 || channel > 255)
					return false;
			}
			return true;
		}

		public static bool IsValidDirPath(string path)
		{
			try
			{
				return path != null && path.Trim() != string.Empty
					&& Path.GetDirectoryName(path) != string.Empty;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// True when the address answers.
		/// </summary>
		public static bool InternetConnectionIsExist(string url)
		{
			try
			{
				WebRequest request = WebRequest.Create(url);
				request.Timeout = CONNECTION_TIMEOUT;
				using (WebResponse response = request.GetResponse())
				{
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}
		#endregion
	}
}
