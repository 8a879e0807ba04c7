/*
 * Shows one image as the background of a gradient panel, with a header label that mirrors the
 * form's text and a close button. Dragging works like this: a mouse press on the form, panel or
 * header records the cursor's screen position. While that point is set, a message filter moves the
 * window by each cursor delta. The filter is registered only while the form is visible. Releasing
 * the mouse clears the point. On load and on each resize, the window is clipped to a region built
 * around its client area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Panels
{
    public class FotoDlg : Form, ILocalizable, IMessageFilter
    {
        private const int WM_MOUSEMOVE = 0x0200;
        private Bradanor.PrivaVio.Gui.GradientPanel gradientPanel;
        private Bradanor.PrivaVio.IO.Localizer m_localizer;
        private Bradanor.PrivaVio.Gui.SkinButton closeBtn;
        private System.Windows.Forms.Label headerLabel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Screen position of the cursor at the last applied drag step; Point.Empty means no drag
        /// is in progress.
        /// </summary>
        private Point m_prevPoint = Point.Empty;
        public FotoDlg()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FotoDlg));
            this.gradientPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
            this.closeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.headerLabel = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // gradientPanel
            // 
            this.gradientPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gradientPanel.Caption = null;
            this.gradientPanel.CornerRadius = 0;
            this.gradientPanel.EndColor = Color.FromArgb( 172, 224, 241 );
            this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.gradientPanel.HorizontalScroll = false;
            this.gradientPanel.InnerShadow = false;
            this.gradientPanel.Location = new Point( 0, 25 );
            this.gradientPanel.Name = "gradientPanel";
            this.gradientPanel.ShadowAnchors = AnchorStyles.None;
            this.gradientPanel.ShowShadow = false;
            this.gradientPanel.Size = new Size( 240, 292 );
            this.gradientPanel.StartColor = Color.FromArgb( 172, 224, 241 );
            this.gradientPanel.TabIndex = 0;
            this.gradientPanel.VerticalScroll = false;
            this.gradientPanel.MouseUp += new MouseEventHandler( this.FotoDlg_MouseUp );
            this.gradientPanel.MouseMove += new MouseEventHandler( this.FotoDlg_MouseMove );
            this.gradientPanel.MouseDown += new MouseEventHandler( this.FotoDlg_MouseDown );
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.closeBtn.Cursor = Cursors.Hand;
            this.closeBtn.Location = new Point( 215, 0 );
            this.closeBtn.LockResize = false;
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.NormalSkin = ( (Image)( resources.GetObject( "closeBtn.NormalSkin" ) ) );
            this.closeBtn.ShowShadow = false;
            this.closeBtn.Size = new Size( 24, 24 );
            this.closeBtn.TabIndex = 1;
            this.closeBtn.TransparentColor = Color.FromArgb( 0, 0, 0, 0 );
            this.closeBtn.Click += new System.EventHandler( this.closeBtn_Click );
            // 
            // headerLabel
            // 
            this.headerLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.headerLabel.Font = new Font( "Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
            this.headerLabel.ForeColor = Color.FromArgb( 16, 134, 162 );
            this.headerLabel.Location = new Point( 0, 0 );
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new Size( 232, 23 );
            this.headerLabel.TabIndex = 2;
            this.headerLabel.Text = "Front foto";
            this.headerLabel.TextAlign = ContentAlignment.TopCenter;
            this.headerLabel.MouseUp += new MouseEventHandler( this.FotoDlg_MouseUp );
            this.headerLabel.MouseMove += new MouseEventHandler( this.FotoDlg_MouseMove );
            this.headerLabel.MouseDown += new MouseEventHandler( this.FotoDlg_MouseDown );
            // 
            // toolTip
            // 
            this.toolTip.Active = false;
            // 
            // FotoDlg
            // 
            this.AutoScaleBaseSize = new Size( 5, 13 );
            this.BackColor = Color.FromArgb( 172, 224, 241 );
            this.ClientSize = new Size( 240, 317 );
            this.ControlBox = false;
            this.Controls.Add( this.closeBtn );
            this.Controls.Add( this.headerLabel );
            this.Controls.Add( this.gradientPanel );
            this.MinimumSize = new Size( 30, 30 );
            this.Name = "FotoDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Front foto";
            this.Resize += new System.EventHandler( this.FotoDlg_Move );
            this.MouseDown += new MouseEventHandler( this.FotoDlg_MouseDown );
            this.SizeChanged += new System.EventHandler( this.FotoDlg_SizeChanged );
            this.Load += new System.EventHandler( this.FotoDlg_Load );
            this.MouseUp += new MouseEventHandler( this.FotoDlg_MouseUp );
            this.Move += new System.EventHandler( this.FotoDlg_Move );
            this.VisibleChanged += new System.EventHandler( this.FotoDlg_VisibleChanged );
            this.MouseMove += new MouseEventHandler( this.FotoDlg_MouseMove );
            this.TextChanged += new System.EventHandler( this.FotoDlg_TextChanged );
            this.ResumeLayout( false );

        }
        #endregion

        
        /// <summary>
        /// Reading returns whatever background image the panel currently holds.
        /// </summary>
        public Image FotoImage
        {
            get
            {
                return this.gradientPanel.BackgroundImage;
            }
            set
            {
                this.gradientPanel.BackgroundImage = value;
            }
        }
        #region Localizable Members
        /// <summary>
        /// Localizes the dialog with the given Localizer
        /// </summary>
        /// <exception cref="Exception">When Localization failed this will throw an Exception</exception>
        /// <param name="localizer">The Localizer, which will be worked up</param>
        public void Localize( Localizer localizer )
        {
            try
            {
                // A null localizer returns early, leaving the skins, tooltip and stored localizer
                // as they were.
                if( localizer == null )
                {
                    return;
                }
                this.m_localizer = localizer;
                this.closeBtn.NormalSkin = localizer.GetImage( XmlNodes.CLOSEBTN );
                this.closeBtn.ActiveSkin = localizer.GetImage( XmlNodes.CLOSEBTN, XmlAttributes.ACTIVESKIN );
                this.closeBtn.PressedSkin = localizer.GetImage( XmlNodes.CLOSEBTN, XmlAttributes.PRESSEDSKIN );
                this.toolTip.SetToolTip( this.closeBtn, localizer.GetHint( XmlNodes.CLOSEBTN ) );
            }
            catch( Exception e )
            {
                throw e;
            }
        }
        #endregion

        private void FotoDlg_Move( object sender, System.EventArgs e )
        {
        }

        private void FotoDlg_Load( object sender, System.EventArgs e )
        {
            // Both sizes must be nonzero before a region is built.
            if( this.Width != 0 && this.Height != 0 )
            {
                Rectangle clRect = this.ClientRectangle;
                clRect = new Rectangle( 0, 0, clRect.Width + 8, clRect.Height + 8 );
                Region region = new Region( clRect );
                // The shift is the non-client height minus 6. For a 346-pixel-tall window with a
                // 317-pixel client area, the 248x325 rectangle moves down 23, so the visible area
                // spans y 23 to 348.
                region.Translate( 0, this.Height - this.ClientRectangle.Height - 6 );
                this.Region = region;
            }
        }

        private void FotoDlg_SizeChanged( object sender, System.EventArgs e )
        {
            // Repeats the load-time clipping, so the region follows every size change.
            if( this.Width != 0 && this.Height != 0 )
            {
                Rectangle clRect = this.ClientRectangle;
                clRect = new Rectangle( 0, 0, clRect.Width + 8, clRect.Height + 8 );
                Region region = new Region( clRect );
                region.Translate( 0, this.Height - this.ClientRectangle.Height - 6 );
                this.Region = region;
            }
        }

        private void FotoDlg_TextChanged( object sender, System.EventArgs e )
        {
            this.headerLabel.Text = this.Text;
        }
        
        private void FotoDlg_MouseDown( object sender, System.Windows.Forms.MouseEventArgs e )
        {
            this.Cursor = Cursors.SizeAll;
            // Screen coordinates are used so later deltas match those read in PreFilterMessage.
            this.m_prevPoint = Cursor.Position;
            // Capturing on the panel keeps mouse input with it, so its MouseUp handler can end the
            // drag when the button is released elsewhere.
            this.gradientPanel.Capture = true;
        }

        private void FotoDlg_MouseUp( object sender, System.Windows.Forms.MouseEventArgs e )
        {
            this.Cursor = Cursors.Default;
            // Resetting to Empty makes PreFilterMessage stop moving the window.
            this.m_prevPoint = Point.Empty;
            this.gradientPanel.Capture = false;
        }

        private void FotoDlg_MouseMove( object sender, System.Windows.Forms.MouseEventArgs e )
        {
        }

        public bool PreFilterMessage( ref Message m )
        {
            // Receives messages from the whole application's message loop, not just this form.
            // Returning true consumes the move message.
            if( m.Msg == WM_MOUSEMOVE && !this.m_prevPoint.IsEmpty )
            {
                Point cursorPoint = Cursor.Position;
                int deltaX = cursorPoint.X - this.m_prevPoint.X;
                int deltaY = cursorPoint.Y - this.m_prevPoint.Y;
                Point newLocation = this.Location;
                // Example: a previous point of (500,300) and a cursor at (510,295) move the window
                // by (+10,-5); the next delta is then measured from (510,295).
                newLocation.Offset( deltaX, deltaY );
                this.Location = newLocation;
                this.m_prevPoint = cursorPoint;
                return true;
            }
            return false;
        }

        private void FotoDlg_VisibleChanged( object sender, System.EventArgs e )
        {
            if( this.Visible )
            {
                // Removing the filter when hidden stops a hidden dialog from reacting to mouse
                // moves.
                Application.AddMessageFilter( this );
            }
            else
            {
                Application.RemoveMessageFilter( this );
            }
        }

        private void closeBtn_Click( object sender, System.EventArgs e )
        {
            this.Close();
        }
    }
}
