/*
 * Lets a grid cell's combo box, as text is typed, mark the current cell dirty and select the item
 * whose text matches ignoring case. Private members of ComboBox are looked up by reflection and
 * cached. Where they are absent, it uses the text it recorded itself and a helper method instead.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace DataLib
{
    public class DataGridViewComboBoxEditingControl : System.Windows.Forms.DataGridViewComboBoxEditingControl
    {
        FieldInfo _lastTextChangedValue;
        string _lastText;
        MethodInfo _findStringIgnoreCase;
        public DataGridViewComboBoxEditingControl()
        {
            this.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
        }

        string LastTextChangedValue
        {
            get
            {
                // If the field is absent, the cache stays null, so the lookup runs again on every
                // read.
                if (_lastTextChangedValue == null) _lastTextChangedValue = typeof(System.Windows.Forms.ComboBox).GetField("lastTextChangedValue", BindingFlags.Instance | BindingFlags.NonPublic);
                // Mono's ComboBox has no such field: the text of the previous OnTextChanged is kept instead.
                return _lastTextChangedValue == null ? _lastText : (string)_lastTextChangedValue.GetValue(this);
            }
        }

        public int FindStringIgnoreCase(string text)
        {
            if (_findStringIgnoreCase == null)
                _findStringIgnoreCase = typeof(System.Windows.Forms.ComboBox).GetMethod("FindStringIgnoreCase", BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(String) }, null);
            if (_findStringIgnoreCase == null) // Mono's ComboBox has no such method
                return WinFormsExtension.DataGridViewComboBoxEditingControl.FindStringIgnoreCase(this, text);
            return (int)_findStringIgnoreCase.Invoke(this, new object[] { text });
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Read before the base handler runs, so the comparison uses the text from before this
            // change.
            String lastTextChanged = LastTextChangedValue;
            base.OnTextChanged(e);
            String currentText = _lastText = this.Text;

            // A change of case only, such as "abc" to "ABC", neither dirties the cell nor changes
            // the selection.
            if (String.Compare(currentText, lastTextChanged, StringComparison.OrdinalIgnoreCase) == 0)
                return;

            EditingControlDataGridView.NotifyCurrentCellDirty(true);

            int index = FindStringIgnoreCase(currentText);
            // An index of -1 means no item matched, and the current selection is kept.
            if (index != this.SelectedIndex && index != -1)
                this.SelectedIndex = index;
        }
    }
}
