using System;
using System.Collections;
using Bradanor.PrivaVio.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms.Design;
namespace Bradanor.PrivaVio.Gui
{
    /// <summary>
    /// This is a designer for CustomTabControl which is a tab control with custom
    /// header drawing capabilities.
    /// </summary>
    /// <remarks>
    /// Here we have to override a few things to make the designer behave. One thing is 
    /// to remove a few undesired properties from properties grid.
    /// The other issue is to handle mouse clicks on the header image buttons.
    /// We are handling WM_LBUTTONUP message and checking which button has been clicked.
    /// If there is one clicked we are running its click event.
    /// </remarks>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    internal class CustomTabControlDesigner : ParentControlDesigner
    {
        #region Constructor

        public CustomTabControlDesigner()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Runs after the base filter so the four entries it removes are gone from the final set;
        /// removing a name that is not present leaves the dictionary unchanged.
        /// </summary>
        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties( properties );
            // Remove unused properties.
            // This properties will not appear in designer's property grid.
            properties.Remove( "BorderStyle" );
            properties.Remove( "Cursor" );
            properties.Remove( "Tag" );
            properties.Remove( "SelectedIndex" );
        }

        protected override void WndProc(ref Message m)
        {
            // 0x0202 is WM_LBUTTONUP, so a button fires on release, not on press.
            if (m.Msg == 0x0202) // Check for left button release message.
            {
                // LParam packs the client x in its low 16 bits and y in its high 16 bits; this
                // Point constructor splits them the same way, so the result is in the tab
                // control's client coordinates, as Bounds is.
                Point pos = new Point( m.LParam.ToInt32() ); // Get mouse cursor position.
                // Loop through the controls collection of the target tab control.
                foreach (Control c in Control.Controls)
                {
                    // Only SkinButton children are tested; other child controls under the cursor
                    // get no click.
                    if (c is SkinButton) // We found a button
                    {
                        if (c.Bounds.Contains( pos )) // Check if mouse cursor entered into a buttons area.
                        {
                            (( Button )c).PerformClick(); // We found the clicked button. Perform the click event.
                            // Only the first matching button is clicked, so overlapping buttons
                            // never fire twice.
                            break; // No need to continue loop.
                        }
                    }
                }
            }
            // The base handler still runs after a click, so the designer keeps its normal
            // selection and drag behaviour.
            base.WndProc (ref m);
        }

        /// <summary>
        /// This is to visualize hand cursor when mouse cursor is over an active button.
        /// </summary>
        /// <remarks>
        /// Here we are determining which control current mouse cursor is currently hovering.
        /// If its a button we'll assign a hand cursor, else we'll assign a size all cursor.
        /// </remarks>
        protected override void OnSetCursor()
        {
            // Runs first so that the cursor chosen below replaces whatever the base set.
            base.OnSetCursor();
            // Get the mouse position related to the control.
            Point pos = Control.PointToClient( Cursor.Position ); 
            // Get the control which mouse pointer currently hovering.
            Control hover = Control.GetChildAtPoint( pos );
            // Any Button child counts here, a wider test than the SkinButton test used for clicks.
            if (hover is Button)
            {  
                Cursor.Current = HMCursors.HandCursor; // Assing hand cursor.
            }
            else // Make sure default cursor is visible.
            {
                Cursor.Current = HMCursors.SizeAllCursor;
            } 
        }

        #endregion
    }
}
