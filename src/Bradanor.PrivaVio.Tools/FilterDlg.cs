/*
 * Loads checkable value lists into six parameter combos and one color-type combo from an OLE DB
 * database, and raises FilterChanged with the chosen data rows whenever a combo closes with
 * changes or the color-type checkbox toggles. On load the form localizes itself, registers combo1
 * to combo7 in m_comboList, then fills the combos over one shared connection. Each CheckBox item
 * in a combo pairs with a row of that combo's DataSource table, and checked items are mapped back
 * to rows by matching their text against the value_name or color_type column. Ticking the
 * color-type checkbox disables the parameter combos and switches the filter source to color types.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Collections;
using Bradanor.PrivaVio;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Tools
{
	public partial class FilterDlg : FadeForm, ILocalizable
	{
		#region Private fields
		/// <summary>
		/// Parameter combos that are scanned by GetParamsForValues and enabled or disabled
		/// together; the list stays empty until the Load handler fills it.
		/// </summary>
		private ArrayList m_comboList = new ArrayList();
		/// <summary>
		/// Replaced, not appended to, on each OnFilterChanged, so FilterParams holds only the
		/// latest selection.
		/// </summary>
		private ArrayList m_arrFilterParams = new ArrayList();
		#endregion

		public FilterDlg()
		{
			InitializeComponent();
		}

		#region Properties
		public ArrayList FilterParams
		{
			get
			{
				return m_arrFilterParams;
			}
		}
		#endregion
		#region Events
		public event FilterChangedEventHandler FilterChanged;
		#endregion
		#region Methods
		protected virtual void OnFilterChanged(FilterChangedEventArgs e)
		{
			// Stored before the event is raised so that handlers reading FilterParams already see
			// the new list.
			m_arrFilterParams = e.UserParams;
			if(FilterChanged != null)
			{
				FilterChanged(this, e);
			}

		}
		#endregion
		#region Eventhandlers
		private void StylesFilterDlg_Load(object sender, EventArgs e)
		{
			Localize(Localizer.Instance);
			m_comboList.Add(combo1);
			m_comboList.Add(combo2);
			m_comboList.Add(combo3);
			m_comboList.Add(combo4);
			m_comboList.Add(combo5);
			m_comboList.Add(combo6);
			m_comboList.Add(combo7);
			FillComboboxes();
		}		
		#endregion
		#region Gui Eventhandlers
		/// <summary>
		/// Returns false in design mode or when the node has no DATABASE_ID attribute, leaving the
		/// combo empty; otherwise adds one unchecked CheckBox per value row, in ascending value id
		/// order.
		/// </summary>
		private bool IniCombo(XmlNodes node, SkinCombo combo, OleDbConnection conn)
		{
			if (DesignMode)
			{
				return false;
			}
			
			combo.Items.Clear();

			object par_id = Localizer.Instance.GetAttribute(node, XmlAttributes.DATABASE_ID);
			if (par_id == null)
			{
				return false;
			}

			// Opens the connection only if the caller passed it closed; FillComboboxes already
			// opens it.
			if (conn.State == ConnectionState.Closed)
			{
				conn.Open();
			}

			string strSQL = "SELECT * FROM user_parameter_values WHERE user_parameter_id = ? ORDER BY user_parameter_value_id ASC";
			using (OleDbCommand cmd = new OleDbCommand(strSQL, conn))
			{
				// OLE DB binds the ? placeholder by position, so the parameter name here is only a
				// label.
				cmd.Parameters.Add("@user_parameter_id", OleDbType.Integer).Value = par_id;

				using (OleDbDataAdapter daColors = new OleDbDataAdapter(cmd))
				{
					DataTable colorTable = new DataTable();
					daColors.Fill(colorTable);
					for (int i = 0; i < colorTable.Rows.Count; i++)
					{
						CheckBox chk = new CheckBox();
						chk.Text = colorTable.Rows[i]["value_name"].ToString();
						chk.Checked = false;
						combo.Items.Add(chk);
					}
					// The same table is kept as DataSource so GetParamsForValues can look rows up
					// by the checkbox text.
					combo.DataSource = colorTable;
				}
			}
			return true;
		}

		private void FillComboboxes()
		{
			using (OleDbConnection conn = new OleDbConnection(HMHelper.ConnectionString))
			{
				conn.Open();
				IniCombo(XmlNodes.CH_ASPECT, combo1, conn);
				IniCombo(XmlNodes.CH_BODY, combo2, conn);
				IniCombo(XmlNodes.CH_SKIN_COLOR, combo3, conn);
				IniCombo(XmlNodes.CH_SWEAT, combo4, conn);
				IniCombo(XmlNodes.CH_ATMOSPHERE, combo5, conn);
				IniCombo(XmlNodes.CH_LIGHTING, combo6, conn);
			
				// The adapter starts with empty command text, which is set on the next line before
				// Fill runs.
				using (OleDbDataAdapter daColors = new OleDbDataAdapter(string.Empty, conn))
				{
					daColors.SelectCommand.CommandText = "SELECT color_type_id, color_type FROM color_types ORDER BY color_type_id";
					DataTable colorTable = new DataTable();
					daColors.Fill(colorTable);
					colorTypeCombo.DataSource = colorTable;
					for (int i = 0; i < colorTable.Rows.Count; i++)
					{
						CheckBox chk = new CheckBox();
						chk.Text = colorTable.Rows[i]["color_type"].ToString();
						colorTypeCombo.Items.Add(chk);
					}
				}
				conn.Close();
			}
		}
		
		/// <summary>
		/// Shared DropUp handler for combo1 to combo7; it sends the checked values of all parameter
		/// combos, not only those of the sender.
		/// </summary>
		private void combo_DropUp(object sender, EventArgs e)
		{
			CheckComboBox cmb = sender as CheckComboBox;
			// A dropdown that closes with no change raises no event.
			if (!cmb.IsChanged)
			{
				return;
			}

			OnFilterChanged(new FilterChangedEventArgs(GetParamsForValues()));
		}

		private void cancelBtn_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion

		public void Localize(Localizer localizer)
		{
			if (localizer == null)
			{
				return;
			}
			captionLabel.Text = localizer.GetString(XmlNodes.CNL_FILTER_STYLES);
			closeBtn.NormalSkin = localizer.GetImage(XmlNodes.PB_COMMON_CLOSE);
			closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.PB_COMMON_CLOSE, XmlAttributes.ACTIVE);
			closeBtn.PressedSkin = localizer.GetImage(XmlNodes.PB_COMMON_CLOSE, XmlAttributes.PRESSED);
			cancelBtn.NormalSkin = localizer.GetImage(XmlNodes.BTN_COMMON_CANCEL);
			cancelBtn.ActiveSkin = localizer.GetImage(XmlNodes.BTN_COMMON_CANCEL, XmlAttributes.ACTIVE);
			cancelBtn.PressedSkin = localizer.GetImage(XmlNodes.BTN_COMMON_CANCEL, XmlAttributes.PRESSED);
			gradientPanel.StartColor = localizer.GetColor(XmlNodes.GRD_FILTER_STYLES, XmlAttributes.START_COLOR);
			gradientPanel.EndColor = localizer.GetColor(XmlNodes.GRD_FILTER_STYLES, XmlAttributes.END_COLOR);
		}

		private void colorTypeCheck_CheckedChanged(object sender, EventArgs e)
		{
			foreach (CheckComboBox cmb in m_comboList)
			{
				// The two filter sources are mutually exclusive: only the active one stays
				// enabled.
				cmb.Enabled = !colorTypeCheck.Checked;
			}
			colorTypeCombo.Enabled = colorTypeCheck.Checked;
			if (colorTypeCheck.Checked)
			{
				OnFilterChanged(new FilterChangedEventArgs(GetParamsForColortype()));
			}
			else
			{
				OnFilterChanged(new FilterChangedEventArgs(GetParamsForValues()));
			}
		}

		private ArrayList GetParamsForValues()
		{
			ArrayList list = new ArrayList();
			foreach (CheckComboBox combo in m_comboList)
			{
				// A combo whose BitwiseValue64 is 0 is skipped without its items being examined.
				if (combo.BitwiseValue64 == 0)
				{
					continue;
				}
				DataTable table = combo.DataSource;
				for (int i = 0; i < combo.Items.Count; i++)
				{
					if (((CheckBox)combo.Items[i]).Checked)
					{
						// Single quotes are doubled so that a name such as O'Neil becomes O''Neil
						// and does not end the string literal in the Select expression; if several
						// rows match, only the first is added.
						DataRow[] rows = table.Select(string.Format("value_name = '{0}'", ((CheckBox)combo.Items[i]).Text.Replace("'", "''")));
						if (rows.Length > 0)
						{
							list.Add(rows[0]);
						}
					}
				}
			}
			return list;
		}

		private ArrayList GetParamsForColortype()
		{
			ArrayList list = new ArrayList();
			if (colorTypeCombo.BitwiseValue64 == 0)
			{
				// An empty list is returned here, so the event is still raised, with no
				// parameters.
				return new ArrayList();
			}
			DataTable table = colorTypeCombo.DataSource;
			for (int i = 0; i < colorTypeCombo.Items.Count; i++)
			{
				if (((CheckBox)colorTypeCombo.Items[i]).Checked)
				{
					DataRow[] rows = table.Select(string.Format("color_type = '{0}'", ((CheckBox)colorTypeCombo.Items[i]).Text.Replace("'", "''")));
					if (rows.Length > 0)
					{
						list.Add(rows[0]);
					}
				}
			}
			return list;
		}

		private void colorTypeCombo_DropUp(object sender, EventArgs e)
		{
			// Same change gate as combo_DropUp, but this handler reports color types instead of
			// parameter values.
			if (!colorTypeCombo.IsChanged)
			{
				return;
			}
			OnFilterChanged(new FilterChangedEventArgs(GetParamsForColortype()));
		}
	}
}
