using System;
using System.Resources;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using Bradanor.PrivaVio;
using Bradanor.PrivaVio.IO;


namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// class for Dialog box that show Confirm info,Error info.
	/// </summary>
	public class MessageShower
	{
		#region Constructor sector
		public MessageShower()
		{
		}
		#endregion

		#region Show method

		#region Special purpose show methods
		/// <summary>
		/// construct a MessageBox that has a warning icon
		/// </summary>
		/// <param name="node">xml node key of warning message</param>
		/// <returns></returns>
		static public DialogResult ShowWarningOK(XmlNodes node)
		{
			// Unlike ShowInformYesNo1(XmlNodes), this overload does not check Localizer.Instance
			// for null first.
			return ShowWarningOK(Localizer.Instance.GetString(node));
		}
		/// <summary>
		/// construct a MessageBox that has a warning icon
		/// </summary>
		/// <param name="message">warning message for box</param>
		/// <returns></returns>
		static public DialogResult ShowWarningOK(String message)
		{
			// With no work area or a host form that is not IActionNotify, nothing is shown and
			// Abort is returned. Callers must not read Abort as the user's choice.
			if( WorkArea.Instance !=null)
			{
				Form f = WorkArea.Instance.FindForm();
				if ( f is IActionNotify)
					return ((IActionNotify)f).ShowMessage(message,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			return DialogResult.Abort;
		}
		/// <summary>
		/// construct a MessageBox that has a warning icon and OK/CANCEL buttons
		/// </summary>
		/// <param name="message">warning message for box</param>
		/// <returns></returns>
		static public DialogResult ShowWarningOKCancel(String message)
		{
			if( WorkArea.Instance !=null)
			{
				Form f = WorkArea.Instance.FindForm();
				if ( f is IActionNotify)
					return ((IActionNotify)f).ShowMessage(message,MessageBoxButtons.OKCancel,MessageBoxIcon.Warning);
			}
			return DialogResult.Abort;
		}
		/// <summary>
		/// construct a MessageBox that has a warning icon and yes/no buttons
		/// </summary>
		/// <param name="message">warning message for box</param>
		/// <returns></returns>
		static public DialogResult ShowWarningYesNo1(String message)
		{
			if( WorkArea.Instance !=null)
			{
				Form f = WorkArea.Instance.FindForm();
				if ( f is IActionNotify)
					return ((IActionNotify)f).ShowMessage(message,MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			}
			return DialogResult.Abort;
		}
		/// <summary>
		/// construct a MessageBox that has a warning icon and yes/no buttons
		/// </summary>
		/// <param name="message">warning message for box</param>
		/// <returns></returns>
		static public DialogResult ShowWarningYesNo2(String message)
		{
			if( WorkArea.Instance !=null)
			{
				Form f = WorkArea.Instance.FindForm();
				if ( f is IActionNotify)
					return ((IActionNotify)f).ShowMessage(message,MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			}
			return DialogResult.Abort;
		}
		
		/// <summary>
		/// construct a MessageBox that has a Blue information Circular icon and YES/NO buttons
		/// </summary>
		/// <param name="message">warning message for blue information box</param>
		/// <returns></returns>
		static public DialogResult ShowInformYesNo1(String message)
		{
			if( WorkArea.Instance !=null)
			{
				Form f = WorkArea.Instance.FindForm();
				if ( f is IActionNotify)
					return ((IActionNotify)f).ShowMessage(message,MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk);
			}
			return DialogResult.Abort;
		}
		/// <summary>
		/// construct a MessageBox that has a Blue information Circular icon and YES/NO buttons
		/// </summary>
		/// <param name="node">xml node key of information message</param>
		/// <returns></returns>
		static public DialogResult ShowInformYesNo1(XmlNodes node)
		{
			// Returns Abort without showing anything when no localizer exists yet.
			if(Localizer.Instance != null)
				return ShowInformYesNo1(Localizer.Instance.GetString(node));
			return DialogResult.Abort;
		}
		/// <summary>
		/// construct a MessageBox that has a confirm icon and YES/NO buttons
		/// </summary>
		/// <param name="message">warning message for confirm box</param>
		/// <returns></returns>
		static public DialogResult ShowConfirmYesNo1(String message)
		{
			if( WorkArea.Instance !=null)
			{
				Form f = WorkArea.Instance.FindForm();
				if ( f is IActionNotify)
					return ((IActionNotify)f).ShowMessage(message,MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			}
			return DialogResult.Abort;
		}

		/// <summary>
		/// construct a MessageBox that has Question icon icons
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		static public DialogResult ShowConfirmYesNo2(String message)
		{
			if( WorkArea.Instance !=null)
			{
				Form f = WorkArea.Instance.FindForm();
				if ( f is IActionNotify)
					return ((IActionNotify)f).ShowMessage(message,MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			}
			return DialogResult.Abort;
		}
		/// <summary>
		/// construct a MessageBox that has a Blue information Circular icon
		/// </summary>
		/// <param name="message">warning message for blue information box</param>
		/// <returns></returns>
		static public DialogResult ShowInformOK(String message)
		{
			if( WorkArea.Instance !=null)
			{
				Form f = WorkArea.Instance.FindForm();
				if ( f is IActionNotify)
					return ((IActionNotify)f).ShowMessage(message,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			}
			return DialogResult.Abort;
		}
		/// <summary>
		/// Dereferences Localizer.Instance directly, so it relies on the localizer having been
		/// created.
		/// </summary>
		static public DialogResult ShowInformOK(XmlNodes node)
		{
			return ShowInformOK(Localizer.Instance.GetString(node));
		}
		static public DialogResult ShowWarningYesNo1(XmlNodes node)
		{
			return ShowWarningYesNo1(Localizer.Instance.GetString(node));
		}
		/// <summary>
		/// Three outcomes: Yes, No or Cancel, plus Abort when no host form can show the box.
		/// </summary>
		static public DialogResult ShowWarningYesNoCancel(String message)
		{
			if( WorkArea.Instance !=null)
			{
				Form f = WorkArea.Instance.FindForm();
				if ( f is IActionNotify)
					return ((IActionNotify)f).ShowMessage(message,MessageBoxButtons.YesNoCancel,MessageBoxIcon.Warning);
			}
			return DialogResult.Abort;
		}
		static public DialogResult ShowWarningYesNoCancel(XmlNodes node)
		{
			return ShowWarningYesNoCancel(Localizer.Instance.GetString(node));
		}

		/// <summary>
		/// MessageBoxIcon.Hand is the stop/error icon in Windows Forms.
		/// </summary>
		static public DialogResult ShowError(String message)
		{
			if( WorkArea.Instance !=null)
			{
				Form f = WorkArea.Instance.FindForm();
				if ( f is IActionNotify)
					return ((IActionNotify)f).ShowMessage(message,MessageBoxButtons.OK,MessageBoxIcon.Hand);
			}
			return DialogResult.Abort;

		}
		/// <summary>
		/// Passes the node on to the host form instead of resolving it here, so text lookup is up
		/// to the IActionNotify implementation.
		/// </summary>
		static public DialogResult ShowError(XmlNodes node)
		{
			if( WorkArea.Instance !=null)
			{
				Form f = WorkArea.Instance.FindForm();
				if ( f is IActionNotify)
					return ((IActionNotify)f).ShowMessage(node,MessageBoxButtons.OK,MessageBoxIcon.Hand);
			}
			return DialogResult.Abort;

		}

		#endregion
		
		#endregion

	}
}
