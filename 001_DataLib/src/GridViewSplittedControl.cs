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
			ForceView = new ForceView { Dock = DockStyle.Fill, Name = "forceView" };
			ForceDataView = new ForceDataView { Dock = DockStyle.Fill, Name = "forceDataView", MasterView = ForceView };
			splitContainer.Panel1.Controls.Add(ForceView);
			splitContainer.Panel2.Controls.Add(ForceDataView);
			ActiveView = ForceView;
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
			FatigueView = new FatigueView { Dock = DockStyle.Fill, Name = "fatigueView" };
			FatigueDataView = new FatigueDataView { Dock = DockStyle.Fill, Name = "fatigueDataView", MasterView = FatigueView };
			splitContainer.Panel1.Controls.Add(FatigueView);
			splitContainer.Panel2.Controls.Add(FatigueDataView);
			ActiveView = FatigueView;
		}

		public FatigueView FatigueView { get; }

		public FatigueDataView FatigueDataView { get; }
	}
}
