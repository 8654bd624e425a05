/*
 * Lets the user edit two number formats and six display colours, and shows a live preview of each.
 * The host sets the properties before showing the dialog and reads them back afterwards. Decimal
 * places and trailing-zero flags are kept in fields, which the spinner and checkbox handlers keep
 * current; the format strings are rebuilt from those fields on each read and parsed back into them
 * on each write. The colours sit in one array, and _currentSelection picks which slot the picker
 * edits. The combo and radio handlers move that index, and the owner-drawn combo repaints from the
 * array.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataLib
{
    /// <summary>
    /// Options dialog for number formats and for the text and background colours of comments,
    /// errors and warnings; the host reads the properties back after the dialog closes.
    /// </summary>
    internal class DisplayOptionsDialog : Form
    {
        /// <summary>
        /// Format state is stored as parts, not strings, so the big and small formats can differ
        /// only in their whole-number prefix.
        /// </summary>
        private int _numDecPlacesBig;
        private int _numDecPlacesSmall;
        /// <summary>
        /// Slot index in _arrayColors, from 0 to 5; it starts at 0 to match the text radio, which
        /// the designer sets as checked.
        /// </summary>
        private int _currentSelection;
        private bool _trailingZerosBig;
        private bool _trailingZerosSmall;
        /// <summary>
        /// Mirrors the checkbox; UseFormatsForEditingChanged writes it and the property setter also
        /// writes it.
        /// </summary>
        private bool _useFormatsForEditing;
        /// <summary>
        /// Fixed inputs for the two preview boxes; only the format changes what they show.
        /// </summary>
        private const double _bigNumber = 123.456;
        private const double _smallNumber = 0.123;
        /// <summary>
        /// Created in the constructor and never replaced, so the colour properties and CurrentColor
        /// all share the same six slots.
        /// </summary>
        private readonly Color[] _arrayColors;
        private NumericUpDown _numericUpDown1;
        private TextBox _textBox1;
        private CheckBox _checkTrailingZerosBig;
        private TextBox _textBox2;
        private NumericUpDown _numericUpDown2;
        private CheckBox _checkTrailingZerosSmall;
        private WinFormsExtension.CustomColorSelector _customColorSelector;
        private RadioButton _radioForeColor;
        private GroupBox groupBox3;
        private RadioButton _radioBackColor;
        private ComboBox _comboBoxItems;
        private CheckBox _checkUseFormatsForEditing;
        private CheckBox _checkConfirmDeleteRows;
        /// <summary>
        /// Raised by the Reset button; subscribers are expected to assign the colour properties
        /// again.
        /// </summary>
        public event EventHandler ResetToDefaults;

        public DisplayOptionsDialog()
        {
            InitializeComponent();
            // Six slots in pairs, one per combo item: even index is the text colour, odd index the
            // background, so item i uses slots 2i and 2i+1.
            _arrayColors = new Color[6];
            _currentSelection = 0;
            // Selects the comment item so the combo agrees with slot 0.
            _comboBoxItems.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds a .NET custom format: 3 places with trailing zeros gives "#.000", without them
        /// "#.###"; 0 places returns the prefix alone.
        /// </summary>
        private static string GetFormat(string initString, int numDecPlaces, bool trailingZeros)
        {
            if (numDecPlaces == 0) return initString;

            initString += ".";
            // A '0' placeholder always prints a digit, while '#' drops trailing zeros, so 2 places
            // give "#.00" or "#.##".
            var ch = trailingZeros ? '0' : '#';
            while (numDecPlaces-- != 0) initString += ch;
            return initString;
        }

        /// <summary>
        /// Reverses GetFormat by reading only the character after the first '.', so "#.00" gives 2
        /// places with zeros; no dot, or a dot at the end, means 0 places.
        /// </summary>
        private static void SetFormat(string format, ref int numDecPlaces, ref bool trailingZeros)
        {
            var index = format.IndexOf('.');
            var length = format.Length;
            // A format of "#." counts as having no decimal places.
            if (index < 0 || index + 1 == length)
            {
                numDecPlaces = 0;
                trailingZeros = false;
            }
            else
            {
                // Counts every character after the dot, so a suffix beyond the placeholders would
                // be counted as extra places.
                trailingZeros = format[++index] == '0';
                // For "0.###" the dot is at 1, the check reads index 2 ('#'), and 5 - 2 gives 3
                // places without zeros.
                numDecPlaces = length - index;
            }
        }

        /// <summary>
        /// Reads and writes the checkbox directly; no handler or field stands behind it.
        /// </summary>
        public bool ConfirmDeletingRows
        {
            get => _checkConfirmDeleteRows.Checked;
            set => _checkConfirmDeleteRows.Checked = value;
        }

        public bool UseFormatsForEditingBig
        {
            get => _useFormatsForEditing;
            set
            {
                _useFormatsForEditing = value;
                _checkUseFormatsForEditing.Checked = value;
            }
        }

        /// <summary>
        /// Whole part uses '#', so a value below 1 prints no leading zero; the setter also moves
        /// the spinner and checkbox, which raise their own change handlers.
        /// </summary>
        public string BigNumberFormat
        {
            // With 2 places and zeros this yields "#.00".
            get => GetFormat("#", _numDecPlacesBig, _trailingZerosBig);
            set
            {
                // The prefix before the dot is ignored, so the getter always rebuilds it as "#".
                SetFormat(value, ref _numDecPlacesBig, ref _trailingZerosBig);
                // Throws if the parsed count exceeds the spinner maximum of 9.
                _numericUpDown1.Value = _numDecPlacesBig;
                _checkTrailingZerosBig.Checked = _trailingZerosBig;
                // Called directly because the spinner and checkbox raise no change event when the
                // value is unchanged, and then the sample would not be refreshed.
                UpdateBigNumberSample();
            }
        }

        /// <summary>
        /// With "#.00" the sample reads 123.46 in the current culture.
        /// </summary>
        private void UpdateBigNumberSample()
            => _textBox1.Text = _bigNumber.ToString(BigNumberFormat);

        public string SmallNumberFormat
        {
            // Whole part uses '0' so a small value keeps its leading zero, e.g. "0.0" shows 0.1.
            get => GetFormat("0", _numDecPlacesSmall, _trailingZerosSmall);
            set
            {
                SetFormat(value, ref _numDecPlacesSmall, ref _trailingZerosSmall);
                // The spinner maximum of 9 applies here as well.
                _numericUpDown2.Value = _numDecPlacesSmall;
                _checkTrailingZerosSmall.Checked = _trailingZerosSmall;
                UpdateSmallNumberSample();
            }
        }

        /// <summary>
        /// With "0.000" the sample reads 0.123.
        /// </summary>
        private void UpdateSmallNumberSample()
            => _textBox2.Text = _smallNumber.ToString(SmallNumberFormat);

        /// <summary>
        /// Shared by both spinners; anything that is not the first spinner is treated as the
        /// second.
        /// </summary>
        private void OnNumberDecPlacesChanged(object sender, EventArgs e)
        {
            if (sender == _numericUpDown1)
            {
                // The designer limits the spinner to 0 through 9, so the cast cannot lose data.
                _numDecPlacesBig = (int)_numericUpDown1.Value;
                UpdateBigNumberSample();
            }
            else
            {
                _numDecPlacesSmall = (int)_numericUpDown2.Value;
                UpdateSmallNumberSample();
            }
        }

        private void OnTrailingZerosChanged(object sender, EventArgs e)
        {
            if (sender == _checkTrailingZerosBig)
            {
                // Only the field changes here; the format string is rebuilt the next time it is
                // read.
                _trailingZerosBig = _checkTrailingZerosBig.Checked;
                UpdateBigNumberSample();
            }
            else
            {
                _trailingZerosSmall = _checkTrailingZerosSmall.Checked;
                UpdateSmallNumberSample();
            }
        }

        public Color CommentForeColor
        {
            get => _arrayColors[0];
            set
            {
                _arrayColors[0] = value;
                // The picker opens on the first slot, so it shows this colour from the start.
                _customColorSelector.Color = CurrentColor;
            }
        }

        public Color CommentBackColor
        {
            get => _arrayColors[1];
            set
            {
                // Unlike the comment text colour, this does not update the picker.
                _arrayColors[1] = value;
            }
        }

        public Color ErrorForeColor
        {
            get => _arrayColors[2];
            set
            {
                _arrayColors[2] = value;
            }
        }

        public Color ErrorBackColor
        {
            get => _arrayColors[3];
            set
            {
                _arrayColors[3] = value;
            }
        }

        public Color WarningForeColor
        {
            get => _arrayColors[4];
            set
            {
                _arrayColors[4] = value;
            }
        }

        public Color WarningBackColor
        {
            get => _arrayColors[5];
            set
            {
                _arrayColors[5] = value;
            }
        }

        /// <summary>
        /// Slot being edited, chosen by the combo item and the text/background radio pair.
        /// </summary>
        private Color CurrentColor
        {
            // For the errors item with the background radio selected, this is slot 2 * 1 + 1 = 3.
            get => _arrayColors[_currentSelection];
            set
            {
                _arrayColors[_currentSelection] = value;
            }
        }

        /// <summary>
        /// Index is the combo item index, not a slot index.
        /// </summary>
        private Color GetBackColor(int index)
            => _arrayColors[index * 2 + 1];

        /// <summary>
        /// For the warnings item this gives slot 4.
        /// </summary>
        private Color GetForeColor(int index)
            => _arrayColors[index * 2];

        /// <summary>
        /// Fires for the text radio both when it is checked and when it is cleared, so toggling
        /// steps between the even and odd slot of the same pair; this relies on only one radio of
        /// the pair being wired.
        /// </summary>
        private void OnTargetColorChanged(object sender, EventArgs e)
        {
            // On the errors item, switching to background moves the index from 2 to 3, and
            // switching back moves it from 3 to 2.
            _currentSelection += _radioForeColor.Checked ? -1 : 1;
            _customColorSelector.Color = CurrentColor;
        }

        private void OnColorChanged(object sender, EventArgs e)
        {
            // Stores into whichever slot the combo item and radio currently select.
            CurrentColor = _customColorSelector.Color;
            // Repaints so the owner-drawn items show the new colour at once.
            _comboBoxItems.Refresh();
        }

        /// <summary>
        /// Each item is painted in its own pair of colours as a live preview.
        /// </summary>
        private void OnDrawComboboxItem(object sender, DrawItemEventArgs e)
        {
            // The background is filled first so the text drawn next sits on top of it.
            using (var solidBrush = new SolidBrush(GetBackColor(e.Index)))
                e.Graphics.FillRectangle(solidBrush, e.Bounds);

            using (var solidBrush = new SolidBrush(GetForeColor(e.Index)))
                e.Graphics.DrawString(_comboBoxItems.Items[e.Index].ToString(), e.Font, solidBrush,
                    new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
            
            // Drawn last so the focus cue is not painted over.
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Wired to SelectionChangeCommitted, so setting SelectedIndex from code does not move the
        /// current slot.
        /// </summary>
        private void OnComboboxSelectionChanged(object sender, EventArgs e)
        {
            // Text colour of the warnings item gives 2 * 2 = 4; the background radio adds 1,
            // giving 5.
            _currentSelection = _comboBoxItems.SelectedIndex * 2;
            if (_radioBackColor.Checked) _currentSelection += 1;
            _customColorSelector.Color = CurrentColor;
        }

        private void UseFormatsForEditingChanged(object sender, EventArgs e)
        {
            // Only the field is updated; the host reads it back through UseFormatsForEditingBig.
            _useFormatsForEditing = _checkUseFormatsForEditing.Checked;
        }

        private void OnClickedReset(object sender, EventArgs e)
        {
            // Throws if no handler is attached; after the handlers replace the colours, the picker
            // and the combo are refreshed from the array.
            ResetToDefaults(this, e);
            // CurrentColor reads the same slot as before the reset, but that slot may now hold a
            // new value.
            _customColorSelector.Color = CurrentColor;
            _comboBoxItems.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer components along with the form.
            if (disposing) components?.Dispose();
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Built by the designer: both spinners stop at 9, only _radioForeColor raises
        /// CheckedChanged, and the combo is owner-drawn and reports only committed selections.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Button _buttonOk;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayOptionsDialog));
            System.Windows.Forms.Button _buttonCancel;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Button _buttonReset;
            this._checkTrailingZerosBig = new System.Windows.Forms.CheckBox();
            this._checkTrailingZerosSmall = new System.Windows.Forms.CheckBox();
            this._radioBackColor = new System.Windows.Forms.RadioButton();
            this._numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this._textBox1 = new System.Windows.Forms.TextBox();
            this._textBox2 = new System.Windows.Forms.TextBox();
            this._numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this._customColorSelector = new WinFormsExtension.CustomColorSelector();
            this._radioForeColor = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._comboBoxItems = new System.Windows.Forms.ComboBox();
            this._checkUseFormatsForEditing = new System.Windows.Forms.CheckBox();
            this._checkConfirmDeleteRows = new System.Windows.Forms.CheckBox();
            _buttonOk = new System.Windows.Forms.Button();
            _buttonCancel = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            label5 = new System.Windows.Forms.Label();
            _buttonReset = new System.Windows.Forms.Button();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDown2)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _buttonOk
            // 
            resources.ApplyResources(_buttonOk, "buttonOk");
            _buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            _buttonOk.Name = "buttonOk";
            _buttonOk.UseVisualStyleBackColor = true;
            // 
            // _buttonCancel
            // 
            resources.ApplyResources(_buttonCancel, "buttonCancel");
            _buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _buttonCancel.Name = "buttonCancel";
            _buttonCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(this._checkTrailingZerosBig);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // _checkTrailingZerosBig
            // 
            resources.ApplyResources(this._checkTrailingZerosBig, "_checkTrailingZerosBig");
            this._checkTrailingZerosBig.Name = "_checkTrailingZerosBig";
            this._checkTrailingZerosBig.UseVisualStyleBackColor = true;
            this._checkTrailingZerosBig.CheckedChanged += new System.EventHandler(this.OnTrailingZerosChanged);
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // groupBox2
            // 
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Controls.Add(this._checkTrailingZerosSmall);
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            // 
            // _checkTrailingZerosSmall
            // 
            resources.ApplyResources(this._checkTrailingZerosSmall, "_checkTrailingZerosSmall");
            this._checkTrailingZerosSmall.Name = "_checkTrailingZerosSmall";
            this._checkTrailingZerosSmall.UseVisualStyleBackColor = true;
            this._checkTrailingZerosSmall.CheckedChanged += new System.EventHandler(this.OnTrailingZerosChanged);
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // _buttonReset
            // 
            resources.ApplyResources(_buttonReset, "buttonReset");
            _buttonReset.Name = "buttonReset";
            _buttonReset.UseVisualStyleBackColor = true;
            _buttonReset.Click += new System.EventHandler(this.OnClickedReset);
            // 
            // _radioBackColor
            // 
            resources.ApplyResources(this._radioBackColor, "_radioBackColor");
            this._radioBackColor.Name = "_radioBackColor";
            this._radioBackColor.UseVisualStyleBackColor = true;
            // 
            // _numericUpDown1
            // 
            resources.ApplyResources(this._numericUpDown1, "_numericUpDown1");
            this._numericUpDown1.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this._numericUpDown1.Name = "_numericUpDown1";
            this._numericUpDown1.ValueChanged += new System.EventHandler(this.OnNumberDecPlacesChanged);
            // 
            // _textBox1
            // 
            resources.ApplyResources(this._textBox1, "_textBox1");
            this._textBox1.BackColor = System.Drawing.SystemColors.Window;
            this._textBox1.Name = "_textBox1";
            this._textBox1.ReadOnly = true;
            // 
            // _textBox2
            // 
            resources.ApplyResources(this._textBox2, "_textBox2");
            this._textBox2.BackColor = System.Drawing.SystemColors.Window;
            this._textBox2.Name = "_textBox2";
            this._textBox2.ReadOnly = true;
            // 
            // _numericUpDown2
            // 
            resources.ApplyResources(this._numericUpDown2, "_numericUpDown2");
            this._numericUpDown2.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this._numericUpDown2.Name = "_numericUpDown2";
            this._numericUpDown2.ValueChanged += new System.EventHandler(this.OnNumberDecPlacesChanged);
            // 
            // _customColorSelector
            // 
            resources.ApplyResources(this._customColorSelector, "_customColorSelector");
            this._customColorSelector.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._customColorSelector.Name = "_customColorSelector";
            this._customColorSelector.ColorChanged += new System.EventHandler(this.OnColorChanged);
            // 
            // _radioForeColor
            // 
            resources.ApplyResources(this._radioForeColor, "_radioForeColor");
            this._radioForeColor.Checked = true;
            this._radioForeColor.Name = "_radioForeColor";
            this._radioForeColor.TabStop = true;
            this._radioForeColor.UseVisualStyleBackColor = true;
            this._radioForeColor.CheckedChanged += new System.EventHandler(this.OnTargetColorChanged);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this._comboBoxItems);
            this.groupBox3.Controls.Add(label5);
            this.groupBox3.Controls.Add(this._radioBackColor);
            this.groupBox3.Controls.Add(this._radioForeColor);
            this.groupBox3.Controls.Add(this._customColorSelector);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // _comboBoxItems
            // 
            resources.ApplyResources(this._comboBoxItems, "_comboBoxItems");
            this._comboBoxItems.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._comboBoxItems.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxItems.FormattingEnabled = true;
            this._comboBoxItems.Items.AddRange(new object[] {
            resources.GetString("_comboBoxItems.Items"),
            resources.GetString("_comboBoxItems.Items1"),
            resources.GetString("_comboBoxItems.Items2")});
            this._comboBoxItems.Name = "_comboBoxItems";
            this._comboBoxItems.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnDrawComboboxItem);
            this._comboBoxItems.SelectionChangeCommitted += new System.EventHandler(this.OnComboboxSelectionChanged);
            // 
            // _checkUseFormatsForEditing
            // 
            resources.ApplyResources(this._checkUseFormatsForEditing, "_checkUseFormatsForEditing");
            this._checkUseFormatsForEditing.Name = "_checkUseFormatsForEditing";
            this._checkUseFormatsForEditing.UseVisualStyleBackColor = true;
            this._checkUseFormatsForEditing.CheckedChanged += new System.EventHandler(this.UseFormatsForEditingChanged);
            // 
            // _checkConfirmDeleteRows
            // 
            resources.ApplyResources(this._checkConfirmDeleteRows, "_checkConfirmDeleteRows");
            this._checkConfirmDeleteRows.Name = "_checkConfirmDeleteRows";
            this._checkConfirmDeleteRows.UseVisualStyleBackColor = true;
            // 
            // DisplayOptionsDialog
            // 
            this.AcceptButton = _buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = _buttonCancel;
            this.Controls.Add(this._checkConfirmDeleteRows);
            this.Controls.Add(_buttonReset);
            this.Controls.Add(this._checkUseFormatsForEditing);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(label3);
            this.Controls.Add(label2);
            this.Controls.Add(this._textBox2);
            this.Controls.Add(this._textBox1);
            this.Controls.Add(this._numericUpDown2);
            this.Controls.Add(_buttonCancel);
            this.Controls.Add(label4);
            this.Controls.Add(this._numericUpDown1);
            this.Controls.Add(groupBox2);
            this.Controls.Add(_buttonOk);
            this.Controls.Add(label1);
            this.Controls.Add(groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DisplayOptionsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericUpDown2)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
