/*
 * Edits a part's type and up to eight subtype values, or, in filter mode, builds a search filter
 * from the same choices. OnLoad reads part type names from part_items. LoadSubtypes and IniCombo
 * fill the subtype combos from user_parameter_values for the chosen type, and SetSubtypes selects
 * entries from PartInfo, either as stored or after reading the active layer's part record from the
 * database. In edit mode, OK and Apply copy the selections into PartInfo, save the active layer as
 * a part file through a save dialog, and rewrite its parts and parts_info rows in UpdateDB. In
 * filter mode each committed combo change raises FilterChanged with the matching value rows.
 * Localize must run before the form loads, because OnLoad skips all database work while no
 * localizer is stored.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Data.OleDb;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.MarshalDialogs;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Subtype combo i in m_comboList corresponds to PartInfo.subtype[i]. PartInfo.type and the
	/// comboType index differ by one above index 7.
	/// </summary>
	public class PartInfoDlg : FadeForm, ILocalizable
	{
		SkinButton okBtn;
		SkinButton closeBtn;
		SkinLabel captionLabel;
		private GradientPanel gradientPanel;
		/// <summary>
		/// Stays null until Localize receives a non-null localizer. OnLoad, and the save paths of
		/// OK and Apply, read it.
		/// </summary>
		private Localizer m_localizer;
        ExSaveFileDialog saveDlg;
		/// <summary>
		/// Current type and subtype values. The PartInfo setter replaces it as a whole, and
		/// PartInfoFromView and the button handlers also write through its subtype array.
		/// </summary>
		private SPartInfo m_partInfo;
		private SkinCombo comboSubType7;
		private SkinCombo comboSubType6;
		private SkinCombo comboSubType5;
		private SkinCombo comboSubType4;
		private SkinCombo comboSubType3;
		private SkinCombo comboSubType1;
		private SkinCombo comboSubType2;
		private SkinCombo comboSubType0;
		private SkinCombo comboType;
		/// <summary>
		/// Holds the subtype combos in subtype order 0 to 7, added in OnLoad. Before load it is
		/// empty, so loops over it do nothing.
		/// </summary>
		private ArrayList m_comboList;
		private System.Windows.Forms.ToolTip toolTip;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private SkinButton cancelBtn;
		private SkinButton applyBtn;

		/// <summary>
		/// Starts in edit mode with an SPartInfo built from 0. Callers set PartInfo and
		/// AsFilterDialog before Localize and before showing the form, because both are read at
		/// those points.
		/// </summary>
		public PartInfoDlg()
		{
            InitializeComponent();
			this.PartInfo = new SPartInfo(0);
			this.m_comboList = new ArrayList();
			this.AsFilterDialog = false;
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds a borderless form filled by a gradient panel. okBtn is the accept button and
		/// closeBtn the cancel button, so Enter and Escape go to them. All eight subtype combos
		/// share the same two handlers, and comboType starts with LockDropDown set until OnLoad
		/// assigns it from the mode.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartInfoDlg));
			this.gradientPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.applyBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.cancelBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.captionLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.closeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.okBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.comboSubType7 = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.comboSubType6 = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.comboSubType5 = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.comboSubType4 = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.comboSubType3 = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.comboSubType1 = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.comboSubType2 = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.comboSubType0 = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.comboType = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.saveDlg = new ExSaveFileDialog();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.captionLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.okBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboType)).BeginInit();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.applyBtn);
			this.gradientPanel.Controls.Add(this.cancelBtn);
			this.gradientPanel.Controls.Add(this.captionLabel);
			this.gradientPanel.Controls.Add(this.closeBtn);
			this.gradientPanel.Controls.Add(this.okBtn);
			this.gradientPanel.Controls.Add(this.comboSubType7);
			this.gradientPanel.Controls.Add(this.comboSubType6);
			this.gradientPanel.Controls.Add(this.comboSubType5);
			this.gradientPanel.Controls.Add(this.comboSubType4);
			this.gradientPanel.Controls.Add(this.comboSubType3);
			this.gradientPanel.Controls.Add(this.comboSubType1);
			this.gradientPanel.Controls.Add(this.comboSubType2);
			this.gradientPanel.Controls.Add(this.comboSubType0);
			this.gradientPanel.Controls.Add(this.comboType);
			this.gradientPanel.CornerRadius = 10;
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(235)), ((System.Byte)(230)), ((System.Byte)(221)));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			this.gradientPanel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.SmoothShadow;
			this.gradientPanel.ShowLineBorder = false;
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size(208, 384);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(149)), ((System.Byte)(52)), ((System.Byte)(63)));
			this.gradientPanel.TabIndex = 0;
			this.gradientPanel.VerticalScroll = false;
			// 
			// applyBtn
			// 
            this.applyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.applyBtn.BackColor = System.Drawing.Color.Transparent;
			this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.applyBtn.ForeColor = System.Drawing.Color.White;
			this.applyBtn.Location = new System.Drawing.Point(104, 324);
			this.applyBtn.LockResize = false;
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("applyBtn.NormalSkin")));
			this.applyBtn.Size = new System.Drawing.Size(88, 24);
			this.applyBtn.TabIndex = 22;
			this.applyBtn.Text = "Apply";
			this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.applyBtn.UseVisualStyleBackColor = false;
			this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
			// 
			// cancelBtn
			// 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.cancelBtn.ForeColor = System.Drawing.Color.White;
			this.cancelBtn.Location = new System.Drawing.Point(8, 353);
			this.cancelBtn.LockResize = false;
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("cancelBtn.NormalSkin")));
			this.cancelBtn.Size = new System.Drawing.Size(192, 28);
			this.cancelBtn.TabIndex = 21;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.cancelBtn.UseVisualStyleBackColor = false;
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// captionLabel
			// 
			this.captionLabel.BackColor = System.Drawing.Color.Transparent;
			this.captionLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.captionLabel.ForeColor = System.Drawing.Color.White;
			this.captionLabel.Location = new System.Drawing.Point(12, 7);
			this.captionLabel.Name = "captionLabel";
			this.captionLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.captionLabel.Size = new System.Drawing.Size(164, 16);
			this.captionLabel.TabIndex = 20;
			this.captionLabel.Text = "Information";
			// 
			// closeBtn
			// 
            this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.closeBtn.BackColor = System.Drawing.Color.Transparent;
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.closeBtn.Location = new System.Drawing.Point(176, 3);
			this.closeBtn.LockResize = false;
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
			this.closeBtn.Size = new System.Drawing.Size(24, 24);
			this.closeBtn.TabIndex = 19;
			this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.closeBtn.UseVisualStyleBackColor = false;
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			// 
			// okBtn
			// 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.BackColor = System.Drawing.Color.Transparent;
			this.okBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.okBtn.ForeColor = System.Drawing.Color.White;
			this.okBtn.Location = new System.Drawing.Point(14, 324);
			this.okBtn.LockResize = false;
			this.okBtn.Name = "okBtn";
			this.okBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("okBtn.NormalSkin")));
			this.okBtn.Size = new System.Drawing.Size(88, 24);
			this.okBtn.TabIndex = 18;
			this.okBtn.Text = "OK";
			this.okBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.okBtn.UseVisualStyleBackColor = false;
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// comboSubType7
			// 
            this.comboSubType7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType7.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.comboSubType7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType7.EndColor = System.Drawing.Color.White;
			this.comboSubType7.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType7.ExpandButtonNormal")));
			this.comboSubType7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType7.ForeColor = System.Drawing.SystemColors.ControlText;
			this.comboSubType7.ItemHeight = 17;
			this.comboSubType7.Location = new System.Drawing.Point(13, 288);
			this.comboSubType7.Name = "comboSubType7";
			this.comboSubType7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.comboSubType7.Size = new System.Drawing.Size(182, 23);
			this.comboSubType7.TabIndex = 17;
			this.comboSubType7.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			this.comboSubType7.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			// 
			// comboSubType6
			// 
            this.comboSubType6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType6.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.comboSubType6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType6.EndColor = System.Drawing.Color.White;
			this.comboSubType6.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType6.ExpandButtonNormal")));
			this.comboSubType6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.comboSubType6.ItemHeight = 17;
			this.comboSubType6.Location = new System.Drawing.Point(13, 256);
			this.comboSubType6.Name = "comboSubType6";
			this.comboSubType6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.comboSubType6.Size = new System.Drawing.Size(182, 23);
			this.comboSubType6.TabIndex = 16;
			this.comboSubType6.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			this.comboSubType6.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			// 
			// comboSubType5
			// 
            this.comboSubType5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType5.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.comboSubType5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType5.EndColor = System.Drawing.Color.White;
			this.comboSubType5.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType5.ExpandButtonNormal")));
			this.comboSubType5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.comboSubType5.ItemHeight = 17;
			this.comboSubType5.Location = new System.Drawing.Point(13, 224);
			this.comboSubType5.Name = "comboSubType5";
			this.comboSubType5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.comboSubType5.Size = new System.Drawing.Size(182, 23);
			this.comboSubType5.TabIndex = 15;
			this.comboSubType5.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			this.comboSubType5.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			// 
			// comboSubType4
			// 
            this.comboSubType4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType4.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.comboSubType4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType4.EndColor = System.Drawing.Color.White;
			this.comboSubType4.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType4.ExpandButtonNormal")));
			this.comboSubType4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.comboSubType4.ItemHeight = 17;
			this.comboSubType4.Location = new System.Drawing.Point(13, 192);
			this.comboSubType4.Name = "comboSubType4";
			this.comboSubType4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.comboSubType4.Size = new System.Drawing.Size(182, 23);
			this.comboSubType4.TabIndex = 14;
			this.comboSubType4.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			this.comboSubType4.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			// 
			// comboSubType3
			// 
            this.comboSubType3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.comboSubType3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType3.EndColor = System.Drawing.Color.White;
			this.comboSubType3.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType3.ExpandButtonNormal")));
			this.comboSubType3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.comboSubType3.ItemHeight = 17;
			this.comboSubType3.Location = new System.Drawing.Point(13, 160);
			this.comboSubType3.Name = "comboSubType3";
			this.comboSubType3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.comboSubType3.Size = new System.Drawing.Size(182, 23);
			this.comboSubType3.TabIndex = 13;
			this.comboSubType3.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			this.comboSubType3.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			// 
			// comboSubType1
			// 
            this.comboSubType1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.comboSubType1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType1.EndColor = System.Drawing.Color.White;
			this.comboSubType1.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType1.ExpandButtonNormal")));
			this.comboSubType1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.comboSubType1.ItemHeight = 17;
			this.comboSubType1.Location = new System.Drawing.Point(13, 96);
			this.comboSubType1.Name = "comboSubType1";
			this.comboSubType1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.comboSubType1.Size = new System.Drawing.Size(182, 23);
			this.comboSubType1.TabIndex = 12;
			this.comboSubType1.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			this.comboSubType1.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			// 
			// comboSubType2
			// 
            this.comboSubType2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.comboSubType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType2.EndColor = System.Drawing.Color.White;
			this.comboSubType2.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType2.ExpandButtonNormal")));
			this.comboSubType2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.comboSubType2.ItemHeight = 17;
			this.comboSubType2.Location = new System.Drawing.Point(13, 128);
			this.comboSubType2.Name = "comboSubType2";
			this.comboSubType2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.comboSubType2.Size = new System.Drawing.Size(182, 23);
			this.comboSubType2.TabIndex = 11;
			this.comboSubType2.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			this.comboSubType2.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			// 
			// comboSubType0
			// 
            this.comboSubType0.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType0.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.comboSubType0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType0.EndColor = System.Drawing.Color.White;
			this.comboSubType0.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType0.ExpandButtonNormal")));
			this.comboSubType0.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType0.ForeColor = System.Drawing.SystemColors.ControlText;
			this.comboSubType0.ItemHeight = 17;
			this.comboSubType0.Location = new System.Drawing.Point(13, 64);
			this.comboSubType0.Name = "comboSubType0";
			this.comboSubType0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.comboSubType0.Size = new System.Drawing.Size(182, 23);
			this.comboSubType0.TabIndex = 10;
			this.comboSubType0.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			this.comboSubType0.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			// 
			// comboType
			// 
            this.comboType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
			this.comboType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboType.EndColor = System.Drawing.Color.White;
			this.comboType.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboType.ExpandButtonNormal")));
			this.comboType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboType.ForeColor = System.Drawing.SystemColors.ControlText;
			this.comboType.ItemHeight = 17;
			this.comboType.Location = new System.Drawing.Point(13, 32);
			this.comboType.LockDropDown = true;
			this.comboType.Name = "comboType";
			this.comboType.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.comboType.Size = new System.Drawing.Size(182, 23);
			this.comboType.TabIndex = 9;
			this.comboType.SelectionChangeCommitted += new System.EventHandler(this.comboType_SelectionChangeCommitted);
			this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
			// 
			// saveDlg
			// 
            this.saveDlg.ControlsCaptions = new MarshalDialogs.FileDlgControlsCaptions("", "", "", "", "", "", "");
            this.saveDlg.Layout = new MarshalDialogs.DialogLayout("", "Bradanor.PrivaVio.Gui.PreviewPane", "", "");
			this.saveDlg.SelectionChanged += new System.EventHandler(this.saveDlg_SelectionChanged);
			// 
			// PartInfoDlg
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.closeBtn;
			this.ClientSize = new System.Drawing.Size(208, 384);
			this.Controls.Add(this.gradientPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PartInfoDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Information";
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.captionLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.okBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboType)).EndInit();
			this.ResumeLayout(false);

		}
		#region Event Handlers
		/// <summary>
		/// Resets DialogResult to None before closing; cancelBtn_Click does the same.
		/// </summary>
		private void closeBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.None;
			this.Close();
		}

		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.None;
			this.Close();
		}

		/// <summary>
		/// The mode is kept as a marker in captionLabel.Tag: a non-null Tag means filter mode.
		/// Localize reads it to pick the caption, and OnLoad reads it to hide OK and Apply, so set
		/// it before either runs.
		/// </summary>
		[DefaultValue(false)]
		public bool AsFilterDialog
		{
			get 
			{
				return this.captionLabel.Tag == null ? false : true;
			}
			set
			{
				this.captionLabel.Tag = value ? "Filter" : null;
			}
		}

		/// <summary>
		/// Plain accessor. OnLoad, the combo handlers and the button handlers read a copy, change
		/// it and assign it back through this setter.
		/// </summary>
		public SPartInfo PartInfo
		{
			get
			{
				return this.m_partInfo;
			}
			set
			{
				this.m_partInfo = value;
			}
		}

		#endregion Event Handlers

		#region ILocalizable Members

		/// <summary>
		/// A null localizer returns at once and leaves m_localizer unset, which later makes OnLoad
		/// skip loading types and subtypes. Otherwise it stores the localizer and applies skins,
		/// texts, hints and panel colors. Exceptions are rethrown to the caller.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			try
			{
				if(localizer == null)
				{
					return;
				}
				m_localizer = localizer;
                okBtn.NormalSkin = localizer.GetImage(XmlNodes.okBtn);
                okBtn.ActiveSkin = localizer.GetImage(XmlNodes.okBtn, XmlAttributes.skinActive);
                okBtn.PressedSkin = localizer.GetImage(XmlNodes.okBtn, XmlAttributes.skinPressed);
                okBtn.Text = localizer.GetString(XmlNodes.okBtn);
                toolTip.SetToolTip(okBtn, localizer.GetHint(XmlNodes.okBtn));
                applyBtn.NormalSkin = localizer.GetImage(XmlNodes.applyBtn);
                applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.applyBtn, XmlAttributes.skinActive);
                applyBtn.PressedSkin = localizer.GetImage(XmlNodes.applyBtn, XmlAttributes.skinPressed);
                applyBtn.Text = localizer.GetString(XmlNodes.applyBtn);
                toolTip.SetToolTip(applyBtn, localizer.GetHint(XmlNodes.applyBtn));
                cancelBtn.NormalSkin = localizer.GetImage(XmlNodes.cancelBtn);
                cancelBtn.ActiveSkin = localizer.GetImage(XmlNodes.cancelBtn, XmlAttributes.skinActive);
                cancelBtn.PressedSkin = localizer.GetImage(XmlNodes.cancelBtn, XmlAttributes.skinPressed);
                cancelBtn.Text = localizer.GetString(XmlNodes.cancelBtn);
                toolTip.SetToolTip(cancelBtn, localizer.GetHint(XmlNodes.cancelBtn));
                closeBtn.NormalSkin = localizer.GetImage(XmlNodes.closeBtn);
                closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.closeBtn, XmlAttributes.skinActive);
                closeBtn.PressedSkin = localizer.GetImage(XmlNodes.closeBtn, XmlAttributes.skinPressed);
                toolTip.SetToolTip(closeBtn, localizer.GetHint(XmlNodes.closeBtn));
                // The caption reflects AsFilterDialog as it is at the time of this call, not at
                // load.
                captionLabel.Text = AsFilterDialog ? localizer.GetString(XmlNodes.filterDialog) : localizer.GetString(XmlNodes.partInfoDialog);
				
				this.gradientPanel.StartColor = localizer.GetColor(XmlNodes.greenPanel, XmlAttributes.fromColor);
				this.gradientPanel.EndColor = localizer.GetColor(XmlNodes.greenPanel, XmlAttributes.toColor);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		#endregion

		#region FilterChanged event and methods
		/// <summary>
		/// The event that is raised when the filter is changed.
		/// </summary>
		public event FilterChangedEventHandler FilterChanged;

		/// <summary>
		/// <p>Raises the <see cref="FilterChanged"/> event.</p>
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnFilterChanged(FilterChangedEventArgs e)
		{
			if (FilterChanged != null)
				FilterChanged(this, e);
		}
		#endregion

		/// <summary>
		/// Order matters here: the combo list is built, the type names are loaded, the subtype
		/// combos are filled for PartInfo.type, and only then are subtype selections applied.
		/// Reloading the subtypes clears any earlier selection.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// List order, not designer order, defines which combo maps to which subtype index.
			this.m_comboList.AddRange(new SkinCombo[] {this.comboSubType0, comboSubType1, comboSubType2, comboSubType3,	comboSubType4,
														  comboSubType5, comboSubType6, comboSubType7 });
			this.okBtn.Visible = !AsFilterDialog;
			this.applyBtn.Visible = !AsFilterDialog;
			// Without a localizer, the dialog shows no types or subtypes.
			if(m_localizer == null)
			{
				return;
			}
			this.comboType.Items.Clear();

			// Each row of part_items adds its part_item_name in read order. That order defines the
			// index-to-type mapping used everywhere below.
			OleDbConnection conn = new OleDbConnection(HMHelper.ConnectionString);
			conn.Open();
			string query = "SELECT * FROM part_items";
			using(OleDbCommand command = new OleDbCommand(query, conn))
			using(OleDbDataReader reader = command.ExecuteReader())
			{
				while(reader.Read())
				{
					this.comboType.Items.Add(reader["part_item_name"]);
				}
				reader.Close();
			}
			conn.Close();
			if(this.comboType.Items.Count == 0)
			{
				return;
			}
			// An out-of-range stored type falls back to type 0 before any subtypes are loaded.
			if(this.PartInfo.type < 0 || this.PartInfo.type > this.comboType.Items.Count)
			{
				SPartInfo temp = this.PartInfo;
				temp.type = 0;
				this.PartInfo = temp;
			}
			// Example: stored type 9 selects index 8, and type 3 selects index 3. Assigning
			// SelectedIndex raises SelectedIndexChanged when the index changes, and that handler
			// maps it back and calls LoadSubtypes again.
			LoadSubtypes(this.PartInfo);
			// 1st comboBox considered as empty; some index inversion
			this.comboType.SelectedIndex = this.PartInfo.type > 7 ? this.PartInfo.type - 1 : this.PartInfo.type;

			// In edit mode with an active layer, the subtypes come from the database record for
			// the layer's file. In filter mode they come from the values already in PartInfo.
			WorkArea work = WorkArea.Instance;
			if(work.HasActiveLayer && !AsFilterDialog)
			{
				string fileName = work.ActiveLayer.LayerInfo.FileName;
				SetSubtypes(fileName);
			}
			if(AsFilterDialog)
			{
				SetSubtypes();
			}
			comboType.LockDropDown = AsFilterDialog;
			if(AsFilterDialog)
			{
				// In filter mode the first subtype combo's dropdown is locked only for hair parts.
				comboSubType0.LockDropDown = PartInfo.IsHair() ? true : false;
			}
			// When the work area has no objects, the first subtype combo is disabled regardless of
			// mode.
			if(!work.HasObjects)
			{
				comboSubType0.Enabled = false;
			}
		}

		/// <summary>
		/// Fills this part info with values from specified DataTable.
		/// </summary>
		/// <param name="dt">DataTable with fields: user_parameter_id, value_name.
		/// WHERE used to combine fields of different tables into single one.</param>
		/// <param name="partInfo">Fields to be filled up.</param>
		private void PartInfoFromView(DataTable dt, SPartInfo partInfo)
		{
			// Matches the view rows against each combo's value table. For a combo with a
			// DataSource, every view row selects that combo's rows with the same
			// user_parameter_id. The position k of the row whose value_name matches is stored as
			// subtype[i] = k + 1. Later view rows can overwrite an earlier match for the same
			// combo.
			for(int i = 0; i < this.m_comboList.Count; i++)
			{
				SkinCombo combo = this.m_comboList[i] as SkinCombo;
				DataTable dtSubs = combo.DataSource;
				if(dtSubs != null)
				{
					for(int j = 0; j < dt.Rows.Count; j++)
					{
						// user_parameter_id is formatted into the filter expression as a quoted
						// string.
						DataRow[] rows = dtSubs.Select(string.Format("user_parameter_id = '{0}'", dt.Rows[j]["user_parameter_id"]));
						for(int k = 0; k < rows.Length; k++)
						{
							if(rows[k]["value_name"].ToString() == dt.Rows[j]["value_name"].ToString())
							{
								// Writes into the caller's subtype array, which
								// SetSubtypes(string) passes in as this.PartInfo.
								partInfo.subtype[i] = k + 1;
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets subtype values according to this filter or part info properties.
		/// </summary>
		private void SetSubtypes()
		{
			// Selects one entry per subtype combo from PartInfo.subtype. Subtype 1 of a hair part
			// is a bit mask and is turned into a combo index. Every other value is used as a plain
			// index, and negative values select index 0.
			for(int i = 0; i < this.PartInfo.subtype.Length; i++)
			{
				if(i == 1)
				{
					if(this.PartInfo.IsHair() && this.PartInfo.subtype[i] != -1)
					{
						int k = 1;
						int step = 1;
						// Finds the lowest set bit and counts its position from 1. Example: mask 4
						// gives k=1, step=1, then k=2, step=2, then k=4, step=3, so index 3 is
						// selected, the inverse of IndexToBitPos(3) = 4. A mask of 0 runs until k
						// reaches 1 << 15, giving step 16.
						while((k & this.PartInfo.subtype[i]) == 0 && k < (1 << 15))
						{
							k <<= 1;
							step++;
						}
						// If the bit position has no matching item, the value falls through to the
						// plain-index handling below.
						if(step < ((SkinCombo)this.m_comboList[i]).Items.Count)
						{
							((SkinCombo)this.m_comboList[i]).SelectedIndex = step;
							continue;
						}
					}
				}
				// Clears any hint left on the combo before its selection is reset.
				this.toolTip.SetToolTip(this.m_comboList[i] as Control, "");
				int j = this.PartInfo.subtype[i];
				// A value at or beyond the item count, or any value for an empty combo, leaves the
				// selection unchanged. Example: with 4 items, -1 selects 0, 2 selects 2, and 7 is
				// ignored.
				if(j < ((SkinCombo)this.m_comboList[i]).Items.Count && ((SkinCombo)this.m_comboList[i]).Items.Count > 0)
				{
					if(j < 0)
					{
						((SkinCombo)this.m_comboList[i]).SelectedIndex = 0;
					}
					else if(j >= 0 && j < ((SkinCombo)this.m_comboList[i]).Items.Count)
					{
						((SkinCombo)this.m_comboList[i]).SelectedIndex = j;
					}
				}
			}
		}

		/// <summary>
		/// Looks up the stored part record for a file and applies it to the combos. A null or blank
		/// name does nothing. The key is the file name without directory or extension, matched
		/// against parts.part_file_name.
		/// </summary>
		private void SetSubtypes(string fileName)
		{
			if(fileName == null || fileName.Trim().Length == 0)
			{
				return;
			}
			string partName = Path.GetFileNameWithoutExtension(fileName);
			try
			{
				OleDbConnection conn = new OleDbConnection(HMHelper.ConnectionString);
				StringBuilder query = new StringBuilder();
				query.Append("SELECT parts.part_item_id, parts.part_file_name, user_parameter_values.user_parameter_id, user_parameters.user_parameter, parts_info.user_parameter_value_id, user_parameter_values.value_name");
				// Joins each parts_info row of the part to its value and parameter, so each result
				// row carries one chosen value_name together with its user_parameter_id.
				query.Append(" FROM user_parameters INNER JOIN (user_parameter_values INNER JOIN (parts INNER JOIN parts_info ON parts.part_id = parts_info.part_id) ON user_parameter_values.user_parameter_value_id = parts_info.user_parameter_value_id) ON user_parameters.user_parameter_id = user_parameter_values.user_parameter_id");
				query.Append(" WHERE parts.part_file_name = ?");
				conn.Open();
				
				using(OleDbCommand command = new OleDbCommand(query.ToString(), conn))
				{
					// OleDb binds parameters by position to the single ? placeholder, so only the
					// order of Add calls matters, not the name.
					command.Parameters.Add("@parts.part_file_name", partName);
					using(DataTable dt = new DataTable())
					using(OleDbDataAdapter adapter = new OleDbDataAdapter(command))
					{
						adapter.Fill(dt);

						// Fills PartInfo from the result rows first, then pushes the resulting
						// values into the combo selections.
						PartInfoFromView(dt, this.PartInfo);
						SetSubtypes();
					}
					conn.Close();
					conn.Dispose();
				}
			}
			catch(Exception ex)
			{
				// Database errors are shown to the user rather than thrown, and the combos keep
				// whatever was selected before.
				MessageShower.ShowError(ex.Message);
			}
		}

		/// <summary>
		/// Copies the combo selections into PartInfo. In edit mode with an active layer, it also
		/// saves the layer as a part file and rewrites its database record, then raises Apply while
		/// the dialog stays open.
		/// </summary>
		private void applyBtn_Click(object sender, System.EventArgs e)
		{
			SPartInfo sinfo = this.PartInfo;
			// Index-to-type mapping that inverts the one in OnLoad. Example: index 8 becomes type
			// 9, and index 3 stays 3.
			sinfo.type = this.comboType.SelectedIndex > 7 ? this.comboType.SelectedIndex + 1 : this.comboType.SelectedIndex;
			sinfo.subtype[0] = this.comboSubType0.SelectedIndex;
			// For hair, subtype 1 holds a bit per length item. Filter mode replaces the mask with
			// the single selected bit.
			if(sinfo.IsHair())
			{
				if(this.AsFilterDialog)
				{
					sinfo.subtype[1] = IndexToBitPos(this.comboSubType1.SelectedIndex);
				}
				else
				{
					// Edit mode adds the selected bit to the existing mask. Example: mask 1 with
					// index 3 selected gives 1 | 4 = 5.
					sinfo.subtype[1] |= IndexToBitPos(this.comboSubType1.SelectedIndex);
				}
			}
			else
			{
				sinfo.subtype[1] = this.comboSubType1.SelectedIndex;
			}
			sinfo.subtype[2] = this.comboSubType2.SelectedIndex;
			sinfo.subtype[3] = this.comboSubType3.SelectedIndex;
			sinfo.subtype[4] = this.comboSubType4.SelectedIndex;
			sinfo.subtype[5] = this.comboSubType5.SelectedIndex;
			sinfo.subtype[6] = this.comboSubType6.SelectedIndex;
			sinfo.subtype[7] = this.comboSubType7.SelectedIndex;
			WorkArea work = WorkArea.Instance;

			// The file and database steps run only in edit mode and only when the work area has an
			// active layer.
			if(work != null && work.HasActiveLayer && !this.AsFilterDialog)
			{
				// The catalog folder is derived from PartInfo and created if missing, so the save
				// dialog can open in it.
				string path = HMFilePart.CatalogFromPart(this.PartInfo);
				if(!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
				
				this.saveDlg.Title = m_localizer.GetString(XmlNodes.savePartDialog);
				this.saveDlg.InitialDirectory = path;
				this.saveDlg.Filter = m_localizer.GetString(XmlNodes.importExportPartFilter);
				string layerFileName = work.ActiveLayer.LayerInfo.FileName;
				
				// The suggested name is the layer's base name with the .hmp extension inside the
				// catalog folder. A layer with no file name gets the localized default name
				// instead.
				if(layerFileName != string.Empty)
				{
					layerFileName = path + "\\" + Path.GetFileNameWithoutExtension(layerFileName) + ".hmp";
					this.saveDlg.FileName = layerFileName;
				}
				else
				{
					this.saveDlg.FileName = m_localizer.GetString(XmlNodes.defaultFileName) + ".hmp";
				}

                // Cancelling the save dialog returns at once, so the layer's part info, the
                // database and the Apply event are left untouched.
                if (this.saveDlg.ShowDialog() == DialogResult.OK)
                {
                    work.ActiveLayer.SaveAsPart(this.saveDlg.FileName);
                }
                else
                {
                    return;
                }
                // The layer receives PartInfo only after a successful save, and the database is
                // then updated under the chosen file's base name.
                work.ActiveLayer.PartInfo = this.PartInfo;
                this.UpdateDB(this.saveDlg.FileName);
			}
            // Apply is raised in filter mode too, and in edit mode when there is no active layer.
            if (this.Apply != null)
                this.Apply(this, EventArgs.Empty);
            this.Tag = null;
		}

		#region Apply event and methods
		/// <summary>
		/// The event that is raised when the part info is applied.
		/// </summary>
        public event EventHandler Apply;
		#endregion

		/// <summary>
		/// Same copy-and-save flow as applyBtn_Click, but it closes the dialog at the end instead
		/// of raising Apply. Cancelling the save dialog leaves the form open.
		/// </summary>
		private void okBtn_Click(object sender, System.EventArgs e)
		{
			SPartInfo sinfo = this.PartInfo;
			sinfo.type = this.comboType.SelectedIndex > 7 ? this.comboType.SelectedIndex - 2 : this.comboType.SelectedIndex;
			sinfo.subtype[0] = this.comboSubType0.SelectedIndex;
			if(sinfo.IsHair())
			{
				if(this.AsFilterDialog)
				{
					sinfo.subtype[1] = IndexToBitPos(this.comboSubType1.SelectedIndex);
				}
				else
				{
					sinfo.subtype[1] |= IndexToBitPos(this.comboSubType1.SelectedIndex);
				}
			}
			else
			{
				sinfo.subtype[1] = this.comboSubType1.SelectedIndex;
			}
			sinfo.subtype[2] = this.comboSubType2.SelectedIndex;
			sinfo.subtype[3] = this.comboSubType3.SelectedIndex;
			sinfo.subtype[4] = this.comboSubType4.SelectedIndex;
			sinfo.subtype[5] = this.comboSubType5.SelectedIndex;
			sinfo.subtype[6] = this.comboSubType6.SelectedIndex;
			sinfo.subtype[7] = this.comboSubType7.SelectedIndex;
			WorkArea work = WorkArea.Instance;

			if(work != null && work.HasActiveLayer && !this.AsFilterDialog)
			{
				string partName = Path.GetFileNameWithoutExtension(work.ActiveLayer.LayerInfo.FileName);
                string path = HMFilePart.CatalogFromPart(this.PartInfo);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                this.saveDlg.Title = m_localizer.GetString(XmlNodes.savePartDialog);
                this.saveDlg.InitialDirectory = path;
                this.saveDlg.Filter = m_localizer.GetString(XmlNodes.importExportPartFilter);
                string layerFileName = work.ActiveLayer.LayerInfo.FileName;

                if (layerFileName != string.Empty)
                {
                    layerFileName = path + "\\" + Path.GetFileNameWithoutExtension(layerFileName) + ".hmp";
                    this.saveDlg.FileName = layerFileName;
                }
                else
                {
                    this.saveDlg.FileName = m_localizer.GetString(XmlNodes.defaultFileName) + ".hmp";
                }

                if (this.saveDlg.ShowDialog() == DialogResult.OK)
                {
                    // The chosen full path replaces partName. UpdateDB strips the directory and
                    // extension again.
                    partName = this.saveDlg.FileName;
                    work.ActiveLayer.SaveAsPart(partName);
                }
                else
                {
                    return;
                }
                work.ActiveLayer.PartInfo = this.PartInfo;
                this.UpdateDB(partName);
			}
			this.Close();
		}

		/// <summary>
		/// For a hair part in edit mode, the first-subtype combo's hint lists the name of every
		/// length item whose bit is set in subtype 1. Otherwise the hint is cleared.
		/// </summary>
		private void SetHintStyles()
		{
			string skips = string.Empty;
			if(PartInfo.IsHair() && !AsFilterDialog)
			{
				for(int i = 1; i < comboSubType1.Items.Count; i++)
				{
					// Example: mask 5 sets bits 1 and 4, so the names of items 1 and 3 are listed.
					if((IndexToBitPos(i) & PartInfo.subtype[1]) != 0)
					{
						skips += comboSubType1.Items[i].ToString() + ",";
					}
				}
			}
			if(skips != string.Empty)
			{
				// The trailing comma is removed before the list is formatted into the localized
				// multi-choice message.
				string toolTip = string.Format(Localizer.Instance.GetString(XmlNodes.multiChoiceMsg), skips.Substring(0, skips.Length - 1));
				this.toolTip.SetToolTip(this.comboSubType1, toolTip);
			}
			else
			{
				this.toolTip.SetToolTip(this.comboSubType1, string.Empty);
			}
		}

		/// <summary>
		/// Deletes any existing part with the same base file name, together with its parts_info
		/// rows, in one transaction on the given connection. It opens the connection if it is
		/// closed and leaves it open.
		/// </summary>
		private bool DeleIfExists(string fileName, OleDbConnection conn)
		{
			if(conn.State == ConnectionState.Closed)
			{
				conn.Open();
			}
			OleDbTransaction trans = conn.BeginTransaction();
			bool rolledBack = false;
			try
			{
				string query = "SELECT part_id FROM parts WHERE part_file_name = ?";
				using(OleDbCommand command = new OleDbCommand(query, conn))
				{
					command.Transaction = trans;
					command.Parameters.Add("@part_file_name", Path.GetFileNameWithoutExtension(fileName));
					object result = command.ExecuteScalar();
					// No matching part is not an error and also returns true.
					if(result != null)
					{
						command.Parameters.Clear();
						command.Parameters.Add("@part_id", OleDbType.Integer).Value = result;
						// parts_info rows go before the parts row they point to. Both statements
						// reuse the single part_id parameter.
						command.CommandText = "DELETE FROM parts_info WHERE part_id = ?";
						command.ExecuteNonQuery();
					
						command.CommandText = "DELETE FROM parts WHERE part_id = ?";
						command.ExecuteNonQuery();
					}
                    else
                    {
                        return true;
                    }
				}

				return true;
			}
			catch
			{
				rolledBack = true;
				try
				{
					trans.Rollback();
				}
				catch
				{
					return false;
				}
				return false;
			}
			finally
			{
				if(!rolledBack)
				{
					trans.Commit();
				}
			}
		}

		/// <summary>
		/// Constructs the 'INSERT ..' query for user_parameter and inserts data into parts_info table.
		/// </summary>
		/// <param name="cmb">Pointer to the SkinCombo class instance.</param>
		/// <param name="cmd">The instance of OleDbCommand class.</param>
		/// <param name="part_info_id">The parts_info.part_info_id to be used.</param>
		/// <param name="part_id">The id of the part uploaded to the DB.</param>
		/// <returns>True in case of success, otherwise, false.</returns>
		private bool ComboDataToSql(SkinCombo cmb, OleDbCommand cmd, int part_info_id, int part_id)
		{
			// Writes one parts_info row for a combo's current selection. The combo must be enabled
			// and have a DataSource. Its selected text is looked up by value_name to get the
			// user_parameter_value_id.
			try
			{
				if(!cmb.Enabled || cmb.DataSource == null)
				{
					return false;
				}
				DataTable dt = cmb.DataSource;
                // Single quotes in the selected text are doubled so the DataTable filter
                // expression stays valid.
                DataRow[] rows = dt.Select(string.Format("value_name = '{0}'", Convert.ToString(cmb.SelectedItem).Replace("'", "''")));
                if (rows.Length == 0)
                {
                    return false;
                }
				// prepare insert command
				cmd.Parameters.Clear();

                // Any row already using this part_info_id is removed first, so the insert below
                // does not collide with it.
                cmd.CommandText = "DELETE FROM parts_info WHERE part_info_id = ?";
                cmd.Parameters.Add("@part_info_id", OleDbType.Integer).Value = part_info_id;
                cmd.ExecuteNonQuery();
                
                cmd.Parameters.Clear();

                // The Undefined row added by IniCombo has no user_parameter_value_id, so choosing
                // Undefined stores nothing.
                if (rows[0]["user_parameter_value_id"] == System.DBNull.Value)
                {
                    return false;
                }
				StringBuilder query = new StringBuilder();
                int user_parameter_value_id = Convert.ToInt32(rows[0]["user_parameter_value_id"]);
				query.Append("INSERT INTO parts_info (part_info_id, part_id, user_parameter_value_id)");
				query.Append(" VALUES (@part_info_id, @part_id, @user_parameter_value_id)");

                // Added in the same order as the VALUES list, because OleDb binds these parameters
                // by position.
                cmd.Parameters.Add("@part_info_id", OleDbType.Integer).Value = part_info_id;
                cmd.Parameters.Add("@part_id", OleDbType.Integer).Value = part_id;
                cmd.Parameters.Add("@user_parameter_value_id", OleDbType.Integer).Value = user_parameter_value_id;
				
				// execute
				cmd.CommandText = query.ToString();
				cmd.ExecuteNonQuery();
				return true;
			}
			catch
			{
				// just goes on
			}
			return false;
		}

		/// <summary>
		/// Updates information in the database if it exists or adds new rows otherwise.
		/// </summary>
		/// <param name="fileName">The full part file name.</param>
		/// <returns>True in case of success, otherwise, false.</returns>
		private bool UpdateDB(string fileName)
		{
			// Replaces the database record for a saved part. The old part is deleted, a new parts
			// row is inserted with the next part_id and the current type, and one parts_info row
			// is written per subtype combo. Returns false and shows the message on any error.
			OleDbTransaction trans = null;
			OleDbConnection conn = new OleDbConnection(HMHelper.ConnectionString);
			try
			{
                string partName = Path.GetFileNameWithoutExtension(fileName);
                StringBuilder query = new StringBuilder();
                conn.Open();
                OleDbCommand command = new OleDbCommand(string.Empty, conn);
                // Usual SELECTs (with thier specific queries) go before BeginTransaction().
                // Otherwise, MS Access SELECT .. queries does not work, because index can be not incremented.
                #region DELETE IF EXISTS (go before BeginTransaction(), if those have SELECT queries)
                this.DeleIfExists(partName, conn);
                #endregion

                #region INSERT part name details
                // The deletion above has already committed on its own, so a failure from here on
                // rolls back only the new rows.
                trans = conn.BeginTransaction();
                command.Transaction = trans;
                // New ids are MAX + 1. On an empty table MAX is NULL, and the id falls back to 0.
                query.Append("SELECT MAX(part_id)+1 FROM parts");
                command.CommandText = query.ToString();
                object result = command.ExecuteScalar();
                if (result == System.DBNull.Value)
                {
                    result = 0;
                }
                query.Remove(0, query.Length);
                query.Append("INSERT INTO parts (part_id, part_item_id, part_file_name)");
                query.Append(" VALUES (@part_id, @part_item_id, @part_file_name)");
                command.CommandText = query.ToString();
                command.Parameters.Add("@part_id", OleDbType.Integer).Value = result;
                // The stored part_item_id is PartInfo.type as it is now, not the comboType index.
                command.Parameters.Add("@part_item_id", OleDbType.Integer).Value = this.PartInfo.type;
                command.Parameters.Add("@part_file_name", OleDbType.VarWChar).Value = partName;

                command.ExecuteNonQuery();
                #endregion
                query.Remove(0, query.Length);
                command.Parameters.Clear();
                #region DELETE INFO IF EXISTS
                query.Append("DELETE FROM parts_info WHERE part_id = ?");
                command.Parameters.Add("@part_id", OleDbType.Integer).Value = result;
                command.CommandText = query.ToString();
                command.ExecuteNonQuery();
                #endregion
                query.Remove(0, query.Length);
                command.Parameters.Clear();
                #region INSERT part info
                // gets info_id
                command.CommandText = "SELECT MAX(part_info_id) + 1 FROM parts_info";
                // Combo i gets info_id + i. Example: with a current maximum of 41, the eight
                // combos use ids 42 to 49, and skipped combos leave gaps.
                object info_id = command.ExecuteScalar();
                if (System.DBNull.Value == info_id)
                {
                    info_id = 0;
                }
                for (int i = 0; i < this.m_comboList.Count; i++)
                {
                    this.ComboDataToSql(m_comboList[i] as SkinCombo, command, Convert.ToInt32(info_id) + i, (int)result);
                }
                if(trans != null)
                    trans.Commit();
                #endregion

                conn.Close();
                command.Dispose();
                conn.Dispose();
				return true;
			}
			catch(Exception ex)
			{
				// A rollback failure shows its own message instead of the original error.
				try
				{
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
				}
				catch(Exception exx)
				{
					MessageShower.ShowError(exx.Message);
					return false;
				}
				MessageShower.ShowError(ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Maps a combo index to its bit in the hair length mask: 1 gives 1, 2 gives 2, 3 gives 4.
		/// Index 0 gives 2^-1 = 0.5, which Convert.ToInt32 rounds to the even value 0, so Undefined
		/// sets no bit.
		/// </summary>
		private int IndexToBitPos(int val)
		{
			return Convert.ToInt32(Math.Pow(2, val - 1));
		}

		/// <summary>
		/// Maps -1 to "0" and writes any other value as its decimal text.
		/// </summary>
		private string ToDB(int val)
		{
			if(val == -1)
			{
				return "0";
			}
			else
			{
				return val.ToString();
			}
		}

		/// <summary>
		/// Fills one combo with the values of the user parameter whose id is read from the
		/// localizer node. Returns false, with the combo left empty, in design mode or when the
		/// node has no id. The connection is opened if closed and left open.
		/// </summary>
		private bool IniCombo(XmlNodes node, SkinCombo combo, OleDbConnection conn)
		{
			if(base.DesignMode)
			{
				return false;
			}
			combo.Items.Clear();
			object id = Localizer.Instance.GetAttribute(node, XmlAttributes.valueId);
			if(id == null)
			{
				return false;
			}
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
			// Values are ordered by id so combo positions stay stable between loads.
			string query = "SELECT * FROM user_parameter_values WHERE user_parameter_id = ? ORDER BY user_parameter_value_id ASC";
			using(OleDbCommand command = new OleDbCommand(query, conn))
			{
				command.Parameters.Add("@user_parameter_id", OleDbType.Integer).Value = id;
				using(OleDbDataAdapter adapter = new OleDbDataAdapter(command))
				{
					DataTable dt = new DataTable();
					adapter.Fill(dt);
					
					// create 'Undefined' value
					DataRow undefined = dt.NewRow();
					// An Undefined entry is inserted at position 0, so index 0 always means no
					// choice and stored values of -1 map to it.
					undefined["value_name"] = "Undefined";
					// Relies on the query returning at least one row, because the parameter id is
					// copied from the first row.
					undefined["user_parameter_id"] = dt.Rows[0]["user_parameter_id"];
					dt.Rows.InsertAt(undefined, 0);

					// Items are added in table row order, so combo index i and DataSource row i
					// refer to the same value.
					for(int i = 0; i < dt.Rows.Count; i++)
					{
						combo.Items.Add(dt.Rows[i]["value_name"]);
					}
					// Accepting changes marks the inserted Undefined row as unchanged before the
					// table becomes the combo's DataSource.
					dt.AcceptChanges();
					combo.DataSource = dt;
				}
			}
			return true;
		}

		/// <summary>
		/// Clears out subtype dropdowns and fills them up according to the 'part_item_id' value.
		/// </summary>
		/// <param name="partInfo"></param>
		private void LoadSubtypes(SPartInfo partInfo)
		{
			// Clears every subtype combo, then fills only the ones used by the given type. Combos
			// left empty are disabled at the end, and a type not handled here leaves all of them
			// disabled.
			foreach(SkinCombo combo in m_comboList)
			{
				combo.Items.Clear();
			}
			
			OleDbConnection conn = new OleDbConnection(HMHelper.ConnectionString);
			conn.Open();

			// The numeric type is cast to EpiTypes; the case chosen decides which lists go into
			// which combo positions.
			switch((EpiTypes)partInfo.type)
			{
				#region Hair (all)
				case EpiTypes.PitHair:
					this.IniCombo(XmlNodes.brand, this.comboSubType0, conn);		// Brand
					this.IniCombo(XmlNodes.hairLenght, this.comboSubType1, conn);	// Lenght
					this.IniCombo(XmlNodes.hairColorGroup, this.comboSubType2, conn);	// Color group
					this.IniCombo(XmlNodes.hairHeight, this.comboSubType3, conn);		// Root lift
					this.IniCombo(XmlNodes.hairStyle, this.comboSubType4, conn);		// Hair Style
					this.IniCombo(XmlNodes.hairCoil, this.comboSubType5, conn);			// Coil
					this.IniCombo(XmlNodes.hairStrandType, this.comboSubType6, conn);	// Strand Type
					break;
				#endregion
				#region Coil, Hat, Pager, Jewelry
				case EpiTypes.coil:
				case EpiTypes.PitHat:
				case EpiTypes.pager:
				case EpiTypes.jewelry:
					this.IniCombo(XmlNodes.brand, this.comboSubType0, conn);
					break;
				#endregion
				#region Glasses
				case EpiTypes.PitGlasses:
					this.IniCombo(XmlNodes.photoType, this.comboSubType0, conn);
					break;
				#endregion
				#region Phone, Headphone
				case EpiTypes.phone:
				case EpiTypes.headphone:
					this.IniCombo(XmlNodes.brand, this.comboSubType0, conn);
					this.IniCombo(XmlNodes.photoType, this.comboSubType1, conn);
					break;
				#endregion
				case EpiTypes.Mask:
					this.IniCombo(XmlNodes.curlStyle, this.comboSubType0, conn);
					break;
				case EpiTypes.Licences:
					this.IniCombo(XmlNodes.licenceType, this.comboSubType0, conn);
					break;
				case EpiTypes.Padding:
					this.IniCombo(XmlNodes.genderType, this.comboSubType0, conn);
					this.IniCombo(XmlNodes.curlStyle, this.comboSubType1, conn);
					break;
				case EpiTypes.wig:
					this.IniCombo(XmlNodes.brand, this.comboSubType0, conn);
					this.IniCombo(XmlNodes.photoType, this.comboSubType1, conn);
					break;
				case EpiTypes.Devices:
					this.IniCombo(XmlNodes.device, this.comboSubType0, conn);
					this.IniCombo(XmlNodes.curlStyle, this.comboSubType1, conn);
					break;
			}
			foreach(SkinCombo combo in m_comboList)
			{
				combo.Enabled = combo.Items.Count > 0;
			}
			conn.Close();
		}

		/// <summary>
		/// Used to round corners.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			// Clips the borderless form to a rounded rectangle with 10-pixel corners on each
			// resize. A zero width or height is skipped.
			if(Width != 0 && Height != 0)
			{
				IntPtr rgnPtr = Core.NativeMethods.CreateRoundRectRgn(0, 0, Width, Height, 10, 10);
				Region = Region.FromHrgn(rgnPtr);
				Region.ReleaseHrgn(rgnPtr);
			}
			base.OnResize (e);
		}
		/// <summary>
		/// Only does work in filter mode. It syncs the type from comboType, reloading the subtype
		/// lists when the type changed, copies every combo selection into PartInfo and raises
		/// FilterChanged.
		/// </summary>
		private void comboType_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			if(AsFilterDialog)
			{
				SPartInfo info = this.PartInfo;
				int type = this.comboType.SelectedIndex > 7 ? this.comboType.SelectedIndex + 1 : this.comboType.SelectedIndex;
				// Calling the index handler directly reloads the subtype lists for the new type,
				// which clears the subtype selections read just below.
				if(info.type != type)
				{
					info.type = type;
					this.PartInfo = info;
					this.comboType_SelectedIndexChanged(sender, e);
				}
				info.subtype[0] = this.comboSubType0.SelectedIndex;
				if(info.IsHair())
				{
					info.subtype[1] = IndexToBitPos(this.comboSubType1.SelectedIndex);
				}
				else
				{
					info.subtype[1] = this.comboSubType1.SelectedIndex;
				}
				info.subtype[2] = this.comboSubType2.SelectedIndex;
				info.subtype[3] = this.comboSubType3.SelectedIndex;
				info.subtype[4] = this.comboSubType4.SelectedIndex;
				info.subtype[5] = this.comboSubType5.SelectedIndex;
				info.subtype[6] = this.comboSubType6.SelectedIndex;
				info.subtype[7] = this.comboSubType7.SelectedIndex;
				this.PartInfo = info;
				// Collects the value row behind each selected item; combos with no selection are
				// skipped, and a selected Undefined entry contributes its row too.
				ArrayList rows = new ArrayList();
				foreach(SkinCombo combo in m_comboList)
				{
					if(combo.SelectedItem != null)
					{
						DataTable dt = combo.DataSource;
						DataRow[] DataRows = dt.Select(string.Format("value_name = '{0}'", Convert.ToString(combo.SelectedItem).Replace("'", "''")));
						if(DataRows.Length > 0)
						{
                            rows.Add(DataRows[0]);
						}
					}
				}
				this.OnFilterChanged(new FilterChangedEventArgs(rows));
			}
		}

		private void comboSubType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Color fill update
			for(int i = 0; i < m_comboList.Count; i++)
			{
				((SkinCombo)m_comboList[i]).Invalidate();
			}
		}

		/// <summary>
		/// Maps the index to a type as in applyBtn_Click, stores it and reloads the subtype lists.
		/// It then repaints the combos and refreshes the hair length hint.
		/// </summary>
		private void comboType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SPartInfo info = this.PartInfo;
			info.type = this.comboType.SelectedIndex > 7 ? this.comboType.SelectedIndex + 1 : this.comboType.SelectedIndex;
			this.PartInfo = info;
			this.LoadSubtypes(info);
			this.comboType.Invalidate();
			// Color fill update
			for(int i = 0; i < m_comboList.Count; i++)
			{
				((SkinCombo)m_comboList[i]).Invalidate();
			}
			this.SetHintStyles();
		}

		/// <summary>
		/// Any committed subtype change republishes the whole filter through the type handler.
		/// </summary>
		private void comboSubType_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			comboType_SelectionChangeCommitted(sender, e);
		}

		/// <summary>
		/// Shows a thumbnail of the file selected in the save dialog in its preview pane, resampled
		/// to the pane size. A file that fails to load clears the preview instead of raising an
		/// error.
		/// </summary>
		private void saveDlg_SelectionChanged(object sender, System.EventArgs e)
		{
			ExFileDialog dlg = sender as ExFileDialog;
			PreviewPane thumb = dlg.RightControl as PreviewPane;
			if(dlg.FileName.Trim() != "" && thumb != null)
			{
				try
				{
					Image image = DrawHelper.GetResampleThumb(HMImageLoader.ImageFromFile(dlg.FileName), thumb.Size);
					thumb.pictureBox.Image = image;
				}
				catch
				{
					thumb.pictureBox.Image = null;
				}
			}	
		}
	}
}
