/*
 * Shows a skinned modal message box and returns the DialogResult of the button that closed it.
 * Each static Show overload builds a fresh dialog and takes the close-button skins, icon image,
 * caption, colours and button texts from a Localizer. It creates the buttons through IniButton and
 * places them from the panel's bottom edge, then calls ShowDialog. During ShowDialog, Load fits
 * the height to the measured message and recentres the icon, and the resulting SizeChanged rounds
 * the window region. The static m_infoLabelForCopy holds the message label between its removal and
 * its re-adding after the buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;


namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Skinned replacement for MessageBox: localised caption, icon, buttons and colours, a rounded
	/// window, and a height fitted to the message.
	/// </summary>
	public class MessageDlg : FadeForm
	{
		#region control defination
		/// <summary>
		/// Fills the form and hosts all other controls, so Show adds buttons to this panel's
		/// Controls and positions them from its Width and Height.
		/// </summary>
		private GradientPanel gradientPanel;
		private SkinLabel captionLabel;
		private SkinButton closeBtn;
		private SkinLabel infoLabel;
		/// <summary>
		/// Shows the chosen icon image through its BackgroundImage; it stays blank when Show passes
		/// null.
		/// </summary>
		private TransparentControl icon;
		#endregion
		/// <summary>
		/// InitializeComponent does not assign this, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public MessageDlg()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			// Forces a collection after each dialog is disposed.
			GC.Collect();
		}

		#region Component Designer generated code
		/// <summary>
		/// closeBtn has DialogResult Cancel, so closing through it ends ShowDialog with Cancel
		/// whatever buttons were asked for. infoLabel is anchored on all four sides, so it
		/// stretches when Load changes the form height.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageDlg));
			this.gradientPanel = new GradientPanel();
			this.infoLabel = new SkinLabel();
			this.icon = new TransparentControl();
			this.captionLabel = new SkinLabel();
			this.closeBtn = new SkinButton();
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.infoLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.captionLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.infoLabel);
			this.gradientPanel.Controls.Add(this.icon);
			this.gradientPanel.Controls.Add(this.captionLabel);
			this.gradientPanel.Controls.Add(this.closeBtn);
			this.gradientPanel.CornerRadius = 10;
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(235)), ((System.Byte)(230)), ((System.Byte)(221)));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
			this.gradientPanel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.Render;
			this.gradientPanel.ShowLineBorder = false;
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size(394, 168);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(149)), ((System.Byte)(52)), ((System.Byte)(63)));
			this.gradientPanel.TabIndex = 1;
			this.gradientPanel.VerticalScroll = false;
			// 
			// infoLabel
			// 
			this.infoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.infoLabel.BackColor = System.Drawing.Color.Transparent;
			this.infoLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.infoLabel.ForeColor = System.Drawing.Color.White;
			this.infoLabel.Location = new System.Drawing.Point(72, 32);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.infoLabel.Size = new System.Drawing.Size(318, 96);
			this.infoLabel.TabIndex = 23;
			this.infoLabel.Text = "Information";
			this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// icon
			// 
			this.icon.BackColor = System.Drawing.Color.Transparent;
			this.icon.Location = new System.Drawing.Point(16, 57);
			this.icon.Name = "icon";
			this.icon.Size = new System.Drawing.Size(50, 49);
			this.icon.TabIndex = 24;
			// 
			// captionLabel
			// 
			this.captionLabel.BackColor = System.Drawing.Color.Transparent;
			this.captionLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.captionLabel.ForeColor = System.Drawing.Color.White;
			this.captionLabel.Location = new System.Drawing.Point(8, 3);
			this.captionLabel.Name = "captionLabel";
			this.captionLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.captionLabel.Size = new System.Drawing.Size(348, 16);
			this.captionLabel.TabIndex = 20;
			this.captionLabel.Text = "Caption";
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.closeBtn.BackColor = System.Drawing.Color.Transparent;
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.closeBtn.Location = new System.Drawing.Point(362, 0);
			this.closeBtn.LockResize = false;
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
			this.closeBtn.Size = new System.Drawing.Size(24, 24);
			this.closeBtn.TabIndex = 19;
			this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.closeBtn.UseVisualStyleBackColor = false;
			// 
			// MessageDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 168);
			this.Controls.Add(this.gradientPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "MessageDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "MessageDlg";
			this.Load += new System.EventHandler(this.MessageDlg_Load);
			this.SizeChanged += new System.EventHandler(this.MessageDlg_SizeChanged);
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.infoLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.captionLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Static, so each Show call overwrites it; it is read only inside the Show call that set
		/// it.
		/// </summary>
		static SkinLabel m_infoLabelForCopy;
		/// <summary>
		/// 显示消息提示窗体
		/// </summary>
		/// <param name="owner">对话框的父窗口</param>
		/// <param name="node">提示消息</param>
		/// <param name="buttons">按钮</param>
		/// <param name="icon">图标</param>
		public static DialogResult Show(IWin32Window owner,XmlNodes node,
                                        MessageBoxButtons buttons,MessageBoxIcon icon)
		{
			// The message is looked up through the localiser from the given node.
			return Show(owner,Localizer.Instance.GetString(node),buttons,icon);
		}
		/// <summary>
		/// Any buttons value other than OK, YesNo or YesNoCancel adds no button, which leaves only
		/// the close button and a Cancel result.
		/// </summary>
		public static DialogResult Show(IWin32Window owner,String msg,MessageBoxButtons buttons,MessageBoxIcon icon)
		{
			MessageDlg dialog = new MessageDlg();
			Localizer localizer = Localizer.Instance;
			// Replaces the designer's close-button image with the localised normal, hover and
			// pressed skins.
			dialog.closeBtn.NormalSkin = localizer.GetImage(XmlNodes.Close);
			dialog.closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.Close,XmlAttributes.ActiveSkin);
			dialog.closeBtn.PressedSkin = localizer.GetImage(XmlNodes.Close,XmlAttributes.PressedSkin);
			//处理图标
			Image iconImage = null;
			// Only Question, Exclamation and Asterisk get an image; any other icon value leaves
			// the icon area empty.
			switch(icon)
			{
				case MessageBoxIcon.Question:
					iconImage = localizer.GetImage(XmlNodes.Ask);
					break;
				case MessageBoxIcon.Exclamation:
					iconImage = localizer.GetImage(XmlNodes.Error);
					break;
				case MessageBoxIcon.Asterisk:
					iconImage = localizer.GetImage(XmlNodes.Information);
					break;
			}
			dialog.icon.BackgroundImage = iconImage;
			//处理提示信息
			dialog.infoLabel.Text = msg;
			// The message label is taken out and re-added after the buttons, so it is added last
			// and ends up behind them in z-order.
			m_infoLabelForCopy = dialog.infoLabel;
			dialog.gradientPanel.Controls.Remove(dialog.infoLabel);
			dialog.captionLabel.Text = localizer.GetString(XmlNodes.CaptionDoublePercentZero);
			// Gradient ends come from the MessageDlg node here, while the localiser overload uses
			// a single colour from ColorSetting.
			dialog.gradientPanel.StartColor = localizer.GetColor(XmlNodes.MessageDlg,XmlAttributes.StartColor);
			dialog.gradientPanel.EndColor = localizer.GetColor(XmlNodes.MessageDlg,XmlAttributes.EndColor);
			//处理按钮
			switch(buttons)
			{
				case MessageBoxButtons.OK:
					SkinButton okBtn = IniButton(XmlNodes.OK);
					okBtn.DialogResult = DialogResult.OK;
					// Positioned after adding, from the designed 394x168 panel; e.g. Y = 168 -
					// 3*24/2 = 132 for a 24-pixel-high button. Because IniButton anchors it to the
					// bottom, it keeps that gap when Load later resizes the form.
					dialog.gradientPanel.Controls.Add(okBtn);
					// Centres OK horizontally, e.g. (394 - 80) >> 1 = 157 for an 80-pixel button,
					// and leaves half a button height below it.
					okBtn.Location = new Point(dialog.gradientPanel.Width - okBtn.Width >> 1,dialog.gradientPanel.Height - 3*okBtn.Height/2);
					break;
				case MessageBoxButtons.YesNo:
					SkinButton yesBtn = IniButton(XmlNodes.YES);
					yesBtn.DialogResult = DialogResult.Yes;
					dialog.gradientPanel.Controls.Add(yesBtn);
					// Yes ends 5 pixels left of centre and No starts 5 pixels right of it, so
					// there is a 10-pixel gap between them.
					yesBtn.Location = new Point(dialog.gradientPanel.Width/2 - yesBtn.Width - 5,dialog.gradientPanel.Height - 3*yesBtn.Height/2);
					// The Yes button is already in the panel's Controls, so the variable can be
					// reused for No.
					yesBtn = IniButton(XmlNodes.No);
					yesBtn.DialogResult = DialogResult.No;
					dialog.gradientPanel.Controls.Add(yesBtn);
					yesBtn.Location = new Point(dialog.gradientPanel.Width/2 + 5,dialog.gradientPanel.Height - 3*yesBtn.Height/2);
					break;
				case MessageBoxButtons.YesNoCancel:
					// Reuses the yesBtn declared in the YesNo case; the switch body is one scope,
					// so it needs no new declaration.
					yesBtn = IniButton(XmlNodes.YES);
					yesBtn.DialogResult = DialogResult.Yes;
					dialog.gradientPanel.Controls.Add(yesBtn);
					// Three equal-width buttons centred as a group: Yes, No, Cancel from left to
					// right, with 10-pixel gaps between them.
					yesBtn.Location = new Point(dialog.gradientPanel.Width/2 - 3*yesBtn.Width/2 - 10,dialog.gradientPanel.Height - 3*yesBtn.Height/2);
					// Traced for a 394-pixel panel and 80-pixel buttons: Yes at x 67, No at 152
					// and Cancel at 242.
					yesBtn = IniButton(XmlNodes.No);
					yesBtn.DialogResult = DialogResult.No;
					dialog.gradientPanel.Controls.Add(yesBtn);
					yesBtn.Location = new Point(dialog.gradientPanel.Width/2 - yesBtn.Width/2 - 5,dialog.gradientPanel.Height - 3*yesBtn.Height/2);
					yesBtn = IniButton(XmlNodes.Cancel);
					yesBtn.DialogResult = DialogResult.Cancel;
					dialog.gradientPanel.Controls.Add(yesBtn);
					yesBtn.Location = new Point(dialog.gradientPanel.Width/2 + yesBtn.Width/2 + 5,dialog.gradientPanel.Height - 3*yesBtn.Height/2);
					break;
			}
			// Re-added only after every button, which gives the z-order described above.
			dialog.gradientPanel.Controls.Add(m_infoLabelForCopy);
			return dialog.ShowDialog(owner);
		}

		/// <summary>
		/// Builds a dark skinned button with Localizer.Instance, using the given node for its text.
		/// BeginInit and EndInit bracket the property settings.
		/// </summary>
		static SkinButton IniButton(XmlNodes btnNode)
		{
			Localizer localizer = Localizer.Instance;
			SkinButton btn = new SkinButton();
			btn.BeginInit();
			// Same transparent colour as closeBtn, so the skins of both kinds of button are keyed
			// alike.
			btn.TransparentColor = Color.FromArgb(0,0,64);
			btn.BackColor = Color.Transparent;
			btn.NormalSkin = localizer.GetImage(XmlNodes.DarkButton);
			btn.ActiveSkin = localizer.GetImage(XmlNodes.DarkButton,XmlAttributes.ActiveSkin);
			btn.PressedSkin = localizer.GetImage(XmlNodes.DarkButton,XmlAttributes.PressedSkin);
			btn.Cursor = HMCursors.HandCursor;
			btn.Text = localizer.GetString(btnNode);
			// Bottom-only anchoring keeps the button's distance from the bottom edge when Load
			// changes the height, and its x stays as placed.
			btn.Anchor = AnchorStyles.Bottom;
			btn.EndInit();
			return btn;
		}

		/// <summary>
		/// Same as the single-argument version, but with the caller's localiser instead of the
		/// shared instance.
		/// </summary>
		static SkinButton IniButton(Localizer localizer,XmlNodes btnNode)
		{
			// Differs from the overload above only in where the localiser comes from; keep the two
			// in step when changing button styling.
			SkinButton btn = new SkinButton();
			btn.BeginInit();
			btn.TransparentColor = Color.FromArgb(0,0,64);
			btn.BackColor = Color.Transparent;
			btn.NormalSkin = localizer.GetImage(XmlNodes.DarkButton);
			btn.ActiveSkin = localizer.GetImage(XmlNodes.DarkButton,XmlAttributes.ActiveSkin);
			btn.PressedSkin = localizer.GetImage(XmlNodes.DarkButton,XmlAttributes.PressedSkin);
			btn.Cursor = HMCursors.HandCursor;
			btn.Text = localizer.GetString(btnNode);
			btn.Anchor = AnchorStyles.Bottom;
			btn.EndInit();
			return btn;
		}

		/// <summary>
		/// Also runs when Load changes Height, so the rounded region follows the fitted height. The
		/// radius of 10 matches the panel's CornerRadius.
		/// </summary>
		private void MessageDlg_SizeChanged(object sender, System.EventArgs e)
		{
			// A zero width or height would give an empty region, so the region is rebuilt only for
			// a non-zero size.
			if(Width != 0 && Height != 0)
			{
				IntPtr hrgn = NativeMethods.CreateRoundRectRgn(0,0,Width,Height,10,10);
				Region = Region.FromHrgn(hrgn);
				Region.ReleaseHrgn(hrgn);
			}
		}
		/// <summary>
		/// 窗体装载时发生，根据提示信息调整窗体的高度
		/// </summary>
		private void MessageDlg_Load(object sender, System.EventArgs e)
		{
			// Graphics comes from the label so the measurement uses its device context. The using
			// block disposes it after the height is set.
			using(Graphics g = infoLabel.CreateGraphics())
			{
				// Measures the wrapped text at the label's width; the window shrinks by half the
				// label's unused height and grows by half its overflow.
				SizeF measureInfo = g.MeasureString(infoLabel.Text,infoLabel.Font,infoLabel.Width);
				// The cast truncates the measured height. E.g. a 40.6 measure gives 40, so the
				// 96-pixel label leaves 56 spare and the window drops by 28, from 168 to 140. A
				// 200 measure gives -104, so the window grows by 52 to 220.
				int lableDHeight = infoLabel.Height - (int)measureInfo.Height;//高的变化
				Height -= lableDHeight/2;
				// Keeps the window at least 110 pixels high, so a short message still leaves room
				// for the caption and buttons.
				if(Height < 110)
				{
					Height = 110;
				}
				// Recentres the icon vertically, 5 pixels above the middle, after the height has
				// changed.
				icon.Top = Height/2 - icon.Height/2 - 5;
			}
		}

		/// <summary>
		/// Same as the string overload, but with a caller-supplied localiser, and with both
		/// gradient ends set to one colour so the panel is filled flat.
		/// </summary>
		public static DialogResult Show(Localizer localizer,IWin32Window owner,String msg,MessageBoxButtons buttons,MessageBoxIcon icon)
		{
			MessageDlg dialog = new MessageDlg();
			// Every image, string and colour in this overload comes from the caller's localiser;
			// Localizer.Instance is not used.
			dialog.closeBtn.NormalSkin = localizer.GetImage(XmlNodes.Close);
			dialog.closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.Close,XmlAttributes.ActiveSkin);
			dialog.closeBtn.PressedSkin = localizer.GetImage(XmlNodes.Close,XmlAttributes.PressedSkin);
			//处理图标
			Image iconImage = null;
			switch(icon)
			{
				case MessageBoxIcon.Question:
					iconImage = localizer.GetImage(XmlNodes.Ask);
					break;
				case MessageBoxIcon.Exclamation:
					iconImage = localizer.GetImage(XmlNodes.Error);
					break;
				case MessageBoxIcon.Asterisk:
					iconImage = localizer.GetImage(XmlNodes.Information);
					break;
			}
			dialog.icon.BackgroundImage = iconImage;
			//处理提示信息
			dialog.infoLabel.Text = msg;
			m_infoLabelForCopy = dialog.infoLabel;
			dialog.gradientPanel.Controls.Remove(dialog.infoLabel);
			dialog.captionLabel.Text = localizer.GetString(XmlNodes.CaptionDoublePercentZero);
			// The chained assignment reads the colour once and gives it to EndColor and then
			// StartColor.
			dialog.gradientPanel.StartColor = dialog.gradientPanel.EndColor = localizer.GetColor(XmlNodes.ColorSetting,XmlAttributes.CaptionStartColor);
			//处理按钮
			switch(buttons)
			{
				case MessageBoxButtons.OK:
					// Uses the localiser overload of IniButton so button skins and texts come from
					// the same localiser as the rest of the dialog.
					SkinButton okBtn = IniButton(localizer,XmlNodes.OK);
					okBtn.DialogResult = DialogResult.OK;
					dialog.gradientPanel.Controls.Add(okBtn);
					okBtn.Location = new Point(dialog.gradientPanel.Width - okBtn.Width >> 1,dialog.gradientPanel.Height - 3*okBtn.Height/2);
					break;
				case MessageBoxButtons.YesNo:
					SkinButton yesBtn = IniButton(localizer,XmlNodes.YES);
					yesBtn.DialogResult = DialogResult.Yes;
					dialog.gradientPanel.Controls.Add(yesBtn);
					yesBtn.Location = new Point(dialog.gradientPanel.Width/2 - yesBtn.Width - 5,dialog.gradientPanel.Height - 3*yesBtn.Height/2);
					yesBtn = IniButton(localizer,XmlNodes.No);
					yesBtn.DialogResult = DialogResult.No;
					dialog.gradientPanel.Controls.Add(yesBtn);
					yesBtn.Location = new Point(dialog.gradientPanel.Width/2 + 5,dialog.gradientPanel.Height - 3*yesBtn.Height/2);
					break;
				case MessageBoxButtons.YesNoCancel:
					yesBtn = IniButton(localizer,XmlNodes.YES);
					yesBtn.DialogResult = DialogResult.Yes;
					dialog.gradientPanel.Controls.Add(yesBtn);
					yesBtn.Location = new Point(dialog.gradientPanel.Width/2 - 3*yesBtn.Width/2 - 10,dialog.gradientPanel.Height - 3*yesBtn.Height/2);
					yesBtn = IniButton(localizer,XmlNodes.No);
					yesBtn.DialogResult = DialogResult.No;
					dialog.gradientPanel.Controls.Add(yesBtn);
					yesBtn.Location = new Point(dialog.gradientPanel.Width/2 - yesBtn.Width/2 - 5,dialog.gradientPanel.Height - 3*yesBtn.Height/2);
					yesBtn = IniButton(localizer,XmlNodes.Cancel);
					yesBtn.DialogResult = DialogResult.Cancel;
					dialog.gradientPanel.Controls.Add(yesBtn);
					yesBtn.Location = new Point(dialog.gradientPanel.Width/2 + yesBtn.Width/2 + 5,dialog.gradientPanel.Height - 3*yesBtn.Height/2);
					break;
			}
			// As in the other Show, the label goes back after the buttons.
			dialog.gradientPanel.Controls.Add(m_infoLabelForCopy);
			// Blocks until a button with a DialogResult is clicked; the close button yields
			// Cancel.
			return dialog.ShowDialog(owner);			
		}
	}
}
