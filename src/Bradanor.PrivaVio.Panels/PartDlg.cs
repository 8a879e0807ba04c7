/*
 * Lets the user file the active layer as a part: choose a part type, an id, a gender and checked
 * values of user parameters, then save the layer under a catalog folder. Load fills the combos
 * from the OleDb database. Choosing a part type proposes a fresh id. Committing a gender or
 * closing the value list writes parts and parts_info rows keyed on the id in templIdEdit, so that
 * text box is the state every handler shares. Closing asks whether to keep the work: Yes runs
 * GetFileName and then SaveData, and No deletes the parts row. The borderless form is moved by
 * dragging its panel and labels.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Text;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.MarshalDialogs;


namespace Bradanor.PrivaVio.Panels
{
    public partial class PartDlg : Form, IRelocate
    {
        /// <summary>
        /// The constructor only builds the controls. Database loading happens in the Load handler,
        /// so the combos are empty until the form is first shown.
        /// </summary>
        public PartDlg()
        {
            InitializeComponent();
        }

        #region Message handling
        /// <summary>
        /// The Win32 mouse-move message code, which PreFilterMessage compares each message against.
        /// </summary>
        private const int WM_MOUSEMOVE = 0x0200;
        /// <summary>
        /// Screen position of the cursor at the last drag step. Point.Empty means no drag is in
        /// progress, and both mat_MouseMove and PreFilterMessage test for it before moving the
        /// form.
        /// </summary>
        private Point m_prevPoint = Point.Empty;
        #endregion



        /// <summary>
        /// Runs when the part type changes. It reloads the user parameters linked to that part item
        /// through filters, clears any previously listed values, and proposes the next free part
        /// id.
        /// </summary>
        private void partCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The skinned combo's DataSource is a DataTable, so it needs no cast. It stays null
            // until PartDlg_Load assigns it, and the handler returns here until then.
            DataTable dt = partCombo.DataSource;
            if (dt == null || partCombo.SelectedItem == null) return;
            // Finds the row by its displayed name. Single quotes are doubled so the filter stays
            // valid, e.g. Men's becomes 'Men''s'.
            DataRow[] rows = dt.Select("part_item_name = '" + partCombo.SelectedItem.ToString().Replace("'", "''") + "'");
            if (rows.Length == 0) return;

            // Declared outside the try so that finally can close it. Fill opens and closes a
            // closed connection by itself, while the MAX query further down needs the explicit
            // Open.
            OleDbConnection connection = null;
            try
            {
                connection = new OleDbConnection(HMHelper.ConnectionString);

                string sqlSelect;

                // Walks part item to filter_part_items to filters to filter_parameters to
                // user_parameters. DISTINCT lists a parameter once even when several filters link
                // it to the same part item.
                sqlSelect = "SELECT DISTINCT user_parameters.*";
                sqlSelect += " FROM user_parameters INNER JOIN ((filters INNER JOIN filter_parameters ON filters.filter_id = filter_parameters.filter_id) INNER JOIN filter_part_items ON filters.filter_id = filter_part_items.filter_id) ON user_parameters.user_parameter_id = filter_parameters.user_parameter_id";
                sqlSelect += " WHERE filter_part_items.part_item_id = ?";
                DataTable dataTable = new DataTable();
                using (OleDbDataAdapter dataAdapter = new OleDbDataAdapter(sqlSelect, connection))
                {
                    // OleDb binds ? placeholders by position, so the parameter name is only a
                    // label. The value is the part_item_id of the row matched above.
                    dataAdapter.SelectCommand.Parameters.Add("@filter_part_items.part_item_id", OleDbType.Integer).Value = rows[0]["part_item_id"];
                    dataAdapter.Fill(dataTable);
                }

                // Both lists are emptied so the parameters and checked values of the previous part
                // type do not linger.
                usrParamCombo.Items.Clear();
                paramValuesCombo.Items.Clear();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // Names are added in row order, and the table is kept as DataSource so that
                    // later handlers can map a selected name back to its user_parameter_id through
                    // Select.
                    usrParamCombo.Items.Add(dataTable.Rows[i]["user_parameter"]);
                }
                usrParamCombo.DataSource = dataTable;

                // The connection is opened only now because the scalar command below needs an open
                // connection.
                connection.Open();
                {
                    int nextEditId = 0;
                    sqlSelect = "SELECT MAX(part_id) FROM parts";
                    using (OleDbCommand cmd = new OleDbCommand(sqlSelect, connection))
                    {
                        object result = cmd.ExecuteScalar();
                        if (result != DBNull.Value && result != null)
                        {
                            // The next id is one past the largest part_id but never below 70000.
                            // For example, MAX 65000 gives 70000 and MAX 71234 gives 71235.
                            nextEditId = Math.Max(70000, Convert.ToInt32(result) + 1);
                        }
                        else
                        {
                            // An empty parts table makes MAX return DBNull, so numbering starts at
                            // 70000.
                            nextEditId = 70000;
                        }
                    }
                    // Setting the text raises templIdEdit_TextChanged, which enables the gender
                    // and parameter combos.
                    templIdEdit.Text = nextEditId.ToString();
                }
            }
            catch (Exception)
            {
                
            }
            finally
            {
                // Runs whether or not a query threw, so the connection opened above is closed on
                // every path.
                if (connection != null) connection.Close();
            }
        }

        /// <summary>
        /// Keeps the save dialog's preview current. Each time the selected file changes, it loads
        /// that file and shows a thumbnail and the pixel size in the PreviewPane that the designer
        /// set as the dialog's right-hand control.
        /// </summary>
        private void saveDlg_SelectionChanged(object sender, EventArgs e)
        {
            ExFileDialog exDlg = sender as ExFileDialog;
            PreviewPane pane = exDlg.RightControl as PreviewPane;
            // Does nothing when the name is blank or the right control is not a PreviewPane, and
            // the previous preview then stays.
            if (exDlg.FileName.Trim() != "" && pane != null)
            {
                try
                {
                    // The loaded image is disposed at the end of the using block, and only the
                    // result of GetResampleThumb is handed to the picture box.
                    using (Image img = HMImageLoader.ImageFromFile(exDlg.FileName))
                    {
                        Image thumb = DrawHelper.GetResampleThumb(img, pane.Size);
                        pane.pictureBox.Image = thumb;
                        // Shows the size of the source image, not of the thumbnail, e.g. "1024 x
                        // 768".
                        pane.SizeInfo = string.Format("{0} x {1}", img.Width, img.Height);
                    }
                }
                catch (Exception)
                {
                    // A file that fails to load clears the preview rather than leaving the last
                    // image on screen.
                    pane.pictureBox.Image = null;
                }
            }
        }

        /// <summary>
        /// First applies localized skins, texts and panel colors, then fills the part,
        /// user-parameter and gender combos from the database.
        /// </summary>
        private void PartDlg_Load(object sender, EventArgs e)
        {
            // Without a Localizer, the designer's default images, English texts and colors stay in
            // place.
            if (Localizer.Instance != null)
            {
                Localizer local = Localizer.Instance;
                closeBtn.NormalSkin = local.GetImage(XmlNodes.BtnClose);
                closeBtn.ActiveSkin = local.GetImage(XmlNodes.BtnClose, XmlAttributes.active);
                closeBtn.PressedSkin = local.GetImage(XmlNodes.BtnClose, XmlAttributes.clicked);
                closeBtn.Text = local.GetString(XmlNodes.BtnClose);

                smallCloseBtn.NormalSkin = local.GetImage(XmlNodes.btn_close);
                smallCloseBtn.ActiveSkin = local.GetImage(XmlNodes.btn_close, XmlAttributes.active);
                smallCloseBtn.PressedSkin = local.GetImage(XmlNodes.btn_close, XmlAttributes.clicked);

                captionLabel.Text = local.GetString(XmlNodes.SaveAsPart);
                infoText.Text = local.GetString(XmlNodes.PartInfo1);

                idLabel.Text = local.GetString(XmlNodes.PartId);
                typeLabel.Text = local.GetString(XmlNodes.PartTypeInfo);
                catLabel.Text = local.GetString(XmlNodes.Gender);
                usrParamLabel.Text = local.GetString(XmlNodes.UserParameter);

                gradientPanel.StartColor = local.GetColor(XmlNodes.Panels, XmlAttributes.StartColor);
                gradientPanel.EndColor = local.GetColor(XmlNodes.Panels, XmlAttributes.EndColor);
            }

            try
            {


                // One connection, command and adapter serve three queries in turn. The adapter was
                // built on cmd, so each Fill runs whatever CommandText and Parameters are set just
                // before it.
                using (OleDbConnection cn = new OleDbConnection(HMHelper.ConnectionString))
                {
                    cn.Open();
                    using (OleDbCommand cmd = new OleDbCommand(string.Empty, cn))
                    {
                        using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                        {
                            cmd.CommandText = "SELECT * FROM part_items";
                            DataTable dt = new DataTable();
                            adapter.Fill(dt);

                            int i;
                            for (i = 0; i < dt.Rows.Count; i++)
                            {
                                // Items are added in row order, so SelectedIndex equals the row
                                // index in this table. PartItemId relies on that.
                                partCombo.Items.Add(dt.Rows[i]["part_item_name"]);
                            }
                            partCombo.DataSource = dt;

                            cmd.CommandText = "SELECT * FROM user_parameters";
                            DataTable dataTable = new DataTable();
                            adapter.Fill(dataTable);
                            int j;
                            for (j = 0; j < dataTable.Rows.Count; j++)
                            {
                                usrParamCombo.Items.Add(dataTable.Rows[j]["user_parameter"]);
                            }
                            // This full list lasts only until a part type is chosen.
                            // partCombo_SelectedIndexChanged then replaces it with the parameters
                            // linked to that type.
                            usrParamCombo.DataSource = dataTable;

                            // The user_parameter_id holding the gender values is read from the
                            // localization data. When the attribute is absent, the gender combo
                            // stays empty.
                            object id = Localizer.Instance.GetAttribute(XmlNodes.gender, XmlAttributes.id);
                            if (id != null)
                            {
                                cmd.CommandText = "SELECT * FROM user_parameter_values WHERE user_parameter_id = ?";
                                // This parameter is added to the command that the adapter reuses.
                                // It is the last query, so nothing clears the parameter afterward.
                                cmd.Parameters.Add("@user_parameter_id", OleDbType.Integer).Value = id;
                                DataTable dt_gender = new DataTable();
                                adapter.Fill(dt_gender);
                                for (int i_gender = 0; i_gender < dt_gender.Rows.Count; i_gender++)
                                {
                                    // Values are listed in row order. GenderId reads this table by
                                    // SelectedIndex, and GetFileName turns the same index into a
                                    // hair subtype.
                                    genderCombo.Items.Add(dt_gender.Rows[i_gender]["value_name"]);
                                }
                                genderCombo.DataSource = dt_gender;
                            }
                        }
                    }
                    cn.Close();
                }
            }
            catch (System.Exception)
            {
                
            }
        }

        /// <summary>
        /// Any non-blank id enables the three combos, and clearing the id disables them again,
        /// since each of them writes rows keyed on this id.
        /// </summary>
        private void templIdEdit_TextChanged(object sender, EventArgs e)
        {
            genderCombo.Enabled = usrParamCombo.Enabled = paramValuesCombo.Enabled = templIdEdit.Text.Trim().Length > 0;
        }

        /// <summary>
        /// Before focus leaves the id box, checks whether the id already exists in parts and asks
        /// whether to keep it. Answering No cancels validation, which keeps focus in the box.
        /// </summary>
        private void templIdEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A blank id only re-selects the box. It does not set e.Cancel, so focus can still
            // move on.
            if (templIdEdit.Text.Trim().Length == 0)
            {
                templIdEdit.Select();
                return;
            }
            using (OleDbConnection connection = new OleDbConnection(HMHelper.ConnectionString))
            {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(string.Empty, connection))
                {
                    command.CommandText = "SELECT COUNT(part_id) FROM parts WHERE part_id = ?";
                    // The text goes into an Integer parameter. The designer sets OnlyDigits on
                    // this box.
                    command.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
                    object result = command.ExecuteScalar();
                    if (result != null && Convert.ToInt32(result) > 0)
                    {
                        // Answering Yes keeps the existing id, so later edits rewrite that part's
                        // rows.
                        DialogResult dlgRes = MessageShower.ShowInformYesNo1(XmlNodes.PartItemExistMsg);
                        if (dlgRes == DialogResult.No)
                        {
                            e.Cancel = true;
                        }
                    }
                }
                connection.Close();
            }
        }

        /// <summary>
        /// With a blank id the form closes without asking. Otherwise Yes saves through a file
        /// dialog, No deletes the parts row for the id, and Cancel keeps the dialog open.
        /// </summary>
        private void PartDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (templIdEdit.Text.Trim() == string.Empty) return;
            string fileName = string.Empty;
            DialogResult res = MessageShower.ShowWarningYesNoCancel(XmlNodes.SaveDataMsg);
            switch (res)
            {
                case DialogResult.Yes:
                    // Dismissing the file dialog cancels the close and returns the user to the
                    // form. DialogResult.None, given when there is no active layer, lets the close
                    // go ahead with no file, because fileName stays empty.
                    e.Cancel = DialogResult.Cancel == this.GetFileName(out fileName);
                    break;
                case DialogResult.No:
                    // Only the parts table is touched by this delete. parts_info rows written by
                    // the combo handlers are not removed here.
                    using (OleDbConnection connection = new OleDbConnection(HMHelper.ConnectionString))
                    {
                        connection.Open();
                        using (OleDbCommand command = new OleDbCommand(string.Empty, connection))
                        {
                            command.CommandText = "DELETE FROM parts WHERE part_id = ?";
                            command.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
                            command.ExecuteNonQuery();
                        }
                        connection.Close();
                    }
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
                default:
                    break;
            }
            // Saving happens only after Yes with a chosen file. After No or Cancel, fileName is
            // still empty.
            if (!e.Cancel && fileName != string.Empty)
            {
                SaveData(fileName);
            }
        }

        /// <summary>
        /// Offers a save dialog for the active layer in a catalog folder derived from the part item
        /// and the gender. Returns OK with the chosen path, Cancel when dismissed, or None when
        /// there is no active layer.
        /// </summary>
        private DialogResult GetFileName(out string fileName)
        {
            WorkArea workArea = WorkArea.Instance;
            fileName = string.Empty;
            if (workArea != null && workArea.HasActiveLayer)
            {
                // This preset name survives only when the dialog is cancelled, and the caller then
                // cancels the close without saving.
                fileName = Path.GetFileNameWithoutExtension(workArea.ActiveLayer.LayerInfo.FileName);
                // The part info is built from the selected part item id, and the catalog path
                // below is derived from it.
                SPartInfo sPart = new SPartInfo((int)PartItemId);
                if (sPart.IsHair())
                {
                    // For hair parts, the subtype is the gender index plus one. Index 0 gives 1,
                    // and no selection (SelectedIndex -1) gives 0.
                    sPart.subtype[0] = genderCombo.SelectedIndex + 1;
                }
                // Away from the server, the part is flagged as a user part, and that flag feeds
                // the catalog path lookup.
                if (!HMHelper.isServer()) sPart.user_part = true;
                string defPath = HMFilePart.CatalogFromPart(sPart, false, sPart.user_part, false);
                // The folder is created in advance so the dialog can open inside it.
                if (!Directory.Exists(defPath))
                {
                    Directory.CreateDirectory(defPath);
                }

                saveDlg.Title = Localizer.Instance.GetString(XmlNodes.SavePart);
                saveDlg.InitialDirectory = defPath;
                saveDlg.Filter = Localizer.Instance.GetString(XmlNodes.HmPartFilter);
                string lname = workArea.ActiveLayer.LayerInfo.FileName;
                // Suggests the layer's base name with .hmp inside the catalog folder, e.g. a layer
                // file hair.png becomes defPath\hair.hmp. An unnamed layer gets the localized
                // NoName text plus .hmp.
                if (lname != string.Empty)
                {
                    lname = defPath + "\\" + Path.GetFileNameWithoutExtension(lname) + ".hmp";
                    saveDlg.FileName = lname;
                }
                else
                {
                    saveDlg.FileName = Localizer.Instance.GetString(XmlNodes.NoName) + ".hmp";
                }

                // Re-shows the dialog while the confirm-overwrite item is available and the chosen
                // file already exists. The user must pick a new name or cancel.
                while (true)
                {

                    if (saveDlg.ShowDialog() == DialogResult.OK)
                    {
                        fileName = saveDlg.FileName;

                        // When that item is not available, an existing file is accepted as is.
                        if (HMHelper.ItemIsAvailable(XmlNodes.ConfirmOverwrite))
                        {
                            if (File.Exists(fileName))
                            {
                                MessageShower.ShowInformOK(XmlNodes.FileExisting);
                                continue;
                            }
                        }
                        return DialogResult.OK;//OK(Yes)
                    }
                    return DialogResult.Cancel;
                }
            }
            else
            {
                return DialogResult.None;
            }
        }

        /// <summary>
        /// Writes or updates the parts row for the current id with the chosen file name (without
        /// extension), then saves the active layer to that file. An error is shown; a failure part
        /// way can leave the row written without the file.
        /// </summary>
        private void SaveData(string fileName)
        {
            try
            {
                using (OleDbConnection connection = new OleDbConnection(HMHelper.ConnectionString))
                {
                    connection.Open();
                    using (OleDbCommand command = new OleDbCommand(string.Empty, connection))
                    {
                        // With a non-blank id, writes the row, saves the layer and breaks. With a
                        // blank id, fills the box from MAX(part_id)+1 and goes round again with
                        // that id.
                        while (true)
                        {
                            if (templIdEdit.Text.Trim() != string.Empty)
                            {
                                StringBuilder sql = new StringBuilder();
                                sql.Append("SELECT COUNT(part_id) FROM parts WHERE part_id = ?");
                                command.Parameters.Clear();
                                command.CommandText = sql.ToString();
                                command.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
                                // The existence count decides between updating the row and
                                // inserting a new one.
                                object result = command.ExecuteScalar();
                                command.Parameters.Clear();

                                sql.Remove(0, sql.Length);
                                if (result != null && Convert.ToInt32(result) > 0)
                                {
                                    // OleDb matches parameters to markers by the order they are
                                    // added, not by the @ names written in the SQL.
                                    sql.Append("UPDATE parts SET");
                                    sql.Append(" part_id = @part_id,");
                                    sql.Append(" part_item_id = @part_item_id,");
                                    sql.Append(" part_file_name = @part_file_name");
                                    sql.Append(" WHERE part_id = @part_id");
                                    
                                }
                                else
                                {
                                    sql.Append("INSERT INTO parts(part_id, part_item_id, part_file_name)");
                                    sql.Append(" VALUES (@part_d, @part_item_id, @part_file_name)");
                                }

                                command.CommandText = sql.ToString();
                                command.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
                                command.Parameters.Add("@part_item_id", OleDbType.Integer).Value = PartItemId;
                                // Only the bare name is stored, e.g. a path ending in hair.hmp is
                                // stored as hair.
                                command.Parameters.Add("@part_file_name", OleDbType.VarWChar).Value = Path.GetFileNameWithoutExtension(fileName);
                                command.ExecuteNonQuery();

                                if (WorkArea.Instance.HasActiveLayer)
                                {
                                    Layer layer = WorkArea.Instance.ActiveLayer;
                                    // The layer's part type is set to the selected part item
                                    // before writing, so the file carries the same type as the
                                    // database row.
                                    layer.LayerInfo.PartInfo.type = (int)PartItemId;
                                    layer.SaveAsPart(fileName);
                                }

                                if (command.Transaction != null)
                                {
                                    command.Transaction.Commit();
                                }
                                break;
                            }

                            command.Parameters.Clear();
                            command.CommandText = "SELECT MAX(part_id)+1 FROM parts";
                            object newId = command.ExecuteScalar();
                            templIdEdit.Text = newId.ToString();
                        }
                    }
                    connection.Close();
                }
            }
            catch (System.Exception ex)
            {
                MessageShower.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// The part_item_id of the selected part type, read from partCombo's table at
        /// SelectedIndex, which matches the row order built in Load. It is a boxed 0 when nothing
        /// is selected.
        /// </summary>
        private object PartItemId
        {
            get
            {
                if (partCombo.SelectedItem != null)
                {
                    DataTable dt = partCombo.DataSource;
                    return dt.Rows[partCombo.SelectedIndex]["part_item_id"];
                }
                else return 0;
            }
        }

        /// <summary>
        /// The user_parameter_value_id of the selected gender, read from genderCombo's table at
        /// SelectedIndex, or 0 with no selection.
        /// </summary>
        private object GenderId
        {
            get
            {
                if (genderCombo.SelectedItem != null)
                {
                    DataTable dt = genderCombo.DataSource;
                    return dt.Rows[genderCombo.SelectedIndex]["user_parameter_value_id"];
                }
                return 0;
            }
        }

        /// <summary>
        /// When the checked-value list closes with changes, rewrites the selected parameter's
        /// parts_info rows for the current id. It makes sure a parts row exists, deletes the old
        /// values of that parameter, and inserts one row per checked box.
        /// </summary>
        private void paramValuesCombo_DropUp(object sender, EventArgs e)
        {
            try
            {
                // Nothing is written when no parameter is selected or when no box was toggled
                // since the list opened.
                if (usrParamCombo.SelectedItem == null || !paramValuesCombo.IsChanged) return;
                DataTable dt = usrParamCombo.DataSource;
                // Maps the selected name back to its row to get the user_parameter_id.
                DataRow[] rows = dt.Select(string.Format("user_parameter = '{0}'", usrParamCombo.SelectedItem.ToString().Replace("'", "''")));

                using (OleDbConnection connection = new OleDbConnection(HMHelper.ConnectionString))
                {
                    connection.Open();
                    using (OleDbCommand command = new OleDbCommand(string.Empty, connection))
                    {
                        if (rows.Length > 0)
                        {
                            command.CommandText = "SELECT COUNT(part_id) FROM parts WHERE part_id = ?";
                            command.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
                            object result = command.ExecuteScalar();
                            // Inserts a parts row with an empty file name so the id exists before
                            // parts_info rows are added. SaveData later fills in the real name.
                            if (result == null || Convert.ToInt32(result) == 0)
                            {
                                command.CommandText = "INSERT INTO parts(part_id, part_item_id, part_file_name)";
                                command.CommandText += " VALUES (@part_id, @part_item_id, @part_file_name)";
                                command.Parameters.Clear();
                                command.Parameters.Add("@part_id", OleDbType.Integer).Value = Convert.ToInt32(templIdEdit.Text);
                                command.Parameters.Add("@part_item_id", OleDbType.Integer).Value = PartItemId;
                                command.Parameters.Add("@part_file_name", OleDbType.WChar).Value = string.Empty;
                                command.ExecuteNonQuery();
                            }

                            command.Parameters.Clear();

                            // The delete runs in its own committed transaction. It is limited to
                            // values of this one parameter, so rows for other parameters, such as
                            // gender, survive.
                            command.Transaction = connection.BeginTransaction();
                            command.CommandText = "DELETE FROM parts_info WHERE part_id = ? AND user_parameter_value_id IN (SELECT user_parameter_value_id FROM user_parameter_values WHERE user_parameter_id = ?)";
                            command.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
                            command.Parameters.Add("@user_parameter_id", OleDbType.Integer).Value = rows[0]["user_parameter_id"];
                            command.ExecuteNonQuery();
                            command.Transaction.Commit();
                            command.Transaction = null;

                            command.Parameters.Clear();
                            // The next part_info_id is MAX+1, and an empty table gives DBNull,
                            // which becomes 0.
                            command.CommandText = "SELECT MAX(part_info_id)+1 FROM parts_info";
                            object part_info_id = command.ExecuteScalar();
                            if (part_info_id == DBNull.Value) part_info_id = 0;

                            try
                            {
                                // For part ids of 70000 or more, or an id that does not parse, the
                                // counter is raised to at least 300000. For example, 1500 becomes
                                // 300000, while 300012 stays.
                                if (Convert.ToInt32(templIdEdit.Text) >= 70000)
                                {
                                    part_info_id = Math.Max((int)part_info_id, 300000);
                                }
                            }
                            catch (Exception)
                            {
                                part_info_id = Math.Max((int)part_info_id, 300000);
                            }

                            // For each checked box, looks up its value id by text within this
                            // parameter and inserts a row with consecutive ids. Two checks
                            // starting at 300000 use 300000 and 300001.
                            for (int i = 0; i < paramValuesCombo.Items.Count; i++)
                            {
                                CheckBox cb = paramValuesCombo.Items[i] as CheckBox;
                                if (cb.Checked)
                                {
                                    command.Parameters.Clear();
                                    command.CommandText = "SELECT user_parameter_value_id FROM user_parameter_values WHERE value_name = ? AND user_parameter_id = ?";
                                    command.Parameters.Add("@value_name", OleDbType.VarWChar).Value = cb.Text;
                                    command.Parameters.Add("@user_parameter_id", OleDbType.Integer).Value = rows[0]["user_parameter_id"];
                                    object id = command.ExecuteScalar();
                                    command.Parameters.Clear();

                                    command.CommandText = "INSERT INTO parts_info(part_info_id, part_id, user_parameter_value_id)";
                                    command.CommandText += " VALUES(@part_info_id, @part_id, @user_parameter_value_id)";
                                    command.Parameters.Add("@part_info_id", OleDbType.Integer).Value = part_info_id;
                                    command.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
                                    command.Parameters.Add("@user_parameter_value_id", OleDbType.Integer).Value = id;
                                    command.ExecuteNonQuery();
                                    part_info_id = (int)part_info_id + 1;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                
            }
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// On a committed gender choice, follows the same steps as the value list: ensure a parts
        /// row exists, replace the gender parameter's rows, and insert one row for the chosen
        /// value.
        /// </summary>
        private void genderCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (genderCombo.SelectedItem == null) return;
                DataTable dt = genderCombo.DataSource;
                // The row found here supplies the user_parameter_id whose old parts_info rows are
                // replaced.
                DataRow[] rows = dt.Select(string.Format("value_name = '{0}'", genderCombo.SelectedItem.ToString().Replace("'", "''")));

                using (OleDbConnection connection = new OleDbConnection(HMHelper.ConnectionString))
                {
                    connection.Open();
                    using (OleDbCommand command = new OleDbCommand(string.Empty, connection))
                    {
                        if (rows.Length > 0)
                        {
                            command.CommandText = "SELECT COUNT(part_id) FROM parts WHERE part_id = ?";
                            command.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
                            object result = command.ExecuteScalar();
                            if (result == null || Convert.ToInt32(result) == 0)
                            {
                                command.CommandText = "INSERT INTO parts(part_id, part_item_id, part_file_name)";
                                command.CommandText += " VALUES (@part_id, @part_item_id, @part_file_name)";
                                command.Parameters.Clear();
                                command.Parameters.Add("@part_id", OleDbType.Integer).Value = Convert.ToInt32(templIdEdit.Text);
                                command.Parameters.Add("@part_item_id", OleDbType.Integer).Value = PartItemId;
                                command.Parameters.Add("@part_file_name", OleDbType.WChar).Value = string.Empty;
                                command.ExecuteNonQuery();
                            }

                            command.Parameters.Clear();
                            command.Transaction = connection.BeginTransaction();
                            // Removes every earlier value of the gender parameter for this part,
                            // so only the new selection remains.
                            command.CommandText = "DELETE FROM parts_info WHERE part_id = ? AND user_parameter_value_id IN (SELECT user_parameter_value_id FROM user_parameter_values WHERE user_parameter_id = ?)";
                            command.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
                            command.Parameters.Add("@user_parameter_id", OleDbType.Integer).Value = rows[0]["user_parameter_id"];
                            command.ExecuteNonQuery();
                            command.Transaction.Commit();
                            command.Transaction = null;

                            command.Parameters.Clear();
                            command.CommandText = "SELECT MAX(part_info_id)+1 FROM parts_info";
                            object part_info_id = command.ExecuteScalar();
                            if (part_info_id == DBNull.Value) part_info_id = 0;

                            try
                            {
                                if (Convert.ToInt32(templIdEdit.Text) >= 70000)
                                {
                                    part_info_id = Math.Max((int)part_info_id, 300000);
                                }
                            }
                            catch (Exception)
                            {
                                part_info_id = Math.Max((int)part_info_id, 300000);
                            }
                            // GenderId reads the value id by SelectedIndex. The row found above is
                            // used only for its parameter id.
                            object id = GenderId;

                            command.Parameters.Clear();
                            command.CommandText = "INSERT INTO parts_info(part_info_id, part_id, user_parameter_value_id)";
                            command.CommandText += " VALUES(@part_info_id, @part_id, @user_parameter_value_id)";
                            command.Parameters.Add("@part_info_id", OleDbType.Integer).Value = part_info_id;
                            command.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
                            command.Parameters.Add("@user_parameter_value_id", OleDbType.Integer).Value = id;
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                
            }
        }

        /// <summary>
        /// Rebuilds the checkbox list for the chosen parameter. It adds one unchecked box per
        /// value, then checks those already linked to the current id in parts_info.
        /// </summary>
        private void usrParamCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (usrParamCombo.SelectedItem == null) return;
                // The list is cleared and repainted before querying, so a failed query leaves it
                // empty rather than showing another parameter's values.
                paramValuesCombo.Items.Clear();
                paramValuesCombo.Invalidate();
                using (OleDbConnection connection = new OleDbConnection(HMHelper.ConnectionString))
                {
                    connection.Open();
                    using (OleDbCommand command = new OleDbCommand(string.Empty, connection))
                    {
                        command.Parameters.Clear();

                        command.CommandText = "SELECT user_parameter_values.value_name";
                        command.CommandText += " FROM user_parameters INNER JOIN user_parameter_values ON user_parameters.user_parameter_id = user_parameter_values.user_parameter_id";
                        command.CommandText += " WHERE user_parameters.user_parameter = ?";
                        // The parameter is matched by its display name, not by its id.
                        command.Parameters.Add("@user_parameters.user_parameter", OleDbType.VarWChar).Value = usrParamCombo.SelectedItem;
                        using (OleDbDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                CheckBox cb = new CheckBox();
                                cb.Text = reader["value_name"].ToString();
                                paramValuesCombo.Items.Add(cb);
                            }
                            reader.Close();
                        }

                        {
                            StringBuilder sqlSelect = new StringBuilder();
                            sqlSelect.Append("SELECT user_parameter_values.value_name, user_parameters.user_parameter");
                            sqlSelect.Append(" FROM (user_parameters INNER JOIN user_parameter_values ON user_parameters.user_parameter_id = user_parameter_values.user_parameter_id) INNER JOIN parts_info ON user_parameter_values.user_parameter_value_id = parts_info.user_parameter_value_id");
                            sqlSelect.Append(" WHERE user_parameters.user_parameter = ? AND parts_info.part_id = ?");

                            command.Parameters.Clear();

                            command.CommandText = sqlSelect.ToString();
                            command.Parameters.Add("@user_parameters.user_parameter", OleDbType.VarWChar).Value = usrParamCombo.SelectedItem.ToString();
                            command.Parameters.Add("@parts_info.part_id", OleDbType.Integer).Value = templIdEdit.Text;
                            using (OleDbDataReader reader = command.ExecuteReader())
                            {
                                // Each stored value checks the first box with the same text.
                                // Stored values with no matching box are ignored.
                                while (reader.Read())
                                {
                                    for (int i = 0; i < paramValuesCombo.Items.Count; i++)
                                    {
                                        CheckBox cb = paramValuesCombo.Items[i] as CheckBox;
                                        if (cb.Text == reader["value_name"].ToString())
                                        {
                                            cb.Checked = true;
                                            break;
                                        }
                                    }
                                }
                                reader.Close();
                            }
                        }

                    }
                    connection.Close();
                }
            }
            catch (System.Exception)
            {}
        }

        /// <summary>
        /// Left empty. The gradient panel, docked to fill the form, does the drawing.
        /// </summary>
        private void PartDlg_Paint(object sender, PaintEventArgs pe)
        {
        }

        /// <summary>
        /// Passing true also repaints child controls when the dialog regains focus.
        /// </summary>
        private void PartDlg_Activated(object sender, EventArgs e)
        {
            this.Invalidate(true);
        }

        private void paramValuesCombo_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        #region Drag Forms
        /// <summary>
        /// Pressing on the form, the panel or a label starts a drag. It records the cursor's screen
        /// position and shows the move cursor.
        /// </summary>
        private void mat_MouseDown(object sender, MouseEventArgs e)
        {
            this.Cursor = HMCursors.SizeAllCursor;
            m_prevPoint = Cursor.Position;
        }

        /// <summary>
        /// Releasing ends the drag. Resetting to Point.Empty makes later moves do nothing.
        /// </summary>
        private void mat_MouseUp(object sender, MouseEventArgs e)
        {
            this.Cursor = HMCursors.DefaultCursor;
            m_prevPoint = Point.Empty;
        }

        /// <summary>
        /// Moves the form by the cursor's screen delta since the last event. For example, from
        /// (100,200) to (105,190) moves it 5 right and 10 up. Using screen coordinates means moving
        /// the form under the cursor does not change the delta.
        /// </summary>
        private void mat_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.m_prevPoint != Point.Empty)
            {
                Point currPoint = Cursor.Position;
                int deltaX = currPoint.X - m_prevPoint.X;
                int deltaY = currPoint.Y - m_prevPoint.Y;
                Point po = this.DesktopLocation;
                po.Offset(deltaX, deltaY);
                DesktopLocation = po;
                m_prevPoint = Cursor.Position;

            }

        }

        /// <summary>
        /// Message-filter form of the drag. During a drag, a mouse-move message moves the form and
        /// returns true, which consumes it. Every other message returns false and is passed on.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {

            if (m.Msg == WM_MOUSEMOVE)
            {
                if (m_prevPoint != Point.Empty)
                {
                    Point currPoint = Cursor.Position;
                    int deltaX = currPoint.X - m_prevPoint.X;
                    int deltaY = currPoint.Y - m_prevPoint.Y;
                    Point po = this.Location;
                    po.Offset(deltaX, deltaY);
                    Location = po;
                    m_prevPoint = currPoint;
                    return true;
                }
            }
            return false;
        }
        #endregion

        private void PartDlg_Closed(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clips the form to a rounded rectangle with 7-pixel corner ellipses. A zero width or
        /// height skips region creation.
        /// </summary>
        private void PartDlg_SizeChanged(object sender, EventArgs e)
        {
            if (Width != 0 && Height != 0)
            {
                this.Region = Core.NativeMethods.CreateRoundRectRgn(ClientRectangle, 7, 7);
            }
        }

        /// <summary>
        /// The left edge is the given X plus the parent's left plus 2, e.g. X 50 and Left 10 give
        /// 62. The dialog's bottom edge lands at the given Y plus the parent's bottom.
        /// </summary>
        public void Relocate(MousePositionEventArg e)
        {
            Location = new Point
            (
                e.SetGetPosition.X + Core.WorkArea.Instance.Parent.Left + 2,
                e.SetGetPosition.Y + Core.WorkArea.Instance.Parent.Bottom - this.Height
            );
        }
    }
}
