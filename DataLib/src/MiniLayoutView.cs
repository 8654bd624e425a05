namespace DataLib
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;

    using LibResource = Properties.Resources;
    using MessageBox = WinFormsExtension.MessageBox;

    /// <summary>
    /// DataGridView for a direction.
    /// </summary>
    public partial class MiniLayoutView : GridView
    {
        #region Fields

        /// <summary>
        /// The default enum value is Cartesian, matching the initial column headers.
        /// </summary>
        private CoordinateSystem _coordinateSystem; // = CoordinateSystem.Cartesian = 0

        /// <summary>
        /// Looked up once so Return and Escape can be forwarded to the parent's protected
        /// ProcessDialogKey.
        /// </summary>
        private static readonly MethodInfo _controlProcessDialogKey;

        #region Columns

        private GridViewReal64Column _colSize;
        private GridViewReal64Column _colX;
        private GridViewReal64Column _colY;
        private GridViewReal64Column _colZ;

        #endregion

        #endregion

        /// <summary>
        /// Initializes the read-only static members of <see cref="MiniLayoutView"/> class.
        /// </summary>
        static MiniLayoutView()
        {
            _controlProcessDialogKey = typeof(Control).GetMethod(
                "ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MiniLayoutView"/> class.
        /// </summary>
        public MiniLayoutView()
        {
            InitializeComponent();
            ContextMenuStrip = null;

            // The grid holds exactly one row, since user add and delete are disabled.
            Rows.Add(
                (DataGridViewRow)RowTemplate.Clone());

            _coordinateSystem = CoordinateSystem.Cartesian;
            // Starts as validated so the first ValidateDirection call checks the values instead of
            // returning false.
            DirectionValidated = true;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the first dimension of a direction.
        /// </summary>
        [Browsable(false)]
        public double Length
        {
            get => (double)(this[0, 0].Value ?? 0.0);
            set => this[0, 0].Value = value;
        }

        /// <summary>
        /// Gets or sets the second dimension of a direction.
        /// In spherical coordinate system it is the horizontal angle.
        /// </summary>
        /// <remarks>This property is intended for internal use.</remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double X
        {
            get => (double)(this[1, 0].Value ?? 0.0);
            set => this[1, 0].Value = value;
        }

        /// <summary>
        /// Gets or sets the third dimension of a direction.
        /// In spherical coordinate system it is the 'latitude' angle.
        /// </summary>
        /// <remarks>This property is intended for internal use.</remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Y
        {
            get => (double)(this[2, 0].Value ?? 0.0);
            set => this[2, 0].Value = value;
        }

        /// <summary>
        /// Gets or sets the fourth dimension of a direction.
        /// In spherical coordinate system it is the radius.
        /// </summary>
        /// <remarks>This property is intended for internal use.</remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Z
        {
            get => (double)(this[3, 0].Value ?? 0.0);
            set => this[3, 0].Value = value;
        }

        /// <summary>
        /// Gets or sets the value that specifies the applied coordinate system.
        /// </summary>
        /// <remarks>This property is intended for internal use.</remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CoordinateSystem CoordinateSystem
        {
            get => _coordinateSystem;

            set
            {
                // Local to spherical is ignored, so the local headers and values are kept
                // unchanged.
                if (_coordinateSystem == value || (value == CoordinateSystem.Spherical &&
                    _coordinateSystem == CoordinateSystem.Local))
                {
                    return;
                }

                double a = 0.0;
                double b = 0.0;
                double c = 0.0;

                // With no value yet the components are neither converted nor written back.
                if (this[1, 0].Value != null)
                {
                    a = X;
                    b = Y;
                    c = Z;

                    // Values are first brought to Cartesian, so each target system converts from
                    // one common form.
                    if (CoordinateSystem == CoordinateSystem.Spherical)
                        LibNet.SpherToRect(ref a, ref b, ref c);
                }

                switch (value)
                {
                    case CoordinateSystem.Spherical:
                        if (_coordinateSystem == CoordinateSystem.Local)
                            return;

                        _colX.HeaderText = LayoutView.ColumnFiHeaderText;
                        _colY.HeaderText = LayoutView.ColumnThetaHeaderText;
                        _colZ.HeaderText = LayoutView.ColumnRHeaderText;
                        LibNet.RectToSpher(ref a, ref b, ref c);
                        break;

                    case CoordinateSystem.Cartesian:
                        _colX.HeaderText = LayoutView.ColumnXHeaderText;
                        _colY.HeaderText = LayoutView.ColumnYHeaderText;
                        _colZ.HeaderText = LayoutView.ColumnZHeaderText;
                        break;

                    // Local components are stored as Cartesian numbers; only the headers change.
                    case CoordinateSystem.Local: // Cartesian
                        _colX.HeaderText = "dA";
                        _colY.HeaderText = "dH";
                        _colZ.HeaderText = "dN";
                        break;
                }

                // Set before writing values back so formatting and validation see the new system.
                _coordinateSystem = value;

                if (this[1, 0].Value != null)
                {
                    X = a;
                    Y = b;
                    Z = c;
                }
            }
        }

        private bool Modeless
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Raises the <see cref="Control.ParentChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void
        OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Only inside InsertPipeDialog may ValidateDirection defer its message once.
            Modeless = Parent is InsertPipeDialog;
        }

        private bool FinishingCellEditing
        {
            get;
            set;
        }

        /// <summary>
        /// Processes a dialog key.
        /// </summary>
        /// <param name="e">Event data.</param>
        /// <returns>true if the key was processed by the control; otherwise, false.</returns>
        /// <remarks>
        /// Overrides the <see cref="DataGridView.ProcessDataGridViewKey"/>
        /// because the grid view is embedded into a modeless dialog.
        /// </remarks>
        protected override bool
        ProcessDataGridViewKey(KeyEventArgs e)
        {
            // Escape while editing marks that the grid, not the dialog, must handle the following
            // key message.
            FinishingCellEditing = e.KeyCode == Keys.Escape && IsCurrentCellInEditMode;
            return base.ProcessDataGridViewKey(e);
        }

        /// <summary>
        /// Preprocesses keyboard or input messages within the message loop before they are dispatched.
        /// </summary>
        /// <param name="m">A <see cref="Message"/>, passed by reference,
        /// that represents the window message to process.</param>
        /// <returns>true to filter the message and stop it from being dispatched;
        /// false to allow the message to continue to the next filter or control.</returns>
        /// <remarks>
        /// Overrides the <see cref="DataGridView.ProcessKeyEventArgs"/>
        /// because the grid view is embedded into a modeless dialog.
        /// </remarks>
        protected override bool
        ProcessKeyEventArgs(ref Message m)
        {
            Keys key = (Keys)m.WParam.ToInt32();

            // Return and Escape outside editing go to the parent so the dialog's own accept and
            // cancel run.
            if (!FinishingCellEditing && (key == Keys.Return || key == Keys.Escape))
                return (bool)_controlProcessDialogKey.Invoke(Parent, new object[] { key });

            // The flag holds through the key-down and is cleared on WM_KEYUP, so the later message
            // still reaches the grid.
            FinishingCellEditing = m.Msg != 0x0101 && // !WM_KEYUP
                (key == Keys.Return || key == Keys.Escape);

            return base.ProcessKeyEventArgs(ref m);
        }

        /// <summary>
        /// Processes a dialog key.
        /// </summary>
        /// <param name="keyData">One of the <see cref="Keys"/> values that represents the key to process.</param>
        /// <returns>true if the key was processed by the control; otherwise, false.</returns>
        /// <remarks>
        /// Overrides the <see cref="ProcessDialogKey"/>
        /// because the grid view is embedded into a modeless dialog.
        /// </remarks>
        protected override bool
        ProcessDialogKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Escape:
                    if (IsCurrentCellInEditMode)
                    {
                        FinishingCellEditing = true;
                        return ProcessEscapeKey(keyData);
                    }

                    break;

                case Keys.Return:
                    if (IsCurrentCellInEditMode)
                    {
                        FinishingCellEditing = true;
                        return ProcessEnterKey(keyData);
                    }

                    break;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Determines whether the specified key is a regular input key
        /// that the control should process or a special key that requires preprocessing.
        /// </summary>
        /// <param name="keyData">One of the <see cref="Keys"/> values.</param>
        /// <returns>
        /// true if the specified key is a regular input key; otherwise, false.
        /// </returns>
        protected override bool
        IsInputKey(Keys keyData)
        {
            // Return is an input key only while editing; otherwise it stays a dialog key for the
            // parent.
            return (keyData != Keys.Return || IsCurrentCellInEditMode) &&
                base.IsInputKey(keyData);
        }

        /// <summary>
        /// Formats double values with the small or big number format.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void
        OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (!(e.Value is double val))
                return;

            // Values with magnitude below 1, such as 0.25, use the small format; 1 and above, such
            // as 12.5, the big one.
            e.Value = val.ToString(Math.Abs(val) < 1.0 ? LibNet.SmallNumberFormat : LibNet.BigNumberFormat);
            e.FormattingApplied = true;
        }

        /// <summary>
        /// Switches between the Cartesian and spherical coordinate systems.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void
        OnColumnHeaderMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex == 0)
                return;

            // Cycles through the enum order and wraps to Cartesian after Spherical, which can
            // include Local.
            CoordinateSystem cs = CoordinateSystem + 1;

            if (CoordinateSystem.Spherical < cs)
                cs = CoordinateSystem.Cartesian;

            CoordinateSystem = cs;
        }

        private bool
        DirectionValidated
        {
            get;
            set;
        }

        /// <summary>
        /// Checks whether a direction is defined.
        /// </summary>
        /// <returns>true if the direction is defined; otherwise, false.</returns>
        public bool
        ValidateDirection()
        {
            // In the modeless dialog an unvalidated direction makes the first call return false
            // silently and the next call check the values.
            if (!DirectionValidated && Modeless)
            {
                DirectionValidated = true;
                return false;
            }

            double[] direction = { X, Y, Z };
            // A direction is defined when at least one component is non-zero; (0, 0, 0) is
            // rejected.
            DirectionValidated = direction.Any(c => c != 0.0);

            if (!DirectionValidated)
            {
                MessageBox.Show(LibResource.MsgDirectionNotDefined);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Occurs before a cell enters edit mode.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void
        OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            // Starting to edit a component column marks the direction as validated again.
            DirectionValidated |= 0 < e.ColumnIndex;
            base.OnCellBeginEdit(e);
        }

        /// <summary>
        /// Occurs when a cell needs validation.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void
        OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            if (!IsCurrentCellInEditMode)
                return;

            double val = 0.0;

            if (!ParseCellValidatingEventArgs(e, ref val))
                return;

            if (e.ColumnIndex == 0)
            {
                // The length in column 0 may be zero but not negative.
                e.Cancel = val < 0.0;

                if (e.Cancel)
                {
                    MessageBox.Show(
                        string.Format(
                            LibResource.MsgValueMustBeGreaterOrEqualTo,
                            "0",
                            Columns[0].HeaderText));
                }
            }
            else
            {
                double[] direction = { X, Y, Z };
                // The edited value is substituted before it is committed, since the cell still
                // holds the old value.
                direction[e.ColumnIndex - 1] = val;

                // Refusing an all-zero vector keeps the stored direction always defined.
                e.Cancel = direction.All(c => c == 0.0);

                if (e.Cancel)
                    MessageBox.Show(LibResource.MsgDirectionNotDefined);
            }
        }
    }
}
