/*
 * Applies skin and language resources from the localizer to the main window's controls, and
 * handles the window's title-bar buttons, snapshot actions and layer-order menu commands. Localize
 * pulls icons, images, colors, fonts, texts and tooltips into each control it names, rebuilds the
 * toolbar image lists and takes off the toolbar any button whose item is not visible. It caches
 * the toolbar buttons on its first call, so later calls map images to the same buttons even after
 * some have been removed. The maximize handler switches between the working-area size and the
 * minimum size, lays out the view area again, then tells owned dialogs to relocate. The snapshot
 * and layer handlers pass their work on to the work area.
 */
namespace PrivaVio
{

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Tools;
using Bradanor.PrivaVio.Panels;

	public partial class PrivaVioWnd : Bradanor.PrivaVio.Gui.FadeForm, Bradanor.PrivaVio.Core.IActionNotify, IMessageFilter, Bradanor.PrivaVio.Core.IWizardSheet
	{
		/// <summary>
		/// Every toolbar button in its original order, captured on the first Localize call before
		/// any are removed. Later calls index into this list rather than hmToolBar.Buttons, so a
		/// button's image index stays tied to the same node even after hidden buttons have left the
		/// toolbar.
		/// </summary>
		private ArrayList m_toolBarButtons;

		/// <summary>
		/// Pulls skin and text resources from localizer into the form's controls. The whole body
		/// sits in one try: an exception, for example from an unparsable toolbar size, is shown to
		/// the user and the steps after it are skipped, leaving the controls partly updated. Only
		/// the icon step has its own catch, so a failing icon load never stops the rest.
		/// </summary>
		public void Localize()
		{
			try
            {                                
                try
                {
                    // The old icon is disposed only after a non-null replacement has been loaded,
                    // so a missing icon resource leaves the current one in place.
                    Icon icon = (Icon)localizer.GetIcon( XmlNodes.AppIcon );
                    if(icon != null)
                    {
                        if(Icon != null)
                        {
                            Icon.Dispose();
                            Icon = null;
                        }
                        Icon = icon;
                    }
                }
                catch( Exception )
                {
                }

				// Child controls localize themselves first; the direct assignments to hmToolBar
				// and snapShot further down run afterwards and so win over anything those calls
				// set on the same properties.
				workArea.Localize( localizer );

				hmToolBar.Localize( localizer );
				snapShot.Localize( localizer );

				// Only panel children that implement ILocalizable are touched; the others keep
				// their current look.
				foreach( Control c in this.animationPanel.Controls )
				{
                    if( c is ILocalizable )
                    {
                        (c as ILocalizable).Localize( localizer );
                    }
				}
			

				var val = localizer.GetAttribute( XmlNodes.New, XmlAttributes.Caption );

				// The four image lists are emptied so each call rebuilds them from scratch;
				// without this, repeated calls would append, and button image indices would point
				// at the images from the first call.
				hmToolBar.NormalImages.Clear();
				hmToolBar.ActiveImages.Clear();
				hmToolBar.DownImages.Clear();
				hmToolBar.SelectedImages.Clear();
				ArrayList buttonsToHide = new ArrayList();
				if (m_toolBarButtons == null)
				{
					m_toolBarButtons = new ArrayList();
					foreach (ToolBarButton b in hmToolBar.Buttons)
						m_toolBarButtons.Add(b);
				}
				// Walks eight consecutive node values with index = node − 98, so the first node
				// fills image slot 0 and button 0 and the last fills slot 7 and button 7. When
				// fewer than eight buttons exist, the extra nodes still add images but set no
				// button.
				for ( XmlNodes node = (XmlNodes)98; node <= (XmlNodes)105; ++node)
				{
					int index = (int)node - 98;
					ToolBarButton toolBarButton = index < m_toolBarButtons.Count ? m_toolBarButtons[index] as ToolBarButton : null;
					if (toolBarButton != null)
						toolBarButton.ImageIndex = index;
					hmToolBar.NormalImages.Add(localizer.GetImage(node, XmlAttributes.Image));
					hmToolBar.ActiveImages.Add(localizer.GetImage(node, XmlAttributes.ImageActive));
					hmToolBar.DownImages.Add(localizer.GetImage(node, XmlAttributes.ImageDown));
					// Selected images are added only when present, so this list lines up with the
					// other three only while every earlier node supplies one; if the node at index
					// 1 has none, the image for index 2 lands in slot 1.
					Image image = localizer.GetImage(node, XmlAttributes.SelectedImage);
					if (image != null)
						hmToolBar.SelectedImages.Add(image);
					if (toolBarButton != null)
					{
						toolBarButton.ToolTipText = localizer.GetHint(node);
						toolBarButton.Text = localizer.GetString(node);						
					}

                    // Hidden buttons are only collected here and removed after the loop, so
                    // hmToolBar.Buttons doesn't change while the loop is still assigning images
                    // and texts.
                    if( !HMHelper.ItemIsVisible( node ) && toolBarButton != null )
                    {
                        buttonsToHide.Add( toolBarButton ); 
                    }

				}

                    ToolBarButton button;
                    // Drains the list from the front. Each button is taken off the toolbar and
                    // also marked invisible, while m_toolBarButtons still holds it, keeping the
                    // index mapping intact for the next call.
                    while( buttonsToHide.Count > 0 )
                    {
                        button = buttonsToHide[0] as ToolBarButton;

                        buttonsToHide.RemoveAt(0);
                        hmToolBar.Buttons.Remove( button );


                        button.Visible = false;
                    }


				this.m_line = localizer.GetImage( XmlNodes.Border );
				this.gradientPanel.StartColor = localizer.GetColor( XmlNodes.Backgound, XmlAttributes.TopColor );
				this.gradientPanel.EndColor = localizer.GetColor( XmlNodes.Backgound, XmlAttributes.BottomColor );

				this.hmToolBar.ForeColor = localizer.GetColor( XmlNodes.Toolbar, XmlAttributes.TextColor);
				this.hmToolBar.Font = localizer.GetFont( XmlNodes.Toolbar );
				this.hmToolBar.StartColor = localizer.GetColor( XmlNodes.Toolbar, XmlAttributes.TopColor);
				this.hmToolBar.EndColor = localizer.GetColor( XmlNodes.Toolbar, XmlAttributes.BottomColor);
					
				// The chained assignment also gives the form's own background the mat's top color.
				this.toolBarMat.StartColor = this.BackColor = localizer.GetColor( XmlNodes.ToolbarMat, XmlAttributes.TopColor );
				this.toolBarMat.EndColor = localizer.GetColor( XmlNodes.ToolbarMat, XmlAttributes.BottomColor );

				this.backBtn.NormalSkin = localizer.GetImage( XmlNodes.BackBtn );
				this.backBtn.ActiveSkin= localizer.GetImage( XmlNodes.BackBtn, XmlAttributes.ImageActive );
				this.backBtn.PressedSkin = localizer.GetImage( XmlNodes.BackBtn, XmlAttributes.ImageDown );
				this.backBtn.DisabledSkin = localizer.GetImage( XmlNodes.BackBtn, XmlAttributes.ImageDisable );
				this.backBtn.Text =  localizer.GetString( XmlNodes.BackBtn );
				toolTip.SetToolTip( this.backBtn, localizer.GetHint( XmlNodes.BackBtn ) );

				this.nextBtn.NormalSkin = localizer.GetImage( XmlNodes.NextBtn );
				this.nextBtn.ActiveSkin= localizer.GetImage( XmlNodes.NextBtn, XmlAttributes.ImageActive );
				this.nextBtn.PressedSkin = localizer.GetImage( XmlNodes.NextBtn, XmlAttributes.ImageDown );
				this.nextBtn.DisabledSkin = localizer.GetImage( XmlNodes.NextBtn, XmlAttributes.ImageDisable );
				this.nextBtn.Text =  localizer.GetString( XmlNodes.NextBtn );
				toolTip.SetToolTip( this.nextBtn, localizer.GetHint( XmlNodes.NextBtn ) );

				// A missing width or height attribute keeps the current button dimension; with
				// width "40", no height and a current size of 32×32, the result is 40×32. A value
				// Convert.ToInt32 can't convert throws into the outer catch.
				var widthAttr = localizer.GetAttribute( XmlNodes.Toolbar, XmlAttributes.Width );
				var heightAttr = localizer.GetAttribute( XmlNodes.Toolbar, XmlAttributes.Height );
				this.hmToolBar.ButtonSize = 
					new Size( widthAttr != null ? Convert.ToInt32( widthAttr ) : hmToolBar.ButtonSize.Width,
					heightAttr != null ? Convert.ToInt32( heightAttr ) : hmToolBar.ButtonSize.Height );

				
				this.hmToolBar.LogoImage = localizer.GetImage( XmlNodes.Logo );

				// The window buttons show skins only, so their text is cleared.
				this.minimizeBtn.Text = String.Empty;
				this.minimizeBtn.NormalSkin = localizer.GetImage(XmlNodes.Minimize, XmlAttributes.Image);
				this.minimizeBtn.ActiveSkin = localizer.GetImage(XmlNodes.Minimize, XmlAttributes.ImageActive);
				this.minimizeBtn.PressedSkin = localizer.GetImage(XmlNodes.Minimize, XmlAttributes.ImageDown);

				this.maximazeBtn.Text = String.Empty;
				this.maximazeBtn.NormalSkin = localizer.GetImage(XmlNodes.Maximaze, XmlAttributes.Image);
				this.maximazeBtn.ActiveSkin = localizer.GetImage(XmlNodes.Maximaze, XmlAttributes.ImageActive);
				this.maximazeBtn.PressedSkin = localizer.GetImage(XmlNodes.Maximaze, XmlAttributes.ImageDown);

				this.closeBtn.Text = String.Empty;
				this.closeBtn.NormalSkin = localizer.GetImage(XmlNodes.Close, XmlAttributes.Image);
				this.closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.Close, XmlAttributes.ImageActive);
				this.closeBtn.PressedSkin = localizer.GetImage(XmlNodes.Close, XmlAttributes.ImageDown);

				this.layersBtn.NormalSkin = localizer.GetImage(XmlNodes.Layers, XmlAttributes.Image);
				this.layersBtn.ActiveSkin = localizer.GetImage(XmlNodes.Layers, XmlAttributes.ImageActive);
				this.layersBtn.PressedSkin = localizer.GetImage(XmlNodes.Layers, XmlAttributes.ImageDown);
				this.layersBtn.DisabledSkin = localizer.GetImage(XmlNodes.Layers, XmlAttributes.ImageDisable);

				this.snapShotBtn.NormalSkin = localizer.GetImage(XmlNodes.SnapShot);
				this.snapShotBtn.ActiveSkin = localizer.GetImage(XmlNodes.SnapShot, XmlAttributes.ImageActive);
				this.snapShotBtn.PressedSkin = localizer.GetImage(XmlNodes.SnapShot, XmlAttributes.ImageDown);
				this.snapShotBtn.DisabledSkin = localizer.GetImage(XmlNodes.SnapShot, XmlAttributes.ImageDisable);
				this.snapShot.Cursor = HMCursors.DefaultCursor;

                // Each of the three optional buttons below is skinned and given a tooltip only
                // when its item is visible; otherwise it is hidden and keeps whatever skin it had
                // before.
                if (HMHelper.ItemIsVisible(XmlNodes.Facebook))
                {
                    this.facebookBtn.NormalSkin = localizer.GetImage(XmlNodes.FacebookBtn);
                    this.facebookBtn.ActiveSkin = localizer.GetImage(XmlNodes.FacebookBtn, XmlAttributes.ImageActive);
                    this.facebookBtn.PressedSkin = localizer.GetImage(XmlNodes.FacebookBtn, XmlAttributes.ImageDown);
                    this.facebookBtn.DisabledSkin = localizer.GetImage(XmlNodes.FacebookBtn, XmlAttributes.ImageDisable);
                    toolTip.SetToolTip( this.facebookBtn, localizer.GetHint(XmlNodes.FacebookBtn) );
                }
                else
                {
                    this.facebookBtn.Visible = false;
                }

                if (HMHelper.ItemIsVisible(XmlNodes.Picasa))
                {
                    this.picasaBtn.NormalSkin = localizer.GetImage(XmlNodes.PicasaBtn);
                    this.picasaBtn.ActiveSkin = localizer.GetImage(XmlNodes.PicasaBtn, XmlAttributes.ImageActive);
                    this.picasaBtn.PressedSkin = localizer.GetImage(XmlNodes.PicasaBtn, XmlAttributes.ImageDown);
                    this.picasaBtn.DisabledSkin = localizer.GetImage(XmlNodes.PicasaBtn, XmlAttributes.ImageDisable);
                    toolTip.SetToolTip( this.picasaBtn, localizer.GetHint(XmlNodes.PicasaBtn) );
                }
                else
                {
                    this.picasaBtn.Visible = false;
                }

                if (HMHelper.ItemIsVisible(XmlNodes.Twitter))
                {
                    this.twitterBtn.NormalSkin = localizer.GetImage(XmlNodes.TwitterBtn);
                    this.twitterBtn.ActiveSkin = localizer.GetImage(XmlNodes.TwitterBtn, XmlAttributes.ImageActive);
                    this.twitterBtn.PressedSkin = localizer.GetImage(XmlNodes.TwitterBtn, XmlAttributes.ImageDown);
                    this.twitterBtn.DisabledSkin = localizer.GetImage(XmlNodes.TwitterBtn, XmlAttributes.ImageDisable);
                    toolTip.SetToolTip( this.twitterBtn, localizer.GetHint(XmlNodes.TwitterBtn) );
                }
                else
                {
                    this.twitterBtn.Visible = false;
                }
				
				
                this.moveBtn.NormalSkin = localizer.GetImage(XmlNodes.Move);
				this.moveBtn.ActiveSkin = localizer.GetImage(XmlNodes.Move, XmlAttributes.ImageActive);
				this.moveBtn.PressedSkin = localizer.GetImage(XmlNodes.Move, XmlAttributes.ImageDown);
				this.moveBtn.DisabledSkin = localizer.GetImage(XmlNodes.Move, XmlAttributes.ImageDisable);

                this.centerBtn.NormalSkin = localizer.GetImage(XmlNodes.Center);
				this.centerBtn.ActiveSkin = localizer.GetImage(XmlNodes.Center, XmlAttributes.ImageActive);
				this.centerBtn.PressedSkin = localizer.GetImage(XmlNodes.Center, XmlAttributes.ImageDown);
				this.centerBtn.DisabledSkin = localizer.GetImage(XmlNodes.Center, XmlAttributes.ImageDisable);

                this.zoomBtn.NormalSkin = localizer.GetImage(XmlNodes.Zoom);
                this.zoomBtn.ActiveSkin = localizer.GetImage(XmlNodes.Zoom, XmlAttributes.ImageActive);
                this.zoomBtn.PressedSkin = localizer.GetImage(XmlNodes.Zoom, XmlAttributes.ImageDown);
                this.zoomBtn.DisabledSkin = localizer.GetImage(XmlNodes.Zoom, XmlAttributes.ImageDisable);

                this.rotateBtn.NormalSkin = localizer.GetImage(XmlNodes.Rotate);
                this.rotateBtn.ActiveSkin = localizer.GetImage(XmlNodes.Rotate, XmlAttributes.ImageActive);
                this.rotateBtn.PressedSkin = localizer.GetImage(XmlNodes.Rotate, XmlAttributes.ImageDown);
                this.rotateBtn.DisabledSkin = localizer.GetImage(XmlNodes.Rotate, XmlAttributes.ImageDisable);                
           

				this.undoBtn.NormalSkin = localizer.GetImage(XmlNodes.Undo);
				this.undoBtn.ActiveSkin = localizer.GetImage(XmlNodes.Undo, XmlAttributes.ImageActive);
				this.undoBtn.PressedSkin = localizer.GetImage(XmlNodes.Undo, XmlAttributes.ImageDown);
				this.undoBtn.DisabledSkin = localizer.GetImage(XmlNodes.Undo, XmlAttributes.ImageDisable);

                this.redoBtn.NormalSkin = localizer.GetImage(XmlNodes.Redo);
				this.redoBtn.ActiveSkin = localizer.GetImage(XmlNodes.Redo, XmlAttributes.ImageActive);
				this.redoBtn.PressedSkin = localizer.GetImage(XmlNodes.Redo, XmlAttributes.ImageDown);
				this.redoBtn.DisabledSkin = localizer.GetImage(XmlNodes.Redo, XmlAttributes.ImageDisable);
				
				// snapShot's scroll buttons, separator and colors are set here, after
				// snapShot.Localize, so these values take precedence.
				this.snapShot.upBtn.NormalSkin = localizer.GetImage(XmlNodes.UpBtn, XmlAttributes.Image);
				this.snapShot.upBtn.ActiveSkin = localizer.GetImage(XmlNodes.UpBtn, XmlAttributes.ImageActive);
				this.snapShot.upBtn.PressedSkin = localizer.GetImage(XmlNodes.UpBtn, XmlAttributes.ImageDown);

				this.snapShot.downBtn.NormalSkin = localizer.GetImage(XmlNodes.DownBtn, XmlAttributes.Image);
				this.snapShot.downBtn.ActiveSkin = localizer.GetImage(XmlNodes.DownBtn, XmlAttributes.ImageActive);
				this.snapShot.downBtn.PressedSkin = localizer.GetImage(XmlNodes.DownBtn, XmlAttributes.ImageDown);



				this.snapShot.SeparatorSkin = localizer.GetImage( XmlNodes.Slider, XmlAttributes.Image );
				// The snapshot strip reuses the background gradient colors, so it matches
				// gradientPanel.
				this.snapShot.StartColor = localizer.GetColor( XmlNodes.Backgound, XmlAttributes.TopColor );
				this.snapShot.EndColor = localizer.GetColor( XmlNodes.Backgound, XmlAttributes.BottomColor );


				this.undoBtn.Text =  localizer.GetString( XmlNodes.Undo );
                this.undoBtn.ForeColor = localizer.GetTextColor(XmlNodes.Undo);
                this.undoBtn.Font = localizer.GetFont(XmlNodes.Undo);

				this.redoBtn.Text =  localizer.GetString( XmlNodes.Redo );
                this.redoBtn.ForeColor = localizer.GetTextColor(XmlNodes.Redo);
                this.redoBtn.Font = localizer.GetFont(XmlNodes.Redo);

				toolTip.SetToolTip( this.undoBtn, localizer.GetHint( XmlNodes.Undo ) );
				toolTip.SetToolTip( this.redoBtn, localizer.GetHint( XmlNodes.Redo ) );

                bringToFrontItem.Text = localizer.GetString(XmlNodes.BringToFrontItem);
                sendToBackItem.Text = localizer.GetString(XmlNodes.SendToBackItem);
                bringToUpItem.Text = localizer.GetString(XmlNodes.BringToUpItem);
                sendToDownItem.Text = localizer.GetString(XmlNodes.SendToDownItem);
                cut.Text = localizer.GetString(XmlNodes.Cut);
                copy.Text = localizer.GetString(XmlNodes.Copy);
                paste.Text = localizer.GetString(XmlNodes.Paste);
                delete.Text = localizer.GetString(XmlNodes.Delete);

                // Both add-to-snapshot menu items share one string; the properties item and its
                // separator are hidden on every call.
                waddToSnapShot.Text = addToSnapShot.Text = localizer.GetString(XmlNodes.AddToSnapShotItem);
                favouriteMenu.Text = localizer.GetString(XmlNodes.Favourite);
                propertiesMenu.Visible = separator4.Visible = false;


				this.Text = localizer.GetString( XmlNodes.New );

				this.SwitchView(0);
                
				toolTip.SetToolTip( this.minimizeBtn, localizer.GetHint( XmlNodes.Minimize ) );
				toolTip.SetToolTip( this.maximazeBtn, localizer.GetHint( XmlNodes.Maximaze ) );
				toolTip.SetToolTip( this.closeBtn, localizer.GetHint( XmlNodes.Close ) );

				toolTip.SetToolTip( this.layersBtn, localizer.GetHint( XmlNodes.Layers ) );
				toolTip.SetToolTip( this.snapShotBtn, localizer.GetHint( XmlNodes.SnapShot ) );
				toolTip.SetToolTip( this.zoomBtn, localizer.GetHint( XmlNodes.Zoom ) );
				toolTip.SetToolTip( this.centerBtn, localizer.GetHint( XmlNodes.Center ) );
				toolTip.SetToolTip( this.rotateBtn, localizer.GetHint( XmlNodes.Rotate ) );
				toolTip.SetToolTip( this.moveBtn, localizer.GetHint( XmlNodes.Move ) );			
                // Redo is placed flush against undo's right edge at the same top, using undo's
                // width after its text and font were set above; undo at left 10 with width 60 puts
                // redo at left 70.
                this.redoBtn.Location = new Point( this.undoBtn.Left + this.undoBtn.Width, this.undoBtn.Top);
			}
			catch( Exception exception)
			{
                MessageShower.ShowError( exception.Message );
			}
		}

