using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.MarshalDialogs;
using Bradanor.PrivaVio.Scan;

namespace Bradanor.PrivaVio.Panels
{
    public partial class GroupsPanel : TransparentControl, ILocalizable, IWizardPage
    {
        /// <summary>
        /// Builds the four tab pages; each BeginInit or SuspendLayout must keep its matching
        /// EndInit or ResumeLayout at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupsPanel));
            this.tabCtrl = new Bradanor.PrivaVio.Gui.CustomTabControl();
            this.hairPage = new Bradanor.PrivaVio.Gui.CustomTabPage();
            this.hairsLabelHeader = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.colorTuneBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.saveAsPartBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.removeHairColorBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.hairPaletteCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
            this.hairColorCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
            this.colorList = new System.Windows.Forms.ImageList(this.components);
            this.hairPaletteLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.hairColorLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.applyFilterHairBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.childHairBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.maleHairBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.femaleHairBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.hairsLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.thumbView = new Bradanor.PrivaVio.Gui.ThumbView();
            this.makeupPage = new Bradanor.PrivaVio.Gui.CustomTabPage();
            this.makeupLabelHeader = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.regionsBtn2 = new Bradanor.PrivaVio.Gui.ZoneSelector();
            this.regionsBtn1 = new Bradanor.PrivaVio.Gui.ZoneSelector();
            this.regionsBtn3 = new Bradanor.PrivaVio.Gui.ZoneSelector();
            this.rougeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.skinBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.lipsBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.lipsOutlineBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.eyeLashBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.eyeLineBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.eyeShadeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.eyeBrowBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.makeupLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.makeupContainer = new Bradanor.PrivaVio.Gui.TransparentControl();
            this.accessoriesPage = new Bradanor.PrivaVio.Gui.CustomTabPage();
            this.accessLabelHeader = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.saveAsPartBtn2 = new Bradanor.PrivaVio.Gui.SkinButton();
            this.accessView = new Bradanor.PrivaVio.Gui.ThumbView();
            this.accesFilterBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.lensBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.hatsBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.accessoriesBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.accessLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.glassesBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.hairStylePage = new Bradanor.PrivaVio.Gui.CustomTabPage();
            this.stylesLabelHeader = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.saveAsStyleBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.stylesLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.stylesCategoryView = new Bradanor.PrivaVio.Gui.GroupsView();
            this.applyFilterStylesBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.stylesView = new Bradanor.PrivaVio.Gui.ThumbView();
            this.downImageList = new System.Windows.Forms.ImageList(this.components);
            this.activeImageList = new System.Windows.Forms.ImageList(this.components);
            this.normalImageList = new System.Windows.Forms.ImageList(this.components);
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.openDlg = new Bradanor.PrivaVio.MarshalDialogs.ExOpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.skinRenderSlider = new Bradanor.PrivaVio.Makeups.SkinRenderSlider();
            this.eyelashesSlider = new Bradanor.PrivaVio.Makeups.EyelashesSlider();
            this.eyelinesSlider = new Bradanor.PrivaVio.Makeups.EyelinesSlider();
            this.eyeshadeSlider = new Bradanor.PrivaVio.Makeups.EyeshadeSlider();
            this.lipsSlider = new Bradanor.PrivaVio.Makeups.LipsSlider();
            this.rougeSlider = new Bradanor.PrivaVio.Makeups.RougeSlider();
            this.lipsOutlineSlider = new Bradanor.PrivaVio.Makeups.LipsOutlineSlider();
            this.eyebrowSlider = new Bradanor.PrivaVio.Makeups.EyebrowSlider();
            this.tabCtrl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hairPage)).BeginInit();
            this.hairPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hairsLabelHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorTuneBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveAsPartBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeHairColorBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hairPaletteCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hairColorCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hairPaletteLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hairColorLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applyFilterHairBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.childHairBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maleHairBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.femaleHairBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hairsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thumbView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.makeupPage)).BeginInit();
            this.makeupPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.makeupLabelHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rougeBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lipsBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lipsOutlineBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eyeLashBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eyeLineBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eyeShadeBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eyeBrowBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.makeupLabel)).BeginInit();
            this.makeupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accessoriesPage)).BeginInit();
            this.accessoriesPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accessLabelHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveAsPartBtn2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accessView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accesFilterBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lensBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hatsBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accessoriesBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accessLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.glassesBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hairStylePage)).BeginInit();
            this.hairStylePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stylesLabelHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveAsStyleBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stylesLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applyFilterStylesBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stylesView)).BeginInit();
            this.SuspendLayout();
            // 
            // tabCtrl
            // 
            this.tabCtrl.BackColor = System.Drawing.Color.Transparent;
            this.tabCtrl.Border = new Bradanor.PrivaVio.Gui.TabControlBorder(System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(237)))), ((int)(((byte)(220))))), System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(53)))), ((int)(((byte)(63))))), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrl.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl.Margins = new System.Drawing.Printing.Margins(4, 6, 53, 6);
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.ShadowWidth = 3;
            this.tabCtrl.Size = new System.Drawing.Size(232, 666);
            this.tabCtrl.TabIndex = 0;
            this.tabCtrl.TabPages.AddRange(new Bradanor.PrivaVio.Gui.CustomTabPage[] {
            this.hairPage,
            this.makeupPage,
            this.accessoriesPage,
            this.hairStylePage});
            this.tabCtrl.PageActivated += new Bradanor.PrivaVio.Gui.TabPageEventHandler(this.tabCtrl_PageActivated);
            // 
            // hairPage
            // 
            this.hairPage.Controls.Add(this.hairsLabelHeader);
            this.hairPage.Controls.Add(this.colorTuneBtn);
            this.hairPage.Controls.Add(this.saveAsPartBtn);
            this.hairPage.Controls.Add(this.removeHairColorBtn);
            this.hairPage.Controls.Add(this.hairPaletteCombo);
            this.hairPage.Controls.Add(this.hairColorCombo);
            this.hairPage.Controls.Add(this.hairPaletteLabel);
            this.hairPage.Controls.Add(this.hairColorLabel);
            this.hairPage.Controls.Add(this.applyFilterHairBtn);
            this.hairPage.Controls.Add(this.childHairBtn);
            this.hairPage.Controls.Add(this.maleHairBtn);
            this.hairPage.Controls.Add(this.femaleHairBtn);
            this.hairPage.Controls.Add(this.hairsLabel);
            this.hairPage.Controls.Add(this.thumbView);
            this.hairPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hairPage.Name = "hairPage";
            this.hairPage.TabIndex = 0;
            this.hairPage.VisibleChanged += new System.EventHandler(this.hairPage_VisibleChanged);
            // 
            // hairsLabelHeader
            // 
            this.hairsLabelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.hairsLabelHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hairsLabelHeader.Location = new System.Drawing.Point(1, 0);
            this.hairsLabelHeader.Name = "hairsLabelHeader";
            this.hairsLabelHeader.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.hairsLabelHeader.Size = new System.Drawing.Size(221, 32);
            this.hairsLabelHeader.TabIndex = 45;
            this.hairsLabelHeader.Text = "SELECT HAIR";
            this.hairsLabelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // colorTuneBtn
            // 
            this.colorTuneBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.colorTuneBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.colorTuneBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.colorTuneBtn.ForeColor = System.Drawing.Color.White;
            this.colorTuneBtn.Location = new System.Drawing.Point(113, 532);
            this.colorTuneBtn.LockResize = false;
            this.colorTuneBtn.Name = "colorTuneBtn";
            this.colorTuneBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("colorTuneBtn.NormalSkin")));
            this.colorTuneBtn.Size = new System.Drawing.Size(90, 30);
            this.colorTuneBtn.TabIndex = 44;
            this.colorTuneBtn.Text = "Tune colors";
            this.colorTuneBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.colorTuneBtn.Click += new System.EventHandler(this.colorTuneBtn_Click);
            // 
            // saveAsPartBtn
            // 
            this.saveAsPartBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.saveAsPartBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.saveAsPartBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.saveAsPartBtn.ForeColor = System.Drawing.Color.White;
            this.saveAsPartBtn.Location = new System.Drawing.Point(17, 568);
            this.saveAsPartBtn.LockResize = false;
            this.saveAsPartBtn.Name = "saveAsPartBtn";
            this.saveAsPartBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("saveAsPartBtn.NormalSkin")));
            this.saveAsPartBtn.Size = new System.Drawing.Size(188, 30);
            this.saveAsPartBtn.TabIndex = 43;
            this.saveAsPartBtn.Text = "Save as part";
            this.saveAsPartBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.saveAsPartBtn.Click += new System.EventHandler(this.saveAsPartBtn_Click);
            // 
            // removeHairColorBtn
            // 
            this.removeHairColorBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.removeHairColorBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.removeHairColorBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.removeHairColorBtn.ForeColor = System.Drawing.Color.White;
            this.removeHairColorBtn.Location = new System.Drawing.Point(17, 532);
            this.removeHairColorBtn.LockResize = false;
            this.removeHairColorBtn.Name = "removeHairColorBtn";
            this.removeHairColorBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("removeHairColorBtn.NormalSkin")));
            this.removeHairColorBtn.Size = new System.Drawing.Size(90, 30);
            this.removeHairColorBtn.TabIndex = 42;
            this.removeHairColorBtn.Text = "Clear hair color";
            this.removeHairColorBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.removeHairColorBtn.Click += new System.EventHandler(this.removeHairColorBtn_Click);
            // 
            // hairPaletteCombo
            // 
            this.hairPaletteCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.hairPaletteCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.hairPaletteCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.hairPaletteCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hairPaletteCombo.DropDownWidth = 100;
            this.hairPaletteCombo.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(181)))), ((int)(((byte)(179)))));
            this.hairPaletteCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("hairPaletteCombo.ExpandButtonNormal")));
            this.hairPaletteCombo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hairPaletteCombo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.hairPaletteCombo.ItemHeight = 17;
            this.hairPaletteCombo.Location = new System.Drawing.Point(6, 458);
            this.hairPaletteCombo.Name = "hairPaletteCombo";
            this.hairPaletteCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.hairPaletteCombo.Size = new System.Drawing.Size(210, 23);
            this.hairPaletteCombo.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(97)))), ((int)(((byte)(69)))), ((int)(((byte)(68)))));
            this.hairPaletteCombo.TabIndex = 38;
            this.hairPaletteCombo.SelectionChangeCommitted += new System.EventHandler(this.hairPaletteCombo_SelectionChangeCommitted);
            this.hairPaletteCombo.SelectedIndexChanged += new System.EventHandler(this.hairPaletteCombo_SelectedIndexChanged);
            // 
            // hairColorCombo
            // 
            this.hairColorCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.hairColorCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.hairColorCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.hairColorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hairColorCombo.DropDownWidth = 100;
            this.hairColorCombo.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(181)))), ((int)(((byte)(179)))));
            this.hairColorCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("hairColorCombo.ExpandButtonNormal")));
            this.hairColorCombo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hairColorCombo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.hairColorCombo.ImageList = this.colorList;
            this.hairColorCombo.ItemHeight = 17;
            this.hairColorCombo.Location = new System.Drawing.Point(6, 503);
            this.hairColorCombo.Name = "hairColorCombo";
            this.hairColorCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.hairColorCombo.Size = new System.Drawing.Size(210, 23);
            this.hairColorCombo.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(97)))), ((int)(((byte)(69)))), ((int)(((byte)(68)))));
            this.hairColorCombo.TabIndex = 40;
            this.hairColorCombo.SelectionChangeCommitted += new System.EventHandler(this.hairColorCombo_SelectionChangeCommitted);
            this.hairColorCombo.SelectedIndexChanged += new System.EventHandler(this.hairColorCombo_SelectedIndexChanged);
            // 
            // colorList
            // 
            this.colorList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.colorList.ImageSize = new System.Drawing.Size(32, 24);
            this.colorList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // hairPaletteLabel
            // 
            this.hairPaletteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.hairPaletteLabel.BackColor = System.Drawing.Color.Transparent;
            this.hairPaletteLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hairPaletteLabel.ForeColor = System.Drawing.Color.Black;
            this.hairPaletteLabel.Location = new System.Drawing.Point(6, 439);
            this.hairPaletteLabel.Name = "hairPaletteLabel";
            this.hairPaletteLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.hairPaletteLabel.Size = new System.Drawing.Size(210, 16);
            this.hairPaletteLabel.TabIndex = 39;
            this.hairPaletteLabel.Text = "Palette";
            this.hairPaletteLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.hairPaletteLabel.Click += new System.EventHandler(this.hairPaletteLabel_Click);
            // 
            // hairColorLabel
            // 
            this.hairColorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.hairColorLabel.BackColor = System.Drawing.Color.Transparent;
            this.hairColorLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hairColorLabel.ForeColor = System.Drawing.Color.Black;
            this.hairColorLabel.Location = new System.Drawing.Point(6, 484);
            this.hairColorLabel.Name = "hairColorLabel";
            this.hairColorLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.hairColorLabel.Size = new System.Drawing.Size(210, 16);
            this.hairColorLabel.TabIndex = 37;
            this.hairColorLabel.Text = "Color";
            this.hairColorLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // applyFilterHairBtn
            // 
            this.applyFilterHairBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.applyFilterHairBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.applyFilterHairBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.applyFilterHairBtn.ForeColor = System.Drawing.Color.White;
            this.applyFilterHairBtn.Location = new System.Drawing.Point(15, 178);
            this.applyFilterHairBtn.LockResize = false;
            this.applyFilterHairBtn.Name = "applyFilterHairBtn";
            this.applyFilterHairBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("applyFilterHairBtn.NormalSkin")));
            this.applyFilterHairBtn.Size = new System.Drawing.Size(192, 28);
            this.applyFilterHairBtn.TabIndex = 34;
            this.applyFilterHairBtn.Text = "Apply filter";
            this.applyFilterHairBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.applyFilterHairBtn.Click += new System.EventHandler(this.applyFilterBtn_Click);
            // 
            // childHairBtn
            // 
            this.childHairBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.childHairBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.childHairBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.childHairBtn.ForeColor = System.Drawing.Color.White;
            this.childHairBtn.Location = new System.Drawing.Point(143, 64);
            this.childHairBtn.LockResize = false;
            this.childHairBtn.Name = "childHairBtn";
            this.childHairBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("childHairBtn.NormalSkin")));
            this.childHairBtn.Size = new System.Drawing.Size(64, 108);
            this.childHairBtn.TabIndex = 32;
            this.childHairBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.childHairBtn.UsedPushingState = true;
            this.childHairBtn.Click += new System.EventHandler(this.hairChildItem_Click);
            // 
            // maleHairBtn
            // 
            this.maleHairBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.maleHairBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.maleHairBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.maleHairBtn.ForeColor = System.Drawing.Color.White;
            this.maleHairBtn.Location = new System.Drawing.Point(79, 64);
            this.maleHairBtn.LockResize = false;
            this.maleHairBtn.Name = "maleHairBtn";
            this.maleHairBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("maleHairBtn.NormalSkin")));
            this.maleHairBtn.Size = new System.Drawing.Size(64, 108);
            this.maleHairBtn.TabIndex = 31;
            this.maleHairBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.maleHairBtn.UsedPushingState = true;
            this.maleHairBtn.Click += new System.EventHandler(this.maleHairItem_Click);
            // 
            // femaleHairBtn
            // 
            this.femaleHairBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.femaleHairBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.femaleHairBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.femaleHairBtn.ForeColor = System.Drawing.Color.White;
            this.femaleHairBtn.Location = new System.Drawing.Point(15, 64);
            this.femaleHairBtn.LockResize = false;
            this.femaleHairBtn.Name = "femaleHairBtn";
            this.femaleHairBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("femaleHairBtn.NormalSkin")));
            this.femaleHairBtn.Size = new System.Drawing.Size(64, 108);
            this.femaleHairBtn.TabIndex = 30;
            this.femaleHairBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.femaleHairBtn.UsedPushingState = true;
            this.femaleHairBtn.Click += new System.EventHandler(this.femaleHairItem_Click);
            // 
            // hairsLabel
            // 
            this.hairsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.hairsLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hairsLabel.Location = new System.Drawing.Point(1, 31);
            this.hairsLabel.Name = "hairsLabel";
            this.hairsLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.hairsLabel.Size = new System.Drawing.Size(221, 32);
            this.hairsLabel.TabIndex = 29;
            this.hairsLabel.Text = "Select your gender and the kind of your hair";
            this.hairsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // thumbView
            // 
            this.thumbView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.thumbView.BackColor = System.Drawing.Color.Transparent;
            this.thumbView.CornerRadius = 0;
            this.thumbView.EndColor = System.Drawing.Color.Transparent;
            this.thumbView.FirstVisibleRow = 0;
            this.thumbView.ItemPartialVisibility = 0.7;
            this.thumbView.Location = new System.Drawing.Point(3, 212);
            this.thumbView.Name = "thumbView";
            this.thumbView.ShowIconConteinerPicture = true;
            this.thumbView.ShowThumbBigImage = true;
            this.thumbView.Size = new System.Drawing.Size(216, 224);
            this.thumbView.StartColor = System.Drawing.Color.Transparent;
            this.thumbView.TabIndex = 27;
            this.thumbView.ThumbsSize = Bradanor.PrivaVio.Gui.ThumbView.SizeOfThumbs.Small;
            this.thumbView.ThumbClick += new Bradanor.PrivaVio.Gui.ThumbView.ThumbClickHandler(this.thumbView_ThumbClick);
            // 
            // makeupPage
            // 
            this.makeupPage.Controls.Add(this.makeupLabelHeader);
            this.makeupPage.Controls.Add(this.regionsBtn2);
            this.makeupPage.Controls.Add(this.regionsBtn1);
            this.makeupPage.Controls.Add(this.regionsBtn3);
            this.makeupPage.Controls.Add(this.rougeBtn);
            this.makeupPage.Controls.Add(this.skinBtn);
            this.makeupPage.Controls.Add(this.lipsBtn);
            this.makeupPage.Controls.Add(this.lipsOutlineBtn);
            this.makeupPage.Controls.Add(this.eyeLashBtn);
            this.makeupPage.Controls.Add(this.eyeLineBtn);
            this.makeupPage.Controls.Add(this.eyeShadeBtn);
            this.makeupPage.Controls.Add(this.eyeBrowBtn);
            this.makeupPage.Controls.Add(this.makeupLabel);
            this.makeupPage.Controls.Add(this.makeupContainer);
            this.makeupPage.Name = "makeupPage";
            this.makeupPage.TabIndex = 0;
            // 
            // makeupLabelHeader
            // 
            this.makeupLabelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.makeupLabelHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.makeupLabelHeader.Location = new System.Drawing.Point(4, 0);
            this.makeupLabelHeader.Name = "makeupLabelHeader";
            this.makeupLabelHeader.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.makeupLabelHeader.Size = new System.Drawing.Size(214, 32);
            this.makeupLabelHeader.TabIndex = 46;
            this.makeupLabelHeader.Text = "MAKEUP PREFERENCES";
            this.makeupLabelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // regionsBtn2
            // 
            this.regionsBtn2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("regionsBtn2.BackgroundImage")));
            this.regionsBtn2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.regionsBtn2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.regionsBtn2.ForeColor = System.Drawing.Color.White;
            this.regionsBtn2.Location = new System.Drawing.Point(74, 64);
            this.regionsBtn2.Name = "regionsBtn2";
            this.regionsBtn2.Size = new System.Drawing.Size(64, 128);
            this.regionsBtn2.TabIndex = 44;
            this.regionsBtn2.RegionSelected += new Bradanor.PrivaVio.Gui.ZoneSelector.RegionEventHandler(this.regionsBtn2_RegionSelected);
            this.regionsBtn2.ActiveRegionChanged += new Bradanor.PrivaVio.Gui.ZoneSelector.RegionEventHandler(this.regionsBtn2_ActiveRegionChanged);
            // 
            // regionsBtn1
            // 
            this.regionsBtn1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("regionsBtn1.BackgroundImage")));
            this.regionsBtn1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.regionsBtn1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.regionsBtn1.ForeColor = System.Drawing.Color.White;
            this.regionsBtn1.Location = new System.Drawing.Point(12, 64);
            this.regionsBtn1.Name = "regionsBtn1";
            this.regionsBtn1.Size = new System.Drawing.Size(62, 128);
            this.regionsBtn1.TabIndex = 43;
            this.regionsBtn1.RegionSelected += new Bradanor.PrivaVio.Gui.ZoneSelector.RegionEventHandler(this.regionsBtn1_RegionSelected);
            this.regionsBtn1.ActiveRegionChanged += new Bradanor.PrivaVio.Gui.ZoneSelector.RegionEventHandler(this.regionsBtn1_ActiveRegionChanged);
            // 
            // regionsBtn3
            // 
            this.regionsBtn3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("regionsBtn3.BackgroundImage")));
            this.regionsBtn3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.regionsBtn3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.regionsBtn3.ForeColor = System.Drawing.Color.White;
            this.regionsBtn3.Location = new System.Drawing.Point(138, 64);
            this.regionsBtn3.Name = "regionsBtn3";
            this.regionsBtn3.Size = new System.Drawing.Size(64, 128);
            this.regionsBtn3.TabIndex = 45;
            this.regionsBtn3.RegionSelected += new Bradanor.PrivaVio.Gui.ZoneSelector.RegionEventHandler(this.regionsBtn3_RegionSelected);
            this.regionsBtn3.ActiveRegionChanged += new Bradanor.PrivaVio.Gui.ZoneSelector.RegionEventHandler(this.regionsBtn3_ActiveRegionChanged);
            // 
            // rougeBtn
            // 
            this.rougeBtn.ClickWhenPushed = false;
            this.rougeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rougeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rougeBtn.ForeColor = System.Drawing.Color.White;
            this.rougeBtn.Location = new System.Drawing.Point(500, 200);
            this.rougeBtn.LockResize = false;
            this.rougeBtn.Name = "rougeBtn";
            this.rougeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("rougeBtn.NormalSkin")));
            this.rougeBtn.ShowPushing = true;
            this.rougeBtn.Size = new System.Drawing.Size(64, 48);
            this.rougeBtn.TabIndex = 40;
            this.rougeBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.rougeBtn.Click += new System.EventHandler(this.rougeItem_Click);
            // 
            // skinBtn
            // 
            this.skinBtn.ClickWhenPushed = false;
            this.skinBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.skinBtn.ForeColor = System.Drawing.Color.White;
            this.skinBtn.Location = new System.Drawing.Point(500, 200);
            this.skinBtn.LockResize = false;
            this.skinBtn.Name = "skinBtn";
            this.skinBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("skinBtn.NormalSkin")));
            this.skinBtn.ShowPushing = true;
            this.skinBtn.Size = new System.Drawing.Size(64, 80);
            this.skinBtn.TabIndex = 39;
            this.skinBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.skinBtn.Click += new System.EventHandler(this.skinBtn_Click);
            // 
            // lipsBtn
            // 
            this.lipsBtn.ClickWhenPushed = false;
            this.lipsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lipsBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lipsBtn.ForeColor = System.Drawing.Color.White;
            this.lipsBtn.Location = new System.Drawing.Point(500, 200);
            this.lipsBtn.LockResize = false;
            this.lipsBtn.Name = "lipsBtn";
            this.lipsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("lipsBtn.NormalSkin")));
            this.lipsBtn.ShowPushing = true;
            this.lipsBtn.Size = new System.Drawing.Size(64, 80);
            this.lipsBtn.TabIndex = 38;
            this.lipsBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lipsBtn.Click += new System.EventHandler(this.lipsItem_Click);
            // 
            // lipsOutlineBtn
            // 
            this.lipsOutlineBtn.ClickWhenPushed = false;
            this.lipsOutlineBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lipsOutlineBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lipsOutlineBtn.ForeColor = System.Drawing.Color.White;
            this.lipsOutlineBtn.Location = new System.Drawing.Point(500, 200);
            this.lipsOutlineBtn.LockResize = false;
            this.lipsOutlineBtn.Name = "lipsOutlineBtn";
            this.lipsOutlineBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("lipsOutlineBtn.NormalSkin")));
            this.lipsOutlineBtn.ShowPushing = true;
            this.lipsOutlineBtn.Size = new System.Drawing.Size(64, 48);
            this.lipsOutlineBtn.TabIndex = 37;
            this.lipsOutlineBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lipsOutlineBtn.Click += new System.EventHandler(this.lipsOutlineItem_Click);
            // 
            // eyeLashBtn
            // 
            this.eyeLashBtn.ClickWhenPushed = false;
            this.eyeLashBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.eyeLashBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.eyeLashBtn.ForeColor = System.Drawing.Color.White;
            this.eyeLashBtn.Location = new System.Drawing.Point(500, 200);
            this.eyeLashBtn.LockResize = false;
            this.eyeLashBtn.Name = "eyeLashBtn";
            this.eyeLashBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("eyeLashBtn.NormalSkin")));
            this.eyeLashBtn.ShowPushing = true;
            this.eyeLashBtn.Size = new System.Drawing.Size(64, 44);
            this.eyeLashBtn.TabIndex = 36;
            this.eyeLashBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.eyeLashBtn.Click += new System.EventHandler(this.eyeLashItem_Click);
            // 
            // eyeLineBtn
            // 
            this.eyeLineBtn.ClickWhenPushed = false;
            this.eyeLineBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.eyeLineBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.eyeLineBtn.ForeColor = System.Drawing.Color.White;
            this.eyeLineBtn.Location = new System.Drawing.Point(500, 200);
            this.eyeLineBtn.LockResize = false;
            this.eyeLineBtn.Name = "eyeLineBtn";
            this.eyeLineBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("eyeLineBtn.NormalSkin")));
            this.eyeLineBtn.ShowPushing = true;
            this.eyeLineBtn.Size = new System.Drawing.Size(64, 20);
            this.eyeLineBtn.TabIndex = 35;
            this.eyeLineBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.eyeLineBtn.Click += new System.EventHandler(this.eyeLashItem_Click);
            // 
            // eyeShadeBtn
            // 
            this.eyeShadeBtn.ClickWhenPushed = false;
            this.eyeShadeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.eyeShadeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.eyeShadeBtn.ForeColor = System.Drawing.Color.White;
            this.eyeShadeBtn.Location = new System.Drawing.Point(500, 200);
            this.eyeShadeBtn.LockResize = false;
            this.eyeShadeBtn.Name = "eyeShadeBtn";
            this.eyeShadeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("eyeShadeBtn.NormalSkin")));
            this.eyeShadeBtn.ShowPushing = true;
            this.eyeShadeBtn.Size = new System.Drawing.Size(64, 28);
            this.eyeShadeBtn.TabIndex = 34;
            this.eyeShadeBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.eyeShadeBtn.Click += new System.EventHandler(this.eyeShadeItem_Click);
            // 
            // eyeBrowBtn
            // 
            this.eyeBrowBtn.ClickWhenPushed = false;
            this.eyeBrowBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.eyeBrowBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.eyeBrowBtn.ForeColor = System.Drawing.Color.White;
            this.eyeBrowBtn.Location = new System.Drawing.Point(500, 200);
            this.eyeBrowBtn.LockResize = false;
            this.eyeBrowBtn.Name = "eyeBrowBtn";
            this.eyeBrowBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("eyeBrowBtn.NormalSkin")));
            this.eyeBrowBtn.ShowPushing = true;
            this.eyeBrowBtn.Size = new System.Drawing.Size(64, 36);
            this.eyeBrowBtn.TabIndex = 33;
            this.eyeBrowBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.eyeBrowBtn.Click += new System.EventHandler(this.eyeBrowItem_Click);
            // 
            // makeupLabel
            // 
            this.makeupLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.makeupLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.makeupLabel.Location = new System.Drawing.Point(4, 31);
            this.makeupLabel.Name = "makeupLabel";
            this.makeupLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.makeupLabel.Size = new System.Drawing.Size(214, 32);
            this.makeupLabel.TabIndex = 32;
            this.makeupLabel.Text = "Select your makeup preferences";
            this.makeupLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // makeupContainer
            // 
            this.makeupContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.makeupContainer.BackColor = System.Drawing.Color.Transparent;
            this.makeupContainer.Controls.Add(this.skinRenderSlider);
            this.makeupContainer.Controls.Add(this.eyelashesSlider);
            this.makeupContainer.Controls.Add(this.eyelinesSlider);
            this.makeupContainer.Controls.Add(this.eyeshadeSlider);
            this.makeupContainer.Controls.Add(this.lipsSlider);
            this.makeupContainer.Controls.Add(this.rougeSlider);
            this.makeupContainer.Controls.Add(this.lipsOutlineSlider);
            this.makeupContainer.Controls.Add(this.eyebrowSlider);
            this.makeupContainer.Location = new System.Drawing.Point(4, 190);
            this.makeupContainer.Name = "makeupContainer";
            this.makeupContainer.Size = new System.Drawing.Size(214, 404);
            this.makeupContainer.TabIndex = 29;
            // 
            // accessoriesPage
            // 
            this.accessoriesPage.Controls.Add(this.accessLabelHeader);
            this.accessoriesPage.Controls.Add(this.saveAsPartBtn2);
            this.accessoriesPage.Controls.Add(this.accessView);
            this.accessoriesPage.Controls.Add(this.accesFilterBtn);
            this.accessoriesPage.Controls.Add(this.lensBtn);
            this.accessoriesPage.Controls.Add(this.hatsBtn);
            this.accessoriesPage.Controls.Add(this.accessoriesBtn);
            this.accessoriesPage.Controls.Add(this.accessLabel);
            this.accessoriesPage.Controls.Add(this.glassesBtn);
            this.accessoriesPage.Name = "accessoriesPage";
            this.accessoriesPage.TabIndex = 0;
            // 
            // accessLabelHeader
            // 
            this.accessLabelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.accessLabelHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.accessLabelHeader.Location = new System.Drawing.Point(4, 0);
            this.accessLabelHeader.Name = "accessLabelHeader";
            this.accessLabelHeader.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.accessLabelHeader.Size = new System.Drawing.Size(214, 32);
            this.accessLabelHeader.TabIndex = 47;
            this.accessLabelHeader.Text = "ACCESSORY";
            this.accessLabelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // saveAsPartBtn2
            // 
            this.saveAsPartBtn2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.saveAsPartBtn2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.saveAsPartBtn2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.saveAsPartBtn2.ForeColor = System.Drawing.Color.White;
            this.saveAsPartBtn2.Location = new System.Drawing.Point(17, 561);
            this.saveAsPartBtn2.LockResize = false;
            this.saveAsPartBtn2.Name = "saveAsPartBtn2";
            this.saveAsPartBtn2.NormalSkin = ((System.Drawing.Image)(resources.GetObject("saveAsPartBtn2.NormalSkin")));
            this.saveAsPartBtn2.Size = new System.Drawing.Size(192, 28);
            this.saveAsPartBtn2.TabIndex = 46;
            this.saveAsPartBtn2.Text = "Save as part";
            this.saveAsPartBtn2.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.saveAsPartBtn2.Click += new System.EventHandler(this.saveAsPartBtn_Click);
            // 
            // accessView
            // 
            this.accessView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.accessView.BackColor = System.Drawing.Color.Transparent;
            this.accessView.CornerRadius = 0;
            this.accessView.EndColor = System.Drawing.Color.Transparent;
            this.accessView.FirstVisibleRow = 0;
            this.accessView.ItemPartialVisibility = 0.7;
            this.accessView.Location = new System.Drawing.Point(3, 212);
            this.accessView.Name = "accessView";
            this.accessView.ShowIconConteinerPicture = true;
            this.accessView.ShowThumbBigImage = true;
            this.accessView.Size = new System.Drawing.Size(216, 340);
            this.accessView.StartColor = System.Drawing.Color.Transparent;
            this.accessView.TabIndex = 44;
            this.accessView.ThumbBackImage = ((System.Drawing.Image)(resources.GetObject("accessView.ThumbBackImage")));
            this.accessView.ThumbsSize = Bradanor.PrivaVio.Gui.ThumbView.SizeOfThumbs.Small;
            this.accessView.ThumbClick += new Bradanor.PrivaVio.Gui.ThumbView.ThumbClickHandler(this.accessView_ThumbClick);
            // 
            // accesFilterBtn
            // 
            this.accesFilterBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.accesFilterBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.accesFilterBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.accesFilterBtn.ForeColor = System.Drawing.Color.White;
            this.accesFilterBtn.Location = new System.Drawing.Point(15, 178);
            this.accesFilterBtn.LockResize = false;
            this.accesFilterBtn.Name = "accesFilterBtn";
            this.accesFilterBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("accesFilterBtn.NormalSkin")));
            this.accesFilterBtn.Size = new System.Drawing.Size(192, 28);
            this.accesFilterBtn.TabIndex = 43;
            this.accesFilterBtn.Text = "Apply filter";
            this.accesFilterBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.accesFilterBtn.Click += new System.EventHandler(this.applyFilterBtn_Click);
            // 
            // lensBtn
            // 
            this.lensBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lensBtn.ClickWhenPushed = false;
            this.lensBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lensBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lensBtn.ForeColor = System.Drawing.Color.White;
            this.lensBtn.Location = new System.Drawing.Point(155, 64);
            this.lensBtn.LockResize = false;
            this.lensBtn.Name = "lensBtn";
            this.lensBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("lensBtn.NormalSkin")));
            this.lensBtn.Size = new System.Drawing.Size(50, 108);
            this.lensBtn.TabIndex = 36;
            this.lensBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.lensBtn.UsedPushingState = true;
            this.lensBtn.Click += new System.EventHandler(this.accesoryBtn_Click);
            // 
            // hatsBtn
            // 
            this.hatsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.hatsBtn.ClickWhenPushed = false;
            this.hatsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hatsBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hatsBtn.ForeColor = System.Drawing.Color.White;
            this.hatsBtn.Location = new System.Drawing.Point(109, 64);
            this.hatsBtn.LockResize = false;
            this.hatsBtn.Name = "hatsBtn";
            this.hatsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("hatsBtn.NormalSkin")));
            this.hatsBtn.Size = new System.Drawing.Size(46, 108);
            this.hatsBtn.TabIndex = 35;
            this.hatsBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.hatsBtn.UsedPushingState = true;
            this.hatsBtn.Click += new System.EventHandler(this.accesoryBtn_Click);
            // 
            // accessoriesBtn
            // 
            this.accessoriesBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.accessoriesBtn.ClickWhenPushed = false;
            this.accessoriesBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.accessoriesBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.accessoriesBtn.ForeColor = System.Drawing.Color.White;
            this.accessoriesBtn.Location = new System.Drawing.Point(63, 64);
            this.accessoriesBtn.LockResize = false;
            this.accessoriesBtn.Name = "accessoriesBtn";
            this.accessoriesBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("accessoriesBtn.NormalSkin")));
            this.accessoriesBtn.Size = new System.Drawing.Size(46, 108);
            this.accessoriesBtn.TabIndex = 34;
            this.accessoriesBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.accessoriesBtn.UsedPushingState = true;
            this.accessoriesBtn.Click += new System.EventHandler(this.accesoryBtn_Click);
            // 
            // accessLabel
            // 
            this.accessLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.accessLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.accessLabel.Location = new System.Drawing.Point(4, 31);
            this.accessLabel.Name = "accessLabel";
            this.accessLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.accessLabel.Size = new System.Drawing.Size(214, 32);
            this.accessLabel.TabIndex = 33;
            this.accessLabel.Text = "Select your accessory";
            this.accessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // glassesBtn
            // 
            this.glassesBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.glassesBtn.ClickWhenPushed = false;
            this.glassesBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.glassesBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.glassesBtn.ForeColor = System.Drawing.Color.White;
            this.glassesBtn.Location = new System.Drawing.Point(17, 64);
            this.glassesBtn.LockResize = false;
            this.glassesBtn.Name = "glassesBtn";
            this.glassesBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("glassesBtn.NormalSkin")));
            this.glassesBtn.Size = new System.Drawing.Size(50, 108);
            this.glassesBtn.TabIndex = 31;
            this.glassesBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.glassesBtn.UsedPushingState = true;
            this.glassesBtn.Click += new System.EventHandler(this.accesoryBtn_Click);
            // 
            // hairStylePage
            // 
            this.hairStylePage.Controls.Add(this.stylesLabelHeader);
            this.hairStylePage.Controls.Add(this.saveAsStyleBtn);
            this.hairStylePage.Controls.Add(this.stylesLabel);
            this.hairStylePage.Controls.Add(this.stylesCategoryView);
            this.hairStylePage.Controls.Add(this.applyFilterStylesBtn);
            this.hairStylePage.Controls.Add(this.stylesView);
            this.hairStylePage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hairStylePage.Name = "hairStylePage";
            this.hairStylePage.TabIndex = 0;
            // 
            // stylesLabelHeader
            // 
            this.stylesLabelHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.stylesLabelHeader.Location = new System.Drawing.Point(4, 0);
            this.stylesLabelHeader.Name = "stylesLabelHeader";
            this.stylesLabelHeader.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.stylesLabelHeader.Size = new System.Drawing.Size(214, 32);
            this.stylesLabelHeader.TabIndex = 46;
            this.stylesLabelHeader.Text = "HAIRSTYLE";
            this.stylesLabelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // saveAsStyleBtn
            // 
            this.saveAsStyleBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.saveAsStyleBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.saveAsStyleBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.saveAsStyleBtn.ForeColor = System.Drawing.Color.White;
            this.saveAsStyleBtn.Location = new System.Drawing.Point(15, 576);
            this.saveAsStyleBtn.LockResize = false;
            this.saveAsStyleBtn.Name = "saveAsStyleBtn";
            this.saveAsStyleBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("saveAsStyleBtn.NormalSkin")));
            this.saveAsStyleBtn.Size = new System.Drawing.Size(192, 28);
            this.saveAsStyleBtn.TabIndex = 44;
            this.saveAsStyleBtn.Text = "Save as style";
            this.saveAsStyleBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.saveAsStyleBtn.Click += new System.EventHandler(this.saveAsStyleBtn_Click);
            // 
            // stylesLabel
            // 
            this.stylesLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.stylesLabel.Location = new System.Drawing.Point(4, 31);
            this.stylesLabel.Name = "stylesLabel";
            this.stylesLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.stylesLabel.Size = new System.Drawing.Size(214, 32);
            this.stylesLabel.TabIndex = 37;
            this.stylesLabel.Text = "Select your hairstyle";
            this.stylesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stylesCategoryView
            // 
            this.stylesCategoryView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.stylesCategoryView.BackColor = System.Drawing.Color.Transparent;
            this.stylesCategoryView.BorderIndent = 6;
            this.stylesCategoryView.DownButtonSkinGroup = new Bradanor.PrivaVio.Gui.HMListView.SkinGroups(null, null, null);
            this.stylesCategoryView.EndColor = System.Drawing.Color.Transparent;
            this.stylesCategoryView.FirstVisibleRow = 0;
            this.stylesCategoryView.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.stylesCategoryView.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.stylesCategoryView.HeaderHeight = 0;
            this.stylesCategoryView.ItemSize = new System.Drawing.Size(64, 64);
            this.stylesCategoryView.ItemSpacing = 0;
            this.stylesCategoryView.Location = new System.Drawing.Point(0, 64);
            this.stylesCategoryView.Name = "stylesCategoryView";
            this.stylesCategoryView.Size = new System.Drawing.Size(220, 119);
            this.stylesCategoryView.StartColor = System.Drawing.Color.Transparent;
            this.stylesCategoryView.TabIndex = 45;
            this.stylesCategoryView.UpButtonSkinGroup = new Bradanor.PrivaVio.Gui.HMListView.SkinGroups(null, null, null);
            this.stylesCategoryView.VisibleScrolls = true;
            this.stylesCategoryView.ItemClick += new Bradanor.PrivaVio.Gui.GroupsView.ItemClickHandler(this.stylesCategoryView_ItemClick);
            // 
            // applyFilterStylesBtn
            // 
            this.applyFilterStylesBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.applyFilterStylesBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.applyFilterStylesBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.applyFilterStylesBtn.ForeColor = System.Drawing.Color.White;
            this.applyFilterStylesBtn.Location = new System.Drawing.Point(15, 189);
            this.applyFilterStylesBtn.LockResize = false;
            this.applyFilterStylesBtn.Name = "applyFilterStylesBtn";
            this.applyFilterStylesBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("applyFilterStylesBtn.NormalSkin")));
            this.applyFilterStylesBtn.Size = new System.Drawing.Size(192, 28);
            this.applyFilterStylesBtn.TabIndex = 42;
            this.applyFilterStylesBtn.Text = "Apply filter";
            this.applyFilterStylesBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.applyFilterStylesBtn.Click += new System.EventHandler(this.applyFilterBtn_Click);
            // 
            // stylesView
            // 
            this.stylesView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.stylesView.BackColor = System.Drawing.Color.Transparent;
            this.stylesView.CornerRadius = 0;
            this.stylesView.EndColor = System.Drawing.Color.Transparent;
            this.stylesView.FirstVisibleRow = 0;
            this.stylesView.ItemPartialVisibility = 0.7;
            this.stylesView.Location = new System.Drawing.Point(13, 220);
            this.stylesView.Name = "stylesView";
            this.stylesView.ShowIconConteinerPicture = true;
            this.stylesView.ShowThumbBigImage = true;
            this.stylesView.Size = new System.Drawing.Size(196, 350);
            this.stylesView.StartColor = System.Drawing.Color.Transparent;
            this.stylesView.TabIndex = 35;
            this.stylesView.ThumbsSize = Bradanor.PrivaVio.Gui.ThumbView.SizeOfThumbs.Big;
            this.stylesView.ThumbClick += new Bradanor.PrivaVio.Gui.ThumbView.ThumbClickHandler(this.stylesView_ThumbClick);
            // 
            // downImageList
            // 
            this.downImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.downImageList.ImageSize = new System.Drawing.Size(64, 64);
            this.downImageList.TransparentColor = System.Drawing.Color.Fuchsia;
            // 
            // activeImageList
            // 
            this.activeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.activeImageList.ImageSize = new System.Drawing.Size(64, 64);
            this.activeImageList.TransparentColor = System.Drawing.Color.Fuchsia;
            // 
            // normalImageList
            // 
            this.normalImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("normalImageList.ImageStream")));
            this.normalImageList.TransparentColor = System.Drawing.Color.Fuchsia;
            this.normalImageList.Images.SetKeyName(0, "");
            this.normalImageList.Images.SetKeyName(1, "");
            this.normalImageList.Images.SetKeyName(2, "");
            this.normalImageList.Images.SetKeyName(3, "");
            this.normalImageList.Images.SetKeyName(4, "");
            this.normalImageList.Images.SetKeyName(5, "");
            this.normalImageList.Images.SetKeyName(6, "");
            this.normalImageList.Images.SetKeyName(7, "");
            this.normalImageList.Images.SetKeyName(8, "");
            this.normalImageList.Images.SetKeyName(9, "");
            this.normalImageList.Images.SetKeyName(10, "");
            this.normalImageList.Images.SetKeyName(11, "");
            this.normalImageList.Images.SetKeyName(12, "");
            this.normalImageList.Images.SetKeyName(13, "");
            this.normalImageList.Images.SetKeyName(14, "");
            // 
            // openDlg
            // 
            this.openDlg.ControlsCaptions = new Bradanor.PrivaVio.MarshalDialogs.FileDlgControlsCaptions("", "", "", "", "", "", "");
            this.openDlg.Layout = new Bradanor.PrivaVio.MarshalDialogs.DialogLayout("", "", "", "");
            this.openDlg.SelectionChanged += new System.EventHandler(this.openDlg_SelectionChanged);
            this.openDlg.InitDone += new System.EventHandler(this.openDlg_InitDone);
            // 
            // skinRenderSlider
            // 
            this.skinRenderSlider.BackColor = System.Drawing.Color.Transparent;
            this.skinRenderSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skinRenderSlider.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.skinRenderSlider.Intensity = 10;
            this.skinRenderSlider.Location = new System.Drawing.Point(0, 0);
            this.skinRenderSlider.Name = "skinRenderSlider";
            this.skinRenderSlider.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.skinRenderSlider.Size = new System.Drawing.Size(214, 404);
            this.skinRenderSlider.TabIndex = 22;
            // 
            // eyelashesSlider
            // 
            this.eyelashesSlider.BackColor = System.Drawing.Color.Transparent;
            this.eyelashesSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            this.eyelashesSlider.Form = -1;
            this.eyelashesSlider.Location = new System.Drawing.Point(0, 0);
            this.eyelashesSlider.Name = "eyelashesSlider";
            this.eyelashesSlider.SelectedColor = System.Drawing.Color.Empty;
            this.eyelashesSlider.Size = new System.Drawing.Size(214, 404);
            this.eyelashesSlider.TabIndex = 26;
            // 
            // eyelinesSlider
            // 
            this.eyelinesSlider.BackColor = System.Drawing.Color.Transparent;
            this.eyelinesSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            this.eyelinesSlider.Form = -1;
            this.eyelinesSlider.Intensity = 240;
            this.eyelinesSlider.Location = new System.Drawing.Point(0, 0);
            this.eyelinesSlider.Name = "eyelinesSlider";
            this.eyelinesSlider.SelectedColor = System.Drawing.Color.Empty;
            this.eyelinesSlider.Size = new System.Drawing.Size(214, 404);
            this.eyelinesSlider.TabIndex = 25;
            this.eyelinesSlider.Thickness = 8;
            // 
            // eyeshadeSlider
            // 
            this.eyeshadeSlider.BackColor = System.Drawing.Color.Transparent;
            this.eyeshadeSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            this.eyeshadeSlider.EndColor = System.Drawing.Color.Empty;
            this.eyeshadeSlider.Form = -1;
            this.eyeshadeSlider.Intensity = 80;
            this.eyeshadeSlider.Location = new System.Drawing.Point(0, 0);
            this.eyeshadeSlider.Name = "eyeshadeSlider";
            this.eyeshadeSlider.Palette = -1;
            this.eyeshadeSlider.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.eyeshadeSlider.Size = new System.Drawing.Size(214, 404);
            this.eyeshadeSlider.StartColor = System.Drawing.Color.Empty;
            this.eyeshadeSlider.TabIndex = 21;
            // 
            // lipsSlider
            // 
            this.lipsSlider.BackColor = System.Drawing.Color.Transparent;
            this.lipsSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lipsSlider.EndColor = System.Drawing.Color.Empty;
            this.lipsSlider.ForeColor = System.Drawing.Color.Transparent;
            this.lipsSlider.Intensivity = ((byte)(125));
            this.lipsSlider.Location = new System.Drawing.Point(0, 0);
            this.lipsSlider.Name = "lipsSlider";
            this.lipsSlider.Palette = -1;
            this.lipsSlider.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.lipsSlider.Shine = 10;
            this.lipsSlider.Size = new System.Drawing.Size(214, 404);
            this.lipsSlider.StartColor = System.Drawing.Color.Empty;
            this.lipsSlider.TabIndex = 19;
            // 
            // rougeSlider
            // 
            this.rougeSlider.BackColor = System.Drawing.Color.Transparent;
            this.rougeSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rougeSlider.EndColor = System.Drawing.Color.Empty;
            this.rougeSlider.Intensity = 80;
            this.rougeSlider.Location = new System.Drawing.Point(0, 0);
            this.rougeSlider.Name = "rougeSlider";
            this.rougeSlider.Palette = -1;
            this.rougeSlider.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.rougeSlider.Size = new System.Drawing.Size(214, 404);
            this.rougeSlider.StartColor = System.Drawing.Color.Empty;
            this.rougeSlider.TabIndex = 20;
            // 
            // lipsOutlineSlider
            // 
            this.lipsOutlineSlider.BackColor = System.Drawing.Color.Transparent;
            this.lipsOutlineSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lipsOutlineSlider.Intensity = 80;
            this.lipsOutlineSlider.Location = new System.Drawing.Point(0, 0);
            this.lipsOutlineSlider.Name = "lipsOutlineSlider";
            this.lipsOutlineSlider.SelectedColor = System.Drawing.Color.Empty;
            this.lipsOutlineSlider.Size = new System.Drawing.Size(214, 404);
            this.lipsOutlineSlider.TabIndex = 23;
            // 
            // eyebrowSlider
            // 
            this.eyebrowSlider.BackColor = System.Drawing.Color.Transparent;
            this.eyebrowSlider.EndColor = System.Drawing.Color.Empty;
            this.eyebrowSlider.Intensity = 50;
            this.eyebrowSlider.Location = new System.Drawing.Point(0, 0);
            this.eyebrowSlider.Name = "eyebrowSlider";
            this.eyebrowSlider.SelectedColor = System.Drawing.Color.Empty;
            this.eyebrowSlider.Size = new System.Drawing.Size(208, 248);
            this.eyebrowSlider.StartColor = System.Drawing.Color.Empty;
            this.eyebrowSlider.TabIndex = 27;
            // 
            // GroupsPanel
            // 
            this.Controls.Add(this.tabCtrl);
            this.Name = "GroupsPanel";
            this.Size = new System.Drawing.Size(232, 666);
            this.Load += new System.EventHandler(this.GroupsPanel_Load);
            this.tabCtrl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hairPage)).EndInit();
            this.hairPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hairsLabelHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorTuneBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveAsPartBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeHairColorBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hairPaletteCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hairColorCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hairPaletteLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hairColorLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applyFilterHairBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.childHairBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maleHairBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.femaleHairBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hairsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thumbView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.makeupPage)).EndInit();
            this.makeupPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.makeupLabelHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rougeBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lipsBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lipsOutlineBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eyeLashBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eyeLineBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eyeShadeBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eyeBrowBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.makeupLabel)).EndInit();
            this.makeupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accessoriesPage)).EndInit();
            this.accessoriesPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accessLabelHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveAsPartBtn2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accessView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accesFilterBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lensBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hatsBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accessoriesBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accessLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.glassesBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hairStylePage)).EndInit();
            this.hairStylePage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stylesLabelHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveAsStyleBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stylesLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applyFilterStylesBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stylesView)).EndInit();
            this.ResumeLayout(false);

        }
    }}
