/*
 * A borderless form whose background image comes from a Localizer, which also sizes the form to
 * that image. On each size change, the form is clipped to a rounded rectangle and centred within
 * the WorkArea singleton's parent. If the form is larger than the work area, it is clamped to the
 * work area instead. The Tag field acts as a reentrancy guard, because the handler's own size
 * changes would otherwise raise SizeChanged again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Summary description for AssisScreen.
	/// </summary>
	public class AssisScreen : Bradanor.PrivaVio.Gui.FadeForm, ILocalizable
	{

		private System.ComponentModel.Container components = null;

		public AssisScreen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Komponenten-Designer-generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AssisScreen));
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(320, 128);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "AssisScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "AssisScreen";
			this.SizeChanged += new System.EventHandler(this.AssisScreen_SizeChanged);
		}
		#endregion

		public void Localize(Localizer localizer)
		{
			try
			{
				// A null localizer leaves the designer's background image and size in place.
				if (localizer == null)
					return;

				this.BackgroundImage = localizer.GetImage(XmlNodes.AssisScreenBackgroundImage);

				if (this.BackgroundImage != null)
				{
					this.Size = this.BackgroundImage.Size;
				}

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		private void AssisScreen_SizeChanged(object sender, System.EventArgs e)
		{
			// Zero sizes are skipped so that no empty region is built. A non-null Tag means the
			// handler is already running.
			if ((Width != 0) && (Height != 0) && (this.Tag == null))
			{
				IntPtr hW = NativeMethods.CreateRoundRectRgn(0,0,this.Width,this.Height,10,10);
				this.Region = Region.FromHrgn(hW);
				this.Region.ReleaseHrgn(hW);
				this.Tag = "";
				WorkArea workArea = WorkArea.Instance; 
				if (workArea != null)
				{
					if (this.Width < workArea.Width)
					{
						// For example, with a work area 800 wide, a form 320 wide and the parent's
						// left edge at 100, Left becomes 100 + (800 - 320) / 2 = 340.
						this.Left = workArea.Parent.Left + ((workArea.Width - this.Width) / 2);
					}
					else
					{
						this.Left = workArea.Parent.Left;
						this.Width = workArea.Width;
					}

					if (this.Height < workArea.Height)
					{
						this.Top  = workArea.Parent.Top  + ((workArea.Height - this.Height) / 2);
					}
					else
					{
						this.Top = workArea.Parent.Top;
						this.Height = workArea.Height;
					}
				}
				// Clearing Tag re-enables the handler for later resizes.
				this.Tag = null;
			} 
		}
	}
}
