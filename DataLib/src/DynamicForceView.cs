/*
 * Shows a grid of rows, each holding a node, a name, a multiplier, a file path and a relative-path
 * flag. A browse button in each row picks the file, and an outside checkbox both sums up and sets
 * the flag for all rows. Edits pushed into the file or relative-path cells recompute the checkbox
 * as unchecked, checked or mixed, and toggling the checkbox pushes its value into every committed
 * row. A bit in BitFlags blocks that feedback while either direction runs. The checkbox must be
 * assigned through CheckBoxRelativePath before the handlers or SetRelativePathState run.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using WinFormsExtension;
using WinFormsExtension.Properties;
using Win32Native;

namespace DataLib
{
    public class DynamicForceView : ExtraDataView
    {
        private CheckBox _checkBoxRelativePath;

        /// <summary>
        /// Cell indexes; InitializeComponent inserts the name through browse columns at indexes 1
        /// to 5 after the node column, so these values match the grid's column order.
        /// </summary>
        public const int ColumnNode = 0,
            ColumnName = 1,
            ColumnMult = 2,
            ColumnFile = 3,
            ColumnRelPath = 4,
            ColumnBrowse = 5,
            ColumnDesign = 6;
        
        /// <summary>
        /// Bit in the inherited BitFlags set that records whether checkbox changes and cell pushes
        /// may update each other.
        /// </summary>
        private const int _relativePathStateBit = 0x0200;

        public DynamicForceView() : base(false)
        {
            InitializeComponent();
            ProcessRelativePathStateChanged = true;
            ProcessEvents = true;
        }

        private bool ProcessRelativePathStateChanged
        {
            get => BitFlags[_relativePathStateBit];
            set => BitFlags[_relativePathStateBit] = value;
        }

        internal CheckBox CheckBoxRelativePath
        {
            private get => _checkBoxRelativePath;
            set
            {
                // Only the first checkbox assigned is kept and subscribed, so a repeated
                // assignment cannot attach the handler twice.
                if (_checkBoxRelativePath != null) return;
                _checkBoxRelativePath = value;
                // Mono turns the mixed state into Checked with only CheckStateChanged, no CheckedChanged.
                _checkBoxRelativePath.CheckStateChanged += OnRelativePathCheckedChanged;
            }
        }

        private void OnRelativePathCheckedChanged(object sender, EventArgs e)
        {
            if (!ProcessRelativePathStateChanged) return;
            // Cleared so the OnCellValuePushed calls below do not recompute the checkbox state in
            // the middle of the loop.
            ProcessRelativePathStateChanged = false;
            // Fewer than two rows means only the new row exists, so there is nothing to apply and
            // the box falls back to unchecked.
            if (RowCount < 2)
                CheckBoxRelativePath.CheckState = CheckState.Unchecked;
            else
            {
                // One args object is reused with its row index moved, and the loop stops before
                // NewRowIndex so the uncommitted new row is skipped.
                var eventArgs = new DataGridViewCellValueEventArgs(ColumnRelPath, 0){Value = CheckBoxRelativePath.Checked};
                for (var index = 0; index < NewRowIndex; ++index)
                {
                    eventArgs.SetRowIndex(index);
                    OnCellValuePushed(eventArgs);
                }
            }
            ProcessRelativePathStateChanged = true;
        }

        public void SetRelativePathState()
        {
            // Cleared so that setting CheckState below does not fire OnRelativePathCheckedChanged
            // and push the state back into every row.
            ProcessRelativePathStateChanged = false;
            var rowsWithFile =
                (from DataGridViewRow r in Rows
                    where !r.IsNewRow && !string.IsNullOrEmpty(r.Field<string>(ColumnFile))
                    select r).ToArray();
            // Only rows with a file count: for example, 3 such rows with 2 flagged give
            // Indeterminate, 3 of 3 give Checked, and no rows with a file give Unchecked.
            var relativeCount = rowsWithFile.Count(r => r.Field<bool>(ColumnRelPath));
            CheckBoxRelativePath.CheckState = relativeCount == 0 ? CheckState.Unchecked : relativeCount == rowsWithFile.Length ? CheckState.Checked : CheckState.Indeterminate;
            ProcessRelativePathStateChanged = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Row headers that have shrunk to 4 pixels or less are widened to fit the headers on
            // screen.
            if (RowHeadersWidth <= 4) AutoResizeRowHeadersWidth(-1, DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders, false, true);
        }

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == ColumnBrowse)
            {
                // On the new row the click posts a begin-edit message instead, so editing starts
                // after the click has been handled.
                if (e.RowIndex == NewRowIndex) NativeMethods.PostMessage(Handle, GVM_BEGINEDIT, 0, NewRowIndex);
                else
                {
                    string fileName = (string)Rows[e.RowIndex].Cells[ColumnFile].FormattedValue,
                        initialDirectory;
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        // A relative path resolves against the current directory, which is also
                        // the start folder when no file is set yet.
                        initialDirectory = Path.GetDirectoryName(Path.GetFullPath(fileName));
                        fileName = Path.GetFileName(fileName);
                    }
                    else initialDirectory = Directory.GetCurrentDirectory();
                    using var dialog = new OpenFileDialog
                    {
                        FileName = fileName, InitialDirectory = initialDirectory,
                        Filter = DataLib.Properties.Resources.FileFilterAllFiles, CheckFileExists = true, CheckPathExists = true,
                        Title = DataLib.Properties.Resources.DialogTitleSelectFileWithRecords
                    };
                    if (dialog.ShowDialog(this) == DialogResult.Cancel) return;
                    if (CurrentRow.IsNewRow) InsertRow(true);

                    // The chosen file goes through the same push path as a typed value, which also
                    // refreshes the relative-path checkbox.
                    OnCellValuePushed(new DataGridViewCellValueEventArgs(ColumnFile, e.RowIndex)
                    {
                        Value = dialog.FileName
                    });
                }
            }
            else base.OnCellClick(e);
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            if (!ProcessEvents) return;
            base.OnCellValuePushed(e);
            // Only the file and relative-path columns affect the summary, and the cleared flag
            // keeps a bulk push from recomputing it once per row.
            if (ProcessRelativePathStateChanged && (e.ColumnIndex == ColumnRelPath || e.ColumnIndex == ColumnFile))
                SetRelativePathState();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Space on the new row's relative-path cell posts a begin-edit, in the same way as a
            // browse click on that row.
            if (CurrentCellAddress.Y == NewRowIndex && (CurrentCellAddress.X == ColumnRelPath &&
                                                        e.KeyCode == Keys.Space && !e.Alt && !e.Control && !e.Shift))
                NativeMethods.PostMessage(Handle, GVM_BEGINEDIT, 0, NewRowIndex);
        }

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            // The new row and suppressed events skip validation entirely.
            if (e.RowIndex == NewRowIndex || !ProcessEvents) return;
            string
                entry = e.FormattedValue as string,
                message = null;
            // Node, name and multiplier are required, and an empty one is reported with the column
            // header text in place of the empty entry.
            if (0 <= e.ColumnIndex && e.ColumnIndex <= ColumnMult && string.IsNullOrEmpty(entry))
            {
                message = DataLib.Properties.Resources.MessageFieldIsRequired;
                entry = Columns[e.ColumnIndex].HeaderText;
            }
            else switch (e.ColumnIndex)
            {
                case ColumnNode:
                    break;
                case ColumnName:
                    if (LibNet.IsValidName(entry)) return;
                    message = Resource.PromptInvalidText;
                    break;
                case ColumnMult:
                    if (float.TryParse(entry, out _)) return;
                    message = DataLib.Properties.Resources.InvalidExpression;
                    break;
                case ColumnFile:
                    // An empty file is allowed; any other entry must name an existing file.
                    if (string.IsNullOrEmpty(entry) || File.Exists(entry)) return;
                    message = DataLib.Properties.Resources.MessageFileNotFound;
                    break;
                // Other columns are accepted without calling the base validation.
                default:
                    return;
            }
            // A message cancels the edit and is shown with the entry; the base validation runs
            // only for a non-empty node entry.
            if ((e.Cancel = message != null))
                WinFormsExtension.MessageBox.Show(string.Format(message, entry), null);
            else base.OnCellValidating(e);
        }

        /// <summary>
        /// Builds the added columns and inserts them after the inherited node column; the name
        /// column accepts at most 4 characters.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicForceView));
            GridViewComboBoxTextColumn dataGridViewComboBoxTextColumn1 = new GridViewComboBoxTextColumn();
            WinFormsExtension.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1 = new WinFormsExtension.DataGridViewTextBoxColumn();
            WinFormsExtension.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = new WinFormsExtension.DataGridViewTextBoxColumn();
            DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            DataGridViewButtonColumn dataGridViewButtonColumn1 = new DataGridViewButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.colNode.FillWeight = 11.42f;
            dataGridViewComboBoxTextColumn1.FillWeight = 14.19f;
            resources.ApplyResources(dataGridViewComboBoxTextColumn1, "colName");
            dataGridViewComboBoxTextColumn1.ComboBoxStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            dataGridViewComboBoxTextColumn1.MaxInputLength = 4;
            dataGridViewComboBoxTextColumn1.Name = "colName";
            dataGridViewTextBoxColumn1.FillWeight = 13.5F;
            resources.ApplyResources(dataGridViewTextBoxColumn1, "colMult");
            dataGridViewTextBoxColumn1.Name = "colMult";
            dataGridViewTextBoxColumn2.FillWeight = 71.28F;
            resources.ApplyResources(dataGridViewTextBoxColumn2, "colFile");
            dataGridViewTextBoxColumn2.Name = "colFile";
            dataGridViewCheckBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(dataGridViewCheckBoxColumn1, "colRelPath");
            dataGridViewCheckBoxColumn1.Name = "colRelPath";
            dataGridViewCheckBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewButtonColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewButtonColumn1.Width = 45;
            resources.ApplyResources(dataGridViewButtonColumn1, "colBrowse");
            dataGridViewButtonColumn1.Name = "colBrowse";
            dataGridViewButtonColumn1.Text = "...";
            dataGridViewButtonColumn1.UseColumnTextForButtonValue = true;
            this.colDesign.FillWeight = 18F;
            this.colComment.FillWeight = 43.43f;
            int columnIndex = 1;
            this.Columns.Insert(columnIndex++, dataGridViewComboBoxTextColumn1);
            this.Columns.Insert(columnIndex++, dataGridViewTextBoxColumn1);
            this.Columns.Insert(columnIndex++, dataGridViewTextBoxColumn2);
            this.Columns.Insert(columnIndex++, dataGridViewCheckBoxColumn1);
            this.Columns.Insert(columnIndex++, dataGridViewButtonColumn1);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
