/*
 * Dialog for editing paired float columns plus one positive scalar, Tau. The grid's
 * CellValueNeeded reads from _tempList and _valueList, CellValuePushed writes back, and the add
 * and delete row handlers keep both lists the same length. Row validation checks each row against
 * the row above, cell validation rejects text that does not parse and non-positive column 1
 * values, and OK re-checks Tau before closing. Cancel turns validation off so the dialog can close
 * without tripping any of these checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using WinFormsExtension;
using MessageBox = WinFormsExtension.MessageBox;


namespace DataLib
{
    public partial class DiagramEditForm : Form
    {
        /// <summary>
        /// Column 0 data, index-aligned with _valueList: entry i of each list is data row i.
        /// </summary>
        readonly List<float> _tempList;

        readonly List<float> _valueList;

        /// <summary>
        /// Holds the last Tau that was set or parsed from the text box.
        /// </summary>
        float _tau;

        public DiagramEditForm( int initialArraySize, int initialRowIndex, bool pasteOnLoad )
        {
            _tempList = new List<float>( initialArraySize );
            _valueList = new List<float>( initialArraySize );
            InitializeComponent();
            _dataGridView.Columns[0].ValueType = typeof( float );
            _dataGridView.Columns[1].ValueType = typeof( float );
            // The lists start empty with only capacity reserved, so Count stays 0 until the caller
            // fills TempList and ValueList; the extra row covers the grid's new-row slot, e.g.
            // size 5 gives 6 rows.
            _dataGridView.RowCount = initialArraySize + 1;
            // A start row is kept only when pasting on load and the index lies inside the data;
            // for example, index 7 with size 5 gives -1, meaning the current cell is left alone.
            InitialRowIndex = initialRowIndex < initialArraySize & pasteOnLoad ? initialRowIndex : -1;
            PasteOnLoad = pasteOnLoad;
            // Stays true until Cancel is clicked.
            PerformValidation = true;
        }

        bool PerformValidation
        {
            get;
            set;
        }

        int InitialRowIndex
        {
            get;
        }

        bool PasteOnLoad
        {
            get;
        }

        public string DataName
        {
            set
            {
                _dataGridView.Columns[1].HeaderText = value;
                Text = string.Format( Properties.Resources.DiagramEditFormDataName, value );
            }
        }

        public float Tau
        {
            get { return _tau; }
            set
            {
                _tau = value;
                _textBox1.Text = _tau.ToString( CultureInfo.CurrentCulture );
            }
        }

        public List<float> TempList
        {
            get { return _tempList; }
        }

        public List<float> ValueList
        {
            get { return _valueList; }
        }

        public int Count
        {
            get
            {
                return _tempList.Count;
            }
        }

        protected override void OnLoad( EventArgs e )
        {
            // The current cell is set before pasting, so the paste sees it as the current
            // position.
            if ( -1 < InitialRowIndex )
                _dataGridView.CurrentCell = _dataGridView[0, InitialRowIndex];
            if ( PasteOnLoad )
                _dataGridView.PasteTable();
            base.OnLoad( e );
        }

        void OnCellValueNeeded( object sender, DataGridViewCellValueEventArgs e )
        {
            // Rows at or past Count, such as the new-row slot, show 0.
            if ( Count <= e.RowIndex )
                e.Value = 0f;
            else
                e.Value = e.ColumnIndex == 0 ? _tempList[e.RowIndex] : _valueList[e.RowIndex];
        }

        void OnCellValuePushed( object sender, DataGridViewCellValueEventArgs e )
        {
            // The cast relies on both columns having ValueType float, which the constructor sets.
            if ( e.ColumnIndex == 0 )
                _tempList[e.RowIndex] = (float)e.Value;
            else
                _valueList[e.RowIndex] = (float)e.Value;
        }

        void OnRowValidating( object sender, DataGridViewCellCancelEventArgs e )
        {
            // Row 0 has no row above it and rows at or past Count hold no data, so neither is
            // checked.
            if ( !( 0 < e.RowIndex && e.RowIndex < Count && PerformValidation ) )
                return;
            int errorColumnIndex;
            float temp1 = (float)_dataGridView.Rows[e.RowIndex - 1].Cells[0].Value;
            float temp2 = (float)_dataGridView.Rows[e.RowIndex].Cells[0].Value;
            float value1 = (float)_dataGridView.Rows[e.RowIndex - 1].Cells[1].Value;
            float value2 = (float)_dataGridView.Rows[e.RowIndex].Cells[1].Value;
            // Column 0 must rise strictly and column 1 must not rise: temps 10 then 10 flag column
            // 0, while temps 10 then 20 with values 5 then 6 flag column 1.
            if ( temp2 <= temp1 )
                errorColumnIndex = 0;
            else if ( value1 < value2 )
                errorColumnIndex = 1;
            else
                return;
            MessageBox.Show( string.Format( errorColumnIndex == 0 ? Properties.Resources.ValuesShouldBeAscending : Properties.Resources.ValuesShouldBeDescending, _dataGridView.Columns[errorColumnIndex].HeaderText ) );
            _dataGridView.CurrentCell = _dataGridView.Rows[e.RowIndex].Cells[errorColumnIndex];
            // Cancelling keeps the user on the bad row, whose offending cell was just made
            // current.
            e.Cancel = true;
        }

        void OnUserAddedRow( object sender, DataGridViewRowEventArgs e )
        {
            // A new row gets zero entries in both lists so their indexes stay aligned with the
            // grid rows.
            _tempList.Add( 0f );
            _valueList.Add( 0f );
        }

        void OnUserDeletingRow( object sender, DataGridViewRowCancelEventArgs e )
        {
            var rowIndex = e.Row.Index;
            // An index past the data is clamped to the last item; with Count 3, deleting row 3
            // removes item 2.
            if ( Count <= rowIndex )
                rowIndex = Count - 1;
            _tempList.RemoveAt( rowIndex );
            _valueList.RemoveAt( rowIndex );
        }

        protected override bool ProcessDialogKey( Keys keyData )
        {
            // Escape returns false while the grid has focus or an editor is open, so it does not
            // trigger the dialog's Cancel button; all other keys go to base handling.
            return ( keyData != Keys.Escape || !_dataGridView.Focused && _dataGridView.EditingControl == null )
                && base.ProcessDialogKey( keyData );
        }

        void OnCellValidating( object sender, DataGridViewCellValidatingEventArgs e )
        {
            // Checks run only on typed edits, not while Cancel is closing the dialog.
            if ( !( _dataGridView.IsCurrentCellInEditMode && PerformValidation ) )
                return;
            float value;
            try
            {
                value = float.Parse( e.FormattedValue.ToString() );
            }
            catch ( Exception exception )
            {
                MessageBox.Show( exception.Message );
                e.Cancel = true;
                return;
            }

            // Column 0 accepts any number; column 1 needs a value above zero, so 0 or -2 are
            // rejected.
            if ( e.ColumnIndex == 0 || 0f < value )
                return;
            MessageBox.Show( Properties.Resources.PromptEnterAValidValue );
            e.Cancel = true;
        }

        void OnTextBoxValidating( object sender, CancelEventArgs e )
        {
            if ( !PerformValidation )
                return;
            try
            {
                _tau = float.Parse( _textBox1.Text );
            }
            catch ( Exception exception )
            {
                MessageBox.Show( exception.Message );
                e.Cancel = true;
                return;
            }

            // Tau must be strictly positive.
            if ( 0f < _tau )
                return;
            MessageBox.Show( Properties.Resources.PromptEnterAValidValue );
            e.Cancel = true;
            _textBox1.Focus();
        }

        void OnOK( object sender, EventArgs e )
        {
            var cancelEventArgs = new CancelEventArgs();
            // Tau is checked here before closing; a failure leaves the dialog open.
            OnTextBoxValidating( this, cancelEventArgs );
            if ( cancelEventArgs.Cancel )
                return;
            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }

        void OnCancel( object sender, EventArgs eventArgs )
        {
            // The Cancel button already carries DialogResult.Cancel; turning validation off lets
            // the row, cell and Tau checks pass while the dialog closes.
            PerformValidation = false;
        }

        void OnGridViewKeyDown( object sender, KeyEventArgs e )
        {
            // Only Ctrl key combinations are handled.
            if ( !e.Control )
                return;
            switch ( e.KeyCode )
            {
                case Keys.V:
                    _dataGridView.PasteTable();
                    break;
                case Keys.C:
                    _dataGridView.DoCopy();
                    // Only copy marks the key handled; paste leaves it open to further handling.
                    e.Handled = true;
                    break;
            }
        }
    }
}
