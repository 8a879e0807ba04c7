/*
 * Holds the fields of the Win32 COMBOBOXINFO structure: the item and button rectangles, the button
 * state, and the handles of the combo box and its edit and list windows.
 */
using System;

namespace Bradanor.PrivaVio.Core{
    public struct ComboBoxInfo
    {
        public int cbSize;
        public RECT rcItem;
        public RECT rcButton;
        public IntPtr stateButton;
        public IntPtr hwndCombo;
        public IntPtr hwndEdit;
        public IntPtr hwndList;
    }
}
