using System;
using System.Windows.Forms;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Core{
    /// <summary>
    /// Summary description for IActionNotify.
    /// </summary>
    public interface IActionNotify : IHintNotify
    {
        /// <summary>
        /// show hint and status of some workflows
        /// </summary>
        /// <param name="hint"> shown hint</param>
        void ShowHint(String hint);
        /// <summary>
        /// show a message dialog with specified buttons and icons
        /// </summary>
        /// <param name="node">message id</param>
        /// <param name="btns">button set of message box</param>
        /// <param name="icons">icon set of message box</param>
        /// <returns>DialogResult info of message box's closed</returns>
        DialogResult ShowMessage(XmlNodes node,MessageBoxButtons btns,MessageBoxIcon icons);
        /// <summary>
        /// Same dialog as the XmlNodes overload, but the text is shown as given, with no lookup.
        /// </summary>
        DialogResult ShowMessage(String msg,MessageBoxButtons btns,MessageBoxIcon icons);
        /// <summary>
        /// Hide hint
        /// </summary>
        void HideHint();

        /// <summary>
        /// Callers pass the view and button ids as plain ints; the implementation decides how to
        /// read them.
        /// </summary>
        void SwitchView(int viewId);
        void DoToolbarClick(int btn);
        void SetButtonPush(int btn);
    }
}
