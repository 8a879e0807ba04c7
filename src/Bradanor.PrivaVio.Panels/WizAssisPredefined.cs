/*
 * A wizard page that lists predefined figures for the sex chosen on the sex page and applies one
 * when clicked. On activation it reads an XML index, from a path given in preferences.dat or from
 * a default. It keeps each element whose name matches an image file in the male or female folder,
 * and fills the thumbnail view from that list. A click removes every layer with defined part info,
 * then adds the part files listed for that entry from Data\Parts, asking the user for a folder if
 * Data\Parts is missing. LayerComparer orders an entry's part attributes by the digits in their
 * names.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Summary description for WizAssisPredefined.
	/// </summary>
	public class WizAssisPredefined : UserControl, ILocalizable, IWizardPage
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set in OnPageSetActive before parsing, because ExistElementAsFile reads it to choose
		/// between the male and female folders.
		/// </summary>
		private bool m_bMale;
		private PictureBox predSymbol;
		private	ThumbView	thumbView;
		/// <summary>
		/// Holds PredefinedInfo entries in document order; a thumbnail's index equals its index
		/// here, which thumbView_ThumbClick relies on.
		/// </summary>
		private ArrayList m_lstPred;

		public WizAssisPredefined()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set the controls style
			this.SetStyle(ControlStyles.DoubleBuffer | 
				ControlStyles.AllPaintingInWmPaint, true);	
	
			this.UpdateStyles();

			m_bMale = false;
			m_lstPred = new ArrayList();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizAssisPredefined));
			this.predSymbol = new System.Windows.Forms.PictureBox();
			this.thumbView = new Bradanor.PrivaVio.Gui.ThumbView();
			((System.ComponentModel.ISupportInitialize)(this.thumbView)).BeginInit();
			this.SuspendLayout();
			// 
			// predSymbol
			// 
			this.predSymbol.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.predSymbol.Location = new System.Drawing.Point(64, 8);
			this.predSymbol.Name = "predSymbol";
			this.predSymbol.Size = new System.Drawing.Size(100, 112);
			this.predSymbol.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.predSymbol.TabIndex = 1;
			this.predSymbol.TabStop = false;
			// 
			// thumbView
			// 
			this.thumbView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.thumbView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.thumbView.CornerRadius = 10;
			this.thumbView.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.thumbView.FirstVisibleRow = 0;
			this.thumbView.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.thumbView.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.thumbView.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.thumbView.Location = new System.Drawing.Point(1, 124);
			this.thumbView.Name = "thumbView";
			this.thumbView.ShowHeader = true;
			this.thumbView.Size = new System.Drawing.Size(222, 340);
			this.thumbView.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(235)), ((System.Byte)(245)));
			this.thumbView.TabIndex = 21;
			this.thumbView.ThumbBackImage = ((System.Drawing.Image)(resources.GetObject("thumbView.ThumbBackImage")));
			this.thumbView.ThumbTextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.thumbView.ThumbClick += new Bradanor.PrivaVio.Gui.ThumbView.ThumbClickHandler(this.thumbView_ThumbClick);
			// 
			// WizAssisPredefined
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.Controls.Add(this.thumbView);
			this.Controls.Add(this.predSymbol);
			this.Name = "WizAssisPredefined";
			this.Size = new System.Drawing.Size(224, 464);
			((System.ComponentModel.ISupportInitialize)(this.thumbView)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region ILocalizable interface implementation

		/// <summary>
		/// Localizes object content
		/// </summary>
		/// <param name="localizer"></param>
		public void Localize(Localizer localizer)
		{
			try
			{
				// A null localizer changes nothing.
				if( localizer == null )
					return;
				
				
				this.thumbView.Localize(localizer);

				this.thumbView.Text = localizer.GetString(XmlNodes.LAYOUT_PRECONF_ITEM);
			}
			catch( Exception exc )
			{
				throw exc;
			}
		}

		#endregion

		#region IWizardPage interface implementation
		/// <summary>
		/// When presses the next, this is called by sheet
		/// </summary>
		/// <param name="wizSheet"></param>
		/// <returns></returns>
		public int OnWizardNext(IWizardSheet wizSheet)
		{
			return 0;
		}

		/// <summary>
		/// When presses the back, this is called by sheet
		/// </summary>
		/// <param name="wizSheet"></param>
		/// <returns></returns>
		public int OnWizardBack(IWizardSheet wizSheet)
		{
			// Back always returns to the sex page.
			wizSheet.NextActivePage = (int)AssistantPages.SexPage;
			return 0;
		}

		/// <summary>
		/// When presses the finish, this is called by sheet
		/// </summary>
		/// <param name="wizSheet"></param>
		/// <returns></returns>
		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}

		/// <summary>
		/// Sheet calls this when page is activated
		/// </summary>
		/// <param name="wizSheet"></param>
		public void OnPageSetActive(IWizardSheet wizSheet)
		{	
			// The list is rebuilt on each activation, so a different choice on the sex page shows
			// the matching set.
			thumbView.ClearItems();

			// The wait dialog is shown without blocking, and DoEvents lets it paint before the
			// parsing work starts.
			WaitDlg waitDlg = new WaitDlg();
			waitDlg.Owner = FindForm();
			waitDlg.InfoText = WorkArea.Instance.Localizer.GetString(XmlNodes.MSG_PREDEFINED_INIT);
			waitDlg.Show();	
			Application.DoEvents();

			// Needs the sex page to be a WizAssisSex; otherwise the cast gives null and reading
			// IsMale throws.
			WizAssisSex isMaleChecker = wizSheet.Pages[ (int)AssistantPages.SexPage ] as WizAssisSex;

			string xmlFile = string.Empty;
			string appPath = Path.GetDirectoryName( Application.ExecutablePath );
			if( appPath.EndsWith("\\") )
				appPath = appPath.Substring(0,appPath.Length-1);					
			// A separate Localizer over preferences.dat, used only to look up the index file
			// locations.
			Localizer localizer = new Localizer(appPath + "\\Data\\preferences.dat");
			
			string fName = "\\Data\\MalePredefined\\male_info.xml";
			if (isMaleChecker.IsMale == true)
			{
				// A configured value is treated as relative to the application folder:
				// "Data\X\m.xml" becomes appPath + "\Data\X\m.xml".
				object fileName = localizer.GetAttribute(XmlNodes.MALE_PROP_FILE,XmlAttributes.VALUE);
				if( fileName != null )
					fName = "\\" + fileName.ToString();
				m_bMale = true;
			}
			else
			{
				fName = "\\Data\\FemalePredefined\\female_info.xml";
				object fileName = localizer.GetAttribute(XmlNodes.FEMALE_PROP_FILE,XmlAttributes.VALUE);
				if( fileName != null )
					fName = "\\" + fileName.ToString();			
				m_bMale = false;
			}

			xmlFile = appPath + fName;
			this.predSymbol.Image = WorkArea.Instance.Localizer.GetImage(m_bMale == true ? XmlNodes.MALE_PROP_BODY : XmlNodes.FEMALE_PROP_BODY);
			// The returned flag is not checked; the thumbnails come from whatever m_lstPred holds
			// afterwards.
			ParseAndInitialize( xmlFile );			
			thumbView.BeginInit();					

			foreach(PredefinedInfo p in m_lstPred )
				thumbView.AddImageInQueue(p.IllustrationFile,string.Empty,p.Description);

			thumbView.EndInit();
			
			waitDlg.Close();			
		}

		/// <summary>
		/// Parse info xml file and initialize pre-defined objects
		/// </summary>
		/// <param name="file"></param>
		/// <returns></returns>
		private bool ParseAndInitialize(string file)
		{
			try
			{
				// With XmlResolver set to null, no external DTDs or entities are fetched while
				// reading.
				FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read);
				XmlTextReader xmlReader = new XmlTextReader(fs);
				xmlReader.XmlResolver = null;

				this.m_lstPred.Clear();
			
				while( xmlReader.Read() )
				{
					// Every element at any depth is a candidate, including the root, but only if a
					// file of the same name exists.
					if( xmlReader.NodeType == XmlNodeType.Element )
					{
						string illuFullPath = string.Empty;

						string elemName = xmlReader.Name;

						if( !this.ExistElementAsFile(elemName,out illuFullPath) )
							continue;

						if( illuFullPath == string.Empty )
							continue;

						PredefinedInfo pi = new PredefinedInfo();
						pi.IllustrationFile = illuFullPath;

						// Attributes before Description are skipped; the inner loop takes every
						// attribute after it as a part layer and uses up the rest, which ends the
						// outer loop.
						while( xmlReader.MoveToNextAttribute() )
						{			
							if( xmlReader.Name == "Description" )
							{
								pi.Description = xmlReader.Value;
								while( xmlReader.MoveToNextAttribute() )
								{
									// ContainsKey uses LayerComparer, so names with the same
									// digits, such as "a1" and "b1", count as duplicates and the
									// second is dropped.
									if( !pi.Layers.ContainsKey(xmlReader.Name) )
									{
										pi.Layers.Add( xmlReader.Name, xmlReader.Value );
									}
								}
								
							}
						}
						this.m_lstPred.Add( pi );										
					}
				}
				fs.Close();
				return true;
			}
			catch(Exception exc)
			{
				MessageShower.ShowError(exc.Message);
				return false;
			}
		}
		
		/// <summary>
		/// Check an element existent as a file with its name.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		private bool ExistElementAsFile(string name, out string path)
		{
			path = string.Empty;

			string appPath = Path.GetDirectoryName( Application.ExecutablePath );
			if( appPath.EndsWith("\\") )
				appPath = appPath.Substring(0,appPath.Length-1);					

			DirectoryInfo di = new DirectoryInfo( appPath + "\\Data\\" + (this.m_bMale == true ? "MalePredefined\\" : "FemalePredefined\\") );
			// The search matches any extension, for example front.png or front.txt, but only the
			// first file returned is checked.
			FileInfo[] fi = di.GetFiles( name + ".*" );

			bool bRes = false;

			// The OR chain accepts the first match only if its lowercased extension is one of the
			// listed image types; path is filled even when rejected, but the false result makes
			// the caller skip it.
			if( fi.Length > 0 )
			{
				bRes = bRes || fi[0].Extension.ToLower() == ".jpg";
				bRes = bRes || fi[0].Extension.ToLower() == ".png";
				bRes = bRes || fi[0].Extension.ToLower() == ".gif";
				bRes = bRes || fi[0].Extension.ToLower() == ".tiff";
				bRes = bRes || fi[0].Extension.ToLower() == ".jpeg";
				bRes = bRes || fi[0].Extension.ToLower() == ".hmp";
				bRes = bRes || fi[0].Extension.ToLower() == ".hpr";
				bRes = bRes || fi[0].Extension.ToLower() == ".bmp";

				path = fi[0].FullName;
			}
			
			return bRes;
		}
		
		/// <summary>
		/// Thumbclick Event handler. adds requred layers.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void thumbView_ThumbClick(object sender, ThumbClickEventArgs args)
		{
			try
			{
				// Indexes beyond the parsed list are ignored.
				if( args.ThumbIndex < this.m_lstPred.Count )
				{												
					WorkArea wa = WorkArea.Instance;

					ArrayList lstComponentLayers = new ArrayList();

					// Part layers are collected first and removed afterwards, so wa.Layers is not
					// changed while it is being enumerated.
					foreach( Layer L in wa.Layers )
					{
						if( L.PartInfo.IsUndefined() == false )							
							lstComponentLayers.Add(L);
					}

					while( lstComponentLayers.Count > 0 )
					{
						Layer L = lstComponentLayers[0] as Layer;
						wa.RemoveLayer(L, false);
						lstComponentLayers.Remove(L);
					}

					PredefinedInfo pi = this.m_lstPred[args.ThumbIndex] as PredefinedInfo;

					string appPath = Path.GetDirectoryName( Application.ExecutablePath );
					if( appPath.EndsWith("\\") )
						appPath = appPath.Substring(0,appPath.Length-1);		

					// Default parts folder; if it is missing, the folder stored in
					// HMHelper.DataLocationInReg is tried next, and then the user is asked.
					string partLocation = appPath + "\\" + "Data" + "\\" + "Parts" + "\\";
				
					// if part directory doesn't exist, point to it.
					if( !Directory.Exists( partLocation ) )
					{
						object locationFromReg = HMHelper.DataLocationInReg;
						string locationFromRegForPart = string.Empty;
						if( locationFromReg != null )
						{
							locationFromRegForPart = locationFromReg.ToString();
							if( locationFromRegForPart.EndsWith("\\") )
								locationFromRegForPart = locationFromRegForPart.Substring(0, locationFromRegForPart.Length - 1);

						}
						if( locationFromReg != null && partLocation != string.Empty && Directory.Exists(locationFromRegForPart + "\\" + "Data" + "\\" + "Parts" + "\\") )
							partLocation = locationFromRegForPart + "\\" + "Data" + "\\" + "Parts" + "\\";
						else
						{
							// Repeats until the user picks a folder that contains Data\Parts,
							// which is saved to HMHelper.DataLocationInReg, or answers No or
							// cancels; after a wrong pick, the next prompt shows that path.
							while( true )
							{
								string caption = Localizer.Instance.GetString(XmlNodes.MSG_PARTS_DIR_NOT_EXIST);
								// Fallback text when the localized message is empty.
								if( caption == string.Empty )
									caption = "Parts location at given path {0} not found ! Press 'Yes' to point location.";
								caption = string.Format( caption, locationFromReg != null ? locationFromRegForPart + "\\" + "Data" + "\\" + "Parts" + "\\" : "" );
								DialogResult dRes = System.Windows.Forms.MessageBox.Show( caption,
									Localizer.Instance.GetString(XmlNodes.MESSAGES_CAPTION),
									System.Windows.Forms.MessageBoxButtons.YesNo, 
									System.Windows.Forms.MessageBoxIcon.Warning );

								if( dRes == DialogResult.Yes )
								{							
									FolderBrowserDialog opLocationDlg = new FolderBrowserDialog();							
									if( opLocationDlg.ShowDialog() == DialogResult.OK )
									{
										locationFromRegForPart = opLocationDlg.SelectedPath;
										if( locationFromRegForPart.EndsWith("\\") )
											locationFromRegForPart = locationFromRegForPart.Substring(0, locationFromRegForPart.Length - 1);										
										if( Directory.Exists(locationFromRegForPart + "\\" + "Data" + "\\" + "Parts" + "\\") )
										{
											HMHelper.DataLocationInReg = locationFromRegForPart;
											partLocation = locationFromRegForPart + "\\" + "Data" + "\\" + "Parts" + "\\";
											break;
										}
										else
											locationFromReg = locationFromRegForPart;									
									}
									else
										break;
								}
								else
									break;
							}
						}
					}							
					if( partLocation != string.Empty )
					{
						for( int l = 0; l < pi.Layers.Count; l++ )
						{
							// Files are added in the SortedList's LayerComparer order, for example
							// p2 before p10.
							string file = partLocation + pi.Layers.GetByIndex(l).ToString();
							wa.AddLayer(file,true);
						}
					}															
				}
			}
			catch(Exception exc )
			{
                // Any failure while applying a figure is only written to the console.
                Console.WriteLine( exc.Message );
			}
		}
		#endregion						
	}

	/// <summary>
	/// To compare two strings.
	/// </summary>
	class LayerComparer : IComparer
	{
		/// <summary>
		/// Orders keys by the number in their names: "layer2" against "layer10" compares 2 with 10
		/// and returns -1; equal numbers return 0.
		/// </summary>
		public int Compare(object x, object y)
		{
			int res = 0;
			int xi = GetInt(x.ToString());
			int yi = GetInt(y.ToString());

			if( xi > yi )
				res = 1;

			if( xi < yi )
				res = -1;

			return res;
		}		

		/// <summary>
		/// Digits are joined from anywhere in the name: "p1x2" gives "12", which is 12. No digits,
		/// or a number too big for Int32, makes Convert throw, and the result is 0.
		/// </summary>
		private int GetInt( string val )
		{
			try
			{
				
				string resultStr = "";

				for( int i = 0; i < val.Length; i++ )
				{							
					if( char.IsDigit(val[i]) )
						resultStr += val[i];
				}

				return System.Convert.ToInt32( resultStr );
			}
			catch
			{
				return 0;
			}
		}
	}

	/// <summary>
	/// Informs about predefined objects.
	/// </summary>
	class PredefinedInfo
	{
		/// <summary>
		/// Full path of the thumbnail image found by ExistElementAsFile.
		/// </summary>
		public string	IllustrationFile;
		public string	Description;
		/// <summary>
		/// Maps an attribute name to a part file name relative to the parts folder, sorted by
		/// LayerComparer.
		/// </summary>
		public SortedList Layers;

		public PredefinedInfo()
		{
			this.Description = string.Empty;
			this.IllustrationFile = string.Empty;
			this.Layers = new SortedList(new LayerComparer());
		}
	}
}
