/*
 * Connects a wizard page's five sliders to the active layers of the shared WorkArea singleton.
 * Every slider's PositionChanged goes to one handler, which turns slider positions into LayerInfo
 * shifts, brightness and contrast and then calls Update on each active Layer. When the page
 * becomes active, SetScrollBars runs the reverse mapping from the active layer's values, so the
 * sliders and the layer stay in step. Moving forward clears Outline items, crops the base layer,
 * fits its display rectangle and sets the next page to Marker. Moving back returns to a recorded
 * entry point or to Project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Tools;


namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Serves both as a localizable control and as a wizard page; the sheet calls the IWizardPage
	/// methods to move between pages.
	/// </summary>
	public class PictureChanges: TransparentControl, ILocalizable, IWizardPage
	{
		private SkinTrackBar brightScroll;
		private SkinTrackBar contrast;
		protected SkinLabel brightnessLabel;
		protected SkinLabel contrastLabel;
		protected SkinLabel greenLabel;
		protected SkinLabel redLabel;
		private SkinTrackBar green;
		private SkinTrackBar red;
		protected SkinLabel blueLabel;
		private SkinTrackBar blue;
		private WorkArea workArea;
		private GradientPanel gradientPanel;
		private ToolTip toolTip;
		private SkinLabel infoLabel;
		private SkinLabel headerLabel;
		private PictureBox pictureBox;
		private System.ComponentModel.IContainer components;

		public PictureChanges()
		{
			this.InitializeComponent();
			this.gradientPanel = new GradientPanel();
			// Turns on double-buffered user painting after the designer controls exist;
			// UpdateStyles makes the new flags take effect.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.UpdateStyles();
			// Every handler reads the singleton through this field, so the page always edits the
			// same work area.
			this.workArea = WorkArea.Instance;
		}


		/// <summary>
		/// All five sliders share this handler, so every active layer gets all five values each
		/// time, not just the one that moved.
		/// </summary>
		private void redScroll_PositionChanged(object sender, PosChangedEventArgs args)
		{
			// With no objects in the work area, moving a slider changes nothing.
			if (!this.workArea.HasObjects)
				return;
			IWAObject[] objs = this.workArea.ActiveObjects;
			foreach (IWAObject wao in objs)
			{

				// Active objects that are not Layer instances are skipped and keep their settings.
				if (wao is Layer)
				{
					Layer layer = wao as Layer;
					LayerInfo info = layer.LayerInfo;
					// Maps slider 0..100 to a shift of -128..128, so 50 gives 0, 0 gives -128 and
					// 100 gives 128. Integer division truncates: 1 gives 2 - 128 = -126.
					info.ShiftRed = 256*this.red.Value/100 - 128;
					info.ShiftGreen = 256*this.green.Value/100 - 128;
					info.ShiftBlue = 256*this.blue.Value/100 - 128;
					info.Brightness = 256*this.brightScroll.Value/100 - 128;
					// Contrast runs 0..300, so a slider at 50 gives 150.
					info.Contrast = ( 300 * this.contrast.Value / 100);

					//update scalp
					if (layer.Makeups != null)
						if (layer.Makeups.ContainsForEdit(Makeup.ElementType.Colorizer))
						{
							Makeup scalp = layer.Makeups[Makeup.ElementType.Colorizer] as Makeup;
							// While the scalp makeup is editable, the base image is rebuilt from
							// the paint image at the old base size, and then the scalp is locked.
							layer.BaseImage = DrawHelper.GetThumb(layer.PaintImage, layer.BaseImage.Size);
							scalp.IsEditable = false;
						}
					// Runs once after all five values are set and any base image rebuild, so the
					// layer redraws a single time with the full set.
					layer.Update();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			// A null localizer leaves the cursor and all designer texts and fonts as they are.
			if (localizer == null) return;
			this.Cursor = HMCursors.DefaultCursor;

			//headers
			this.headerLabel.Text = localizer.GetString( XmlNodes.ChangesWizHeaderLabel);
			this.headerLabel.Font = localizer.GetFont( XmlNodes.Wiz97HeaderFont);
			this.headerLabel.ForeColor = localizer.GetTextColor( XmlNodes.Wiz97HeaderFont);
			this.infoLabel.Text = localizer.GetString( XmlNodes.ChangesWizInfoLabel);
			this.infoLabel.Font = localizer.GetFont( XmlNodes.Wiz97ContentFont);
			// The info label reads its color from an attribute of the content font node, while the
			// header label uses GetTextColor.
			this.infoLabel.ForeColor = localizer.GetColor( XmlNodes.Wiz97ContentFont, XmlAttributes.FontColor);

			//image
			this.pictureBox.Image = localizer.GetImage( XmlNodes.ChangesWizShowImage);
			//labels
			this.redLabel.Text = localizer.GetString( XmlNodes.LayerPanelRedLabel);
			this.greenLabel.Text = localizer.GetString( XmlNodes.LayerPanelGreenLabel);
			this.blueLabel.Text = localizer.GetString( XmlNodes.LayerPanelBlueLabel);
			this.brightnessLabel.Text = localizer.GetString( XmlNodes.LayerPanelBrightnessLabel);
			this.contrastLabel.Text = localizer.GetString( XmlNodes.LayerPanelContrastLabel);
			//tool tip
			toolTip.SetToolTip( this.red, localizer.GetHint( XmlNodes.LayerPanelRedLabel));
			toolTip.SetToolTip( this.green, localizer.GetHint( XmlNodes.LayerPanelGreenLabel));
			toolTip.SetToolTip( this.blue, localizer.GetHint( XmlNodes.LayerPanelBlueLabel));
			toolTip.SetToolTip( this.brightScroll, localizer.GetHint( XmlNodes.LayerPanelBrightnessLabel));
			toolTip.SetToolTip( this.contrast, localizer.GetHint( XmlNodes.LayerPanelContrastLabel));
		}

		#endregion

		#region IWizardPage Members

		public int OnWizardNext(IWizardSheet wizSheet)
		{
			if (workArea != null)
			{
				// Outline items are removed before the page is left, whatever happens next.
				workArea.RemoveItems( typeof(Outline) );
			}
			wizSheet.NextActivePage = Convert.ToInt32( Bradanor.PrivaVio.Core.Panels.Marker );
			Crop cr = new Crop ();
			// Cropping comes first, so the stretch and the aspect ratio below use the cropped
			// size.
			this.workArea.BaseLayer.PaintImage =cr.Croping( workArea.BaseLayer.PaintImage, workArea.GetCropSize());
			float ratio =0.0f;
			Rectangle oldTo = workArea.ToScreen(workArea.ClientRectangle);
			// Only the location and height of this stretched rectangle are used below; the width
			// is worked out again from the image ratio.
			RectangleF rect = workArea.StrechImage( workArea.BaseLayer, false);
			if( workArea.BaseLayer.PaintImage.Height>= workArea.BaseLayer.PaintImage.Width)
			{
				ratio = (float)workArea.BaseLayer.PaintImage.Height/workArea.BaseLayer.PaintImage.Width;
				// Portrait or square: the width comes from the stretched height. A 300x600 image
				// with a 400-high rectangle gives ratio 2 and 200x400.
				workArea.BaseLayer.DisplayRectangle = new RectangleF( rect.Location, new SizeF ((float)(rect.Height/ratio), rect.Height));
			}
			else
			{
				ratio = (float) workArea.BaseLayer.PaintImage.Width/workArea.BaseLayer.PaintImage.Height;
				// Landscape: the width is the work area's screen width, and the height is scaled
				// from it.
				workArea.BaseLayer.DisplayRectangle = new RectangleF( rect.Location, new SizeF ( oldTo.Width, (oldTo.Width/ratio)));
			}

			// Centering runs after the display rectangle is set, so it works with the new size.
			this.workArea.CenterItems();
			// The base image is taken from the cropped paint image so both match, and undo cannot
			// go back past the crop.
			this.workArea.BaseLayer.BaseImage =  this.workArea.BaseLayer.PaintImage.Clone() as Image;
			//remove current from cropping
			this.workArea.BaseLayer.CanUndo = false;
			// Set last, once the crop, the layout and the base image are all in place.
			workArea.IsCroping = true;

			return 0;
		}

		public int OnWizardBack(IWizardSheet wizSheet)
		{
			// Like OnWizardNext, this clears Outline items first, but here it goes through the
			// singleton instead of the cached field.
			if (Bradanor.PrivaVio.Core.WorkArea.Instance != null)
			{
				Bradanor.PrivaVio.Core.WorkArea.Instance.RemoveItems( typeof(Bradanor.PrivaVio.Core.Outline) );
			}
			//return to entry point
			int pageIndex = wizSheet.Pages.IndexOf(this);
			//if entry was set
			if (pageIndex !=  -1 && wizSheet.EntryPoints.Contains( (Bradanor.PrivaVio.Core.Panels)pageIndex))
			{
				// The recorded entry is used once and then removed, so a second Back from this
				// page goes to Project. An index of -1, meaning this page is not in Pages, also
				// leads to Project.
				wizSheet.NextActivePage = Convert.ToInt32( wizSheet.EntryPoints[(Bradanor.PrivaVio.Core.Panels)pageIndex] );
				wizSheet.EntryPoints.Remove( (Bradanor.PrivaVio.Core.Panels)pageIndex);
			}
			else //otherwise go the first panel; caller is Cropping
			{
				wizSheet.NextActivePage = Convert.ToInt32( Bradanor.PrivaVio.Core.Panels.Project );
			}
			return 0;
		}

		public void OnPageSetActive(IWizardSheet wizSheet) {
			if ( workArea == null ) return;
			// The flag is set and the area redrawn before the try block, so this happens even if
			// reading the layer fails.
			workArea.m_cpopBoxIsVisible = true;
			workArea.Invalidate();
			// Any exception is swallowed, so a failure partway through can leave some sliders
			// enabled or only partly updated.
			try 
			{
				bool hasLayer = workArea.HasActiveLayer;
				foreach ( Control ctrl in this.gradientPanel.Controls ) 
				{
					if ( ctrl is SkinTrackBar ) 
					{
						// Without an active layer, the sliders are disabled and keep their last
						// positions.
						ctrl.Enabled = hasLayer;
					}
				}
				if ( hasLayer ) 
				{
					// The sliders load the active layer's current values, so reopening the page
					// shows them as they were.
					LayerInfo layerInfo = workArea.ActiveLayer.LayerInfo;
					this.SetScrollBars(layerInfo.Brightness, layerInfo.Contrast, layerInfo.ShiftRed, layerInfo.ShiftGreen, 
						layerInfo.ShiftBlue, layerInfo.Saturation, layerInfo.Hue);
				}
			}
			catch( System.Exception)
			{
			}
		}

		/// <summary>
		/// Finish has no work of its own and always returns 0.
		/// </summary>
		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}

		#endregion

		#region Designer generated code

		/// <summary>
		/// Every slider has Maximum 100, and only brightScroll is given a starting Value, 50, which
		/// maps to a brightness of 0.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( PictureChanges ) );
			this.brightScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.contrast = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.brightnessLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.contrastLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.greenLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.redLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.green = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.red = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.blueLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.blue = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.toolTip = new System.Windows.Forms.ToolTip( this.components );
			this.infoLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.headerLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.brightScroll.BeginInit();
			this.contrast.BeginInit();
			this.brightnessLabel.BeginInit();
			this.contrastLabel.BeginInit();
			this.greenLabel.BeginInit();
			this.redLabel.BeginInit();
			this.green.BeginInit();
			this.red.BeginInit();
			this.blueLabel.BeginInit();
			this.blue.BeginInit();
			this.infoLabel.BeginInit();
			this.headerLabel.BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// brightScroll
			// 
			this.brightScroll.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top ) ) );
			this.brightScroll.AutoSize = false;
			this.brightScroll.BackColor = System.Drawing.Color.Transparent;
			this.brightScroll.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "brightScroll.BackgroundImage" ) ) );
			this.brightScroll.Location = new System.Drawing.Point( 12 , 438 );
			this.brightScroll.Maximum = 100;
			this.brightScroll.Name = "brightScroll";
			this.brightScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.brightScroll.Size = new System.Drawing.Size( 193 , 24 );
			this.brightScroll.TabIndex = 98;
			this.brightScroll.ThumbNormal = ( (System.Drawing.Image)( resources.GetObject( "brightScroll.ThumbNormal" ) ) );
			this.brightScroll.Value = 50;
			this.brightScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler( this.redScroll_PositionChanged );
			// 
			// contrast
			// 
			this.contrast.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top ) ) );
			this.contrast.AutoSize = false;
			this.contrast.BackColor = System.Drawing.Color.Transparent;
			this.contrast.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "contrast.BackgroundImage" ) ) );
			this.contrast.Location = new System.Drawing.Point( 12 , 484 );
			this.contrast.Maximum = 100;
			this.contrast.Name = "contrast";
			this.contrast.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.contrast.Size = new System.Drawing.Size( 193 , 26 );
			this.contrast.TabIndex = 99;
			this.contrast.ThumbNormal = ( (System.Drawing.Image)( resources.GetObject( "contrast.ThumbNormal" ) ) );
			this.contrast.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler( this.redScroll_PositionChanged );
			// 
			// brightnessLabel
			// 
			this.brightnessLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top ) ) );
			this.brightnessLabel.BackColor = System.Drawing.Color.Transparent;
			this.brightnessLabel.Font = new System.Drawing.Font( "Tahoma" , 8.25F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte)( 204 ) ) );
			this.brightnessLabel.ForeColor = System.Drawing.Color.White;
			this.brightnessLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.brightnessLabel.Location = new System.Drawing.Point( 78 , 419 );
			this.brightnessLabel.Name = "brightnessLabel";
			this.brightnessLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.brightnessLabel.Size = new System.Drawing.Size( 61 , 16 );
			this.brightnessLabel.TabIndex = 100;
			this.brightnessLabel.Text = "Brightness";
			this.brightnessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// contrastLabel
			// 
			this.contrastLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top ) ) );
			this.contrastLabel.BackColor = System.Drawing.Color.Transparent;
			this.contrastLabel.Font = new System.Drawing.Font( "Tahoma" , 8.25F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte)( 204 ) ) );
			this.contrastLabel.ForeColor = System.Drawing.Color.White;
			this.contrastLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.contrastLabel.Location = new System.Drawing.Point( 58 , 465 );
			this.contrastLabel.Name = "contrastLabel";
			this.contrastLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.contrastLabel.Size = new System.Drawing.Size( 101 , 16 );
			this.contrastLabel.TabIndex = 101;
			this.contrastLabel.Text = "Contrast";
			this.contrastLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// greenLabel
			// 
			this.greenLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top ) ) );
			this.greenLabel.BackColor = System.Drawing.Color.Transparent;
			this.greenLabel.Font = new System.Drawing.Font( "Tahoma" , 8.25F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte)( 204 ) ) );
			this.greenLabel.ForeColor = System.Drawing.Color.White;
			this.greenLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.greenLabel.Location = new System.Drawing.Point( 58 , 559 );
			this.greenLabel.Name = "greenLabel";
			this.greenLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.greenLabel.Size = new System.Drawing.Size( 101 , 16 );
			this.greenLabel.TabIndex = 109;
			this.greenLabel.Text = "Green";
			this.greenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// redLabel
			// 
			this.redLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top ) ) );
			this.redLabel.BackColor = System.Drawing.Color.Transparent;
			this.redLabel.Font = new System.Drawing.Font( "Tahoma" , 8.25F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte)( 204 ) ) );
			this.redLabel.ForeColor = System.Drawing.Color.White;
			this.redLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.redLabel.Location = new System.Drawing.Point( 78 , 513 );
			this.redLabel.Name = "redLabel";
			this.redLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.redLabel.Size = new System.Drawing.Size( 61 , 16 );
			this.redLabel.TabIndex = 108;
			this.redLabel.Text = "Red";
			this.redLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// green
			// 
			this.green.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top ) ) );
			this.green.AutoSize = false;
			this.green.BackColor = System.Drawing.Color.Transparent;
			this.green.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "green.BackgroundImage" ) ) );
			this.green.Location = new System.Drawing.Point( 12 , 578 );
			this.green.Maximum = 100;
			this.green.Name = "green";
			this.green.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.green.Size = new System.Drawing.Size( 193 , 24 );
			this.green.TabIndex = 107;
			this.green.ThumbNormal = ( (System.Drawing.Image)( resources.GetObject( "green.ThumbNormal" ) ) );
			this.green.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler( this.redScroll_PositionChanged );
			// 
			// red
			// 
			this.red.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top ) ) );
			this.red.AutoSize = false;
			this.red.BackColor = System.Drawing.Color.Transparent;
			this.red.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "red.BackgroundImage" ) ) );
			this.red.Location = new System.Drawing.Point( 12 , 532 );
			this.red.Maximum = 100;
			this.red.Name = "red";
			this.red.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.red.Size = new System.Drawing.Size( 193 , 24 );
			this.red.TabIndex = 106;
			this.red.ThumbNormal = ( (System.Drawing.Image)( resources.GetObject( "red.ThumbNormal" ) ) );
			this.red.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler( this.redScroll_PositionChanged );
			// 
			// blueLabel
			// 
			this.blueLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top ) ) );
			this.blueLabel.BackColor = System.Drawing.Color.Transparent;
			this.blueLabel.Font = new System.Drawing.Font( "Tahoma" , 8.25F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte)( 204 ) ) );
			this.blueLabel.ForeColor = System.Drawing.Color.White;
			this.blueLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.blueLabel.Location = new System.Drawing.Point( 58 , 605 );
			this.blueLabel.Name = "blueLabel";
			this.blueLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.blueLabel.Size = new System.Drawing.Size( 101 , 16 );
			this.blueLabel.TabIndex = 111;
			this.blueLabel.Text = "Blue";
			this.blueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// blue
			// 
			this.blue.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top ) ) );
			this.blue.AutoSize = false;
			this.blue.BackColor = System.Drawing.Color.Transparent;
			this.blue.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "blue.BackgroundImage" ) ) );
			this.blue.Location = new System.Drawing.Point( 12 , 624 );
			this.blue.Maximum = 100;
			this.blue.Name = "blue";
			this.blue.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.blue.Size = new System.Drawing.Size( 193 , 24 );
			this.blue.TabIndex = 110;
			this.blue.ThumbNormal = ( (System.Drawing.Image)( resources.GetObject( "blue.ThumbNormal" ) ) );
			this.blue.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler( this.redScroll_PositionChanged );
			// 
			// infoLabel
			// 
			this.infoLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.infoLabel.BackColor = System.Drawing.Color.Transparent;
			this.infoLabel.Font = new System.Drawing.Font( "Tahoma" , 8.25F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte)( 204 ) ) );
			this.infoLabel.ForeColor = System.Drawing.Color.Black;
			this.infoLabel.Location = new System.Drawing.Point( 10 , 37 );
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.infoLabel.Size = new System.Drawing.Size( 197 , 88 );
			this.infoLabel.TabIndex = 114;
			this.infoLabel.Text = "Page text";
			this.infoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top ) ) );
			this.headerLabel.BackColor = System.Drawing.Color.Transparent;
			this.headerLabel.Font = new System.Drawing.Font( "Tahoma" , 10F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte)( 204 ) ) );
			this.headerLabel.ForeColor = System.Drawing.Color.Black;
			this.headerLabel.Location = new System.Drawing.Point( 0 , 2 );
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.headerLabel.Size = new System.Drawing.Size( 216 , 23 );
			this.headerLabel.TabIndex = 113;
			this.headerLabel.Text = "Marker";
			this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox.Location = new System.Drawing.Point( 18 , 128 );
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size( 181 , 263 );
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox.TabIndex = 115;
			this.pictureBox.TabStop = false;
			// 
			// PictureChanges
			// 
			this.Controls.Add( this.infoLabel );
			this.Controls.Add( this.headerLabel );
			this.Controls.Add( this.blueLabel );
			this.Controls.Add( this.blue );
			this.Controls.Add( this.greenLabel );
			this.Controls.Add( this.redLabel );
			this.Controls.Add( this.green );
			this.Controls.Add( this.red );
			this.Controls.Add( this.contrastLabel );
			this.Controls.Add( this.brightnessLabel );
			this.Controls.Add( this.contrast );
			this.Controls.Add( this.brightScroll );
			this.Controls.Add( this.pictureBox );
			this.Name = "PictureChanges";
			this.Size = new System.Drawing.Size( 216 , 655 );
			this.brightScroll.EndInit();
			this.contrast.EndInit();
			this.brightnessLabel.EndInit();
			this.contrastLabel.EndInit();
			this.greenLabel.EndInit();
			this.redLabel.EndInit();
			this.green.EndInit();
			this.red.EndInit();
			this.blueLabel.EndInit();
			this.blue.EndInit();
			this.infoLabel.EndInit();
			this.headerLabel.EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion

		#region Private methods

		/// <summary>
		/// Reverses the handler's mapping: a shift of -128 gives 0, 0 gives 50 and 128 gives 100.
		/// Truncation can make a round trip drift: slider 1 gives -126, and (-126 + 128) * 100 /
		/// 256 = 0.
		/// </summary>
		private void SetScrollBars(int brightness, int contrast, int red, int green, int blue, int saturation, int hue)
		{
			//100% max value
			this.red.Value = (red + 128) * 100 / 256;
			this.green.Value = (green + 128) * 100 / 256;
			this.blue.Value = (blue + 128) * 100 / 256;
			this.brightScroll.Value = (brightness + 128) * 100 / 256;
			// Contrast 150 gives slider 50.
			this.contrast.Value = contrast * 100 / 300;
		}
		#endregion
	}
}
