/*
 * Extends the ExtraDataView grid with fib, fws and type columns, inserted directly after the node
 * column. The WeldViewMode setter decides which of these three columns are shown. Validation
 * evaluates fib and fws text with StringCalculator and requires a result greater than 0 and at
 * most 1. Validation also records in a bit flag whether the fib text evaluated to a number. The
 * parse handler reads that flag to decide whether the fib value is passed to GridView.ParseFloat.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WinFormsExtension;
using DataLib.Properties;

namespace DataLib
{
    public class ModeCountChangedEventArgs : System.EventArgs
    {
        public ModeCountChangedEventArgs(int count) { ModeCount = count; }

        public int ModeCount { get; private set; }
    }

    /// <summary>
    /// 0 - Узел
    /// 1 - fi-b
    /// 2 - fi-w/s
    /// 3 - Тип
    /// </summary>
    public class WeldView : ExtraDataView
    {
        // No mode at first, so the first WeldViewMode set, AsmeEn too, lays out its columns.
        private WeldViewMode _viewMode = (WeldViewMode)(-1);

        /// <summary>
        /// These constants match the layout only because InsertRange places _colFib, _colFws and
        /// _colType at indexes 1 to 3 after the node column, which moves the design column to 4.
        /// </summary>
        public const int ColumnIndexNode = 0;
        public const int ColumnIndexFib = ColumnIndexNode + 1;
        public const int ColumnIndexFws = ColumnIndexFib + 1;
        public const int ColumnIndexType = ColumnIndexFws + 1;
        public const int ColumnIndexDesign = ColumnIndexType + 1;

        /// <summary>
        /// Bit in the inherited BitFlags that stores the outcome of the last fib validation.
        /// </summary>
        private const int _fibIsFloatBit = 0x0200;

        private GridViewComboBoxTextColumn _colFib;
        private WinFormsExtension.DataGridViewTextBoxColumn _colFws;
        private GridViewComboBoxTextColumn _colType;

        public WeldView()
            : base(false)
        {
            InitializeComponent();
        }

        #region Member properties

        public WeldViewMode WeldViewMode
        {
            get { return _viewMode; }
            set
            {
                // Setting the current mode again does nothing, so column visibility is left as it
                // is.
                if (_viewMode == value)
                    return;

                _viewMode = value;
                switch (value)
                {
                    case WeldViewMode.AsmeEn:
                        _colFib.Visible = false;
                        _colFws.Visible = false;
                        _colType.Visible = true;
                        break;
                    case WeldViewMode.Rd:
                        _colFib.Visible = true;
                        _colFws.Visible = false;
                        _colType.Visible = false;
                        break;
                    // Any other mode, Pnae included, shows both fib and fws.
                    default:
                        _colFib.Visible = true;
                        _colFws.Visible = true;
                        _colType.Visible = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Written by OnCellValidating and read back by OnCellParsing, so both handlers agree on
        /// whether the fib text is numeric.
        /// </summary>
        protected Boolean FibIsFloat
        {
            get { return BitFlags[_fibIsFloatBit]; }
            set { BitFlags[_fibIsFloatBit] = value;}
        }

        #endregion

        #region Events handling

        /// <summary>
        /// Only Pnae mode swaps in a plain text box editor; in other modes EditType is left
        /// unchanged, and the base handler is not called.
        /// </summary>
        protected override void OnEditingControlTypeNeeded(EditingControlTypeEventArgs e)
        {
            if (WeldViewMode == WeldViewMode.Pnae)
                e.EditType = typeof(WinFormsExtension.DataGridViewTextBoxEditingControl);
        }

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            // Type, design and comment columns are left unvalidated here and skip the base validation too.
            if (e.RowIndex == NewRowIndex || !ProcessEvents || !IsCurrentCellInEditMode || ColumnIndexDesign <= e.ColumnIndex
                || e.ColumnIndex == ColumnIndexType)
                return;

            var text = e.FormattedValue as string;
            string errMessage = null;
            // An empty cell reports the column header as the message argument.
            if (string.IsNullOrEmpty(text))
            {
                errMessage = Resources.MessageFieldIsRequired;
                text = Columns[e.ColumnIndex].HeaderText;
            }
            else if (e.ColumnIndex != ColumnIndexNode)
            {
                var calculator = new StringCalculator();
                switch (e.ColumnIndex)
                {
                    case ColumnIndexFib:
                        // A fib text that does not evaluate sets the flag to false and raises no
                        // error, so it goes on to base validation unchanged. For example, "0.5"
                        // returns early, while "1.5" becomes an error with argument "0".
                        FibIsFloat = calculator.Calc<double>(text, out double fib);
                        if (FibIsFloat)
                        {
                            if (0 < fib && fib <= 1)
                                return;

                            text = "0";
                            errMessage = Resources.MsgValueMustBeGreaterThanAndLessOrEqualTo;
                        }
                        break;
                    case ColumnIndexFws:
                        // Unlike fib, an fws text that fails to evaluate is rejected with
                        // InvalidExpression.
                        if (!calculator.Calc<double>(text, out double fws))
                        {
                            errMessage = Resources.InvalidExpression;
                        }
                        else if (0 < fws && fws <= 1)
                        {
                            // Accepted values return early, which also skips
                            // base.OnCellValidating.
                            return;
                        }
                        else
                        {
                            text = "0";
                            errMessage = Resources.MsgValueMustBeGreaterThanAndLessOrEqualTo;
                        }
                        break;
                }
            }

            // Format arguments are {0} text, {1} header and {2} "1". Only the node column and
            // non-numeric fib text reach the base validation.
            e.Cancel = errMessage != null;
            if (e.Cancel)
                WinFormsExtension.MessageBox.Show(string.Format(errMessage, text,
                    Columns[e.ColumnIndex].HeaderText, "1"), null);
            else
                base.OnCellValidating(e);
        }

        protected override void OnCellParsing(DataGridViewCellParsingEventArgs e)
        {
            if (!ProcessEvents)
                return;

            // Fws is always parsed as a float, and fib only when the last validation found a
            // number. Every other column returns and keeps the default parsing.
            switch (e.ColumnIndex)
            {
                case ColumnIndexFib:
                    if (!FibIsFloat)
                        return;
                    break;
                case ColumnIndexFws:
                    break;
                default:
                    return;
            }

            GridView.ParseFloat(e);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// colNode, colDesign and colComment come from the base class, which sets only their fill
        /// weights here; _colType starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(WeldView));
            _colFib = new GridViewComboBoxTextColumn();
            _colFws = new WinFormsExtension.DataGridViewTextBoxColumn();
            _colType = new GridViewComboBoxTextColumn();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // colNode
            // 
            colNode.FillWeight = 10F;
            // 
            // _colFib
            // 
            _colFib.ComboBoxStyle = ComboBoxStyle.DropDown;
            resources.ApplyResources(_colFib, "_colFib");
            _colFib.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            _colFib.FillWeight = 10F;
            _colFib.Name = "_colFib";
            // 
            // _colFws
            // 
            resources.ApplyResources(_colFws, "_colFws");
            _colFws.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            _colFws.Name = "_colFws";
            _colFws.FillWeight = 10F;
            // 
            // _colType
            // 
            _colType.ComboBoxStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(_colType, "_colType");
            _colType.Name = "_colType";
            _colType.Visible = false;
            _colType.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            _colType.FillWeight = 10F;
            // 
            // colDesign
            // 
            colDesign.FillWeight = 25F;
            // 
            // colComment
            // 
            colComment.FillWeight = 45F;
            // 
            // WeldView
            // 
            resources.ApplyResources(this, "$this");
            ColumnsInserter.InsertRange(Columns, ColumnIndexFib, _colFib, _colFws, _colType);
            Dock = DockStyle.Fill;
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
