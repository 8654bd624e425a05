using System;

namespace DataLib
{
    public class DataGridViewComboBoxCell : WinFormsExtension.DataGridViewComboBoxCell
    {
        /// <summary>
        /// Makes the grid edit this cell with the case-insensitive DataGridViewComboBoxEditingControl.
        /// </summary>
        public override Type EditType
        {
            get
            {
                return typeof(DataGridViewComboBoxEditingControl);
            }
        }
    }
}
