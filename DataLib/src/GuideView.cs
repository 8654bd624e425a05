namespace DataLib
{
    using System.Windows.Forms;

    using LibResource = Properties.Resources;
    using MessageBox = WinFormsExtension.MessageBox;

    /// <summary>
    /// DataGridView for guide supports.
    /// </summary>
    public partial class GuideView : SupportView
    {
        /// <summary>
        /// Index of <see cref="GridViewStiffnessColumn"/> for spring stiffness.
        /// </summary>
        public const int ColIndexStif = 1;

        /// <summary>
        /// Index of <see cref="GridViewReal32Column"/> for friction coefficient.
        /// </summary>
        public const int ColIndexMu = 2;

        /// <summary>
        /// Index of <see cref="GridViewComboBoxColumn"/> for stiffness type.
        /// </summary>
        public const int ColIndexType = 3;

        /// <summary>
        /// Index of <see cref="GridViewElementColumn"/> for element ID.
        /// </summary>
        public const int ColIndexElement = 4;

        /// <summary>
        /// Initializes a new instance of the <see cref="GuideView"/> class.
        /// </summary>
        public GuideView()
        : base(excludeDisallowedUserKeys: false)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Custom validation.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void
        OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex == NewRowIndex || !ProcessEvents || !IsCurrentCellInEditMode)
                return;

            // Column 0 and the group columns from ColumnGroupIndex on use the base support
            // validation.
            if (e.ColumnIndex == ColIndexNode || ColumnGroupIndex <= e.ColumnIndex)
            {
                base.OnCellValidating(e);
                return;
            }

            float val = 0.0f;

            // Only stiffness (1) and friction (2) are parsed here; the type and element columns
            // pass unchecked, as does text that fails to parse.
            if (ColIndexMu < e.ColumnIndex || !ParseCellValidatingEventArgs(e, ref val))
                return;

            // A negative friction coefficient is refused; stiffness may be negative and is
            // accepted.
            e.Cancel = e.ColumnIndex == ColIndexMu && val < 0.0f;

            if (e.Cancel)
            {
                MessageBox.Show(
                    string.Format(
                        LibResource.MsgValueMustBeGreaterOrEqualTo,
                        "0",
                        Columns[e.ColumnIndex].HeaderText));
            }
        }
    }
}
