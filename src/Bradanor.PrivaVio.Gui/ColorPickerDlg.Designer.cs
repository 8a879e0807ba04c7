namespace Bradanor.PrivaVio.Gui
{
    partial class ColorPickerDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorPickerDlg));
            this.mat = new Bradanor.PrivaVio.Gui.GradientPanel();
            this.hueSatPanel = new Bradanor.PrivaVio.Gui.SkinGroupBox();
            this.hueSatSelector = new Bradanor.PrivaVio.Gui.HueSatSelector();
            this.customPanel = new Bradanor.PrivaVio.Gui.SkinGroupBox();
            this.cust1 = new System.Windows.Forms.Panel();
            this.cust2 = new System.Windows.Forms.Panel();
            this.cust3 = new System.Windows.Forms.Panel();
            this.cust4 = new System.Windows.Forms.Panel();
            this.cust5 = new System.Windows.Forms.Panel();
            this.cust6 = new System.Windows.Forms.Panel();
            this.cust7 = new System.Windows.Forms.Panel();
            this.cust8 = new System.Windows.Forms.Panel();
            this.cust9 = new System.Windows.Forms.Panel();
            this.cust10 = new System.Windows.Forms.Panel();
            this.cust11 = new System.Windows.Forms.Panel();
            this.cust12 = new System.Windows.Forms.Panel();
            this.cust13 = new System.Windows.Forms.Panel();
            this.cust14 = new System.Windows.Forms.Panel();
            this.cust15 = new System.Windows.Forms.Panel();
            this.cust16 = new System.Windows.Forms.Panel();
            this.colorPanel = new Bradanor.PrivaVio.Gui.SkinGroupBox();
            this.selColorLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.blueLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.blueEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
            this.greenLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.greenEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
            this.redLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.redEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
            this.lumLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.lumEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
            this.satLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.satEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
            this.hueLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.hueEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
            this.colorsPanel = new Bradanor.PrivaVio.Gui.SkinGroupBox();
            this.col48 = new System.Windows.Forms.Panel();
            this.col47 = new System.Windows.Forms.Panel();
            this.col46 = new System.Windows.Forms.Panel();
            this.col45 = new System.Windows.Forms.Panel();
            this.col44 = new System.Windows.Forms.Panel();
            this.col43 = new System.Windows.Forms.Panel();
            this.col42 = new System.Windows.Forms.Panel();
            this.col41 = new System.Windows.Forms.Panel();
            this.col40 = new System.Windows.Forms.Panel();
            this.col39 = new System.Windows.Forms.Panel();
            this.col38 = new System.Windows.Forms.Panel();
            this.col37 = new System.Windows.Forms.Panel();
            this.col36 = new System.Windows.Forms.Panel();
            this.col35 = new System.Windows.Forms.Panel();
            this.col34 = new System.Windows.Forms.Panel();
            this.col33 = new System.Windows.Forms.Panel();
            this.col32 = new System.Windows.Forms.Panel();
            this.col31 = new System.Windows.Forms.Panel();
            this.col30 = new System.Windows.Forms.Panel();
            this.col29 = new System.Windows.Forms.Panel();
            this.col28 = new System.Windows.Forms.Panel();
            this.col27 = new System.Windows.Forms.Panel();
            this.col26 = new System.Windows.Forms.Panel();
            this.col25 = new System.Windows.Forms.Panel();
            this.col24 = new System.Windows.Forms.Panel();
            this.col23 = new System.Windows.Forms.Panel();
            this.col22 = new System.Windows.Forms.Panel();
            this.col21 = new System.Windows.Forms.Panel();
            this.col20 = new System.Windows.Forms.Panel();
            this.col19 = new System.Windows.Forms.Panel();
            this.col18 = new System.Windows.Forms.Panel();
            this.col17 = new System.Windows.Forms.Panel();
            this.col16 = new System.Windows.Forms.Panel();
            this.col15 = new System.Windows.Forms.Panel();
            this.col14 = new System.Windows.Forms.Panel();
            this.col13 = new System.Windows.Forms.Panel();
            this.col12 = new System.Windows.Forms.Panel();
            this.col11 = new System.Windows.Forms.Panel();
            this.col10 = new System.Windows.Forms.Panel();
            this.col9 = new System.Windows.Forms.Panel();
            this.col8 = new System.Windows.Forms.Panel();
            this.col7 = new System.Windows.Forms.Panel();
            this.col6 = new System.Windows.Forms.Panel();
            this.col5 = new System.Windows.Forms.Panel();
            this.col4 = new System.Windows.Forms.Panel();
            this.col3 = new System.Windows.Forms.Panel();
            this.col2 = new System.Windows.Forms.Panel();
            this.col1 = new System.Windows.Forms.Panel();
            this.addCustomBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.lumPanel = new Bradanor.PrivaVio.Gui.SkinGroupBox();
            this.lumSelector = new Bradanor.PrivaVio.Gui.LumSelector();
            this.closeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.cancelBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.okBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.customColLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.basicColorLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hueSatPanel)).BeginInit();
            this.hueSatPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customPanel)).BeginInit();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.colorPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selColorLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.blueLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.greenLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.redLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lumLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.satLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hueLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorsPanel)).BeginInit();
            this.colorsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.addCustomBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lumPanel)).BeginInit();
            this.lumPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.customColLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.basicColorLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // mat
            // 
            this.mat.BackColor = System.Drawing.SystemColors.Control;
            this.mat.Caption = null;
            this.mat.Controls.Add(this.hueSatPanel);
            this.mat.Controls.Add(this.customPanel);
            this.mat.Controls.Add(this.colorPanel);
            this.mat.Controls.Add(this.selColorLabel);
            this.mat.Controls.Add(this.blueLabel);
            this.mat.Controls.Add(this.blueEdit);
            this.mat.Controls.Add(this.greenLabel);
            this.mat.Controls.Add(this.greenEdit);
            this.mat.Controls.Add(this.redLabel);
            this.mat.Controls.Add(this.redEdit);
            this.mat.Controls.Add(this.lumLabel);
            this.mat.Controls.Add(this.lumEdit);
            this.mat.Controls.Add(this.satLabel);
            this.mat.Controls.Add(this.satEdit);
            this.mat.Controls.Add(this.hueLabel);
            this.mat.Controls.Add(this.hueEdit);
            this.mat.Controls.Add(this.colorsPanel);
            this.mat.Controls.Add(this.addCustomBtn);
            this.mat.Controls.Add(this.lumPanel);
            this.mat.Controls.Add(this.closeBtn);
            this.mat.Controls.Add(this.cancelBtn);
            this.mat.Controls.Add(this.okBtn);
            this.mat.Controls.Add(this.customColLabel);
            this.mat.Controls.Add(this.basicColorLabel);
            this.mat.CornerRadius = 10;
            this.mat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mat.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(230)))), ((int)(((byte)(221)))));
            this.mat.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.mat.HorizontalScroll = false;
            this.mat.InnerShadow = false;
            this.mat.Location = new System.Drawing.Point(0, 0);
            this.mat.Name = "mat";
            this.mat.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
            this.mat.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.Render;
            this.mat.ShowShadow = true;
            this.mat.Size = new System.Drawing.Size(432, 352);
            this.mat.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(52)))), ((int)(((byte)(63)))));
            this.mat.TabIndex = 0;
            this.mat.VerticalScroll = false;
            this.mat.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mat_MouseMove);
            this.mat.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mat_MouseDown);
            this.mat.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mat_MouseUp);
            // 
            // hueSatPanel
            // 
            this.hueSatPanel.BackColor = System.Drawing.Color.Transparent;
            this.hueSatPanel.Controls.Add(this.hueSatSelector);
            this.hueSatPanel.Location = new System.Drawing.Point(208, 32);
            this.hueSatPanel.Name = "hueSatPanel";
            this.hueSatPanel.Size = new System.Drawing.Size(178, 178);
            this.hueSatPanel.TabIndex = 156;
            // 
            // hueSatSelector
            // 
            this.hueSatSelector.BackColor = System.Drawing.SystemColors.Control;
            this.hueSatSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hueSatSelector.Hue = 0;
            this.hueSatSelector.Location = new System.Drawing.Point(0, 0);
            this.hueSatSelector.Name = "hueSatSelector";
            this.hueSatSelector.Saturation = 255;
            this.hueSatSelector.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(1)))), ((int)(((byte)(1)))));
            this.hueSatSelector.Size = new System.Drawing.Size(178, 178);
            this.hueSatSelector.TabIndex = 157;
            this.hueSatSelector.PickerChanged += new System.EventHandler(this.hueSatSelector_PickerChanged);
            this.hueSatSelector.MouseUp += new System.Windows.Forms.MouseEventHandler(this.hueSatSelector_MouseUp);
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.Color.Transparent;
            this.customPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(75)))), ((int)(((byte)(81)))));
            this.customPanel.Controls.Add(this.cust1);
            this.customPanel.Controls.Add(this.cust2);
            this.customPanel.Controls.Add(this.cust3);
            this.customPanel.Controls.Add(this.cust4);
            this.customPanel.Controls.Add(this.cust5);
            this.customPanel.Controls.Add(this.cust6);
            this.customPanel.Controls.Add(this.cust7);
            this.customPanel.Controls.Add(this.cust8);
            this.customPanel.Controls.Add(this.cust9);
            this.customPanel.Controls.Add(this.cust10);
            this.customPanel.Controls.Add(this.cust11);
            this.customPanel.Controls.Add(this.cust12);
            this.customPanel.Controls.Add(this.cust13);
            this.customPanel.Controls.Add(this.cust14);
            this.customPanel.Controls.Add(this.cust15);
            this.customPanel.Controls.Add(this.cust16);
            this.customPanel.ForeColor = System.Drawing.Color.Black;
            this.customPanel.Location = new System.Drawing.Point(8, 261);
            this.customPanel.Name = "customPanel";
            this.customPanel.Size = new System.Drawing.Size(200, 48);
            this.customPanel.TabIndex = 171;
            // 
            // cust1
            // 
            this.cust1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust1.BackColor = System.Drawing.Color.White;
            this.cust1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust1.Location = new System.Drawing.Point(7, 3);
            this.cust1.Name = "cust1";
            this.cust1.Size = new System.Drawing.Size(16, 16);
            this.cust1.TabIndex = 1;
            this.cust1.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust2
            // 
            this.cust2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust2.BackColor = System.Drawing.Color.White;
            this.cust2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust2.Location = new System.Drawing.Point(7, 27);
            this.cust2.Name = "cust2";
            this.cust2.Size = new System.Drawing.Size(16, 16);
            this.cust2.TabIndex = 2;
            this.cust2.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust3
            // 
            this.cust3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust3.BackColor = System.Drawing.Color.White;
            this.cust3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust3.Location = new System.Drawing.Point(31, 3);
            this.cust3.Name = "cust3";
            this.cust3.Size = new System.Drawing.Size(16, 16);
            this.cust3.TabIndex = 3;
            this.cust3.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust4
            // 
            this.cust4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust4.BackColor = System.Drawing.Color.White;
            this.cust4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust4.Location = new System.Drawing.Point(31, 27);
            this.cust4.Name = "cust4";
            this.cust4.Size = new System.Drawing.Size(16, 16);
            this.cust4.TabIndex = 4;
            this.cust4.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust5
            // 
            this.cust5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust5.BackColor = System.Drawing.Color.White;
            this.cust5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust5.Location = new System.Drawing.Point(55, 3);
            this.cust5.Name = "cust5";
            this.cust5.Size = new System.Drawing.Size(16, 16);
            this.cust5.TabIndex = 5;
            this.cust5.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust6
            // 
            this.cust6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust6.BackColor = System.Drawing.Color.White;
            this.cust6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust6.Location = new System.Drawing.Point(55, 27);
            this.cust6.Name = "cust6";
            this.cust6.Size = new System.Drawing.Size(16, 16);
            this.cust6.TabIndex = 6;
            this.cust6.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust7
            // 
            this.cust7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust7.BackColor = System.Drawing.Color.White;
            this.cust7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust7.Location = new System.Drawing.Point(79, 3);
            this.cust7.Name = "cust7";
            this.cust7.Size = new System.Drawing.Size(16, 16);
            this.cust7.TabIndex = 7;
            this.cust7.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust8
            // 
            this.cust8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust8.BackColor = System.Drawing.Color.White;
            this.cust8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust8.Location = new System.Drawing.Point(79, 27);
            this.cust8.Name = "cust8";
            this.cust8.Size = new System.Drawing.Size(16, 16);
            this.cust8.TabIndex = 8;
            this.cust8.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust9
            // 
            this.cust9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust9.BackColor = System.Drawing.Color.White;
            this.cust9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust9.Location = new System.Drawing.Point(103, 3);
            this.cust9.Name = "cust9";
            this.cust9.Size = new System.Drawing.Size(16, 16);
            this.cust9.TabIndex = 9;
            this.cust9.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust10
            // 
            this.cust10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust10.BackColor = System.Drawing.Color.White;
            this.cust10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust10.Location = new System.Drawing.Point(103, 27);
            this.cust10.Name = "cust10";
            this.cust10.Size = new System.Drawing.Size(16, 16);
            this.cust10.TabIndex = 10;
            this.cust10.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust11
            // 
            this.cust11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust11.BackColor = System.Drawing.Color.White;
            this.cust11.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust11.Location = new System.Drawing.Point(127, 3);
            this.cust11.Name = "cust11";
            this.cust11.Size = new System.Drawing.Size(16, 16);
            this.cust11.TabIndex = 11;
            this.cust11.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust12
            // 
            this.cust12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust12.BackColor = System.Drawing.Color.White;
            this.cust12.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust12.Location = new System.Drawing.Point(127, 27);
            this.cust12.Name = "cust12";
            this.cust12.Size = new System.Drawing.Size(16, 16);
            this.cust12.TabIndex = 12;
            this.cust12.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust13
            // 
            this.cust13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust13.BackColor = System.Drawing.Color.White;
            this.cust13.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust13.Location = new System.Drawing.Point(151, 3);
            this.cust13.Name = "cust13";
            this.cust13.Size = new System.Drawing.Size(16, 16);
            this.cust13.TabIndex = 13;
            this.cust13.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust14
            // 
            this.cust14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust14.BackColor = System.Drawing.Color.White;
            this.cust14.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust14.Location = new System.Drawing.Point(151, 27);
            this.cust14.Name = "cust14";
            this.cust14.Size = new System.Drawing.Size(16, 16);
            this.cust14.TabIndex = 14;
            this.cust14.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust15
            // 
            this.cust15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust15.BackColor = System.Drawing.Color.White;
            this.cust15.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust15.Location = new System.Drawing.Point(175, 3);
            this.cust15.Name = "cust15";
            this.cust15.Size = new System.Drawing.Size(16, 16);
            this.cust15.TabIndex = 15;
            this.cust15.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // cust16
            // 
            this.cust16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cust16.BackColor = System.Drawing.Color.White;
            this.cust16.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cust16.Location = new System.Drawing.Point(175, 27);
            this.cust16.Name = "cust16";
            this.cust16.Size = new System.Drawing.Size(16, 16);
            this.cust16.TabIndex = 16;
            this.cust16.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // colorPanel
            // 
            this.colorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.colorPanel.BackColor = System.Drawing.Color.Transparent;
            this.colorPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(75)))), ((int)(((byte)(81)))));
            this.colorPanel.Location = new System.Drawing.Point(104, 200);
            this.colorPanel.Name = "colorPanel";
            this.colorPanel.Size = new System.Drawing.Size(32, 32);
            this.colorPanel.TabIndex = 170;
            // 
            // selColorLabel
            // 
            this.selColorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selColorLabel.BackColor = System.Drawing.Color.Transparent;
            this.selColorLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.selColorLabel.ForeColor = System.Drawing.Color.Black;
            this.selColorLabel.Location = new System.Drawing.Point(8, 216);
            this.selColorLabel.Name = "selColorLabel";
            this.selColorLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.selColorLabel.Size = new System.Drawing.Size(96, 23);
            this.selColorLabel.TabIndex = 169;
            this.selColorLabel.Text = "Selected color:";
            this.selColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // blueLabel
            // 
            this.blueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.blueLabel.BackColor = System.Drawing.Color.Transparent;
            this.blueLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.blueLabel.ForeColor = System.Drawing.Color.Black;
            this.blueLabel.Location = new System.Drawing.Point(322, 283);
            this.blueLabel.Name = "blueLabel";
            this.blueLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.blueLabel.Size = new System.Drawing.Size(54, 16);
            this.blueLabel.TabIndex = 168;
            this.blueLabel.Text = "Blue:";
            this.blueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // blueEdit
            // 
            this.blueEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.blueEdit.EndColor = System.Drawing.Color.White;
            this.blueEdit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.blueEdit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.blueEdit.Location = new System.Drawing.Point(376, 280);
            this.blueEdit.Name = "blueEdit";
            this.blueEdit.OnlyDigits = true;
            this.blueEdit.Size = new System.Drawing.Size(45, 24);
            this.blueEdit.StartColor = System.Drawing.Color.Empty;
            this.blueEdit.TabIndex = 8;
            this.blueEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.blueEdit.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
            this.blueEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hueEdit_KeyUp);
            this.blueEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
            this.blueEdit.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
            // 
            // greenLabel
            // 
            this.greenLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.greenLabel.BackColor = System.Drawing.Color.Transparent;
            this.greenLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.greenLabel.ForeColor = System.Drawing.Color.Black;
            this.greenLabel.Location = new System.Drawing.Point(322, 251);
            this.greenLabel.Name = "greenLabel";
            this.greenLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.greenLabel.Size = new System.Drawing.Size(54, 16);
            this.greenLabel.TabIndex = 166;
            this.greenLabel.Text = "Green:";
            this.greenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // greenEdit
            // 
            this.greenEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.greenEdit.EndColor = System.Drawing.Color.White;
            this.greenEdit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.greenEdit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.greenEdit.Location = new System.Drawing.Point(376, 248);
            this.greenEdit.Name = "greenEdit";
            this.greenEdit.OnlyDigits = true;
            this.greenEdit.Size = new System.Drawing.Size(45, 24);
            this.greenEdit.StartColor = System.Drawing.Color.Empty;
            this.greenEdit.TabIndex = 7;
            this.greenEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.greenEdit.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
            this.greenEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hueEdit_KeyUp);
            this.greenEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
            this.greenEdit.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
            // 
            // redLabel
            // 
            this.redLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.redLabel.BackColor = System.Drawing.Color.Transparent;
            this.redLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.redLabel.ForeColor = System.Drawing.Color.Black;
            this.redLabel.Location = new System.Drawing.Point(322, 219);
            this.redLabel.Name = "redLabel";
            this.redLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.redLabel.Size = new System.Drawing.Size(54, 16);
            this.redLabel.TabIndex = 164;
            this.redLabel.Text = "Red:";
            this.redLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // redEdit
            // 
            this.redEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.redEdit.EndColor = System.Drawing.Color.White;
            this.redEdit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.redEdit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.redEdit.Location = new System.Drawing.Point(376, 216);
            this.redEdit.Name = "redEdit";
            this.redEdit.OnlyDigits = true;
            this.redEdit.Size = new System.Drawing.Size(45, 24);
            this.redEdit.StartColor = System.Drawing.Color.Empty;
            this.redEdit.TabIndex = 6;
            this.redEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.redEdit.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
            this.redEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hueEdit_KeyUp);
            this.redEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
            this.redEdit.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
            // 
            // lumLabel
            // 
            this.lumLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lumLabel.BackColor = System.Drawing.Color.Transparent;
            this.lumLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lumLabel.ForeColor = System.Drawing.Color.Black;
            this.lumLabel.Location = new System.Drawing.Point(211, 280);
            this.lumLabel.Name = "lumLabel";
            this.lumLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lumLabel.Size = new System.Drawing.Size(60, 23);
            this.lumLabel.TabIndex = 162;
            this.lumLabel.Text = "Lum.:";
            this.lumLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lumEdit
            // 
            this.lumEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lumEdit.EndColor = System.Drawing.Color.White;
            this.lumEdit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lumEdit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.lumEdit.Location = new System.Drawing.Point(272, 280);
            this.lumEdit.Name = "lumEdit";
            this.lumEdit.OnlyDigits = true;
            this.lumEdit.Size = new System.Drawing.Size(45, 24);
            this.lumEdit.StartColor = System.Drawing.Color.Empty;
            this.lumEdit.TabIndex = 5;
            this.lumEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lumEdit.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
            this.lumEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hueEdit_KeyUp);
            this.lumEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
            this.lumEdit.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
            // 
            // satLabel
            // 
            this.satLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.satLabel.BackColor = System.Drawing.Color.Transparent;
            this.satLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.satLabel.ForeColor = System.Drawing.Color.Black;
            this.satLabel.Location = new System.Drawing.Point(211, 248);
            this.satLabel.Name = "satLabel";
            this.satLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.satLabel.Size = new System.Drawing.Size(60, 23);
            this.satLabel.TabIndex = 160;
            this.satLabel.Text = "Satur.:";
            this.satLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // satEdit
            // 
            this.satEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.satEdit.EndColor = System.Drawing.Color.White;
            this.satEdit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.satEdit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.satEdit.Location = new System.Drawing.Point(272, 248);
            this.satEdit.Name = "satEdit";
            this.satEdit.OnlyDigits = true;
            this.satEdit.Size = new System.Drawing.Size(45, 24);
            this.satEdit.StartColor = System.Drawing.Color.Empty;
            this.satEdit.TabIndex = 4;
            this.satEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.satEdit.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
            this.satEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hueEdit_KeyUp);
            this.satEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
            this.satEdit.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
            // 
            // hueLabel
            // 
            this.hueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.hueLabel.BackColor = System.Drawing.Color.Transparent;
            this.hueLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hueLabel.ForeColor = System.Drawing.Color.Black;
            this.hueLabel.Location = new System.Drawing.Point(211, 216);
            this.hueLabel.Name = "hueLabel";
            this.hueLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.hueLabel.Size = new System.Drawing.Size(60, 23);
            this.hueLabel.TabIndex = 158;
            this.hueLabel.Text = "Hue:";
            this.hueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // hueEdit
            // 
            this.hueEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.hueEdit.EndColor = System.Drawing.Color.White;
            this.hueEdit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hueEdit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.hueEdit.Location = new System.Drawing.Point(272, 216);
            this.hueEdit.Name = "hueEdit";
            this.hueEdit.OnlyDigits = true;
            this.hueEdit.Size = new System.Drawing.Size(45, 24);
            this.hueEdit.StartColor = System.Drawing.Color.Empty;
            this.hueEdit.TabIndex = 3;
            this.hueEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.hueEdit.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
            this.hueEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hueEdit_KeyUp);
            this.hueEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
            this.hueEdit.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
            // 
            // colorsPanel
            // 
            this.colorsPanel.BackColor = System.Drawing.Color.Transparent;
            this.colorsPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(75)))), ((int)(((byte)(81)))));
            this.colorsPanel.Controls.Add(this.col48);
            this.colorsPanel.Controls.Add(this.col47);
            this.colorsPanel.Controls.Add(this.col46);
            this.colorsPanel.Controls.Add(this.col45);
            this.colorsPanel.Controls.Add(this.col44);
            this.colorsPanel.Controls.Add(this.col43);
            this.colorsPanel.Controls.Add(this.col42);
            this.colorsPanel.Controls.Add(this.col41);
            this.colorsPanel.Controls.Add(this.col40);
            this.colorsPanel.Controls.Add(this.col39);
            this.colorsPanel.Controls.Add(this.col38);
            this.colorsPanel.Controls.Add(this.col37);
            this.colorsPanel.Controls.Add(this.col36);
            this.colorsPanel.Controls.Add(this.col35);
            this.colorsPanel.Controls.Add(this.col34);
            this.colorsPanel.Controls.Add(this.col33);
            this.colorsPanel.Controls.Add(this.col32);
            this.colorsPanel.Controls.Add(this.col31);
            this.colorsPanel.Controls.Add(this.col30);
            this.colorsPanel.Controls.Add(this.col29);
            this.colorsPanel.Controls.Add(this.col28);
            this.colorsPanel.Controls.Add(this.col27);
            this.colorsPanel.Controls.Add(this.col26);
            this.colorsPanel.Controls.Add(this.col25);
            this.colorsPanel.Controls.Add(this.col24);
            this.colorsPanel.Controls.Add(this.col23);
            this.colorsPanel.Controls.Add(this.col22);
            this.colorsPanel.Controls.Add(this.col21);
            this.colorsPanel.Controls.Add(this.col20);
            this.colorsPanel.Controls.Add(this.col19);
            this.colorsPanel.Controls.Add(this.col18);
            this.colorsPanel.Controls.Add(this.col17);
            this.colorsPanel.Controls.Add(this.col16);
            this.colorsPanel.Controls.Add(this.col15);
            this.colorsPanel.Controls.Add(this.col14);
            this.colorsPanel.Controls.Add(this.col13);
            this.colorsPanel.Controls.Add(this.col12);
            this.colorsPanel.Controls.Add(this.col11);
            this.colorsPanel.Controls.Add(this.col10);
            this.colorsPanel.Controls.Add(this.col9);
            this.colorsPanel.Controls.Add(this.col8);
            this.colorsPanel.Controls.Add(this.col7);
            this.colorsPanel.Controls.Add(this.col6);
            this.colorsPanel.Controls.Add(this.col5);
            this.colorsPanel.Controls.Add(this.col4);
            this.colorsPanel.Controls.Add(this.col3);
            this.colorsPanel.Controls.Add(this.col2);
            this.colorsPanel.Controls.Add(this.col1);
            this.colorsPanel.Location = new System.Drawing.Point(8, 32);
            this.colorsPanel.Name = "colorsPanel";
            this.colorsPanel.Size = new System.Drawing.Size(192, 160);
            this.colorsPanel.TabIndex = 155;
            // 
            // col48
            // 
            this.col48.BackColor = System.Drawing.Color.White;
            this.col48.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col48.Location = new System.Drawing.Point(172, 132);
            this.col48.Name = "col48";
            this.col48.Size = new System.Drawing.Size(16, 16);
            this.col48.TabIndex = 178;
            this.col48.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col47
            // 
            this.col47.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.col47.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col47.Location = new System.Drawing.Point(148, 132);
            this.col47.Name = "col47";
            this.col47.Size = new System.Drawing.Size(16, 16);
            this.col47.TabIndex = 177;
            this.col47.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col46
            // 
            this.col46.BackColor = System.Drawing.Color.Silver;
            this.col46.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col46.Location = new System.Drawing.Point(124, 132);
            this.col46.Name = "col46";
            this.col46.Size = new System.Drawing.Size(16, 16);
            this.col46.TabIndex = 176;
            this.col46.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col45
            // 
            this.col45.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.col45.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col45.Location = new System.Drawing.Point(100, 132);
            this.col45.Name = "col45";
            this.col45.Size = new System.Drawing.Size(16, 16);
            this.col45.TabIndex = 175;
            this.col45.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col44
            // 
            this.col44.BackColor = System.Drawing.Color.Gray;
            this.col44.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col44.Location = new System.Drawing.Point(76, 132);
            this.col44.Name = "col44";
            this.col44.Size = new System.Drawing.Size(16, 16);
            this.col44.TabIndex = 174;
            this.col44.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col43
            // 
            this.col43.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(64)))));
            this.col43.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col43.Location = new System.Drawing.Point(52, 132);
            this.col43.Name = "col43";
            this.col43.Size = new System.Drawing.Size(16, 16);
            this.col43.TabIndex = 173;
            this.col43.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col42
            // 
            this.col42.BackColor = System.Drawing.Color.Olive;
            this.col42.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col42.Location = new System.Drawing.Point(28, 132);
            this.col42.Name = "col42";
            this.col42.Size = new System.Drawing.Size(16, 16);
            this.col42.TabIndex = 172;
            this.col42.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col41
            // 
            this.col41.BackColor = System.Drawing.Color.Black;
            this.col41.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col41.Location = new System.Drawing.Point(4, 132);
            this.col41.Name = "col41";
            this.col41.Size = new System.Drawing.Size(16, 16);
            this.col41.TabIndex = 171;
            this.col41.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col40
            // 
            this.col40.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(128)))));
            this.col40.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col40.Location = new System.Drawing.Point(172, 108);
            this.col40.Name = "col40";
            this.col40.Size = new System.Drawing.Size(16, 16);
            this.col40.TabIndex = 170;
            this.col40.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col39
            // 
            this.col39.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.col39.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col39.Location = new System.Drawing.Point(148, 108);
            this.col39.Name = "col39";
            this.col39.Size = new System.Drawing.Size(16, 16);
            this.col39.TabIndex = 169;
            this.col39.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col38
            // 
            this.col38.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.col38.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col38.Location = new System.Drawing.Point(124, 108);
            this.col38.Name = "col38";
            this.col38.Size = new System.Drawing.Size(16, 16);
            this.col38.TabIndex = 168;
            this.col38.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col37
            // 
            this.col37.BackColor = System.Drawing.Color.Navy;
            this.col37.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col37.Location = new System.Drawing.Point(100, 108);
            this.col37.Name = "col37";
            this.col37.Size = new System.Drawing.Size(16, 16);
            this.col37.TabIndex = 167;
            this.col37.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col36
            // 
            this.col36.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.col36.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col36.Location = new System.Drawing.Point(76, 108);
            this.col36.Name = "col36";
            this.col36.Size = new System.Drawing.Size(16, 16);
            this.col36.TabIndex = 166;
            this.col36.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col35
            // 
            this.col35.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.col35.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col35.Location = new System.Drawing.Point(52, 108);
            this.col35.Name = "col35";
            this.col35.Size = new System.Drawing.Size(16, 16);
            this.col35.TabIndex = 165;
            this.col35.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col34
            // 
            this.col34.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.col34.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col34.Location = new System.Drawing.Point(28, 108);
            this.col34.Name = "col34";
            this.col34.Size = new System.Drawing.Size(16, 16);
            this.col34.TabIndex = 164;
            this.col34.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col33
            // 
            this.col33.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.col33.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col33.Location = new System.Drawing.Point(4, 108);
            this.col33.Name = "col33";
            this.col33.Size = new System.Drawing.Size(16, 16);
            this.col33.TabIndex = 163;
            this.col33.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col32
            // 
            this.col32.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.col32.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col32.Location = new System.Drawing.Point(172, 84);
            this.col32.Name = "col32";
            this.col32.Size = new System.Drawing.Size(16, 16);
            this.col32.TabIndex = 162;
            this.col32.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col31
            // 
            this.col31.BackColor = System.Drawing.Color.Purple;
            this.col31.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col31.Location = new System.Drawing.Point(148, 84);
            this.col31.Name = "col31";
            this.col31.Size = new System.Drawing.Size(16, 16);
            this.col31.TabIndex = 161;
            this.col31.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col30
            // 
            this.col30.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(160)))));
            this.col30.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col30.Location = new System.Drawing.Point(124, 84);
            this.col30.Name = "col30";
            this.col30.Size = new System.Drawing.Size(16, 16);
            this.col30.TabIndex = 160;
            this.col30.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col29
            // 
            this.col29.BackColor = System.Drawing.Color.Blue;
            this.col29.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col29.Location = new System.Drawing.Point(100, 84);
            this.col29.Name = "col29";
            this.col29.Size = new System.Drawing.Size(16, 16);
            this.col29.TabIndex = 159;
            this.col29.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col28
            // 
            this.col28.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(64)))));
            this.col28.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col28.Location = new System.Drawing.Point(76, 84);
            this.col28.Name = "col28";
            this.col28.Size = new System.Drawing.Size(16, 16);
            this.col28.TabIndex = 158;
            this.col28.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col27
            // 
            this.col27.BackColor = System.Drawing.Color.Green;
            this.col27.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col27.Location = new System.Drawing.Point(52, 84);
            this.col27.Name = "col27";
            this.col27.Size = new System.Drawing.Size(16, 16);
            this.col27.TabIndex = 157;
            this.col27.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col26
            // 
            this.col26.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.col26.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col26.Location = new System.Drawing.Point(28, 84);
            this.col26.Name = "col26";
            this.col26.Size = new System.Drawing.Size(16, 16);
            this.col26.TabIndex = 156;
            this.col26.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col25
            // 
            this.col25.BackColor = System.Drawing.Color.Maroon;
            this.col25.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col25.Location = new System.Drawing.Point(4, 84);
            this.col25.Name = "col25";
            this.col25.Size = new System.Drawing.Size(16, 16);
            this.col25.TabIndex = 155;
            this.col25.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col24
            // 
            this.col24.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(128)))));
            this.col24.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col24.Location = new System.Drawing.Point(172, 60);
            this.col24.Name = "col24";
            this.col24.Size = new System.Drawing.Size(16, 16);
            this.col24.TabIndex = 154;
            this.col24.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col23
            // 
            this.col23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.col23.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col23.Location = new System.Drawing.Point(148, 60);
            this.col23.Name = "col23";
            this.col23.Size = new System.Drawing.Size(16, 16);
            this.col23.TabIndex = 153;
            this.col23.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col22
            // 
            this.col22.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.col22.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col22.Location = new System.Drawing.Point(124, 60);
            this.col22.Name = "col22";
            this.col22.Size = new System.Drawing.Size(16, 16);
            this.col22.TabIndex = 152;
            this.col22.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col21
            // 
            this.col21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(128)))));
            this.col21.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col21.Location = new System.Drawing.Point(100, 60);
            this.col21.Name = "col21";
            this.col21.Size = new System.Drawing.Size(16, 16);
            this.col21.TabIndex = 151;
            this.col21.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col20
            // 
            this.col20.BackColor = System.Drawing.Color.Teal;
            this.col20.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col20.Location = new System.Drawing.Point(76, 60);
            this.col20.Name = "col20";
            this.col20.Size = new System.Drawing.Size(16, 16);
            this.col20.TabIndex = 150;
            this.col20.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col19
            // 
            this.col19.BackColor = System.Drawing.Color.Lime;
            this.col19.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col19.Location = new System.Drawing.Point(52, 60);
            this.col19.Name = "col19";
            this.col19.Size = new System.Drawing.Size(16, 16);
            this.col19.TabIndex = 149;
            this.col19.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col18
            // 
            this.col18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(64)))));
            this.col18.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col18.Location = new System.Drawing.Point(28, 60);
            this.col18.Name = "col18";
            this.col18.Size = new System.Drawing.Size(16, 16);
            this.col18.TabIndex = 148;
            this.col18.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col17
            // 
            this.col17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.col17.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col17.Location = new System.Drawing.Point(4, 60);
            this.col17.Name = "col17";
            this.col17.Size = new System.Drawing.Size(16, 16);
            this.col17.TabIndex = 147;
            this.col17.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col16
            // 
            this.col16.BackColor = System.Drawing.Color.Fuchsia;
            this.col16.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col16.Location = new System.Drawing.Point(172, 36);
            this.col16.Name = "col16";
            this.col16.Size = new System.Drawing.Size(16, 16);
            this.col16.TabIndex = 146;
            this.col16.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col15
            // 
            this.col15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(192)))));
            this.col15.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col15.Location = new System.Drawing.Point(148, 36);
            this.col15.Name = "col15";
            this.col15.Size = new System.Drawing.Size(16, 16);
            this.col15.TabIndex = 145;
            this.col15.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col14
            // 
            this.col14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(192)))));
            this.col14.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col14.Location = new System.Drawing.Point(124, 36);
            this.col14.Name = "col14";
            this.col14.Size = new System.Drawing.Size(16, 16);
            this.col14.TabIndex = 144;
            this.col14.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col13
            // 
            this.col13.BackColor = System.Drawing.Color.Cyan;
            this.col13.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col13.Location = new System.Drawing.Point(100, 36);
            this.col13.Name = "col13";
            this.col13.Size = new System.Drawing.Size(16, 16);
            this.col13.TabIndex = 143;
            this.col13.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col12
            // 
            this.col12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(64)))));
            this.col12.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col12.Location = new System.Drawing.Point(76, 36);
            this.col12.Name = "col12";
            this.col12.Size = new System.Drawing.Size(16, 16);
            this.col12.TabIndex = 142;
            this.col12.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col11
            // 
            this.col11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.col11.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col11.Location = new System.Drawing.Point(52, 36);
            this.col11.Name = "col11";
            this.col11.Size = new System.Drawing.Size(16, 16);
            this.col11.TabIndex = 141;
            this.col11.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col10
            // 
            this.col10.BackColor = System.Drawing.Color.Yellow;
            this.col10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col10.Location = new System.Drawing.Point(28, 36);
            this.col10.Name = "col10";
            this.col10.Size = new System.Drawing.Size(16, 16);
            this.col10.TabIndex = 140;
            this.col10.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col9
            // 
            this.col9.BackColor = System.Drawing.Color.Red;
            this.col9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col9.Location = new System.Drawing.Point(4, 36);
            this.col9.Name = "col9";
            this.col9.Size = new System.Drawing.Size(16, 16);
            this.col9.TabIndex = 139;
            this.col9.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col8
            // 
            this.col8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.col8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col8.Location = new System.Drawing.Point(172, 12);
            this.col8.Name = "col8";
            this.col8.Size = new System.Drawing.Size(16, 16);
            this.col8.TabIndex = 138;
            this.col8.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col7
            // 
            this.col7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(192)))));
            this.col7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col7.Location = new System.Drawing.Point(148, 12);
            this.col7.Name = "col7";
            this.col7.Size = new System.Drawing.Size(16, 16);
            this.col7.TabIndex = 137;
            this.col7.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col6
            // 
            this.col6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.col6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col6.Location = new System.Drawing.Point(124, 12);
            this.col6.Name = "col6";
            this.col6.Size = new System.Drawing.Size(16, 16);
            this.col6.TabIndex = 136;
            this.col6.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col5
            // 
            this.col5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.col5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col5.Location = new System.Drawing.Point(100, 12);
            this.col5.Name = "col5";
            this.col5.Size = new System.Drawing.Size(16, 16);
            this.col5.TabIndex = 135;
            this.col5.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col4
            // 
            this.col4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.col4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col4.Location = new System.Drawing.Point(76, 12);
            this.col4.Name = "col4";
            this.col4.Size = new System.Drawing.Size(16, 16);
            this.col4.TabIndex = 134;
            this.col4.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col3
            // 
            this.col3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.col3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col3.Location = new System.Drawing.Point(52, 12);
            this.col3.Name = "col3";
            this.col3.Size = new System.Drawing.Size(16, 16);
            this.col3.TabIndex = 133;
            this.col3.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col2
            // 
            this.col2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.col2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col2.Location = new System.Drawing.Point(28, 12);
            this.col2.Name = "col2";
            this.col2.Size = new System.Drawing.Size(16, 16);
            this.col2.TabIndex = 132;
            this.col2.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // col1
            // 
            this.col1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.col1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.col1.Location = new System.Drawing.Point(4, 12);
            this.col1.Name = "col1";
            this.col1.Size = new System.Drawing.Size(16, 16);
            this.col1.TabIndex = 131;
            this.col1.Click += new System.EventHandler(this.colorSwatch_Click);
            // 
            // addCustomBtn
            // 
            this.addCustomBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.addCustomBtn.BackColor = System.Drawing.Color.Transparent;
            this.addCustomBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.addCustomBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.addCustomBtn.ForeColor = System.Drawing.Color.White;
            this.addCustomBtn.Location = new System.Drawing.Point(224, 318);
            this.addCustomBtn.LockResize = false;
            this.addCustomBtn.Name = "addCustomBtn";
            this.addCustomBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("addCustomBtn.NormalSkin")));
            this.addCustomBtn.Size = new System.Drawing.Size(192, 28);
            this.addCustomBtn.TabIndex = 9;
            this.addCustomBtn.Text = "Add to custom colors";
            this.addCustomBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.addCustomBtn.UseVisualStyleBackColor = false;
            this.addCustomBtn.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
            this.addCustomBtn.Click += new System.EventHandler(this.addCustomBtn_Click);
            this.addCustomBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
            this.addCustomBtn.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
            // 
            // lumPanel
            // 
            this.lumPanel.BackColor = System.Drawing.Color.Transparent;
            this.lumPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(75)))), ((int)(((byte)(81)))));
            this.lumPanel.Controls.Add(this.lumSelector);
            this.lumPanel.Location = new System.Drawing.Point(392, 32);
            this.lumPanel.Name = "lumPanel";
            this.lumPanel.Size = new System.Drawing.Size(32, 176);
            this.lumPanel.TabIndex = 153;
            // 
            // lumSelector
            // 
            this.lumSelector.BackColor = System.Drawing.Color.Transparent;
            this.lumSelector.Dock = System.Windows.Forms.DockStyle.Left;
            this.lumSelector.Location = new System.Drawing.Point(0, 0);
            this.lumSelector.Lum = 0;
            this.lumSelector.Name = "lumSelector";
            this.lumSelector.SelectedColor = System.Drawing.Color.Red;
            this.lumSelector.Size = new System.Drawing.Size(30, 176);
            this.lumSelector.TabIndex = 0;
            this.lumSelector.LumChanged += new System.EventHandler(this.lumSelector_LumChanged);
            this.lumSelector.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lumSelector_MouseUp);
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeBtn.BackColor = System.Drawing.Color.Transparent;
            this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.closeBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.closeBtn.Location = new System.Drawing.Point(401, 6);
            this.closeBtn.LockResize = false;
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
            this.closeBtn.Size = new System.Drawing.Size(24, 24);
            this.closeBtn.TabIndex = 151;
            this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            this.closeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
            this.closeBtn.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
            this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cancelBtn.ForeColor = System.Drawing.Color.White;
            this.cancelBtn.Location = new System.Drawing.Point(112, 318);
            this.cancelBtn.LockResize = false;
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("cancelBtn.NormalSkin")));
            this.cancelBtn.Size = new System.Drawing.Size(88, 28);
            this.cancelBtn.TabIndex = 10;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
            this.cancelBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
            this.cancelBtn.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.okBtn.BackColor = System.Drawing.Color.Transparent;
            this.okBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.okBtn.ForeColor = System.Drawing.Color.White;
            this.okBtn.Location = new System.Drawing.Point(8, 318);
            this.okBtn.LockResize = false;
            this.okBtn.Name = "okBtn";
            this.okBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("okBtn.NormalSkin")));
            this.okBtn.Size = new System.Drawing.Size(88, 28);
            this.okBtn.TabIndex = 1;
            this.okBtn.Text = "OK";
            this.okBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.okBtn.UseVisualStyleBackColor = false;
            this.okBtn.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
            this.okBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
            this.okBtn.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
            // 
            // customColLabel
            // 
            this.customColLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.customColLabel.BackColor = System.Drawing.Color.Transparent;
            this.customColLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.customColLabel.ForeColor = System.Drawing.Color.Black;
            this.customColLabel.Location = new System.Drawing.Point(8, 239);
            this.customColLabel.Name = "customColLabel";
            this.customColLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.customColLabel.Size = new System.Drawing.Size(184, 23);
            this.customColLabel.TabIndex = 148;
            this.customColLabel.Text = "Custom colors:";
            this.customColLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // basicColorLabel
            // 
            this.basicColorLabel.BackColor = System.Drawing.Color.Transparent;
            this.basicColorLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.basicColorLabel.ForeColor = System.Drawing.Color.White;
            this.basicColorLabel.Location = new System.Drawing.Point(8, 5);
            this.basicColorLabel.Name = "basicColorLabel";
            this.basicColorLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.basicColorLabel.Size = new System.Drawing.Size(192, 23);
            this.basicColorLabel.TabIndex = 131;
            this.basicColorLabel.Text = "Basic colors:";
            this.basicColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.basicColorLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mat_MouseMove);
            this.basicColorLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mat_MouseDown);
            this.basicColorLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mat_MouseUp);
            // 
            // ColorPickerDlg
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(432, 352);
            this.ControlBox = false;
            this.Controls.Add(this.mat);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ColorPickerDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ColorPickerDlg";
            this.Load += new System.EventHandler(this.ColorPickerDlg_Load);
            this.SizeChanged += new System.EventHandler(this.ColorPickerDlg_SizeChanged);
            this.Activated += new System.EventHandler(this.ColorPickerDlg_Activated);
            this.VisibleChanged += new System.EventHandler(this.ColorPickerDlg_VisibleChanged);
            this.mat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hueSatPanel)).EndInit();
            this.hueSatPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.customPanel)).EndInit();
            this.customPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.colorPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selColorLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.blueLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.greenLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.redLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lumLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.satLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hueLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorsPanel)).EndInit();
            this.colorsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.addCustomBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lumPanel)).EndInit();
            this.lumPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customColLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.basicColorLabel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private GradientPanel mat;
        private SkinButton okBtn;
        private SkinLabel basicColorLabel;
        private SkinButton cancelBtn;
        private SkinButton closeBtn;
        private SkinGroupBox lumPanel;
        private SkinButton addCustomBtn;
        private SkinGroupBox colorsPanel;
        private System.Windows.Forms.Panel col48;
        private System.Windows.Forms.Panel col47;
        private System.Windows.Forms.Panel col46;
        private System.Windows.Forms.Panel col45;
        private System.Windows.Forms.Panel col44;
        private System.Windows.Forms.Panel col43;
        private System.Windows.Forms.Panel col42;
        private System.Windows.Forms.Panel col41;
        private System.Windows.Forms.Panel col40;
        private System.Windows.Forms.Panel col39;
        private System.Windows.Forms.Panel col38;
        private System.Windows.Forms.Panel col37;
        private System.Windows.Forms.Panel col36;
        private System.Windows.Forms.Panel col35;
        private System.Windows.Forms.Panel col34;
        private System.Windows.Forms.Panel col33;
        private System.Windows.Forms.Panel col32;
        private System.Windows.Forms.Panel col31;
        private System.Windows.Forms.Panel col30;
        private System.Windows.Forms.Panel col29;
        private System.Windows.Forms.Panel col28;
        private System.Windows.Forms.Panel col27;
        private System.Windows.Forms.Panel col26;
        private System.Windows.Forms.Panel col25;
        private System.Windows.Forms.Panel col24;
        private System.Windows.Forms.Panel col23;
        private System.Windows.Forms.Panel col22;
        private System.Windows.Forms.Panel col21;
        private System.Windows.Forms.Panel col20;
        private System.Windows.Forms.Panel col19;
        private System.Windows.Forms.Panel col18;
        private System.Windows.Forms.Panel col17;
        private System.Windows.Forms.Panel col16;
        private System.Windows.Forms.Panel col15;
        private System.Windows.Forms.Panel col14;
        private System.Windows.Forms.Panel col13;
        private System.Windows.Forms.Panel col12;
        private System.Windows.Forms.Panel col11;
        private System.Windows.Forms.Panel col10;
        private System.Windows.Forms.Panel col9;
        private System.Windows.Forms.Panel col8;
        private System.Windows.Forms.Panel col7;
        private System.Windows.Forms.Panel col6;
        private System.Windows.Forms.Panel col5;
        private System.Windows.Forms.Panel col4;
        private System.Windows.Forms.Panel col3;
        private System.Windows.Forms.Panel col2;
        private System.Windows.Forms.Panel col1;
        private SkinLabel customColLabel;
        private SkinGroupBox hueSatPanel;
        private HueSatSelector hueSatSelector;
        private SkinEdit hueEdit;
        private SkinEdit blueEdit;
        private SkinEdit greenEdit;
        private SkinEdit redEdit;
        private SkinEdit lumEdit;
        private SkinEdit satEdit;
        private SkinLabel selColorLabel;
        private SkinGroupBox colorPanel;
        private LumSelector lumSelector;
        private System.Windows.Forms.ToolTip toolTip;
        private SkinLabel blueLabel;
        private SkinLabel greenLabel;
        private SkinLabel redLabel;
        private SkinLabel lumLabel;
        private SkinLabel satLabel;
        private SkinLabel hueLabel;
        private SkinGroupBox customPanel;
        private System.Windows.Forms.Panel cust1;
        private System.Windows.Forms.Panel cust2;
        private System.Windows.Forms.Panel cust3;
        private System.Windows.Forms.Panel cust4;
        private System.Windows.Forms.Panel cust5;
        private System.Windows.Forms.Panel cust6;
        private System.Windows.Forms.Panel cust7;
        private System.Windows.Forms.Panel cust8;
        private System.Windows.Forms.Panel cust9;
        private System.Windows.Forms.Panel cust10;
        private System.Windows.Forms.Panel cust11;
        private System.Windows.Forms.Panel cust12;
        private System.Windows.Forms.Panel cust13;
        private System.Windows.Forms.Panel cust14;
        private System.Windows.Forms.Panel cust15;
        private System.Windows.Forms.Panel cust16;
    }
}
