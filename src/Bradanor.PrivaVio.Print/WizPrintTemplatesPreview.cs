/*
 * Hosts a print preview that lays out the wizard's chosen images on pages, and drives the preview
 * and the real printout through the same PrintDocument handlers. Assigning PrintDocument hooks two
 * handlers: BeginPrint resets per-run state and opens a progress dialog, and PrintPage produces
 * the pages. PrintPage first emits recommendation pages when requested, then images: one centred
 * image per page when SelectedSize is empty, otherwise a grid of equal tiles holding NumOfCopies
 * copies of each image. The image list is printed ElemCount times, a count the SelectedSize setter
 * reads from the printer's Copies. Position between pages lives in static fields, so all pages
 * share one cursor, and static members reach the control through the instance stored by the
 * constructor, which must run first.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Print;
using Bradanor.PrivaVio.Panels;


namespace Bradanor.PrivaVio.Print
{	
	/// <summary>
	/// Each constructed control replaces the static instance that every static member below works
	/// through.
	/// </summary>
	public class WizPrintTemplatesPreview : UserControl, ILocalizable
	{
        #region Constructor and FIelds

        public WizPrintTemplatesPreview()
        {
            InitializeComponent();
            // Stored before SelectedSize is assigned, because its setter and the print handlers
            // reach the preview through this field.
            instance = this;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
            // m_selSize already holds the default (0,0), which equals Size.Empty, so this
            // assignment changes nothing and triggers no preview refresh.
            SelectedSize = Size.Empty;
        }
        /// <summary>
        /// Horizontal gap between tiles in a row and vertical gap between rows, in the page units
        /// of MarginBounds.
        /// </summary>
        private const int dW = 5, dH = 5;
        public HMPrintPreviewControl PrintPreview;
        private System.ComponentModel.Container components;

        #endregion

		#region Child Component
        
        protected override void Dispose( bool disposing )
		{
            if( disposing && (components != null) )
				components.Dispose();
            base.Dispose( disposing );
		}
        private void InitializeComponent()
		{
			this.PrintPreview = new HMPrintPreviewControl();
			this.SuspendLayout();
			// 
			// printPreview
			// 
			this.PrintPreview.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.PrintPreview.AutoScroll = true;
			this.PrintPreview.AutoZoom = false;
			this.PrintPreview.BackColor = Color.Transparent;
			this.PrintPreview.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.PrintPreview.ForeColor = SystemColors.ControlText;
			this.PrintPreview.Location = new Point(8, 8);
			this.PrintPreview.Name = "PrintPreview";
			this.PrintPreview.Size = new Size(672, 488);
			this.PrintPreview.TabIndex = 32;
			this.PrintPreview.Zoom = 0.11291702309666382;
			// 
			// WizPrintTemplatesPreview
			// 
			this.Controls.Add(this.PrintPreview);
			this.Name = "WizPrintTemplatesPreview";
			this.Size = new Size(688, 504);
			this.ResumeLayout(false);
		}

        #endregion

        #region ILocalizable Members

        /// <summary>
        /// Only the cursors of the control and its preview are set here.
        /// </summary>
        public void Localize(Localizer localizer)
        {
            Cursor = PrintPreview.Cursor = HMCursors.DefaultCursor;
        }
      
        #endregion

		#region Class Properties
        
        /// <summary>
        /// Set once the recommendation pages are finished, so later PrintPage calls go straight to
        /// the images; BeginPrint clears it for each run.
        /// </summary>
        private static bool RecommIsPrinted = false;

        /// <summary>
        /// When false, PrintPage treats a call from the PrintDocument itself as real printing and
        /// rescales its graphics; the SelectedSize setter sets it back to true.
        /// </summary>
        public static bool IsPreview = true;

        /// <summary>
        /// Pages produced in the current run: BeginPrint zeroes it, PrintPage adds one per page and
        /// takes the recommendation page back out when NoFace is set.
        /// </summary>
        public static int PagesCount = 1;

        /// <summary>
        /// Index into WizPrintTemplate.DrawImages of the image PrintPage resumes from.
        /// </summary>
        public static int CurImage = 0;
        
        /// <summary>
        /// Copies of the current image already drawn, compared against NumOfCopies to decide when
        /// to move on to the next image.
        /// </summary>
        public static int CurCopy = 0;
        
        /// <summary>
        /// Passes over the image list still to print; decremented at the end of each pass.
        /// </summary>
        public static int ElemCount = 0;
        
        public static int NumOfCopies = 0;

        //------------------------------------------------------
        private static WizPrintTemplatesPreview instance;

        //------------------------------------------------------
        public static WizPrintTemplatesPreview Instance
        {
            get { return instance; }
        }

        //------------------------------------------------------
        private static Size m_selSize;
        /// <summary>
        /// Tile size in tenths of a millimetre; Size.Empty selects one centred image per page. A
        /// change restarts from the first image, reloads the pass count from the printer's Copies
        /// and invalidates the preview so it is regenerated through the print handlers; any
        /// exception is shown to the user instead of being thrown.
        /// </summary>
        public static Size SelectedSize
        {
            get
            {
                return m_selSize;
            }
            set
            {
                if (!m_selSize.Equals(value))
                {
                    m_selSize = value;
                    CurImage = 0;
                    CurCopy = 0;
                    try
                    {
                        if (PrintDocument != null)
                        {
                            ElementCount = instance.PrintPreview.Document.PrinterSettings.Copies;
                            IsPreview = true;
                            instance.PrintPreview.InvalidatePreview();
                        }
                    }
                    catch (Exception e)
                    {
                        MessageShower.ShowInformOK(e.Message);
                    }
                }
            }
        }
        //------------------------------------------------------
        public static int CurrentCopy
        {
            get { return CurCopy; }
            set { CurCopy = value; }
        }
        //------------------------------------------------------
        public static int CurrentImage
        {
            get { return CurImage; }
            set { CurImage = value; }
        }
        //------------------------------------------------------
        public static int ElementCount
        {
            get { return ElemCount; }
            set { ElemCount = value; }
        }
        //------------------------------------------------------
        public static int PagesNumber
        {
            get { return PagesCount; }
            set { PagesCount = value; }
        }
        //------------------------------------------------------
        public static int NumberOfCopies
        {
            get { return NumOfCopies; }
            set { NumOfCopies = value; }
        }
        
        /// <summary>
        /// Replacing the document moves the BeginPrint and PrintPage handlers from the old document
        /// to the new one and turns AutoZoom on; with no printer installed the document stays as it
        /// was and the preview is only shown.
        /// </summary>
        [DefaultValue(null)]
        public static PrintDocument PrintDocument
        {
            get
            {
                return instance.PrintPreview.Document;
            }
            set
            {
                try
                {
                    if (PrinterSettings.InstalledPrinters.Count > 0)
                    {
                        if (instance.PrintPreview.Document != null)
                        {
                            //Print document events
                            instance.PrintPreview.Document.PrintPage -= 
                                new PrintPageEventHandler(document_PrintPage);
                            instance.PrintPreview.Document.BeginPrint -= 
                                new PrintEventHandler(document_BeginPrint);
                        }

                        // Handlers are removed before being added so they stay attached once even
                        // when the same document is assigned again, since delegates to the same
                        // static method compare equal.
                        if (value != null)
                        {
                            //Print document events
                            value.PrintPage -= new PrintPageEventHandler(document_PrintPage);
                            value.BeginPrint -= new PrintEventHandler(document_BeginPrint);
                            value.PrintPage += new PrintPageEventHandler(document_PrintPage);
                            value.BeginPrint += new PrintEventHandler(document_BeginPrint);
                            // A StandardPrintController prints without the framework's built-in
                            // status dialog; BeginPrint opens the program's own progress dialog
                            // instead.
                            value.PrintController = new StandardPrintController();
                        }
                        instance.PrintPreview.Document = value;
                        instance.PrintPreview.AutoZoom = true;
                    }
                    instance.PrintPreview.Show();
                }
                catch( Exception e )
                {
                    MessageShower.ShowInformOK(e.Message);
                }
            }
        }
		protected override void OnLoad(EventArgs e)
		{
			// Localized before base.OnLoad so handlers of the Load event already see the cursors
			// set.
			Localize(Localizer.Instance);	
    		base.OnLoad (e);
		}
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
			DrawShadows(pe);
		}
		/// <summary>
		/// Draws a 4-pixel shadow strip down the left edge, skipping it when the repainted area
		/// does not touch that strip.
		/// </summary>
		protected void DrawShadows (PaintEventArgs pe)
		{
			Rectangle tmp = Rectangle.Empty;
			
			//Draw left-side shadows
			tmp = new Rectangle(0,0,4,Height);
			if (pe.ClipRectangle.IntersectsWith(tmp))
				DrawHelper.DrawShadow(pe.Graphics, tmp, false);

			return;
		}
        #endregion

        #region Print Event
		/// <summary>
		/// The progress maximum is images × copies × passes, e.g. 3 images, 2 copies and 2 passes
		/// give 12. The starting pass count is kept in PrintPreview.Tag because ElemCount is
		/// decremented as passes finish.
		/// </summary>
		internal static void document_BeginPrint(Object sender, PrintEventArgs e)
		{
            PagesCount = 0;
            RecommIsPrinted=false;
			ProgressDlg dlg = new ProgressDlg();
			dlg.Progress = 0;
			instance.PrintPreview.Tag = ElemCount;
            dlg.Maximum = WizPrintTemplate.DrawImages.Count * NumOfCopies * ElemCount;
			dlg.Owner = instance.FindForm();
			dlg.Show();
			// Lets the new dialog paint before page generation begins.
			Application.DoEvents();
		}

        /// <summary>
        /// Produces one page per call and sets HasMorePages to ask for the next, carrying all
        /// position between calls in the static fields. CurImage and CurCopy are not reset here or
        /// in BeginPrint, only at the end of a pass or by the SelectedSize setter.
        /// </summary>
        internal static void document_PrintPage(Object sender, PrintPageEventArgs ee)
		{
            // A real print (the document runs it, not the preview): Mono's printer graphics fills
            // in its page unit but places images and text in points, so the page's 1/100 inch is
            // given to all of them as points scaled by 0.72.
            if (!IsPreview && sender is PrintDocument)
            {
                ee.Graphics.PageUnit = GraphicsUnit.Point;
                // E.g. a page 850 hundredths of an inch wide maps to 612 points, 8.5 inches either
                // way.
                ee.Graphics.Transform = new System.Drawing.Drawing2D.Matrix(0.72f, 0, 0, 0.72f, 0, 0);
            }
            try
            {
                //DRAW RECOMMENDATIONS
                IWizardSheet wizSheet = instance.FindForm() as IWizardSheet;
                // The control must sit on a form implementing IWizardSheet; otherwise the
                // exception is caught below and nothing is drawn.
                WizPrintOptionsPage wizPrOptPage = wizSheet.Pages[(int)WizPages.PrintOptions] as WizPrintOptionsPage;

                Rectangle contentBounds = Rectangle.Empty;
            
                // Recommendation pages come first, each with the logo and text and then the
                // recommendations inside the rectangle PrintLogoWithText returns. When
                // PrintRecommendations reports no more, the flag is set and another page is still
                // requested, so images never share a page with recommendations.
                if (!RecommIsPrinted && wizPrOptPage.PrintRecommendations)
                {
                    contentBounds = wizPrOptPage.PrintLogoWithText(ee, IsPreview);
                    PrintPageEventArgs curE = new PrintPageEventArgs(ee.Graphics, contentBounds,
                                                    ee.PageBounds, ee.PageSettings);
                    ee.HasMorePages = UPInfo.PrintRecommendations(curE);
                    PagesCount++;

                    // Если поставили печатать только фотографии в HB, возвращаем назад страницы
                    if (wizPrOptPage.NoFace)
                        PagesCount--;
                    //Если есть что печатать кроме рекоммендаций,
                    //то ставим HasMorePages и выходим
                    if (ee.HasMorePages)
                        return;
                    else
                    {
                        RecommIsPrinted = true;
                        //выходим, т.к. мы уже не на первой странице в цикле
                        ee.HasMorePages = true;
                        return;
                    }
                }

                contentBounds = wizPrOptPage.PrintLogoWithText(ee, IsPreview);

                //filter image-before drawing it
                ee.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                PrintPageEventArgs eNew = new
                    PrintPageEventArgs(ee.Graphics, contentBounds, ee.PageBounds, ee.PageSettings);
                eNew.Graphics.InterpolationMode = 
                    System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    
                // Converted to the page's hundredths of an inch: 1000 tenths of a millimetre (100
                // mm) become about 394.
                Size selSize = PrinterUnitConvert.Convert(SelectedSize,
                        PrinterUnit.TenthsOfAMillimeter,
                        PrinterUnit.Display);

                // The first tile starts at the top-left corner of the content area; DrawIfPossible
                // moves it along as copies are placed.
                Rectangle curRectPos = 
                    new Rectangle(eNew.MarginBounds.Left, eNew.MarginBounds.Top, selSize.Width, selSize.Height);
            
                // A finished image is left behind only at the start of the next page; in the
                // centred mode this is the only place CurImage moves forward.
                if (CurCopy == NumOfCopies)
                {
                    CurImage++;
                    CurCopy = 0;
                }
                
                WorkArea wa = WorkArea.Instance;
                for (int i = CurImage; i < WizPrintTemplate.DrawImages.Count; ++i)
                {
                    Image img = null;
                    // The source depends on the chosen option: the flattened live work area, a
                    // snapshot or a catalog file; with CurrentImage every entry draws the same
                    // work area.
                    if (wizPrOptPage.CurrentImage)
                    {
                        img = wa.CreateFlatImage();
                    }
                    else if (wizPrOptPage.AllImages)
                    {   
                        // With AllImages, an entry "0" in the first position stands for the live
                        // work area, used only when it has objects. Any other entry is a 1-based
                        // snapshot index; without objects the options page lists no work area item
                        // first, so there the entries are 0-based. An index beyond the snapshot
                        // count leaves img null.
                        if (i == 0 && WizPrintTemplate.DrawImages[i].ToString() == "0" 
                                   && wa.HasObjects)
                        {
                            img = wa.CreateFlatImage();
                        }
                        else
                        {
                            int ii = Convert.ToInt32(WizPrintTemplate.DrawImages[i]);
                            if (!wa.HasObjects)
                                ii++;
                            if (ii <= SnapShot.Instance.Items.Count)
                            {
                                WorkAreaInfo wai = ((SnapShotItem)SnapShot.Instance.Items[ii-1]).Deserialize();
                                WorkArea nwa = new WorkArea(true);
                                nwa.LoadFromWorkAreaInfo(wai, false);
                                img = nwa.CreateFlatImage();
                            }
                        }
                    }
                    else if (wizPrOptPage.FromCatalog)
                    {
                        // With FromCatalog each entry is a file path.
                        img = HMImageLoader.ImageFromFile(WizPrintTemplate.DrawImages[i].ToString());
                    }


                    Size size = m_selSize;
                    // No tile size: the image is fitted to the margins and centred by halving the
                    // spare space, e.g. margins 650 wide and an image 600 wide give an offset of
                    // 25. A 2-pixel border is cut from each side of the source, one copy is
                    // counted and the page ends.
                    if (size.IsEmpty)
                    {
                        img = DrawHelper.GetResampleThumb(img, eNew.MarginBounds.Size).Clone() as Image;
                        int w1 = (eNew.MarginBounds.Width - img.Width) >> 1;
                        int h1 = (eNew.MarginBounds.Height - img.Height) >> 1;
                        eNew.Graphics.DrawImage(img,
                            new Rectangle(eNew.MarginBounds.Left + w1, eNew.MarginBounds.Top + h1, img.Width, img.Height),
                           new Rectangle(2, 2, img.Width-4, img.Height-4),
                           GraphicsUnit.Pixel);
                        CurCopy++;
                        break;
                    }
                    // Fitted into the tile; DrawIfPossible centres it there.
                    img = DrawHelper.GetResampleThumb(img, selSize);
                    // Entering a new image after the previous one finished all its copies, so its
                    // copy count starts again.
                    if (CurCopy == NumOfCopies && CurCopy != 0)
                        CurCopy = 0;
                    // True means every remaining copy fit and the image is done; false means the
                    // page is full and the next page resumes this image at CurCopy.
                    if (DrawIfPossible(eNew, img, ref curRectPos, selSize))
                    {
                        img.Dispose();
                        CurImage = i + 1;
                    }
                    else
                        break;
                }
                
                if (WizPrintTemplate.DrawImages.Count > 0)
                {
                    // Count - 1 because in the centred mode CurImage lags one image behind. E.g. 2
                    // images, 2 copies: pages leave (CurImage, CurCopy) at (0,1), (0,2), (1,1),
                    // (1,2), and only the last gives false, ending the pass after 4 pages.
                    ee.HasMorePages = 
                        CurCopy < NumOfCopies || CurImage < ((WizPrintTemplate.DrawImages.Count - 1));
                }

                PagesCount++;

                string s = Localizer.Instance.GetString(XmlNodes.CopyrightPrint);
                StringFormat sf = new StringFormat();				
                sf.LineAlignment = StringAlignment.Far;	
                sf.Alignment = StringAlignment.Center;
                Font f = new Font("Tahoma", 12);
                Rectangle marginBounds = eNew.MarginBounds;
                eNew.Graphics.DrawString(s, f, Brushes.Black, marginBounds, sf);
                f.Dispose();
                
                //end drawing
                if (ProgressDlg.Instance != null)
                {
                    //big optimization for a print with no custom objecs and with one style -
                    //progress update now looks much more effective
                    if (!SelectedSize.IsEmpty)
                    {
                        // Tag holds the starting pass count. E.g. Tag 2, ElemCount 2, CurImage 3,
                        // 2 copies: 3 × 2 × 1 × 2 = 12.
                        ProgressDlg.Instance.Progress =
                            CurImage * NumOfCopies * (Convert.ToInt32(instance.PrintPreview.Tag) - ElemCount + 1)
                            * ElemCount;
                    }
                    else
                    {
                        // The centred mode draws one image per page, so each page adds one.
                        ProgressDlg.Instance.Progress += 1;
                    }
                }
                else
                {
                    //если поступил сигнал на отмену печати
                    if (ProgressDlg.Instance == null || ProgressDlg.Instance.CancelPressed)
                    {
                        ee.HasMorePages = false;
                        return;
                    }
                }

                //if we want to print copies, and one part was finished then don't draw the repeateble style
                //just draw a new style and decrease an element count
                if (ElemCount != 0 && !ee.HasMorePages)
                {
                    // A pass ended: with passes left, the next page starts again from the first
                    // image. E.g. ElemCount 2 ends the first pass at 1 and continues, and the
                    // second at 0 and stops.
                    ElemCount--;
                    ee.HasMorePages = (ElemCount > 0);
                    CurImage = 0;
                    CurCopy = 0;
                }

                //if end, turn progress to zero
                if (!ee.HasMorePages)
                    instance.PrintPreview.Tag = null;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Places copies of img left to right in rows of selSize tiles, starting at curRectPos and
        /// from copy CurCopy. A tile is drawn only when its right edge lies left of the margin's
        /// right; otherwise a new row starts dH lower and the same copy is tried there. Once a row
        /// would cross the bottom margin it records the copies done in CurCopy and returns false.
        /// curRectPos is passed by ref so the next image continues in the same row. E.g. margins
        /// from 100 to 800 and tiles 200 wide: tiles start at 100, 305 and 510; one at 715 would
        /// end at 915, so three fit per row.
        /// </summary>
        private static bool DrawIfPossible(PrintPageEventArgs e,
                                    Image img,
                                    ref Rectangle curRectPos,
                                    Size selSize)
        {
            int dw = (selSize.Width - img.Width) >> 1;
            int dh = (selSize.Height - img.Height) >> 1;

            int count;
            for (count = CurCopy; count < NumOfCopies; count++)
            {
                if (curRectPos.Right < e.MarginBounds.Right)
                {
                    // Centred in its tile by dw and dh, with a 1-pixel border cut from each side
                    // of the source.
                    e.Graphics.DrawImage(img, new Rectangle(curRectPos.Left + dw,
                                                            curRectPos.Top + dh,
                                                            img.Width,
                                                            img.Height),
                                              new Rectangle(1, 1, img.Width-2, img.Height-2),
                                              GraphicsUnit.Pixel);
                    curRectPos.Offset(curRectPos.Width, 0);
                    curRectPos.Offset(dW, 0);
                }
                else
                {
                    curRectPos = new Rectangle(e.MarginBounds.Left, curRectPos.Bottom + dH, selSize.Width, selSize.Height);
                    if (curRectPos.Bottom <= e.MarginBounds.Bottom)
                    {
                        //try the same copy again on the new row
                        count--;
                    }
                    else
                    {
                        CurCopy = count;
                        return false;
                    }
                }
            }
            CurCopy = count;
            return true;
        }
        //------------------------------------------------------
        internal static bool CheckEnoughSpace(Size sz)
        {
            // Tells whether a tile of sz, in tenths of a millimetre, fits the content area left
            // after the logo and text on a page laid out from the document's default page
            // settings, measured on a scratch bitmap the size of the paper.
            PaperSize paperSize = PrintDocument.DefaultPageSettings.PaperSize;
            Size s1 = PrinterUnitConvert.Convert(sz, 
                                                 PrinterUnit.TenthsOfAMillimeter,
                                                 PrinterUnit.Display);

            int left   = PrintDocument.DefaultPageSettings.Margins.Left;
            int right  = PrintDocument.DefaultPageSettings.Margins.Right;
            int top    = PrintDocument.DefaultPageSettings.Margins.Top;
            int bottom = PrintDocument.DefaultPageSettings.Margins.Bottom;

            // Landscape swaps the paper's width and height so the margins apply to the turned
            // page.
            if (PrintDocument.DefaultPageSettings.Landscape)
                paperSize = new PaperSize(paperSize.PaperName, paperSize.Height, paperSize.Width);

            Bitmap btm = new Bitmap(paperSize.Width, paperSize.Height);
            Graphics g = Graphics.FromImage(btm);
           
            Rectangle bound = new Rectangle(left, top, paperSize.Width - left - right, paperSize.Height - bottom - top);
            System.Drawing.Rectangle clip = new Rectangle(0, 0, 
                                        paperSize.Width, 
                                        paperSize.Height);

            PrintPageEventArgs e = new PrintPageEventArgs(g, bound, clip, PrintDocument.DefaultPageSettings);
            
            Rectangle rr = WizPrintOptionsPage.Instance.PrintLogoWithText(e, true);
            // A tile wider or taller than the area returned by PrintLogoWithText does not fit.
            if (s1.Width > rr.Width || s1.Height > rr.Height)
                return false;

            return true;
        }
        #endregion
    }
}
