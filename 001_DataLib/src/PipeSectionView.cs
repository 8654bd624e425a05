using System;

namespace DataLib
{
	/// <summary>
	/// Grid of the pipe sections; row 0 of a section is its name (see PipeSectionViewControl).
	/// </summary>
	public class PipeSectionView : GridView { }

	/// <summary>
	/// Grid of the standard bends; PipeSectionValueNeeded asks the owner for a value of the pipe
	/// section named in the args.
	/// </summary>
	public class SectionBendView : GridView
	{
		public EventHandler<GridViewCtrlCellValueEventArgs> PipeSectionValueNeeded;
	}
}
