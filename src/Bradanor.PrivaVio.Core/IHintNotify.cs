using System;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// Define the interface of showing out some hints.
	/// </summary>
	public interface IHintNotify
	{
		/// <summary>
		/// Display a hint <see cref="System.String"/> object.
		/// </summary>
		/// <param name="hint">The hint to be displayed</param>
		void ShowHint(string hint);
		/// <summary>
		/// Hide the <see cref="System.String"/> object.
		/// </summary>
		void HideHint();
	}
}
