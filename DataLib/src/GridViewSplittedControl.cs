using System.Windows.Forms;

namespace DataLib
{
	/// <summary>
	/// GridViewControl split in two panels for a master grid and its detail views.
	/// </summary>
	public class GridViewSplittedControl : GridViewControl
	{
		protected SplitContainer splitContainer;

		public GridViewSplittedControl()
		{
			splitContainer = new SplitContainer { Dock = DockStyle.Fill, Name = "splitContainer" };
			Controls.Add(splitContainer);
		}

		/// <summary>
		/// Container size over the first panel's size along the split, kept when the control is
		/// resized.
		/// </summary>
		public double SplitterRatio
		{
			set
			{
				if (splitContainer.Orientation == Orientation.Vertical) SetSplitContainerRatioWidth(splitContainer, value);
				else SetSplitContainerRatioHeight(splitContainer, value);
			}
		}

		/// <summary>
		/// The master grid in the first panel, the detail grid joined to it in the second; the master
		/// is the active view.
		/// </summary>
		protected void AddMasterAndDetail(GridView master, SlaveView detail)
		{
			master.Dock = detail.Dock = DockStyle.Fill;
			detail.MasterView = master;
			splitContainer.Panel1.Controls.Add(master);
			splitContainer.Panel2.Controls.Add(detail);
			ActiveView = master;
		}
	}

	/// <summary>
	/// A support grid with the movements of its current support below it.
	/// </summary>
	public class SupportViewControlBase : GridViewSplittedControl
	{
		public SupportViewControlBase()
		{
			splitContainer.Orientation = Orientation.Horizontal;
			MovementsView = new MovementsView { Dock = DockStyle.Fill, Name = "movementsView" };
			splitContainer.Panel2.Controls.Add(MovementsView);
		}

		public MovementsView MovementsView { get; }
	}

	/// <summary>
	/// The force grid with the forces of its current node below it.
	/// </summary>
	public class ForceViewControl : GridViewSplittedControl
	{
		public ForceViewControl()
		{
			splitContainer.Orientation = Orientation.Horizontal;
			ForceView = new ForceView { Name = "forceView" };
			ForceDataView = new ForceDataView { Name = "forceDataView" };
			AddMasterAndDetail(ForceView, ForceDataView);
		}

		public ForceView ForceView { get; }

		public ForceDataView ForceDataView { get; }
	}

	/// <summary>
	/// The fatigue curves with the S-N points of the current curve beside them.
	/// </summary>
	public class FatigueViewControl : GridViewSplittedControl
	{
		public FatigueViewControl()
		{
			FatigueView = new FatigueView { Name = "fatigueView" };
			FatigueDataView = new FatigueDataView { Name = "fatigueDataView" };
			AddMasterAndDetail(FatigueView, FatigueDataView);
		}

		public FatigueView FatigueView { get; }

		public FatigueDataView FatigueDataView { get; }
	}
}
