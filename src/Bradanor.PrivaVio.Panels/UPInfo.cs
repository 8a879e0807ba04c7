#region Using directives

using System;
using System.Collections;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;

#endregion

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// View 2 of the main window, the user-profile screen that the summary page (UPEdit) shows:
	/// the profile's values (WorkArea.UserProfile: user parameter ids to user parameter value ids,
	/// "5" or "5;7") with their names from the database, the colour type, and the recommendations
	/// the database gives for them: the parts (parts_info) and hairstyles (hairstyles_info) whose
	/// values agree with the profile, and the make-up colours of the colour type
	/// (makeup_color_type_choices). The colour type is the profile's own, or else the one most
	/// of its colour values point to (user_color_type_choices). The same lines are printed before
	/// the pictures when the print options ask for the recommendations.
	/// </summary>
	public class UPInfo : UserControl
	{
		#region Members
		/// <summary>
		/// Item lines start with a tab; the others are headings.
		/// </summary>
		private const string ITEM = "\t";
		private const string PRINT_FONT = "Tahoma";
		private const float PRINT_FONT_SIZE = 10F;
		/// <summary>
		/// The indent of a printed item, in the page's units (1/100 inch).
		/// </summary>
		private const int PRINT_INDENT = 25;

		private System.ComponentModel.Container components = null;
		private RichTextBox infoBox;

		private Font m_headingFont;

		private static UPInfo instance;
		private static ArrayList m_printLines = new ArrayList();
		private static int m_nPrintLine;
		#endregion

		public UPInfo()
		{
			InitializeComponent();
			m_headingFont = new Font(infoBox.Font, FontStyle.Bold);
			instance = this;
		}

		/// <summary>
		/// The most recently constructed view.
		/// </summary>
		public static UPInfo Instance
		{
			get { return instance; }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
				m_headingFont.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.infoBox = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// infoBox
			// 
			this.infoBox.BackColor = System.Drawing.Color.White;
			this.infoBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.infoBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.infoBox.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.infoBox.Location = new System.Drawing.Point(8, 8);
			this.infoBox.Name = "infoBox";
			this.infoBox.ReadOnly = true;
			this.infoBox.Size = new System.Drawing.Size(692, 464);
			this.infoBox.TabIndex = 0;
			this.infoBox.Text = "";
			// 
			// UPInfo
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.infoBox);
			this.DockPadding.All = 8;
			this.Name = "UPInfo";
			this.Size = new System.Drawing.Size(708, 480);
			this.ResumeLayout(false);

		}
		#endregion

		#region Methods

		/// <summary>
		/// Shows the profile and the recommendations as they stand now.
		/// </summary>
		public void LoadData()
		{
			infoBox.Clear();
			foreach(string line in Lines())
			{
				infoBox.SelectionStart = infoBox.TextLength;
				infoBox.SelectionFont = IsItem(line) ? infoBox.Font : m_headingFont;
				infoBox.SelectedText = line + "\n";
			}
			infoBox.SelectionStart = 0;
		}

		/// <summary>
		/// Prints the profile and the recommendations into the margin bounds of the page, as many
		/// lines as fit; true (HasMorePages) while lines are left for the next page. The lines are
		/// read afresh for the first page of each run.
		/// </summary>
		public static bool PrintRecommendations(PrintPageEventArgs e)
		{
			if(m_nPrintLine == 0)
				m_printLines = Lines();
			Rectangle area = e.MarginBounds;
			float top = area.Top;
			using(Font itemFont = new Font(PRINT_FONT, PRINT_FONT_SIZE))
			using(Font headingFont = new Font(PRINT_FONT, PRINT_FONT_SIZE, FontStyle.Bold))
			{
				while(m_nPrintLine < m_printLines.Count)
				{
					string line = (string)m_printLines[m_nPrintLine];
					int indent = IsItem(line) ? PRINT_INDENT : 0;
					Font font = IsItem(line) ? itemFont : headingFont;
					RectangleF box = new RectangleF(area.Left + indent, top, area.Width - indent, area.Bottom - top);
					SizeF size = e.Graphics.MeasureString(line.Trim(), font, (int)box.Width);
					// A line that does not fit goes to the next page, unless it is the page's first.
					if(top + size.Height > area.Bottom && top > area.Top)
						break;
					e.Graphics.DrawString(line.Trim(), font, Brushes.Black, box);
					top += size.Height;
					m_nPrintLine++;
				}
			}
			if(m_nPrintLine < m_printLines.Count)
				return true;
			m_nPrintLine = 0;
			return false;
		}

		private static bool IsItem(string line)
		{
			return line.StartsWith(ITEM);
		}

		/// <summary>
		/// The lines of the view: the profile, the colour type and the recommendations. None
		/// without a work area or a language file.
		/// </summary>
		private static ArrayList Lines()
		{
			ArrayList lines = new ArrayList();
			WorkArea workArea = WorkArea.Instance;
			Localizer localizer = Localizer.Instance;
			if(workArea == null || localizer == null)
				return lines;
			Hashtable profile = workArea.UserProfile;
			ArrayList valueIds = ProfileValueIds(profile, localizer);

			using(OleDbConnection connection = new OleDbConnection(HMHelper.ConnectionString))
			{
				connection.Open();

				lines.Add(localizer.GetString(XmlNodes.UPSTHeader));
				if(profile.Contains(UserParameter.User_name) && profile[UserParameter.User_name].ToString().Length > 0)
					lines.Add(ITEM + localizer.GetString(XmlNodes.LocalizationKeyUPUName) + " " + profile[UserParameter.User_name]);
				Hashtable wanted = AddProfileValues(lines, connection, valueIds);

				int colorType = ColorTypeOf(connection, profile, valueIds);
				AddColorType(lines, connection, localizer, colorType);

				lines.Add(localizer.GetString(XmlNodes.UPOtherRecommendations));
				int count = lines.Count;
				AddMatches(lines, connection, wanted, null,
					"SELECT part_items.part_item_name AS heading, parts.part_id AS item_id, parts.part_file_name AS name," +
					" user_parameter_values.user_parameter_id, parts_info.user_parameter_value_id" +
					" FROM ((part_items INNER JOIN parts ON part_items.part_item_id = parts.part_item_id)" +
					" INNER JOIN parts_info ON parts.part_id = parts_info.part_id)" +
					" INNER JOIN user_parameter_values ON parts_info.user_parameter_value_id = user_parameter_values.user_parameter_value_id" +
					" ORDER BY part_items.part_item_id, parts.part_id");
				AddMatches(lines, connection, wanted, localizer.GetString(XmlNodes.Styles),
					"SELECT hairstyles.hairstyle_id AS item_id, hairstyles.hairstyle_name AS name," +
					" user_parameter_values.user_parameter_id, hairstyles_info.user_parameter_value_id" +
					" FROM (hairstyles INNER JOIN hairstyles_info ON hairstyles.hairstyle_id = hairstyles_info.hairstyle_id)" +
					" INNER JOIN user_parameter_values ON hairstyles_info.user_parameter_value_id = user_parameter_values.user_parameter_value_id" +
					" ORDER BY hairstyles.hairstyle_id");
				if(lines.Count == count)
					lines.Add(ITEM + localizer.GetString(XmlNodes.NoRecommendationsForForms));

				count = lines.Count;
				AddMakeupColors(lines, connection, colorType);
				if(lines.Count == count)
					lines.Add(ITEM + localizer.GetString(XmlNodes.NoRecommendationsForColorType));
			}
			return lines;
		}

		/// <summary>
		/// The value ids the profile holds, without the name and the colour type. UPUserName
		/// keeps the gender as "True" (female) or "False" under UserParameter.Gender; those stand
		/// for the gender values the language file names.
		/// </summary>
		private static ArrayList ProfileValueIds(Hashtable profile, Localizer localizer)
		{
			ArrayList ids = new ArrayList();
			foreach(DictionaryEntry entry in profile)
			{
				int parameter = Convert.ToInt32(entry.Key);
				if(parameter == UserParameter.User_name || parameter == UserParameter.Color_type)
					continue;
				string value = Convert.ToString(entry.Value);
				if(parameter == UserParameter.Gender && value == bool.TrueString)
					value = localizer.GetID(XmlNodes.LocalizationKeyUPUNameFemale).ToString();
				else if(parameter == UserParameter.Gender && value == bool.FalseString)
					value = localizer.GetID(XmlNodes.LocalizationKeyUPUNameMale).ToString();
				foreach(string part in value.Split(';'))
				{
					if(HMHelper.IsInt(part) && !ids.Contains(Convert.ToInt32(part)))
						ids.Add(Convert.ToInt32(part));
				}
			}
			return ids;
		}

		/// <summary>
		/// "?, ?, ..." for an IN list, the ids added to the command's parameters.
		/// </summary>
		private static string Markers(OleDbCommand cmd, ArrayList ids)
		{
			string markers = string.Empty;
			foreach(int id in ids)
			{
				cmd.Parameters.Add("@user_parameter_value_id", OleDbType.Integer).Value = id;
				markers += markers.Length == 0 ? "?" : ", ?";
			}
			return markers;
		}

		/// <summary>
		/// Adds a line per user parameter of the profile ("Face form: Oval"), and returns the
		/// profile's value ids by user parameter id (ArrayLists).
		/// </summary>
		private static Hashtable AddProfileValues(ArrayList lines, OleDbConnection connection, ArrayList valueIds)
		{
			Hashtable wanted = new Hashtable();
			if(valueIds.Count == 0)
				return wanted;
			using(OleDbCommand cmd = new OleDbCommand(string.Empty, connection))
			{
				cmd.CommandText = "SELECT user_parameters.user_parameter_id, user_parameters.user_parameter," +
					" user_parameter_values.user_parameter_value_id, user_parameter_values.value_name" +
					" FROM user_parameters INNER JOIN user_parameter_values ON user_parameters.user_parameter_id = user_parameter_values.user_parameter_id" +
					" WHERE user_parameter_values.user_parameter_value_id IN (" + Markers(cmd, valueIds) + ")" +
					" ORDER BY user_parameters.user_parameter_id, user_parameter_values.user_parameter_value_id";
				OleDbDataReader reader = cmd.ExecuteReader();
				string line = null;
				while(reader.Read())
				{
					int parameter = Convert.ToInt32(reader["user_parameter_id"]);
					if(!wanted.Contains(parameter))
					{
						if(line != null)
							lines.Add(line);
						line = ITEM + reader["user_parameter"] + ": " + reader["value_name"];
						wanted.Add(parameter, new ArrayList());
					}
					else
						line += ", " + reader["value_name"];
					((ArrayList)wanted[parameter]).Add(Convert.ToInt32(reader["user_parameter_value_id"]));
				}
				if(line != null)
					lines.Add(line);
				reader.Close();
			}
			return wanted;
		}

		/// <summary>
		/// The profile's colour type, or else the one most of its values point to; -1 when none.
		/// </summary>
		private static int ColorTypeOf(OleDbConnection connection, Hashtable profile, ArrayList valueIds)
		{
			if(profile.Contains(UserParameter.Color_type))
				return Convert.ToInt32(profile[UserParameter.Color_type]);
			if(valueIds.Count == 0)
				return -1;
			using(OleDbCommand cmd = new OleDbCommand(string.Empty, connection))
			{
				cmd.CommandText = "SELECT color_type_id FROM user_color_type_choices" +
					" WHERE user_parameter_value_id IN (" + Markers(cmd, valueIds) + ")" +
					" GROUP BY color_type_id ORDER BY COUNT(*) DESC, color_type_id";
				object colorType = cmd.ExecuteScalar();
				return colorType == null || colorType == DBNull.Value ? -1 : Convert.ToInt32(colorType);
			}
		}

		/// <summary>
		/// "Colour type: Spring" and its description.
		/// </summary>
		private static void AddColorType(ArrayList lines, OleDbConnection connection, Localizer localizer, int colorType)
		{
			using(OleDbCommand cmd = new OleDbCommand("SELECT color_type, description FROM color_types WHERE color_type_id = ?", connection))
			{
				cmd.Parameters.Add("@color_type_id", OleDbType.Integer).Value = colorType;
				OleDbDataReader reader = cmd.ExecuteReader();
				if(reader.Read())
				{
					lines.Add(localizer.GetString(XmlNodes.UPSTColorType) + ": " + reader["color_type"]);
					if(reader["description"] != DBNull.Value && reader["description"].ToString().Length > 0)
						lines.Add(ITEM + reader["description"]);
				}
				reader.Close();
			}
		}

		/// <summary>
		/// Adds the items of the query (columns item_id, name, user_parameter_id,
		/// user_parameter_value_id, and heading unless one heading is given; a row per value of an
		/// item, the rows of an item together) that agree with the profile, under their headings.
		/// </summary>
		private static void AddMatches(ArrayList lines, OleDbConnection connection, Hashtable wanted, string heading, string sql)
		{
			using(OleDbCommand cmd = new OleDbCommand(sql, connection))
			{
				OleDbDataReader reader = cmd.ExecuteReader();
				string lastHeading = null;
				object item = null;
				string itemName = null;
				string itemHeading = null;
				Hashtable itemValues = new Hashtable();
				while(reader.Read())
				{
					if(item != null && !item.Equals(reader["item_id"]))
					{
						lastHeading = AddIfMatches(lines, itemValues, wanted, itemHeading, itemName, lastHeading);
						itemValues = new Hashtable();
					}
					item = reader["item_id"];
					itemName = reader["name"].ToString();
					itemHeading = heading != null ? heading : reader["heading"].ToString();
					int parameter = Convert.ToInt32(reader["user_parameter_id"]);
					if(!itemValues.Contains(parameter))
						itemValues.Add(parameter, new ArrayList());
					((ArrayList)itemValues[parameter]).Add(Convert.ToInt32(reader["user_parameter_value_id"]));
				}
				if(item != null)
					AddIfMatches(lines, itemValues, wanted, itemHeading, itemName, lastHeading);
				reader.Close();
			}
		}

		/// <summary>
		/// Adds the item (after its heading, unless the last item added had the same one) when it
		/// agrees with the profile; returns the heading of the last item added.
		/// </summary>
		private static string AddIfMatches(ArrayList lines, Hashtable itemValues, Hashtable wanted, string heading, string name, string lastHeading)
		{
			if(!Matches(itemValues, wanted))
				return lastHeading;
			if(heading != lastHeading)
				lines.Add(heading);
			lines.Add(ITEM + name);
			return heading;
		}

		/// <summary>
		/// An item agrees with the profile when, for each user parameter both give values for,
		/// they share one, and there is at least one such parameter.
		/// </summary>
		private static bool Matches(Hashtable itemValues, Hashtable wanted)
		{
			bool matched = false;
			foreach(DictionaryEntry entry in itemValues)
			{
				ArrayList profileValues = wanted[entry.Key] as ArrayList;
				if(profileValues == null)
					continue;
				bool shared = false;
				foreach(int value in (ArrayList)entry.Value)
				{
					if(profileValues.Contains(value))
						shared = true;
				}
				if(!shared)
					return false;
				matched = true;
			}
			return matched;
		}

		/// <summary>
		/// The make-up colours of the colour type, under their palettes ("Lipstick").
		/// </summary>
		private static void AddMakeupColors(ArrayList lines, OleDbConnection connection, int colorType)
		{
			using(OleDbCommand cmd = new OleDbCommand(string.Empty, connection))
			{
				cmd.CommandText = "SELECT makeup_patterns.makeup_pattern, makeup_colors.makeup_color" +
					" FROM (makeup_patterns INNER JOIN makeup_colors ON makeup_patterns.makeup_pattern_id = makeup_colors.makeup_pattern_id)" +
					" INNER JOIN makeup_color_type_choices ON makeup_colors.makeup_color_id = makeup_color_type_choices.makeup_color_id" +
					" WHERE makeup_color_type_choices.color_type_id = ?" +
					" ORDER BY makeup_patterns.makeup_pattern_id, makeup_colors.makeup_color_id";
				cmd.Parameters.Add("@color_type_id", OleDbType.Integer).Value = colorType;
				OleDbDataReader reader = cmd.ExecuteReader();
				string lastHeading = null;
				while(reader.Read())
				{
					string heading = reader["makeup_pattern"].ToString();
					if(heading != lastHeading)
						lines.Add(heading);
					lastHeading = heading;
					lines.Add(ITEM + reader["makeup_color"]);
				}
				reader.Close();
			}
		}

		#endregion
	}
}
