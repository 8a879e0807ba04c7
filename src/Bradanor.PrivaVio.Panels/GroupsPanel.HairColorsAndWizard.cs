/*
 * Handles the hair-colour side of the groups wizard page, answers the wizard's page callbacks, and
 * builds the OLE DB filter queries for hairstyles, parts and colours. Choosing a palette loads
 * colour rows from the database into the colour combo. Committing a colour reads extra slider
 * values and applies them to the active layer of the shared work area. The combos' Tag values act
 * as locks that SetEnables checks: a thumbnail click sets the colour combo's Tag, and a palette
 * selection clears it. The two Build methods turn the rows in a FilterChangedEventArgs into SQL
 * text, writing the selected ids directly into the query.
 */
#region Using Directives

using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data.OleDb;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Tools;
using System.Collections;
using Bradanor.PrivaVio.Makeups;

#endregion

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Группы
	/// </summary>
	public partial class GroupsPanel : TransparentControl, ILocalizable, IWizardPage
	{
		#region LoadColorValues


		/// <summary>
		/// Fills the colour combo with every colour row of the Colorizer makeup item, across all of
		/// its patterns, and passes the table on to MakeupSlider together with the chosen pattern
		/// id. Returns true after the combo has been filled. Any exception is swallowed and gives
		/// false, and the combo may then keep whatever state it had reached.
		/// </summary>
		protected bool LoadColorValues(
			Image baseImage,
			Size sz,
			int makeup_pattern_id
		)
		{
			SkinCombo combo = hairColorCombo;
			DataTable colours = new DataTable();
			OleDbConnection conn = null;

			try
			{
				conn = new OleDbConnection(HMHelper.ConnectionString);
				conn.Open();

				String strSql = String.Empty;
				strSql = "SELECT makeup_colors.*";
				strSql += " FROM (makeup_items INNER JOIN makeup_patterns ON makeup_items.makeup_item_id = makeup_patterns.makeup_item_id)";
				strSql += " INNER JOIN makeup_colors ON makeup_patterns.makeup_pattern_id = makeup_colors.makeup_pattern_id";
				strSql += " WHERE makeup_items.makeup_item_id = ?";


				using (OleDbCommand cmd = new OleDbCommand(strSql, conn))
				{
					OleDbParameter p = null;
					// The single '?' placeholder is positional in OLE DB, so only the order of
					// added parameters matters, not the name.
					p = new OleDbParameter("@makeup_item_id", Makeup.ToDB(Makeup.ElementType.Colorizer));
					cmd.Parameters.Add(p);


					using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
					{
                        adapter.Fill(colours);
                    }

                    // Disposes the previous table before replacing it, so repeated palette changes
                    // do not leave old tables alive.
                    if (combo.DataSource != null)
                    {
                        combo.DataSource.Dispose();
                    }

                    combo.DataSource = colours;

                    // Empty colour swatches are used when ShowEmptyColors is set or the active
                    // layer is not hair. Otherwise the work area is passed so the swatches can be
                    // built from the hair layer.
                    if (ShowEmptyColors || !workArea.ActiveLayer.IsHair)
                    {
                        MakeupSlider.FillComboWithColorizedValues(
                                combo,
                                colours,
                                makeup_pattern_id,
                                baseImage,
                                sz,
                                null
                                );
                    }
                    else
                    {
                        MakeupSlider.FillComboWithColorizedValues(
                                combo,
                                colours,
                                makeup_pattern_id,
                                baseImage,
                                sz,
                                workArea,
                                true
                                );
                    }
                }

				return true;
			}
			catch (Exception)
			{
			}
			finally
			{
				// Closes only a connection that actually opened, whether the method returns true
				// or false.
				if (conn != null && conn.State == ConnectionState.Open)
					conn.Close();
			}


			return false;
		}

		#endregion


		#region hairPage_VisibleChanged

		/// <summary>
		/// The first time the page becomes visible with a front photo, and only while the palette
		/// combo is still empty, loads the patterns and, if the colour combo has no table yet, the
		/// Colorizer colours. This is the same query as LoadColorValues, but without building
		/// swatches.
		/// </summary>
		private void hairPage_VisibleChanged(object sender, System.EventArgs e)
		{
			if (Visible && !DesignMode && WorkArea.Instance.HasFrontPhoto &&
				hairPaletteCombo.Items.Count == 0)
			{
				LoadPatterns();

                if (hairColorCombo.DataSource == null)
                {
                    DataTable colours = new DataTable();
                    OleDbConnection conn = null;

                    try
                    {
                        conn = new OleDbConnection(HMHelper.ConnectionString);
                        conn.Open();

                        string strSql = "SELECT makeup_colors.*";
                        strSql += " FROM (makeup_items INNER JOIN makeup_patterns ON makeup_items.makeup_item_id = makeup_patterns.makeup_item_id)";
                        strSql += " INNER JOIN makeup_colors ON makeup_patterns.makeup_pattern_id = makeup_colors.makeup_pattern_id";
                        strSql += " WHERE makeup_items.makeup_item_id = ?";

                        using (OleDbCommand cmd = new OleDbCommand(strSql, conn))
                        {
                            OleDbParameter p = new OleDbParameter(
                                "@makeup_item_id",
                                Makeup.ToDB(Makeup.ElementType.Colorizer));
                            cmd.Parameters.Add(p);

                            using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                            {
                                adapter.Fill(colours);
                            }

                            if (hairColorCombo.DataSource != null)
                            {
                                hairColorCombo.DataSource.Dispose();
                            }

                            hairColorCombo.DataSource = colours;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // Any exception from the query is ignored, so the colour combo can stay
                        // without a data source.
                        if (conn != null)
                            conn.Close();
                    }
                }
			}
		}

		#endregion

		#region SetEnables

		/// <summary>
		/// Recomputes button and combo states from the work area and the combo Tag locks. It does
		/// nothing while the panel is hidden.
		/// </summary>
		private void SetEnables()
		{
			if (Visible)
			{
				WorkArea warea = WorkArea.Instance;

				hairPaletteCombo.Enabled =
					warea != null && warea.HasFrontPhoto &&
					hairPaletteCombo.Tag == null;

				// The colour combo needs an active layer, loaded items and a cleared Tag.
				// thumbView_ThumbClick sets the Tag to 1, so the combo stays disabled until
				// hairPaletteCombo_SelectedIndexChanged clears it.
				hairColorCombo.Enabled =
					warea != null && warea.HasFrontPhoto &&
					warea.HasActiveLayer &&
					hairColorCombo.Items.Count > 0 &&
					hairColorCombo.Tag == null;

				applyFilterStylesBtn.Enabled =
					accesFilterBtn.Enabled = applyFilterHairBtn.Enabled = warea != null && warea.HasLayers;

				saveAsPartBtn2.Enabled =
					saveAsPartBtn.Enabled = warea != null && warea.HasActiveLayer;

				removeHairColorBtn.Enabled = warea != null && warea.HasFrontPhoto;

				// Each button in m_buttonList and the three region buttons follow
				// applyFilterStylesBtn, so they are enabled exactly when the work area has layers.
				foreach (SkinButton btn in m_buttonList)
				{
					btn.Enabled = applyFilterStylesBtn.Enabled;
				}

				regionsBtn1.Enabled =
				regionsBtn2.Enabled =
				regionsBtn3.Enabled = applyFilterStylesBtn.Enabled;
			}
		}

		#endregion

		#region hairPaletteCombo_SelectionChangeCommitted

		private void hairPaletteCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Finds the selected colour's row by matching the combo item's text against makeup_color
		/// and returns its makeup_color_id. Returns -1 when nothing is selected, the table is
		/// missing, no row matches, or conversion throws. It sets the panel's own Tag to 1 whenever
		/// an item is selected.
		/// </summary>
		private int GetSelectedColorID()
		{
			try
			{
				if (hairColorCombo.SelectedItem != null)
				{
					DataTable colors = hairColorCombo.DataSource;
					if (colors == null) return -1;

					Tag = 1;

					DataRow[] rows = colors.Select(
						"makeup_color = '" +
						hairColorCombo.SelectedItem.ToString() + "'"
					);

					if (rows.Length > 0)
					{
						return Convert.ToInt32(rows[0]["makeup_color_id"].ToString());
					}

					return -1;
				}

			}
			catch (Exception)
			{
			}

			return -1;
		}

		/// <summary>
		/// Same lookup as GetSelectedColorID, but turns makeup_color_value into a Color. The value
		/// first goes through ColorHelper.RegionalColor and then ColorConverter. Every failure path
		/// yields Color.Empty.
		/// </summary>
		private Color GetSelectedColor()
		{
			try
			{
				if (hairColorCombo.SelectedItem != null)
				{
					DataTable colors = hairColorCombo.DataSource;
					if (colors == null) return Color.Empty;

					Tag = 1;

					DataRow[] rows = colors.Select(
						"makeup_color = '" +
						hairColorCombo.SelectedItem.ToString() + "'"
					);

					if (rows.Length > 0)
					{
						ColorConverter conv = new ColorConverter();
						string col = ColorHelper.RegionalColor(rows[0]["makeup_color_value"].ToString());
						return (Color)conv.ConvertFrom(col);
					}

					return Color.Empty;
				}
			}
			catch (Exception)
			{
			}

			return Color.Empty;
		}


		#endregion

		#region hairColorCombo_SelectionChangeCommitted

		/// <summary>
		/// Applies the committed colour to the first active layer, then returns. Without a front
		/// photo the selection is cleared and nothing is applied.
		/// </summary>
		private void hairColorCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			bool isColor = true;

			if (!workArea.HasFrontPhoto)
			{
				hairColorCombo.SelectedIndex = -1;
				return;
			}
			// A layer that already holds a hair-segmentation delegate asks the user first.
			// Answering Yes sets isColor to false, and that keeps the segmentation by wrapping it
			// in a ColorizerHair after the colour is applied.
			if (workArea.ActiveLayer.GetSetHairColorizeProperty != null)
			{
				DialogResult ret = MessageShower.ShowInformYesNo1(XmlNodes.X1_HairSegmentationMessage);

				if (ret == DialogResult.Yes)
				{
					isColor = false;
				}
			}

			Color color = GetSelectedColor();

			string colorPalette = string.Empty;
			int hue = -1;
			int saturation = -1;
			int brightness = -1;
			int contrast = -1;

			// These starting values are always overwritten, because LoadAdditionalValue returns
			// them through out parameters.
			int red = -130;
			int green = -130;
			int blue = -130;

			bool is_two_slider = false;
			bool is_double_keys = true;

			if (hairPaletteCombo.SelectedItem != null)
				colorPalette = hairPaletteCombo.SelectedItem.ToString();

			MakeupSlider.LoadAdditionalValue(
					workArea.ActiveLayer.LayerInfo.FileName,
					colorPalette,
					hairColorCombo.SelectedItem.ToString(),
					out hue,
					out saturation,
					out brightness,
					out contrast,
					out red,
					out green,
					out blue,
					out is_two_slider,
					out is_double_keys);

			// Only the first active Layer is changed, because the try block returns after handling
			// it. If that layer throws, the exception is swallowed and the loop moves on to the
			// next active layer.
			foreach (IWAObject obj in workArea.Items)
			{
				if (obj is Layer && obj.Active)
				{
					try
					{
						Layer l = obj as Layer;

						obj.AddUndo();

						// In two-slider mode, double keys colourise with the chosen colour.
						// Otherwise the colour is cleared and the red, green and blue shifts are
						// applied. Hue, saturation, brightness and contrast come from the loaded
						// values in both cases.
						if (is_two_slider)
						{
							l.ColorizedColor = is_double_keys ? color : Color.Empty;
							if (!is_double_keys)
							{
								l.LayerInfo.ShiftRed = red;
								l.LayerInfo.ShiftGreen = green;
								l.LayerInfo.ShiftBlue = blue;
							}

							l.LayerInfo.Hue = hue;
							l.LayerInfo.Saturation = saturation;
							l.LayerInfo.Brightness = brightness;
							l.LayerInfo.Contrast = contrast;
							l.Update();
							workArea.OnColorComboChanged(false, false);
						}
						else
						{
							((Layer)obj).LayerInfo.Brightness = 0;
							((Layer)obj).LayerInfo.Contrast = 100;
							((Layer)obj).LayerInfo.Saturation = 0;
							((Layer)obj).LayerInfo.Hue = 0;
							((Layer)obj).ColorizedColor = color;
							// In single-slider mode the layer's adjustments are reset to neutral
							// values: brightness 0, contrast 100, saturation 0 and hue 0. Only the
							// colour is applied.
							workArea.OnColorComboChanged(false, true);

						}

						if (!isColor)
						{
							ColorizerHair hair = new ColorizerHair();
							hair.SetLayer = workArea.ActiveLayer;
							hair.Data = new OnValueChangeEvent(workArea.ActiveLayer.GetSetHairColorizeProperty);
						}
						else
						{
							// A plain colour choice drops any hair-segmentation delegate on the
							// active layer.
							workArea.ActiveLayer.GetSetHairColorizeProperty = null;
						}
						return;
					}
					catch (Exception)
					{
					}
				}

			}
			// Reached only when no active layer was handled without an exception.
			workArea.ActiveLayer.UsedShadow = true;
		}

		#endregion

		#region OnWizardNext

		public int OnWizardNext(IWizardSheet wizSheet)
		{
			return 0;
		}

		#endregion

		#region OnWizardBack

		/// <summary>
		/// Refuses to go back when the work area has no objects: it shows a warning and returns -1.
		/// A profile whose Gender entry prints as "False" sets the next page to 3 and sends toolbar
		/// click 1.
		/// </summary>
		public int OnWizardBack(IWizardSheet wizSheet)
		{
            if (!WorkArea.Instance.HasObjects)
            {
                MessageShower.ShowWarningOK(XmlNodes.X1_HaventActiveObjects);
                return -1;
            }

            WorkArea area = WorkArea.Instance;

			if (area != null && area.UserProfile != null)
			{
				Hashtable photoUserParams = area.UserProfile;

				// The profile value is compared as text with false.ToString(), which is "False",
				// so a Boolean false or the string "False" both match.
				if (photoUserParams.Contains(UserParameter.Gender) &&
					photoUserParams[UserParameter.Gender].ToString() == false.ToString())
				{
					wizSheet.NextActivePage = 3;
					(wizSheet as IActionNotify).DoToolbarClick(1);
				}
			}

			return 0;
		}

		#endregion

		#region OnPageSetActive

		/// <summary>
		/// Sets the work area's styling flag, sends toolbar click 2 and switches to view 0 when the
		/// sheet supports IActionNotify, then replays activation of the currently selected tab.
		/// </summary>
		public void OnPageSetActive(IWizardSheet wizSheet)
		{
			WorkArea wa = WorkArea.Instance;
            
            wa.m_stailingIsVisible = true;

			if (wizSheet is IActionNotify)
			{
				(wizSheet as IActionNotify).DoToolbarClick(2);
				(wizSheet as IActionNotify).SwitchView(0);
			}
			selectStyleButton();
		}

		/// <summary>
		/// Calls the tab-activation handler directly with the selected page, so that page's setup
		/// runs again without the user switching tabs.
		/// </summary>
		private void selectStyleButton()
		{
			CustomTabPage page = tabCtrl.TabPages[tabCtrl.SelectedIndex];
			TabPageEventArgs e = new TabPageEventArgs(page);
			tabCtrl_PageActivated(tabCtrl, e);
		}

		#endregion

		#region OnWizardFinish

		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}

		#endregion

		#region saveAsStyleBtn_Click

		/// <summary>
		/// Opens the hairstyle dialog modally. dlg_Closed detaches itself and reactivates the owner
		/// form afterwards.
		/// </summary>
		private void saveAsStyleBtn_Click(object sender, EventArgs e)
		{
			HairStyleDlg form = new HairStyleDlg();
			form.Owner = FindForm();
			form.Closed += new EventHandler(dlg_Closed);
			form.ShowDialog();
		}

		#endregion

		#region workArea_HarStyleLoading

		/// <summary>
		/// Refreshes the panel through the undo/redo handler when a hairstyle loads. This happens
		/// only when there is a photo, an active layer, and no Tag set on the work area.
		/// </summary>
		private void workArea_HarStyleLoading(object sender, System.EventArgs e)
		{
			if (workArea == null || !workArea.HasFrontPhoto || !workArea.HasActiveLayer)
				return;


			if (workArea.Tag == null)
			{
				workArea_UndoRedo(sender, e);
			}
		}


		#endregion

		#region removeHairColorBtn_Click

		/// <summary>
		/// Removes hair colouring. The first active hair or beard layer gets an undo point, loses
		/// its colour and segmentation delegate, and is reset. Then the loop stops.
		/// </summary>
		private void removeHairColorBtn_Click(object sender, EventArgs e)
		{
			if (!workArea.HasFrontPhoto)
				return;

			foreach (IWAObject obj in workArea.Items)
			{
				if (obj is Layer)
				{
					Layer l = obj as Layer;

					if (l.Active)
					{
						SPartInfo info = l.PartInfo;

						if (info.IsHair() || l.PartInfo.IsBeard())
						{
							l.AddUndo();
						    l.ColorizedColor = Color.Empty;
						    l.GetSetHairColorizeProperty = null;
						    l.SetDefaultOptions();
						    l.Update();
						    break;
						}
					}

				    // Every layer visited before the loop stops is reset to default options,
				    // whether it is active or not.
				    l.SetDefaultOptions();
				    l.Update();
				}
			}

			// Also drops the Colorizer makeup from the base layer, so the colour does not persist
			// there.
			MakeupCollection makeups = workArea.BaseLayer.Makeups;
			if (makeups != null && makeups.Contains(Makeup.ElementType.Colorizer))
			{
				makeups.Remove(Makeup.ElementType.Colorizer);
			}

			hairColorCombo.SelectedIndex = -1;
			workArea.OnColorComboChanged(true, false);
		}
		
		#endregion

		#region accessView_ThumbClick

		/// <summary>
		/// Adds the clicked accessory file as a new layer with no colour.
		/// </summary>
		private void accessView_ThumbClick(object sender, ThumbClickEventArgs args)
		{
			if (workArea != null)
			{
				workArea.AddLayer(args.Path, true, Color.Empty);
			}
		}

		#endregion

		#region hairPaletteCombo_SelectedIndexChanged

		/// <summary>
		/// Loads the colours of the chosen palette with swatches 1.5 times the size of colorList
		/// images; for example, 32x32 becomes 48x48. Without an active layer the palette selection
		/// is cleared instead.
		/// </summary>
		private void hairPaletteCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (workArea != null && workArea.HasActiveLayer)
			{
				Size sz = new Size(
						(3 * colorList.ImageSize.Width) / 2,
						(3 * colorList.ImageSize.Height) / 2
					);

				DataTable colours = hairPaletteCombo.DataSource;

				if (colours == null || hairPaletteCombo.SelectedItem == null)
					return;

				// The pattern row is found by its displayed name, and its makeup_pattern_id is
				// passed to LoadColorValues.
				DataRow[] rows = colours.Select(string.Format("makeup_pattern = '{0}'", hairPaletteCombo.SelectedItem));
				if (rows.Length == 0) return;

				Image img = Localizer.Instance.GetImage(XmlNodes.X1_NoColor);
				LoadColorValues(img, sz, Convert.ToInt32(rows[0]["makeup_pattern_id"]));

				// Clearing the Tag releases the lock that thumbView_ThumbClick set, so SetEnables
				// may enable the colour combo.
				hairColorCombo.Tag = null;
				hairColorCombo.Enabled = (hairPaletteCombo.SelectedIndex != -1);
			}
			else
				hairPaletteCombo.SelectedIndex = -1;
		}

		#endregion

		#region hairColorCombo_SelectedIndexChanged

		private void hairColorCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetEnables();
		}

		#endregion

		#region saveAsPartBtn_Click

		/// <summary>
		/// Shows a modeless PartDlg, at most one per owner form, for an active layer.
		/// </summary>
		private void saveAsPartBtn_Click(object sender, EventArgs e)
		{
			Form form = FindForm();
			if (form == null)
				return;

			//Проверяем, активен ли уже диалог регионов. Если да - выходим
			foreach (Form frm in form.OwnedForms)
			{
				if (frm is PartDlg)
					return;
			}

			//Вычисляем, какой слой активен. Это действие в принципе может не вызываться, если слоя нет,
			//но на всякий случай
			WorkArea area = WorkArea.Instance;
			if (area == null || !area.HasActiveLayer)
			{
				return;
			}
			//Создаем и показываем диалог
			PartDlg dlg = new PartDlg();
			dlg.Closed += new EventHandler(dlg_Closed);
			dlg.Owner = form;
			dlg.Show();
			// The dialog is placed after Show so its real height is known. It is aligned to the
			// bottom-left of the work area's parent: with the form at (100,50), parent Left 10,
			// parent Bottom 600 and dialog height 200, it lands at (112,450).
			dlg.Location = new Point(
				form.Location.X + area.Parent.Left + 2,
				form.Location.Y + area.Parent.Bottom - dlg.Height
			);

		}

		/// <summary>
		/// Shared close handler for both dialogs. It unsubscribes from the closed form and gives
		/// focus back to this panel's form.
		/// </summary>
		private void dlg_Closed(object sender, System.EventArgs e)
		{
			if (sender is Form)
			{
				Form dlg = sender as Form;
				dlg.Closed -= new EventHandler(dlg_Closed);
				FindForm().Activate();
			}
		}

		#endregion

		#region SQLcommand

		#region Детальный фильтр

		/// <summary>
		/// Builds the detailed-filter query from the rows in e.UserParams. The kind of each row is
		/// told by its columns. Multi-choice parameter values are grouped per user_parameter_id
		/// into comma lists in part_params. Single-choice values are appended to strIsPatterns and
		/// counted in iNumParams. Rows with part_item_id select body parts.
		/// </summary>
		private OleDbCommand BuildCommandForParamSelector(OleDbConnection conn, FilterChangedEventArgs e)
		{
			ArrayList partsIds = new ArrayList();
			Hashtable part_params = new Hashtable();

			//Get SQL query
			string strSql = string.Empty;
			string strPartItemsIds = string.Empty;

            string strIsPatterns = string.Empty;

            int iNumParams = 0;

			// The command is created before its text so the keyword parameter can be added while
			// the SQL is assembled. CommandText is set at the end.
			OleDbCommand cmd = new OleDbCommand(strSql, conn);

            DataRow row;
			for (int i = 0; i < e.UserParams.Count; ++i)
			{
                row = e.UserParams[i] as DataRow;

                if (row.Table.Columns.Contains("user_parameter_value_id"))
                {
                    if (row["multi_choice"] != DBNull.Value && Convert.ToBoolean(row["multi_choice"]))
					{
						if (part_params.Contains(row["user_parameter_id"]))
						{
							string ids = part_params[row["user_parameter_id"]].ToString();
							part_params[row["user_parameter_id"]] = ids + ","
								+ row["user_parameter_value_id"].ToString();
						}
						else
						{
							part_params.Add(row["user_parameter_id"], row["user_parameter_value_id"]);
						}
					}
                    else if (row["user_parameter_value_id"] != DBNull.Value)
					{
                        strIsPatterns += row["user_parameter_value_id"].ToString() + ",";
						iNumParams++;
					}
				}
                else if (row.Table.Columns.Contains("part_item_id"))
				{
                    partsIds.Add(row["part_item_id"]);
				}
			}

			if (m_eCurrentGroup == GroupType.Style)
			{
				strSql = "SELECT DISTINCT hairstyles.hairstyle_id, hairstyles.hairstyle_name, hairstyles.hairstyle_preview";
				strSql += " FROM hairstyles INNER JOIN hairstyles_info ON hairstyles.hairstyle_id = hairstyles_info.hairstyle_id WHERE ";

				// For styles, each multi-choice group adds its own IN clause followed by AND. A
				// hairstyle info row must then match each group, and the AND leads into the
				// subquery clause below.
				foreach (DictionaryEntry item in part_params)
				{
					strSql += " hairstyles_info.user_parameter_value_id IN (" + item.Value + ") AND";
				}

				iNumParams++;
				// The selected style category is always added to the values that must all match.
				// Its value has no trailing comma, so the list is complete here. For example,
				// "5,7," plus category 3 gives "5,7,3".
				strIsPatterns += StyleCategory;

				object genderidm = Localizer.Instance.GetID(XmlNodes.X1_MaleStyle);
				object genderidf = Localizer.Instance.GetID(XmlNodes.X1_FemaleStyle);
				// Gender is added only when neither gender id is already in the list and the
				// user's gender is known. For example, "5,7,3" becomes "5,7,3,12" with iNumParams
				// at 4.
				if (genderidm != null && strIsPatterns.IndexOf(genderidm.ToString()) < 0 &&
					genderidf != null && strIsPatterns.IndexOf(genderidf.ToString()) < 0 &&
					!UPUserName.IsGenderUndefined)
				{
					iNumParams++;
					strIsPatterns += "," + (UPUserName.IsMale ? genderidm : genderidf);
				}

				// HAVING COUNT(*) equal to the counted values keeps only hairstyles whose info
				// rows match that many of the listed values.
				strSql += string.Format(
					" hairstyles.hairstyle_id IN (SELECT hairstyle_id FROM hairstyles_info" +
						" WHERE user_parameter_value_id IN ({0}) GROUP BY hairstyle_id HAVING COUNT(*)={1})",
						strIsPatterns, iNumParams);


				//Filter by Keyword
				if (m_ValueForStyleFilterName.Length > 0)
				{
					strSql = strSql + " AND hairstyles.hairstyle_name Like ?";
					cmd.Parameters.Add(new OleDbParameter("@hairstyle_name", "%" + m_ValueForStyleFilterName + "%"));

					// The keyword is cleared after use, so it affects only this one query.
					m_ValueForStyleFilterName = string.Empty;
				}

				string str_colors = string.Empty;
                foreach (DataRow drow in e.UserParams)
				{
					if (drow.Table.Columns.Contains("color_type"))
						str_colors = str_colors + drow["color_type_id"].ToString() + ",";
				}

				if (str_colors.Length > 0)
				{
					// Removes the trailing comma before the colour ids are placed into the IN
					// list.
					str_colors = str_colors.Substring(0, str_colors.Length - 1);

					strSql = strSql +
						string.Format(" AND hairstyles.hairstyle_id IN (SELECT hairstyle_id FROM" +
							" hairstyle_color_type_choices WHERE color_type_id IN({0}))", str_colors);
				}

				strSql += " GROUP BY hairstyles.hairstyle_preview, hairstyles.hairstyle_name," +
					" hairstyles.hairstyle_id ORDER BY hairstyles.hairstyle_id";
			}
			else
			{
				strSql = "SELECT DISTINCT parts.part_file_name, parts.part_id, part_items.part_item_name, parts.part_item_id";
				strSql += " FROM part_items INNER JOIN parts ON part_items.part_item_id = parts.part_item_id";

				foreach (object id in partsIds)
				{
					strPartItemsIds += id.ToString() + ",";
				}

				//Если выбраны определенные Части тела, то выбираем части с  этими типами (Части тела)
				if (strPartItemsIds.Length > 0)
				{
					strPartItemsIds = strPartItemsIds.Substring(0, strPartItemsIds.Length - 1);

					// Without selected part items an always-true WHERE is used, so the later AND
					// clauses still follow a WHERE.
					strSql += string.Format(" WHERE parts.part_item_id IN ({0})", strPartItemsIds);
				}
				else
				{
					strSql += " WHERE 1=1";
				}

				if (part_params.Count > 0)
				{
					strSql += " AND parts.part_id IN (SELECT part_id FROM parts_info WHERE user_parameter_value_id IN (";
					foreach (DictionaryEntry d in part_params)
					{
						strSql = strSql + d.Value.ToString() + ",";
					}
					strSql = strSql.Substring(0, strSql.Length - 1) + "))";
				}

                // The hair group type adds its gender or child id as one more value that must
                // match, with a trailing comma.
                switch (m_eCurrentGroup)
				{
				case GroupType.HairsFemale:
					iNumParams++;
					strIsPatterns = strIsPatterns + Localizer.Instance.GetID(XmlNodes.X1_FemaleStyle) + ",";
					break;
				case GroupType.HairsMale:
					iNumParams++;
					strIsPatterns = strIsPatterns + Localizer.Instance.GetID(XmlNodes.X1_MaleStyle) + ",";
					break;
				case GroupType.HairsChild:
					iNumParams++;
					strIsPatterns = strIsPatterns + Localizer.Instance.GetID(XmlNodes.X1_ChildHairs) + ",";
					break;
				}

				// The trailing comma is trimmed only when at least one value was counted. For
				// example, single values 4 and 9 with HairsFemale give three values and
				// COUNT(*)=3.
				if (iNumParams > 0)
				{
					strIsPatterns = strIsPatterns.Substring(0, strIsPatterns.Length - 1);
					strSql += string.Format(" AND parts.part_id IN (SELECT part_id FROM parts_info" +
						" WHERE user_parameter_value_id IN ({0}) GROUP BY part_id HAVING COUNT(*)={1})",
						strIsPatterns, iNumParams);
				}

				// In the trial version only parts marked demo are listed.
				if (isTrialVersion)
				{
					strSql += " AND parts.demo=true";
				}

				strSql += " GROUP BY parts.part_file_name, parts.part_id, parts.part_item_id, part_items.part_item_name" +
					" ORDER BY parts.part_id, parts.part_item_id";
			}


			cmd.CommandText = strSql;
			return cmd;
		}


		#endregion

		#region Фильтр, основанный на цветах

		/// <summary>
		/// Builds the colour-type filter query from the rows that have a color_type column. When
		/// the group is not Style and no colour type is selected, the command has empty text.
		/// </summary>
		private OleDbCommand BuildCommandForColorType(OleDbConnection conn, FilterChangedEventArgs e)
		{
			string strSql = string.Empty;
			string str_colors = string.Empty;

            foreach (DataRow row in e.UserParams)
            {
                if (row.Table.Columns.Contains("color_type"))
                    str_colors = str_colors + row["color_type_id"].ToString() + ",";
            }

            if (m_eCurrentGroup == GroupType.Style)
			{
				strSql = "SELECT hairstyle_color_type_choices.color_type_id, hairstyle_color_type_choices.hairstyle_id," +
					" hairstyles.hairstyle_name, hairstyles.hairstyle_preview";

				strSql += " FROM (hairstyles INNER JOIN hairstyle_color_type_choices" +
					" ON hairstyles.hairstyle_id = hairstyle_color_type_choices.hairstyle_id) INNER JOIN" +
					" hairstyles_info ON hairstyles.hairstyle_id = hairstyles_info.hairstyle_id";

				strSql += " GROUP BY hairstyle_color_type_choices.color_type_id, hairstyle_color_type_choices.hairstyle_id," +
					" hairstyles.hairstyle_name, hairstyles.hairstyle_preview, hairstyles_info.user_parameter_value_id";


				object gender_id = StyleGenderId;

				if (gender_id != null)
				{
					// The gender test is applied in HAVING because user_parameter_value_id is one
					// of the grouped columns.
					strSql += string.Format(" HAVING hairstyles_info.user_parameter_value_id = {0}", gender_id);
				}

				if (str_colors.Length > 0)
				{
					str_colors = str_colors.Substring(0, str_colors.Length - 1);

					// The colour condition continues the HAVING clause with AND when a gender
					// clause exists, and starts HAVING otherwise.
					strSql = strSql +
						string.Format((gender_id != null ? " AND" : " HAVING") +
							" hairstyle_color_type_choices.color_type_id IN ({0})", str_colors);
				}
			}
			else if (str_colors.Length > 0)
			{
				// For a hair layer, only the custom colours tied to that hair part are offered.
				// The part is found by the layer's file name without extension.
				if (
					workArea.ActiveLayer != null &&
					workArea.ActiveLayer.IsHair
					)
				{

					string hairPath = System.IO.Path.GetFileNameWithoutExtension(workArea.ActiveLayer.LayerInfo.FileName);

					OleDbCommand cmd = new OleDbCommand();
					object nameHair;
					try
					{
						cmd.Connection = conn;
						cmd.CommandType = CommandType.Text;
						cmd.CommandText = "select part_id from parts where part_file_name=@path";

						cmd.Parameters.Add(new OleDbParameter("path", hairPath));

						nameHair = cmd.ExecuteScalar();
					}
					finally
					{
						if (cmd != null)
							cmd.Dispose();
					}

					strSql = "SELECT makeup_colors.makeup_pattern_id, makeup_colors.makeup_color, makeup_colors.makeup_color_value, custom_colors.part_id";
					strSql += " FROM (makeup_colors INNER JOIN makeup_color_type_choices ON makeup_colors.makeup_color_id = makeup_color_type_choices.makeup_color_id)" +
						" INNER JOIN custom_colors ON makeup_colors.makeup_color_id = custom_colors.makeup_color_id" +
						" WHERE (((makeup_color_type_choices.color_type_id) In (typeColor)) AND ((custom_colors.part_id)=nameHair));";

					str_colors = str_colors.Substring(0, str_colors.Length - 1);

					strSql = strSql.Replace("typeColor", str_colors);
					// The placeholders typeColor and nameHair in the SQL text are replaced with
					// the colour-type list and the part id found above.
					strSql = strSql.Replace("nameHair", nameHair.ToString());
				}
				else
				{
					strSql = "SELECT makeup_colors.makeup_pattern_id, makeup_color_type_choices.color_type_id, makeup_colors.makeup_color," +
						" makeup_colors.makeup_color_value, makeup_patterns.makeup_item_id";

					strSql += " FROM makeup_patterns INNER JOIN (makeup_colors INNER JOIN makeup_color_type_choices" +
						" ON makeup_colors.makeup_color_id = makeup_color_type_choices.makeup_color_id)" +
						" ON makeup_patterns.makeup_pattern_id = makeup_colors.makeup_pattern_id WHERE ";

					str_colors = str_colors.Substring(0, str_colors.Length - 1);

					strSql = strSql + string.Format(" makeup_color_type_choices.color_type_id IN ({0})", str_colors);

					// For layers that are not hair, the query returns colours of the Colorizer
					// makeup item that match the chosen colour types.
					strSql = strSql + " AND makeup_patterns.makeup_item_id = " + Makeup.ToDB(Makeup.ElementType.Colorizer);
				}
			}


			return new OleDbCommand(strSql, conn);
		}

		#endregion

		#region HairStyleGroup

		/// <summary>
		/// Returns the Tag of the first selected category item. If none is selected, or the
		/// conversion throws, it selects the first item on screen and returns 1, whatever that
		/// item's Tag is.
		/// </summary>
		private int StyleCategory
		{
			get
			{
				try
				{
					foreach (GroupsItem itm in stylesCategoryView.Items)
					{
						if (itm.GroupsItemState == GroupsItem.ItemState.Selected)
						{
							return Convert.ToInt32(itm.Tag);
						}
					}
				}
				catch (Exception)
				{
				}

				if (stylesCategoryView.Items.Count > 0)
				{
					stylesCategoryView.Items[0].GroupsItemState = GroupsItem.ItemState.Selected;
					
				}

				return 1;
			}
		}

		/// <summary>
		/// Returns the localized id of the male or female style, or null when the user's gender is
		/// undefined. Callers treat null as having no gender filter.
		/// </summary>
		private object StyleGenderId
		{
			get
			{
				if (UPUserName.IsGenderUndefined)
					return null;

				return UPUserName.IsMale ?
					Localizer.Instance.GetID(XmlNodes.X1_MaleStyle) :
					Localizer.Instance.GetID(XmlNodes.X1_FemaleStyle);
			}
		}

		#endregion


		#endregion

		#region thumbView_ThumbClick

		/// <summary>
		/// Adds the clicked part as a layer. It then locks the colour combo (Tag = 1) until a
		/// palette is chosen, and clears the palette lock.
		/// </summary>
		private void thumbView_ThumbClick(object sender, ThumbClickEventArgs args)
		{
            workArea.AddLayer(args.Path, true, Color.Empty);
            hairPaletteCombo.Tag = null;
            hairColorCombo.Tag = 1;

            Form form = FindForm();

            if (form != null)
            {
                // Updates the owned dialogs. The season filter is switched off in the part filter
                // dialog and the hair properties dialog is closed. With the rotate tool active and
                // its dialog open, shadows are turned off on every layer that has a shadow image,
                // and the work area is repainted.
                foreach (Form frm in form.OwnedForms)
                {
                    if (frm is PartFilterDlg)
                    {
                        (frm as PartFilterDlg).StatusSeasonFilter = false;
                    }
                    if (frm is HairPropertiesDlg)
                    {
                        frm.Close();
                    }
                    if (frm is RotateDlg && ToolsManager.Instance.CurrentTool == Tool.Rotate)
                    {
                        foreach (IWAObject iWAObject in workArea.Items)
                        {
                            if (iWAObject is Layer && (iWAObject as Layer).ShadowImage != null)
                            {
                                (iWAObject as Layer).UsedShadow = false;
                            }
                        }
                        workArea.Invalidate();
                    }
                }
            }
            // The work area is notified and the enables are recomputed so the new lock state takes
            // effect at once.
            workArea.OnColorComboChanged(true, false);
            SetEnables();
		}
		#endregion
	}
}
