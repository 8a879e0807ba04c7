/*
 * Drives the filter, tab and region parts of the groups panel. It reloads thumbnail views and hair
 * color combos from an OLE DB database, and stores each filter dialog's selections per group in
 * filtersShowed. Button, tab and region handlers set the shared m_eCurrentGroup. The filter
 * handler and GetFilterId read that group to decide which parts, colors and catalogs apply.
 * GroupsPanel_Load fills m_buttonList and tags the hair and accessory buttons, and tab activation
 * relies on that list and those tags. The m_*TumbNeedsReload flags are cleared by tab activation
 * once it has clicked a button to refresh its view.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Tools;
using Bradanor.PrivaVio.Scan;

namespace Bradanor.PrivaVio.Panels
{
	public partial class GroupsPanel : TransparentControl, ILocalizable, IWizardPage
	{
		#region Hairs events
		/// <summary>
		/// Shows a wait dialog and picks the thumbnail view of the selected tab. It reloads
		/// thumbnails when parameters changed or the group is Style. Then it either fills the color
		/// combo with colors for the chosen color type or restores the unfiltered palette list.
		/// Exceptions inside the try only reach debug output, and the finally block always
		/// refreshes enables and closes the wait dialog.
		/// </summary>
		private void filterDialog_FilterChanged(object sender, FilterChangedEventArgs e)
		{
			// The sender must be a PartFilterDlg, because dlg.Owner is read before anything else.
			PartFilterDlg dlg = sender as PartFilterDlg;

			#region Wait Screen
			Bradanor.PrivaVio.Gui.WaitDlg waitDlg = new Bradanor.PrivaVio.Gui.WaitDlg();
			waitDlg.Owner = dlg.Owner;
			waitDlg.InfoText = Localizer.Instance.GetString(XmlNodes.hmwaWaitFiltering);
			waitDlg.Show();
			// DoEvents lets the wait dialog paint before the blocking database work starts.
			Application.DoEvents();
			#endregion

			ThumbView activeThumb = null;

			if(tabCtrl.SelectedIndex == -1)
				return;

			CustomTabPage activeTab = tabCtrl.TabPages[this.tabCtrl.SelectedIndex];

			// Only the hair, accessories and style tabs map to a view; any other tab leaves
			// activeThumb null, and it is passed on as null.
			if (activeTab.Equals(this.hairPage))
				activeThumb = this.thumbView;
			else if (activeTab.Equals(this.accessoriesPage))
				activeThumb = this.accessView;
			else if (activeTab.Equals(this.hairStylePage))
				activeThumb = this.stylesView;

			try
			{
				using (OleDbConnection conn = new OleDbConnection(HMHelper.ConnectionString))
				{
					conn.Open();

					// The Style group reloads its thumbnails on every filter change, even when
					// only the color type changed.
					if (e.ParamChanged || m_eCurrentGroup == GroupType.Style)
					{
						#region Select elements params filtering
						using (OleDbCommand cmd = BuildCommandForParamSelector(conn, e))
						{
							LoadThumbsFromCommand(cmd, activeThumb);
						}
						#endregion
					}
					// pi describes the current group; the color combos are touched only for parts
					// that are not styles, or that are hair.
					SPartInfo pi = GroupTypeToSPartInfo(m_eCurrentGroup);

					if (e.ColorTypeChanged)
					{
						#region Fill palette combo filtering
						if (!pi.IsStyle() || pi.IsHair())
						{
							using (OleDbCommand cmd2 = BuildCommandForColorType(conn, e))
							{
								DataTable colorsTable = new DataTable();

								// If the color query fails, both combos are reset to the full
								// pattern list and the method returns early; the outer finally
								// still runs.
								try
								{
									using (OleDbDataAdapter oda = new OleDbDataAdapter(cmd2))
									{
										oda.Fill(colorsTable);
									}
								}
								catch (Exception)
								{
									this.hairPaletteCombo.Tag = null;
									this.hairColorCombo.Items.Clear();
									if (this.hairColorCombo.ImageList != null)
										this.hairColorCombo.ImageList.Images.Clear();
									LoadPatterns();

									conn.Close();
									return;
								}

								// set colors combo data 
								Image btnImage = Localizer.Instance.GetImage(XmlNodes.hmwaBtnColorCube);
								// The swatch is one and a half times the colorList image size in
								// integer arithmetic, e.g. 16x16 gives 16*3/2 = 24, so 24x24.
								Size imgSize	= new Size(colorList.ImageSize.Width * 3 / 2, colorList.ImageSize.Height * 3 / 2);

								// For an active hair layer, the colors are ordered by pattern id;
								// ToTable copies the rows in view order into a new table, which
								// replaces the original.
								if (this.workArea.ActiveLayer != null && this.workArea.ActiveLayer.IsHair)
								{
									DataView dv = colorsTable.DefaultView;
									dv.Sort = "makeup_pattern_id ASC";
									colorsTable = dv.ToTable();
								}

								// While filtered colors are shown, the palette combo is disabled
								// and tagged "Filtered", and the color combo is enabled with its
								// Tag cleared.
								this.hairPaletteCombo.Enabled	= false;
								this.hairPaletteCombo.Tag		= "Filtered";
								this.hairPaletteCombo.Items.Clear();

								this.hairColorCombo.Enabled	= true;
								this.hairColorCombo.Tag		= null;

								// The previous data source is disposed before being replaced; the
								// cast requires it to be IDisposable.
								if(this.hairColorCombo.DataSource != null)
									((IDisposable) this.hairColorCombo.DataSource).Dispose();

								this.hairColorCombo.DataSource = colorsTable;
								this.hairColorCombo.Items.Clear();

								if (this.hairColorCombo.ImageList != null)
									this.hairColorCombo.ImageList.Images.Clear();

								Bradanor.PrivaVio.Makeups.MakeupSlider.FillComboWithColorizedValues(this.hairColorCombo, colorsTable, btnImage, imgSize, null);
							}
						}
						#endregion
					}
					// When the color type did not change, the palette tag is cleared, the color
					// combo Tag becomes 1 and the full pattern list is loaded again.
					if (!e.ColorTypeChanged)
					{
						#region If colortype changed fill the patterns without filter
						if (!pi.IsStyle() || pi.IsHair())
						{
							this.hairPaletteCombo.Tag			= null;
							this.hairColorCombo.Tag				= 1;

							LoadPatterns();
						}
						#endregion
					}
					conn.Close();
				}
			}
			catch(Exception exception)
			{
				Debug.WriteLine(exception.Message);
			}
			finally
			{
				// Reactivates the form hosting the panel, if there is one, and SetEnables runs
				// whether or not the loading succeeded.
				Form ownerForm = FindForm();

				if(ownerForm != null)
					ownerForm.Activate();

				SetEnables();
				waitDlg.Close();
			}
		}

		/// <summary>
		/// Maps m_eCurrentGroup to a filter id and reads every part item linked to that filter.
		/// catalogs maps each part_item_id to its general catalog. It also maps part_item_id*10 to
		/// the custom catalog when that directory exists and holds files. Groups missing from the
		/// switch, such as the makeup regions, leave the id at 0.
		/// </summary>
		private int GetFilterId(OleDbConnection conn, out Hashtable catalogs)
		{
			int filterId = 0;
			catalogs	 = new Hashtable();

			Localizer locFiltering = Localizer.Instance;
			switch(m_eCurrentGroup)
			{
				case GroupType.HairsFemale:
					filterId = locFiltering.GetID(XmlNodes.hmwffHairsFemale);
					break;
				case GroupType.HairsMale:
					filterId = locFiltering.GetID(XmlNodes.hmwffHairsMale);
					break;
				case GroupType.HairsChild:
					filterId = locFiltering.GetID(XmlNodes.hmwffHairsChild);
					break;
				case GroupType.Glasses:
					filterId = locFiltering.GetID(XmlNodes.hmwffGlasses);
					break;
				case GroupType.Access:
					filterId = locFiltering.GetID(XmlNodes.hmwffAccess);
					break;
				case GroupType.Hats:
					filterId = locFiltering.GetID(XmlNodes.hmwffHats);
					break;
				case GroupType.Lens:
					filterId = locFiltering.GetID(XmlNodes.hmwffLens);
					break;
				case GroupType.Style:
					// Style uses the literal id 8 instead of a Localizer lookup.
					filterId = 8;
					break;
			}

			string filterCommand  = "SELECT part_items.part_item_name, filter_part_items.part_item_id";
			filterCommand += " FROM part_items INNER JOIN filter_part_items ON part_items.part_item_id = filter_part_items.part_item_id";
			filterCommand += " WHERE filter_part_items.filter_id = ?";



			using(OleDbCommand cmd = new OleDbCommand(filterCommand, conn))
			{
				// Opens the connection only if the caller has not already done so.
				if(conn.State != ConnectionState.Open)
					conn.Open();

				// OLE DB binds parameters by position to the ? placeholder, so the order in which
				// they are added matters, not the parameter name.
				cmd.Parameters.Add("@filter_part_items.filter_id", OleDbType.Integer).Value = filterId;
				OleDbDataReader dataReader = cmd.ExecuteReader();
				while(dataReader.Read())
				{
					// The cast requires part_item_id to come back as an Int32.
					SPartInfo spi = new SPartInfo((int)dataReader["part_item_id"]);

					// For hair items, the first subtype is set from the selected hair group, so
					// the catalog paths computed below depend on female, male or child.
					if(spi.IsHair())
					{
						switch(m_eCurrentGroup)
						{

							case GroupType.HairsFemale:
								spi.subtype[0] = (int)EpiSubtypes.PitFemale;
								break;
							case GroupType.HairsMale:
								spi.subtype[0] = (int)EpiSubtypes.PitMale;
								break;
							case GroupType.HairsChild:
								spi.subtype[0] = (int)EpiSubtypes.PitChildren;
								break;

						}
					}

					// get general items catalog
					string catalog = "";
					
					if (spi.IsStyle())
					{
						// styles catalog is the root styles
						catalog = HMHelper.StylesPath;
					} 
	
					else
					{
						// plain items catalog
						catalog = HMFilePart.CatalogFromPart(spi);
					}

					// The Contains check keeps the first catalog for a repeated id; Hashtable.Add
					// would throw on a duplicate key.
					if (!catalogs.Contains((int)dataReader["part_item_id"]))
						catalogs.Add((int)dataReader["part_item_id"], catalog);

					// get custom element catalog
					catalog = HMFilePart.CatalogFromPart(spi, false, true, false);

					if(Directory.Exists(catalog))
					{
						DirectoryInfo catalogInfo = new DirectoryInfo(catalog);

						// Custom catalogs use the id times ten as key, e.g. id 37 gives 370.
						// GetFiles counts only top-level files, so a folder holding just
						// subfolders is skipped.
						if(catalogInfo.GetFiles().Length > 0 && !catalogs.Contains((int)dataReader["part_item_id"]*10))
							catalogs.Add((int)dataReader["part_item_id"]*10, catalog);
					}


				}
				// The reader is not in a using block, so it is closed here explicitly.
				dataReader.Close();
			}

			return filterId;
		}

		#endregion

		#region Filter dialog
		/// <summary>
		/// Unsubscribes all three handlers from the closing dialog. It then stores or overwrites
		/// its Selections in filtersShowed under its GroupType tag. It keeps the chosen color type
		/// for styles, or for hairs when the selected part type is hair.
		/// </summary>
		private void filterDialog_Closed(object sender, System.EventArgs e)
		{
			if (sender is PartFilterDlg)
			{
				PartFilterDlg dlg = sender as PartFilterDlg;
				dlg.Closed -= filterDialog_Closed;

				dlg.OnFilterByValueChanged -= fdlg_OnFilterByValueChanged;

				dlg.FilterChanged -= new FilterChangedEventHandler(filterDialog_FilterChanged);

				if(dlg.Tag is GroupType)
				{
					if(filtersShowed.Contains(dlg.Tag))
						filtersShowed[dlg.Tag] = dlg.Selections;
					else
						filtersShowed.Add(dlg.Tag, dlg.Selections);

					if(dlg.Tag.Equals(GroupType.Style))
						filterStylesColorType = dlg.Selections.ColorType;
					else if(new SPartInfo(dlg.Selections.PartType).IsHair())
						filterHairsColorType = dlg.Selections.ColorType;
				}
			}

		}


		#endregion

		#region Hair & style views events
		/// <summary>
		/// Hiding the hair thumbnail view also hides every child of makeupContainer.
		/// </summary>
		private void thumbView_VisibleChanged(object sender, System.EventArgs e)
		{
			if (!this.thumbView.Visible)
			{
				foreach (Control ctrl in this.makeupContainer.Controls)
					ctrl.Hide();
			}
		}

		/// <summary>
		/// Acts only when the button is not already pushed and the work area has objects; it
		/// switches the group to Style and loads the styles view.
		/// </summary>
		private void stylesBtn_Click(object sender, System.EventArgs e)
		{
			SkinButton swapBtn = sender as SkinButton;

			if (!swapBtn.Pushed && this.workArea.HasObjects)
			{
				SetPush(sender);

				// styles load
				m_eCurrentGroup = GroupType.Style;
				LoadStyles(this.stylesView, 1);
			}

		}

		/// <summary>
		/// Uses the same enable rule as GroupsPanel_Load: group buttons work only while the work
		/// area is visible and holds objects.
		/// </summary>
		private void workArea_LayerAdded(object sender, System.EventArgs e)
		{
			foreach (SkinButton button in m_buttonList)
				button.Enabled = this.workArea.Visible && this.workArea.HasObjects;
		}

		#endregion

		/// <summary>
		/// Registers every group button in m_buttonList, which the enable and tab-activation logic
		/// iterate. It tags the hair and accessory buttons with their GroupType, so a pushed button
		/// can restore m_eCurrentGroup; region buttons get no Tag.
		/// </summary>
		private void GroupsPanel_Load(object sender, System.EventArgs e)
		{
			#region Hairs btn & group types
			// hair type
			m_buttonList.Add(femaleHairBtn);
			m_buttonList.Add(maleHairBtn);
			m_buttonList.Add(childHairBtn);

			this.femaleHairBtn.Tag = GroupType.HairsFemale;
			this.maleHairBtn.Tag   = GroupType.HairsMale;
			this.childHairBtn.Tag  = GroupType.HairsChild;
			#endregion

			#region Regions init
			// eyebrow
			m_buttonList.Add(this.eyeBrowBtn);
			// eyeshade
			m_buttonList.Add(this.eyeShadeBtn);
			// eyeline
			m_buttonList.Add(this.eyeLineBtn);
			// eyelash
			m_buttonList.Add(this.eyeLashBtn);

			// Lips outlines
			m_buttonList.Add(this.lipsOutlineBtn);
			// lips
			m_buttonList.Add(this.lipsBtn);

			// skin
			m_buttonList.Add(this.skinBtn);
			// rouge
			m_buttonList.Add(this.rougeBtn);
			#endregion

			#region Accesories init
			// glasses
			m_buttonList.Add(this.glassesBtn);
			// accesories
			m_buttonList.Add(this.accessoriesBtn);
			// hats
			m_buttonList.Add(this.hatsBtn);
			// lens
			m_buttonList.Add(this.lensBtn);

			// btn Tag
			this.glassesBtn.Tag			= GroupType.Glasses;
			this.accessoriesBtn.Tag		= GroupType.Access;
			this.hatsBtn.Tag			= GroupType.Hats;
			this.lensBtn.Tag			= GroupType.Lens;
			#endregion

			foreach (SkinButton button in m_buttonList)
				button.Enabled = this.workArea.Visible && this.workArea.HasObjects;

			// The makeup container starts hidden until a region slider is shown.
			this.makeupContainer.Hide();
		}

		/// <summary>
		/// Looks up the hairstyle XML whose preview matches the file-name part of the clicked
		/// thumbnail path, and loads it into the work area through a memory stream. Any exception
		/// is swallowed, and the wait dialog is closed in finally.
		/// </summary>
		private void stylesView_ThumbClick(object sender, ThumbClickEventArgs args)
		{
			#region Wait Screen
			Bradanor.PrivaVio.Gui.WaitDlg waitDlg = new Bradanor.PrivaVio.Gui.WaitDlg();
			waitDlg.Owner = this.FindForm();
			waitDlg.InfoText = Localizer.Instance.GetString(XmlNodes.hmwaWaitGeneratingHair);
			waitDlg.Show();
			Application.DoEvents();
			#endregion

			if (this.workArea == null)
				return;

			OleDbConnection conn = null;

			try
			{
				conn = new OleDbConnection(HMHelper.ConnectionString);

				conn.Open();

				string strQry = "SELECT hairstyle_xml FROM hairstyles WHERE hairstyle_preview = ?";

				using (OleDbCommand cmd = new OleDbCommand(strQry, conn))
				{
					// Only the file name is matched, so thumbnails with the same name in different
					// folders resolve to the same hairstyle.
					cmd.Parameters.Add(new OleDbParameter("@hairstyle_preview", Path.GetFileName(args.Path)));

					object oRes = cmd.ExecuteScalar();

					if (oRes != null)
					{
						// The XML string is turned back into bytes with the system default
						// encoding so that LoadHairStyle can read it as a stream.
						Encoding encoder = Encoding.Default;
						byte[] data = encoder.GetBytes(oRes.ToString());

						using (Stream stream = new MemoryStream(data))
						{
							this.workArea.LoadHairStyle(stream);
						}
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// The connection is not in a using block, so it is closed and disposed here.
				if (conn != null)
				{
					conn.Close();
					conn.Dispose();
				}

				waitDlg.Close();
			}
		}

		/// <summary>
		/// Runs on every tab change. It removes outlines and works out whether a registered button
		/// or style item on the new page is already pushed. It then either clicks a default button
		/// or restores m_eCurrentGroup, and sets which layers are active. It closes any filter
		/// dialog when appropriate and always closes the colourer dialog.
		/// </summary>
		private void tabCtrl_PageActivated(object sender, TabPageEventArgs e)
		{
			bool itemPushed = false;

			// Outline objects are removed from the work area only while the panel is visible.
			if(this.Visible)
				this.workArea.RemoveItems(typeof(PrivaVio.Core.Outline));

			// itemPushed becomes true if any registered button placed on this page is pushed.
			foreach(SkinButton btnMakeup in m_buttonList)
				if(e.TabPage.Controls.Contains(btnMakeup))
					itemPushed |= btnMakeup.Pushed;

			if (e.TabPage.Equals(this.hairPage))
			{				
				if (!itemPushed)
					this.femaleHairBtn.InvokeClick();

				else
				{
					foreach (SkinButton button in m_buttonList)
						if (e.TabPage.Controls.Contains(button) && button.Pushed)
							m_eCurrentGroup = (GroupType) button.Tag;
				}

				// Only Layer items whose part is hair stay active; every other item is
				// deactivated.
				foreach (IWAObject item in this.workArea.Items)
					item.Active = item is Bradanor.PrivaVio.Core.Layer && ((Bradanor.PrivaVio.Core.Layer) item).PartInfo.IsHair();

				// A pending reload clicks the female hair button regardless of which hair button
				// was pushed, then clears the flag.
				if (itemPushed && m_hairTumbNeedsReload)
				{
					this.femaleHairBtn.InvokeClick();
					m_hairTumbNeedsReload = false;
					
				}

			}
			else if (e.TabPage.Equals(this.accessoriesPage))
			{
				// A pending accessories reload goes through the glasses button and clears its
				// flag.
				if (itemPushed && this.m_accesTumbNeedsReload)
				{
					this.glassesBtn.InvokeClick();
					m_accesTumbNeedsReload = false;
				}

				
				if (!itemPushed)
					this.glassesBtn.InvokeClick();
				else
				{
					foreach (SkinButton button in m_buttonList)
						if (e.TabPage.Controls.Contains(button) && button.Pushed)
							m_eCurrentGroup = (GroupType) button.Tag;
				}

			}
			else if (e.TabPage.Equals(this.hairStylePage))
			{
				// On the style page, a pushed category item also counts as pushed.
				foreach (GroupsItem gitem in this.stylesCategoryView.Items)
					itemPushed |= gitem.GroupsItemState == GroupsItem.ItemState.Pushed;

				if(itemPushed && this.m_styleTumbNeedsReload && this.stylesCategoryView.Items.Count > 0)
				{
					this.stylesCategoryView.Items[0].InvokeClick();
					m_styleTumbNeedsReload = false;
				}

				// With nothing pushed, the first category is clicked. Otherwise the group becomes
				// Style, which also happens when there are no categories at all.
				if (!itemPushed && this.stylesCategoryView.Items.Count > 0)
					this.stylesCategoryView.Items[0].InvokeClick();

				else
					this.m_eCurrentGroup = GroupType.Style;

			}
			else if (e.TabPage.Equals(this.makeupPage))
			{
				// On the makeup page, only layers whose part info is undefined stay active.
				foreach (IWAObject item in this.workArea.Items)
					item.Active = item is Bradanor.PrivaVio.Core.Layer && ((Bradanor.PrivaVio.Core.Layer) item).PartInfo.IsUndefined();
			}

			Form owner = FindForm();
			// An open filter dialog is closed when the page already has a pushed item or is the
			// makeup page. On non-makeup pages the filter is then applied again through the apply
			// button's handler. If several are open, only the last PartFilterDlg found is closed.
			if (itemPushed || e.TabPage.Equals(this.makeupPage))
			{
				#region Close filter
				if (owner != null)
				{
					// look for a filter form
					PartFilterDlg fdlg = null;
					foreach (Form form in owner.OwnedForms)
						if (form is PartFilterDlg)
							fdlg = form as PartFilterDlg;

					// close the form if any
					if (fdlg != null)
					{
						owner.RemoveOwnedForm(fdlg);
						fdlg.Close();

						if (!e.TabPage.Equals(this.makeupPage))
							applyFilterBtn_Click(this.applyFilterHairBtn, EventArgs.Empty);

					}
				}
				#endregion
			}

			#region Close colourer dialog
			// Any colourer dialog owned by the form is closed on every tab change.
			if (owner != null)
			{
				// look for a colourer form
				ColourerDlg cdlg = null;
				foreach (Form form in owner.OwnedForms)
					if (form is ColourerDlg)
						cdlg = form as ColourerDlg;

				// close the form if any
				if (cdlg != null)
					cdlg.Close();
			}
			#endregion

			SetEnables();
		}

		/// <summary>
		/// Needs objects in the work area. It pushes the sender and sets the group from the
		/// sender's identity. A sender that matches no button leaves the group unchanged but still
		/// reloads accessView.
		/// </summary>
		private void accesoryBtn_Click(object sender, System.EventArgs e)
		{
			if (this.workArea.HasObjects)
			{
				SetPush(sender);

				if (sender.Equals(this.glassesBtn))
					m_eCurrentGroup = GroupType.Glasses;

				if (sender.Equals(this.accessoriesBtn))
					m_eCurrentGroup = GroupType.Access;

				if (sender.Equals(this.hatsBtn))
					m_eCurrentGroup = GroupType.Hats;

				if (sender.Equals(this.lensBtn))
					m_eCurrentGroup = GroupType.Lens;

				LoadThumbImages(this.accessView);
			}

		}

		#region Regions
		/// <summary>
		/// Choosing a region resets the other two region buttons, so only one region across all
		/// three is selected. Indices not listed leave m_eCurrentGroup unchanged and show no
		/// slider.
		/// </summary>
		private void regionsBtn1_RegionSelected(object sender, RegionEventArgs args)
		{
			regionsBtn2.ResetAllRegions();
			regionsBtn3.ResetAllRegions();

			switch (args.RegionIndex)
			{
				case (int) RegionType.Eyebrow:
					m_eCurrentGroup = GroupType.Eyebrow;
					this.ShowSlider(this.eyebrowSlider);
					break;
				case (int) RegionType.Eye:
					m_eCurrentGroup = GroupType.Eyeshade;
					this.ShowSlider(this.eyeshadeSlider);
					break;
				case (int) RegionType.Eyeline:
					m_eCurrentGroup = GroupType.Eyeline;
					this.ShowSlider(this.eyelinesSlider);
					break;
				case (int) RegionType.EyeLash:
					m_eCurrentGroup = GroupType.EyeLash;
					this.ShowSlider(this.eyelashesSlider);
					break;
			}
		}

		private void regionsBtn2_RegionSelected(object sender, RegionEventArgs args)
		{
			regionsBtn1.ResetAllRegions();
			regionsBtn3.ResetAllRegions();

			switch (args.RegionIndex)
			{
				// RegionType.Lips maps to LipsOutline and LipsEdge maps to Lips; the tooltips
				// below pair them the same way.
				case (int) RegionType.Lips:  
					m_eCurrentGroup = GroupType.LipsOutline;
					this.ShowSlider(this.lipsOutlineSlider);
					break;
				case (int) RegionType.LipsEdge:
					m_eCurrentGroup = GroupType.Lips;
					this.ShowSlider(this.lipsSlider);
					break;
			}
		}

		private void regionsBtn3_RegionSelected(object sender, RegionEventArgs args)
		{
			regionsBtn1.ResetAllRegions();
			regionsBtn2.ResetAllRegions();

			switch (args.RegionIndex)
			{
				case (int) RegionType.Skin:
					m_eCurrentGroup = GroupType.Skin;
					this.ShowSlider(this.skinRenderSlider);
					break;
				case (int) RegionType.Rouge:
					m_eCurrentGroup = GroupType.Rouge;
					this.ShowSlider(this.rougeSlider);
					break;
			}
		}

		/// <summary>
		/// Sets the tooltip for the hovered region, clears it for any other index, and does nothing
		/// if no Localizer instance exists.
		/// </summary>
		private void regionsBtn1_ActiveRegionChanged(object sender, RegionEventArgs args)
		{
			Localizer localizer = Localizer.Instance;

			if (localizer == null)
				return;

			switch (args.RegionIndex)
			{
				case (int) RegionType.Eyebrow:
					toolTips.SetToolTip(this.regionsBtn1, localizer.GetHint(XmlNodes.hmhfEyebrow));
					break;
				case (int) RegionType.Eye:
					toolTips.SetToolTip(this.regionsBtn1, localizer.GetHint(XmlNodes.hmhfEyeshade));
					break;
				case (int) RegionType.Eyeline:
					toolTips.SetToolTip(this.regionsBtn1, localizer.GetHint(XmlNodes.hmhfEyeline));
					break;
				case (int) RegionType.EyeLash:
					toolTips.SetToolTip(this.regionsBtn1, localizer.GetHint(XmlNodes.hmhfEyelash));
					break;
				default:
					toolTips.SetToolTip(this.regionsBtn1, String.Empty);
					break;
			}
		}

		private void regionsBtn2_ActiveRegionChanged(object sender, RegionEventArgs args)
		{
			Localizer localizer = Localizer.Instance;

			if (localizer == null)
				return;

			switch (args.RegionIndex)
			{
				case (int) RegionType.Lips:
					toolTips.SetToolTip(this.regionsBtn2, localizer.GetHint(XmlNodes.hmhfLipsOutline));
					break;
				case (int) RegionType.LipsEdge:
					toolTips.SetToolTip(this.regionsBtn2, localizer.GetHint(XmlNodes.hmhfLips));
					break;
				default:
					toolTips.SetToolTip(this.regionsBtn2, String.Empty);
					break;
			}
		}

		private void regionsBtn3_ActiveRegionChanged(object sender, RegionEventArgs args)
		{
			Localizer localizer = Localizer.Instance;

			if (localizer == null)
				return;

			switch (args.RegionIndex)
			{
				case (int) RegionType.Skin:
					toolTips.SetToolTip(this.regionsBtn3, localizer.GetHint(XmlNodes.hmhfSkinRender));
					break;
				case (int) RegionType.Rouge:
					toolTips.SetToolTip(this.regionsBtn3, localizer.GetHint(XmlNodes.hmhfRouge));
					break;
				default:
					toolTips.SetToolTip(this.regionsBtn3, String.Empty);
					break;
			}
		}
		#endregion

		#region Aux Methods

		// cargo paletas de color pelo
		private bool LoadPatterns()
		{
			SkinCombo combo = this.hairPaletteCombo;

			this.hairColorCombo.SelectedItem = null;

			OleDbConnection conn = null;
			try
			{
				conn = new OleDbConnection(HMHelper.ConnectionString);

				conn.Open();

				// Query string for the recordset controls 
				string sqry = "SELECT makeup_pattern_id, makeup_pattern, makeup_item_id FROM makeup_patterns WHERE makeup_item_id = ? ORDER BY makeup_pattern_id";

				if (this.workArea.ActiveLayer != null && this.workArea.ActiveLayer.IsHair && !this.ShowEmptyColors)
				{
					string strPartFileName = Path.GetFileNameWithoutExtension(workArea.ActiveLayer.LayerInfo.FileName);

					Object oPartId;
					using (OleDbCommand temp_cmd = new OleDbCommand())
					{
						temp_cmd.Connection = conn;
						temp_cmd.CommandType = CommandType.Text;
						// The single parameter is bound by position, whatever its name in the SQL.
						temp_cmd.CommandText = "select part_id from parts where part_file_name=@path";
						temp_cmd.Parameters.Add(new OleDbParameter("path", strPartFileName));

						oPartId = temp_cmd.ExecuteScalar();
						if (oPartId != null)
						{
							// The part id is concatenated into the SQL as an integer through
							// Convert.ToInt32, and the result stays ordered by pattern id.
							sqry = "SELECT DISTINCT makeup_patterns.makeup_pattern, makeup_patterns.makeup_pattern_id FROM " +
								"makeup_patterns INNER JOIN (makeup_colors INNER JOIN custom_colors ON makeup_colors.makeup_color_id = " +
								"custom_colors.makeup_color_id) ON makeup_patterns.makeup_pattern_id = makeup_colors.makeup_pattern_id " +
								"WHERE (((custom_colors.part_id)=" + Convert.ToInt32(oPartId) + ")) ORDER BY makeup_patterns.makeup_pattern_id";
						}
					}
				}

				DataTable patternsTable = new DataTable("makeup_patterns");

				using (OleDbCommand command = new OleDbCommand(sqry, conn))
				{
					// add the parameter
					OleDbParameter param = new OleDbParameter("@makeup_item_id",
						Makeup.ToDB(Makeup.ElementType.Colorizer));

					command.Parameters.Add(param);

					using (OleDbDataAdapter adapter = new OleDbDataAdapter(command))
					{
						// fill the table with data
						adapter.Fill(patternsTable);

						// set the data source
						if (combo.DataSource != null)
							((IDisposable) combo.DataSource).Dispose();

						combo.DataSource		= patternsTable;

						// Items are rebuilt from the table in row order, so combo index i matches
						// patternsTable.Rows[i].
						combo.Items.Clear();

						for (int i = 0; i < patternsTable.Rows.Count; i++)
							combo.Items.Add(patternsTable.Rows[i]["makeup_pattern"]);
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// The connection is closed only if Open succeeded.
				if (conn != null && conn.State == ConnectionState.Open)
					conn.Close();
			}

			return false;
		}

		// cargo paletas de color pelo
		private void ReloadPatternsForSelectHair()
		{
			SkinCombo combo = this.hairPaletteCombo;

			this.hairColorCombo.SelectedItem = null;

			OleDbConnection conn = null;

			string strPartFileName = Path.GetFileNameWithoutExtension(workArea.ActiveLayer.LayerInfo.FileName);

			try
			{
				conn = new OleDbConnection(HMHelper.ConnectionString);

				conn.Open();

				// Query string for the recordset controls 
				string sqry = "SELECT makeup_pattern_id, makeup_pattern, makeup_item_id FROM makeup_patterns WHERE makeup_item_id = ? ORDER BY makeup_pattern_id";

				if (workArea.ActiveLayer != null && workArea.ActiveLayer.IsHair)
				{
					Object oPartId;
					using (OleDbCommand temp_cmd = new OleDbCommand())
					{
						temp_cmd.Connection = conn;
						temp_cmd.CommandType = CommandType.Text;
						temp_cmd.CommandText = "select part_id from parts where part_file_name=@path";
						temp_cmd.Parameters.Add(new OleDbParameter("path", strPartFileName));

						oPartId = temp_cmd.ExecuteScalar();
						if (oPartId != null)
						{
							// Unlike LoadPatterns, this query orders by the pattern name, so combo
							// order can differ between the two methods.
							sqry = "SELECT DISTINCT makeup_patterns.makeup_pattern, makeup_patterns.makeup_pattern_id FROM " +
								"makeup_patterns INNER JOIN (makeup_colors INNER JOIN custom_colors ON makeup_colors.makeup_color_id = " +
								"custom_colors.makeup_color_id) ON makeup_patterns.makeup_pattern_id = makeup_colors.makeup_pattern_id " +
								"WHERE (((custom_colors.part_id)=" + Convert.ToInt32(oPartId) + ")) ORDER BY makeup_patterns.makeup_pattern";
						}
					}
				}

				DataTable patternsTable = new DataTable("makeup_patterns");

				using (OleDbCommand command = new OleDbCommand(sqry, conn))
				{
					command.Parameters.Add(new OleDbParameter("@makeup_item_id",
						Makeup.ToDB(Makeup.ElementType.Colorizer)));

					using (OleDbDataAdapter adapter = new OleDbDataAdapter(command))
					{
						// fill the table with data
						adapter.Fill(patternsTable);

						// set the data source
						if (combo.DataSource != null)
							((IDisposable) combo.DataSource).Dispose();

						combo.DataSource		= patternsTable;

						combo.Items.Clear();

						// Combo items follow the table rows one for one, so an item's index is its
						// row index.
						for (int i = 0; i < patternsTable.Rows.Count; i++)
							combo.Items.Add(patternsTable.Rows[i]["makeup_pattern"]);
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (conn != null && conn.State == ConnectionState.Open)
					conn.Close();
			}
		}

		#endregion
	}
}
