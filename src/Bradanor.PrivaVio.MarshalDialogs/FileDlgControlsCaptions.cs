// FileDlgControlsCaptions: the texts that ExFileDialog.SetCaptions puts on the standard controls
// of the file dialog; a blank text leaves the control's own caption.
using System;
using System.ComponentModel;

namespace Bradanor.PrivaVio.MarshalDialogs
{
	/// <summary>
	/// Captions of the file dialog's controls. The constructor takes them in the dialog's reading
	/// order: the "Look in" label, the "File name" label, the OK button, the "Files of type"
	/// label, the Cancel button, the Help button and the read-only check box.
	/// </summary>
	public class FileDlgControlsCaptions
	{
		#region Fields

		private string m_strLookIn       = string.Empty;
		private string m_strFileName     = string.Empty;
		private string m_strOKButton     = string.Empty;
		private string m_strTypeOfFiles  = string.Empty;
		private string m_strCancelButton = string.Empty;
		private string m_strHelpButton   = string.Empty;
		private string m_strReadOnly     = string.Empty;

		#endregion

		#region Constructors

		public FileDlgControlsCaptions()
		{
		}

		public FileDlgControlsCaptions(
			string lookIn,
			string fileName,
			string okButton,
			string typeOfFiles,
			string cancelButton,
			string helpButton,
			string readOnly)
		{
			m_strLookIn       = lookIn;
			m_strFileName     = fileName;
			m_strOKButton     = okButton;
			m_strTypeOfFiles  = typeOfFiles;
			m_strCancelButton = cancelButton;
			m_strHelpButton   = helpButton;
			m_strReadOnly     = readOnly;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Caption of the "Look in" label (control 1091).
		/// </summary>
		[DefaultValue("")]
		public string LookIn
		{
			get { return m_strLookIn; }
			set { m_strLookIn = value; }
		}

		/// <summary>
		/// Caption of the "File name" label (control 1090).
		/// </summary>
		[DefaultValue("")]
		public string FileName
		{
			get { return m_strFileName; }
			set { m_strFileName = value; }
		}

		/// <summary>
		/// Caption of the OK (Open / Save) button (control 1).
		/// </summary>
		[DefaultValue("")]
		public string OKButton
		{
			get { return m_strOKButton; }
			set { m_strOKButton = value; }
		}

		/// <summary>
		/// Caption of the "Files of type" label (control 1089).
		/// </summary>
		[DefaultValue("")]
		public string TypeOfFiles
		{
			get { return m_strTypeOfFiles; }
			set { m_strTypeOfFiles = value; }
		}

		/// <summary>
		/// Caption of the Cancel button (control 2).
		/// </summary>
		[DefaultValue("")]
		public string CancelButton
		{
			get { return m_strCancelButton; }
			set { m_strCancelButton = value; }
		}

		/// <summary>
		/// Caption of the Help button (control 1038).
		/// </summary>
		[DefaultValue("")]
		public string HelpButton
		{
			get { return m_strHelpButton; }
			set { m_strHelpButton = value; }
		}

		/// <summary>
		/// Caption of the read-only check box (control 1040).
		/// </summary>
		[DefaultValue("")]
		public string ReadOnly
		{
			get { return m_strReadOnly; }
			set { m_strReadOnly = value; }
		}

		#endregion
	}
}
