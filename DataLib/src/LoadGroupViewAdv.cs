/*
 * Grid with a read-only label column followed by five right-aligned numeric columns, whose rows
 * cannot be added or deleted by the user. The parent's style-change event decides which numeric
 * columns are editable. Validation requires non-empty text that StringCalculator accepts as an
 * expression, then hands on to the base class. Parsing stores each numeric cell as a float.
 */
namespace DataLib
{
    using System.Windows.Forms;

    using WinFormsExtension;

    using LibResource = Properties.Resources;
    using MessageBox = WinFormsExtension.MessageBox;

    /// <summary>
    /// DataGridView for the further load-group data (temperature differences and stress) beside
    /// <see cref="LoadGroupViewGeneral"/>.
    /// </summary>
    public partial class LoadGroupViewAdv : GridView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadGroupViewAdv"/> class.
        /// </summary>
        /// <param name="parentControl"><see cref="OperModeViewControl"/>.</param>
        public
        LoadGroupViewAdv(OperModeViewControl parentControl)
        {
            InitializeComponent();
            // Until this event first fires, each column keeps the read-only state set by the
            // designer.
            parentControl.OperModeViewStyleChanged += OnOperModeViewStyleChanged;
        }

        private void
        OnOperModeViewStyleChanged(object sender, OperModeViewStyleChangedEventArgs e)
        {
            Columns[1].ReadOnly = e.OperModeViewStyle != OperModeViewStyle.ASME_NB;
            Columns[2].ReadOnly = e.OperModeViewStyle != OperModeViewStyle.ASME_NB;
            const OperModeViewStyle pnaeOrAsmeStyles = OperModeViewStyle.PNAE |
                OperModeViewStyle.PNAE_2022 | OperModeViewStyle.PNAE_HT | OperModeViewStyle.ASME_NB;
            // Styles are tested as flags, so column 3 is editable when the style shares any bit
            // with the four listed styles; column 4 is never changed here.
            Columns[3].ReadOnly = (e.OperModeViewStyle & pnaeOrAsmeStyles) == 0;
            const OperModeViewStyle pnaeStyles = OperModeViewStyle.PNAE | OperModeViewStyle.PNAE_2022 | OperModeViewStyle.PNAE_HT;
            Columns[5].ReadOnly = (e.OperModeViewStyle & pnaeStyles) == 0;
        }

        /// <summary>
        /// Custom validation.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void
        OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            if (!IsCurrentCellInEditMode || e.RowIndex == NewRowIndex)
                return;

            string msg;
            string val = e.FormattedValue as string;

            if (string.IsNullOrEmpty(val))
            {
                msg = LibResource.MessageFieldIsRequired;
                // Both format arguments end up as the column header, because val is replaced by
                // it.
                val = Columns[e.ColumnIndex].HeaderText;
            }
            else
            {
                // Only the success flag matters; the computed result is discarded.
                bool valid = new StringCalculator().Calc(val, out double _);

                if (!valid)
                    msg = LibResource.InvalidExpression;
                else
                {
                    base.OnCellValidating(e);
                    return;
                }
            }

            e.Cancel = true;

            msg = string.Format(msg, val, Columns[e.ColumnIndex].HeaderText);
            MessageBox.Show(msg);
        }

        /// <summary>
        /// Preparses value to a required type.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void
        OnCellParsing(DataGridViewCellParsingEventArgs e)
        {
            // Column 0 holds the labels, so it keeps the default parsing, as does every cell while
            // ProcessEvents is off.
            e.ParsingApplied = ProcessEvents && e.ColumnIndex != 0;

            if (!e.ParsingApplied)
                return;

            string val = e.Value as string;
            // Empty text is stored as -1; any other text goes through ParseDouble and is narrowed
            // to float.
            e.Value = string.IsNullOrEmpty(val) ? -1.0f : (float)ParseDouble(val);
        }
    }
}
