/*
 * Declares connection state bits, the outcomes of a scan job, and IOHandler, whose Done method
 * fits a completion event handler and latches IsComplete so the caller can check whether the work
 * has finished.
 */
using System;
using System.Management;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.IO
{
	[Flags]
	internal enum InternetConnectionState : int
	{
		INTERNET_CONNECTION_MODEM			= 0x1,
		INTERNET_CONNECTION_LAN				= 0x2,
		INTERNET_CONNECTION_PROXY			= 0x4,
		INTERNET_RAS_INSTALLED				= 0x10,
		INTERNET_CONNECTION_OFFLINE			= 0x20,
		INTERNET_CONNECTION_CONFIGURED		= 0x40,
	}

	public enum ScanResult:int
	{
		Success = 0x01,
		UserCancelled = 0x02,
		DeviceBusy = 0x03,
		/// <summary>
		/// Any other refusal of the scanner (ProjectPanel's scan job).
		/// </summary>
		Failure = 0x04
	}

	public class IOHandler
	{
		/// <summary>
		/// Only Done sets it, and nothing in this class clears it.
		/// </summary>
		private bool m_isComplete;
		public void Done(object sender, CompletedEventArgs e)
		{
			m_isComplete = true;
		}
		
		public bool IsComplete
		{
			get
			{
				return m_isComplete;
			}
		}
	}
}
