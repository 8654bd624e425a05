namespace DataLib
{
	public delegate void GridViewCtrlCellValueEventHandler(object sender, GridViewCtrlCellValueEventArgs e);
	public delegate void GridViewCtrlRowEventHandler(object sender, GridViewCtrlRowEventArgs e);
	/// <summary>
	/// Unlike the other handlers, this one takes the plain GridViewCtrlEventArgs.
	/// </summary>
	public delegate void GridViewCtrlCurrentCellChangedEventHandler(object sender, GridViewCtrlEventArgs e);
	public delegate void GridViewCtrlDragDropEventHandler(object sender, GridViewCtrlDragDropEventArgs e);
}
