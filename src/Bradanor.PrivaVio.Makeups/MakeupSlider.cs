/*
 * Provides the shared base for the makeup slider controls. It loads makeup palettes and colours
 * from an OLE DB database into SkinCombo controls, renders a colourized swatch for each colour
 * into the combo's image list, and reads the chosen colour back. It adds, replaces, removes and
 * bakes makeup elements on the work area's base layer, and it shows or hides named contour
 * outlines. The usual data path is LoadPatterns filling the palette combo, then
 * LoadColorsForPalette resolving the selected palette to a pattern id and calling LoadColorValues,
 * which queries the colours, keeps the full table as the combo's DataSource and hands it to
 * FillComboWithColorizedValues to build the items and swatches. Static state is shared across all
 * sliders: isTrialVersion filters queries, and instance plus hairStyleUpdater ensure the
 * hair-style handler is subscribed at most once. Moving a related outline restarts a 1.5 second
 * timer, whose tick asks an IMakeupUpdater subclass to re-render.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Tools;

namespace Bradanor.PrivaVio.Makeups
{
    public class MakeupSlider : Slider
    {
        /// <summary>
        /// When true, LoadColorValues appends a "demo = ?" condition and binds true to it, so only
        /// rows flagged as demo are loaded.
        /// </summary>
        public static bool isTrialVersion = false;
        /// <summary>
        /// The interval is set to 1500 ms in InitializeComponent. workArea_ObjectDisplayRectChanged
        /// restarts the timer on every related outline move and timer_Tick stops it, so one update
        /// runs 1.5 s after the last move.
        /// </summary>
        protected System.Windows.Forms.Timer timer;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Static, and assigned only while null, so the HarStyleLoaded subscription is made at most
        /// once however many sliders are constructed.
        /// </summary>
        private static EventHandler hairStyleUpdater = null;

        /// <summary>
        /// Holds the first slider constructed outside design mode while a work area existed. Here
        /// it only gates the one-time hair-style subscription.
        /// </summary>
        private static MakeupSlider instance = null;
        /// <summary>
        /// Outline names that trigger the delayed update when moved. They are compared trimmed and
        /// case-insensitively, and the field stays null until SetRelatedContours is called.
        /// </summary>
        private string[] m_RelatedContours;

        /// <summary>
        /// Each instance subscribes its own display-rect and project handlers. The static
        /// hair-style handler is attached only by the first instance.
        /// </summary>
        public MakeupSlider()
        {
            InitializeComponent();

            WorkArea workArea = WorkArea.Instance;

            if (Bradanor.PrivaVio.Core.WorkArea.Instance != null)
            {
                
                Bradanor.PrivaVio.Core.WorkArea.Instance.ObjectDisplayRectChanged += new WorkArea.ObjectDisplayRectChangedHandler(workArea_ObjectDisplayRectChanged);

                Bradanor.PrivaVio.Core.WorkArea.Instance.ProjectLoaded += new EventHandler(workArea_ProjectLoaded);

                // Face parsing reuses the project-loaded handler, so finishing a parse also clears
                // Tag and mutes OnTuningChanged until Tag is set again.
                Bradanor.PrivaVio.Core.WorkArea.Instance.FaceParsingEnd += new EventHandler(workArea_ProjectLoaded);
            }

            if (!DesignMode && workArea != null)
            {
                if (instance == null)
                {
                    instance = this;

                    if (MakeupSlider.hairStyleUpdater == null)
                    {
                        MakeupSlider.hairStyleUpdater = new EventHandler(workArea_HarStyleLoaded);
                        workArea.HarStyleLoaded += MakeupSlider.hairStyleUpdater;
                    }
                }
            }
        }

        /// <summary>
        /// A null Tag makes OnTuningChanged return without calling the base, so tuning events are
        /// ignored after a project load until Tag is assigned again.
        /// </summary>
        private void workArea_ProjectLoaded(object sender, EventArgs e)
        {
            Tag = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps the selected combo text back to a colour. It finds the DataSource row whose
        /// makeup_color equals the item text, passes that row's makeup_color_value through
        /// ColorHelper.RegionalColor and parses the result with ColorConverter.
        /// </summary>
        protected Color GetColorFromCombo(SkinCombo cmb)
        {
            try
            {
                // Empty is returned when nothing is selected, when there is no table, or when no
                // table row matches the selected item. Any conversion failure also returns Empty, so
                // callers must treat Empty as "no colour".
                if (cmb.SelectedIndex == -1 || cmb.DataSource == null)
                {
                    return Color.Empty;
                }

                DataTable dt = cmb.DataSource;
                ColorConverter cnv = new ColorConverter();
                // The combo items can be a subset of the table rows, so the row is found by the
                // selected item text rather than by the index.
                DataRow selRow = null;
                foreach (DataRow r in dt.Rows)
                {
                    if (r["makeup_color"].ToString() == cmb.SelectedItem.ToString()) { selRow = r; break; }
                }
                if (selRow == null) { return Color.Empty; }

                // A string ColorConverter cannot parse throws here; the catch below turns that
                // into Color.Empty.
                string sCol = ColorHelper.RegionalColor(selRow["makeup_color_value"].ToString());
                return (Color)cnv.ConvertFrom(sCol);
            }
            catch (Exception ex)
            {
                ex = null;
                return Color.Empty;
            }
        }

        /// <summary>
        /// Shows a modal colour picker owned by the host form, localized and preset to the given
        /// colour. It returns the picked colour on OK and Color.Empty otherwise, and the using
        /// block disposes the dialog on both paths.
        /// </summary>
        protected Color GetCustomColor(Color color)
        {
            using (ColorPickerDlg dlg = new ColorPickerDlg())
            {
                dlg.Owner = FindForm();
                dlg.Localize(Localizer.Instance);
                dlg.SelectedColor = color;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    return dlg.SelectedColor;
                }
            }
            return Color.Empty;
        }

        /// <summary>
        /// Hook for subclasses to refresh the enabled state of their controls; the base
        /// implementation does nothing.
        /// </summary>
        protected virtual void SetEnables()
        {
        }


        #region  Palette selection stuff

        /// <summary>
        /// Does a reverse lookup from a colour to its palette. With RGB 200,10,30 the filter is
        /// "makeup_color_value = '200;10;30'", so alpha is ignored. The first matching row's
        /// makeup_pattern_id picks the palette row with the same id, and its row index becomes the
        /// palette combo index. Any miss returns false and leaves the selection unchanged.
        /// </summary>
        public static bool SelectIndexForPattern(SkinCombo palCmb, SkinCombo colCmb, Color color)
        {
            DataTable table = colCmb.DataSource;
            if (table == null) { return false; }

            DataRow[] row = table.Select(
                string.Format("makeup_color_value = '{0};{1};{2}'",
                color.R, color.G, color.B));

            if (row.Length == 0) { return false; }

            // A colour row without a pattern id cannot be placed in any palette, so it is treated
            // as no match.
            object o = row[0]["makeup_pattern_id"];

            if (o == null || o == DBNull.Value) { return false; }

            DataTable palTable = palCmb.DataSource;

            if (palTable == null) { return false; }

            // Row index i is used as the combo index. This holds because LoadPatterns adds one
            // item per table row in table order.
            for (int i = 0; i < palTable.Rows.Count; i++)
            {
                if (Convert.ToInt32(palTable.Rows[i]["makeup_pattern_id"]) == Convert.ToInt32(o))
                {
                    palCmb.SelectedIndex = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the colour's pattern, then lists that pattern's colours ordered by
        /// makeup_color_id. This is the same order FillComboWithColorizedValues uses when given a
        /// pattern id, so position i in the list is taken as combo index i. That mapping holds only
        /// when the combo currently shows exactly this pattern's rows.
        /// </summary>
        public static bool SelectIndexForColor(SkinCombo cmb, Color color)
        {
            DataTable table = cmb.DataSource;
            if (table == null) { return false; }

            DataRow[] row = table.Select(
                string.Format("makeup_color_value = '{0};{1};{2}'",
                color.R, color.G, color.B));
            if (row.Length == 0) { return false; }

            // The first match's pattern id is concatenated into the filter. If the same RGB value
            // appears in several patterns, only the first pattern found is considered.
            row = table.Select(
                "makeup_pattern_id = " + row[0]["makeup_pattern_id"].ToString(),
                "makeup_color_id ASC");
            if (row.Length == 0) { return false; }

            ColorConverter cnv = new ColorConverter();
            for (int i = 0; i < row.Length; i++)
            {
                // The i < Items.Count check stops SelectedIndex being set past the end when the
                // combo holds fewer items than the pattern has rows.
                if (((Color)cnv.ConvertFrom(ColorHelper.RegionalColor(row[i]["makeup_color_value"].ToString()))).Equals(color)
                    && i < cmb.Items.Count)
                {
                    cmb.SelectedIndex = i;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses no colourize function and no colour-type filtering.
        /// </summary>
        protected void LoadColorsForPalette(SkinCombo paletteCombo, SkinCombo colorCombo, Image baseImage, Makeup.ElementType el)
        {
            LoadColorsForPalette(paletteCombo, colorCombo, baseImage, el, null, false);
        }
                /// <summary>
        /// извлекает цвета из одной поластры
        /// </summary>
        /// <param name="paletteCombo"></param>
        /// <param name="colorCombo"></param>
        /// <param name="baseImage"></param>
        /// <param name="el"></param>
        /// <param name="colorizeFunc"></param>
        /// <param name="filterByColorType">
        /// should we filter by color type available
        /// (loaded to ColorTypeDefiner
        /// </param>
        protected void LoadColorsForPalette(SkinCombo paletteCombo, SkinCombo colorCombo, Image baseImage, Makeup.ElementType el, ColorizePtr colorizeFunc, bool filterByColorType)
        {
            // Swatches default to 32x32. When the colour combo has an image list, they are
            // rendered at 1.5 times its image size with integer division, so 16x16 becomes 24x24
            // and 15x15 becomes 22x22.
            Size sz = new Size(32, 32);
            ImageList imgList = colorCombo.ImageList;
            if (imgList != null)
            {
                sz = new Size((3 * imgList.ImageSize.Width) / 2, (3 * imgList.ImageSize.Height) / 2);
            }

            // Pattern id -1 means colours from every pattern of this element are shown. That
            // happens when colour-type filtering is requested or no palette combo is given.
            if (filterByColorType || paletteCombo == null)
            {
                LoadColorValues(colorCombo, baseImage, sz, el, -1, colorizeFunc, filterByColorType);
            }
            else
            {
                DataTable palTable = paletteCombo.DataSource;

                // Without a selected palette the method returns and leaves the colour combo with
                // its previous contents.
                if ( (palTable == null) || (paletteCombo == null) || ((paletteCombo.SelectedItem == null) && (!filterByColorType))){ return; }

                // The palette is found by its display name in makeup_pattern, which is the text
                // LoadPatterns put into the combo items.
                DataRow[] palRows = palTable.Select(string.Format("makeup_pattern = '{0}'", paletteCombo.SelectedItem));
                if (palRows.Length == 0) { return; }

                LoadColorValues(
                    colorCombo, baseImage, sz, el, Convert.ToInt32(palRows[0]["makeup_pattern_id"]), colorizeFunc, filterByColorType);
            }
        }


        /// <summary>
        /// Loads every pattern for the element (id from Makeup.ToDB), ordered by makeup_pattern_id,
        /// and replaces the combo's DataSource and items with the pattern names in table order. It
        /// returns true on success. Any exception returns false, and the connection is closed in
        /// finally either way.
        /// </summary>
        protected bool LoadPatterns(SkinCombo cmb, Makeup.ElementType el)
        {
            OleDbConnection conn = null;
            try
            {
                conn = new OleDbConnection(HMHelper.ConnectionString);
                conn.Open();

                string strSQL = "SELECT *";
                strSQL += " FROM makeup_patterns WHERE makeup_item_id = ? ORDER BY makeup_pattern_id";

                DataTable dt = new DataTable("makeup_patterns");
                using (OleDbCommand cmd = new OleDbCommand(strSQL, conn))
                {
                    // OLE DB binds parameters by position to the "?" placeholder, so only the
                    // order of added parameters matters, not the name.
                    OleDbParameter paramGroup = new OleDbParameter("@makeup_item_id", Makeup.ToDB(el));

                    cmd.Parameters.Add(paramGroup);
                    using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                    }
                    // The previous DataSource table is disposed before it is replaced. Code that
                    // still holds that table must not use it afterwards.
                    if (cmb.DataSource != null)
                    {
                        cmb.DataSource.Dispose();
                    }
                    cmb.DataSource = dt;

                    // Items are rebuilt one per row so that combo index and table row index stay
                    // equal, which SelectIndexForPattern relies on.
                    cmb.Items.Clear();

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        cmb.Items.Add(dt.Rows[i]["makeup_pattern"]);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                ex = null;
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// загружает доступные цвета косметики, загружает только цвета из указанной палитры
        /// </summary>
        /// <param name="cmb"></param>
        /// <param name="baseImage"></param>
        /// <param name="sz">генерируемый размер картинок</param>
        /// <param name="el"></param>
        /// <param name="makeup_pattern_id"></param>
        /// <returns></returns>
        protected bool LoadColorValues(SkinCombo cmb, Image baseImage, Size sz, 
            Makeup.ElementType el, int makeup_pattern_id)
        {
            // Uses no colourize function and no colour-type filtering.
            return LoadColorValues(cmb, baseImage, sz, el, makeup_pattern_id, null, false);
        }

        /// <summary>
        /// Loads samples of makeup with colors from makeup_pattern_id
        /// </summary>
        /// <param name="cmb"></param>
        /// <param name="baseImage"></param>
        /// <param name="sz"></param>
        /// <param name="el">Type of makeup to handle "Рум."</param>
        /// <param name="colorizeFunc"></param>
        /// <returns></returns>
        protected bool LoadColorValues(SkinCombo cmb, Image baseImage, 
            Size sz, Makeup.ElementType el, int makeup_pattern_id, 
            ColorizePtr colorizeFunc, bool filterByColorType)
        {
            // Queries the colours of every pattern for the element, ordered by makeup_color_id,
            // and stores the full result as the combo's DataSource. It then lets
            // FillComboWithColorizedValues show only makeup_pattern_id, or all rows when it is -1.
            // Because the DataSource holds every pattern's rows, SelectIndexForColor can find a
            // colour's pattern. It returns false if the query or swatch building throws.
            DataTable dt = new DataTable();
            OleDbConnection conn = null;

            try
            {
                conn = new OleDbConnection(HMHelper.ConnectionString);
                conn.Open();

                string strSQL = string.Empty;

                strSQL = "SELECT makeup_colors.*";
                strSQL += " FROM (makeup_items INNER JOIN makeup_patterns ON makeup_items.makeup_item_id = makeup_patterns.makeup_item_id)";
                strSQL += " INNER JOIN makeup_colors ON makeup_patterns.makeup_pattern_id = makeup_colors.makeup_pattern_id";
                // The element id is formatted into the SQL text; only the demo flag goes through a
                // parameter.
                strSQL += string.Format(" WHERE makeup_items.makeup_item_id = {0}", Makeup.ToDB(el));
                if (MakeupSlider.isTrialVersion)
                {
                    strSQL += " AND makeup_colors.demo = ?";
                }
                // ColorTypeDefiner.ColorTypeID of -1 skips the colour-type subquery even when
                // filtering is requested. Otherwise only colour ids listed in
                // makeup_color_type_choices for that type are kept.
                if ((filterByColorType) && (ColorTypeDefiner.ColorTypeID != -1))
                {
                    strSQL += String.Format(" AND makeup_colors.makeup_color_id IN "+
                        "(SELECT makeup_color_id "+
                        "FROM makeup_color_type_choices "+
                        "WHERE color_type_id = {0})",
                        ColorTypeDefiner.ColorTypeID);
                }
                strSQL += " ORDER BY makeup_colors.makeup_color_id ASC";

                using (OleDbCommand cmd = new OleDbCommand(strSQL, conn))
                {
                    if (MakeupSlider.isTrialVersion)
                    {
                        // Exactly one "?" exists, and only in trial mode, so one positional
                        // parameter is added to match it.
                        cmd.Parameters.Add("demo", true);
                    }

                    using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                    }

                    // The old table is disposed before the new one becomes the DataSource.
                    // GetColorFromCombo and the SelectIndex methods read this new, unfiltered
                    // table.
                    if (cmb.DataSource != null)
                    {
                        cmb.DataSource.Dispose();
                    }
                    cmb.DataSource = dt;

                    MakeupSlider.FillComboWithColorizedValues(
                        cmb, dt, makeup_pattern_id, baseImage, sz, colorizeFunc);

                }

                return true;
            }
            catch (Exception ex)
            {
                ex = null;
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }

            return false;
        }

        /// <summary>
        /// Narrows the table to one pattern before building swatches. For -1, Copy keeps every row.
        /// Otherwise Clone gives an empty table with the same schema, and only that pattern's rows
        /// are imported, ordered by makeup_color_id. The temporary table is disposed after the
        /// combo is filled.
        /// </summary>
        public static void FillComboWithColorizedValues(SkinCombo cmb, 
            DataTable baseDt, int makeup_pattern_id, Image baseImage, Size sz,
            ColorizePtr colorFnc)
        {
            using (DataTable dtTmp = (makeup_pattern_id == -1) 
                                     ? baseDt.Copy() : baseDt.Clone())
            {

                if (makeup_pattern_id != -1)
                {
                    DataRow[] rows = 
                        baseDt.Select("makeup_pattern_id = " + makeup_pattern_id.ToString(),
                            "makeup_color_id ASC");

                    for (int i = 0; i < rows.Length; i++)
                    {
                        dtTmp.ImportRow(rows[i]);
                    }
                }

                MakeupSlider.FillComboWithColorizedValues(
                    cmb, dtTmp, baseImage, sz, colorFnc);
            }

        }
        
        /// <summary>
        /// заполняет комбо бокс, при этом окрашивает его в цвета загрузфенные
        /// из базы данных, цвета формируются по имени файла
        /// </summary>
        /// <param name="cmb"></param>
        /// <param name="baseDt"></param>
        /// <param name="makeup_pattern_id"></param>
        /// <param name="baseImage"></param>
        /// <param name="sz"></param>
        /// <param name="colorFnc"></param>
        public static void FillComboWithColorizedValues(SkinCombo cmb, 
            DataTable baseDt, int makeup_pattern_id, Image baseImage, Size sz,
            WorkArea wa,bool UsedColorSort)
        {
            // Fills the combo with the per-part custom colours of one pattern for the active hair
            // layer. The part is found by the layer's file name without extension. Its
            // custom_colors rows, joined to makeup_colors, are loaded and drawn as swatches
            // without a colourize function.
            string name = string.Empty;
            ColorConverter cnv = new ColorConverter();
            object part_id;
            DataTable dtTmp = new DataTable();
            
            OleDbConnection conn = null;
            
            // The name is only set when the active layer is a hair layer. Otherwise no database
            // access happens and dtTmp stays empty.
            if ((wa.HasActiveLayer == true) && (wa.ActiveLayer.IsHair == true))
            {
                name = Path.GetFileNameWithoutExtension(wa.ActiveLayer.LayerInfo.FileName);
            }

            // With an empty name, dtTmp has no rows, so the final fill clears the combo's items
            // and images and adds nothing.
            if (name.Length > 0)
            {
                try
                {
                    conn = new OleDbConnection(HMHelper.ConnectionString);
                    conn.Open();

                    using (OleDbCommand cmd = new OleDbCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = "select part_id from parts where part_file_name=@path";
                        cmd.Parameters.Add(new OleDbParameter("path", name));
                        // ExecuteScalar returns the first column of the first row, or null when no
                        // part matches. Convert.ToInt32 below turns null into 0.
                        part_id=cmd.ExecuteScalar();
                    }


                    string execStr = string.Empty;
                    execStr = "SELECT makeup_colors.makeup_color, ";
                    execStr += "makeup_colors.makeup_color_value, ";
                    execStr += "custom_colors.saturation, custom_colors.hue, ";
                    execStr += "custom_colors.brightness, custom_colors.contrast, ";
                    execStr += "custom_colors.red, custom_colors.green, ";
                    execStr += "custom_colors.blue ";
                    execStr += "FROM makeup_colors ";
                    execStr += "INNER JOIN custom_colors ";
                    execStr += "ON makeup_colors.makeup_color_id = custom_colors.makeup_color_id ";
                    execStr += "WHERE (((custom_colors.part_id)=@part_id) ";
                    execStr += "and (makeup_colors.makeup_pattern_id=@pattern));";

                    using (OleDbCommand cmd = new OleDbCommand(execStr, conn))
                    {
                        // The parameters are added in the order part_id then pattern, matching the
                        // order of the placeholders in the query text, since OLE DB binds by
                        // position.
                        cmd.Parameters.Add(new OleDbParameter("part_id", Convert.ToInt32(part_id)));
                        cmd.Parameters.Add(new OleDbParameter("pattern", makeup_pattern_id));

                        using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                        {
                            adapter.Fill(dtTmp);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex = null;
                    // Any database failure returns before the combo is touched, so it keeps its
                    // previous items.
                    return;
                }
                finally
                {
                    if (conn != null && conn.State == ConnectionState.Open)
                    {
                        conn.Close();
                    }
                }
            }
            using (DataTable dtTmp1 = (makeup_pattern_id == -1) ? baseDt.Copy() : baseDt.Clone())
            {
                if (makeup_pattern_id != -1)
                {
                    baseDt.Select("makeup_pattern_id = " + makeup_pattern_id.ToString(),
                        "makeup_color_id ASC");
                }

                // The rows from the custom-colour query carry makeup_color and makeup_color_value,
                // the two columns the swatch builder reads.
                MakeupSlider.FillComboWithColorizedValues(
                    cmb, dtTmp, baseImage, sz, null);
            }

        }
        /// <summary>
        /// загружает из базы парт определенные в файле имя волоса, если они определены
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Pattern"></param>
        /// <param name="Hue"></param>
        /// <param name="Saturation"></param>
        /// <param name="Brightness"></param>
        /// <param name="Contrast"></param>
        /// <param name="SR"></param>
        /// <param name="SG"></param>
        /// <param name="SB"></param>
        /// <param name="IsExist"></param>
        /// <param name="UseStandartColor"></param>
        public static void LoadAdditionalValue(string Name, string Pattern,
            string NameOfColor, out int Hue, out int Saturation, out int Brightness, out int Contrast,
            out int SR, out int SG, out int SB,
            out bool IsExist, out bool UseStandartColor)
        {
            // Looks up the custom colour adjustment for a named colour on the hair part whose file
            // name matches Name. Outputs start at the defaults set below and keep them when Name
            // has no file name or the lookup fails. When Pattern is empty it is first resolved
            // from the part's custom_colors rows for that colour name.
            object obj,nameOfColorId;
            DataRow[] row = null;

            Hue = -1;
            Saturation = -1;
            Brightness = -1;
            Contrast = -1;
            SR = -130;
            SG = -130;
            SB = -130;
            IsExist = false;
            UseStandartColor = true;
            // Only the file name without directory or extension is matched against
            // parts.part_file_name.
            string fileName = Path.GetFileNameWithoutExtension(Name);
            OleDbConnection conn = null;

            if (fileName.Length > 0)
            {
                try
                {
                    conn = new OleDbConnection(HMHelper.ConnectionString);
                    conn.Open();
                    
                    using (OleDbCommand cmd = new OleDbCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = "select part_id from parts where part_file_name=@path";
                        cmd.Parameters.Add(new OleDbParameter("path", fileName));
                        obj = cmd.ExecuteScalar();
                    }

                    // An empty Pattern is filled from the first pattern linked to this part and
                    // colour name. If none exists, ExecuteScalar returns null and ToString throws,
                    // which the catch turns into IsExist = false.
                    if (Pattern.Equals(string.Empty))
                    {
                        using (OleDbCommand cmd = new OleDbCommand())
                        {
                            cmd.Connection = conn;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "SELECT makeup_patterns.makeup_pattern " +
                            "FROM makeup_patterns INNER JOIN " +
                            "(makeup_colors INNER JOIN custom_colors ON " +
                            "makeup_colors.makeup_color_id = custom_colors.makeup_color_id) " +
                            "ON makeup_patterns.makeup_pattern_id = makeup_colors.makeup_pattern_id " +
                            "WHERE (((custom_colors.part_id)=@num) AND ((makeup_colors.makeup_color)=@color));";


                            cmd.Parameters.Add(new OleDbParameter("num", obj));
                            cmd.Parameters.Add(new OleDbParameter("color", NameOfColor));
                            Pattern = cmd.ExecuteScalar().ToString();
                        }
                    }
                    DataTable dt = new DataTable();
                    using (OleDbCommand cmd = new OleDbCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = "SELECT makeup_colors.makeup_color_id " +
                        "FROM makeup_patterns INNER JOIN makeup_colors " +
                        "ON makeup_patterns.makeup_pattern_id = makeup_colors.makeup_pattern_id " +
                        "WHERE (((makeup_patterns.makeup_pattern)=name) " +
                        "AND ((makeup_colors.makeup_color)=makeup));";

                        cmd.Parameters.Add(new OleDbParameter("name", Pattern));
                        cmd.Parameters.Add(new OleDbParameter("makeup", NameOfColor));

                        using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                        {
                            adapter.Fill(dt);
                        }
                    }

                    // Each matching colour id runs its own query and overwrites the outputs. The
                    // final IsExist reflects the last id. Values set by an earlier id stay when a
                    // later id finds no rows.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        nameOfColorId = dt.Rows[i]["makeup_color_id"];

                        string str = string.Empty;
                        str = "SELECT custom_colors.saturation, " +
                              "custom_colors.hue, " +
                              "custom_colors.brightness, " +
                              "custom_colors.contrast, " +
                              "custom_colors.red, " +
                              "custom_colors.green, " +
                              "custom_colors.blue," +
                              "custom_colors.UseStandartColor," +
                              "makeup_colors.makeup_color_value " +
                              "FROM makeup_colors " +
                              "INNER JOIN custom_colors " +
                              "ON makeup_colors.makeup_color_id = custom_colors.makeup_color_id " +
                              "WHERE (((custom_colors.part_id)= @num) " +
                              "AND ((custom_colors.makeup_color_id)=@idName)) " +
                              "ORDER BY makeup_colors.makeup_color;";

                        using (OleDbCommand cmd = new OleDbCommand(str, conn))
                        {
                            cmd.Parameters.Add(new OleDbParameter("num", Convert.ToInt32(obj)));
                            cmd.Parameters.Add(new OleDbParameter("idName", nameOfColorId));

                            DataTable dtTmp = new DataTable();
                            using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                            {
                                adapter.Fill(dtTmp);
                                // The result rows are copied into an array so the checks below can
                                // test the row count and read the first row.
                                row = new DataRow[dtTmp.Rows.Count];
                                dtTmp.Rows.CopyTo(row,0);
                            }
                        }
                        if (row.Length <= 0)
                            IsExist = false;
                        else
                        {
                            // int.Parse of a DBNull column gets an empty string and throws, and
                            // Convert.ToBoolean on DBNull also throws. Outputs already assigned
                            // before the throw keep their values while the catch sets IsExist to
                            // false.
                            SR = int.Parse(row[0]["red"].ToString());
                            SG = int.Parse(row[0]["green"].ToString());
                            SB = int.Parse(row[0]["blue"].ToString());
                            Hue = int.Parse(row[0]["hue"].ToString());
                            Saturation = int.Parse(row[0]["saturation"].ToString());
                            Brightness = int.Parse(row[0]["brightness"].ToString());
                            Contrast = int.Parse(row[0]["contrast"].ToString());
                            UseStandartColor = System.Convert.ToBoolean(row[0]["UseStandartColor"]);

                            IsExist = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex = null;
                    IsExist = false;
                    return;
                }
                finally
                {
                    if (conn != null && conn.State == ConnectionState.Open)
                    {
                        conn.Close();
                    }
                }

            }
        }

        /// <summary>
        /// Parses a "COLOR:H S B C" value. "Red:10 -20 30 40" gives the colour from "Red" via
        /// ColorConverter, Hue 10, Saturation -20, Brightness 30 and Contrast 40. Without a colon
        /// it returns false with Color.Empty and -1 values. Any parse or conversion failure also
        /// returns false, though outputs assigned before the failure keep their values.
        /// </summary>
        private static bool GetFormStringHSBC(object value, out Color col, out int Hue, out int Saturation, out int Brightness, out int Contrast)
        {
            col = Color.Empty;
            Hue=-1;
            Saturation=-1;
            Brightness=-1;
            Contrast=-1;
            ColorConverter cnv = new ColorConverter();
            try
            {
                if (value.ToString().IndexOf(":") >= 0)
                {
                    // The colour part is handed to ColorConverter as is, without
                    // ColorHelper.RegionalColor, unlike plain colour values.
                    col = (Color)cnv.ConvertFrom(value.ToString().Substring(0, value.ToString().IndexOf(":")));
                    value = value.ToString().Remove(0, value.ToString().IndexOf(":") + 1);

                    // Each field ends at the next space, and the remainder is cut after it.
                    // Contrast is whatever follows the last space.
                    Hue = int.Parse(value.ToString().Substring(0, value.ToString().IndexOf(" ")));
                    value = value.ToString().Remove(0, value.ToString().IndexOf(" ") + 1);

                    Saturation = int.Parse(value.ToString().Substring(0, value.ToString().IndexOf(" ")));
                    value = value.ToString().Remove(0, value.ToString().IndexOf(" ") + 1);

                    Brightness = int.Parse(value.ToString().Substring(0, value.ToString().IndexOf(" ")));
                    value = value.ToString().Remove(0, value.ToString().IndexOf(" ") + 1);

                    Contrast = int.Parse(value.ToString());
                    return true;
                }
                return false;
            }catch{return false;}
        }

        /// <summary>
        /// Replaces the swatch at selectIndex with the localized unknown_file image colourized by
        /// an RGB offset colour and an HSBC colour matrix. Channels are offset by 128: 0 becomes
        /// 128, -128 becomes 0, and 128 gives 256, which is clamped to 255. Values that land
        /// outside 0..255, such as 130 giving 258, make Color.FromArgb throw. If colourizing fails,
        /// the image list is left unchanged.
        /// </summary>
        public static void UpdateColorInCombo(SkinCombo sc, int selectIndex,Size sz,
            int rc, int gc, int bc, int h, int s, int b, int c)
        {
            Color mkpColor = Color.FromArgb((rc+128) == 256 ? 255 : rc + 128,
                (gc + 128) == 256 ? 255 : gc + 128, (bc + 128) == 256 ? 255 : bc + 128);

            Image img = Localizer.Instance.GetImage(XmlNodes.unknown_file);
            using (Image resImg = Bradanor.PrivaVio.Core.DrawHelper.GetResampleThumb(img, sz.Width, sz.Height))
            {
                Bitmap swatch = resImg.Clone() as Bitmap;
                Image bmpNew = new Bitmap(swatch.Width, swatch.Height, PixelFormat.Format32bppArgb);
                if (ColorAnimator.ColorizeBitmap(swatch, mkpColor, null))
                {
                    using (Graphics swatchGraphics = Graphics.FromImage(bmpNew))
                    {
                        swatchGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        ImageAttributes ia = new ImageAttributes();
                        System.Drawing.Imaging.ColorMatrix colormatrix = new System.Drawing.Imaging.ColorMatrix();
                        // Brightness is passed as b/255, contrast as c/100, saturation as
                        // (s+127)/128 and hue as h*180/128. So s = 1 gives 1.0, s = -127 gives 0,
                        // and h = 128 gives 180.
                        colormatrix = Bradanor.PrivaVio.Core.DrawHelper.SetBrightness(colormatrix, ((float)b) / 255);
                        colormatrix = Bradanor.PrivaVio.Core.DrawHelper.SetContrast(colormatrix, ((float)c) / 100);
                        colormatrix = Bradanor.PrivaVio.Core.DrawHelper.Saturate(colormatrix, ((float)s + 127) / 128);
                        colormatrix = Bradanor.PrivaVio.Core.DrawHelper.SimpleHueRotate(colormatrix, ((float)h * 180 / 128));
                        ia.SetColorMatrix(colormatrix,
                            System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
                        // The destination is the image list's image size while bmpNew is sz, so
                        // the drawn swatch is scaled to the list size.
                        swatchGraphics.DrawImage(swatch, new Rectangle(0, 0, sc.ImageList.ImageSize.Width,
                            sc.ImageList.ImageSize.Height), 0, 0, swatch.Width, swatch.Height, GraphicsUnit.Pixel, ia);
                        swatchGraphics.Dispose();
                    }
                    // A clone is stored, so disposing bmpNew right after does not affect the image
                    // list entry.
                    sc.ImageList.Images[selectIndex] = bmpNew.Clone() as Image;
                    bmpNew.Dispose();
                }
                else
                {
                    swatch.Dispose();
                }           
            }    
           
        }

        /// <summary>
        /// окрашивает цвета из базы данных, цвета формируются в виде строки
        /// //"RED:HUE SATURATION BRIGHTNESS CONTRAST" всавляет в cmb
        /// </summary>
        /// <param name="cmb"></param>
        /// <param name="dt"></param>
        /// <param name="baseImage"></param>
        /// <param name="sz"></param>
        /// <param name="colorFnc"></param>
        public static void FillComboWithColorizedValues(SkinCombo cmb,
            DataTable dt, Image baseImage, Size sz, ColorizePtr colorFnc)
        {
            // Clears the combo's items and images, then builds one swatch per row from a single
            // resampled thumbnail of baseImage. Rows holding a "COLOR:H S B C" string are
            // recoloured through the colour matrix. Plain values are parsed via
            // ColorHelper.RegionalColor and composited over the window background. An item and its
            // image are added only when ColorizeBitmap succeeds, so combo index i pairs with image
            // i, but a failed row shifts later indices against dt.
            int hue, brightness, saturation, contrast;
            hue = brightness = saturation = contrast = -1;
            bool IsFormString = false;
            cmb.Items.Clear();
            if (cmb.ImageList != null)
            {
                cmb.ImageList.Images.Clear();
            }

            ColorConverter cnv = new ColorConverter();

            // The thumbnail is resampled once and cloned per row, so each swatch starts from the
            // same uncoloured image.
            using (Image resImg 
                = Bradanor.PrivaVio.Core.DrawHelper.GetResampleThumb(baseImage, sz.Width, sz.Height))
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Bitmap swatch = resImg.Clone() as Bitmap;
                    Color mkpColor;

                    IsFormString = GetFormStringHSBC(dt.Rows[i]["makeup_color_value"], out mkpColor,
                        out hue, out saturation, out brightness, out contrast);

                    if (false == IsFormString) 
                    {
                        // A value ColorConverter cannot parse throws out of this method;
                        // LoadColorValues catches that and returns false.
                        mkpColor = (Color)cnv.ConvertFrom(ColorHelper.RegionalColor(dt.Rows[i]["makeup_color_value"].ToString()));
                    }
                    
                    Image bmpNew = new Bitmap(swatch.Width, swatch.Height, PixelFormat.Format32bppArgb);
                    if (ColorAnimator.ColorizeBitmap(swatch, mkpColor, colorFnc))
                    {
                        if (!IsFormString)
                        {
                            using (Graphics gr = Graphics.FromImage(bmpNew))
                            {
                                // Filling with the window colour first makes transparent pixels of
                                // the swatch show the combo's background colour.
                                gr.FillRectangle(SystemBrushes.Window, 0, 0, resImg.Width, resImg.Height);
                                gr.DrawImageUnscaled(swatch, 0, 0);
                            }
                        }
                        else
                        {
                            using (Graphics swatchGraphics = Graphics.FromImage(bmpNew))
                            {
                                swatchGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Low;
                                ImageAttributes ia = new ImageAttributes();
                                System.Drawing.Imaging.ColorMatrix colormatrix = new System.Drawing.Imaging.ColorMatrix();
                                colormatrix = Bradanor.PrivaVio.Core.DrawHelper.SetBrightness(colormatrix, ((float)brightness) / 255);
                                colormatrix = Bradanor.PrivaVio.Core.DrawHelper.SetContrast(colormatrix, ((float)contrast) / 100);
                                colormatrix = Bradanor.PrivaVio.Core.DrawHelper.Saturate(colormatrix, ((float)saturation + 127) / 128);
                                colormatrix = Bradanor.PrivaVio.Core.DrawHelper.SimpleHueRotate(colormatrix, ((float)hue * 180 / 128));
                                ia.SetColorMatrix(colormatrix,
                                    System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
                                // Source and destination rectangles are the same size, so this
                                // draw only recolours the swatch and does not scale it.
                                swatchGraphics.DrawImage(swatch, new Rectangle(0, 0, swatch.Width, swatch.Height), 0, 0, swatch.Width, swatch.Height, GraphicsUnit.Pixel, ia);
                                swatchGraphics.Dispose();
                            }
                        }

                        cmb.Items.Add(dt.Rows[i]["makeup_color"]);
                        // Without an image list the item is still added and the rendered bitmap is
                        // disposed.
                        if (cmb.ImageList != null)
                        {
                            cmb.ImageList.Images.Add(bmpNew);
                        }
                        else
                        {
                            bmpNew.Dispose();
                        }
                    }
                    else
                    {
                        swatch.Dispose();
                    }
                }
            }
        }
        #endregion

        #region Actions section

        /// <summary>
        /// Removes without asking for confirmation.
        /// </summary>
        protected bool OnRemoveMakeup(ArrayList elements)
        {
            return OnRemoveMakeup(elements, false);
        }

        /// <summary>
        /// Removes makeup of the given element types from the base layer and reports whether
        /// anything was removed. Without a prompt, or when the user answers Yes, only editable
        /// makeups are removed. Answering No removes every makeup of those types, applied ones
        /// included, and Cancel does nothing. Each removing path records one undo step before
        /// changing anything.
        /// </summary>
        protected bool OnRemoveMakeup(ArrayList elements, bool showMessage)
        {
            bool removed = false;

            if (DesignMode) { return removed; }

            WorkArea wa = WorkArea.Instance;

            // There is nothing to remove without a front photo or with no makeup on the base
            // layer.
            if (!wa.HasFrontPhoto || !wa.BaseLayer.HasMakeup) { return removed; }
            MakeupCollection mc = null;

            if (showMessage)
            {
                DialogResult res = MessageShower.ShowWarningYesNoCancel(XmlNodes.applyclick);

                switch (res)
                {
                    case DialogResult.Cancel:
                        return false;
                    case DialogResult.Yes:
                        break;
                    case DialogResult.No:
                        wa.BaseLayer.AddUndo();
                        for (int j = 0; j < elements.Count; j++)
                        {
                            // The range is drained from the front. Each makeup is also removed
                            // from the layer's collection and disposed.
                            mc = wa.BaseLayer.Makeups.GetRange((Makeup.ElementType)elements[j]);
                            while (mc.Count > 0)
                            {
                                Makeup mp = mc.GetByIndex(0) as Makeup;
                                mc.RemoveAt(0);
                                wa.BaseLayer.Makeups.Remove(mp);
                                mp.Dispose();
                                removed = true;
                            }
                        }
                        return removed;
                }
            }

            // The undo step is recorded even when no makeup turns out to be editable.
            wa.BaseLayer.AddUndo();

            for (int i = 0; i < elements.Count; i++)
            {
                mc = wa.BaseLayer.Makeups.GetRange((Makeup.ElementType)elements[i]);
                for (int j = 0; j < mc.Count; j++)
                {
                    Makeup mp = mc.GetByIndex(j) as Makeup;
                    // Makeups whose IsEditable was cleared by ApplyMakeup stay on the layer on
                    // this path.
                    if (mp.IsEditable)
                    {
                        wa.BaseLayer.Makeups.Remove(mp);
                        mp.Dispose();
                        removed = true;
                    }
                }
            }

            return removed;
        }

        /// <summary>
        /// Returns a new bitmap: a copy of the layer's base image with the paint images of the
        /// requested element types drawn on it. The caller owns it and must dispose it. Types are
        /// painted in enum order from SkinMakeup to RightEyelash, so later types cover earlier
        /// ones, and requested types outside that range are never drawn.
        /// </summary>
        protected Bitmap EnumMakeup(Layer layer, ArrayList elements)
        {
            Bitmap bmp = layer.BaseImage.Clone() as Bitmap;

            if (!layer.HasMakeup)
            {
                return bmp;
            }

            using (Graphics gr = Graphics.FromImage(bmp))
            {
                RectangleF rc = new RectangleF(PointF.Empty, bmp.Size);

                MakeupCollection res = layer.Makeups;

                for (Makeup.ElementType el = Makeup.ElementType.SkinMakeup; el <= Makeup.ElementType.RightEyelash; el++)
                {
                    if (elements.Contains(el) && res.Contains(el))
                    {
                        MakeupCollection mc = res.GetRange(el);
                        for (int i = 0; i < mc.Count; i++)
                        {
                            Makeup mkp = mc.GetByIndex(i) as Makeup;
                            
                            // Makeups without a paint image, or whose pixel format is 0, are
                            // skipped.
                            if (mkp.PaintImage != null && mkp.PaintImage.PixelFormat != 0)
                            {
                                // The source rectangle uses the display size truncated to whole
                                // pixels, so a 40.7x20.2 display area reads a 40x20 source region.
                                gr.DrawImage(mkp.PaintImage, mkp.DisplayRectangle,
                                    new RectangleF(Point.Empty, 
                                    Size.Truncate(mkp.DisplayRectangle.Size)), 
                                    GraphicsUnit.Pixel);
                            }
                        }
                    }
                }
            }

            return bmp;
        }

        /// <summary>
        /// Puts a finished makeup on the base layer. If an editable makeup of the same element
        /// exists, it is disposed and replaced in place. Otherwise the new one is added, so applied
        /// makeups of that element remain alongside it. A missing collection is created and
        /// assigned to the layer info first.
        /// </summary>
        protected void OnMakeupReady(Makeup mup)
        {
            if (DesignMode) { return; }

            WorkArea wa = WorkArea.Instance;

            MakeupCollection mc = wa.BaseLayer.Makeups;
            if (mc == null)
            {
                mc = new MakeupCollection();
                wa.BaseLayer.LayerInfo.Makeups = mc;
            }

            if (mc.ContainsForEdit(mup.Element))
            {
                ((Makeup)mc[mup.Element]).Dispose();
                mc[mup.Element] = mup;
            }
            else
            {
                mc.Add(mup);
            }
        }

        /// <summary>
        /// Adds an outline for each named contour that exists in WorkAreaInfo.Contours and is not
        /// already shown. Repeated calls do not stack duplicate outlines, and unknown names are
        /// ignored.
        /// </summary>
        protected virtual void OnShowContours(params string[] contourNames)
        {
            if (DesignMode) { return; }

            WorkArea workArea = WorkArea.Instance;

            if (workArea == null) { return; }

            WorkAreaInfo info = workArea.WorkAreaInfo;

            if (info == null || info.Contours == null) { return; }

            foreach (string s in contourNames)
            {
                if (info.Contours.Contains(s))
                {
                    if (GetContour(workArea, s) == null)
                    {
                        PointF[] points = (PointF[])info.Contours[s];
                        Outline outline = new Outline(workArea, points, s);

                        workArea.Items.Add(outline);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the outline for each name. GetContour returns the first match, so one outline is
        /// removed per name.
        /// </summary>
        protected virtual void OnHideContours(params string[] contourNames)
        {
            if (DesignMode) { return; }

            WorkArea workArea = WorkArea.Instance;
            if (workArea == null) { return; }

            WorkAreaInfo info = workArea.WorkAreaInfo;
            if (info == null) { return; }

            foreach (string s in contourNames)
            {
                IWAObject outline = GetContour(workArea, s);
                if (outline != null)
                {
                    workArea.Items.Remove(outline);
                }
            }
        }

        #endregion

        /// <summary>
        /// Fixes the editable makeups of the given types by clearing IsEditable. After that,
        /// OnRemoveMakeup's default path no longer removes them, and OnMakeupReady adds a new
        /// makeup beside them instead of replacing them.
        /// </summary>
        protected void ApplyMakeup(ArrayList elements)
        {
            WorkArea wa = WorkArea.Instance;
            if (wa.HasFrontPhoto && wa.BaseLayer.HasMakeup)
            {
                MakeupCollection mc = wa.BaseLayer.Makeups;
                for (int i = 0; i < elements.Count; i++)
                {
                    if (mc.ContainsForEdit((Makeup.ElementType)elements[i]))
                    {
                        ((Makeup)mc[elements[i]]).IsEditable = false;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a list of every KnownColor keyed by its ARGB value through ColorComparer, with
        /// the name as the value. When two names resolve to the same ARGB, Contains finds the key
        /// already present, so only the first name in enum order is kept.
        /// </summary>
        protected SortedList GetPaletteColors()
        {
            // Create an empty sorted list.
            System.Collections.SortedList mySL = new System.Collections.SortedList(new ColorComparer());

            string[] arr = Enum.GetNames(typeof(KnownColor));

            Color cl;

            foreach (string s in arr)
            {
                cl = Color.FromName(s);
                if (!mySL.Contains(cl))
                {
                    mySL.Add(cl, s);
                }
            }
            return mySL;
        }

        // Type that implements IComparer.
        internal class ColorComparer : System.Collections.IComparer
        {
            /// <summary>
            /// Orders colours by the difference of their ToArgb values. Any non-Color operand
            /// compares as equal and returns 0.
            /// </summary>
            public int Compare(object x, object y)
            {
                if (x is Color && y is Color)
                {
                    int xInt, yInt;
                    xInt = ((Color)x).ToArgb();
                    yInt = ((Color)y).ToArgb();
                    return xInt - yInt;
                }
                return 0;
            }
        }

        /// <summary>
        /// Scans the work area items for the first Outline whose name matches exactly, case
        /// included, and returns null when there is none.
        /// </summary>
        private IWAObject GetContour(WorkArea workArea, string cntName)
        {
            foreach (IWAObject o in workArea.Items)
            {
                if (o is Outline && ((Outline)o).Name == cntName)
                {
                    return o;
                }
            }
            return null;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();

            this.timer.Interval = 1500;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // MakeupSlider
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "MakeupSlider";
            this.Size = new System.Drawing.Size(135, 129);

            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Every time the slider becomes visible, all seven standard outlines are removed. A slider
        /// therefore starts without contour overlays until it calls OnShowContours. Only direct
        /// child controls have their Tag cleared.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {

            if (!DesignMode)
            {
                if (Visible) // Clear update flag for Items. Force update on show form.
                {
                    foreach (Control c in Controls)
                    {
                        c.Tag = null;
                    }

                    OnHideContours(new string[]{
                    "Face", "Lips", "LeftEye", "RightEye", "LeftEyelid", "RightEyelid", "Silhouette"});
                }
            }
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// The event reaches the base only while the slider is visible and Tag is non-null. Hidden
        /// sliders, or sliders reset by a project load, drop it.
        /// </summary>
        protected override void OnTuningChanged(EventArgs args)
        {
            if (Visible && !DesignMode)
            {
                if (Tag == null) { return; }
                base.OnTuningChanged(args);
            }
        }

        /// <summary>
        /// Runs once per restart of the timer. Subclasses implementing IMakeupUpdater re-render
        /// their makeup, and the work area is repainted in every case.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (this is IMakeupUpdater)
            {
                ((IMakeupUpdater)this).Update(true, true);

            }
            WorkArea.Instance.Invalidate();
            timer.Stop();
        }

        /// <summary>
        /// Replaces any earlier list. In design mode the call is ignored and the list stays as it
        /// was.
        /// </summary>
        protected void SetRelatedContours(params string[] contours)
        {
            if (!DesignMode)
            {
                m_RelatedContours = contours;
            }
        }

        /// <summary>
        /// Restarts the timer when a visible slider sees one of its related outlines move. Names
        /// are trimmed and compared case-insensitively, so " lips " matches an outline named
        /// "Lips". Stop followed by Start resets the 1.5 s countdown, so a drag produces one update
        /// after movement pauses.
        /// </summary>
        private void workArea_ObjectDisplayRectChanged(object sender, ObjectDisplayRectChangedEventArgs args)
        {
            if (!DesignMode)
            {
                if (Visible)
                {
                    if (m_RelatedContours != null)
                    {
                        if (args.Object is Outline)
                        {
                            Outline outline = args.Object as Outline;
                            foreach (string s in m_RelatedContours)
                            {
                                if (s.Trim().ToUpper() == outline.Name.ToUpper())
                                {
                                    timer.Stop();
                                    timer.Start();
                                    break;
                                }
                            }
                        }
                    }

                }
            }

        }

        /// <summary>
        /// событие вызываеммое после того как прикладывается тот или иной стиль волос,
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void workArea_HarStyleLoaded(object sender, EventArgs e)
        {
            // After a hair style is applied, it refreshes each slider singleton whose makeup types
            // are present on the base layer. It calls Update(false, false) on them, and other
            // sliders are left alone.
            WorkArea wa = WorkArea.Instance;

            //Скин, Румяна, Губы, Контур губ, Брови, Тени, Подводка век, Ресницы

            if (wa != null && wa.HasFrontPhoto && wa.BaseLayer.HasMakeup)
            {
                // Nothing is refreshed without a work area, a front photo or makeup on the base
                // layer.
                MakeupCollection mc = wa.BaseLayer.Makeups;

                if (mc.Contains(Makeup.ElementType.SkinMakeup))
                {
                    SkinRenderSlider.Instance.Update(false, false);
                }

                if (mc.Contains(Makeup.ElementType.RightRouge) ||
                    mc.Contains(Makeup.ElementType.LeftRouge))
                {
                    RougeSlider.Instance.Update(false, false);
                }

                if (mc.Contains(Makeup.ElementType.Lips))
                {
                    LipsSlider.Instance.Update(false, false);
                }

                if (mc.Contains(Makeup.ElementType.LipsOutline))
                {
                    LipsOutlineSlider.Instance.Update(false, false);
                }

                if (mc.Contains(Makeup.ElementType.RightEyebrow) ||
                    mc.Contains(Makeup.ElementType.LeftEyebrow))
                {
                    EyebrowSlider.Instance.Update(false, false);
                }

                if (mc.Contains(Makeup.ElementType.LeftEyeshade) ||
                    mc.Contains(Makeup.ElementType.RightEyeshade))
                {
                    EyeshadeSlider.Instance.Update(false, false);
                }

                if (mc.Contains(Makeup.ElementType.LeftEyeline) ||
                    mc.Contains(Makeup.ElementType.RightEyelash))
                {
                    EyelinesSlider.Instance.Update(false, false);
                }

                if (mc.Contains(Makeup.ElementType.LeftEyelash) ||
                    mc.Contains(Makeup.ElementType.RightEyelash))
                {
                    EyelashesSlider.Instance.Update(false, false);
                }

            }
        }
    }
}
