/*
 * A color picker dialog that keeps a grid of preset swatches, a hue/saturation picker, a luminance
 * strip and six numeric HSL/RGB boxes in step. All committed changes go through SelectedColor,
 * which converts the color to HSL, pushes the values into the selectors and RGB boxes, repaints
 * the preview and raises SelectedColorChanged. The selectors' change handlers recompute RGB from
 * HSL only while their Tag is null; callers set Tag around programmatic updates so the exact RGB
 * survives. Custom colors fill 16 slots and then overwrite them in turn. The borderless form is
 * dragged by its background or title label, through mouse handlers and a message filter registered
 * while the form is visible.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Bradanor.PrivaVio;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Gui
{
	public partial class ColorPickerDlg : FadeForm, ILocalizable, IMessageFilter
	{
		public delegate void SelectedColorChangedHandler(object sender, Color color);
		/// <summary>
		/// Windows mouse-move message code, matched in PreFilterMessage.
		/// </summary>
		private const int WM_MOUSEMOVE	= 0x0200;

		private Color m_getPix = Color.Empty;
		private Color m_selColor = Color.Empty;

		/// <summary>
		/// Cursor screen position at the last drag step; Point.Empty means no drag is in progress.
		/// </summary>
		private Point m_prevPoint = Point.Empty;

		/// <summary>
		/// Custom colors in slot order, at most 16, each index matching the same index in
		/// customPanel.Controls.
		/// </summary>
		private ArrayList m_arrCustomColors;
		/// <summary>
		/// Index of the last written custom slot; starts at -1 so the first add writes slot 0.
		/// </summary>
		private int m_nCustIndex;

		public event SelectedColorChangedHandler SelectedColorChanged;

		public ColorPickerDlg()
		{
			InitializeComponent();

			// Silver differs from the initial Color.Empty, so the setter's change check passes and
			// every view is initialised from it.
			SelectedColor	= Color.Silver;

			lumEdit.Text	= lumSelector.Lum.ToString();

			m_nCustIndex	= -1;

			m_arrCustomColors = new ArrayList();
		}

		private void ColorPickerDlg_Load(object sender, System.EventArgs e)
		{
		}

		private void ColorPickerDlg_SizeChanged(object sender, System.EventArgs e)
		{
			// A zero width or height skips reshaping; otherwise the form is clipped to a rectangle
			// with 10-pixel rounded corners.
			if (Width != 0 && Height != 0)
				Region = NativeMethods.CreateRoundRectRgn (ClientRectangle, 10, 10);
		}

		private void closeBtn_Click(object sender, System.EventArgs e)
		{
		    Close ();
		}

		public Color[] CustomColors
		{
			// Copies into a new array, so changing the result leaves the list untouched; the array
			// is empty before any color is added.
			get
			{
				Color[] cc = new Color[m_arrCustomColors.Count];

				m_arrCustomColors.CopyTo(cc);

				return cc;
			}
		}

		/// <summary>
		/// Paints m_selColor as an antialiased rounded rectangle into a bitmap one pixel smaller
		/// than colorPanel, for example 31x31 for the 32x32 panel, and shows it as the panel
		/// background.
		/// </summary>
		private void UpdateColorPanel()
		{
			Rectangle rect = new Rectangle (0, 0, colorPanel.Width - 1, colorPanel.Height - 1);
			Bitmap buf = new Bitmap (rect.Width, rect.Height); 

			using (Graphics g_buf = Graphics.FromImage (buf))
			using (GraphicsPath gp = DrawHelper.CreateRoundRect (rect, colorPanel.CornerRadius))
			{
				g_buf.SmoothingMode = SmoothingMode.AntiAlias;

				using (SolidBrush sb = new SolidBrush (m_selColor))
					g_buf.FillPath (sb, gp);
			}

			colorPanel.BackgroundImage = buf;
		}

		public Color SelectedColor
		{
			get
			{
				return m_selColor;
			}
			set
			{
				// An equal value returns with no event or refresh. Color equality also compares
				// known-color names, so Color.Red and FromArgb(255, 0, 0) count as different.
				if (m_selColor != value)
				{
					// The returned Color carries hue in R, saturation in G and luminance in B.
					Color hsl		= ColorHelper.RGBtoHSL (value);

					hueSatSelector.Hue			= hsl.R;
					hueSatSelector.Saturation	= hsl.G;
					lumSelector.SelectedColor	= value;
					lumSelector.Lum				= hsl.B;
					
					// Callers such as colorSwatch_Click and hueEdit_KeyUp set these Tags before
					// assigning, so the selector updates above do not convert HSL back to RGB.
					// That round trip would overwrite the RGB the user chose with a rounded value.
					hueSatSelector.Tag = "1"; // for not converting
					lumSelector.Tag = "1"; // for not converting

					redEdit.Text					= value.R.ToString ();
					greenEdit.Text					= value.G.ToString ();
					blueEdit.Text					= value.B.ToString ();

					// Stored before UpdateColorPanel because the preview paints from this field.
					m_selColor	= value;
					UpdateColorPanel ();


					hueSatSelector.Tag = null; // for not converting
					lumSelector.Tag = null; // for not converting

					// Raised last, after every control shows the new color.
					OnSelectedColorChanged (value);
				}
			}
		}

		public virtual void OnSelectedColorChanged (Color color)
		{
			if(SelectedColorChanged != null)
				SelectedColorChanged (this, color);
		}

		#region COlors
		
		/// <summary>
		/// Shared by the preset and custom swatches. It clears all borders, sinks the clicked
		/// swatch, writes its channels to the RGB boxes and commits them. The foreach casts expect
		/// both panels to hold only Panel controls.
		/// </summary>
		private void colorSwatch_Click(object sender, System.EventArgs e)
		{
			foreach (Panel p in colorsPanel.Controls)
				p.BorderStyle = BorderStyle.None;
			foreach (Panel p in customPanel.Controls)
				p.BorderStyle = BorderStyle.None;

			Panel pl		= (Panel)sender;
			pl.BorderStyle	= BorderStyle.Fixed3D;

			hueSatSelector.Tag	= "1"; // for not converting
			lumSelector.Tag		= "1"; // for not converting

			redEdit.Text		= pl.BackColor.R.ToString ();
			greenEdit.Text		= pl.BackColor.G.ToString ();
			blueEdit.Text		= pl.BackColor.B.ToString ();

			// FromArgb(r, g, b) sets alpha to 255, whatever alpha the swatch has.
			SelectedColor		= Color.FromArgb (Convert.ToInt32 (redEdit.Text), 
				Convert.ToInt32 (greenEdit.Text), Convert.ToInt32 (blueEdit.Text));

			hueSatSelector.Tag	= null; // for not converting
			lumSelector.Tag		= null; // for not converting
		}

		#endregion

		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			// A null localizer changes nothing. An exception shows a warning, and anything after
			// the failing lookup keeps its previous text or image.
			try
			{
				if (localizer == null) return;

				foreach (Control ctrl in colorsPanel.Controls)
					ctrl.Cursor = HMCursors.HandCursor;
				foreach (Control ctrl in customPanel.Controls)
					ctrl.Cursor = HMCursors.HandCursor;

				lumSelector.Localize (localizer);

				// Localize controls
				okBtn.NormalSkin		= localizer.GetImage   (XmlNodes.ColorPickerDlg_okBtn);	
				okBtn.ActiveSkin		= localizer.GetImage   (XmlNodes.ColorPickerDlg_okBtn, XmlAttributes.ActiveSkin);
				okBtn.PressedSkin		= localizer.GetImage   (XmlNodes.ColorPickerDlg_okBtn, XmlAttributes.PressedSkin);
				okBtn.Text		= localizer.GetString (XmlNodes.ColorPickerDlg_okBtn);

				cancelBtn.NormalSkin	= localizer.GetImage   (XmlNodes.ColorPickerDlg_cancelBtn);
				cancelBtn.ActiveSkin	= localizer.GetImage   (XmlNodes.ColorPickerDlg_cancelBtn, XmlAttributes.ActiveSkin);
				cancelBtn.PressedSkin	= localizer.GetImage   (XmlNodes.ColorPickerDlg_cancelBtn, XmlAttributes.PressedSkin);
				cancelBtn.Text	= localizer.GetString (XmlNodes.ColorPickerDlg_cancelBtn);

				addCustomBtn.NormalSkin	= localizer.GetImage   (XmlNodes.ColorPickerDlg_addCustomBtn);
				addCustomBtn.ActiveSkin	= localizer.GetImage   (XmlNodes.ColorPickerDlg_addCustomBtn, XmlAttributes.ActiveSkin);
				addCustomBtn.PressedSkin	= localizer.GetImage   (XmlNodes.ColorPickerDlg_addCustomBtn, XmlAttributes.PressedSkin);
				addCustomBtn.Text	= localizer.GetString (XmlNodes.ColorPickerDlg_addCustomBtn);

				closeBtn.NormalSkin	= localizer.GetImage   (XmlNodes.ColorPickerDlg_closeBtn);
				closeBtn.ActiveSkin	= localizer.GetImage   (XmlNodes.ColorPickerDlg_closeBtn, XmlAttributes.ActiveSkin);
				closeBtn.PressedSkin	= localizer.GetImage   (XmlNodes.ColorPickerDlg_closeBtn, XmlAttributes.PressedSkin);

				basicColorLabel.Text	= localizer.GetString (XmlNodes.ColorPickerDlg_basicColor);
				selColorLabel.Text	= localizer.GetString (XmlNodes.ColorPickerDlg_selColor);
				customColLabel.Text	= localizer.GetString (XmlNodes.ColorPickerDlg_customCol);

				hueLabel.Text			= localizer.GetString (XmlNodes.ColorPickerDlg_hueEdit);
				satLabel.Text			= localizer.GetString (XmlNodes.ColorPickerDlg_satEdit);
				lumLabel.Text			= localizer.GetString (XmlNodes.ColorPickerDlg_lumEdit);
				redLabel.Text			= localizer.GetString (XmlNodes.ColorPickerDlg_redEdit);
				greenLabel.Text			= localizer.GetString (XmlNodes.ColorPickerDlg_greenEdit);
				blueLabel.Text			= localizer.GetString (XmlNodes.ColorPickerDlg_blueEdit);

				// Localize hints
				toolTip.SetToolTip (okBtn	, localizer.GetHint (XmlNodes.ColorPickerDlg_okBtn));
				toolTip.SetToolTip (cancelBtn	, localizer.GetHint (XmlNodes.ColorPickerDlg_cancelBtn));
				toolTip.SetToolTip (addCustomBtn, localizer.GetHint (XmlNodes.ColorPickerDlg_addCustomBtn));
				toolTip.SetToolTip (closeBtn		, localizer.GetHint (XmlNodes.ColorPickerDlg_closeBtn));

				toolTip.SetToolTip (hueEdit	, localizer.GetHint (XmlNodes.ColorPickerDlg_hueEdit));
				toolTip.SetToolTip (satEdit	, localizer.GetHint (XmlNodes.ColorPickerDlg_satEdit));
				toolTip.SetToolTip (lumEdit	, localizer.GetHint (XmlNodes.ColorPickerDlg_lumEdit));
				toolTip.SetToolTip (redEdit	, localizer.GetHint (XmlNodes.ColorPickerDlg_redEdit));
				toolTip.SetToolTip (greenEdit	, localizer.GetHint (XmlNodes.ColorPickerDlg_greenEdit));
				toolTip.SetToolTip (blueEdit	, localizer.GetHint (XmlNodes.ColorPickerDlg_blueEdit));

				// Localize gradients
				mat.StartColor	= localizer.GetColor (XmlNodes.structure, XmlAttributes.StartColor);
				mat.EndColor		= localizer.GetColor (XmlNodes.structure, XmlAttributes.EndColor);
			} 
			catch (Exception ex)
			{
				MessageShower.ShowWarningOK (ex.Message);
			}
		}

		#endregion

		/// <summary>
		/// Runs as the hue/saturation picker moves. When Tag is null, RGB is rebuilt from the
		/// picker's hue and saturation and the strip's luminance.
		/// </summary>
		private void hueSatSelector_PickerChanged(object sender, System.EventArgs e)
		{
			hueEdit.Text	= hueSatSelector.Hue.ToString ();
			satEdit.Text	= hueSatSelector.Saturation.ToString ();

			if (hueSatSelector.Tag == null)
			{
				Color rgb	= ColorHelper.HSLtoRGB ((byte)hueSatSelector.Hue, (byte)hueSatSelector.Saturation, (byte)lumSelector.Lum);

				redEdit.Text	= rgb.R.ToString ();
				greenEdit.Text	= rgb.G.ToString ();
				blueEdit.Text	= rgb.B.ToString ();

				// The preview still paints m_selColor, which this handler does not change.
				UpdateColorPanel ();
			}

			// Gives the luminance strip the picker's current color.
			lumSelector.SelectedColor = hueSatSelector.SelectedColor;
		}

		private void lumSelector_LumChanged(object sender, System.EventArgs e)
		{
			// Same recomputation as the picker handler, but driven by a luminance change.
			if (lumSelector.Tag == null) 
			{
				Color rgb = ColorHelper.HSLtoRGB ((byte)hueSatSelector.Hue, (byte)hueSatSelector.Saturation, (byte)lumSelector.Lum);

				redEdit.Text	= rgb.R.ToString ();
				greenEdit.Text	= rgb.G.ToString ();
				blueEdit.Text	= rgb.B.ToString ();

				UpdateColorPanel ();
			}

			// Updated whatever the Tag, so the box follows the strip during programmatic updates
			// too.
			lumEdit.Text	= lumSelector.Lum.ToString ();
		}

		/// <summary>
		/// Shared KeyUp for all six boxes. The value is clamped to 0–255, for example 300 becomes
		/// 255. Empty, non-numeric or overflowing text becomes "0". Any correction selects the
		/// whole text so the next keystroke replaces it.
		/// </summary>
		private void hueEdit_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool hasRange = false;

			try
			{
				int val = Convert.ToInt32 (((SkinEdit)sender).Text);

				if (val > 255) 
				{
					val			= 255;
					hasRange	= true;
				}
				if (val < 0) 
				{
					val			= 0;
					hasRange	= true;
				}

				((SkinEdit)sender).Text = val.ToString ();
			}
			catch
			{
				((SkinEdit)sender).Text = "0";
				hasRange				= true;
			}

			if (hasRange)
				((SkinEdit)sender).SelectAll ();

			// HSL boxes only move the selectors and do not set SelectedColor, so m_selColor keeps
			// its previous value.
			if (sender.Equals (hueEdit) || sender.Equals (satEdit) || sender.Equals (lumEdit))
			{
				hueSatSelector.Hue			= Convert.ToInt32 (hueEdit.Text);
				hueSatSelector.Saturation	= Convert.ToInt32 (satEdit.Text);
				lumSelector.Lum				= Convert.ToInt32 (lumEdit.Text);
			}
			else
			{
				// RGB boxes commit directly, with Tags set so the selector updates do not convert
				// back and overwrite the typed channels.
				hueSatSelector.Tag = "1"; // for not converting
				lumSelector.Tag = "1"; // for not converting
				
				Color color = Color.FromArgb (Convert.ToInt32 (redEdit.Text), 
											  Convert.ToInt32 (greenEdit.Text), 
											  Convert.ToInt32 (blueEdit.Text));

				SelectedColor = color;

				hueSatSelector.Tag = null; // for not converting
				lumSelector.Tag = null; // for not converting
			}
		}

		#region MouseEvents

		/// <summary>
		/// Shared by the buttons and edit boxes. A press hides the owner's hint when the owner
		/// implements IActionNotify.
		/// </summary>
		private void okBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (Owner != null && Owner is IActionNotify) 
			  ((IActionNotify)Owner).HideHint ();
		}

		private void okBtn_MouseLeave(object sender, System.EventArgs e)
		{
			if (Owner != null && Owner is IActionNotify) 
			 ((IActionNotify)Owner).HideHint ();
		}

		private void okBtn_MouseEnter(object sender, System.EventArgs e)
		{
			// Shows the sender's tooltip text through the owner's hint display.
			if (Owner != null && Owner is IActionNotify) 
				((IActionNotify)Owner).ShowHint (toolTip.GetToolTip (sender as Control));
		}

		#endregion

		/// <summary>
		/// Reads the RGB boxes. Indices 0–15 append to the list and fill slots in Controls order,
		/// cust1 top then cust2 below, column by column. From the 17th click, index % 16
		/// overwrites: click 17 (index 16) replaces slot 0, and click 18 replaces slot 1.
		/// </summary>
		private void addCustomBtn_Click(object sender, System.EventArgs e)
		{
			m_nCustIndex++;

			Color rgb = Color.FromArgb (Convert.ToInt32 (redEdit.Text), 
				Convert.ToInt32 (greenEdit.Text), 
				Convert.ToInt32 (blueEdit.Text));

			if (m_nCustIndex / 16 == 0)
			{
				m_arrCustomColors.Add (rgb);
				customPanel.Controls[m_nCustIndex].BackColor	= rgb;
			}
			else
			{
				int index = m_nCustIndex % 16;
				m_arrCustomColors[index]	= rgb;
				customPanel.Controls[index].BackColor	= rgb;
			}
		}

		#region Make title moveable

		/// <summary>
		/// A press on the background or title label starts a drag by recording the cursor's screen
		/// position.
		/// </summary>
		private void mat_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Cursor			= HMCursors.SizeAllCursor;
			m_prevPoint		= Cursor.Position;
		}

		private void mat_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Cursor			= HMCursors.DefaultCursor;
			m_prevPoint		= Point.Empty;
		}

		private void mat_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Moves the form by the cursor's change since the last step, then makes the current
			// position the reference. For example, from (100,100) to (105,98) moves the form 5
			// right and 2 up.
			if (!m_prevPoint.IsEmpty)
			{
				Point curr		= Cursor.Position;
				int difX		= curr.X - m_prevPoint.X;
				int difY		= curr.Y - m_prevPoint.Y;
				Point currLoc	= DesktopLocation;

				currLoc.Offset (difX, difY);

				DesktopLocation	= currLoc;

				m_prevPoint		= Cursor.Position;
			}
		}
		
		/// <summary>
		/// While a drag is active, it handles every mouse move in the application, so the drag
		/// follows the cursor even outside the form. Returning true consumes the message, so no
		/// control receives those moves.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			if (m.Msg == WM_MOUSEMOVE && !m_prevPoint.IsEmpty)
			{
				Point curr		= Cursor.Position;
				int difX		= curr.X - m_prevPoint.X;
				int difY		= curr.Y - m_prevPoint.Y;
				Point currLoc	= Location;

				currLoc.Offset (difX, difY);

				Location		= currLoc;

				m_prevPoint		= curr;

				return true;
			}

			return false;
		}
		
		#endregion

		private void ColorPickerDlg_VisibleChanged(object sender, System.EventArgs e)
		{
			// Registers the filter only while the dialog is shown, so a hidden dialog does not
			// intercept mouse moves.
			if (Visible)
				Application.AddMessageFilter (this);
			else
				Application.RemoveMessageFilter (this);
		}

		private void ColorPickerDlg_Activated(object sender, System.EventArgs e)
		{
			// Passing true also repaints the child controls.
			Invalidate (true);
		}

		private void hueSatSelector_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Releasing the mouse commits the picked hue and saturation with the current luminance
			// through SelectedColor, which raises SelectedColorChanged if the color differs.
			SelectedColor = ColorHelper.HSLtoRGB ((byte)hueSatSelector.Hue, (byte)hueSatSelector.Saturation, (byte)lumSelector.Lum);
		}

		private void lumSelector_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Same commit as the picker's mouse-up, after a luminance drag.
			Color selColor = ColorHelper.HSLtoRGB ((byte)hueSatSelector.Hue, (byte)hueSatSelector.Saturation, (byte)lumSelector.Lum);

			SelectedColor = selColor;
		}

	}
}
