/*
 * Applies the localizer's strings, skin images, tooltips, fonts, colors and hit regions to the
 * groups panel and its tabs, and handles clicks in the style category list. Localize works through
 * the panel in one pass: ILocalizable children of makeupContainer, button skins, category items
 * built from parallel attribute arrays, optional save buttons with layout shifts when they are
 * hidden, tab buttons, button regions, and finally removal of tabs whose title item is not
 * visible. Each category item it creates keeps its EQUIVALENCE attribute in Tag. The click handler
 * converts that Tag to a number, stores it in CurrentCategory and reloads the styles view with it.
 * An exception in either method ends it silently, leaving the steps after it undone.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using System.Windows.Forms;
using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Panels
{
    public partial class GroupsPanel : TransparentControl, ILocalizable, IWizardPage
    {
        #region ILocalizable Members

        /// <summary>
        /// Localize this control.
        /// </summary>
        /// <param name="localizer">Reference to the <see cref="Localizer"/> object.</param>
        public void Localize(Localizer localizer)
        {
            // An exception anywhere below is caught at the end of the method and discarded, so a
            // lookup that throws leaves every later step undone and the panel only partly
            // localized.
            try
            {
                // A null localizer returns before anything is changed, including the cursor.
                if (localizer == null)
                    return;

                // The cursor is set before any resource lookup, so it changes even if a later step
                // throws.
                this.Cursor = HMCursors.DefaultCursor;

                // load localized description
                localizer.Description = localizer.GetString(XmlNodes.DESCRIPTION);

                // Only direct children of makeupContainer that implement ILocalizable receive the
                // localizer; other controls there are skipped.
                foreach (Control ctrl in this.makeupContainer.Controls)
                {
                    if (ctrl is ILocalizable)
                        ((ILocalizable)ctrl).Localize(localizer);
                }

                // styles panel
                stylesView.ThumbBackImage = localizer.GetImage(XmlNodes.THUMB_VIEW,
                    XmlAttributes.NORMAL_IMAGE);
                // The thumbnail back images all come from the THUMB_VIEW node, one attribute per
                // visual state: normal, hover and down.
                stylesView.ThumbBackActiveImage = localizer.GetImage(XmlNodes.THUMB_VIEW,
                    XmlAttributes.HOVER_IMAGE);
                stylesView.ThumbBackDownImage = localizer.GetImage(XmlNodes.THUMB_VIEW,
                    XmlAttributes.DOWN_IMAGE);

                // buttons
                maleHairBtn.NormalSkin = localizer.GetImage(XmlNodes.BACKGROUNDS_BUTTON);
                // Each selectable button gets four skins from one node: the normal skin from the
                // node itself and the hover, down and selected skins from its attributes. The
                // male, female and child hair buttons take the BACKGROUNDS, COLORS and BORDERS
                // button nodes respectively.
                maleHairBtn.ActiveSkin = localizer.GetImage(XmlNodes.BACKGROUNDS_BUTTON, XmlAttributes.HOVER_IMAGE);
                maleHairBtn.PressedSkin = localizer.GetImage(XmlNodes.BACKGROUNDS_BUTTON, XmlAttributes.DOWN_IMAGE);
                maleHairBtn.SelectedSkin = localizer.GetImage(XmlNodes.BACKGROUNDS_BUTTON,XmlAttributes.SELECTED_IMAGE);

                femaleHairBtn.NormalSkin = localizer.GetImage(XmlNodes.COLORS_BUTTON);
                femaleHairBtn.ActiveSkin = localizer.GetImage(XmlNodes.COLORS_BUTTON, XmlAttributes.HOVER_IMAGE);
                femaleHairBtn.PressedSkin = localizer.GetImage(XmlNodes.COLORS_BUTTON, XmlAttributes.DOWN_IMAGE);
                femaleHairBtn.SelectedSkin = localizer.GetImage(XmlNodes.COLORS_BUTTON,XmlAttributes.SELECTED_IMAGE);

                childHairBtn.NormalSkin = localizer.GetImage(XmlNodes.BORDERS_BUTTON);
                childHairBtn.ActiveSkin = localizer.GetImage(XmlNodes.BORDERS_BUTTON, XmlAttributes.HOVER_IMAGE);
                childHairBtn.PressedSkin = localizer.GetImage(XmlNodes.BORDERS_BUTTON, XmlAttributes.DOWN_IMAGE);
                childHairBtn.SelectedSkin = localizer.GetImage(XmlNodes.BORDERS_BUTTON,XmlAttributes.SELECTED_IMAGE);

                // Each tooltip hint comes from the same node as that button's skins, so hint and
                // image stay paired per button.
                toolTips.SetToolTip(maleHairBtn, localizer.GetHint(XmlNodes.BACKGROUNDS_BUTTON));
                toolTips.SetToolTip(femaleHairBtn, localizer.GetHint(XmlNodes.COLORS_BUTTON));
                toolTips.SetToolTip(childHairBtn, localizer.GetHint(XmlNodes.BORDERS_BUTTON));

                // colors panel
                this.colorTuneBtn.NormalSkin = localizer.GetImage(XmlNodes.TUNE_BUTTON);
                this.colorTuneBtn.ActiveSkin = localizer.GetImage(XmlNodes.TUNE_BUTTON, XmlAttributes.HOVER_IMAGE);
                this.colorTuneBtn.PressedSkin = localizer.GetImage(XmlNodes.TUNE_BUTTON,XmlAttributes.DOWN_IMAGE);
                // In the panel blocks the tune button is the only one whose caption text is
                // localized along with its skins, and it gets no selected skin.
                this.colorTuneBtn.Text=localizer.GetString(XmlNodes.TUNE_BUTTON);
                toolTips.SetToolTip(this.colorTuneBtn, localizer.GetHint(XmlNodes.TUNE_BUTTON));

                // accesories panel
                glassesBtn.NormalSkin = localizer.GetImage(XmlNodes.GLASSES_BUTTON);
                glassesBtn.ActiveSkin = localizer.GetImage(XmlNodes.GLASSES_BUTTON, XmlAttributes.HOVER_IMAGE);
                glassesBtn.PressedSkin = localizer.GetImage(XmlNodes.GLASSES_BUTTON, XmlAttributes.DOWN_IMAGE);
                glassesBtn.SelectedSkin = localizer.GetImage(XmlNodes.GLASSES_BUTTON, XmlAttributes.SELECTED_IMAGE);

                toolTips.SetToolTip(glassesBtn, localizer.GetHint(XmlNodes.GLASSES_BUTTON));

                accessoriesBtn.NormalSkin = localizer.GetImage(XmlNodes.ACCESSORIES_BUTTON);
                accessoriesBtn.ActiveSkin = localizer.GetImage(XmlNodes.ACCESSORIES_BUTTON, XmlAttributes.HOVER_IMAGE);
                accessoriesBtn.PressedSkin = localizer.GetImage(XmlNodes.ACCESSORIES_BUTTON, XmlAttributes.DOWN_IMAGE);
                accessoriesBtn.SelectedSkin = localizer.GetImage(XmlNodes.ACCESSORIES_BUTTON, XmlAttributes.SELECTED_IMAGE);

                toolTips.SetToolTip(accessoriesBtn, localizer.GetHint(XmlNodes.ACCESSORIES_BUTTON));

                hatsBtn.NormalSkin = localizer.GetImage(XmlNodes.HATS_BUTTON);
                hatsBtn.ActiveSkin = localizer.GetImage(XmlNodes.HATS_BUTTON, XmlAttributes.HOVER_IMAGE);
                hatsBtn.PressedSkin = localizer.GetImage(XmlNodes.HATS_BUTTON, XmlAttributes.DOWN_IMAGE);
                hatsBtn.SelectedSkin = localizer.GetImage(XmlNodes.HATS_BUTTON, XmlAttributes.SELECTED_IMAGE);

                toolTips.SetToolTip(hatsBtn, localizer.GetHint(XmlNodes.HATS_BUTTON));

                lensBtn.NormalSkin = localizer.GetImage(XmlNodes.LENS_BUTTON);
                lensBtn.ActiveSkin = localizer.GetImage(XmlNodes.LENS_BUTTON, XmlAttributes.HOVER_IMAGE);
                lensBtn.PressedSkin = localizer.GetImage(XmlNodes.LENS_BUTTON, XmlAttributes.DOWN_IMAGE);
                lensBtn.SelectedSkin = localizer.GetImage(XmlNodes.LENS_BUTTON, XmlAttributes.SELECTED_IMAGE);

                toolTips.SetToolTip(lensBtn, localizer.GetHint(XmlNodes.LENS_BUTTON));

                // categories panel
                this.regionsBtn1.BackgroundImage = localizer.GetImage(XmlNodes.REGIONS_BUTTON_1);
                // Only background images are set here; the clickable shape of these three buttons
                // is loaded later from point arrays.
                this.regionsBtn2.BackgroundImage = localizer.GetImage(XmlNodes.REGIONS_BUTTON_2);
                this.regionsBtn3.BackgroundImage = localizer.GetImage(XmlNodes.REGIONS_BUTTON_3);


                // The five calls read the sequentially numbered entries under CATEGORIES, and
                // position i in every array describes the same category; the item loop below
                // depends on that alignment.
                object[] titles = localizer.GetSequentialAttributes(XmlNodes.CATEGORIES, XmlAttributes.TOOLTIP);
                object[] indexes = localizer.GetSequentialAttributes(XmlNodes.CATEGORIES, XmlAttributes.EQUIVALENCE);
                Image[] normalIcons = localizer.GetSequentialImages(XmlNodes.CATEGORIES, XmlAttributes.NORMAL_IMAGE);
                Image[] hoverIcons = localizer.GetSequentialImages(XmlNodes.CATEGORIES, XmlAttributes.HOVER_IMAGE);
                Image[] downIcons = localizer.GetSequentialImages(XmlNodes.CATEGORIES, XmlAttributes.DOWN_IMAGE);

                // A null icon array adds nothing. Each call appends, so running Localize again
                // adds the icons a second time after the existing ones.
                if (normalIcons != null)
                    stylesCategoryView.NormalImageList.AddRange(normalIcons);

                if (hoverIcons != null)
                    stylesCategoryView.HoverImageList.AddRange(hoverIcons);

                if (downIcons != null)
                    stylesCategoryView.DownImageList.AddRange(downIcons);

                // scrolls controls
                stylesCategoryView.m_upBtn.NormalSkin = localizer.GetImage(XmlNodes.UP_ARROW_OFF);
                stylesCategoryView.m_upBtn.ActiveSkin = localizer.GetImage(XmlNodes.UP_ARROW_OFF,
                    XmlAttributes.HOVER_IMAGE);
                stylesCategoryView.m_upBtn.PressedSkin = localizer.GetImage(XmlNodes.UP_ARROW_OFF,
                    XmlAttributes.DOWN_IMAGE);

                stylesCategoryView.m_downBtn.NormalSkin = localizer.GetImage(XmlNodes.DOWN_ARROW_OFF);
                stylesCategoryView.m_downBtn.ActiveSkin = localizer.GetImage(XmlNodes.DOWN_ARROW_OFF,
                    XmlAttributes.HOVER_IMAGE);
                stylesCategoryView.m_downBtn.PressedSkin = localizer.GetImage(XmlNodes.DOWN_ARROW_OFF,
                    XmlAttributes.DOWN_IMAGE);

                // The up arrow is pinned to the right edge just above the top, with the down arrow
                // directly below it. For a view 200 wide and a 20×20 up button, the up button sits
                // at (180, -3) and the down button at (180, 17).
                stylesCategoryView.m_upBtn.Location = new Point(
                    stylesCategoryView.Width - stylesCategoryView.m_upBtn.Width, -3);

                stylesCategoryView.m_downBtn.Location = new Point(
                    stylesCategoryView.Width - stylesCategoryView.m_downBtn.Width, stylesCategoryView.m_upBtn.Bottom);

                // This inner try lets category building fail without skipping the rest of
                // Localize. A null titles array, a null or empty normalIcons, or an indexes array
                // shorter than titles throws here, and any items already added stay in the view.
                try
                {
                    for (int i = 0; i < titles.Length; i++)
                    {
                        // One item is made per title. ImageIndex i pairs it with the i-th icon
                        // appended to the image lists above, and Tag keeps the EQUIVALENCE value
                        // that the click handler converts to a category number.
                        GroupsItem item = new GroupsItem();
                        toolTips.SetToolTip(item, titles[i].ToString());
                        // Every item, and the view's item size, takes the size of the first normal
                        // icon, so all category icons are laid out at that size.
                        stylesCategoryView.ItemSize = normalIcons[0].Size;
                        item.BackColor = Color.Transparent;
                        item.Size = normalIcons[0].Size;
                        item.ImageIndex = i;
                        item.Tag = indexes[i];
                        stylesCategoryView.AddItem(item);
                    }
                }
                catch (Exception)
                {
                }

                // filters
                accesFilterBtn.Text = applyFilterStylesBtn.Text = applyFilterHairBtn.Text = 
                    localizer.GetString(XmlNodes.APPLY_FILTER_BUTTON);

                // Chained assignment evaluates GetImage once and hands the same image object to
                // every button in the chain. The hover and down skins also go to the three save
                // buttons; when those buttons are shown, the save blocks below replace these skins
                // with their own.
                accesFilterBtn.NormalSkin = applyFilterStylesBtn.NormalSkin = applyFilterHairBtn.NormalSkin =
                    localizer.GetImage(XmlNodes.APPLY_FILTER_BUTTON);

                accesFilterBtn.ActiveSkin = saveAsStyleBtn.ActiveSkin = saveAsPartBtn2.ActiveSkin = 
                saveAsPartBtn.ActiveSkin = applyFilterStylesBtn.ActiveSkin = applyFilterHairBtn.ActiveSkin =
                    localizer.GetImage(XmlNodes.APPLY_FILTER_BUTTON, XmlAttributes.HOVER_IMAGE);

                accesFilterBtn.PressedSkin = saveAsStyleBtn.PressedSkin = saveAsPartBtn2.PressedSkin = 
                saveAsPartBtn.PressedSkin = applyFilterStylesBtn.PressedSkin = applyFilterHairBtn.PressedSkin =
                    localizer.GetImage(XmlNodes.APPLY_FILTER_BUTTON, XmlAttributes.DOWN_IMAGE);

                // save new part
                if (HMHelper.ItemIsVisible(XmlNodes.SAVE_NEW_PART_BUTTON) 
                    && !HMHelper.ItemIsAvailable(XmlNodes.NONE))
                {
                    // The save-as-part buttons are set up only when the SAVE_NEW_PART_BUTTON item
                    // is visible and the NONE item is not available. Both buttons share each skin
                    // and the caption.
                    saveAsPartBtn.NormalSkin = saveAsPartBtn2.NormalSkin =
                       localizer.GetImage(XmlNodes.SAVE_NEW_PART_BUTTON);

                    saveAsPartBtn.ActiveSkin = saveAsPartBtn2.ActiveSkin =
                        localizer.GetImage(XmlNodes.SAVE_NEW_PART_BUTTON, XmlAttributes.HOVER_IMAGE);

                    saveAsPartBtn.PressedSkin = saveAsPartBtn2.PressedSkin =
                        localizer.GetImage(XmlNodes.SAVE_NEW_PART_BUTTON, XmlAttributes.DOWN_IMAGE);

                    saveAsPartBtn.Text = saveAsPartBtn2.Text = 
                        localizer.GetString(XmlNodes.SAVE_NEW_PART_BUTTON);
                }
                else
                {
                    // With the part buttons hidden, the hair palette and color labels and combos,
                    // the remove button and the tune button each move down 40 pixels, and the
                    // access and thumb views grow 45 pixels taller. A label at (10, 200) ends at
                    // (10, 240), and another call to Localize would move it again.
                    saveAsPartBtn.Visible = saveAsPartBtn2.Visible = false;
                    Point tmpPoint = Point.Empty;
                    tmpPoint = hairPaletteLabel.Location;
                    tmpPoint.Offset(0, 40);
                    hairPaletteLabel.Location = tmpPoint;

                    tmpPoint = hairPaletteCombo.Location;
                    tmpPoint.Offset(0, 40);
                    hairPaletteCombo.Location = tmpPoint;

                    tmpPoint = hairColorLabel.Location;
                    tmpPoint.Offset(0, 40);
                    hairColorLabel.Location = tmpPoint;

                    tmpPoint = hairColorCombo.Location;
                    tmpPoint.Offset(0, 40);
                    hairColorCombo.Location = tmpPoint;

                    tmpPoint = this.removeHairColorBtn.Location;
                    tmpPoint.Offset(0, 40);
                    this.removeHairColorBtn.Location = tmpPoint;

                    tmpPoint = this.colorTuneBtn.Location;
                    tmpPoint.Offset(0, 40);
                    this.colorTuneBtn.Location = tmpPoint;

                    this.accessView.Size = new Size(this.accessView.Size.Width, this.accessView.Size.Height + 45);
                    this.thumbView.Size = new Size(this.thumbView.Size.Width, this.thumbView.Size.Height + 45);
                }

                // save new style
                if (HMHelper.ItemIsVisible(XmlNodes.SAVE_NEW_STYLE_BUTTON) 
                    && !HMHelper.ItemIsAvailable(XmlNodes.NONE))
                {
                    // Uses the same visibility test as the part buttons, applied to the
                    // SAVE_NEW_STYLE_BUTTON item.
                    saveAsStyleBtn.NormalSkin = localizer.GetImage(XmlNodes.SAVE_NEW_STYLE_BUTTON);
                    saveAsStyleBtn.ActiveSkin = localizer.GetImage(XmlNodes.SAVE_NEW_STYLE_BUTTON, XmlAttributes.HOVER_IMAGE);
                    saveAsStyleBtn.PressedSkin = localizer.GetImage(XmlNodes.SAVE_NEW_STYLE_BUTTON, XmlAttributes.DOWN_IMAGE);
                    saveAsStyleBtn.Text = localizer.GetString(XmlNodes.SAVE_NEW_STYLE_BUTTON);
                }
                else
                {
                    saveAsStyleBtn.Visible = false;
                    // Hiding the style save button gives the styles view 25 more pixels of height.
                    this.stylesView.Size = new Size(this.stylesView.Size.Width, this.stylesView.Size.Height + 25);
                }

                // The three views are localized after this panel has already set the skins above
                // on them.
                thumbView.Localize(localizer);
                accessView.Localize(localizer);
                stylesView.Localize(localizer);

                this.removeHairColorBtn.Text = localizer.GetString(XmlNodes.REMOVE_HAIR_STYLE_BUTTON);
                toolTips.SetToolTip(this.removeHairColorBtn, localizer.GetHint(XmlNodes.REMOVE_HAIR_STYLE_BUTTON));
                this.removeHairColorBtn.NormalSkin = localizer.GetImage(XmlNodes.REMOVE_HAIR_STYLE_BUTTON);
                this.removeHairColorBtn.ActiveSkin = localizer.GetImage(XmlNodes.REMOVE_HAIR_STYLE_BUTTON, XmlAttributes.HOVER_IMAGE);
                this.removeHairColorBtn.PressedSkin = localizer.GetImage(XmlNodes.REMOVE_HAIR_STYLE_BUTTON, XmlAttributes.DOWN_IMAGE);

                // The three filter buttons share one hint, just as they share text and skins.
                toolTips.SetToolTip(this.applyFilterHairBtn, localizer.GetHint(XmlNodes.APPLY_FILTER_BUTTON));
                toolTips.SetToolTip(this.applyFilterStylesBtn, localizer.GetHint(XmlNodes.APPLY_FILTER_BUTTON));
                toolTips.SetToolTip(this.accesFilterBtn, localizer.GetHint(XmlNodes.APPLY_FILTER_BUTTON));

                // A page without a page button is skipped here, so no title skins or tooltip are
                // set. Its labels are still handled by the visibility checks below.
                if (hairPage.PageButton != null)
                {
                    hairPage.PageButton.NormalSkin = localizer.GetImage(XmlNodes.HAIR_TITLE);
                    hairPage.PageButton.ActiveSkin = localizer.GetImage(XmlNodes.HAIR_TITLE, XmlAttributes.HOVER_IMAGE);
                    hairPage.PageButton.PressedSkin = localizer.GetImage(XmlNodes.HAIR_TITLE, XmlAttributes.DOWN_IMAGE);
                    hairPage.PageButton.SelectedSkin = localizer.GetImage(XmlNodes.HAIR_TITLE, XmlAttributes.SELECTED_IMAGE);

                    toolTips.SetToolTip(hairPage.PageButton, localizer.GetHint(XmlNodes.HAIR_TITLE));
                }

                if (makeupPage.PageButton != null)
                {
                    makeupPage.PageButton.NormalSkin = localizer.GetImage(XmlNodes.MAKEUP_TITLE);
                    makeupPage.PageButton.ActiveSkin = localizer.GetImage(XmlNodes.MAKEUP_TITLE, XmlAttributes.HOVER_IMAGE);
                    makeupPage.PageButton.PressedSkin = localizer.GetImage(XmlNodes.MAKEUP_TITLE, XmlAttributes.DOWN_IMAGE);
                    makeupPage.PageButton.SelectedSkin = localizer.GetImage(XmlNodes.MAKEUP_TITLE, XmlAttributes.SELECTED_IMAGE);

                    toolTips.SetToolTip(makeupPage.PageButton, localizer.GetHint(XmlNodes.MAKEUP_TITLE));
                }

                if (accessoriesPage.PageButton != null)
                {
                    accessoriesPage.PageButton.NormalSkin = localizer.GetImage(XmlNodes.ACCESSORIES_TITLE);
                    accessoriesPage.PageButton.ActiveSkin = localizer.GetImage(XmlNodes.ACCESSORIES_TITLE, XmlAttributes.HOVER_IMAGE);
                    accessoriesPage.PageButton.PressedSkin = localizer.GetImage(XmlNodes.ACCESSORIES_TITLE, XmlAttributes.DOWN_IMAGE);
                    accessoriesPage.PageButton.SelectedSkin = localizer.GetImage(XmlNodes.ACCESSORIES_TITLE, XmlAttributes.SELECTED_IMAGE);

                    toolTips.SetToolTip(accessoriesPage.PageButton, localizer.GetHint(XmlNodes.ACCESSORIES_TITLE));
                }

                if (hairStylePage.PageButton != null)
                {
                    hairStylePage.PageButton.NormalSkin = localizer.GetImage(XmlNodes.STYLES_TITLE);
                    hairStylePage.PageButton.ActiveSkin = localizer.GetImage(XmlNodes.STYLES_TITLE, XmlAttributes.HOVER_IMAGE);
                    hairStylePage.PageButton.PressedSkin = localizer.GetImage(XmlNodes.STYLES_TITLE, XmlAttributes.DOWN_IMAGE);
                    hairStylePage.PageButton.SelectedSkin = localizer.GetImage(XmlNodes.STYLES_TITLE, XmlAttributes.SELECTED_IMAGE);

                    toolTips.SetToolTip(hairStylePage.PageButton, localizer.GetHint(XmlNodes.STYLES_TITLE));
                }

                // Tab layout runs here, before any pages are removed by the visibility checks
                // further down.
                tabCtrl.DoLayout();

                Point[] regionPoints;
                // Each point array is loaded only when the localizer returns one. regionsBtn1 can
                // receive up to four arrays, passed in the order listed, so what the button keeps
                // after several calls is decided by LoadRegion.
                regionPoints = localizer.GetPointsArray(XmlNodes.FIRST_ZONE);

                if (regionPoints != null)
                    this.regionsBtn1.LoadRegion(regionPoints);

                regionPoints = localizer.GetPointsArray(XmlNodes.FIRST_ZONE1);

                if (regionPoints != null)
                {
                    this.regionsBtn1.LoadRegion(regionPoints);                    
                }

                regionPoints = localizer.GetPointsArray(XmlNodes.FIRST_ZONE_0);

                if (regionPoints != null)                
                    this.regionsBtn1.LoadRegion(regionPoints);

                regionPoints = localizer.GetPointsArray(XmlNodes.FIRST_ZONE_1);

                if (regionPoints != null)
                    this.regionsBtn1.LoadRegion(regionPoints);

                // regionsBtn2 and regionsBtn3 receive their SECOND and THIRD zone arrays in the
                // same way, up to two each.
                regionPoints = localizer.GetPointsArray(XmlNodes.SECOND_ZONE_1);

                if (regionPoints != null)
                    this.regionsBtn2.LoadRegion(regionPoints);

                regionPoints = localizer.GetPointsArray(XmlNodes.SECOND_ZONE_2);

                if (regionPoints != null)
                    this.regionsBtn2.LoadRegion(regionPoints);

                regionPoints = localizer.GetPointsArray(XmlNodes.THIRD_ZONE_1);

                if (regionPoints != null)
                    this.regionsBtn3.LoadRegion(regionPoints);

                regionPoints = localizer.GetPointsArray(XmlNodes.THIRD_ZONE_2);

                if (regionPoints != null)
                    this.regionsBtn3.LoadRegion(regionPoints);

                // A page whose title item is not visible is removed from the tab control, and its
                // labels stay unlocalized. Otherwise the tab label gets the title string, and the
                // header gets its own string, the shared FONTS font and the BLACK color attribute.
                if (!HMHelper.ItemIsVisible(XmlNodes.HAIR_TITLE))
                {
                    this.tabCtrl.TabPages.Remove(this.hairPage);
                }
                else
                {
                    this.hairsLabel.Text = localizer.GetString(XmlNodes.HAIR_TITLE); // 'Hair' label of the tabs.
                    this.hairsLabelHeader.Text = localizer.GetString(XmlNodes.MY_HAIRS_LABEL);
                    this.hairsLabelHeader.Font = localizer.GetFont(XmlNodes.FONTS);
                    this.hairsLabelHeader.ForeColor = localizer.GetColor(XmlNodes.COLOR, XmlAttributes.BLACK);
                }

                // Applies the same rule as the hair page to the makeup page.
                if (!HMHelper.ItemIsVisible(XmlNodes.MAKEUP_TITLE))
                {
                    this.tabCtrl.TabPages.Remove(this.makeupPage);
                }
                else
                {
                    this.makeupLabel.Text = localizer.GetString(XmlNodes.MAKEUP_TITLE);
                    this.makeupLabelHeader.Text = localizer.GetString(XmlNodes.MY_MAKEUP_LABEL);
                    this.makeupLabelHeader.Font = localizer.GetFont(XmlNodes.FONTS);
                    this.makeupLabelHeader.ForeColor = localizer.GetColor(XmlNodes.COLOR, XmlAttributes.BLACK);
                }

                // Applies the same rule to the accessories page.
                if (!HMHelper.ItemIsVisible(XmlNodes.ACCESSORIES_TITLE))
                {
                    this.tabCtrl.TabPages.Remove(this.accessoriesPage);
                }
                else
                {
                    this.accessLabel.Text = localizer.GetString(XmlNodes.ACCESSORIES_TITLE);
                    this.accessLabelHeader.Text = localizer.GetString(XmlNodes.MY_ACCESSORIES_LABEL);
                    this.accessLabelHeader.Font = localizer.GetFont(XmlNodes.FONTS);
                    this.accessLabelHeader.ForeColor = localizer.GetColor(XmlNodes.COLOR, XmlAttributes.BLACK);
                }

                // Applies the same rule to the styles page.
                if (!HMHelper.ItemIsVisible(XmlNodes.STYLES_TITLE))
                {
                    this.tabCtrl.TabPages.Remove(this.hairStylePage);
                }
                else
                {
                    this.stylesLabel.Text = localizer.GetString(XmlNodes.STYLES_TITLE);
                    this.stylesLabelHeader.Text = localizer.GetString(XmlNodes.STYLES_LABEL);
                    this.stylesLabelHeader.Font = localizer.GetFont(XmlNodes.FONTS);
                    this.stylesLabelHeader.ForeColor = localizer.GetColor(XmlNodes.COLOR, XmlAttributes.BLACK);
                }            
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        /// <summary>
        /// Handles a click in the category list: it reads the clicked item's Tag as a category
        /// number, marks the style group as current and reloads the styles view for that category.
        /// </summary>
        private void stylesCategoryView_ItemClick(object sender, GroupsView.ItemClickEventArgs args)
        {
            try
            {
                // ItemIndex is used as an index into the view's Items, the collection Localize
                // filled through AddItem.
                GroupsItem item = stylesCategoryView.Items[args.ItemIndex];

                // An item without a Tag is ignored, leaving the current group and category as they
                // were.
                if (item.Tag == null)
                    return;

                // The group is set before the Tag is converted, so a Tag that Convert.ToInt32
                // cannot convert leaves the group as Style while the category and the styles view
                // stay unchanged.
                this.m_eCurrentGroup = GroupType.Style;

                // The filter dialog's name text is cleared only when the category changes. With
                // current category 3 and a clicked Tag of "5", the text is cleared and styles for
                // 5 load; clicking 5 again reloads the styles with the text kept.
                if (this.CurrentCategory != Convert.ToInt32(item.Tag))
                {
                    PartFilterDlg partFilterDlg = PartFilterDlg.Instance;

                    // When no dialog instance exists, there is no text to clear.
                    if (partFilterDlg != null)
                    {
                        partFilterDlg.value_name.Text = string.Empty;
                    }
                }

                this.CurrentCategory = Convert.ToInt32(item.Tag);
                // The styles view is reloaded on every click with a Tag, even when the category
                // did not change.
                this.LoadStyles(this.stylesView, this.CurrentCategory);
            }
            catch (Exception ex)
            {
            }
        }
    }
}