		private void closeBtn_Click(object sender, EventArgs e)
		{		
			this.Close();
		}

		private void minimizeBtn_Click(object sender, EventArgs e)
		{
			this.WindowState = FormWindowState.Minimized;
		}

		/// <summary>
		/// Switches state by comparing the current size with the primary screen's working area.
		/// With a 1920×1040 working area and a 1280×800 form, the form moves to (0,0) and grows to
		/// 1920×1040; a second click finds the sizes equal and shrinks it to MinimumSize. A form
		/// resized by hand to exactly the working-area size is treated as maximized.
		/// </summary>
		private void maximazeBtn_Click(object sender, EventArgs e)
		{
			Size size = Screen.PrimaryScreen.WorkingArea.Size;
			
			
			
			if(this.Size != size) //Maximize
			{		
				// The resize grip is hidden while maximized and shown again on restore.
				this.areaForResize.Visible = false;

				this.Location = new Point( 0, 0);
				this.Size = size;
				// The view area spans from its current left edge to snapShot's left, and from the
				// toolbar mat's bottom to 3 pixels above the form's bottom; the browser gets the
				// same rectangle, so the two views occupy one place.
				viewSwitch.Bounds = Rectangle.FromLTRB(viewSwitch.Left, toolBarMat.Bottom, 
					snapShot.Left, Height - 3);
				webBrowserEx.Bounds = viewSwitch.Bounds;
				workArea.Invalidate();
			    hmToolBar.ButtonSpacing = 20;
                								
				// Refresh first so the new layout is applied before thumbnails, the crop box and
				// item centering are recomputed against it; the second Refresh repaints their
				// results.
				this.Refresh();
                if(workArea.m_stailingIsVisible)
                    GroupsPanel.Instance.ReloadThumbs();
				if(workArea.HasLayers && workArea.m_cpopBoxIsVisible)
                    workArea.SelectedCropBox(true);
				// Items are recentered only when a layer is active, and the crop box is reselected
				// only when layers exist and it is showing.
				if( workArea.HasActiveLayer)
                    workArea.CenterItems();

                this.Refresh();
			}
			else //Origin Size
			{
				hmToolBar.ButtonSpacing = 20;	
				this.Size = this.MinimumSize ;
				viewSwitch.Bounds = Rectangle.FromLTRB(viewSwitch.Left, toolBarMat.Bottom, 
					 snapShot.Left, Height - 3);
				webBrowserEx.Bounds = viewSwitch.Bounds;
				workArea.Invalidate();
				this.areaForResize.Visible = true;
				// Puts the grip in the bottom-right corner: an 800×600 form with a 16×16 grip
				// places it at (784, 584).
				this.areaForResize.Location = new Point(
					Size.Width - this.areaForResize.Size.Width ,
					Size.Height - this.areaForResize.Size.Height );

				this.Refresh();
                if(workArea.m_stailingIsVisible)
                    GroupsPanel.Instance.ReloadThumbs();
				if(workArea.HasLayers && workArea.m_cpopBoxIsVisible)
                    workArea.SelectedCropBox(true);
				if( workArea.HasActiveLayer)
                    workArea.CenterItems();

                this.Refresh();
			}

			// Owned dialogs of the six listed types get the form's new location so they can
			// reposition; other owned forms are left where they are.
			MousePositionEventArg e2 = new MousePositionEventArg();
            e2.SetGetPosition = this.Location;

            foreach (Form dlg in this.OwnedForms)
            {
                if (dlg is PartFilterDlg)
                {
                    (dlg as PartFilterDlg).Relocate(e2);
                }

                if (dlg is RotateDlg)
                {
                    (dlg as RotateDlg).Relocate(e2);
                }

                if (dlg is PartDlg)
                {
                    (dlg as PartDlg).Relocate(e2);
                }

                if (dlg is ItemsManagerDlg)
                {
                    (dlg as ItemsManagerDlg).Relocate(e2);
                }

                if (dlg is ColourerDlg)
                {
                    (dlg as ColourerDlg).Relocate(e2);
                }

                if (dlg is HairPropertiesDlg)
                {
                    (dlg as HairPropertiesDlg).Relocate(e2);
                }
            }
		}

