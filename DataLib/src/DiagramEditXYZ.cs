using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataLib
{
	/// <summary>
	/// DiagramEdit with a third value column (a curve of two values over the first).
	/// </summary>
	internal class DiagramEditXYZ : DiagramEdit
	{
		public DiagramEditXYZ()
		{
			Columns.Add(new GridViewReal32Column { Name = "columnZ" });
		}

		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string ColumnZHeaderText
		{
			get { return Columns[2].HeaderText; }
			set { Columns[2].HeaderText = value; }
		}
	}
}
