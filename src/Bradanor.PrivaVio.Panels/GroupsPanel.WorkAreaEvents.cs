/*
 * Handles the groups panel's reactions to work-area events and to the colour-tuning dialog. Layer,
 * undo/redo, project and gender events reset or refresh panel state: combo selections and tags,
 * group buttons, filters and enabled controls. The colour button opens a single owned ColourerDlg.
 * That dialog's events recolour the active layer, restore the selected colour, or store the
 * layer's tuning in the custom_colors table, keyed by part and chosen colour. Two buttons export
 * the active part through openDlg, whose selection and init events drive a preview pane.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Collections;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Makeups;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Tools;
using Bradanor.PrivaVio.MarshalDialogs;
using System.Globalization;

namespace Bradanor.PrivaVio.Panels
{
    public partial class GroupsPanel : TransparentControl, ILocalizable, IWizardPage
    {
        /// <summary>
        /// Group kinds with explicit numeric values 0 to 20. Unknown is 99 and is the value
        /// m_eCurrentGroup is reset to when a project is created or loaded, meaning no group is
        /// current.
        /// </summary>
        public enum GroupType
        {
            HairsFemale = 0,
            HairsMale = 1,
            HairsChild = 2,
            HairPins = 3,
            Beards = 4,
            EarRings = 5,
            Glasses = 6,
            Eyebrow = 7,
            Hats = 8,
            LipsOutline = 9,
            EyeLash = 10,
            Lips = 11,
            Eyeshade = 12,
            Eyeline = 13,
            Lens = 14,
            Rouge = 15,
            NeckLaces = 16,
            Access = 17,
            Eyelid = 18,
            Skin = 19,
            Style = 20,
            Unknown = 99
        }

        #region event handlers
        /// <summary>
        /// Reacts to a change of active layer. The args must be an OnDeleteActiveLayer, since the
        /// cast throws otherwise. It refreshes the part-save buttons and the patterns. Unless the
        /// work area's Tag is set, it then reruns the undo/redo logic so the enables match the new
        /// layer.
        /// </summary>
        private void workArea_ActiveLayerChanged(object sender, EventArgs args)
        {
            // When Reason is true, both hair combos are tagged with 1 before their selection is
            // cleared, so the tag is already in place when the SelectedIndex change raises the
            // combos' change events. workArea_UndoRedo later clears only the palette combo's tag.
            if (((OnDeleteActiveLayer)args).Reason)
            {
                hairPaletteCombo.Tag = 1;
                hairColorCombo.Tag = 1;
                hairPaletteCombo.SelectedIndex = -1;
                hairColorCombo.SelectedIndex = -1;
            }

            saveAsPartBtn.Enabled = saveAsPartBtn2.Enabled = workArea.HasActiveLayer;
            LoadPatterns();
            if (workArea.Tag == null)
            {
                this.workArea_UndoRedo(sender, args);
            }
        }
        /// <summary>
        /// Recomputes control enables after undo or redo, using the shared WorkArea.Instance rather
        /// than the workArea field. With no instance, no front photo or no active layer it only
        /// calls SetEnables and leaves hairPaletteCombo.Tag as it was. Otherwise it clears that tag
        /// first, so SetEnables sees it cleared.
        /// </summary>
        private void workArea_UndoRedo(object sender, EventArgs e)
        {
            WorkArea wa = WorkArea.Instance;
            if (wa == null || !wa.HasFrontPhoto || !wa.HasActiveLayer)
            {
                this.SetEnables();
                return;
            }
            hairPaletteCombo.Tag = null;
            this.SetEnables();
        }
        /// <summary>
        /// Opens the colour-tuning dialog as a single instance: if the owning form already owns a
        /// ColourerDlg, that one is brought to front and no new one is made. Any exception from
        /// building or showing the dialog is reported through MessageShower instead of propagating.
        /// </summary>
        private void colorTuneBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Form myForm = this.FindForm();
                if (myForm != null)
                {
                    // look for existing instant
                    foreach (Form myFormChild in myForm.OwnedForms)
                    {
                        if (myFormChild is ColourerDlg)
                        {
                            myFormChild.BringToFront();
                            return;
                        }
                    }
                }
                // The new dialog is localized, owned by this form so the lookup above finds it
                // next time, and wired to the three handlers below before it is shown.
                ColourerDlg cdlg = new ColourerDlg();
                cdlg.Localize(Localizer.Instance);
                cdlg.Owner = myForm;
                // Places the dialog 2 pixels right of the work area parent's left edge, with its
                // bottom on the parent's bottom, both offset by the form's position. For example,
                // form at (100,50), parent Left 10 and Bottom 600, and dialog height 200 give
                // (112,450).
                cdlg.Location = new System.Drawing.Point(myForm.Location.X + workArea.Parent.Left + 2,
                    myForm.Location.Y + workArea.Parent.Bottom - cdlg.Height);
                cdlg.ColorChanged += new EventHandler(cdlg_ColorChanged);
                cdlg.StandartColorNeeded += new EventHandler(cdlg_StandartColorNeeded);
                cdlg.SaveBtnClicked += new EventHandler(cdlg_SaveBtnClicked);
                cdlg.Show();
                // Tells the work area whether a hair colour is chosen: the first argument is true
                // only when the colour combo has no selection.
                if (hairColorCombo.SelectedIndex != -1)
                {
                    workArea.OnColorComboChanged(false, false);
                }
                else
                {
                    workArea.OnColorComboChanged(true, false);
                }
            }
            catch (Exception ex)
            {
                MessageShower.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Resets the filter state, the current group and every group button to unpushed with a
        /// hand cursor, so a new project starts with no group chosen.
        /// </summary>
        private void workArea_NewProjectCreated(object sender, System.EventArgs e)
        {
            filtersShowed.Clear();
            filterStylesColorType = 0;
            filterHairsColorType = 0;
            m_eCurrentGroup = GroupType.Unknown;
            foreach (SkinButton button in m_buttonList)
            {
                button.Pushed = false;
                button.Cursor = HMCursors.HandCursor;
            }
        }

        /// <summary>
        /// Applies the same reset as for a new project after a project is loaded, so filters and
        /// pushed buttons from the previous project do not carry over.
        /// </summary>
        private void workArea_ProjectLoaded(object sender, System.EventArgs e)
        {
            filtersShowed.Clear();
            filterStylesColorType = 0;
            filterHairsColorType = 0;
            m_eCurrentGroup = GroupType.Unknown;
            foreach (SkinButton button in m_buttonList)
            {
                button.Pushed = false;
                button.Cursor = HMCursors.HandCursor;
            }
        }

        /// <summary>
        /// Gives every active layer the colour from GetSelectedColor and notifies the work area
        /// once per such layer. Unlike cdlg_ColorChanged, it does not stop at the first active
        /// layer and records no undo step.
        /// </summary>
        private void cdlg_StandartColorNeeded(object sender, System.EventArgs e)
        {
            foreach (IWAObject obj in workArea.Items)
            {
                if (obj is Layer && (obj as Layer).Active)
                {
                    (obj as Layer).ColorizedColor = GetSelectedColor();
                    workArea.OnColorComboChanged(false, true);
                }

            }
        }

        /// <summary>
        /// Applies the dialog's colour to the first active layer only, and does nothing without a
        /// front photo. The sender must be the ColourerDlg, since its SelectedColor is read
        /// directly.
        /// </summary>
        private void cdlg_ColorChanged(object sender, System.EventArgs e)
        {
            if (!workArea.HasFrontPhoto) return;

            ColourerDlg cdlg = sender as ColourerDlg;
            Color newColor = cdlg.SelectedColor;
            foreach (IWAObject obj in workArea.Items)
            {
                // AddUndo is called before ColorizedColor changes, so the undo step keeps the
                // colour the layer had before this change.
                if (obj is Layer && (obj as Layer).Active)
                {
                    (obj as Layer).AddUndo();
                    (obj as Layer).ColorizedColor = newColor;
                    // A hidden save button marks the colour as unsaved, and in that case no entry
                    // of the hair colour combo stays selected.
                    if (cdlg.IsSaveBtnVisible == false)
                    {
                        //несохраненный цвет
                        hairColorCombo.SelectedIndex = -1;
                    }
                    // Stops after the first active layer, so each colour change recolours one
                    // layer and adds one undo step.
                    break;
                }
            }
        }

        /// <summary>
        /// On a gender change, every item in the styles category view is set back to the Current
        /// state.
        /// </summary>
        private void Instance_GenderChanged(object sender, System.EventArgs e)
        {
            foreach (GroupsItem item in stylesCategoryView.Items)
            {
                item.GroupsItemState = GroupsItem.ItemState.Current;
            }
        }

        /// <summary>
        /// Exports the active part as an image. It requires an active layer whose file IsHMPFile
        /// accepts, and otherwise warns and returns. On OK, SaveAsPart receives the part path,
        /// rebuilt from the layer's DirName plus the file-name part of FileName, together with the
        /// chosen image path.
        /// </summary>
        private void saveActiveLayerAsPart_Click(object sender, EventArgs e)
        {
            Layer activeLayer = workArea.ActiveLayer;
            if (activeLayer == null)
            {
                MessageShower.ShowWarningOK(Localizer.Instance.GetString(XmlNodes.InfoNoLayerInProject));
                return;
            }
            if (!HMFilePart.IsHMPFile(activeLayer.LayerInfo.FileName))
            {
                MessageShower.ShowWarningOK(Localizer.Instance.GetString(XmlNodes.InfoLayerIsNotPart));
                return;
            }
            // The dialog starts in the AccessPath attribute of the Paths node from the localizer
            // data. It proposes the part's file name with a .png extension, so a part file named
            // ring01 suggests ring01.png.
            openDlg.InitialDirectory = Localizer.Instance.GetAttribute(XmlNodes.Paths, XmlAttributes.AccessPath).ToString();
            openDlg.FileName = Path.GetFileNameWithoutExtension(activeLayer.LayerInfo.FileName) + ".png";
            openDlg.Sizable = true;
            if (openDlg.ShowDialog() == DialogResult.OK)
            {
                string fileName = activeLayer.LayerInfo.DirName + '\\' + Path.GetFileName(activeLayer.LayerInfo.FileName);
                activeLayer.SaveAsPart(fileName, openDlg.FileName);
            }
        }

        private void hairPaletteLabel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Updates the preview pane when the selection in openDlg changes. A blank file name, or a
        /// right control that is not a PreviewPane, leaves the pane untouched.
        /// </summary>
        private void openDlg_SelectionChanged(object sender, EventArgs e)
        {
            PreviewPane pp = openDlg.RightControl as PreviewPane;
            if (openDlg.FileName.Trim() != "" && pp != null)
            {
                try
                {
                    // The source bitmap is disposed when the using block ends, while the pane
                    // shows the thumbnail resampled to the pane's size. The size text uses the
                    // invariant culture, giving for example "640 x 480".
                    using (Image image = new System.Drawing.Bitmap(openDlg.FileName))
                    {
                        Image thumb = DrawHelper.GetResampleThumb(image, pp.Size);
                        pp.SizeInfo = string.Format(CultureInfo.InvariantCulture, "{0} x {1}", image.Width, image.Height);
                        pp.pictureBox.Image = thumb;
                    }
                }
                catch (Exception)
                {
                    // Any file that cannot be loaded as a bitmap just empties the picture box
                    // instead of raising an error.
                    pp.pictureBox.Image = null;
                }
                
            }
        }

        /// <summary>
        /// Once openDlg has initialised, hides the preview pane's snapshot checkbox and size label.
        /// Without a PreviewPane it does nothing.
        /// </summary>
        private void openDlg_InitDone(object sender, EventArgs e)
        {
            PreviewPane pp = openDlg.RightControl as PreviewPane;

            if (pp == null) return;

            pp.ShowSnapshotCheckbox(false);
            pp.ShowSizeLabel(false);
        }
        /// <summary>
        /// Performs the same export as saveActiveLayerAsPart_Click, except that the access path is
        /// first made absolute with Path.GetFullPath. A relative setting is therefore resolved
        /// against the process's current directory before the dialog opens.
        /// </summary>
        private void replaceAccessButton_Click(object sender, EventArgs e)
        {
            Layer activeLayer = workArea.ActiveLayer;
            if (activeLayer == null)
            {
                MessageShower.ShowWarningOK(Localizer.Instance.GetString(XmlNodes.InfoNoLayerInProject));
                return;
            }

            if (!HMFilePart.IsHMPFile(activeLayer.LayerInfo.FileName))
            {
                MessageShower.ShowWarningOK(Localizer.Instance.GetString(XmlNodes.InfoLayerIsNotPart));
                return;
            }

            openDlg.InitialDirectory = Localizer.Instance.GetAttribute(XmlNodes.Paths, XmlAttributes.AccessPath).ToString();
            string full_path = Path.GetFullPath(openDlg.InitialDirectory);
            openDlg.InitialDirectory = full_path;
            openDlg.FileName = Path.GetFileNameWithoutExtension(activeLayer.LayerInfo.FileName) + ".png";
            openDlg.Sizable = true;

            if (openDlg.ShowDialog() == DialogResult.OK)
            {
                string fileName = activeLayer.LayerInfo.DirName + '\\' + Path.GetFileName(activeLayer.LayerInfo.FileName);
                activeLayer.SaveAsPart(fileName, openDlg.FileName);
            }
        }
        #endregion event handlers
        //применение цвета к парту
        private void cdlg_SaveBtnClicked(object sender, EventArgs e)
        {
            // Stores the active layer's tuning for the chosen colour, and needs a front photo and
            // an active layer. A colour ID of -1 means no colour is chosen, which only shows a
            // notice.
            if (!workArea.HasFrontPhoto || !workArea.HasActiveLayer) return;
            if (GetSelectedColorID() == -1)
            {
                MessageShower.ShowInformOK(XmlNodes.InfoColorIsNotChosen);
                return;
            }

            // Each active layer gets its own connection. Any failure inside is caught for that
            // layer and shown as an error, and the using block disposes the connection either way.
            foreach (IWAObject obj in workArea.Items)
            {
                if (obj is Layer && (obj as Layer).Active)
                {
                    using (OleDbConnection conn = new OleDbConnection(HMHelper.ConnectionString))
                    {
                        try
                        {
                            conn.Open();
                            using (OleDbCommand sqlComm = new OleDbCommand())
                            {
                                sqlComm.Connection = conn;
                                sqlComm.CommandType = CommandType.Text;
                                sqlComm.CommandText = " SELECT * FROM custom_colors";
                                // The whole custom_colors table is read into cc_table by Fill
                                // below. Rows are then changed or added in memory and written back
                                // by adapter.Update, which sends added rows through the insert
                                // command and modified rows through the update command.
                                DataTable cc_table = new DataTable("custom_colors");
                                OleDbDataAdapter adapter = new OleDbDataAdapter(sqlComm);
                                OleDbCommand sqlCommInsert = new OleDbCommand();
                                sqlCommInsert.Connection = conn;
                                sqlCommInsert.CommandText = "Insert into custom_colors (id,part_id,makeup_color_id,saturation,hue,"+
                                    "brightness,contrast,red,green,blue,UseStandartColor) values (@id,@part_id,@color_id,@saturation,@hue,"+
                                    "@brightness,@contrast,@red,@green,@blue,@useStandart) ";
                                adapter.InsertCommand = sqlCommInsert;
                                // OLE DB binds parameters by position, not by name, so each Add
                                // must follow the order of the placeholders in the insert
                                // statement. SourceColumn maps each parameter to the cc_table
                                // column whose value it takes.
                                OleDbParameter param = adapter.InsertCommand.Parameters.Add(new OleDbParameter("id", OleDbType.Integer));
                                param.SourceColumn = "id";
                                param = adapter.InsertCommand.Parameters.Add(new OleDbParameter("part_id", OleDbType.Integer));
                                param.SourceColumn = "part_id";
                                param = adapter.InsertCommand.Parameters.Add(new OleDbParameter("color_id", OleDbType.Integer));
                                param.SourceColumn = "makeup_color_id";
                                param = adapter.InsertCommand.Parameters.Add(new OleDbParameter("saturation", OleDbType.Integer));
                                param.SourceColumn = "saturation";
                                param = adapter.InsertCommand.Parameters.Add(new OleDbParameter("hue", OleDbType.Integer));
                                param.SourceColumn = "hue";
                                param = adapter.InsertCommand.Parameters.Add(new OleDbParameter("brightness", OleDbType.Integer));
                                param.SourceColumn = "brightness";
                                param = adapter.InsertCommand.Parameters.Add(new OleDbParameter("contrast", OleDbType.Integer));
                                param.SourceColumn = "contrast";
                                param = adapter.InsertCommand.Parameters.Add(new OleDbParameter("red", OleDbType.Integer));
                                param.SourceColumn = "red";
                                param = adapter.InsertCommand.Parameters.Add(new OleDbParameter("green", OleDbType.Integer));
                                param.SourceColumn = "green";
                                param = adapter.InsertCommand.Parameters.Add(new OleDbParameter("blue", OleDbType.Integer));
                                param.SourceColumn = "blue";
                                param = adapter.InsertCommand.Parameters.Add(new OleDbParameter("useStandart", OleDbType.Boolean));
                                param.SourceColumn = "UseStandartColor";

                                OleDbCommand sqlCommUpdate = new OleDbCommand();
                                sqlCommUpdate.Connection = conn;
                                sqlCommUpdate.CommandText = "Update custom_colors set  saturation=@saturation, hue=@hue, " +
                                    "brightness=@brightness, contrast=@contrast,  red=@red, green=@green, blue=@blue, UseStandartColor=@useStandart "+
                                    "where part_id=@part_id and makeup_color_id=@color_id";
                                adapter.UpdateCommand = sqlCommUpdate;
                                // For the same positional reason, the SET values are added first
                                // and part_id and color_id last, matching the WHERE clause at the
                                // end of the update text.
                                param = adapter.UpdateCommand.Parameters.Add(new OleDbParameter("saturation", OleDbType.Integer));
                                param.SourceColumn = "saturation";
                                param = adapter.UpdateCommand.Parameters.Add(new OleDbParameter("hue", OleDbType.Integer));
                                param.SourceColumn = "hue";
                                param = adapter.UpdateCommand.Parameters.Add(new OleDbParameter("brightness", OleDbType.Integer));
                                param.SourceColumn = "brightness";
                                param = adapter.UpdateCommand.Parameters.Add(new OleDbParameter("contrast", OleDbType.Integer));
                                param.SourceColumn = "contrast";
                                param = adapter.UpdateCommand.Parameters.Add(new OleDbParameter("red", OleDbType.Integer));
                                param.SourceColumn = "red";
                                param = adapter.UpdateCommand.Parameters.Add(new OleDbParameter("green", OleDbType.Integer));
                                param.SourceColumn = "green";
                                param = adapter.UpdateCommand.Parameters.Add(new OleDbParameter("blue", OleDbType.Integer));
                                param.SourceColumn = "blue";
                                param = adapter.UpdateCommand.Parameters.Add(new OleDbParameter("useStandart", OleDbType.Boolean));
                                param.SourceColumn = "UseStandartColor";
                                param = adapter.UpdateCommand.Parameters.Add(new OleDbParameter("part_id", OleDbType.Integer));
                                param.SourceColumn = "part_id";
                                param = adapter.UpdateCommand.Parameters.Add(new OleDbParameter("color_id", OleDbType.Integer));
                                param.SourceColumn = "makeup_color_id";
                                // Fill runs before sqlComm is reused below, because the adapter
                                // selects through that same command object and would follow its
                                // changed text.
                                adapter.Fill(cc_table);


                                // Looks up the part ID by the layer's file name without directory
                                // or extension. A missing row or a null value leaves cc_table
                                // unchanged, yet Update, the combo refresh and the applied notice
                                // below still run.
                                sqlComm.CommandText = "select part_id from parts where part_file_name=@path";
                                sqlComm.Parameters.Add(new OleDbParameter("path", 
                                    Path.GetFileNameWithoutExtension((obj as Layer).LayerInfo.FileName)));
                                object obj_id = sqlComm.ExecuteScalar();

                                if (obj_id != null && obj_id != System.DBNull.Value)
                                {
                                    int part_id = Convert.ToInt32(obj_id);
                                    // Finds an existing row for this part and colour; part 12 with
                                    // colour 5, for example, gives the filter part_id='12' and
                                    // makeup_color_id='5'. Only the first match is overwritten
                                    // with the layer's hue, saturation, brightness, contrast and
                                    // RGB shifts.
                                    string selectString = string.Format("part_id='{0}' and makeup_color_id='{1}'", Convert.ToInt32(obj_id), GetSelectedColorID());
                                    DataRow[] rows = cc_table.Select(selectString);
                                    if (rows.Length > 0)
                                    {
                                        rows[0]["hue"] = workArea.ActiveLayer.LayerInfo.Hue;
                                        rows[0]["saturation"] = workArea.ActiveLayer.LayerInfo.Saturation;
                                        rows[0]["brightness"] = workArea.ActiveLayer.LayerInfo.Brightness;
                                        rows[0]["contrast"] = workArea.ActiveLayer.LayerInfo.Contrast;
                                        rows[0]["red"] = workArea.ActiveLayer.LayerInfo.ShiftRed;
                                        rows[0]["green"] = workArea.ActiveLayer.LayerInfo.ShiftGreen;
                                        rows[0]["blue"] = workArea.ActiveLayer.LayerInfo.ShiftBlue;
                                        // UseStandartColor is true whenever the active layer's
                                        // ColorizedColor differs from Color.Empty.
                                        rows[0]["UseStandartColor"] = workArea.ActiveLayer.ColorizedColor != Color.Empty;
                                    }
                                    else
                                    {
                                        // A new row takes the next ID after the table's largest,
                                        // so a largest ID of 41 gives 42. On an empty table MAX
                                        // returns DBNull and the ID starts at 1.
                                        sqlComm.CommandText = " SELECT max(id) FROM custom_colors";
                                        obj_id = sqlComm.ExecuteScalar();
                                        int ID = obj_id != System.DBNull.Value ? Convert.ToInt32(obj_id) + 1 : 1;

                                        DataRow newrow = cc_table.NewRow();
                                        newrow["id"] = ID;
                                        newrow["part_id"] = part_id;
                                        newrow["hue"] = workArea.ActiveLayer.LayerInfo.Hue;
                                        newrow["saturation"] = workArea.ActiveLayer.LayerInfo.Saturation;
                                        newrow["brightness"] = workArea.ActiveLayer.LayerInfo.Brightness;
                                        newrow["contrast"] = workArea.ActiveLayer.LayerInfo.Contrast;
                                        newrow["red"] = workArea.ActiveLayer.LayerInfo.ShiftRed;
                                        newrow["green"] = workArea.ActiveLayer.LayerInfo.ShiftGreen;
                                        newrow["blue"] = workArea.ActiveLayer.LayerInfo.ShiftBlue;
                                        newrow["makeup_color_id"] = GetSelectedColorID();
                                        newrow["UseStandartColor"] = workArea.ActiveLayer.ColorizedColor != Color.Empty;

                                        cc_table.Rows.Add(newrow);
                                    }
                                }
                                adapter.Update(cc_table);
                                conn.Close();
                                // The swatch size is one and a half times the colour list's image
                                // size, using integer division: 16x16 gives 24x24, and 15x15 gives
                                // 22x22. The selected entry of the hair colour combo is then
                                // redrawn with the layer's stored tuning.
                                Size resSize = new Size(3 * colorList.ImageSize.Width / 2, 3 * colorList.ImageSize.Height / 2);
                                MakeupSlider.UpdateColorInCombo(hairColorCombo, hairColorCombo.SelectedIndex, resSize, workArea.ActiveLayer.LayerInfo.ShiftRed,
                                    workArea.ActiveLayer.LayerInfo.ShiftGreen, workArea.ActiveLayer.LayerInfo.ShiftBlue, workArea.ActiveLayer.LayerInfo.Hue,
                                    workArea.ActiveLayer.LayerInfo.Saturation, workArea.ActiveLayer.LayerInfo.Brightness,
                                    workArea.ActiveLayer.LayerInfo.Contrast);
                                MessageShower.ShowInformOK(XmlNodes.InfoTuningApplied);
                                // Requests a repaint of Instance once the stored colour and combo
                                // entry have changed.
                                Instance.Invalidate();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageShower.ShowError(ex.Message);
  
                        }
                    }
                }
            }
        }
    }
}