		/// <summary>
		/// After a yes answer, the clicked snapshot is loaded into the work area. It first takes
		/// over the current file name, so loading it keeps the document's name. A no answer, or a
		/// snapshot without work-area info, changes nothing.
		/// </summary>
		private void snapShot_SnapShotClick(object sender, Bradanor.PrivaVio.Gui.SnapShotEventArgs args)
		{
			DialogResult result = MessageShower.ShowConfirmYesNo1(this.localizer.GetString(XmlNodes.ChangeColorQuestionMessage));
			if( result == DialogResult.Yes && args.WorkAreaInfo != null )
			{
				args.WorkAreaInfo.m_strFileName = this.workArea.WorkAreaInfo.m_strFileName;
				this.workArea.LoadFromWorkAreaInfo(args.WorkAreaInfo, false);
				ColourerDlg colourerDlg = null;
				// If several colour dialogs are owned, only the last one found is closed.
				foreach( Form frm in this.OwnedForms)
				{
					if( frm is ColourerDlg)
						colourerDlg = frm as ColourerDlg;
				}
				if( colourerDlg != null)
					colourerDlg.Close();
				this.workArea.DeleteKey();
			}
		}

		private void workArea_AddToSnapShotClick(object sender, EventArgs args)
		{
			// The work area's info is refreshed before it is stored, so the snapshot captures the
			// current state rather than whatever that info held before.
			this.workArea.UpdateWorkAreaInfo();
			this.snapShot.AddSnapshot(this.workArea.WorkAreaInfo, true);
		}

