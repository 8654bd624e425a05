namespace WinFormsExtension;

/// <summary>
/// Text column edited with a combo box: the cell keeps any text, and the grid's
/// InitializeEditingControl handlers fill the list.
/// </summary>
public class GridViewComboBoxTextColumn : DataGridViewTextBoxColumn {
	public GridViewComboBoxTextColumn() {
		CellTemplate = new GridViewComboBoxTextCell();
	}

	public ComboBoxStyle ComboBoxStyle { get; set; } = ComboBoxStyle.DropDown;

	public override object Clone() {
		var column = (GridViewComboBoxTextColumn)base.Clone();
		column.ComboBoxStyle = ComboBoxStyle;
		return column;
	}
}

/// <summary>
/// The grid's EditingControlTypeNeeded handlers may choose another editor than the combo box.
/// </summary>
public class GridViewComboBoxTextCell : DataGridViewTextBoxCell {
	public virtual ComboBoxStyle ComboBoxStyle => (OwningColumn as GridViewComboBoxTextColumn)?.ComboBoxStyle ?? ComboBoxStyle.DropDown;

	public override Type EditType => DataGridView is DataGridViewBase grid
		? grid.GetEditingControlType(ColumnIndex, RowIndex)
		: typeof(DataGridViewComboBoxEditingControl);

	public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle) {
		base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
		if (DataGridView.EditingControl is not ComboBox comboBox) return;
		((IDataGridViewEditingControl)comboBox).EditingControlDataGridView = DataGridView;
		comboBox.DropDownStyle = ComboBoxStyle;
		// A list bound to a data source by a handler is kept; it refilters the source itself.
		if (comboBox.DataSource == null) comboBox.Items.Clear();
		(DataGridView as DataGridViewBase)?.RaiseInitializeEditingControl(ColumnIndex, rowIndex, comboBox.Items);
		// Mono keeps a bound list's selection when the text set matches no item, where .NET's native
		// combo drops it, so Down would pass over the first item.
		if (DataGridViewBase.IsMono) comboBox.SelectedIndex = -1;
		comboBox.Text = initialFormattedValue as string;
	}
}
