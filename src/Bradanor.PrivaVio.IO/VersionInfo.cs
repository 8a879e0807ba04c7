/*
 * Project file check result: LoadProject100 needs OldVersion, LoadProject102 needs NewVersion.
 */
using Microsoft.Win32;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.IO
{
	#region STRUCTURES

	public enum VersionInfo : int
	{
		NewVersion = 0,
		OldVersion,
		BadVersion,
		NotExist
	}
	

	#endregion
}