        private void bringToFrontItem_Click(object sender, EventArgs e)
        {
            // Does nothing when no layer is active.
            if (this.workArea.HasActiveLayer)
            {
                this.workArea.BringToFront(this.workArea.ActiveLayer);
            }
        }

        private void sendToBackItem_Click(object sender, EventArgs e)
        {
            if (this.workArea.HasActiveLayer)
            {
                this.workArea.SendToBack(this.workArea.ActiveLayer);
            }
        }

        /// <summary>
        /// Collects every active layer in item order, then moves each one step forward starting
        /// from the end of that list; sendToDownItem_Click walks its list from the start instead.
        /// The work area is repainted once after all moves.
        /// </summary>
        private void bringToUpItem_Click(object sender, System.EventArgs e)
        {
            ArrayList layers = new ArrayList();
            for (int i = 0; i < this.workArea.Items.Count; i++)
            {
                IWAObject item = this.workArea.Items[i];

                if (item is Layer)
                {
                    if (item.Active)
                        layers.Add(this.workArea.Items[i]);
                }

            }
            for (int i = layers.Count - 1; i >= 0; i--)
            {
                this.workArea.BringToFrontOnePosition(layers[i] as Layer);
            }

            this.workArea.Invalidate();
        }

        /// <summary>
        /// Mirror of bringToUpItem_Click: each active layer moves one step back, processed from the
        /// first collected to the last, followed by a single repaint.
        /// </summary>
        private void sendToDownItem_Click(object sender, System.EventArgs e)
        {
            ArrayList layers = new ArrayList();
            for (int i = 0; i < this.workArea.Items.Count; i++)
            {
                IWAObject item = this.workArea.Items[i];

                if (item is Layer)
                {
                    if (item.Active)
                        layers.Add(item);
                }
            }

            for (int i = 0; i < layers.Count; i++)
            {
                this.workArea.SendToBackOnePosition(layers[i] as Layer);
            }
            this.workArea.Invalidate();
        }
	}
}
