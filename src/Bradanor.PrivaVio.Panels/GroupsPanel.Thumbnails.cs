/*
 * Fills the panel's thumbnail views from the OleDb parts database. For the current group it gets a
 * filter id and a table of search folders, queries the matching part or hairstyle rows, and queues
 * each file found on disk into a ThumbView. The loaders share the part filter dialog owned by the
 * parent form. The fields filtersShowed, filterHairsColorType and filterStylesColorType decide
 * whether a loader queries directly or builds a dialog and lets that dialog's filter event do the
 * loading. Typing in the dialog re-queries by name or resets, and showing or hiding the panel
 * clears views and closes owned dialogs.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Data.OleDb;
using System.IO;
using System.Drawing;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Tools;


namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Class with group functinality.
	/// Also controls three tabs - hairs, accessories & styles
	/// </summary>
	public partial class GroupsPanel: TransparentControl, ILocalizable, IWizardPage
	{
		/// <summary>
		/// Loads the parts of m_eCurrentGroup into thumbViewer. The direct query runs only when
		/// filtersShowed has no saved filter for the group and the matching color-type field is
		/// zero. In every other case the finally block passes the work to a filter dialog instead.
		/// </summary>
		private void LoadThumbImages(ThumbView thumbViewer)
		{
			// The wait dialog is shown and DoEvents lets it paint before the blocking database
			// work starts on the UI thread.
			WaitDlg waitDlg = new WaitDlg();
			waitDlg.Owner = FindForm();
			waitDlg.InfoText = Localizer.Instance.GetString(XmlNodes.Part);
			waitDlg.Show();
			Application.DoEvents();
			
			OleDbConnection conn = null;
			try
			{
				// Outline items are removed from the work area before the views are refilled.
				workArea.RemoveItems(typeof(Bradanor.PrivaVio.Core.Outline));
				SPartInfo sPart = GroupTypeToSPartInfo(m_eCurrentGroup);
				
				if (!filtersShowed.Contains(m_eCurrentGroup))
				{
					if (	(filterStylesColorType == 0 && m_eCurrentGroup == GroupType.Style)
					     || (filterHairsColorType == 0 && m_eCurrentGroup != GroupType.Style))
					{
						
						conn = new OleDbConnection(HMHelper.ConnectionString);
						
						conn.Open();
						Hashtable foldersToSearch = new Hashtable();
						
						// GetFilterId gives the filter id and fills foldersToSearch, whose keys
						// are later cast to int part types and whose values are folder paths; the
						// id is also stored through SetGetNowFilterValue.
						int filterId = GetFilterId(conn, out foldersToSearch);
						SetGetNowFilterValue = filterId;
						
						// DISTINCT lets a part linked through several parts_info rows show up once
						// in the result.
						string commandText = "SELECT DISTINCT filter_part_items.filter_id, parts.part_item_id, part_items.part_item_name, parts.part_file_name, parts.part_id, parts.demo";
						commandText += " FROM (part_items INNER JOIN filter_part_items ON part_items.part_item_id = filter_part_items.part_item_id) INNER JOIN (parts INNER JOIN parts_info ON parts.part_id = parts_info.part_id) ON part_items.part_item_id = parts.part_item_id";
						
						string whereExpr = string.Empty;
						
						// Only the three hair groups add a user-parameter clause, with an id taken
						// from the Localizer; accessories, glasses, hats and lenses keep whereExpr
						// empty.
						switch (m_eCurrentGroup)
						{
							case GroupType.HairsFemale:
								whereExpr = " AND parts_info.user_parameter_value_id = " + Localizer.Instance.GetID(XmlNodes.UserHairsFemale);
								break;
							case GroupType.HairsMale:
								whereExpr = " AND parts_info.user_parameter_value_id = " + Localizer.Instance.GetID(XmlNodes.UserHairsMale);
								break;
							case GroupType.HairsChild:
								whereExpr = " AND parts_info.user_parameter_value_id = " + Localizer.Instance.GetID(XmlNodes.UserHairsChild);
								break;
							default:
								break;
						}
						
						// whereExpr already starts with " AND", so it can follow the filter id
						// clause directly or be empty.
						commandText += " WHERE filter_part_items.filter_id = " + filterId.ToString() + " " + whereExpr;
						
						if (isTrialVersion)
						{
							// OleDb placeholders are positional, so the single ? is bound to the
							// one parameter added below, whatever its name.
							commandText += " AND parts.demo = ?";
						}
						
						commandText += " ORDER BY  parts.part_id, parts.part_item_id";
						
						thumbViewer.BeginInit();
						
						using (OleDbCommand cmd = new OleDbCommand(commandText, conn))
						{
							if (isTrialVersion)
							{
								cmd.Parameters.Add("@demo", OleDbType.Boolean).Value = true;
							}
							
							OleDbDataReader rd = cmd.ExecuteReader();
							while (rd.Read())
							{
								// Each row is tried against every search folder, and only folders
								// that hold the file add a thumbnail. For example, folder Parts
								// and file name h01 give Parts\h01.hmp.
								foreach (DictionaryEntry de in foldersToSearch)
								{
									string fileName = de.Value.ToString() + "\\" + rd["part_file_name"].ToString() + ".hmp";
									
									if (!File.Exists(fileName))
									{
										continue;
									}
									
									int partType = (int)de.Key;
									
									SPartInfo info = SPartInfo.FromType(partType);
									string folder = string.Empty;
									// The hint reads "item name: file name", for example "Bob:
									// h01" for item Bob and file h01.
									string szHint = rd["part_item_name"].ToString() + ": {0}";
									// The favourite check is keyed by the part file name without
									// folder or extension.
									bool isFavourite = workArea.CheckLayerAsFavourite(rd["part_file_name"].ToString());
									
									// ContainsPath keeps a file that matches several rows or
									// folders from being queued twice.
									if (!thumbViewer.ContainsPath(fileName))
									{
										thumbViewer.AddImageInQueue(fileName, folder, string.Format(szHint, rd["part_file_name"]), isFavourite);
									}
								}
							}
							
							rd.Close();
						}
						
						thumbViewer.EndInit();
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (conn != null)
				{
					conn.Close();
				}
				
				// The last PartFilterDlg among the owned forms is the one used.
				Form frmParent = FindForm();
				if (frmParent != null)
				{
					PartFilterDlg pfd = null;
					
					foreach (Form item in frmParent.OwnedForms)
					{
						if (item is PartFilterDlg)
						{
							pfd = (item as PartFilterDlg);
						}
					}
					
					// An open dialog may belong to another group, so it is detached and closed,
					// and applyFilterBtn_Click then opens a fresh one built for m_eCurrentGroup.
					if (pfd != null)
					{
						frmParent.RemoveOwnedForm(pfd);
						pfd.Close();
						applyFilterBtn_Click(this.applyFilterHairBtn, EventArgs.Empty);
					}
					else
					{
						// This is the negation of the direct-query guard, so exactly one of the
						// two paths loads the view.
						if (filtersShowed.Contains(m_eCurrentGroup) ||
						    ((filterStylesColorType != 0 && m_eCurrentGroup == GroupType.Style) || (filterHairsColorType != 0 && m_eCurrentGroup != GroupType.Style)))
						{
							// The temporary dialog is never shown. InvokeFilterChanged only makes
							// the handlers attached here run with its restored selections, and
							// then the dialog is closed and disposed.
							pfd = IniFilterDlg();;
							pfd.Owner = frmParent;
							pfd.Closed += new EventHandler(filterDialog_Closed);
							pfd.FilterChanged += new FilterChangedEventHandler(filterDialog_FilterChanged);
							pfd.OnFilterByValueChanged += fdlg_OnFilterByValueChanged;
							
							pfd.InvokeFilterChanged();

							pfd.Close();
							pfd.Dispose();
						}
					}
				}
			}
			
			// The wait dialog closes only after the finally block, so it stays up while any filter
			// dialog handler does its loading.
			waitDlg.Close();
		}
		
		/// <summary>
		/// Handles text typed into the filter dialog. The view is chosen from the active tab, and
		/// pView stays null when that tab is none of the three pages.
		/// </summary>
		void fdlg_OnFilterByValueChanged (object sender, FilterByValueNameArgs e)
		{
			ThumbView pView = null;
			if (tabCtrl.SelectedIndex == -1)
			{
				return;
			}
			
			CustomTabPage activePage = tabCtrl.TabPages[tabCtrl.SelectedIndex];
			if (activePage.Equals(hairPage))
			{
				pView = thumbView;
			}
			else if (activePage.Equals(accessoriesPage))
			{
				pView = accessView;
			}
			else if (activePage.Equals(hairStylePage))
			{
				pView = stylesView;
			}
			
			// When the filter is not being reset, the view is searched by the typed text.
			if (!e.ResetFilter)
			{
				PartFilterDlg pfd_sender = sender as PartFilterDlg;
				WaitDlg waitDlg = new WaitDlg();
				// The sender is expected to be the PartFilterDlg, and the wait dialog takes that
				// dialog's owner.
				waitDlg.Owner = pfd_sender.Owner;
				waitDlg.InfoText = Localizer.Instance.GetString(XmlNodes.Searching);
				OleDbConnection conn = null;
				waitDlg.Show();
				Application.DoEvents();
				
				try
				{
					// For parts, this is the same query as in LoadThumbImages, with no demo clause
					// and with a LIKE mask on the file name.
					if (m_eCurrentGroup != GroupType.Style)
					{
						SPartInfo sPart = GroupTypeToSPartInfo(m_eCurrentGroup);
						conn = new OleDbConnection(HMHelper.ConnectionString);
						conn.Open();
						Hashtable foldersToSearch = new Hashtable();
						
						int filterId = GetFilterId(conn, out foldersToSearch);
						string commandText = "SELECT DISTINCT filter_part_items.filter_id, parts.part_item_id, part_items.part_item_name, parts.part_file_name, parts.part_id, parts.demo";
						commandText += " FROM (part_items INNER JOIN filter_part_items ON part_items.part_item_id = filter_part_items.part_item_id) INNER JOIN (parts INNER JOIN parts_info ON parts.part_id = parts_info.part_id) ON part_items.part_item_id = parts.part_item_id";
						
						string whereExpr = string.Empty;
						
						switch (m_eCurrentGroup)
						{
							case GroupType.HairsFemale:
								whereExpr = " AND parts_info.user_parameter_value_id = " + Localizer.Instance.GetID(XmlNodes.UserHairsFemale);
								break;
							case GroupType.HairsMale:
								whereExpr = " AND parts_info.user_parameter_value_id = " + Localizer.Instance.GetID(XmlNodes.UserHairsMale);
								break;
							case GroupType.HairsChild:
								whereExpr = " AND parts_info.user_parameter_value_id = " + Localizer.Instance.GetID(XmlNodes.UserHairsChild);
								break;
							default:
								break;
						}
						
						commandText += " WHERE filter_part_items.filter_id = " + filterId.ToString() + " " + whereExpr;
						
						commandText += " AND parts.part_file_name Like ?";
						commandText += " ORDER BY  parts.part_id, parts.part_item_id";
						pView.BeginInit();
						
						using (OleDbCommand cmd = new OleDbCommand(commandText, conn))
						{
							// The text is wrapped in % wildcards, so "bob" matches every file name
							// that contains bob anywhere.
							cmd.Parameters.Add("@Mask", OleDbType.VarChar).Value = "%" + e.InputText + "%";
							OleDbDataReader rd = cmd.ExecuteReader();
							while (rd.Read())
							{
								foreach (DictionaryEntry de in foldersToSearch)
								{
									string fileName = de.Value.ToString() + "\\" + rd["part_file_name"].ToString() + ".hmp";
									if (!File.Exists(fileName))
									{
										continue;
									}
									
									int partType = (int)de.Key;
									SPartInfo info = SPartInfo.FromType(partType);
									string folder = string.Empty;
									string szHint = rd["part_item_name"].ToString() + ": {0}";
									
									bool isFavourite = workArea.CheckLayerAsFavourite(rd["part_file_name"].ToString());
									
									pView.AddImageInQueue(fileName, folder, string.Format(szHint, rd["part_file_name"]), isFavourite);
								}
							}
							
							rd.Close();
						}
						
						pView.EndInit();
					}
					else
					{
						// For styles, the text is stored in m_ValueForStyleFilterName and the
						// styles are reloaded for the current category.
						m_ValueForStyleFilterName = e.InputText;
						LoadStyles(stylesView, CurrentCategory);
					}
				}
				catch (Exception)
				{
				}
				
				// The connection is closed after the try block, and that line is reached because
				// every exception is caught above.
				if (conn != null)
				{
					conn.Close();
				}
				
				waitDlg.Close();
			}
			else
			{
				if (m_eCurrentGroup == GroupType.Style)
				{
					Form frmParent = FindForm();
					if (frmParent != null)
					{
						PartFilterDlg pfd = null;
						
						foreach (Form item in frmParent.OwnedForms)
						{
							if (item is PartFilterDlg)
							{
								pfd = (item as PartFilterDlg);
							}
						}
						
						if (pfd != null)
						{
							frmParent.RemoveOwnedForm(pfd);
							pfd.Close();						
							applyFilterBtn_Click(this.applyFilterHairBtn, EventArgs.Empty);
						}
					}
					LoadStyles(pView, CurrentCategory);
				}
				else
				{
					LoadThumbImages(pView);
				}
			}
		}
		
		/// <summary>
		/// Renders each part of the current filter to a PNG in pathNew. Every matching .hmp file
		/// found in the search folders is added to the work area as a layer, saved, and removed
		/// again. For example, pathNew Out and file h01.hmp give Out\h01.png.
		/// </summary>
		private void RefreshBase(ThumbView thumbViewer, int styleCategory, string pathNew)
		{
			
			OleDbConnection conn = null;
			
			try
			{
				//Init Connectiong String
				conn = new OleDbConnection(HMHelper.ConnectionString);
				conn.Open();
				Hashtable foldersToSearch = new Hashtable();
				int filterId = GetFilterId(conn, out foldersToSearch);
				SetGetNowFilterValue = filterId;
				
				string commandText = "SELECT DISTINCT filter_part_items.filter_id, parts.part_item_id, part_items.part_item_name, parts.part_file_name, parts.part_id";
				commandText += " FROM (part_items INNER JOIN filter_part_items ON part_items.part_item_id = filter_part_items.part_item_id) INNER JOIN (parts INNER JOIN parts_info ON parts.part_id = parts_info.part_id) ON part_items.part_item_id = parts.part_item_id";
				
				string whereExpr = string.Empty;
				
				switch (m_eCurrentGroup)
				{
					case GroupType.HairsFemale:
						whereExpr = " AND parts_info.user_parameter_value_id = " + Localizer.Instance.GetID(XmlNodes.UserHairsFemale);
						break;
					case GroupType.HairsMale:
						whereExpr = " AND parts_info.user_parameter_value_id = " + Localizer.Instance.GetID(XmlNodes.UserHairsMale);
						break;
					case GroupType.HairsChild:
						whereExpr = " AND parts_info.user_parameter_value_id = " + Localizer.Instance.GetID(XmlNodes.UserHairsChild);
						break;
					default:
						break;
				}
				
				// Here the filter id is bound as a parameter instead of being written into the SQL
				// text.
				commandText += " WHERE filter_part_items.filter_id = ?" + whereExpr;
				commandText += " ORDER BY  parts.part_id, parts.part_item_id";
				
				thumbViewer.BeginInit();
				
				using (OleDbCommand cmd = new OleDbCommand(commandText, conn))
				{
					cmd.Parameters.Add("@filter_part_items.filter_id", OleDbType.Integer).Value = filterId;
					OleDbDataReader rd = cmd.ExecuteReader();
					while (rd.Read())
					{
						foreach (DictionaryEntry de in foldersToSearch)
						{
							string fileName = de.Value.ToString() + "\\" + rd["part_file_name"].ToString() + ".hmp";
							
							if (!File.Exists(fileName))
							{
								continue;
							}
							
							SPartInfo.FromType((int)de.Key);
							// SaveAsPart and RemoveLayer act on ActiveLayer. These three steps
							// stay correct only while AddLayer leaves the new layer active, and
							// removing it keeps the work area unchanged after each file.
							workArea.AddLayer(fileName, true);
							workArea.ActiveLayer.SaveAsPart(fileName, (pathNew + "\\" + Path.GetFileNameWithoutExtension(fileName) + ".png"));
							workArea.RemoveLayer(workArea.ActiveLayer);
						}
					}
					rd.Close();

				}
				
				thumbViewer.EndInit();
			}
			catch (Exception)
			{
			}
			finally
			{
				if (conn != null)
				{
					conn.Close();
				}
			}
		}

		/// <summary>
		/// Loads hairstyle previews for a style category. An owned filter dialog for a non-style
		/// part type is first replaced by a shown style dialog. Without a dialog, the styles are
		/// queried directly, and the finally block reapplies a filter through a dialog.
		/// </summary>
		private void LoadStyles(ThumbView thumbViewer, int styleCategory)
		{
			WaitDlg waitDlg = new WaitDlg();
			waitDlg.Owner = FindForm();
			waitDlg.InfoText = Localizer.Instance.GetString(XmlNodes.Part);
			waitDlg.Show();
			Application.DoEvents();
						
			Form frmParent = FindForm();
			
			PartFilterDlg pfd = null;
			
			if (frmParent != null)
			{
				foreach (Form item in frmParent.OwnedForms)
				{
					if (item is PartFilterDlg)
					{
						pfd = (item as PartFilterDlg);
					}
				}
			}
			
			if (pfd != null)
			{
				// A dialog whose part type is not a style was opened for another group, so it is
				// swapped for a style dialog.
				if ((SPartInfo.FromType(pfd.Selections.PartType)).IsStyle() == false)
				{
					
					// A default style filter holding the user's gender is saved only when that
					// gender is known; otherwise filtersShowed gets no Style entry.
					if (!filtersShowed.Contains(GroupType.Style))
					{
						FilterDlgSelections fd = new FilterDlgSelections();
						fd.PartType = 99;
					
						fd.UserSelections = new Hashtable();
						
						if (!UPUserName.IsGenderUndefined)
						{
							object gender = Localizer.Instance.GetID(UPUserName.IsMale ? XmlNodes.UserHairsMale : XmlNodes.UserHairsFemale);
							fd.UserSelections.Add(Localizer.Instance.GetID(XmlNodes.UserName), gender);
							filtersShowed.Add(GroupType.Style, fd);
						}
					}
					
					pfd.Close();
					pfd.Dispose();
					
					pfd = IniFilterDlg();
					pfd.Owner = frmParent;
					
					// The dialog is placed at the bottom-left of the work area's parent, flush
					// with its bottom edge.
					pfd.Location = new Point(workArea.Parent.Left + 2, workArea.Parent.Bottom - pfd.Height);
					
					pfd.Closed += new EventHandler(filterDialog_Closed);
					pfd.FilterChanged += new FilterChangedEventHandler(filterDialog_FilterChanged);
					pfd.OnFilterByValueChanged += fdlg_OnFilterByValueChanged;
					
					pfd.Show();
				}
				
			}
			
			OleDbConnection conn = null;		
			
			try
			{
				workArea.RemoveItems(typeof(Outline));
				SPartInfo sPart = GroupTypeToSPartInfo(m_eCurrentGroup);				
				
				// When a dialog exists, the query below is skipped and the dialog's FilterChanged
				// does the loading in the finally block.
				if (pfd == null)
				{
					if	(!filtersShowed.Contains(m_eCurrentGroup)) 
					{
						if (		(filterStylesColorType == 0 && m_eCurrentGroup == GroupType.Style)
						         || (filterHairsColorType == 0 && m_eCurrentGroup != GroupType.Style))
						{
							// Each hint is the localized part name followed by the preview file
							// name.
							string itemFormat = sPart.ToString(Localizer.Instance) + ": {0}";
							
							string commandText = "SELECT hairstyles.hairstyle_name, hairstyles.hairstyle_preview";
							commandText += " FROM hairstyles INNER JOIN hairstyles_info ON hairstyles.hairstyle_id = hairstyles_info.hairstyle_id";
							// The IN list holds the category, plus StyleGenderId when the gender
							// is known.
							commandText += " WHERE hairstyles_info.user_parameter_value_id IN ";
							
							if (UPUserName.IsGenderUndefined)
							{
								commandText += string.Format("({0})", styleCategory);
							}
							else
							{
								// find by category and gender
								commandText += string.Format("({0}, {1})", styleCategory, StyleGenderId);
							}
							
							if (isTrialVersion)
							{
								commandText += " AND hairstyles.demo = ?";
							}
							
							commandText += " GROUP BY hairstyles.hairstyle_name, hairstyles.hairstyle_preview, hairstyles_info.hairstyle_id";
							// HAVING COUNT(*) equals the number of ids in the IN list, so a style
							// must carry all of them. For example, category 5 and gender id 12
							// give IN (5, 12) with COUNT(*) = 2, which keeps only styles tagged
							// with both.
							commandText += string.Format(" HAVING COUNT(*) = {0}", UPUserName.IsGenderUndefined ? 1 : 2);
							commandText += " ORDER BY hairstyles_info.hairstyle_id";
							
							//Init Connectiong String
							conn = new OleDbConnection(HMHelper.ConnectionString);
							conn.Open();
							
							string folder = string.Empty;
							
							using (OleDbCommand cmd = new OleDbCommand(commandText, conn))
							{
								if (isTrialVersion)
								{
									cmd.Parameters.Add("@demo", OleDbType.Boolean).Value = true;
								}
								
								OleDbDataReader rd = cmd.ExecuteReader();
								
								string stylesPath = HMHelper.StylesPath;
								
								thumbViewer.BeginInit();
								
								while (rd.Read())
								{
									// A preview is looked for under StylesPath first, then in the
									// user style catalog, and it is queued only if one of the two
									// exists.
									folder = stylesPath + "\\" + rd["hairstyle_preview"].ToString();
									
									if (!File.Exists(folder))
									{
										folder = HMFilePart.CatalogForUserStyle + "\\" + rd["hairstyle_preview"].ToString();
									}
									
									if (File.Exists(folder))
									{
										thumbViewer.AddImageInQueue(folder, string.Empty, 
										                            string.Format(itemFormat, Path.GetFileNameWithoutExtension(folder)),
										                            workArea.CheckLayerAsFavourite(rd["hairstyle_name"].ToString()));
									}
								}
								
								rd.Close();
								
								thumbViewer.EndInit();
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (conn != null)
				{
					conn.Close();
				}
				
				// An existing dialog re-raises FilterChanged so its handlers reload the view with
				// its selections. Otherwise the same hidden temporary dialog as in LoadThumbImages
				// is used when a saved or color filter applies.
				if (pfd != null)
				{
					pfd.InvokeFilterChanged();
				}
				else if (filtersShowed.Contains(m_eCurrentGroup) ||
				         ((filterStylesColorType != 0 && m_eCurrentGroup == GroupType.Style) || (filterHairsColorType != 0 && m_eCurrentGroup != GroupType.Style)))
				{
					pfd = IniFilterDlg();
					pfd.Owner = frmParent;
					pfd.Closed += new EventHandler(filterDialog_Closed);
					pfd.FilterChanged += new FilterChangedEventHandler(filterDialog_FilterChanged);
					pfd.OnFilterByValueChanged += fdlg_OnFilterByValueChanged;
					pfd.InvokeFilterChanged();
					pfd.Close();
					pfd.Dispose();
				}
				
				waitDlg.Close();
			}
		}
		
        /// <summary>
        /// Runs when the panel is shown or hidden.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
			// Resetting or reselecting happens only when the parent AnimationPanel is not
			// animating and the work area has objects.
			if ((Parent is AnimationPanel) && (!((AnimationPanel)Parent).IsAnimate) && workArea.HasObjects)
            {
                if (this.Visible == true && workArea != null && workArea.HasObjects && ((this.Parent is AnimationPanel) && (!((AnimationPanel)Parent).IsAnimate)))
                {
                    // With no group chosen yet, the hair button for the user's gender is clicked;
                    // an undefined gender clicks neither. Style category items are reset to Normal
                    // and the styles view is emptied.
                    if (m_eCurrentGroup == GroupType.Unknown)
					{
						if (!UPUserName.IsGenderUndefined)
						{
							if (UPUserName.IsMale)
							{
								maleHairBtn.InvokeClick();
							}
							else
							{
								femaleHairBtn.InvokeClick();
							}
						}
						
						foreach (GroupsItem gi in stylesCategoryView.Items)
						{
							gi.GroupsItemState = GroupsItem.ItemState.Normal;
						}
						
						stylesView.ClearItems();
					}
					else
					{
						selectStyleButton();
					}
                    workArea.RemoveItems(typeof(Outline));
                    SetEnables();
                }

            }
			
            // An empty work area leaves nothing to show, so all three views are cleared.
            if ((this.Visible == true && workArea != null && !workArea.HasObjects))
            {
                thumbView.ClearItems();
                accessView.ClearItems();
                stylesView.ClearItems();
            }
			
			// Hiding the panel closes its owned filter, colourer and hair property dialogs, so
			// none of them stays open without the panel.
			if ((this.Visible == false && this.FindForm() != null))
            {
				Form frmParent = this.FindForm();
				
				foreach (Form item in frmParent.OwnedForms)
				{
					if (item is PartFilterDlg)
					{
						item.Close();
					}
					if (item is ColourerDlg)
					{
						item.Close();
					}
					if (item is HairPropertiesDlg)
					{
						item.Close ();
					}
				}
			}
			base.OnVisibleChanged(e);
		}
		
		/// <summary>
		/// Builds a filter dialog for m_eCurrentGroup, tagged with the group, and restores that
		/// group's saved selections from filtersShowed. It sets the color type for the hair and
		/// style groups and loads the filter parameters for each listed group. A group without a
		/// case gets no parameters. Callers set the owner and attach the handlers.
		/// </summary>
		private PartFilterDlg IniFilterDlg()
		{
			PartFilterDlg pfd = new PrivaVio.Panels.PartFilterDlg();
			
			pfd.Tag = m_eCurrentGroup;
			
			if (filtersShowed.Contains(pfd.Tag))
			{
				pfd.Selections = filtersShowed[pfd.Tag] as FilterDlgSelections;
			}
			
			Localizer localizer = Localizer.Instance;
			
			switch (m_eCurrentGroup)
			{
				case GroupType.HairsFemale:
					pfd.Selections.ColorType = filterHairsColorType;
					
					pfd.LoadFilterParams(localizer.GetID(XmlNodes.HairFemale));
					break;
				
				case GroupType.HairsMale:
					pfd.Selections.ColorType = filterHairsColorType;
					
					pfd.LoadFilterParams(localizer.GetID(XmlNodes.HairMale));
					break;
				
				case GroupType.HairsChild:
					pfd.Selections.ColorType = filterHairsColorType;
					
					pfd.LoadFilterParams(localizer.GetID(XmlNodes.HairChild));
					break;
				
				case GroupType.Glasses:
					pfd.LoadFilterParams(localizer.GetID(XmlNodes.GlassOther));
					// Glasses also hide the dialog's parameter check.
					pfd.SetParamCheckVisibility(false);
					break;
				
				case GroupType.Access:
					pfd.LoadFilterParams(localizer.GetID(XmlNodes.AccessOther));
					break;
				
				case GroupType.Hats:
					pfd.LoadFilterParams(localizer.GetID(XmlNodes.HatOther));
					break;
				
				case GroupType.Lens:
					pfd.LoadFilterParams(localizer.GetID(XmlNodes.Lenses));
					break;
				
				case GroupType.Style:
					pfd.Selections.ColorType = filterStylesColorType;
					
					pfd.LoadFilterParams(8);
					break;
			}
			
			return pfd;
		}
		
		/// <summary>
		/// Opens the filter dialog for the current group. If one is already owned by the form, it
		/// is only brought to the front, so at most one is open through this path.
		/// </summary>
		private void applyFilterBtn_Click(object sender, EventArgs e)
		{
			
            Form frmParent = FindForm();
                    
            if (frmParent == null)
            {
                return;
            }
			
			foreach (Form item in frmParent.OwnedForms)
			{
				if (item is PartFilterDlg)
				{
					item.BringToFront();
					return;
				}
			}
			
			// The default gender selection for styles is seeded here just as in LoadStyles, so a
			// new style dialog starts filtered by the user's gender.
			if (m_eCurrentGroup == GroupType.Style)
			{
				if (!filtersShowed.Contains(GroupType.Style))
				{
					FilterDlgSelections fd = new FilterDlgSelections();
					fd.PartType = 99;
					
					fd.UserSelections = new Hashtable();
					
					if (!UPUserName.IsGenderUndefined)
					{
						object gender = Localizer.Instance.GetID(UPUserName.IsMale ? XmlNodes.UserHairsMale : XmlNodes.UserHairsFemale);
						fd.UserSelections.Add(Localizer.Instance.GetID(XmlNodes.UserName), gender);
						filtersShowed.Add(GroupType.Style, fd);
					}
				}
			}
			
			PartFilterDlg pfd = IniFilterDlg();
			
			pfd.Owner = frmParent;
			
			// The form's screen location is added to workArea.Parent's bounds, which sets the
			// dialog's bottom edge on that container's bottom and its left edge 2 pixels inside.
			pfd.Location = new Point(frmParent.Location.X + workArea.Parent.Left + 2,
			                         frmParent.Location.Y + workArea.Parent.Bottom - pfd.Height);
			
			pfd.Localize(Localizer.Instance);
			pfd.Closed += new EventHandler(filterDialog_Closed);
			pfd.FilterChanged += new FilterChangedEventHandler(filterDialog_FilterChanged);
			pfd.OnFilterByValueChanged += fdlg_OnFilterByValueChanged;
			
			// Only a dialog with restored selections applies them at once, so the view matches the
			// filter before the dialog appears.
			if (filtersShowed.Contains(pfd.Tag))
			{
				pfd.InvokeFilterChanged();
			}
			
			pfd.Show();
		}
		
		/// <summary>
		/// Fills thumbViewer from a command the caller has built; cmd.Connection must already be
		/// open, because GetFilterId uses it. Parts take the file name column plus .hmp, while
		/// styles take the preview column as a full file name and show the hairstyle name. For
		/// example, part h01 becomes h01.hmp, and a style preview s1.png is used as it is.
		/// </summary>
		void LoadThumbsFromCommand(OleDbCommand cmd, ThumbView thumbViewer)
		{
			// The view is cleared first, so each call replaces its contents instead of adding to
			// them.
			thumbViewer.ClearItems();
			
			Hashtable foldersToSearch = new Hashtable();
			
			int filterId = GetFilterId(cmd.Connection, out foldersToSearch);
			
			SetGetNowFilterValue = filterId;
			OleDbDataReader rd = cmd.ExecuteReader();
			
			thumbViewer.BeginInit();
			
			string fileNameColumn = "part_file_name";
			
			string headerColumn	= "part_file_name";
			
			string styleExtension = ".hmp";
			
			if (m_eCurrentGroup == GroupType.Style)
			{
				fileNameColumn = "hairstyle_preview";
				headerColumn = "hairstyle_name";
				styleExtension = string.Empty;
			}
			
			while (rd.Read())
			{
				foreach (DictionaryEntry de in foldersToSearch)
				{
					string fileName = de.Value.ToString() + "\\" + rd[fileNameColumn].ToString() + styleExtension;
					
					if (File.Exists(fileName))
					{
						if (m_eCurrentGroup == GroupType.Style)
						{
							thumbViewer.AddImageInQueue(fileName, string.Empty, rd[headerColumn].ToString(), workArea.CheckLayerAsFavourite(rd[headerColumn].ToString()));
						}
						else
						{
							thumbViewer.AddImageInQueue(fileName, string.Empty, rd[headerColumn].ToString(), workArea.CheckLayerAsFavourite(rd[headerColumn].ToString()));
						}
					}
				}
			}
			
			rd.Close();
			
			thumbViewer.EndInit();
		}
		
		/// <summary>
		/// Reloads hair and access groups
		/// </summary>
		public void ReloadThumbs()
		{
			// Nothing is reloaded when no tab is selected.
			if (tabCtrl.SelectedIndex == -1) return;
			
			CustomTabPage current = tabCtrl.TabPages[tabCtrl.SelectedIndex];
			
			// The active tab's view is reloaded now, and the other two tabs are marked as needing
			// a reload. The accessories tab loads through LoadThumbImages, so m_eCurrentGroup
			// decides which parts it gets.
			if (current.Equals(hairPage))
			{
				m_accesTumbNeedsReload = true;
				m_styleTumbNeedsReload = true;
				LoadThumbImages(thumbView);
			}
			else if (current.Equals(accessoriesPage))
			{
				m_hairTumbNeedsReload = true;
				m_styleTumbNeedsReload = true;
				LoadThumbImages(accessView);
			}
			else if (current.Equals(hairStylePage))
			{
				m_hairTumbNeedsReload = true;
				m_accesTumbNeedsReload = true;
				LoadStyles(stylesView, CurrentCategory);
			}
		}
	}
}
