namespace PrivaVio
{
	/// <summary>
	/// The activation dialog's strings and buttons, each read from its language file as the
	/// XmlNodes member of the same number.
	/// </summary>
	public enum Unions
	{
		DialogCaption,
		TitleLabel,
		HDLabel,
		ActLabel,
		BtnRegister,
		BtnCancel,
		BtnGetCode,
		ResultDlg,
		ErrorDlg,
		FileErrorDlg
	}
}
