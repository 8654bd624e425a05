/*
 * A fill-mode grid with one name column limited to four characters, whose header text can be set
 * through ColumnHeaderText.
 */
using System.ComponentModel;
using System.Windows.Forms;


namespace DataLib
{
	[Localizable(true)]
	internal class SetView : FillOnInsertGridView
	{
		public SetView()
		{
			this.InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Initializes the component. Do not modify this method inside code editor
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetView));
			DataLib.GridViewNameColumn columnName = new DataLib.GridViewNameColumn();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			//
			// columnName
			//
			resources.ApplyResources(columnName, "columnName");
			columnName.Name = "columnName";
			columnName.MaxInputLength = 4;
			//
			// SetView
			//
			resources.ApplyResources(this, "$this");
			this.Columns.Add(columnName);
			this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Reads and writes the header of column 0, the only column.
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Advanced)]
		public string ColumnHeaderText
		{
			get { return this.Columns[0].HeaderText; }
			set { this.Columns[0].HeaderText = value; }
		}
	}
}
