/*
 * Lets the user settle a color type in one of three ways: pick the hair, skin, eye, lip and
 * sunburn values in the combos of the base class's container, pick a named color type directly, or
 * skip the step. OnLoad fills the color-type list and builds a color swatch for each combo item.
 * The radio buttons and combos all route into colorTypeSelection_Changed, which enables the
 * matching controls and updates the static ColorTypeDefiner, the face panel's color type name and
 * the Color_type entry of the WorkArea user profile. Project events reset the combos and restore
 * the saved choice from the profile.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using System.Data.OleDb;
using System.Collections;
using System.Drawing;
using Bradanor.PrivaVio.Tools;
using System.Drawing.Drawing2D;
using System.Data;

namespace Bradanor.PrivaVio.Panels
{
    public partial class UPColorType : UPParamSelector, ILocalizable, IWizardPage
    {
        /// <summary>
        /// Reference to the instance
        /// </summary>
        static UPColorType instance;

        /// <summary>
        /// The static instance field always points at the most recently constructed panel, and
        /// Instance returns it to other classes.
        /// </summary>
        public UPColorType()
        {
            instance = this;
            InitializeComponent();
            // Double buffering with user paint draws the skinned controls off screen first, so
            // repainting does not flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
            UpdateStyles();
            // The project handlers are attached only if a WorkArea already exists at construction
            // time; a WorkArea created later never reaches this panel.
            if (WorkArea.Instance != null)
            {
                WorkArea.Instance.ProjectLoaded += new EventHandler(workArea_ProjectLoaded);
                WorkArea.Instance.NewProjectCreated += new EventHandler(workArea_NewProjectCreated);
            }

        }

        /// <summary>
        /// Localizes visual components
        /// </summary>
        /// <param name="localizer">Localizer's instance</param>
        public void Localize(Localizer localizer)
        {
            this.Cursor = HMCursors.DefaultCursor;

            // The header takes its font and color from the default textbox style, while the three
            // radio buttons share the default radio style and differ only in their text.
            headerLabel.Text = localizer.GetString(XmlNodes.ColorType_header);
            headerLabel.Font = localizer.GetFont(XmlNodes.Default_textbox);
            headerLabel.ForeColor = localizer.GetTextColor(XmlNodes.Default_textbox);

            selection1Btn.Text = localizer.GetString(XmlNodes.ColorType_option1);
            selection1Btn.Font = localizer.GetFont(XmlNodes.Default_radio);
            selection1Btn.ForeColor = localizer.GetColor(XmlNodes.Default_radio, 
                XmlAttributes.TextColor);

            selection2Btn.Text = localizer.GetString(XmlNodes.ColorType_option2);
            selection2Btn.Font = localizer.GetFont(XmlNodes.Default_radio);
            selection2Btn.ForeColor = localizer.GetColor(XmlNodes.Default_radio,
                XmlAttributes.TextColor);


            selection3Btn.Text = localizer.GetString(XmlNodes.ColorType_option3);
            selection3Btn.Font = localizer.GetFont(XmlNodes.Default_radio);
            selection3Btn.ForeColor = localizer.GetColor(XmlNodes.Default_radio,
                XmlAttributes.TextColor);

        }

        #region IWizardPage members

        public int OnWizardNext(IWizardSheet wizSheet)
        {
            return 0;
        }
        /// <summary>
        /// If this page's index is registered as an entry point, going back jumps to the page
        /// stored for it, and the entry is removed so the jump happens only once. For example, if
        /// the page sits at index 3 and EntryPoints maps 3 to 1, NextActivePage becomes 1 and key 3
        /// is dropped. The method always returns 0.
        /// </summary>
        public int OnWizardBack(IWizardSheet wizSheet)
        {
            int selfIndex = wizSheet.Pages.IndexOf(this);
            if (selfIndex != -1 && wizSheet.EntryPoints.Contains((Bradanor.PrivaVio.Core.Panels)selfIndex))
            {
                wizSheet.NextActivePage = Convert.ToInt32(wizSheet.EntryPoints[(Bradanor.PrivaVio.Core.Panels)selfIndex]);
                wizSheet.EntryPoints.Remove((Bradanor.PrivaVio.Core.Panels)selfIndex);
            }
            return 0; }
        /// <summary>
        /// The hosting form is asked to switch views only if it implements IActionNotify. The
        /// combos are refreshed before SetEnables, so the enabled state is applied to the current
        /// items.
        /// </summary>
        public void OnPageSetActive(IWizardSheet wizSheet)
        {
            Form form = FindForm();
            if (form is IActionNotify)
            {
                ((IActionNotify)form).SwitchView(1);
            }

            // Refresh combo boxes' values
            SetComboValues();
            SetEnables();
            UPFaceDlg.Instance.TryShow();
        }
        public int OnWizardFinish(IWizardSheet wizSheet) { return 0; }
        #endregion

        #region Combos

        /// <summary>
        /// Rows are filtered by the parameter id and sorted by user_parameter_value_id. Item j
        /// therefore matches row j of the same filter, which is the order
        /// combo_SelectedIndexChanged and FixColorType rely on when they turn a SelectedIndex back
        /// into a row.
        /// </summary>
        private void FillCombo(UserParameter UP_id, SkinCombo combo, DataTable dt)
        {
            combo.DataSource = dt;
            combo.Items.Clear();
            DataRow[] rows = dt.Select("user_parameter_id = " +
                Convert.ToInt32(UP_id).ToString(),
                "user_parameter_value_id ASC");
            for (int j = 0; j < rows.Length; j++)
            {
                combo.Items.Add(rows[j]["value_name"]);
            }
        }
        /// <summary>
        /// Builds one swatch per row in the same sorted order as the items, so image j and item j
        /// describe the same value. The swatch is a white square with a rounded, black-outlined
        /// fill inset by 4 pixels; at a 40x40 image size, the inner rectangle is (4, 4, 32, 32).
        /// </summary>
        private void FillComboWithColorSquare(UserParameter UP_id, SkinCombo combo, DataTable dt)
        {
            ImageList colorsList = combo.ImageList;

            combo.DataSource = dt;
            colorsList.Images.Clear();
            combo.Items.Clear();
            DataRow[] rows = dt.Select("user_parameter_id = " +
                Convert.ToInt32(UP_id).ToString(),
                "user_parameter_value_id ASC");

            ColorConverter converter = new ColorConverter();
            Rectangle r = new Rectangle(Point.Empty, colorsList.ImageSize);
            Rectangle cr = Rectangle.Inflate(r, -4, -4);

            for (int j = 0; j < rows.Length; j++)
            {
                // The stored value goes through ColorHelper.RegionalColor before ColorConverter
                // parses it. A string the converter cannot read throws here.
                string value = ColorHelper.RegionalColor(rows[j]["value"].ToString());
                Color curColor = (Color)converter.ConvertFromString(value);
                Image img = new Bitmap(colorsList.ImageSize.Width,
                    colorsList.ImageSize.Height,
                    System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(img))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;

                    using (SolidBrush b = new SolidBrush(curColor))
                    {
                        using (GraphicsPath p = DrawHelper.CreateRoundRect(cr, 4))
                        {
                            g.FillRectangle(Brushes.White, r);
                            g.FillPath(b, p);
                            g.DrawPath(Pens.Black, p);
                        }
                    }
                }
                colorsList.Images.Add(img);
                combo.Items.Add(rows[j]["value_name"]);
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Recolors one face part when a parameter combo changes, then recomputes the color type.
        /// The combo's Tag holds the parameter id, and it also selects the face part to fill.
        /// </summary>
        private void combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (WorkArea.Instance == null)
                return;
            SkinCombo combo = sender as SkinCombo;
            DataTable dt = combo.DataSource;

            string path = Preferencer.CurrentDir;
            if (path.EndsWith("\\"))
                path = path.Substring(0, path.Length - 1);


            // A combo without a Tag has no parameter id to filter on, so it is ignored.
            if (combo.Tag == null)
                return;
            try
            {
                // The rows are sorted the same way the items were added, so, for example,
                // SelectedIndex 2 maps to the row with the third-lowest user_parameter_value_id.
                // The bounds check covers SelectedIndex -1 and a combo holding more items than
                // matching rows.
                DataRow[] rows = dt.Select("user_parameter_id = " +
                Convert.ToInt32(combo.Tag).ToString(),
                "user_parameter_value_id ASC");

                if ((combo.SelectedIndex >= 0) &&
                    (combo.SelectedIndex < rows.Length))
                {
                    // Fine selected part and change it's color
                    ColorConverter converter = new ColorConverter();
                    string value = ColorHelper.RegionalColor(rows[combo.SelectedIndex]["value"].ToString());
                    Color curColor = (Color)converter.ConvertFromString(value);
                    UPFacePanel.Instance.FillPart((int)combo.Tag, curColor);
                }
                // Any exception raised here or above, such as an unparseable color or a null
                // DataSource, is caught and dropped, so a bad row only leaves the face unchanged.
                FixColorType(combo.DataSource);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Does nothing when the user chose a color type directly. Otherwise it gathers the
        /// selected user_parameter_value_id of every combo, keyed by the combo's Tag, and lets
        /// ColorTypeDefiner classify them. The given table is used to look up every combo's rows.
        /// It always returns 0.
        /// </summary>
        internal int FixColorType(DataTable dt)
        {
            if (selection2Btn.Checked)
                return 0;
            Hashtable indexProperty = new Hashtable();
            foreach (Control control in container.Controls)
            {
                if (control is SkinCombo)
                {
                    SkinCombo combo = control as SkinCombo;
                    if ((combo.SelectedIndex != -1) && (combo.Tag != null))
                    {
                        DataRow[] rows = dt.Select("user_parameter_id = " +
                            Convert.ToInt32(combo.Tag).ToString(),
                            "user_parameter_value_id ASC");


                        if ((combo.SelectedIndex >= 0) &&
                            (combo.SelectedIndex < rows.Length))
                        {
                            // Hashtable.Add throws on a repeated key, so each combo's Tag must be
                            // unique within the container.
                            indexProperty.Add((int)combo.Tag, rows[combo.SelectedIndex]["user_parameter_value_id"]);
                        }
                    }
                }
            }

            try
            {
                // The definer is not kept; its result is read afterwards through the static
                // ColorTypeName. A missing parameter shows up as a null argument, because the
                // Hashtable indexer returns null for absent keys.
                ColorTypeDefiner definer = new ColorTypeDefiner(indexProperty[UserParameter.Hair_color],
                    indexProperty[UserParameter.Skin_color],
                    indexProperty[UserParameter.Eyes_color],
                    indexProperty[UserParameter.Lips_color],
                    indexProperty[UserParameter.Sunburn_type]);
            }
            catch (ColorTypeException)
            {
                MessageShower.ShowInformOK(Localizer.Instance.GetString(XmlNodes.Wrong_coloring_selection));
            }
            finally
            {
                // Runs whether or not classification failed, so the face panel always shows
                // whatever name ColorTypeDefiner holds after this attempt.
                UPFacePanel.Instance.ColorTypeName = ColorTypeDefiner.ColorTypeName;
            }

            return 0;
        }
        /// <summary>
        /// True only when a ColorTypeDefiner instance exists and its current name is not the empty
        /// string.
        /// </summary>
        public static bool FaceColorTypeChoicesFilled
        {
            get
            {
                if (ColorTypeDefiner.Instance == null)
                    return false;

                return (ColorTypeDefiner.ColorTypeName != string.Empty);
            }
        }

        internal static UPColorType Instance
        {
            get
            {
                return instance;
            }
        }

        private void UpdateUserProfile()
        {
            WorkArea wa = WorkArea.Instance;
            if ((wa == null) || (wa.UserProfile == null))
                return;
        }

        /// <summary>
        /// For a new project, every combo is cleared (check combos by zeroing their bit mask) and
        /// the first option is re-checked. Setting Checked raises colorTypeSelection_Changed only
        /// if the value actually changes.
        /// </summary>
        private void workArea_NewProjectCreated(object sender, EventArgs e)
        {
            foreach (Control control in container.Controls)
            {
                if (control is CheckComboBox)
                {
                    (control as CheckComboBox).BitwiseValue64 = 0;
                }
                else if (control is SkinCombo)
                {
                    (control as SkinCombo).SelectedIndex = -1;
                }
                
            }

            colorTypeCombo.SelectedIndex = -1;

            selection1Btn.Checked = true;
        }

        /// <summary>
        /// Loading a project first clears all combos, then lets SetComboValues restore them from
        /// the project, and then recomputes the color type.
        /// </summary>
        private void workArea_ProjectLoaded(object sender, EventArgs e)
        {
            foreach (Control control in container.Controls)
            {
                if (control is CheckComboBox)
                {
                    (control as CheckComboBox).BitwiseValue64 = 0;
                }
                else if (control is SkinCombo)
                {
                    (control as SkinCombo).SelectedIndex = -1;
                }
            }

            SetComboValues();

            // The break stops at the first combo with a data source, so FixColorType runs once. It
            // still scans every combo, using that one table for the lookups.
            foreach (Control control in container.Controls)
            {
                if (control is SkinCombo && ((SkinCombo)control).DataSource != null)
                {
                    FixColorType(((SkinCombo)control).DataSource);
                    break;
                }
            }

            WorkArea wa = WorkArea.Instance;
            if ((wa == null) || !wa.HasUserProfile)
                return;


            Hashtable UP = wa.UserProfile;
            // A saved Color_type id rebuilds the definer and selects the matching name in
            // colorTypeCombo. Checking the second option then fires colorTypeSelection_Changed,
            // which writes the definer's id back into the profile.
            if (UP.Contains(UserParameter.Color_type))
            {
                new ColorTypeDefiner(
                    Convert.ToInt32(UP[UserParameter.Color_type]));

                colorTypeCombo.SelectedIndex = colorTypeCombo.FindStringExact(
                    ColorTypeDefiner.ColorTypeName);
                selection2Btn.Checked = true;
            }
            else
            {
                selection1Btn.Checked = true;
            }

            UPFaceDlg.Instance.TryShow();
            
        }

        private void frecklesCombo_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// The base class builds the combos and layout first, because the swatch loop below walks
        /// the container's controls.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.LoadCombosAndCreateLayout(2);
            base.OnLoad(e);

            using (OleDbConnection conn = new OleDbConnection(HMHelper.ConnectionString))
            {
                // The color-type names are added in the order the query returns them, and the same
                // table is kept as the combo's DataSource.
                string query = "SELECT color_type_id, color_type FROM color_types";
                conn.Open();

                colorTypeCombo.Items.Clear();

                using (OleDbDataAdapter da = new OleDbDataAdapter(query, conn))
                {
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    colorTypeCombo.DataSource = dt;

                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        colorTypeCombo.Items.Add(dt.Rows[j]["color_type"]);
                    }
                }
            }

            foreach (Control control in container.Controls)
            {
                if (control is SkinCombo)
                {
                    SkinCombo combo = control as SkinCombo;
                    // Every parameter combo gets the recoloring handler here, including combos
                    // without a data source.
                    combo.SelectedIndexChanged += new EventHandler(combo_SelectedIndexChanged);

                    DataTable dt = combo.DataSource;
                    if (dt != null)
                    {
                        // The previous image list is disposed before it is replaced. The new one
                        // is added to components, so Dispose releases it together with the
                        // control.
                        if (combo.ImageList != null)
                            combo.ImageList.Dispose();
                        ImageList colorsList = new ImageList(components);

                        colorsList.ColorDepth = ColorDepth.Depth32Bit;
                        colorsList.ImageSize = new Size(40, 40);
                        colorsList.TransparentColor = Color.White;
                        ColorConverter converter = new ColorConverter();

                        Rectangle r = new Rectangle(Point.Empty, colorsList.ImageSize);
                        Rectangle cr = Rectangle.Inflate(r, -4, -4);

                        for (int j = 0; j < combo.Items.Count; j++)
                        {
                            // Items of a check combo are CheckBox objects, so their Text is used;
                            // other items use ToString. Single quotes are doubled to escape them
                            // in the DataTable filter, so a'b is searched as 'a''b'.
                            string txtValue = combo.Items[j] is CheckBox ? ((CheckBox)combo.Items[j]).Text : combo.Items[j].ToString();
                            DataRow[] rows = dt.Select("value_name = '" + txtValue.Replace("'", "''") + "'");
                            if ((rows.Length == 0) || !HMHelper.IsColor(rows[0]["value"]))
                            {
                                colorsList.Dispose();
                            }
                            else
                            {
                                // Same swatch as FillComboWithColorSquare, except the outline is a
                                // darker shade of the fill color instead of black.
                                string value = ColorHelper.RegionalColor(rows[0]["value"].ToString());
                                Color curColor = (Color)converter.ConvertFromString(value);
                                Image img = new Bitmap(colorsList.ImageSize.Width, 
                                    colorsList.ImageSize.Height,
                                    System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                                using (Graphics g = Graphics.FromImage(img))
                                {
                                    g.SmoothingMode = SmoothingMode.AntiAlias;
                                    using (SolidBrush b = new SolidBrush(curColor))
                                    {
                                        using (GraphicsPath p = DrawHelper.CreateRoundRect(cr, 4))
                                        {
                                            g.FillRectangle(Brushes.White, r);
                                            g.FillPath(b, p);
                                            using (Pen darkPen = new Pen(ControlPaint.Dark(curColor)))
                                            {
                                                g.DrawPath(darkPen, p);
                                            }
                                        }
                                    }
                                }
                                colorsList.Images.Add(img);
                            }
                        }
                        // IntegralHeight is turned off, and the combo is left with nothing
                        // selected.
                        combo.IntegralHeight = false;
                        combo.ImageList = colorsList;
                        combo.SelectedIndex = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Handles every radio button's CheckedChanged and the color-type combo's
        /// SelectionChangeCommitted, so it runs for both the button being unchecked and the one
        /// being checked. Without a user profile, only the enabled state is updated.
        /// </summary>
        private void colorTypeSelection_Changed(object sender, EventArgs e)
        {
            SetEnables();

            WorkArea wa = WorkArea.Instance;
            if ((wa == null) || (wa.UserProfile == null))
                return;

            Hashtable UP = wa.UserProfile;
            // The first option drops any stored Color_type and replays the change handler for each
            // combo, so the face colors and the derived color type follow the current combo
            // values.
            if (selection1Btn.Checked)
            {
                if ((UP != null) && UP.Contains(UserParameter.Color_type))
                {
                    UP.Remove(UserParameter.Color_type);
                }

                foreach (Control control in container.Controls)
                {
                    if (control is SkinCombo)
                    {
                        SkinCombo combo = control as SkinCombo;
                        combo_SelectedIndexChanged(combo, EventArgs.Empty);
                    }
                }
            }
            // The second option defines the type by the selected name, or with -1 when nothing is
            // selected. It then stores the definer's id as a string in the profile, replacing any
            // earlier entry.
            if (selection2Btn.Checked)
            {
                if (colorTypeCombo.SelectedItem != null)
                {
                    new ColorTypeDefiner(colorTypeCombo.SelectedItem.ToString());
                }
                else
                {
                    new ColorTypeDefiner(-1);
                }
                UPFacePanel.Instance.ColorTypeName = ColorTypeDefiner.ColorTypeName;

                if (UP != null)
                {
                    if (UP.Contains(UserParameter.Color_type))
                    {
                        UP[UserParameter.Color_type] =
                            ColorTypeDefiner.ColorTypeID.ToString();
                    }
                    else
                    {
                        UP.Add(UserParameter.Color_type,
                            ColorTypeDefiner.ColorTypeID.ToString());
                    }
                }
            }

            // Skipping resets the definer with -1, shows the resulting name on the face panel and
            // removes Color_type from the profile.
            if (selection3Btn.Checked)
            {
                new ColorTypeDefiner(-1);
                UPFacePanel.Instance.ColorTypeName = ColorTypeDefiner.ColorTypeName;
                if ((UP != null) && UP.Contains(UserParameter.Color_type))
                {
                    UP.Remove(UserParameter.Color_type);
                }
            }
        }
        /// <summary>
        /// Parameter combos are enabled only for the first option, and colorTypeCombo only for the
        /// second; when skipping, both are disabled.
        /// </summary>
        private void SetEnables()
        {
            for (int j = 0; j < container.Controls.Count; j++)
            {
                container.Controls[j].Enabled = selection1Btn.Checked && !selection3Btn.Checked;
            }
            colorTypeCombo.Enabled = selection2Btn.Checked && !selection3Btn.Checked;
        }

        /// <summary>
        /// Shrinks the container to the lowest bottom edge among its children and moves the three
        /// controls below it by the same amount. For example, with the designer height of 344 and a
        /// lowest child bottom of 300, each control moves by 300 + 4 - 344 = -40 (selection2Btn
        /// from y 424 to 384), and the container height becomes 301.
        /// </summary>
        private void UPColorType_SizeChanged(object sender, EventArgs e)
        {
            container.SuspendLayout();
            int max_y = 0;
            for (int j = 0; j < container.Controls.Count; j++)
            {
                if (container.Controls[j].Bottom > max_y)
                {
                    max_y = container.Controls[j].Bottom;
                }
            }
            Point p = selection2Btn.Location;
            p.Offset(0, max_y + 4 - container.Height);
            selection2Btn.Location = p;
            p = colorTypeCombo.Location;
            p.Offset(0, max_y + 4 - container.Height);
            colorTypeCombo.Location = p;
            p = selection3Btn.Location;
            p.Offset(0, max_y + 4 - container.Height);
            selection3Btn.Location = p;

            container.Height = max_y + 1;
            container.ResumeLayout();
        }
    }
}
