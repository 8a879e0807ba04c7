/*
 * Wraps the Win32 open/save file dialog. InitializeDialog turns the public properties into an
 * OPENFILENAME or OPENFILENAME_NT structure, choosing by platform, with a hook procedure always
 * enabled. While the dialog runs, HookProc turns WM_NOTIFY codes into updates of FileName,
 * FileNames and CurrentFolder and raises the public events. A nested NativeWindow subclasses the
 * dialog's parent window from WM_INITDIALOG until WM_DESTROY. RunFileDialog is a second path that
 * drives a framework FileDialog and copies its result back. Two unmanaged buffers are allocated in
 * Reset and InitializeDialog and freed in Dispose, so properties must be set before
 * InitializeDialog reads them.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
namespace Bradanor.PrivaVio.MarshalDialogs
{
	/// <summary>
	/// Abstract base for the open and save dialogs; only one of the two native structures is filled
	/// per run, picked by Environment.OSVersion.Platform.
	/// </summary>
	public abstract class ExFileDialog : ExCommonDialog
	{
		/// <summary>
		/// Buffer sizes below are this count times Marshal.SystemDefaultCharSize, so 260 chars is
		/// 520 bytes when chars are two bytes wide.
		/// </summary>
		private const int MAX_PATH = 260; // Maximum file name + path length (from WinAPI documentation)
		/// <summary>
		/// Filled only on Win32Windows; on that path nMaxFile and nMaxFileTitle are stored in
		/// bytes.
		/// </summary>
		internal OPENFILENAME  m_ofn;
		/// <summary>
		/// Filled only on Win32NT; on that path nMaxFile and nMaxFileTitle are stored in
		/// characters.
		/// </summary>
		internal OPENFILENAME_NT  m_ofnNT;
		private String  m_strDefExt = String.Empty;
		private String 	m_strFilter = String.Empty;
		private String  m_strIniDir = String.Empty;
		private String 	m_strFileName = String.Empty;
		/// <summary>
		/// Written by DoSelChange and OnFolderChanged while the dialog is open, and read back
		/// through CurrentFolder.
		/// </summary>
		internal String m_strCurDir = String.Empty;
		/// <summary>
		/// Stays null until a selection change is handled or CopyResult runs.
		/// </summary>
		private String[] m_strFileNames = null;
		private bool 	m_bCheckFileExist = true;
		private bool 	m_bCheckPathExist = true;
		private bool 	m_bAddToRecent = true;
		private bool 	m_bAddExtension = true;
		private bool 	m_bDerefLinks = true;
		private bool 	m_bRestoreDir = false;
		private bool 	m_bValidateNames = true;
		private bool 	m_bSizable = false;
		private bool 	m_bShowPlaceBar = true;
		/// <summary>
		/// One-based, matching the position of a description/pattern pair in Filter.
		/// </summary>
		private int 	m_nFilterIndex = 1;
		private FileDlgControlsCaptions m_ctrlCaptions = new FileDlgControlsCaptions();
		/// <summary>
		/// Exists only between WM_INITDIALOG and WM_DESTROY in HookProc.
		/// </summary>
		private ParentListner m_parentListner = null;
		/// <summary>
		/// Both buffers hold MAX_PATH zeroed characters; each is freed before it is reallocated, so
		/// repeated Reset or InitializeDialog calls do not stack allocations.
		/// </summary>
		private IntPtr m_fileNameBuffer = IntPtr.Zero;
		private IntPtr m_fileTitleBuffer = IntPtr.Zero;

		// internal methods
		internal ExFileDialog()
		{
			// Reset sets the defaults and allocates the two unmanaged buffers, so both exist from
			// construction on.
			Reset();
		}

		#region CUSTOM PROPERTIES
		[DefaultValue(true)]
		[Description("Add a link to the selected file in the file system directory that contains the user's most recently used documents.")]
		public bool AddToRecent
		{
			get { return m_bAddToRecent; }
			set { m_bAddToRecent = value; }
		}

		[DefaultValue(null)]
		[Browsable(false)]
		[Description("Gets the file names of all selected files in the dialog box.")]
		public string[] FileNames
		{
			get { return m_strFileNames; }
		}

		[Description("Show or hide places bar containing icons for commonly-used folders, such as Favorites and Desktop.")]
		[DefaultValue(true)]
		public bool ShowPlaceBar
		{
			get { return m_bShowPlaceBar; }
			set { m_bShowPlaceBar = value; }
		}

		[Description("Sets dialog controls captions.")]
		public FileDlgControlsCaptions ControlsCaptions
		{
			get { return m_ctrlCaptions; }
			set { m_ctrlCaptions = value; }
		}

		[DefaultValue("")]
		[Browsable(false)]
		public string CurrentFolder
		{
			get { return m_strCurDir; }
		}

		[DefaultValue(true)]
		[Description("Gets or sets a value indicating whether the dialog box automatically adds an extension to a file name if the user omits the extension.")]
		public bool AddExtension
		{
			get { return m_bAddExtension; }
			set { m_bAddExtension = value; }
		}

		[Description("Gets or sets a string containing the file name selected in the file dialog box.")]
		[DefaultValue("")]
		public string FileName
		{
			// The hook overwrites this on CDN_FILEOK and on selection change; for the native
			// dialog only Path.GetFileName of it is used as the initial name.
			get { return m_strFileName; }
			set { m_strFileName = value; }
		}

		[Description("Determines that the dialog box to be resized using either the mouse or the keyboard.")]
		[DefaultValue(false)]
		public bool Sizable
		{
			get { return m_bSizable; }
			set { m_bSizable = value; }
		}

		[Description("Gets or sets a value indicating whether the dialog box accepts only valid Win32 file names.")]
		[DefaultValue(true)]
		public bool ValidateNames
		{
			get { return m_bValidateNames; }
			set { m_bValidateNames = value; }
		}

		[Description("Gets or sets a value indicating whether the dialog box restores the current directory before closing.")]
		[DefaultValue(false)]
		public bool RestoreDirectory
		{
			get { return m_bRestoreDir; }
			set { m_bRestoreDir = value; }
		}

		[DefaultValue(1)]
		[Description("Gets or sets the index of the filter currently selected in the file dialog box.")]
		public int FilterIndex
		{
			get { return m_nFilterIndex; }
			set {
				// Zero and negative values throw; there is no upper bound, so an index past the
				// last pair is stored as given.
				if (value < 1)
				{
					throw new ArgumentException("Filter index can't less than 1");
				}
				m_nFilterIndex = value;
			}
		}

		[Description("Gets or sets a value indicating whether the dialog box returns the location of the file referenced by the shortcut or whether it returns the location of the shortcut (.lnk).")]
		[DefaultValue(true)]
		public bool DereferenceLinks
		{
			get { return m_bDerefLinks; }
			set { m_bDerefLinks = value; }
		}

		[DefaultValue(true)]
		[Description("Gets or sets a value indicating whether the dialog box displays a warning if the user specifies a path that does not exist.")]
		public bool CheckPathExists
		{
			get { return m_bCheckPathExist; }
			set { m_bCheckPathExist = value; }
		}

		[Description("Gets or sets a value indicating whether the dialog box displays a warning if the user specifies a file name that does not exist.")]
		[DefaultValue(true)]
		public bool CheckFileExists
		{
			get { return m_bCheckFileExist; }
			set { m_bCheckFileExist = value; }
		}

		[DefaultValue("")]
		[Description("Gets or sets the initial directory displayed by the file dialog box.")]
		[Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
		[Category("Appearance")]
		public string InitialDirectory
		{
			get { return m_strIniDir; }
			set { m_strIniDir = value; }
		}

		[Description("Gets or sets the current file name filter string, which determines the choices that appear in the \"Save as file type\" or \"Files of type\" box in the dialog box.")]
		[DefaultValue("")]
		[Category("Appearance")]
		public string Filter
		{
			get { return m_strFilter; }
			set {
				// A null or blank value passes validation, so Filter can be null and later code
				// checks for that.
				if (!IsFilter(value)) {
					throw new ArgumentException("The provided filter string is invalid. The filter string should contain a description of the filter, followed by the vertical bar (|) and the filter pattern. The strings for different filtering options should also be separated by the vertical bar. Example: \"Text files (*.txt)|*.txt|All files (*.*)|*.*\"");
				}
				m_strFilter = value;
			}
		}

		[Category("Appearance")]
		[Description("Gets or sets the default file name extension.")]
		[DefaultValue("")]
		public string DefaultExt
		{
			get { return m_strDefExt; }
			set { m_strDefExt = value; }
		}
		#endregion

		#region CUSTOM OPERATIONS

		/// <summary>
		/// The shell lookup gets only the file's extension, so any two existing files with the same
		/// extension give the same icon; a missing file or a zero icon handle gives null.
		/// </summary>
		public static Icon IconFromFile(string szFileName)
		{
			if (!File.Exists(szFileName)) 
			{
				return null;
			}

			SHFILEINFO shinfo = new SHFILEINFO();
			NativeMethods.SHGetFileInfo(System.IO.Path.GetExtension(szFileName), 128, ref shinfo, Marshal.SizeOf(shinfo), 0x000000100 | 0x000000010);

			if (shinfo.hIcon != IntPtr.Zero) 
			{
				return Icon.FromHandle(shinfo.hIcon);
			}
			
			return null;
		}

		/// <summary>
		/// Asks the dialog for the lengths of the file spec and folder path (count 0, null buffer),
		/// enlarges the file buffer if they won't fit, then reads both strings and splits them into
		/// FileNames. Any exception is written to the console and swallowed so the hook keeps
		/// running.
		/// </summary>
		private void DoSelChange(IntPtr hdlg, OfNotify ofnNotify)
		{
			try {
				IntPtr hdlgParent = NativeMethods.GetParent(hdlg);
				uint nCount    = NativeMethods.SendMessage(hdlgParent, CommonDlgMessages.CDM_GETSPEC, 0, IntPtr.Zero); // Get the current length of chars in the file name buffer
				uint nDirCount = NativeMethods.SendMessage(hdlgParent, CommonDlgMessages.CDM_GETFOLDERPATH, 0, IntPtr.Zero); // Get the current length of chars in the folder buffer
				// Must match the units InitializeDialog used: bytes on Win32Windows, characters on
				// NT.
				uint nMaxFile  = (uint)((Environment.OSVersion.Platform == PlatformID.Win32Windows) ? m_ofn.nMaxFile : m_ofnNT.nMaxFile);
				// Example: spec 200 and folder 100 against nMaxFile 260 gives 300 > 260, so a
				// 300-char buffer replaces the old one, with nMaxFile recorded as 299 chars (or
				// times the char size on Win32Windows).
				if (nCount + nDirCount > nMaxFile) {
					// We need to allocate more space in buffer for long path names
					String strMem = new String(new char[nCount + nDirCount]);
					switch (Environment.OSVersion.Platform)
					{
						case PlatformID.Win32Windows :
							OPENFILENAME structOFN;
							structOFN = 
								(OPENFILENAME) Marshal.PtrToStructure(ofnNotify.ipOfn, typeof(OPENFILENAME));
							structOFN.lpstrFile = 
								m_ofn.lpstrFile	= Marshal.StringToHGlobalAuto(strMem);
							structOFN.nMaxFile = 
								m_ofn.nMaxFile = (strMem.Length - 1) 
								* Marshal.SystemDefaultCharSize;
							// The live structure the dialog reads sits at ipOfn, so the new
							// pointer and size are written back there as well as into the cached
							// copy.
							Marshal.StructureToPtr(structOFN, ofnNotify.ipOfn, false);
							break;
						case PlatformID.Win32NT :
							OPENFILENAME_NT structOFN_NT;
							structOFN_NT = 
								(OPENFILENAME_NT) Marshal.PtrToStructure(ofnNotify.ipOfn, typeof(OPENFILENAME_NT));
							structOFN_NT.lpstrFile = 
								m_ofnNT.lpstrFile	= Marshal.StringToHGlobalAuto(strMem);
							structOFN_NT.nMaxFile = 
								m_ofnNT.nMaxFile = strMem.Length - 1;
							Marshal.StructureToPtr(structOFN_NT, ofnNotify.ipOfn, false);
							break;
					}
				}
				// One extra char of capacity for the terminating null.
				StringBuilder sb    = new StringBuilder(Convert.ToInt32(nCount + 1));
				StringBuilder sbDir = new StringBuilder(Convert.ToInt32(nDirCount + 1));
				NativeMethods.SendMessage(hdlgParent, CommonDlgMessages.CDM_GETSPEC, nCount, sb); // Get the current file name buffer
				string strFileName = sb.ToString();
				// A blank spec returns early and leaves the previous FileNames, FileName and
				// CurrentFolder as they were.
				if (strFileName.Trim() == String.Empty)
					return;
				NativeMethods.SendMessage(hdlgParent, CommonDlgMessages.CDM_GETFOLDERPATH, nDirCount, sbDir);
				m_strCurDir      = sbDir.ToString();
				// For a multi-selection the spec is a run of quoted names; the folder plus
				// backslash becomes the first piece SplitFiles sees.
				m_strFileNames   = SplitFiles(CurrentFolder + "\\" + strFileName);
				if (m_strFileNames == null || m_strFileNames.Length == 0)
					return;
				// With several files, FileName takes the first one.
				FileName = m_strFileNames[0];
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Splits on double quotes; the first piece is the directory prefix, and every later
		/// non-blank piece is appended to it. Example: C:\d\"a.txt" "b.txt" splits into C:\d\,
		/// a.txt, a space, b.txt and an empty piece, which gives C:\d\a.txt and C:\d\b.txt.
		/// </summary>
		private string[] SplitFiles(string files)
		{
			// Splits file names strings delimited by quotes marks
			if (files == null)
				return new string[0];
			string strDelim = "\"";
			string[] strsName = files.Split(strDelim.ToCharArray());
			// Input with no quote marks yields one piece, returned as it is, so a single selected
			// file comes back as its full path.
			if (strsName.Length == 1 || strsName.Length == 0)
				return strsName;			   
			String dir = strsName[0].Trim();
			ArrayList list = new ArrayList();
			for (int i = 1; i < strsName.Length; i++) {
				if (strsName[i].Trim().Length != 0) 
				{
					list.Add(dir + strsName[i].Trim());
				}
			}
			strsName = new string[list.Count];
			list.CopyTo(strsName);
			return strsName;
		}

		/// <summary>
		/// Accepts null or blank. Otherwise splitting on '|' must give an even number of parts, at
		/// least two. Each pattern part (odd index) is split on ';', and each piece must have an
		/// extension or equal *.*. Example: "Text (*.txt)|*.txt;*.log" passes. "Text|*.txt|All" has
		/// three parts and fails, and a bare "*" pattern fails too.
		/// </summary>
		private bool IsFilter(string strFilter)
		{
			if (strFilter == null || strFilter.Trim().Length == 0) {
				return true;
			}
			string strDelim = "|";
			string[] strsFilter = strFilter.Split(strDelim.ToCharArray());
			if (strsFilter.Length == 1 || (strsFilter.Length % 2 != 0))
				return false;
			strDelim = ";";
			for (int i = 1; i < strsFilter.Length; i += 2) {
				strsFilter[i].ToLower().Trim();
				string[] strsFilter1 = strsFilter[i].Split(strDelim.ToCharArray());
				for (int j = 0; j < strsFilter1.Length; j++) {
					if (!Path.HasExtension(strsFilter1[j]) && !strsFilter1[j].Equals("*.*") ) {
						return false;
					}
				}
			}

			return true;
		}
		#endregion
		
		#region OVERRIDES
		/// <summary>
		/// Builds the native structure from the current property values. It reallocates the two
		/// unmanaged buffers first, then derives the flag word and the null-separated filter, and
		/// then fills the structure for the running platform. Other platforms leave both structures
		/// untouched.
		/// </summary>
		internal void InitializeDialog()
		{
			if (m_fileNameBuffer != IntPtr.Zero) {
				Marshal.FreeHGlobal(m_fileNameBuffer);
				m_fileNameBuffer = IntPtr.Zero;
			}
			if (m_fileTitleBuffer != IntPtr.Zero) {
				Marshal.FreeHGlobal(m_fileTitleBuffer);
				m_fileTitleBuffer = IntPtr.Zero;
			}
			m_fileNameBuffer = Marshal.AllocHGlobal(Marshal.SystemDefaultCharSize * MAX_PATH);
			m_fileTitleBuffer = Marshal.AllocHGlobal(Marshal.SystemDefaultCharSize * MAX_PATH);
			byte[] fileBuffer = new byte[Marshal.SystemDefaultCharSize * (MAX_PATH + 1)];
			for (int i = 0; i < Marshal.SystemDefaultCharSize * (MAX_PATH + 1); i++)
				fileBuffer[i] = 0;
			Marshal.Copy(fileBuffer, 0, m_fileNameBuffer, Marshal.SystemDefaultCharSize * MAX_PATH);
			Marshal.Copy(fileBuffer, 0, m_fileTitleBuffer, Marshal.SystemDefaultCharSize * MAX_PATH);

			// Create flags
			int flags = 0;
			// Several flags are inverted: AddToRecent false, ValidateNames false and
			// DereferenceLinks false each set a flag, and RestoreDirectory true sets
			// OFN_NOCHANGEDIR.
			if (!AddToRecent)
				flags |= (int) GetFileNameFlags.OFN_DONTADDTORECENT;
			if (ShowHelp)
				flags |= (int) GetFileNameFlags.OFN_SHOWHELP;
			if (Sizable)
				flags |= (int) GetFileNameFlags.OFN_ENABLESIZING;
			if (!ValidateNames)
				flags |= (int) GetFileNameFlags.OFN_NOVALIDATE;
			if (CheckFileExists)
				flags |= (int) GetFileNameFlags.OFN_FILEMUSTEXIST;
			if (CheckPathExists)
				flags |= (int) GetFileNameFlags.OFN_PATHMUSTEXIST;
			if (!DereferenceLinks)
				flags |= (int) GetFileNameFlags.OFN_NODEREFERENCELINKS;
			if (RestoreDirectory)
				flags |= (int) GetFileNameFlags.OFN_NOCHANGEDIR;

			// Process filter string to be null separated instead of '|' separated
			string strFilter = String.Empty;
			// The native filter wants null separators and a double null at the end. "A|*.a"
			// becomes "A\0*.a\0", and ToNullTerminate later adds the second null.
			if (Filter != null) {
				strFilter = Filter + "|";
				strFilter = strFilter.Replace('|', '\x00');
			}

			// Set the File Dialog Structure
			switch (Environment.OSVersion.Platform)
			{
				case PlatformID.Win32Windows :
					m_ofn = new OPENFILENAME();
					m_ofn.lStructSize = Marshal.SizeOf(m_ofn);
					// Only the name part is kept, padded with nulls to MAX_PATH so the dialog has
					// room to write; a name of MAX_PATH chars or more is not padded, and the
					// buffer is then exactly its length.
					if (FileName != null && FileName.Trim() != String.Empty) {
						string strFN = Path.GetFileName(FileName);
						if (strFN.Length < MAX_PATH) {
							strFN += new string('\x00', MAX_PATH - strFN.Length);
						}
						m_ofn.lpstrFile = Marshal.StringToHGlobalAuto(strFN);
						m_ofn.nMaxFile = strFN.Length * Marshal.SystemDefaultCharSize;
					}
					else {
						// nMaxFile is the initial buffer size hence it should be
						// sufficient to hold file name
						// lpstrFile initially points to empty string hence it should have
						// atleast nMaxFile no. of nulls
						string strFN = new String('\x00', MAX_PATH);
						m_ofn.lpstrFile = Marshal.StringToHGlobalAuto(strFN);
						m_ofn.nMaxFile = (MAX_PATH) * Marshal.SystemDefaultCharSize;
					}
					if (InitialDirectory != null && InitialDirectory.Trim() != String.Empty) {
						m_ofn.lpstrInitialDir = Marshal.StringToHGlobalAuto(ToNullTerminate(InitialDirectory));
					}
					if (DefaultExt != null && DefaultExt.Trim() != String.Empty) {
						m_ofn.lpstrDefExt = Marshal.StringToHGlobalAuto(ToNullTerminate(DefaultExt));
					}					 
					m_ofn.lpstrFileTitle = m_fileTitleBuffer;
					m_ofn.nMaxFileTitle = MAX_PATH * Marshal.SystemDefaultCharSize;
					// Title is always passed, so a blank title becomes a string of just its
					// terminator.
					m_ofn.lpstrTitle = Marshal.StringToHGlobalAuto(ToNullTerminate(Title));
					if (Filter != null && Filter.Trim() != String.Empty) {
						m_ofn.lpstrFilter = Marshal.StringToHGlobalAuto(ToNullTerminate(strFilter));
					}
                    // Hook, long-name and Explorer-style flags are always added on top of the
                    // property-driven ones, so HookProc receives notifications on every run.
                    m_ofn.Flags = flags | (int) (GetFileNameFlags.OFN_ENABLEHOOK | GetFileNameFlags.OFN_LONGNAMES | GetFileNameFlags.OFN_EXPLORER);
					m_ofn.nFilterIndex = FilterIndex;
					m_ofn.lpfnHook = new HookProcPtr(HookProc);
					break;

				case PlatformID.Win32NT :
					m_ofnNT = new OPENFILENAME_NT();
					m_ofnNT.lStructSize = Marshal.SizeOf(m_ofnNT);
					if (FileName != null && FileName.Trim() != String.Empty) {
						string strFN = Path.GetFileName(FileName);
						if (strFN.Length < MAX_PATH) {
							strFN += new string('\x00', MAX_PATH - strFN.Length);
						}
						m_ofnNT.lpstrFile = Marshal.StringToHGlobalAuto(strFN);
						m_ofnNT.nMaxFile = strFN.Length;
					}
					else {
						// nMaxFile is the initial buffer size hence it should be
						// sufficient to hold file name
						// lpstrFile initially points to empty string hence it should have
						// atleast nMaxFile no. of nulls
						string strFN = new String('\x00', MAX_PATH);
						m_ofnNT.lpstrFile = Marshal.StringToHGlobalAuto(strFN);
						m_ofnNT.nMaxFile = MAX_PATH;
					}
					if (InitialDirectory != null && InitialDirectory.Trim() != String.Empty) {
						m_ofnNT.lpstrInitialDir = Marshal.StringToHGlobalAuto(ToNullTerminate(InitialDirectory));

					}
					if (DefaultExt != null && DefaultExt.Trim() != String.Empty) {
						m_ofnNT.lpstrDefExt = Marshal.StringToHGlobalAuto(ToNullTerminate(DefaultExt));
					}					 
					m_ofnNT.lpstrFileTitle = m_fileTitleBuffer;
					m_ofnNT.nMaxFileTitle = MAX_PATH;
					m_ofnNT.lpstrTitle = Marshal.StringToHGlobalAuto(ToNullTerminate(Title));
					if (Filter != null && Filter.Trim() != String.Empty) {
						m_ofnNT.lpstrFilter = Marshal.StringToHGlobalAuto(ToNullTerminate(strFilter));
					}
                    // Same fixed flags as the Win32Windows branch, so both structures route
                    // notifications to the same hook.
                    m_ofnNT.Flags = flags | (int) (GetFileNameFlags.OFN_ENABLEHOOK | GetFileNameFlags.OFN_LONGNAMES | GetFileNameFlags.OFN_EXPLORER);
					m_ofnNT.nFilterIndex = FilterIndex;
					m_ofnNT.lpfnHook = new HookProcPtr(HookProc);
					if (!ShowPlaceBar)
					{
						// FlagsEx exists only on the NT structure, so ShowPlaceBar has no effect
						// on Win32Windows.
						m_ofnNT.FlagsEx = (int)OpenDialogFlagsEx.OFN_EX_NOPLACESBAR;
					}
					break;
			}
		}

		/// <summary>
		/// Appends exactly one null char; native strings here need it because the marshalled copy
		/// is read up to a null.
		/// </summary>
		private string ToNullTerminate(string str)
		{
			return str + '\x00';
		}
    
		/// <summary>
		/// Restores the values named in the DefaultValue attributes and reallocates zeroed
		/// unmanaged buffers; FilterIndex goes through its setter, and the value 1 passes its
		/// check.
		/// </summary>
		public override void Reset()
		{
			m_strDefExt			= String.Empty;
			m_strFilter			= String.Empty;
			m_strIniDir			= String.Empty;
			m_strFileName		= String.Empty;
			m_strCurDir = String.Empty;
			m_bCheckFileExist	= true;
			m_bCheckPathExist	= true;
			m_bAddToRecent		= true;
			m_bDerefLinks		= true;
			m_bRestoreDir		= false;
			m_bValidateNames	= true;
			m_bSizable			= false;
			m_bShowPlaceBar		= true;
			FilterIndex			= 1;
			m_ctrlCaptions		= new FileDlgControlsCaptions();
			if (m_fileNameBuffer != IntPtr.Zero) {
				Marshal.FreeHGlobal(m_fileNameBuffer);
				m_fileNameBuffer = IntPtr.Zero;
			}
			if (m_fileTitleBuffer != IntPtr.Zero) {
				Marshal.FreeHGlobal(m_fileTitleBuffer);
				m_fileTitleBuffer = IntPtr.Zero;
			}
			m_fileNameBuffer = Marshal.AllocHGlobal(Marshal.SystemDefaultCharSize * MAX_PATH);
			m_fileTitleBuffer = Marshal.AllocHGlobal(Marshal.SystemDefaultCharSize * MAX_PATH);
			byte[] fileBuffer = new byte[Marshal.SystemDefaultCharSize * (MAX_PATH + 1)];
			for (int i = 0; i < Marshal.SystemDefaultCharSize * (MAX_PATH + 1); i++)
				fileBuffer[i] = 0;
			Marshal.Copy(fileBuffer, 0, m_fileNameBuffer, Marshal.SystemDefaultCharSize * MAX_PATH);
			Marshal.Copy(fileBuffer, 0, m_fileTitleBuffer, Marshal.SystemDefaultCharSize * MAX_PATH);
		}

		/// <summary>
		/// Handles the dialog's messages, then hands every message to the base hook. The one
		/// exception is a cancelled FileOk, which returns 1 straight away. The notify code is read
		/// from the OfNotify at lparam, and the live structure is read from its ipOfn pointer.
		/// </summary>
		protected override IntPtr HookProc(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
		{
			OfNotify ofnotify;
			ushort code;
			OPENFILENAME	ofn;
			string[] strsFilter;
			int index;
			string[] strsFilters;
			switch (msg)
			{
				case NativeMethods.WM_NOTIFY:
                    // Panels are re-laid out on every WM_NOTIFY, before the code is examined.
                    FindAndResizePanels(this.Handle);
					IntPtr ptr = lparam;
					ofnotify = (OfNotify)Marshal.PtrToStructure(ptr, typeof(OfNotify));
					code = ofnotify.hdr.code;
					ofn = (OPENFILENAME)Marshal.PtrToStructure(ofnotify.ipOfn, typeof(OPENFILENAME));
					switch (code)
					{
						case NativeMethods.CDN_SHAREVIOLATION:
							OnShareViolation(EventArgs.Empty);
							break;
						case NativeMethods.CDN_FILEOK:
							FileName = Marshal.PtrToStringAuto(ofn.lpstrFile);

							// Select default extension from filter
							if (AddExtension && FileName.Trim() != String.Empty && 
								!Path.HasExtension(FileName)) {
								strsFilter = Filter.Split('|');
								index = (FilterIndex - 1) * 2 + 1;		// Index in filter string
								if (index < strsFilter.Length &&
									strsFilter[index].Trim() != "*.*") {
									strsFilters = strsFilter[index].Split(';');
									if (strsFilters.Length > 0) {
										// Use first extension from filter list
										FileName = 
											Path.ChangeExtension(FileName, Path.GetExtension(strsFilters[0]));
									}
								}
							}
							// FileOk is raised here directly rather than through OnFileOk.
							if (FileOk != null)
							{
								CancelEventArgs e = new CancelEventArgs(false);
								FileOk(this, e);
								if (e.Cancel)
								{
									// On cancel it stores 1 as the dialog's message result and
									// also returns 1, which together make the dialog reject the
									// name and stay open.
									NativeMethods.SetWindowLong(hWnd, 0, 1);
									return new IntPtr(1);
								}
							}
							break;
						case NativeMethods.CDN_FOLDERCHANGE:
							OnFolderChanged(EventArgs.Empty);
							break;
						case NativeMethods.CDN_SELCHANGE:
							// DoSelChange must run first so that SelectionChanged handlers see the
							// new FileNames and CurrentFolder.
							DoSelChange(hWnd, ofnotify);
							OnSelectionChanged(EventArgs.Empty);
							break;
						case NativeMethods.CDN_TYPECHANGE:
							// Goes through the FilterIndex setter, so a value below 1 from the
							// structure would throw inside the hook.
							FilterIndex = ofn.nFilterIndex;
							OnFilterChanged(EventArgs.Empty);
							break;
						case NativeMethods.CDN_INITDONE:
							OnInitDone(EventArgs.Empty);
							break;
					}
					break;
				// hWnd here is the hook's child dialog; its parent is the visible dialog window,
				// which is the one subclassed and queried with CDM_ messages.
				case NativeMethods.WM_INITDIALOG:
					// Create and retain handle of parent of this dialog for internal use.
					// This handle will be used while looking up out of process panels
					this.m_dlgHandle = NativeMethods.GetParent(hWnd);
					this.m_parentListner = new ParentListner(this);
					this.m_parentListner.AssignHandle(m_dlgHandle);
					break;
				// Releases the subclass so the listener no longer receives the parent's messages
				// once the dialog goes away.
				case NativeMethods.WM_DESTROY:
					if(this.m_parentListner != null) this.m_parentListner.ReleaseHandle();
					this.m_parentListner = null;
					break;

			}
			return base.HookProc(hWnd, msg, wparam, lparam);
		}

		///<summary>Occurs when the system has finished arranging the controls in the dialog box.</summary>
		[Description("Occurs when the system has finished arranging the controls in the dialog box.")]
		public event EventHandler InitDone;

		/// <summary>
		/// Raised from the CDN_INITDONE notification in HookProc.
		/// </summary>
		protected virtual void OnInitDone(System.EventArgs e)
		{
			if (InitDone != null)
			{
				InitDone(this, e);
			}
		}

		///<summary>Occurs when the user clicks on the Open or Save button on a file dialog box.</summary>
		[Description("Occurs when the user clicks on the Open or Save button on a file dialog box.")]
		public event CancelEventHandler FileOk;

		/// <summary>
		/// Not virtual; RunFileDialog's handler reaches subscribers through it, after the chosen
		/// file has been copied back.
		/// </summary>
		protected void OnFileOk(CancelEventArgs e)
		{
			if (FileOk != null)
			{
				FileOk(this, e);
			}
		}

		/// <summary>
		/// Shows the framework's file dialog in place of the Win32 one (comdlg32 and its hook do
		/// not exist under Mono): the settings go in, its FileOk is raised as this FileOk with the
		/// chosen file already copied back, and the result is copied back on OK.
		/// </summary>
		protected bool RunFileDialog(FileDialog dlg, IntPtr hwndOwner)
		{
			// A blank Title is not copied, so the framework dialog keeps its own default caption.
			if (Title != null && Title.Trim() != String.Empty)
			{
				dlg.Title = Title;
			}
			dlg.Filter = Filter;
			dlg.FilterIndex = FilterIndex;
			dlg.InitialDirectory = InitialDirectory;
			dlg.FileName = FileName;
			dlg.CheckFileExists = CheckFileExists;
			dlg.CheckPathExists = CheckPathExists;
			dlg.DefaultExt = DefaultExt;
			dlg.AddExtension = AddExtension;
			dlg.RestoreDirectory = RestoreDirectory;
			dlg.FileOk += new CancelEventHandler(this.InnerFileOk);
			// Any result other than OK returns false; FileName may still have changed if
			// InnerFileOk ran before a cancel.
			if (dlg.ShowDialog(Control.FromHandle(hwndOwner)) != DialogResult.OK)
			{
				return false;
			}
			CopyResult(dlg);
			return true;
		}

		/// <summary>
		/// Copies the selection before raising FileOk so handlers can read FileName and FileNames;
		/// a handler that cancels leaves those copied values in place.
		/// </summary>
		private void InnerFileOk(object sender, CancelEventArgs e)
		{
			CopyResult((FileDialog)sender);
			OnFileOk(e);
		}

		/// <summary>
		/// Writes the fields directly, so FilterIndex is taken from the framework dialog without
		/// its setter's check.
		/// </summary>
		private void CopyResult(FileDialog dlg)
		{
			m_strFileName = dlg.FileName;
			m_strFileNames = dlg.FileNames;
			m_nFilterIndex = dlg.FilterIndex;
		}

		///<summary>Occurs when the user clicks the OK button and a network sharing violation occurs for the selected file.</summary>
		[Description("Occurs when the user clicks the OK button and a network sharing violation occurs for the selected file.")]
		public event EventHandler ShareViolation;

		protected virtual void OnShareViolation(EventArgs e)
		{
			if (ShareViolation != null)
			{
				ShareViolation(this, e);
			}
		}

		///<summary>Occurs when currently selected folder has changed.</summary>
		[Description("Occurs when currently selected folder has changed.")]
		public event EventHandler FolderChanged;

		/// <summary>
		/// Refreshes CurrentFolder with the same two-step length-then-text query as DoSelChange,
		/// but only once WM_INITDIALOG has set m_dlgHandle. An override that skips base loses that
		/// refresh.
		/// </summary>
		protected virtual void OnFolderChanged(EventArgs e)
		{
			if (m_dlgHandle != IntPtr.Zero)
			{
				// Get current folder			
				uint nDirCount = NativeMethods.SendMessage(m_dlgHandle, 
					CommonDlgMessages.CDM_GETFOLDERPATH, 0, IntPtr.Zero);
					// Get the current length of chars in the folder buffer
				StringBuilder sbDir = new StringBuilder(Convert.ToInt32(nDirCount + 1)); 
				NativeMethods.SendMessage(m_dlgHandle, 
					CommonDlgMessages.CDM_GETFOLDERPATH, nDirCount, sbDir);
					// Get the current folder buffer
				m_strCurDir      = sbDir.ToString();
			}
			if (FolderChanged != null)
			{
				FolderChanged(this, e);
			}
		}

		///<summary>Occurs when the selection changes in the list box that displays the contents of the currently opened folder or directory.</summary>
		[Description("Occurs when the selection changes in the list box that displays the contents of the currently opened folder or directory.")]
		public event EventHandler SelectionChanged;

		protected virtual void OnSelectionChanged(EventArgs e)
		{
			if (SelectionChanged != null)
			{
				SelectionChanged(this, e);
			}
		}

		///<summary>Occurs when selected filter in file type combobox is changed.</summary>
		[Description("Occurs when selected filter in file type combobox is changed.")]
		public event EventHandler FilterChanged;

		protected virtual void OnFilterChanged(EventArgs e)
		{
			if (FilterChanged != null) 
			{
				FilterChanged(this, e);
			}
		}
   
		/// <summary>
		/// Releases the file dialog box.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The base dispose runs first; the buffers are then freed only if not yet zero, so
			// repeated calls free nothing twice.
			base.Dispose (disposing);
			if (m_fileNameBuffer != IntPtr.Zero) {
				Marshal.FreeHGlobal(m_fileNameBuffer);
				m_fileNameBuffer = IntPtr.Zero;
			}
			if (m_fileTitleBuffer != IntPtr.Zero) {
				Marshal.FreeHGlobal(m_fileTitleBuffer);
				m_fileTitleBuffer = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Sends each non-blank caption from m_ctrlCaptions to the control ID paired with it; blank
		/// captions leave the dialog's own text. Every caption property must be non-null, because
		/// Trim is called on each.
		/// </summary>
		protected override bool SetCaptions(Hashtable captions)
		{
			if (m_ctrlCaptions == null)
				return false;
			IntPtr hWnd = m_dlgHandle;
			IntPtr lparam = IntPtr.Zero;
			if (m_ctrlCaptions != null && m_ctrlCaptions.OKButton.Trim() != String.Empty)
			{
				lparam = Marshal.StringToHGlobalAuto(m_ctrlCaptions.OKButton);
				NativeMethods.SendMessage(hWnd, CommonDlgMessages.CDM_SETCONTROLTEXT, 1, lparam);
			}
			if (m_ctrlCaptions.CancelButton.Trim() != String.Empty)
			{
				lparam = Marshal.StringToHGlobalAuto(m_ctrlCaptions.CancelButton);
				NativeMethods.SendMessage(hWnd, CommonDlgMessages.CDM_SETCONTROLTEXT, 2, lparam);
			}
			if (m_ctrlCaptions.ReadOnly.Trim() != String.Empty)
			{
				lparam = Marshal.StringToHGlobalAuto(m_ctrlCaptions.ReadOnly);
				NativeMethods.SendMessage(hWnd, CommonDlgMessages.CDM_SETCONTROLTEXT, 1040, lparam);
			}
			if (m_ctrlCaptions.HelpButton.Trim() != String.Empty)
			{
				lparam = Marshal.StringToHGlobalAuto(m_ctrlCaptions.HelpButton);
				NativeMethods.SendMessage(hWnd, CommonDlgMessages.CDM_SETCONTROLTEXT, 1038, lparam);
			}
			if (m_ctrlCaptions.TypeOfFiles.Trim() != String.Empty)
			{
				lparam = Marshal.StringToHGlobalAuto(m_ctrlCaptions.TypeOfFiles);
				NativeMethods.SendMessage(hWnd, CommonDlgMessages.CDM_SETCONTROLTEXT, 1089, lparam);
			}
			if (m_ctrlCaptions.FileName.Trim() != String.Empty)
			{
				lparam = Marshal.StringToHGlobalAuto(m_ctrlCaptions.FileName);
				NativeMethods.SendMessage(hWnd, CommonDlgMessages.CDM_SETCONTROLTEXT, 1090, lparam);
			}
			if (m_ctrlCaptions.LookIn.Trim() != String.Empty)
			{
				lparam = Marshal.StringToHGlobalAuto(m_ctrlCaptions.LookIn);
				NativeMethods.SendMessage(hWnd, CommonDlgMessages.CDM_SETCONTROLTEXT, 1091, lparam);
			}
			return true;
		}

		/// <summary>
		/// Returns false when there is no handle or it is no longer a window; otherwise it returns
		/// EndDialog's own result.
		/// </summary>
		public override bool CloseDialog()
		{
			return (Handle != IntPtr.Zero && NativeMethods.IsWindow(Handle) &&
				NativeMethods.EndDialog(Handle, 0x00000003));
		}

		/// <summary>
		/// Subclasses the visible dialog window. Sizing and notify messages trigger a panel
		/// re-layout, and the two custom messages go to HookProc instead of default processing. All
		/// other messages go to the default window procedure.
		/// </summary>
		internal class ParentListner : NativeWindow
		{
			  private const int WM_SIZING = 0x0214;
			  /// <summary>
			  /// Both custom values sit above WM_USER (0x0400), so they cannot clash with system
			  /// messages.
			  /// </summary>
			  private const int WM_CUSTOM_FIRST = 0x0400 + 1000;
			  private const int WM_CUSTOM_SECOND = 0x0400 + 1001;
			  private ExCommonDialog m_dlg = null;
			  public ParentListner(ExCommonDialog dlg) { m_dlg = dlg; }
			  protected override void WndProc(ref Message m)
			  {
                  if ((m.Msg == WM_SIZING || m.Msg == NativeMethods.WM_NOTIFY))
                  {
                      m_dlg.FindAndResizePanels(this.m_dlg.Handle);
                  }
				  
			      // A forwarded custom message does not reach base.WndProc; HookProc alone handles
			      // it.
			      if(m.Msg != WM_CUSTOM_FIRST && m.Msg != WM_CUSTOM_SECOND)
			      {
					  base.WndProc(ref m);
					  return;
			      }
			      ((ExFileDialog)m_dlg).HookProc(base.Handle, m.Msg, m.WParam, m.LParam);
			  }
		}

		#endregion
	}
}
