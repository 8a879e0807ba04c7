/*
 * A wizard page where the user picks a paper layout, the number of copies of each image and the
 * previewed page, then prints the result, e-mails it as a PDF or saves it as a PDF. It keeps no
 * print state of its own: it writes the counters, mode flag, copy count, document and chosen size
 * into static members of WizPrintTemplatesPreview, which renders both the preview and the output.
 * OnPageSetActive must run first, because it takes the document and images from
 * WizPrintOptionsPage and hooks EndPrint. Localize must run before any paper item is clicked,
 * because it stores the localizer the click handler reads. Each output action rewinds the counters
 * and clears IsPreview before rendering.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;
using System.Collections;
using System.Drawing.Printing;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Print;
using Bradanor.PrivaVio.Print.Win32Mapi;
using System.IO;

#endregion
namespace Bradanor.PrivaVio.Print
{
	public class WizPrintTemplate : TransparentControl, ILocalizable, IWizardPage 
	{
		#region Constructor

		public WizPrintTemplate()
		{
			// This call is required by the Windows.Forms Designer
			InitializeComponent();

			// The static Instance property, the static DrawImages setter and the static EndPrint
			// handler all reach the page through this field, so it holds the most recently
			// constructed page. It must be set before the next line, because the DrawImages setter
			// dereferences instance.templatesView.
			instance = this;

			// An empty list makes the setter disable the paper items (Count 0), so no layout can
			// be picked until images arrive.
			DrawImages = new ArrayList();
			// Painting only in WM_PAINT and into an off-screen buffer avoids flicker on this
			// transparent control; UpdateStyles applies the new styles to the existing window.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();
		}

		#endregion Constructor

		#region Instance

		//
		//	We need to offer great deal of functionality for this class
		//	to make this class static, rather than to dynamically instantiate 
		//	it as needed.
		//
		private static WizPrintTemplate instance = null;
      
		/// <summary>
		/// Returns null until the first page has been constructed.
		/// </summary>
		internal static WizPrintTemplate Instance
		{
			get
			{
				return instance;
			}
		}

		#endregion Instance

		#region Methods

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container owns the tooltip created in InitializeComponent, so
			// disposing it releases the tooltip; this happens only on an explicit Dispose, not
			// during finalization.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion Dispose

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizPrintTemplate));
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.curPageLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.curPage = new Bradanor.PrivaVio.Gui.SkinSpinEdit();
			this.numOfCopies = new Bradanor.PrivaVio.Gui.SkinSpinEdit();
			this.paperLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.numberLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.printBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.templatesView = new Bradanor.PrivaVio.Gui.GroupsView();
			this.headerLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.sendEmailBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.saveAsFile = new Bradanor.PrivaVio.Gui.SkinButton();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.curPageLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paperLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numberLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.printBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sendEmailBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.saveAsFile)).BeginInit();
			this.SuspendLayout();
			// 
			// curPageLabel
			// 
			this.curPageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.curPageLabel.BackColor = System.Drawing.Color.Transparent;
			this.curPageLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.curPageLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.curPageLabel.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.curPageLabel.Location = new System.Drawing.Point(6, 274);
			this.curPageLabel.Name = "curPageLabel";
			this.curPageLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.curPageLabel.Size = new System.Drawing.Size(134, 17);
			this.curPageLabel.TabIndex = 35;
			this.curPageLabel.Text = "Current page:";
			// 
			// curPage
			// 
			this.curPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.curPage.BackColor = System.Drawing.Color.Transparent;
			this.curPage.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.curPage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.curPage.Location = new System.Drawing.Point(146, 266);
			this.curPage.MaxValue = 1000;
			this.curPage.MinValue = 1;
			this.curPage.Name = "curPage";
			this.curPage.Size = new System.Drawing.Size(72, 24);
			this.curPage.TabIndex = 34;
			this.curPage.Value = 2;
			this.curPage.ValueChanged += new Bradanor.PrivaVio.Gui.SkinSpinEdit.ValueChangedHandler(this.curPage_ValueChanged);
			// 
			// numOfCopies
			// 
			this.numOfCopies.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.numOfCopies.BackColor = System.Drawing.Color.Transparent;
			this.numOfCopies.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.numOfCopies.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.numOfCopies.Location = new System.Drawing.Point(146, 226);
			this.numOfCopies.MaxValue = 1000;
			this.numOfCopies.MinValue = 1;
			this.numOfCopies.Name = "numOfCopies";
			this.numOfCopies.Size = new System.Drawing.Size(72, 24);
			this.numOfCopies.TabIndex = 33;
			this.numOfCopies.Value = 1;
			this.numOfCopies.ValueChanged += new Bradanor.PrivaVio.Gui.SkinSpinEdit.ValueChangedHandler(this.numOfCopies_ValueChanged);
			// 
			// paperLabel
			// 
			this.paperLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.paperLabel.AutoSize = true;
			this.paperLabel.BackColor = System.Drawing.Color.Transparent;
			this.paperLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.paperLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.paperLabel.Location = new System.Drawing.Point(6, 306);
			this.paperLabel.Name = "paperLabel";
			this.paperLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.paperLabel.Size = new System.Drawing.Size(43, 13);
			this.paperLabel.TabIndex = 32;
			this.paperLabel.Text = "Paper:";
			// 
			// numberLabel
			// 
			this.numberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.numberLabel.BackColor = System.Drawing.Color.Transparent;
			this.numberLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.numberLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.numberLabel.Location = new System.Drawing.Point(6, 226);
			this.numberLabel.Name = "numberLabel";
			this.numberLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.numberLabel.Size = new System.Drawing.Size(136, 32);
			this.numberLabel.TabIndex = 30;
			this.numberLabel.Text = "Number of copies each image:";
			// 
			// printBtn
			// 
			this.printBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
			this.printBtn.BackColor = System.Drawing.Color.Transparent;
			this.printBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.printBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.printBtn.ForeColor = System.Drawing.Color.White;
			this.printBtn.Location = new System.Drawing.Point(18, 338);
			this.printBtn.LockResize = false;
			this.printBtn.Name = "printBtn";
			this.printBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("printBtn.NormalSkin")));
			this.printBtn.Size = new System.Drawing.Size(192, 28);
			this.printBtn.TabIndex = 22;
			this.printBtn.Text = "Print";
			this.printBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.printBtn.UseVisualStyleBackColor = false;
			this.printBtn.Click += new System.EventHandler(this.printBtn_Click);
			// 
			// templatesView
			// 
			this.templatesView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.templatesView.BackColor = System.Drawing.Color.Transparent;
			this.templatesView.BorderIndent = 6;
			this.templatesView.DownButtonSkinGroup = new Bradanor.PrivaVio.Gui.HMListView.SkinGroups(null, null, null);
			this.templatesView.EndColor = System.Drawing.Color.Transparent;
			this.templatesView.FirstVisibleRow = 0;
			this.templatesView.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.templatesView.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.templatesView.HeaderHeight = 0;
			this.templatesView.ItemSize = new System.Drawing.Size(64, 64);
			this.templatesView.ItemSpacing = 0;
			this.templatesView.Location = new System.Drawing.Point(14, 22);
			this.templatesView.Name = "templatesView";
			this.templatesView.Size = new System.Drawing.Size(196, 201);
			this.templatesView.StartColor = System.Drawing.Color.Transparent;
			this.templatesView.TabIndex = 21;
			this.templatesView.UpButtonSkinGroup = new Bradanor.PrivaVio.Gui.HMListView.SkinGroups(null, null, null);
			this.templatesView.ItemClick += new Bradanor.PrivaVio.Gui.GroupsView.ItemClickHandler(this.templatesView_ItemClick);
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.headerLabel.BackColor = System.Drawing.Color.Transparent;
			this.headerLabel.Location = new System.Drawing.Point(0, 3);
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.headerLabel.Size = new System.Drawing.Size(224, 16);
			this.headerLabel.TabIndex = 36;
			this.headerLabel.Text = "Hairstyle id:";
			this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// sendEmailBtn
			// 
			this.sendEmailBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
			this.sendEmailBtn.BackColor = System.Drawing.Color.Transparent;
			this.sendEmailBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.sendEmailBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.sendEmailBtn.ForeColor = System.Drawing.Color.White;
			this.sendEmailBtn.Location = new System.Drawing.Point(18, 378);
			this.sendEmailBtn.LockResize = false;
			this.sendEmailBtn.Name = "sendEmailBtn";
			this.sendEmailBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("sendEmailBtn.NormalSkin")));
			this.sendEmailBtn.Size = new System.Drawing.Size(192, 28);
			this.sendEmailBtn.TabIndex = 37;
			this.sendEmailBtn.Text = "Send via e-mail";
			this.sendEmailBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.sendEmailBtn.UseVisualStyleBackColor = false;
			this.sendEmailBtn.Click += new System.EventHandler(this.sendEmailBtn_Click);
			// 
			// saveAsFile
			// 
			this.saveAsFile.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
			this.saveAsFile.BackColor = System.Drawing.Color.Transparent;
			this.saveAsFile.Cursor = System.Windows.Forms.Cursors.Hand;
			this.saveAsFile.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.saveAsFile.ForeColor = System.Drawing.Color.White;
			this.saveAsFile.Location = new System.Drawing.Point(18, 418);
			this.saveAsFile.LockResize = false;
			this.saveAsFile.Name = "saveAsFile";
			this.saveAsFile.NormalSkin = ((System.Drawing.Image)(resources.GetObject("saveAsFile.NormalSkin")));
			this.saveAsFile.Size = new System.Drawing.Size(192, 28);
			this.saveAsFile.TabIndex = 38;
			this.saveAsFile.Text = "Save pdf";
			this.saveAsFile.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.saveAsFile.UseVisualStyleBackColor = false;
			this.saveAsFile.Click += new System.EventHandler(this.saveAsFile_Click);
			// 
			// WizPrintTemplate
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.saveAsFile);
			this.Controls.Add(this.sendEmailBtn);
			this.Controls.Add(this.headerLabel);
			this.Controls.Add(this.printBtn);
			this.Controls.Add(this.templatesView);
			this.Controls.Add(this.curPage);
			this.Controls.Add(this.curPageLabel);
			this.Controls.Add(this.numOfCopies);
			this.Controls.Add(this.numberLabel);
			this.Controls.Add(this.paperLabel);
			this.Name = "WizPrintTemplate";
			this.Size = new System.Drawing.Size(224, 536);
			((System.ComponentModel.ISupportInitialize)(this.curPageLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paperLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numberLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.printBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sendEmailBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.saveAsFile)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void curPage_ValueChanged(object sender, EventArgs args)
		{
			// The spinner counts from 1 and StartPage from 0. For example, value 3 shows page
			// index 2. Values outside 1..PagesCount are ignored and the preview stays where it is.
			if(curPage.Value > 0 && curPage.Value <= WizPrintTemplatesPreview.PagesCount)
				WizPrintTemplatesPreview.Instance.PrintPreview.StartPage = curPage.Value - 1;
		}

		/// <summary>
		/// Has the (hwnd, lparam) shape of a window-enumeration callback and returns true for every
		/// handle it is given.
		/// </summary>
		internal bool EnumProc(IntPtr hwnd, IntPtr lparam)
		{
			// The handle passed as lparam is skipped.
			if (lparam != hwnd)
			{
				//get the control instance for the current window handle
				Control wnd =Control.FromHandle(hwnd);

				// Only windows that map to a managed Form with no owner are affected; their child
				// controls are removed.
				if (wnd != null && wnd is Form && ((Form)wnd).Owner == null)
				{
					wnd.Controls.Clear();

					foreach (Control childControls in wnd.Controls)
					{
						Console.WriteLine(childControls.Text);
					}
				}
			}

			return true;
		}

		private void numOfCopies_ValueChanged(object sender, System.EventArgs e)
		{
			// Rewinding to the first image and first copy makes the preview rebuild from the start
			// with the new copy count.
			WizPrintTemplatesPreview.CurImage = 0;
			WizPrintTemplatesPreview.CurCopy = 0;
			try
			{
				WizPrintTemplatesPreview.NumOfCopies = numOfCopies.Value;

				if (WizPrintTemplatesPreview.PrintDocument != null)
				{
					// ElemCount comes from the printer's own copy setting, separate from the
					// per-image copies set just above.
					WizPrintTemplatesPreview.ElemCount = WizPrintTemplatesPreview.PrintDocument.PrinterSettings.Copies;
					WizPrintTemplatesPreview.IsPreview = true;
					// IsPreview must be true before invalidating, so the redraw goes to the
					// preview and not to the printer.
					WizPrintTemplatesPreview.Instance.PrintPreview.InvalidatePreview();
				}
			}
			catch (Exception ex)
			{
				MessageShower.ShowInformOK(ex.Message);
			}
		}

		private void printBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (WizPrintTemplatesPreview.Instance.PrintPreview.Document != null)
				{
					// Both counters are rewound so the print pass starts from the first image and
					// copy, just as a preview pass does.
					WizPrintTemplatesPreview.CurImage = 0;
					WizPrintTemplatesPreview.CurCopy = 0;
					WizPrintTemplatesPreview.ElemCount = WizPrintTemplatesPreview.PrintDocument.PrinterSettings.Copies;
					WizPrintTemplatesPreview.Instance.PrintPreview.Document.DocumentName = "PrivaVio printing";
					// Clearing IsPreview switches WizPrintTemplatesPreview from preview rendering
					// to real output for the coming pass.
					WizPrintTemplatesPreview.IsPreview = false;
					// Mono's PrintPreviewControl leaves its preview controller on the document.
					WizPrintTemplatesPreview.Instance.PrintPreview.Document.PrintController = new StandardPrintController();
					WizPrintTemplatesPreview.Instance.PrintPreview.Document.Print();
				}
			}
			catch (Exception ex)
			{
				MessageShower.ShowInformOK(ex.Message);
			}
		}

		private void templatesView_ItemClick(object sender, GroupsView.ItemClickEventArgs args)
		{
			object[] widthAttrs;
			object[] heightAttrs;
			// m_localizer is set only in Localize, so it must have run before a click arrives. The
			// two lists run in paper-list order, one entry per paper.
			widthAttrs = m_localizer.GetSequentialAttributes(XmlNodes.PAPER_LIST, XmlAttributes.WIDTH);
			heightAttrs = m_localizer.GetSequentialAttributes(XmlNodes.PAPER_LIST, XmlAttributes.HEIGHT);

			int index = args.ItemIndex;
			// View items map to paper-list entries shifted by two, except item 6, which keeps its
			// own index. For example, item 0 reads entry 2, item 5 reads entry 7 and item 6 reads
			// entry 6.
			if(index != 6) index += 2; //skip first two items
			Size size = Size.Empty;
			try
			{
				//fit paper size parameters
				if(index < widthAttrs.Length)
					size.Width = Convert.ToInt32(widthAttrs[index]);
				else
					size.Width = 100;

				if(index < heightAttrs.Length)
					size.Height = Convert.ToInt32(heightAttrs[index]);
				else
					size.Height = 100;

				// If the layout does not fit the current page, the selection is reset and the
				// warning names the clicked item and the paper kind. SelectedSize then keeps its
				// previous value.
				if(!WizPrintTemplatesPreview.CheckEnoughSpace(size))
				{
					templatesView.ResetItems();
					string paperKind = WizPrintTemplatesPreview.PrintDocument.DefaultPageSettings.PaperSize.Kind.ToString();

					string itemName = templatesView.Items[args.ItemIndex].Text;
					MessageShower.ShowWarningOK(String.Format(m_localizer.GetString(XmlNodes.NOT_ENOUGH_SPACE), 
						itemName, paperKind));
				}
				else
				{
					WizPrintTemplatesPreview.SelectedSize = size;
				}
			}
			catch(Exception)
			{
			}
		}
      
		/// <summary>
		/// Static so it can be hooked to the document without a reference to the page; it reaches
		/// the controls through instance. After each pass the spinner goes back to page 1 and its
		/// maximum becomes the new page count. With 1 in range, StartPage becomes 0.
		/// </summary>
		internal static void document_EndPrint(object sender, PrintEventArgs e)
		{
			instance.curPage.Value = 1;
			instance.curPage.MinValue = 1;
			instance.curPage.MaxValue = WizPrintTemplatesPreview.PagesCount;

			if(instance.curPage.Value > 0 && instance.curPage.Value <= WizPrintTemplatesPreview.PagesCount)
				WizPrintTemplatesPreview.Instance.PrintPreview.StartPage = instance.curPage.Value-1;
            
			// Closes the progress dialog, if one is open, once the pass ends.
			if(ProgressDlg.Instance != null)
				ProgressDlg.Instance.Dispose();
		}
      
		public void Localize(Localizer localizer)
		{
			try
			{
				// A null localizer leaves the page unchanged, including m_localizer.
				if(localizer == null)	return;
				m_localizer = localizer;

				Cursor = HMCursors.DefaultCursor;
				HMListView.SkinGroups up = new HMListView.SkinGroups();
				up.NormalImage   = localizer.GetImage(XmlNodes.UP_ARROW_BUTTON, XmlAttributes.NormalBitmap);
				up.ActiveImage   = localizer.GetImage(XmlNodes.UP_ARROW_BUTTON, XmlAttributes.ActiveBitmap);
				up.PressedImage  = localizer.GetImage(XmlNodes.UP_ARROW_BUTTON, XmlAttributes.PressedBitmap);
				templatesView.UpButtonSkinGroup = up;

				up.NormalImage   = localizer.GetImage(XmlNodes.DOWN_ARROW_BUTTON, XmlAttributes.NormalBitmap);
				up.ActiveImage   = localizer.GetImage(XmlNodes.DOWN_ARROW_BUTTON, XmlAttributes.ActiveBitmap);
				up.PressedImage  = localizer.GetImage(XmlNodes.DOWN_ARROW_BUTTON, XmlAttributes.PressedBitmap);
				templatesView.DownButtonSkinGroup = up;

				printBtn.NormalSkin  = localizer.GetImage(XmlNodes.PRINT_BUTTON);
				printBtn.ActiveSkin  = localizer.GetImage(XmlNodes.PRINT_BUTTON, XmlAttributes.ActiveBitmap);
				printBtn.PressedSkin = localizer.GetImage(XmlNodes.PRINT_BUTTON, XmlAttributes.PressedBitmap);
				printBtn.Text		 = localizer.GetString(XmlNodes.PRINT_BUTTON);

				sendEmailBtn.NormalSkin  = localizer.GetImage(XmlNodes.SEND_EMAIL_BUTTON);
				sendEmailBtn.ActiveSkin  = localizer.GetImage(XmlNodes.SEND_EMAIL_BUTTON, XmlAttributes.ActiveBitmap);
				sendEmailBtn.PressedSkin = localizer.GetImage(XmlNodes.SEND_EMAIL_BUTTON, XmlAttributes.PressedBitmap);
				sendEmailBtn.Text		 = localizer.GetString(XmlNodes.SEND_EMAIL_BUTTON);

				// When HMHelper reports SAVE_PDF as not visible, the save button is hidden instead
				// of being skinned.
				if (HMHelper.ItemIsVisible(XmlNodes.SAVE_PDF))
				{
					saveAsFile.NormalSkin    = localizer.GetImage(XmlNodes.SAVE_PDF_BUTTON);
					saveAsFile.ActiveSkin    = localizer.GetImage(XmlNodes.SAVE_PDF_BUTTON, XmlAttributes.ActiveBitmap);
					saveAsFile.PressedSkin   = localizer.GetImage(XmlNodes.SAVE_PDF_BUTTON, XmlAttributes.PressedBitmap);
					saveAsFile.Text          = localizer.GetString(XmlNodes.SAVE_PDF_BUTTON);
				}
				else
				{
					saveAsFile.Hide();
				}

				numOfCopies.upBtn.NormalSkin	= localizer.GetImage(XmlNodes.UP_ARROW_BUTTON);
				numOfCopies.upBtn.ActiveSkin	= localizer.GetImage(XmlNodes.UP_ARROW_BUTTON, XmlAttributes.ActiveBitmap);
				numOfCopies.upBtn.PressedSkin	= localizer.GetImage(XmlNodes.UP_ARROW_BUTTON, XmlAttributes.PressedBitmap);
				numOfCopies.downBtn.NormalSkin	= localizer.GetImage(XmlNodes.DOWN_ARROW_BUTTON);
				numOfCopies.downBtn.ActiveSkin	= localizer.GetImage(XmlNodes.DOWN_ARROW_BUTTON, XmlAttributes.ActiveBitmap);
				numOfCopies.downBtn.PressedSkin	= localizer.GetImage(XmlNodes.DOWN_ARROW_BUTTON, XmlAttributes.PressedBitmap);

				curPage.upBtn.NormalSkin		= localizer.GetImage(XmlNodes.UP_ARROW_BUTTON);
				curPage.upBtn.ActiveSkin		= localizer.GetImage(XmlNodes.UP_ARROW_BUTTON, XmlAttributes.ActiveBitmap);
				curPage.upBtn.PressedSkin		= localizer.GetImage(XmlNodes.UP_ARROW_BUTTON, XmlAttributes.PressedBitmap);
				curPage.downBtn.NormalSkin		= localizer.GetImage(XmlNodes.DOWN_ARROW_BUTTON);
				curPage.downBtn.ActiveSkin		= localizer.GetImage(XmlNodes.DOWN_ARROW_BUTTON, XmlAttributes.ActiveBitmap);
				curPage.downBtn.PressedSkin		= localizer.GetImage(XmlNodes.DOWN_ARROW_BUTTON, XmlAttributes.PressedBitmap);

				headerLabel.Text				= localizer.GetString(XmlNodes.PRINT_HEADER);
				headerLabel.ForeColor			= localizer.GetTextColor(XmlNodes.EDIT_LIST);
				headerLabel.Font				= localizer.GetFont(XmlNodes.EDIT_LIST);

				// save PDF dialog
				saveFileDialog.FileName			= localizer.GetString(XmlNodes.FILENAME);
				saveFileDialog.DefaultExt		= "*.pdf";
				saveFileDialog.Filter           = localizer.GetString(XmlNodes.SAVE_PDF_DIALOG_FILTER);

				// The paper items are rebuilt on every call. Each item uses image index 0 from the
				// hover, pressed and normal lists.
				templatesView.ClearItems();
				GroupsItem item;

				object[] names = localizer.GetSequentialAttributes(XmlNodes.PAPER_LIST, 
					XmlAttributes.NAME);
				Image image = localizer.GetImage(XmlNodes.PAPER_ITEM, XmlAttributes.ActiveBitmap);

				if(image != null)
				{
					templatesView.HoverImageList.ImageSize = image.Size;
					templatesView.HoverImageList.Add(image);
					templatesView.ItemSize = image.Size;
				}
				image = localizer.GetImage(XmlNodes.PAPER_ITEM, XmlAttributes.PressedBitmap);
				if(image != null)
				{
					templatesView.DownImageList.ImageSize = image.Size;
					templatesView.DownImageList.Add(image);
				}
				image = localizer.GetImage(XmlNodes.PAPER_ITEM, XmlAttributes.NormalBitmap);
				if(image != null)
				{
					templatesView.NormalImageList.ImageSize = image.Size;
					templatesView.NormalImageList.Add(image);
				}
				else return;

				// One item per paper name, in list order. templatesView_ItemClick relies on this
				// order when it maps an item back to a width and height.
				foreach(object name in names)
				{
					item = new GroupsItem();
					item.Text		= name.ToString();
					templatesView.ItemSize= image.Size;
					item.BackColor	= Color.Transparent;
					item.Size       = image.Size;
					item.ForeColor  = localizer.GetTextColor(XmlNodes.PAPER_ITEM);
					item.Font       = localizer.GetFont(XmlNodes.PAPER_ITEM);
					item.ImageIndex = 0;
					templatesView.AddItem(item);	
				}
				templatesView.Text			= localizer.GetString(XmlNodes.START_PRINT_HEADER);
				templatesView.Font			= localizer.GetFont(XmlNodes.LIST_HEADER);
				templatesView.ForeColor		= localizer.GetTextColor(XmlNodes.LIST_HEADER);
				numberLabel.Text			= localizer.GetString(XmlNodes.NUM_OF_COPIES);
				paperLabel.Text				= localizer.GetString(XmlNodes.PAPER_SIZE);
				curPageLabel.Text			= localizer.GetString(XmlNodes.CURRENT_PAGE);

				toolTip.SetToolTip(printBtn,		localizer.GetHint(XmlNodes.PRINT_BUTTON));
				toolTip.SetToolTip(sendEmailBtn,	localizer.GetHint(XmlNodes.SEND_EMAIL_BUTTON));
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#endregion Methods

		#region Properies

		/// <summary>
		/// Static storage shared by every page. Setting it enables the paper items only when the
		/// list is non-null and non-empty, and it needs instance to exist.
		/// </summary>
		public static ArrayList DrawImages
		{
			get
			{ 
				return m_drawImages;
			}
			set
			{ 
				m_drawImages = value;
				instance.templatesView.EnableItems = (value != null && value.Count > 0);
			}
		}
		#endregion Properies

		#region IWizardPage Members

		/// <summary>
		/// Finishing the wizard needs nothing from this page and returns 0.
		/// </summary>
		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}

		/// <summary>
		/// Moving to the next page needs nothing from this page and returns 0.
		/// </summary>
		public int OnWizardNext(IWizardSheet wizSheet)
		{
			return 0;
		}

		/// <summary>
		/// The main view goes back from the preview to the work area.
		/// </summary>
		public int OnWizardBack(IWizardSheet wizSheet)
		{
			((IActionNotify)wizSheet).SwitchView(1);
			return 0;
		}

		/// <summary>
		/// The preview takes the options page's document (its setter hooks the page rendering) and
		/// images, the copies of each image and the printer's copies; the end of each pass sets
		/// the page spinner and closes the progress dialog. The main view shows the preview.
		/// </summary>
		public void OnPageSetActive(IWizardSheet wizSheet)
		{
			PrintDocument document = WizPrintOptionsPage.Instance.PrintDocument;
			DrawImages = WizPrintOptionsPage.Instance.DrawImages;
			WizPrintTemplatesPreview.NumOfCopies = numOfCopies.Value;
			WizPrintTemplatesPreview.CurImage = 0;
			WizPrintTemplatesPreview.CurCopy = 0;
			WizPrintTemplatesPreview.ElemCount = document.PrinterSettings.Copies;
			WizPrintTemplatesPreview.IsPreview = true;
			// Removing before adding keeps exactly one subscription when the page is activated
			// more than once; removing a handler that was never added does nothing.
			document.EndPrint -= new PrintEventHandler(document_EndPrint);
			document.EndPrint += new PrintEventHandler(document_EndPrint);
			WizPrintTemplatesPreview.PrintDocument = document;
			WizPrintTemplatesPreview.Instance.PrintPreview.InvalidatePreview();
			((IActionNotify)wizSheet).SwitchView(4);
		}

		private void sendEmailBtn_Click(object sender, System.EventArgs e)
		{
			// Both output buttons are disabled while a PDF is built, and DoEvents lets them
			// repaint as disabled. The finally block turns them back on whatever the outcome.
			sendEmailBtn.Enabled = false;
			saveAsFile.Enabled = false;
			Application.DoEvents();
            
			try
			{
				if (WizPrintTemplatesPreview.Instance.PrintPreview.Document != null)
				{
					WizPrintTemplatesPreview.CurImage = 0;
					WizPrintTemplatesPreview.CurCopy = 0;
					WizPrintTemplatesPreview.ElemCount = WizPrintTemplatesPreview.PrintDocument.PrinterSettings.Copies;
					WizPrintTemplatesPreview.Instance.PrintPreview.Document.DocumentName = "PrivaVio printing";
					WizPrintTemplatesPreview.IsPreview = false;

					// create a PDF document
					PDFCreator pdf = new PDFCreator();

					string path = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
					// GetDirectoryName returns a root such as "C:\" with its backslash, so it is
					// trimmed to "C:" before "\" is added, which avoids a doubled separator.
					if (path.EndsWith(@"\"))
						path = path.Substring(0, path.Length - 1);

					string filename = Localizer.Instance.GetString(XmlNodes.FILENAME);
					// A temporary file beside the executable, named from the localized FILENAME
					// string. For example, "photos.pdf" becomes "<dir>\photos@.pdf".
					filename = path + @"\" + System.IO.Path.GetFileNameWithoutExtension(filename) + "@.pdf";

					if (pdf.CreateDocument(filename))
					{
						// The PDF is attached and sent with the localized subject and an empty
						// body. The temporary file is deleted afterwards, once the session has
						// ended.
						Mapi m = new Mapi();
						m.Logon(IntPtr.Zero);

						m.Attach(filename);

						m.Send(Localizer.Instance.GetString(XmlNodes.EMAIL_SUBJECT), string.Empty);

						m.Logoff();

						if (File.Exists(filename))
						{
							File.Delete(filename);
						}
					}
					else
					{
						MessageShower.ShowWarningOK(XmlNodes.CANT_CREATE_PDF);
					}
				}
			}
			catch (Exception ex)
			{
				MessageShower.ShowInformOK(ex.Message);
			}
			finally
			{
				sendEmailBtn.Enabled = true;
				saveAsFile.Enabled = true;
			}
		}

		private void saveAsFile_Click(object sender, System.EventArgs e)
		{
			sendEmailBtn.Enabled = false;
			saveAsFile.Enabled = false;
			Application.DoEvents();

			try
			{
				if (WizPrintTemplatesPreview.Instance.PrintPreview.Document != null)
				{
					WizPrintTemplatesPreview.CurImage = 0;
					WizPrintTemplatesPreview.CurCopy = 0;
					WizPrintTemplatesPreview.ElemCount = WizPrintTemplatesPreview.PrintDocument.PrinterSettings.Copies;
					WizPrintTemplatesPreview.Instance.PrintPreview.Document.DocumentName = "PrivaVio printing";
					WizPrintTemplatesPreview.IsPreview = false;

					// The dialog opens in the application's current directory, with any trailing
					// backslash trimmed first.
					string curDir = Preferencer.CurrentDir;
					if(curDir.EndsWith("\\")) 
					{
						curDir = curDir.Substring(0, curDir.Length-1);
					}
					saveFileDialog.InitialDirectory = curDir;

					if (DialogResult.OK == saveFileDialog.ShowDialog(this.FindForm()))
					{
						// create a PDF document
						PDFCreator pdf = new PDFCreator();

						// The PDF is written only when the user confirms the dialog. Cancelling
						// does nothing, and a failed write shows a warning.
						if (!pdf.CreateDocument(saveFileDialog.FileName))
						{
							MessageShower.ShowWarningOK(XmlNodes.CANT_CREATE_PDF);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageShower.ShowInformOK(ex.Message);
			}
			finally
			{
				sendEmailBtn.Enabled = true;
				saveAsFile.Enabled = true;
			}
		}		
		#endregion

		#region Member variables

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Static, so every page instance shares the same image list.
		/// </summary>
		private static ArrayList m_drawImages;
		private System.Windows.Forms.ToolTip toolTip;
		/// <summary>
		/// Stays null until Localize receives a non-null localizer.
		/// </summary>
		private Localizer m_localizer;
		private Bradanor.PrivaVio.Gui.SkinLabel curPageLabel;
		private Bradanor.PrivaVio.Gui.SkinSpinEdit curPage;
		private Bradanor.PrivaVio.Gui.SkinSpinEdit numOfCopies;
		private Bradanor.PrivaVio.Gui.SkinLabel paperLabel;
		private Bradanor.PrivaVio.Gui.SkinLabel numberLabel;
		private Bradanor.PrivaVio.Gui.SkinButton printBtn;
		private Bradanor.PrivaVio.Gui.SkinLabel headerLabel;
		private Bradanor.PrivaVio.Gui.SkinButton sendEmailBtn;
		private Bradanor.PrivaVio.Gui.SkinButton saveAsFile;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private Bradanor.PrivaVio.Gui.GroupsView templatesView;
		#endregion Member variables
	}
}
