/*
 * Event data for a filter change, with flags for a changed color type or changed parameters and a
 * list of user parameters.
 */
using System;
using System.Collections;
using System.Drawing.Imaging;
using System.Drawing.Design;


using Bradanor.PrivaVio;
using Microsoft.Win32;




namespace Bradanor.PrivaVio.Tools {
    #region evendargs
    public class FilterChangedEventArgs : EventArgs {
        public bool ColorTypeChanged;
        public bool ParamChanged;

        public ArrayList UserParams;

        public FilterChangedEventArgs() {
            UserParams = new ArrayList();
        }

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so later edits to that list show
        /// through UserParams.
        /// </summary>
        public FilterChangedEventArgs(ArrayList lst) {
            UserParams = lst;
        }
    }
    #endregion
}
