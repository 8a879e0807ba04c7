/*
 * A borderless, round-cornered filter panel. It builds one combo box per filter dimension from OLE
 * DB queries and reports the user's choices through events. LoadFilterParams stacks a part-item
 * combo and one combo per user parameter into comboContainer, binds each to a DataTable whose row
 * order matches its item order, and tags parameter combos with their user_parameter_id. SetParams
 * and UPVID2Selindex push saved value ids back into the combos; SaveUserSelections and
 * Selindex2UPVID read them out into a FilterDlgSelections snapshot. Each change goes through
 * OnFilterChanged, which gathers the chosen DataRows and raises FilterChanged. A name text box,
 * debounced by a timer, raises OnFilterByValueChanged separately.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Tools;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Floating dialog that is localized through ILocalizable and positioned from mouse coordinates
	/// through IRelocate.
	/// </summary>
	public class PartFilterDlg : FadeForm, ILocalizable, IRelocate
	{
		private GradientPanel gradientPanel;
		private SkinCheckbox paramsCheck;
		private SkinCheckbox colorTypeCheck;
		private CheckComboBox colorTypeCombo;
		private SkinLabel captionLabel;
		private SkinButton closeBtn;
		/// <summary>
		/// Holds only combo boxes added by InsertComboInContainer. Several loops cast every child
		/// to ComboBox or SkinCombo, so other control types placed here would break those casts.
		/// </summary>
		private TransparentControl comboContainer;
		private SkinButton resetBtn;
		private ToolTip toolTip;

        private Hashtable m_filterParams = new Hashtable();
        /// <summary>
        /// Snapshot of the user's choices. LoadFilterParams and the Closing handler replace it. The
        /// paramsCheck and colorTypeCheck handlers restore from it when their filter is switched
        /// off.
        /// </summary>
        private FilterDlgSelections selections = new FilterDlgSelections();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Toggles name-value mode. Its handler flips the mode based on value_name.Enabled, not on
        /// its own Checked state.
        /// </summary>
        private Bradanor.PrivaVio.Gui.SkinCheckbox skinCheckbox1;
        internal Bradanor.PrivaVio.Gui.SkinEdit value_name;
        /// <summary>
        /// Debounce timer for value_name. It is started when name mode is entered and restarted on
        /// every text change.
        /// </summary>
        private System.Windows.Forms.Timer m_tmr;
        /// <summary>
        /// Set after a non-empty name has been sent, so that exactly one more event with an empty
        /// text is raised when the box is cleared.
        /// </summary>
        private bool updateFlag;

        /// <summary>
        /// Refers to whichever PartFilterDlg was constructed last, because every constructor
        /// overwrites it.
        /// </summary>
        public static PartFilterDlg Instance;

		public PartFilterDlg()
		{
            // Replaces the snapshot created by the field initializer. LoadFilterParams later reads
            // PartType, UserSelections and ColorType from this object.
            Selections = new FilterDlgSelections();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // 1500 ms interval, so a name filter fires about one and a half seconds after the last
            // edit. The timer is not started here.
            m_tmr = new Timer();
            m_tmr.Interval = 1500;
            m_tmr.Tick+=new EventHandler(tmr_Tick);
            Instance = this;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartFilterDlg));
            this.gradientPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
            this.resetBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.comboContainer = new Bradanor.PrivaVio.Gui.TransparentControl();
            this.paramsCheck = new Bradanor.PrivaVio.Gui.SkinCheckbox();
            this.colorTypeCheck = new Bradanor.PrivaVio.Gui.SkinCheckbox();
            this.colorTypeCombo = new Bradanor.PrivaVio.Gui.CheckComboBox();
            this.captionLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.closeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.skinCheckbox1 = new Bradanor.PrivaVio.Gui.SkinCheckbox();
            this.value_name = new Bradanor.PrivaVio.Gui.SkinEdit();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gradientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resetBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paramsCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorTypeCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorTypeCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.captionLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinCheckbox1)).BeginInit();
            this.SuspendLayout();
            // 
            // gradientPanel
            // 
            this.gradientPanel.Caption = null;
            this.gradientPanel.Controls.Add(this.resetBtn);
            this.gradientPanel.Controls.Add(this.comboContainer);
            this.gradientPanel.Controls.Add(this.paramsCheck);
            this.gradientPanel.Controls.Add(this.colorTypeCheck);
            this.gradientPanel.Controls.Add(this.colorTypeCombo);
            this.gradientPanel.Controls.Add(this.captionLabel);
            this.gradientPanel.Controls.Add(this.closeBtn);
            this.gradientPanel.Controls.Add(this.skinCheckbox1);
            this.gradientPanel.Controls.Add(this.value_name);
            this.gradientPanel.CornerRadius = 10;
            this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(230)))), ((int)(((byte)(221)))));
            this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.gradientPanel.HorizontalScroll = false;
            this.gradientPanel.InnerShadow = false;
            this.gradientPanel.Location = new System.Drawing.Point(0, 0);
            this.gradientPanel.Name = "gradientPanel";
            this.gradientPanel.ShadowAnchors = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.gradientPanel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.RightBottom;
            this.gradientPanel.ShowLineBorder = false;
            this.gradientPanel.ShowShadow = true;
            this.gradientPanel.Size = new System.Drawing.Size(208, 479);
            this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(52)))), ((int)(((byte)(63)))));
            this.gradientPanel.TabIndex = 1;
            this.gradientPanel.VerticalScroll = false;
            // 
            // resetBtn
            // 
            this.resetBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resetBtn.BackColor = System.Drawing.Color.Transparent;
            this.resetBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.resetBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.resetBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.resetBtn.ForeColor = System.Drawing.Color.White;
            this.resetBtn.Location = new System.Drawing.Point(8, 444);
            this.resetBtn.Name = "resetBtn";
            this.resetBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("resetBtn.NormalSkin")));
            this.resetBtn.Size = new System.Drawing.Size(192, 28);
            this.resetBtn.TabIndex = 22;
            this.resetBtn.Text = "Reset filters";
            this.resetBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.resetBtn.UseVisualStyleBackColor = false;
            this.resetBtn.Click += new System.EventHandler(this.resetBtn_Click);
            // 
            // comboContainer
            // 
            this.comboContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboContainer.BackColor = System.Drawing.Color.Transparent;
            this.comboContainer.Location = new System.Drawing.Point(8, 64);
            this.comboContainer.Name = "comboContainer";
            this.comboContainer.Size = new System.Drawing.Size(192, 262);
            this.comboContainer.TabIndex = 21;
            // 
            // paramsCheck
            // 
            this.paramsCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.paramsCheck.BackColor = System.Drawing.Color.Transparent;
            this.paramsCheck.Cursor = System.Windows.Forms.Cursors.Hand;
            this.paramsCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.paramsCheck.Location = new System.Drawing.Point(8, 40);
            this.paramsCheck.Name = "paramsCheck";
            this.paramsCheck.Size = new System.Drawing.Size(192, 24);
            this.paramsCheck.TabIndex = 1;
            this.paramsCheck.Text = "Filter by user profile parameters:";
            this.paramsCheck.UseVisualStyleBackColor = false;
            this.paramsCheck.Click += new System.EventHandler(this.paramsCheck_Click);
            this.paramsCheck.CheckedChanged += new System.EventHandler(this.paramsCheck_CheckedChanged);
            // 
            // colorTypeCheck
            // 
            this.colorTypeCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colorTypeCheck.BackColor = System.Drawing.Color.Transparent;
            this.colorTypeCheck.Cursor = System.Windows.Forms.Cursors.Hand;
            this.colorTypeCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colorTypeCheck.Location = new System.Drawing.Point(8, 332);
            this.colorTypeCheck.Name = "colorTypeCheck";
            this.colorTypeCheck.Size = new System.Drawing.Size(192, 24);
            this.colorTypeCheck.TabIndex = 9;
            this.colorTypeCheck.Text = "Filter by color type";
            this.colorTypeCheck.UseVisualStyleBackColor = false;
            this.colorTypeCheck.Click += new System.EventHandler(this.colorTypeCheck_Click);
            this.colorTypeCheck.CheckedChanged += new System.EventHandler(this.colorTypeCheck_CheckedChanged);
            // 
            // colorTypeCombo
            // 
            this.colorTypeCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colorTypeCombo.BitwiseValue64 = ((long)(0));
            this.colorTypeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.colorTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorTypeCombo.Enabled = false;
            this.colorTypeCombo.EndColor = System.Drawing.Color.White;
            this.colorTypeCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("colorTypeCombo.ExpandButtonNormal")));
            this.colorTypeCombo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.colorTypeCombo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colorTypeCombo.ItemHeight = 17;
            this.colorTypeCombo.Location = new System.Drawing.Point(8, 357);
            this.colorTypeCombo.Name = "colorTypeCombo";
            this.colorTypeCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.colorTypeCombo.Size = new System.Drawing.Size(192, 23);
            this.colorTypeCombo.TabIndex = 10;
            this.colorTypeCombo.DropUp += new System.EventHandler(this.cmb_SelectionChangeCommitted);
            // 
            // captionLabel
            // 
            this.captionLabel.BackColor = System.Drawing.Color.Transparent;
            this.captionLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.captionLabel.ForeColor = System.Drawing.Color.White;
            this.captionLabel.Location = new System.Drawing.Point(7, 9);
            this.captionLabel.Name = "captionLabel";
            this.captionLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.captionLabel.Size = new System.Drawing.Size(164, 16);
            this.captionLabel.TabIndex = 20;
            this.captionLabel.Text = "Filter parts";
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeBtn.BackColor = System.Drawing.Color.Transparent;
            this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.closeBtn.Location = new System.Drawing.Point(177, 5);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
            this.closeBtn.Size = new System.Drawing.Size(24, 24);
            this.closeBtn.TabIndex = 19;
            this.closeBtn.TabStop = false;
            this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // skinCheckbox1
            // 
            this.skinCheckbox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skinCheckbox1.BackColor = System.Drawing.Color.Transparent;
            this.skinCheckbox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinCheckbox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.skinCheckbox1.Location = new System.Drawing.Point(8, 385);
            this.skinCheckbox1.Name = "skinCheckbox1";
            this.skinCheckbox1.Size = new System.Drawing.Size(192, 24);
            this.skinCheckbox1.TabIndex = 17;
            this.skinCheckbox1.Text = "Filter by name value";
            this.skinCheckbox1.UseVisualStyleBackColor = false;
            this.skinCheckbox1.CheckedChanged += new System.EventHandler(this.skinCheckbox1_CheckedChanged);
            // 
            // value_name
            // 
            this.value_name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.value_name.Enabled = false;
            this.value_name.EndColor = System.Drawing.Color.White;
            this.value_name.ForeColor = System.Drawing.Color.Black;
            this.value_name.Location = new System.Drawing.Point(9, 417);
            this.value_name.Name = "value_name";
            this.value_name.PasswordChar = '\0';
            this.value_name.Size = new System.Drawing.Size(191, 22);
            this.value_name.StartColor = System.Drawing.Color.Black;
            this.value_name.TabIndex = 16;
            this.value_name.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.value_name.TextChanged += new System.EventHandler(this.value_name_TextChanged);
            // 
            // PartFilterDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(208, 479);
            this.Controls.Add(this.gradientPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PartFilterDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "PartFilterDlg";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PartFilterDlg_Closing);
            this.LocationChanged += new System.EventHandler(this.PartFilterDlg_LocationChanged);
            this.gradientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.resetBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paramsCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorTypeCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorTypeCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.captionLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinCheckbox1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Creates a combo of the given type through its parameterless constructor. The type must
        /// derive from ComboBox, or the cast throws. The combo spans the container's width and is
        /// placed 4 px below the lowest existing child; for example, children ending at y=23 and
        /// y=50 put the new combo at y=54.
        /// </summary>
        private System.Windows.Forms.ComboBox InsertComboInContainer(Type comboType)
        {
            int maxBottom = 0;
            // Scans every child rather than only the last one, so the position comes from the
            // greatest Bottom.
            for (int i = 0; i < comboContainer.Controls.Count; i++)
            {
                if (comboContainer.Controls[i].Bottom > maxBottom)
                    maxBottom = comboContainer.Controls[i].Bottom;
            }

            System.Windows.Forms.ComboBox combo = (System.Windows.Forms.ComboBox)Activator.CreateInstance(comboType);
            // Property setup is bracketed by BeginInit/EndInit only for combos that support it.
            if(combo is ISupportInitialize)
                ((ISupportInitialize)combo).BeginInit();
            combo.DrawMode = DrawMode.OwnerDrawVariable;
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.ItemHeight = 17;
            combo.Size = new Size(comboContainer.Width, combo.Height);
            // The first combo keeps its default location at the container's top.
            if (comboContainer.Controls.Count > 0)
                combo.Location = new Point(0, maxBottom + 4);
            if(combo is ISupportInitialize)
                ((ISupportInitialize)combo).EndInit();

            // Added last, so the Controls order matches top-to-bottom order.
            // PartFilterDlg_LocationChanged relies on this when it treats the last child as the
            // lowest.
            comboContainer.Controls.Add(combo);
            return combo;
        }

        /// <summary>
        /// Builds the combos for one filter in three stages: part items, user parameters grouped by
        /// id, then color types. It then restores saved selections and wires change handlers. Each
        /// call appends combos without clearing the existing ones. Any exception ends loading
        /// silently, and the finally block still closes the connection and re-snapshots selections.
        /// </summary>
        public void LoadFilterParams(int filter_id)
        {
            // OLE DB binds "?" placeholders by position, so the parameter name given below is only
            // a label.
            string strSelect = "SELECT filter_part_items.part_item_id, part_items.part_item_name";
            strSelect += " FROM part_items INNER JOIN filter_part_items ON part_items.part_item_id = filter_part_items.part_item_id";
            strSelect += " WHERE filter_part_items.filter_id = ?";

            OleDbConnection con = new OleDbConnection(HMHelper.ConnectionString);
            try
            {
                con.Open();
                using (OleDbCommand command = new OleDbCommand(strSelect, con))
                {
                    command.Parameters.Add("@filter_part_items.filter_id", OleDbType.Integer).Value = filter_id;
                    // Localized text used as the leading catch-all entry of the part-item combo.
                    object any = Localizer.Instance.GetString(XmlNodes.Any);
                    // The part-item combo is always the first child and gets no Tag, so SetParams
                    // skips it.
                    System.Windows.Forms.ComboBox comboBox = InsertComboInContainer(typeof(SkinCombo));
                    using (OleDbDataAdapter adapter = new OleDbDataAdapter(command))
                    {
                        DataTable partItemsTable = new DataTable();
                        adapter.Fill(partItemsTable);
                        for (int i = 0; i < partItemsTable.Rows.Count; i++)
                        {
                            comboBox.Items.Add(partItemsTable.Rows[i]["part_item_name"]);
                        }

                        // With exactly one part item, no catch-all entry is added. With zero items
                        // the else branch runs and leaves only the catch-all entry. The loop over
                        // comboContainer below recomputes Enabled for every combo anyway.
                        if (comboBox.Items.Count == 1)
                            comboBox.Enabled = false;
                        else
                        {
                            // The catch-all text goes into both Items and the table at index 0,
                            // keeping item i aligned with row i. Its part_item_id stays DBNull,
                            // which OnFilterChanged and SaveUserSelections use to recognize it.
                            comboBox.Items.Insert(0, any);
                            DataRow newRow = partItemsTable.NewRow();
                            newRow["part_item_name"] = any;
                            partItemsTable.Rows.InsertAt(newRow, 0);
                            partItemsTable.AcceptChanges();
                        }
                        // Defaults to the first entry. The loop below moves the selection to the
                        // row whose part_item_id equals the saved PartType; the last match wins,
                        // and DBNull ids are skipped.
                        comboBox.SelectedIndex = 0;

                        for (int j = 0; j < partItemsTable.Rows.Count; j++)
                        {
                            if (partItemsTable.Rows[j]["part_item_id"] != DBNull.Value
                                && Selections.PartType.CompareTo(partItemsTable.Rows[j]["part_item_id"]) == 0)
                            {
                                comboBox.SelectedIndex = j;
                            }
                        }

                        ((SkinCombo)comboBox).DataSource = partItemsTable;
                        // --- Get filter params ----
                        strSelect = "SELECT filters.filter_id, filter_parameters.user_parameter_id, user_parameters.multi_choice, user_parameters.user_parameter, user_parameter_values.value_name, user_parameter_values.user_parameter_value_id";
                        // GROUP BY over every selected column with HAVING on filter_id yields
                        // distinct rows for this filter. ORDER BY keeps each parameter's rows
                        // contiguous and sorted by value id. The loop below depends on that: it
                        // starts a new combo whenever user_parameter_id changes.
                        strSelect += " FROM (user_parameters INNER JOIN (filters INNER JOIN filter_parameters ON filters.filter_id = filter_parameters.filter_id) ON user_parameters.user_parameter_id = filter_parameters.user_parameter_id) INNER JOIN user_parameter_values ON user_parameters.user_parameter_id = user_parameter_values.user_parameter_id";
                        strSelect += " GROUP BY filters.filter_id, filter_parameters.user_parameter_id, user_parameters.multi_choice, user_parameters.user_parameter, user_parameter_values.value_name, user_parameter_values.user_parameter_value_id";
                        strSelect += " HAVING filters.filter_id = ?";
                        strSelect += " ORDER BY  filters.filter_id, filter_parameters.user_parameter_id, user_parameter_values.user_parameter_value_id";
                        // The adapter's select command is this same command object, so the next
                        // Fill runs the new text with the filter_id parameter still bound.
                        command.CommandText = strSelect;
                        DataTable dtFilterParams = new DataTable();
                        adapter.Fill(dtFilterParams);

                        // When a filter has no parameters, only the part-item combo exists.
                        if (dtFilterParams.Rows.Count > 0)
                        {
                            // The first parameter's combo is created before the loop, so the
                            // loop's first rows only add values to it.
                            object user_parameter_id = dtFilterParams.Rows[0]["user_parameter_id"];
                            object user_parameter = dtFilterParams.Rows[0]["user_parameter"];
                            bool multi_choice = Convert.ToBoolean(dtFilterParams.Rows[0]["multi_choice"]);
                            // Multi-choice parameters use a CheckComboBox. Item 0 is a checked box
                            // labelled with the parameter name, matching the leading row that
                            // GetTableWithUndefined puts in the bound table.
                            if (multi_choice)
                            {
                                comboBox = InsertComboInContainer(typeof(CheckComboBox));
                                CheckBox chb1 = new CheckBox();
                                chb1.Text = user_parameter.ToString();
                                chb1.Checked = true;
                                comboBox.Items.Add(chb1);
                                ((SkinCombo)comboBox).DataSource = GetTableWithUndefined(dtFilterParams, user_parameter_id, user_parameter);
                            }
                            else
                            {
                                // Single-choice parameters use a plain SkinCombo whose item 0 is
                                // the parameter name.
                                comboBox = InsertComboInContainer(typeof(SkinCombo));
                                comboBox.Items.Add(user_parameter);
                                ((SkinCombo)comboBox).DataSource = GetTableWithUndefined(dtFilterParams, user_parameter_id, user_parameter);
                            }
                            // The Tag carries user_parameter_id. It is the key for SetParams and
                            // SaveUserSelections and the filter for every DataTable.Select on this
                            // combo.
                            comboBox.Tag = user_parameter_id;
                            for (int i = 0; i < dtFilterParams.Rows.Count; i++)
                            {
                                // multi_choice is re-read for each row so the branch below uses
                                // the current parameter's kind.
                                multi_choice = Convert.ToBoolean(dtFilterParams.Rows[i]["multi_choice"]);
                                // A changed id means a new parameter, so a new combo is created
                                // before its first value is added.
                                if (Convert.ToInt32(dtFilterParams.Rows[i]["user_parameter_id"]) != Convert.ToInt32(user_parameter_id))
                                {
                                    // For filter 8, rows of parameter 19 are skipped. Because
                                    // user_parameter_id is not updated before continue, every
                                    // later row of that parameter takes the same branch, so it
                                    // gets neither a combo nor values.
                                    if (filter_id == 8 && Convert.ToInt32(dtFilterParams.Rows[i]["user_parameter_id"]) == 19)
                                        continue;
                                    user_parameter_id = dtFilterParams.Rows[i]["user_parameter_id"];
                                    user_parameter = dtFilterParams.Rows[i]["user_parameter"];
                                    if (multi_choice)
                                    {
                                        comboBox = InsertComboInContainer(typeof(CheckComboBox));
                                        CheckBox chb1 = new CheckBox();
                                        chb1.Text = user_parameter.ToString();
                                        chb1.Checked = true;
                                        comboBox.Items.Add(chb1);
                                        ((SkinCombo)comboBox).DataSource = GetTableWithUndefined(dtFilterParams, user_parameter_id, user_parameter);
                                    }
                                    else
                                    {
                                        comboBox = InsertComboInContainer(typeof(SkinCombo));
                                        comboBox.Items.Add(user_parameter);
                                        ((SkinCombo)comboBox).DataSource = GetTableWithUndefined(dtFilterParams, user_parameter_id, user_parameter);
                                    }
                                    comboBox.Tag = user_parameter_id;
                                }
                                // Value items follow the header item in value-id order, so item i
                                // lines up with row i of the bound table. Multi-choice values
                                // start unchecked.
                                if (multi_choice)
                                {
                                    CheckBox chb = new CheckBox();
                                    chb.Text = dtFilterParams.Rows[i]["value_name"].ToString();
                                    comboBox.Items.Add(chb);
                                }
                                else comboBox.Items.Add(dtFilterParams.Rows[i]["value_name"]);
                            }
                        }
                        // Because && binds tighter than ||, color types load for filter ids 1 to 3
                        // and for 8. Any other id hides both color controls.
                        if (filter_id >= 1 && filter_id <= 3 || filter_id == 8)
                        {
                            // The color query has no placeholder, so the filter_id parameter must
                            // be removed first.
                            command.Parameters.Clear();
                            command.CommandText = "SELECT color_type_id, color_type FROM color_types ORDER BY color_type_id";
                            DataTable dtColorTypes = new DataTable();
                            adapter.Fill(dtColorTypes);
                            // One CheckBox per color type in color_type_id order. The bound table
                            // lets OnFilterChanged find each row by its text.
                            for (int i = 0; i < dtColorTypes.Rows.Count; i++)
                            {
                                CheckBox chb = new CheckBox();
                                chb.Text = dtColorTypes.Rows[i]["color_type"].ToString();
                                colorTypeCombo.Items.Add(chb);
                            }
                            colorTypeCombo.DataSource = dtColorTypes;
                        }
                        else
                        {
                            colorTypeCombo.Hide();
                            colorTypeCheck.Hide();
                        }
                        // Runs after all parameter combos exist, so every tagged combo can receive
                        // its saved value or its default.
                        SetParams(Selections.UserSelections);
                    }

                    // Combos with a single item are disabled and get no change handlers, so they
                    // never raise a filter change.
                    foreach (System.Windows.Forms.ComboBox c in comboContainer.Controls)
                    {
                        c.Enabled = (c.Items.Count > 1);
                        if (c.Enabled)
                        {
                            // Checkable combos report through DropUp plus ItemCheckChanged, which
                            // keeps item 0 exclusive. Plain combos use SelectionChangeCommitted.
                            if (c is CheckComboBox)
                            {
                                ((CheckComboBox)c).DropUp += new EventHandler(cmb_SelectionChangeCommitted);
                                ((CheckComboBox)c).ItemCheckChanged += new ControlEventHandler(combo_ItemCheckChanged);
                            }
                            else
                                c.SelectionChangeCommitted += new EventHandler(cmb_SelectionChangeCommitted);
                        }
                    }

                    // A stored ColorType of -1 becomes an empty mask. Any other value is applied
                    // as the bit mask directly.
                    if (Selections.ColorType == -1)
                        colorTypeCombo.BitwiseValue64 = 0;
                    else
                        colorTypeCombo.BitwiseValue64 = Selections.ColorType;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                con.Close();
                // Taken in finally, so the snapshot reflects whatever was built and restored, even
                // after a failure.
                selections = SaveUserSelections();
            }
        }

        public void SetParamCheckVisibility(bool visible)
        {
            // Only hides or shows the profile checkbox; its checked state is unchanged.
            paramsCheck.Visible = visible;
        }

        /// <summary>
        /// Returns a copy of baseDt's schema holding a leading row, then the given parameter's rows
        /// ordered by user_parameter_value_id. The leading row has value_name set to
        /// undefined_value and a DBNull value id. For example, value ids 12 and 10 give [leading,
        /// 10, 12], which matches how the combo items were added.
        /// </summary>
        private System.Data.DataTable GetTableWithUndefined(System.Data.DataTable baseDt, object user_parameter_id, object undefined_value)
        {
            System.Data.DataTable newdt = baseDt.Clone();
            // The id is formatted into the filter expression through its ToString.
            System.Data.DataRow[] dr = baseDt.Select(string.Format("user_parameter_id = {0}", user_parameter_id), "user_parameter_value_id ASC");
            if (undefined_value != null)
            {
                System.Data.DataRow emptyrow = newdt.NewRow();
                emptyrow["value_name"] = undefined_value;
                emptyrow["user_parameter_id"] = user_parameter_id;
                newdt.Rows.Add(emptyrow);
            }
            for (int i = 0; i < dr.Length; i++)
            {
                newdt.ImportRow(dr[i]);
            }
            // Marks the copied rows unchanged so the table carries no pending edits.
            newdt.AcceptChanges();
            return newdt;
        }



        /// <summary>
        /// Turns a combo's state into value ids. For a checkable combo, each checked item i adds
        /// row i's id followed by ";". The leading row's DBNull id adds an empty string, so item 0
        /// alone gives ";" and finally "". Items 1 and 3 with ids 10 and 14 give "10;14". For a
        /// plain combo, it returns the id of the row whose value_name matches the displayed text.
        /// Any exception yields an empty string.
        /// </summary>
        public static string Selindex2UPVID(System.Windows.Forms.ComboBox ctrl)
        {
            
            try
            {
                if (ctrl is CheckComboBox)
                {
                    CheckComboBox ct = ctrl as CheckComboBox;
                    System.Data.DataTable baseDt = ct.DataSource;
                    if (baseDt == null)
                        return string.Empty;
                    System.Data.DataRow[] rows = baseDt.Select(string.Format("user_parameter_id = {0}", Convert.ToInt32(ct.Tag)), "user_parameter_value_id ASC");
                    if (rows.Length == 0)
                        return string.Empty;
                    string ids = string.Empty;
                    for (int i = 0; i < rows.Length; i++)
                    {
                        if (baseDt.Columns.Contains("user_parameter_value_id"))
                        {
                            CheckBox chb = ct.Items[i] as CheckBox;
                            if (chb.Checked)
                                ids += rows[i]["user_parameter_value_id"].ToString() + ";";
                        }
                    }
                    // Drops only the last separator.
                    if(ids.Length > 0)ids = ids.Substring(0, ids.Length - 1);
                    return ids;
                }
                if (ctrl is SkinCombo)
                {
                    SkinCombo ct = ctrl as SkinCombo;
                    System.Data.DataTable baseDt = ct.DataSource;
                    if (baseDt == null || ct.SelectedIndex == -1)
                        return string.Empty;
                    if (baseDt.Columns.Contains("user_parameter_value_id") && baseDt.Columns.Contains("value_name"))
                    {
                        // Apostrophes are doubled because the text is embedded in a DataTable
                        // filter expression. The leading row matches by its name but has a DBNull
                        // id, so selecting it returns "".
                        System.Data.DataRow[] rows = baseDt.Select(string.Format("value_name = '{0}' AND user_parameter_id = {1}", ct.Text.Replace("'", "''"), Convert.ToInt32(ct.Tag)), "user_parameter_value_id ASC");
                        if (rows.Length == 0)
                            return string.Empty;
                        return rows[0]["user_parameter_value_id"].ToString();
                    }
                }
            }
            catch (Exception)
            { }
            return string.Empty;
        }

        /// <summary>
        /// Inverse of Selindex2UPVID. For a checkable combo it returns a mask with bit j set for
        /// each id that matches row j, so "10;14" against rows [leading, 10, 12, 14] gives 2 + 8 =
        /// 10. Null or empty input gives 0. For a plain combo it returns the index of the matching
        /// row, which is never 0 because the leading row's DBNull id is skipped. If nothing matches
        /// it returns -1, meaning no selection.
        /// </summary>
        public static int UPVID2Selindex(System.Windows.Forms.ComboBox ctrl, object upvid)
        {
            if (ctrl is CheckComboBox)
            {
                CheckComboBox ct = ctrl as CheckComboBox;
                System.Data.DataTable baseDt = ct.DataSource;
                if (baseDt == null || upvid == null || upvid.ToString() == string.Empty)
                    return 0;
                System.Data.DataRow[] rows = baseDt.Select(string.Format("user_parameter_id = {0}", Convert.ToInt32(ct.Tag)), "user_parameter_value_id ASC");
                if (rows.Length == 0)
                    return 0;
                string[] ids = upvid.ToString().Split(';');
                int indxs = 0;
                for (int i = 0; i < ids.Length; i++)
                {
                    for(int j = 0; j < rows.Length; j++)
                    {
                        if (rows[j]["user_parameter_value_id"] != DBNull.Value)
                        {
                            int id = Convert.ToInt32(ids[i]);
                            if (id.CompareTo(rows[j]["user_parameter_value_id"]) == 0)
                            {
                                // The row index j becomes a bit position, and break stops at the
                                // first row with that id.
                                indxs |= (int)Math.Pow(2, j);
                                break;
                            }
                        }
                    }
                }
                return indxs;
            }
            if (ctrl is SkinCombo)
            {
                SkinCombo ct = ctrl as SkinCombo;
                System.Data.DataTable baseDt = ct.DataSource;
                if (baseDt == null || upvid == null || upvid.ToString() == string.Empty)
                    return -1;
                System.Data.DataRow[] rows = baseDt.Select(string.Format("user_parameter_id = {0}", Convert.ToInt32(ct.Tag)), "user_parameter_value_id ASC");
                if (rows.Length == 0)
                    return -1;
                for(int i = 0; i < rows.Length; i++)
                {
                    // A conversion error on one row is ignored and the search continues with the
                    // next row.
                    try
                    {
                        if (rows[i]["user_parameter_value_id"] != DBNull.Value)
                        {
                            if (Convert.ToInt32(upvid).CompareTo(rows[i]["user_parameter_value_id"]) == 0)
                                return i;
                        }
                    }
                    catch (Exception)
                    { }
                }
            }
            return -1;
        }

        /// <summary>
        /// For every tagged combo, applies the entry whose key equals the Tag. Equals on boxed
        /// values also compares runtime types, so a boxed long 5 does not match an Int32 Tag of 5.
        /// Combos with no entry fall back to their first item. Untagged combos, such as the
        /// part-item combo, are left alone.
        /// </summary>
        private bool SetParams(Hashtable parameters)
        {
            foreach (System.Windows.Forms.Control ctrl in comboContainer.Controls)
            {
                if (ctrl.Tag != null)
                {
                    bool matched = false;
                    foreach (DictionaryEntry entry in parameters)
                    {
                        if (entry.Key.Equals(ctrl.Tag))
                        {
                            matched = true;
                            if (ctrl is CheckComboBox)
                            {
                                CheckComboBox ct = ctrl as CheckComboBox;
                                System.Data.DataTable dt = ct.DataSource;
                                if (dt == null || !dt.Columns.Contains("user_parameter_value_id"))
                                    continue;
                                ct.BitwiseValue64 = UPVID2Selindex(ct, entry.Value);
                            }
                            else if (ctrl is SkinCombo)
                            {
                                SkinCombo ct = ctrl as SkinCombo;
                                System.Data.DataTable dt = ct.DataSource;
                                if (dt == null || !dt.Columns.Contains("user_parameter_value_id"))
                                    continue;
                                ct.SelectedIndex = UPVID2Selindex(ct, entry.Value);
                            }
                            break;
                        }
                    }
                    if (!matched)
                    {
                        if (ctrl is CheckComboBox)
                        {
                            CheckComboBox ct = ctrl as CheckComboBox;
                            // Mask 1 checks only item 0, the parameter-name item.
                            ct.BitwiseValue64 = 1;
                        }
                        else
                            if (ctrl is SkinCombo)
                            {
                                SkinCombo ct = ctrl as SkinCombo;
                                ct.SelectedIndex = 0;
                            }
                    }
                }
            }
            return true;
        }

		#region ILocalizable Members
		/// <summary>
		/// Pulls colors, captions, button skins and tooltips from the localizer, replacing the
		/// designer defaults.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			Cursor = HMCursors.DefaultCursor;
			gradientPanel.StartColor = localizer.GetColor(XmlNodes.PartFilterDlg, XmlAttributes.StartColor);
			gradientPanel.EndColor = localizer.GetColor(XmlNodes.PartFilterDlg, XmlAttributes.EndColor);
			paramsCheck.Text = localizer.GetString(XmlNodes.FilterUserParams);
			colorTypeCheck.Text = localizer.GetString(XmlNodes.FilterColorType);
			captionLabel.Text = localizer.GetString(XmlNodes.FilterCaption);
			resetBtn.NormalSkin = localizer.GetImage(XmlNodes.FilterReset);
			resetBtn.ActiveSkin = localizer.GetImage(XmlNodes.FilterReset, XmlAttributes.Active);
			resetBtn.PressedSkin = localizer.GetImage(XmlNodes.FilterReset, XmlAttributes.Pressed);
			resetBtn.Text = localizer.GetString(XmlNodes.FilterReset);
			toolTip.SetToolTip(resetBtn, localizer.GetHint(XmlNodes.FilterReset));
			closeBtn.NormalSkin = localizer.GetImage(XmlNodes.Close);
			closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.Close, XmlAttributes.Active);
			closeBtn.PressedSkin = localizer.GetImage(XmlNodes.Close, XmlAttributes.Pressed);
			toolTip.SetToolTip(closeBtn, localizer.GetHint(XmlNodes.FilterCancel));
            skinCheckbox1.Text = localizer.GetString(XmlNodes.valueFilter);
            toolTip.SetToolTip(value_name, localizer.GetHint(XmlNodes.valueFilterHint));
		}
		#endregion
        #region IRelocate Members

        public void Relocate(MousePositionEventArg e)
        {
            // Adds the event position to the parent's left edge plus 2 px, and makes the dialog's
            // bottom edge sit at the event Y plus the parent's bottom. For example, position (100,
            // -20), parent Left 50, Bottom 700 and Height 479 give a location of (152, 201).
            Location = new Point(e.SetGetPosition.X + Core.WorkArea.Instance.Parent.Left + 2, 
                e.SetGetPosition.Y + Core.WorkArea.Instance.Parent.Bottom - Height);
        }

        #endregion
		
        /// <summary>
        /// Override to change form shape to a round rectangle
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
		{
			// A zero size would produce an empty region, so it is skipped. Corners are rounded
			// with a 10 by 10 ellipse.
			if (Width != 0 && Height != 0)
			{
				IntPtr regionPointer = Core.NativeMethods.CreateRoundRectRgn(0, 0, Width, Height, 10, 10);
				Region = Region.FromHrgn(regionPointer);
				// The native handle is released once the managed Region has been built from it.
				Region.ReleaseHrgn(regionPointer);
			}
			base.OnResize(e);
		}

		private void cancelBtn_Click(object sender, EventArgs e)
		{
			// Clears the result set by the button's designer DialogResult before closing. Closing
			// still runs PartFilterDlg_Closing.
			DialogResult = DialogResult.None;
			Close();
		}

        private void PartFilterDlg_LocationChanged(object sender, EventArgs e)
        {
            // If the lowest combo overhangs the container, the form grows by the overhang and
            // moves up by the same amount, so its bottom edge stays put. For example, a container
            // height of 262 with the last Bottom at 300 gives dh=38. Because the container is
            // anchored top and bottom, it grows with the form.
            if (comboContainer.Controls.Count > 0 && comboContainer.Controls[comboContainer.Controls.Count - 1].Bottom > comboContainer.Height)
            {
                int dh = comboContainer.Controls[comboContainer.Controls.Count - 1].Bottom - comboContainer.Height;
                this.Height += dh;
                this.Top = this.Top - dh;
            }
        }

        private void cmb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Checkable combos raise DropUp even when nothing changed, so only a true IsChanged
            // passes on.
            if(sender is CheckComboBox && !((CheckComboBox)sender).IsChanged)
                return;
            FilterChangedEventArgs filterArg = new FilterChangedEventArgs();
            // The color combo reports a color change only while its checkbox is on. Every other
            // sender reports a parameter change.
            if (sender.Equals(colorTypeCombo))
            {
                if (colorTypeCheck.Checked)
                    filterArg.ColorTypeChanged = true;
                else
                    filterArg.ColorTypeChanged = false;
            }
            else
                filterArg.ParamChanged = true;
            OnFilterChanged(filterArg);
        }

        [Browsable(false), DefaultValue(null)]
        public FilterDlgSelections Selections
        {
            get { return selections; }
            set { selections = value; }
        }

        public event FilterChangedEventHandler FilterChanged;
        protected virtual void OnFilterChanged(FilterChangedEventArgs e)
        {
            // Lets queued window messages run before control states are read.
            Application.DoEvents();
            // Selected rows are appended to the args' own list, which subscribers read.
            ArrayList arrList = e.UserParams;

            foreach (System.Windows.Forms.Control ctrl in comboContainer.Controls)
            {
                if (ctrl is CheckComboBox)
                {
                    CheckComboBox ct = ctrl as CheckComboBox;
                    System.Data.DataTable dt = ct.DataSource;
                    if (dt == null)
                        continue;
                    // Row i of the sorted selection pairs with item i. A checked item 0 adds the
                    // leading row with a DBNull value id. If there are fewer items than rows, the
                    // cast or indexer fails, and the rest of that combo is skipped.
                    System.Data.DataRow[] rows = dt.Select(string.Format("user_parameter_id = {0}", Convert.ToInt32(ct.Tag)), "user_parameter_value_id ASC");
                    if (rows.Length == 0)
                        continue;
                    try
                    {
                        for (int i = 0; i < rows.Length; i++)
                        {
                            
                            CheckBox chb = ct.Items[i] as CheckBox;
                            if (chb.Checked)
                                arrList.Add(rows[i]);
                        }
                    }
                    catch (Exception)
                    { }
                }
                else
                    if (ctrl is SkinCombo)
                    {
                        SkinCombo ct = ctrl as SkinCombo;
                        System.Data.DataTable dt = ct.DataSource;
                        if (dt == null || ct.SelectedIndex == -1)
                            continue;
                        // Only the part-item table has a part_item_id column. Index 0 adds every
                        // row with a real id, which is all part items. Any other index adds that
                        // single row, which lines up because the catch-all row was inserted at 0.
                        if (dt.Columns.Contains("part_item_id") && ct.SelectedIndex != -1)
                        {
                            if (ct.SelectedIndex == 0)
                            {
                                foreach (System.Data.DataRow r in dt.Rows)
                                    if (r["part_item_id"] != DBNull.Value)
                                        arrList.Add(r);
                            }
                            else
                                arrList.Add(dt.Rows[ct.SelectedIndex]);
                        }
                        else
                        {
                            // Plain parameter combos add the row at the selected index unless it
                            // is the leading row, so index 0 adds nothing for that parameter.
                            System.Data.DataRow[] rows = dt.Select(string.Format("user_parameter_id = {0}", Convert.ToInt32(ct.Tag)), "user_parameter_value_id ASC");
                            if (rows.Length == 0)
                                continue;
                            if (ct.SelectedIndex >= rows.Length)
                                continue;
                            if (rows[ct.SelectedIndex]["user_parameter_value_id"] != DBNull.Value)
                                arrList.Add(rows[ct.SelectedIndex]);
                        }
                    }
            }
            // Checked color items are added whether or not colorTypeCheck is on; the args' flags
            // carry that state. When color types were not loaded the item list is empty, so the
            // table is never used.
            System.Data.DataTable dtColorType = colorTypeCombo.DataSource;
            {
                for (int i = 0; i < colorTypeCombo.Items.Count; i++)
                {
                    if (((CheckBox)colorTypeCombo.Items[i]).Checked)
                    {
                        System.Data.DataRow[] rows = dtColorType.Select("color_type = '" + ((CheckBox)colorTypeCombo.Items[i]).Text.Replace("'", "''") + "'");
                        if (rows.Length > 0)
                            arrList.Add(rows[0]);
                    }
                }
                if (FilterChanged != null)
                    FilterChanged.Invoke(this, e);
            }
        }

        private FilterDlgSelections SaveUserSelections()
        {
            // Every child is treated as a SkinCombo, including the checkable ones.
            FilterDlgSelections selections = new FilterDlgSelections();
            foreach (SkinCombo combo in comboContainer.Controls)
            {
                System.Data.DataTable dt  = combo.DataSource;
                if (dt == null)
                    continue;
                if (dt.Columns.Contains("part_item_id"))
                {
                    // The part-item row is found by the displayed name. The catch-all row has a
                    // DBNull id, so PartType keeps the default of the new snapshot.
                    System.Data.DataRow[] rows = dt.Select(string.Format("part_item_name = '{0}'", Convert.ToString(combo.SelectedItem).Replace("'", "''")));
                    if (rows.Length == 0)
                        continue;
                    if (rows[0]["part_item_id"] != DBNull.Value)
                    {
                        // The unboxing cast requires the column value to be a boxed Int32.
                        selections.PartType = (int)rows[0]["part_item_id"];
                    }
                }
                else
                {
                    string upvids = Selindex2UPVID(combo);
                    // Parameters whose state converts to no ids, such as ones left on the leading
                    // item, are not stored. SetParams then resets them to their first item.
                    if (upvids.Trim() != string.Empty)
                        selections.UserSelections.Add(combo.Tag, upvids);
                }
            }
            
            selections.ColorType = colorTypeCombo.BitwiseValue64;

            return selections;
        }

		/// <summary>
		/// Returns every combo with more than one item to its first entry and clears the
		/// checkboxes, then raises one filter change. Any nonzero mask on a checkable combo,
		/// including the already-reset value 1, marks a parameter change. Color state is reset only
		/// if the color filter was on.
		/// </summary>
		private void resetBtn_Click(object sender, EventArgs e)
		{
            FilterChangedEventArgs filterArg = new FilterChangedEventArgs();
            foreach (System.Windows.Forms.ComboBox ctrl in comboContainer.Controls)
            {
                if (ctrl.Items.Count > 1)
                {
                    if (ctrl is CheckComboBox)
                    {
                        if (((CheckComboBox)ctrl).BitwiseValue64 != 0)
                            filterArg.ParamChanged = true;
                        ((CheckComboBox)ctrl).BitwiseValue64 = 1U;
                    }
                    else
                        if (ctrl is SkinCombo)
                        {
                            if (ctrl.SelectedIndex != 0)
                                filterArg.ParamChanged = true;
                            ctrl.SelectedIndex = 0;
                        }
                }
            }
            if (colorTypeCheck.Checked)
            {
                filterArg.ColorTypeChanged = true;
                colorTypeCombo.BitwiseValue64 = 0;
                // Unchecks every color item and the color checkbox.
                StatusSeasonFilter = false;
            }
            // These setters raise CheckedChanged when the value actually changes. That re-enables
            // multi-item combos and disables the color combo.
            paramsCheck.Checked = false;
            colorTypeCheck.Checked = false;
            OnFilterChanged(filterArg);
            if (skinCheckbox1.Checked)
            {
                // Calling the handler directly flips name mode off and raises one reset. The
                // Checked flag is then cleared with the handler detached, so the mode is not
                // flipped back, and a second reset event follows.
                this.skinCheckbox1_CheckedChanged(this, null);
                skinCheckbox1.CheckedChanged -= new System.EventHandler(this.skinCheckbox1_CheckedChanged);
                skinCheckbox1.Checked = false;
                skinCheckbox1.CheckedChanged += new System.EventHandler(this.skinCheckbox1_CheckedChanged);
                FilterByValueNameArgs e1 = new FilterByValueNameArgs();
                e1.ResetFilter = true;
                if (OnFilterByValueChanged != null)
                    OnFilterByValueChanged(this, e1);
            }
		}

		private void paramsCheck_Click(object sender, EventArgs e)
		{
			// Turning the profile filter on first saves the current choices and then shows the
			// user profile's values. Turning it off restores the saved choices. Either way a
			// parameter change is raised.
			if (paramsCheck.Checked)
			{
				Selections = SaveUserSelections();
                SetParams(Core.WorkArea.Instance.UserProfile);
            }
			else
				SetParams(Selections.UserSelections);
            FilterChangedEventArgs filterArg = new FilterChangedEventArgs();
            filterArg.ParamChanged = true;
            OnFilterChanged(filterArg);
        }

        /// <summary>
        /// Forces subscribers to re-read both parameter and color state.
        /// </summary>
        public void InvokeFilterChanged()
        {
            FilterChangedEventArgs filterArg = new FilterChangedEventArgs();
            filterArg.ParamChanged = true;
            filterArg.ColorTypeChanged = true;
            OnFilterChanged(filterArg);
        }

		private void colorTypeCheck_Click(object sender, EventArgs e)
		{
            FilterChangedEventArgs filterArg = new FilterChangedEventArgs();
            if (colorTypeCheck.Checked)
			{
				// The current mask is saved before being replaced. A known color type id N selects
				// bit N-1, so id 3 gives mask 4, assuming items follow color_type_id order
				// starting at 1. With no known id the mask is cleared.
				Selections.ColorType = colorTypeCombo.BitwiseValue64;
				if (ColorTypeDefiner.Instance != null && ColorTypeDefiner.ColorTypeID > 0)
					colorTypeCombo.BitwiseValue64 = (long) Math.Pow(2, (ColorTypeDefiner.ColorTypeID - 1));
				else
					colorTypeCombo.BitwiseValue64 = 0;
                filterArg.ColorTypeChanged = true;
            }
			else
			{
				// The saved mask is written back, then StatusSeasonFilter sets every item and the
				// checkbox to unchecked.
				colorTypeCombo.BitwiseValue64 = Selections.ColorType;
                filterArg.ColorTypeChanged = false;
                StatusSeasonFilter = false;
            }
            OnFilterChanged(filterArg);
        }

		private void paramsCheck_CheckedChanged(object sender, EventArgs e)
		{
			// While the profile filter is active, all combos are locked. Afterwards only
			// multi-item combos are unlocked.
			foreach (System.Windows.Forms.ComboBox ctrl in comboContainer.Controls)
				ctrl.Enabled = ctrl.Items.Count > 1 && !paramsCheck.Checked;
		}

        private void colorTypeCheck_CheckedChanged(object sender, EventArgs e)
        {
            colorTypeCombo.Enabled = colorTypeCheck.Checked;
        }

        private void PartFilterDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The snapshot is taken before the color state is reset, so the restored mask is the
            // one just saved. The close is never cancelled, and subscribers get a final change
            // with ColorTypeChanged false.
            selections = SaveUserSelections();
            colorTypeCheck.Checked = false;
            FilterChangedEventArgs filterArg = new FilterChangedEventArgs();
            colorTypeCombo.BitwiseValue64 = Selections.ColorType;
            filterArg.ColorTypeChanged = false;
            StatusSeasonFilter = false;
            OnFilterChanged(filterArg);
        }

        /// <summary>
        /// Write-only switch that sets every color item checkbox and the color filter checkbox to
        /// the same value. It assumes every color item is a CheckBox.
        /// </summary>
        public bool StatusSeasonFilter
        {
            set
            {
                foreach (CheckBox item in colorTypeCombo.Items)
                    item.Checked = value;
                colorTypeCheck.Checked = value;
            }
        }

        /// <summary>
        /// Keeps item 0 exclusive. When bit 0 is set in the mask read here, every item except the
        /// one just toggled is unchecked. Checking item 0 therefore clears the values, and checking
        /// a value while item 0 is on leaves only that value. If the mask is 0, item 0 is checked
        /// again, so a checkable combo never ends up with nothing selected.
        /// </summary>
        private void combo_ItemCheckChanged(object sender, ControlEventArgs e)
        {
            CheckComboBox ctrl = sender as CheckComboBox;
            long bws = ctrl.BitwiseValue64;
            if ((bws & 1) == 1)
            {
                CheckBox chb = e.Control as CheckBox;
                foreach (CheckBox chb1 in ctrl.Items)
                {
                    if(!chb1.Equals(chb))
                        chb1.Checked = false;
                }
            }
            else
                if (bws == 0)
                    ctrl.BitwiseValue64 = 1;
        }

        public delegate void FilteByValueName(object sender, FilterByValueNameArgs e);
        public event FilteByValueName OnFilterByValueChanged;

        private void skinCheckbox1_CheckedChanged(object sender, EventArgs e)
        {
            
            // Entering name mode disables every other filter control, clears the text, starts the
            // debounce timer and focuses the box.
            if (!value_name.Enabled)
            {
                value_name.Enabled = true;
                foreach (System.Windows.Forms.ComboBox cmb in comboContainer.Controls)
                {
                    cmb.Enabled = false;
                }
                colorTypeCombo.Enabled = false;
                paramsCheck.Enabled = false;
                colorTypeCheck.Enabled = false;
                value_name.Text = string.Empty;
                m_tmr.Start();
                value_name.Focus();
            }
            else
            {
                // Leaving name mode re-enables all combos and checkboxes, stops the timer and
                // tells subscribers to drop the name filter.
                value_name.Enabled = false;
                foreach (System.Windows.Forms.ComboBox cmb in comboContainer.Controls)
                {
                    cmb.Enabled = true;
                }
                colorTypeCombo.Enabled = true;
                paramsCheck.Enabled = true;
                colorTypeCheck.Enabled = true;
                value_name.Text = string.Empty;
                m_tmr.Stop();
                FilterByValueNameArgs e1 = new FilterByValueNameArgs();
                e1.ResetFilter = true;
                if (OnFilterByValueChanged != null)
                    OnFilterByValueChanged(this, e1);
            }
            
        }

        private void tmr_Tick(object sender, EventArgs e)
        {
            // A non-empty text is sent once and the timer stops until the next edit. An empty text
            // is sent only if a non-empty one went out before. In that case the timer keeps
            // ticking, but the cleared flag keeps later ticks silent. For example, typing "ab"
            // sends "ab"; clearing the box sends "" once.
            if (value_name.Text.Length > 0)
            {
                updateFlag = true;
                ((Timer)sender).Stop();
                FilterByValueNameArgs e1 = new FilterByValueNameArgs();
                e1.InputText = value_name.Text;
                if (OnFilterByValueChanged != null)
                    OnFilterByValueChanged(this, e1);
                value_name.Focus();
            }
            else
                if (updateFlag)
                {
                    FilterByValueNameArgs e1 = new FilterByValueNameArgs();
                    updateFlag = false;
                    e1.InputText = value_name.Text;
                    if (OnFilterByValueChanged != null)
                        OnFilterByValueChanged(this, e1);
                    value_name.Focus();
                }
            
        }

        private void value_name_TextChanged(object sender, EventArgs e)
        {
            // Stopping and restarting resets the countdown, so the tick comes 1500 ms after the
            // most recent edit. Clearing the text on a mode switch also passes through here.
            m_tmr.Stop();
            m_tmr.Start();
        }

		
        
	}
}
