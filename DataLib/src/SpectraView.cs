/*
 * Shows an eight-column grid: a name, an interpolation-method drop-down and six real-number
 * columns. The constructor builds the columns through InitializeComponent, then binds the
 * drop-down to four InterpolMethod items, so each cell stores the int Value and shows Name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataLib
{
    internal class SpectraView : FillOnInsertGridView
    {
        public SpectraView() {
            InitializeComponent();
            // The cell stores Value (0, 1, 10 or 11) and the list shows Name, so a new method
            // needs a unique Value here.
            var items = new ArrayList { new InterpolMethod(0, "Lin-Lin"),
                                        new InterpolMethod(1, "Log-Lin"),
                                        new InterpolMethod(10, "Lin-Log"),
                                        new InterpolMethod(11, "Log-Log") };
            // Index 1 is columnIntMethod because of the order in AddRange; reordering the columns
            // breaks this cast.
            var comboBox = Columns[1] as DataGridViewComboBoxColumn;
            comboBox.DataSource = items;
            comboBox.DisplayMember = "Name";
            // "Name" and "Value" must match InterpolMethod's property names; renaming either
            // property breaks the binding.
            comboBox.ValueMember = "Value";
            // This runs after the data source is set so that the method names are measured.
            AutoResizeColumns();
        }

        #region dialog generated code

        /// <summary>
        /// Each of the eight columns gets FillWeight 12.5, so they share the width equally (8 ×
        /// 12.5 = 100).
        /// </summary>
        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(SpectraView));
            var columnName = new GridViewNameColumn();
            var columnIntMethod = new WinFormsExtension.DataGridViewComboBoxColumn();
            var columnMult1 = new GridViewReal32Column();
            var columnMult2 = new GridViewReal32Column();
            var columnMult3 = new GridViewReal32Column();
            var columnDisp1 = new GridViewReal32Column();
            var columnDisp2 = new GridViewReal32Column();
            var columnDisp3 = new GridViewReal32Column();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // columnName
            // 
            columnName.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            resources.ApplyResources(columnName, "columnName");
            columnName.FillWeight = 12.5F;
            columnName.CellTemplate = new GridViewNameCell();
            columnName.MaxInputLength = 16;
            columnName.Name = "columnName";
            // 
            // columnIntMethod
            // 
            columnIntMethod.ComboBoxStyle = ComboBoxStyle.DropDownList;
            columnIntMethod.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnIntMethod.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            columnIntMethod.FillWeight = 12.5F;
            resources.ApplyResources(columnIntMethod, "columnIntMethod");
            columnIntMethod.Name = "columnIntMethod";
            columnIntMethod.Resizable = DataGridViewTriState.True;
            // 
            // columnMult1
            // 
            columnMult1.FillWeight = 12.5F;
            resources.ApplyResources(columnMult1, "columnMult1");
            columnMult1.Name = "columnMult1";
            // 
            // columnMult2
            // 
            columnMult2.FillWeight = 12.5F;
            resources.ApplyResources(columnMult2, "columnMult2");
            columnMult2.Name = "columnMult2";
            // 
            // columnMult3
            // 
            columnMult3.FillWeight = 12.5F;
            resources.ApplyResources(columnMult3, "columnMult3");
            columnMult3.Name = "columnMult3";
            // 
            // columnDisp1
            // 
            columnDisp1.FillWeight = 12.5F;
            resources.ApplyResources(columnDisp1, "columnDisp1");
            columnDisp1.Name = "columnDisp1";
            // 
            // columnDisp2
            // 
            columnDisp2.FillWeight = 12.5F;
            resources.ApplyResources(columnDisp2, "columnDisp2");
            columnDisp2.Name = "columnDisp2";
            // 
            // columnDisp3
            // 
            columnDisp3.FillWeight = 12.5F;
            resources.ApplyResources(columnDisp3, "columnDisp3");
            columnDisp3.Name = "columnDisp3";
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.Columns.AddRange(new DataGridViewColumn[] { columnName, columnIntMethod, columnMult1,
                                                             columnMult2, columnMult3, columnDisp1,
                                                             columnDisp2, columnDisp3 });
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }

    [Serializable]
    [Localizable(false)]
    internal class InterpolMethod
    {
        public InterpolMethod(int value, string name) {
            Value = value;
            Name = name;
        }
        public string Name { get; }
        public int Value { get; }
        /// <summary>
        /// Returning Name makes any text taken from the item without DisplayMember show the same
        /// label.
        /// </summary>
        public override string ToString() { return Name; }
    }
}
