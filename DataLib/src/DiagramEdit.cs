/*
 * Two-column grid of 32-bit real values whose columns fill the width; it exposes both column
 * header texts as designer-visible properties and sends Paste to PasteTable.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


namespace DataLib
{
    partial class DiagramEdit : GridView
    {
        public DiagramEdit()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            GridViewReal32Column gridViewReal32Column1 = new GridViewReal32Column();
            GridViewReal32Column gridViewReal32Column2 = new GridViewReal32Column();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // columnX
            // 
            gridViewReal32Column1.Name = "columnX";
            // 
            // columnY
            // 
            gridViewReal32Column2.Name = "columnY";
            // 
            // DiagramEdit
            // 
            this.Columns.AddRange(new DataGridViewColumn[] { gridViewReal32Column1, gridViewReal32Column2 });
            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        [Browsable( true )]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string ColumnXHeaderText
        {
            // Index 0 is the first column added in InitializeComponent, index 1 the second.
            get { return Columns[0].HeaderText; }
            set { Columns[0].HeaderText = value; }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string ColumnYHeaderText
        {
            get { return Columns[1].HeaderText; }
            set { Columns[1].HeaderText = value; }
        }

        public override void Paste()
        {
            PasteTable();
        }
    }
}
