using System;
using System.Windows.Forms;

namespace DataLib
{
	/// <summary>
	/// Grid of the pipe sections; row 0 of a section is its name (see PipeSectionViewControl).
	/// Material (5) and Core (11) are edited by the host's dialogs; the other values are checked by
	/// the host (PipeSectionCellValidating). PipeSectionViewMode hides the columns 4, 6, 7, 8 and 10
	/// a design code does not use.
	/// </summary>
	public class PipeSectionView : GridView
	{
		public PipeSectionView()
		{
			AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			Columns.AddRange(new GridViewNameColumn { Name = "colName", HeaderText = "Name", MaxInputLength = 16 },
				new GridViewReal32Column { Name = "colDiameter", HeaderText = "Diameter" },
				new GridViewReal32Column { Name = "colThickness", HeaderText = "Thickness" },
				new GridViewReal32Column { Name = "colCorrosion", HeaderText = "Corrosion" },
				new GridViewReal32Column { Name = "colTolerance", HeaderText = "Tolerance" },
				new DataGridViewTextBoxColumn { Name = "colMaterial", HeaderText = "Material" },
				new GridViewReal32Column { Name = "colWeldLong", HeaderText = "Weld long." },
				new GridViewReal32Column { Name = "colWeldCirc", HeaderText = "Weld circ." },
				new GridViewReal32Column { Name = "colOvality", HeaderText = "Ovality" },
				new GridViewReal32Column { Name = "colWeight", HeaderText = "Weight" },
				new GridViewReal32Column { Name = "colInsulation", HeaderText = "Insulation" },
				new DataGridViewTextBoxColumn { Name = "colCore", HeaderText = "Core" });
			AddPropertiesItem();
		}
	}

	/// <summary>
	/// Grid of the standard bends, a sibling of SectionMiterView (same label, radius and section
	/// columns and the same checks); Section (5) is edited by the host's dialog. PipeSectionViewMode
	/// hides the columns 2 and 3 a design code does not use. PipeSectionValueNeeded asks the owner
	/// for a value of the pipe section named in the args.
	/// </summary>
	public class SectionBendView : SectionMiterView
	{
		public EventHandler<GridViewCtrlCellValueEventArgs> PipeSectionValueNeeded;

		public SectionBendView()
		{
			// Column 2 holds a real number here, not the miter's count of cuts.
			Columns.RemoveAt(ColNc);
			Columns.Insert(ColNc, new GridViewReal32Column { Name = "colThickness", HeaderText = "Thickness", FillWeight = 8.16F });
			Columns[ColXm].HeaderText = "Ovality";
		}
	}
}
