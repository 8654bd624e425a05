#region Using directives

using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace DataLib
{
	/// <summary>
	/// Represents the method that will handle the SortColumnChanged event of a DataGridView control.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">A DataGridViewSortEventArgs that contains the event data.</param>
	public delegate void DataGridViewSortEventHandler(object sender, DataGridViewSortEventArgs e);

	/// <summary>
	/// Represents the event data for the SortColumnChanged event of a DataGridView.
	/// </summary>
	public class DataGridViewSortEventArgs : EventArgs
	{
		private readonly DataGridViewColumn _dataGridViewColumn;
		private readonly ListSortDirection _direction;

		/// <summary>
		/// Initializes a new instance of the <see cref="DataGridViewSortEventArgs"/> class with the specified values.
		/// </summary>
		/// <param name="dataGridViewColumn">The sorted <see cref="DataGridViewColumn"/>.</param>
		/// <param name="direction">A <see cref="ListSortDirection"/> that represents the new sorting direction.</param>
		public DataGridViewSortEventArgs(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
		{
			if (dataGridViewColumn == null)
				throw new System.ArgumentNullException("dataGridViewColumn");
			_dataGridViewColumn = dataGridViewColumn;
			_direction = direction;
		}

		/// <summary>
		/// Gets the sorted column index.
		/// </summary>
		public int ColumnIndex
		{
			get { return _dataGridViewColumn.Index; }
		}

		/// <summary>
		/// Gets the sorting direction.
		/// </summary>
		public ListSortDirection Direction
		{
			get { return _direction; }
		}
	}

	/// <summary>
	/// Represents a Microsoft Windows control that displays data in table.
	/// </summary>
	public class DataGridView : System.Windows.Forms.DataGridView
	{
		/// <summary>
		/// Member order is load-bearing: OnCellPainting adds SortOrder (None 0, Ascending 1,
		/// Descending 2) to HdrImgOrdinary or HdrImgFilter, so each base must be followed by its
		/// Asc and Desc entries.
		/// </summary>
		private enum HeaderImages
		{
			HdrImgOrdinary,
			HdrImgSortAsc,
			HdrImgSortDesc,
			HdrImgFilter,
			HdrImgFilterAsc,
			HdrImgFilterDesc,
		}

		/// <summary>
		/// One entry per grid column index; null means that column has no filter. BuildFilter
		/// combines the non-null entries.
		/// </summary>
		private readonly StringCollection _filters;
		private Timer _timer;
		/// <summary>
		/// Occurs when clicked on a sort item.
		/// </summary>
		public event DataGridViewSortEventHandler SortColumnChanged;
		/// <summary>
		/// Index of the column whose header menu is open or just closed, or -1 when none.
		/// </summary>
		private int _clickedCol = -1;
		private static System.Resources.ResourceManager _resourceMan;
		private bool _tableDefined;

		/// <summary>
		/// Initializes DataGridView instance.
		/// </summary>
		public DataGridView()
		{
			_tableDefined = false;
			_filters = new StringCollection();
		}

		private static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(_resourceMan, null))
				{
					_resourceMan = new System.Resources.ResourceManager(typeof(DataGridView));
				}
				return _resourceMan;
			}
		}

		/// <summary>Raises the CellPaint event.</summary>
		/// <param name="e">A DataGridViewCellPaintingEventArgs that contains the event data.</param>
		protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex == -1 && Table != null && e.ColumnIndex != -1)
			{
				DataGridViewColumn column = Columns[e.ColumnIndex];
				// Worked example: a filtered column sorted descending gives HdrImgFilter + 2 =
				// HdrImgFilterDesc. The enum member name is also the resource key.
				HeaderImages image = ColumnHasFilter(e.ColumnIndex) ? HeaderImages.HdrImgFilter : HeaderImages.HdrImgOrdinary;
				if (column == SortedColumn)
					image += (int)SortOrder;
				// Paints the header without its content background, then draws the icon over it.
				e.Paint(e.CellBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentBackground);
				using Bitmap bitmap = (Bitmap)ResourceManager.GetObject(image.ToString());
				bitmap.MakeTransparent(Color.Magenta);
				// The icon's left edge is 17 px from the cell's right edge, and the icon is
				// centred for a 16 px height. For a cell with Top 0 and Bottom 24 the icon's top
				// is at 4.
				e.Graphics.DrawImage(bitmap, e.CellBounds.Right - 17, (e.CellBounds.Top + e.CellBounds.Bottom) / 2 - 8);
				e.Handled = true;
			}
			else
				base.OnCellPainting(e);
		}

		/// <summary>Raises the ColumnHeaderMouseClick event.</summary>
		/// <param name="e">A DataGridViewCellMouseEventArgs that contains the event data.</param>
		protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
		{
			if (Table == null)
			{
				base.OnColumnHeaderMouseClick(e);
				return;
			}

			// Cancels the pending reset from HeaderMenu_Closed so that the check below still sees
			// the column of the menu that just closed.
			if (_timer != null)
			{
				_timer.Stop();
				_timer = null;
			}
			if (Table.Rows.Count == 0)
			{
				return;
			}
			// A click on the header whose menu has just closed only clears the state. Clicking the
			// header of an open menu therefore closes it without reopening it.
			if (e.ColumnIndex == _clickedCol)
			{
				_clickedCol = -1;
				return;
			}

			// e.Location is relative to the clicked header cell. Adding the row headers' width and
			// the widths of the visible columns before it, less the horizontal scroll, moves X to
			// that cell. Example: X 5 in column 2 after widths 100 and 80, no row headers and no
			// scroll gives the grid's screen X plus 185.
			Point clientAreaUpperLeft = PointToScreen(e.Location);
			_clickedCol = e.ColumnIndex;
			int i;
			for (i = 0; i < _clickedCol; ++i)
				if (Columns[i].Visible) clientAreaUpperLeft.X += Columns[i].Width;
			clientAreaUpperLeft.X += (RowHeadersVisible ? RowHeadersWidth : 0) - HorizontalScrollingOffset;
			HeaderMenuStrip menuStrip = new HeaderMenuStrip(IsNumericColumn(_clickedCol));
			menuStrip.ItemClicked += HeaderMenu_ItemClicked;
			menuStrip.OkClicked += HeaderMenu_OkClicked;
			menuStrip.CancelClicked += HeaderMenu_CancelClicked;
			menuStrip.Closed += HeaderMenu_Closed;
			menuStrip.ClearFilterEnabled = ColumnHasFilter(_clickedCol);
			// Deduplicates values across both passes. Values on the visible grid rows are added
			// checked. Values only in rows hidden by this column's own filter are added unchecked.
			Hashtable hashTable = new Hashtable();

			var gridValues = from row in Rows.Cast<DataGridViewRow>()
			          select row.Cells[_clickedCol].Value into obj 
			          where obj != null 
			          select obj;
			foreach (var obj in gridValues.Where(obj => !hashTable.Contains(obj)))
			{
				hashTable.Add(obj, null);
				menuStrip.AddListBoxItem(obj, true);
			}

			string filter = BuildFilter(_clickedCol);
			// Leaves out this column's filter but keeps the other columns' filters. Values
			// excluded by other columns are not offered.
			DataRow[] dataRows = filter != null ? Table.Select(filter) : Table.Select();
			// A DataRow returns DBNull.Value for nulls, so it passes the null test and becomes an
			// entry. The OK handler turns it into "Is Null".
			var tableValues = from row in dataRows
			           select row[Columns[_clickedCol].DataPropertyName] into obj 
			           where obj != null 
			          select obj;
			foreach (var obj in tableValues.Where(obj => !hashTable.Contains(obj)))
			{
				hashTable.Add(obj, null);
				menuStrip.AddListBoxItem(obj, false);
			}

			menuStrip.Show(clientAreaUpperLeft);
		}

		private void HeaderMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			if (_clickedCol < 0)
				return;
			_timer = new Timer {Interval = 250};
			_timer.Tick += Timer_Tick;
			_timer.Start();
		}

		private void Timer_Tick(object sender, System.EventArgs e)
			
		{
			_timer.Stop();
			_clickedCol = -1;
			_timer = null;
		}

		private void HeaderMenu_CancelClicked(object sender)
		{
			_clickedCol = -1;
		}

		private void HeaderMenu_OkClicked(object sender)
		{
			var headerMenuStrip = sender as HeaderMenuStrip;
			// If every value is checked or none is, the column is left unfiltered.
			if (headerMenuStrip.CheckSelectAll || headerMenuStrip.CheckedItemsCount == 0)
				_filters[_clickedCol] = null;
			else
			{
				_filters[_clickedCol] = string.Empty;
				System.Collections.IList items = headerMenuStrip.CheckedItems;
				// Numbers go unquoted and text is single-quoted with embedded quotes doubled. For
				// example, O'Brien becomes [Name]='O''Brien'.
				char marker = IsNumericColumn(_clickedCol) ? ' ' : '\'';

				string cascadedOrOperator = null;
				string skeleton = '[' + Columns[_clickedCol].DataPropertyName + "]=";
				foreach (object item in items)
				{
					// Joins the checked values with OR. BuildFilter later wraps the whole group in
					// parentheses.
					if (cascadedOrOperator != null)
						_filters[_clickedCol] += cascadedOrOperator;
					else
						cascadedOrOperator = " OR ";
					if (item == DBNull.Value)
						_filters[_clickedCol] += "([" + Columns[_clickedCol].DataPropertyName + "] Is Null)";
					else
						_filters[_clickedCol] += skeleton + marker + (item == DBNull.Value ? "" : Convert.ToString(item, marker == ' ' ? System.Globalization.CultureInfo.InvariantCulture : System.Globalization.CultureInfo.CurrentCulture).Replace("'", "''")) + marker;
				}
			}
			Table.DefaultView.RowFilter = BuildFilter();

			_clickedCol = -1;
		}

		/// <summary>
		/// Clears all filters in a table.
		/// </summary>
		public void ClearAllFilters()
		{
			// Nulls the entries without removing them, so the indices stay aligned with the
			// columns.
			for (int i = _filters.Count; i-- != 0; )
			{
				_filters[i] = null;
			}
			Table.DefaultView.RowFilter = null;
		}

		/// <summary>
		/// Sorts records in a table.
		/// </summary>
		/// <param name="dataGridViewColumn">Column to be sorted.</param>
		/// <param name="direction">Sort direction.</param>
		public override void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
		{
			// Raised after the base sort has been applied.
			base.Sort(dataGridViewColumn, direction);
			if (SortColumnChanged != null)
				SortColumnChanged(this, new DataGridViewSortEventArgs(dataGridViewColumn, direction));
		}

		private void HeaderMenu_ItemClicked(object sender, HeaderMenuItemClickedEventArgs e)
		{
			switch (e.ItemIndex)
			{
				case HeaderMenuStrip.ItemID.SortAZ:

					Sort(Columns[_clickedCol], ListSortDirection.Ascending);
					break;
				case HeaderMenuStrip.ItemID.SortZA:

					Sort(Columns[_clickedCol], ListSortDirection.Descending);
					break;
				case HeaderMenuStrip.ItemID.ClearFilter:

					_filters[_clickedCol] = null;
					Table.DefaultView.RowFilter = BuildFilter();
					break;
				case HeaderMenuStrip.ItemID.Filter:

					DataGridViewColumn col = Columns[_clickedCol];

					string filter = null;
					string columnExpression = '[' + col.DataPropertyName + ']';
					string oldFilter = _filters[col.Index];
					FilterDialog dlg = null;
					// SubItemIndex is compared by value with ItemID constants, so these branches
					// depend on the submenu order matching those values.
					if (IsNumericColumn(_clickedCol))
						switch (e.SubItemIndex)
						{
							case HeaderMenuStrip.ItemID.SortAZ:
								filter = columnExpression + "={0}";
								break;
							case HeaderMenuStrip.ItemID.SortZA:
								filter = columnExpression + "<>{0}";
								break;
							case HeaderMenuStrip.ItemID.Separator1:
								filter = columnExpression + "<={0}";
								break;
							case HeaderMenuStrip.ItemID.ClearFilter:
								filter = columnExpression + ">={0}";
								break;
							case HeaderMenuStrip.ItemID.Filter:
								// Example: inputs 10 and 20 give 10<=[Qty] AND [Qty]<=20.
								filter = "{0}<=" + columnExpression + " AND " + columnExpression + "<={1}";
								dlg = new BetweenNumbersDlg();
								break;
						}
					else
						switch (e.SubItemIndex)
						{
							case HeaderMenuStrip.ItemID.SortAZ:
								filter = columnExpression + "='{0}'";
								break;
							case HeaderMenuStrip.ItemID.SortZA:
								filter = columnExpression + "<>'{0}'";
								break;
							case HeaderMenuStrip.ItemID.Separator1:
								// The patterns are: starts with (value*), contains (*value*) and
								// ends with (*value), each with a NOT form.
								filter = columnExpression + "LIKE '{0}*'";
								break;
							case HeaderMenuStrip.ItemID.ClearFilter:
								filter = columnExpression + "NOT LIKE '{0}*'";
								break;
							case HeaderMenuStrip.ItemID.Filter:
								filter = columnExpression + "LIKE '*{0}*'";
								break;
							case HeaderMenuStrip.ItemID.Separator2:
								filter = columnExpression + "NOT LIKE '*{0}*'";
								break;
							case HeaderMenuStrip.ItemID.ListBox:
								filter = columnExpression + "LIKE '*{0}'";
								break;
							case HeaderMenuStrip.ItemID.OkCancelCtrl:
								filter = columnExpression + "NOT LIKE '*{0}'";
								break;
						}
					// The Between dialog keeps its own label text from resources.
					if (dlg == null)
						dlg = new FilterDialog {Label1 = col.Name + ' ' + ResourceManager.GetString(e.ClickedItem.Name)};
					// If DataView rejects the expression, the previous filter is restored and the
					// same dialog reopens with its typed text. Cancel keeps the previous filter.
					while (true)
					{
						if (dlg.ShowDialog(this) == DialogResult.Cancel)
							break;
						_filters[col.Index] = string.Format(filter, dlg.Input1.Replace("'", "''"), dlg.Input2);
						try
						{
							Table.DefaultView.RowFilter = BuildFilter();
						}
						catch (System.Exception)
						{
							_filters[col.Index] = oldFilter;
							MessageBox.Show(Properties.Resources.PromptEnterAValidValue);
							continue;
						}
						break;
					}
					break;
			}
			_clickedCol = -1;
		}

		// DataColumnCollection.CollectionChanged Event Handler
		private void DataTableColumns_CollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			switch (e.Action)
			{
				case CollectionChangeAction.Add:

					_filters.Add(null);
					break;
				case CollectionChangeAction.Remove:

					_filters.Clear();
					if (Table.Columns.Count > 0)
						_filters.AddRange(new string[Table.Columns.Count]);
					break;
				default:

					return;
			}
		}

		/// <summary>
		/// Gets the integral width of the column.
		/// </summary>
		public int IntegralWidth
		{
			get { return (from DataGridViewColumn col in Columns 
				     where col.Visible 
				     select col.Width).Sum(); }
		}

		/// <summary>
		/// Gets or sets a table to be displayed.
		/// </summary>
		public DataTable Table
		{
			get
			{
				// Returns null until the setter has run, even if DataSource holds a DataTable.
				// Header menus and icons stay off until then.
				if (!_tableDefined) return null;
				return DataSource as DataTable;
			}
			set
			{
				// Unhooks the table shown so far, so only the new table (once) updates the filters.
				if (Table != null)
					Table.Columns.CollectionChanged -= DataTableColumns_CollectionChanged;
				_tableDefined = true;

				// Builds columns only when auto-generation is off and no columns exist, so
				// ReadOnly must be set before Table. The "_ID" column is skipped.
				if (!AutoGenerateColumns && ColumnCount == 0)
				{
					foreach (DataColumn column in value.Columns)
					{
						if (column.ColumnName == "_ID")
							continue;
						DataGridViewColumn columnStyle = null;
						foreach (DataRelation relation in value.ParentRelations)
						{
							// Only the first child column of each parent relation becomes a combo
							// column. Its items are the parent's first key column values.
							if (relation.ChildColumns[0] == column)
							{
								var comboColumnStyle = new DataGridViewComboBoxColumn
									{
									DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing,
								};
								foreach (DataRow row in relation.ParentTable.Rows)
								{
									comboColumnStyle.Items.Add(row[relation.ParentColumns[0]]);
								}
								columnStyle = comboColumnStyle;
								break;
							}
						}
						if (columnStyle == null)
							columnStyle = new DataGridViewTextBoxColumn();
						columnStyle.DataPropertyName = column.ColumnName;
						columnStyle.HeaderText = column.Caption;
						columnStyle.ValueType = column.DataType;
						Columns.Add(columnStyle);
					}
				}
				else if (BindingContext == null)
					BindingContext = new BindingContext();

				DataSource = value;

				// Sized to the grid's columns, with all entries null, so any previous filters are
				// dropped.
				_filters.Clear();
				if (Columns.Count > 0)
					_filters.AddRange(new string[Columns.Count]);
				value.Columns.CollectionChanged += DataTableColumns_CollectionChanged;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating if it is readonly.
		/// </summary>
		public new bool ReadOnly
		{
			get
			{
				return base.ReadOnly;
			}
			set
			{
				base.ReadOnly = value;
				SelectionMode = value ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
				MultiSelect = !value;
				AutoGenerateColumns = value;
			}
		}

		/// <summary>
		/// Raises the EditingControlShowing event.
		/// </summary>
		/// <param name="e">A DataGridViewEditingControlShowingEventArgs that contains the event data.</param>
		protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
		{
			base.OnEditingControlShowing(e);
			var comboBox = e.Control as DataGridViewComboBoxEditingControl;
			if (comboBox == null) 
				return;
			// The editing control is reused between cells, so the handler is removed before it is
			// added to avoid duplicates.
			e.Control.KeyPress -= ComboBox_KeyPress;
			e.Control.KeyPress += ComboBox_KeyPress;
		}

		private void ComboBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter in a combo cell commits the edit the same way as in text cells.
			if (e.KeyChar == 13)
			{
				ProcessEnterKey(Keys.Return);
			}
		}

		const int WM_GETDLGCODE = 0x0087;

		/// <summary>
		/// Processes Windows messages.
		/// </summary>
		/// <param name="m">Message to be processed.</param>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_GETDLGCODE)
			{
				// 4 is DLGC_WANTALLKEYS. The grid receives Enter, Tab and Escape itself instead of
				// the containing dialog acting on them.
				m.Result = (System.IntPtr)4;
			}
			else
				base.WndProc(ref m);
		}

		/// <summary>Raises the ColumnAdded event.</summary>
		/// <param name="e">A DataGridViewColumnEventArgs that contains the event data.</param>
		protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
		{
			var comboColumn = e.Column as DataGridViewComboBoxColumn;
			if (comboColumn != null)
			{
				// DisplayStyle is held by the cell template, so it is saved before the template is
				// replaced and then reapplied.
				DataGridViewComboBoxDisplayStyle style = comboColumn.DisplayStyle;
				comboColumn.CellTemplate = new DataGridViewComboBoxCell();
				comboColumn.DisplayStyle = style;
			}
			base.OnColumnAdded(e);
		}

		/// <summary>
		/// Finds a string,
		/// </summary>
		/// <param name="str">The string to look for.</param>
		/// <param name="column">The search column number.</param>
		/// <returns></returns>
		public DataGridViewCell FindString(string str, int column)
		{
			// Compares the displayed text, not the underlying value. Returns null when nothing
			// matches.
			return (from row in Rows.Cast<DataGridViewRow>() 
				where row.Cells[column].FormattedValue.ToString() == str 
				select row.Cells[column]).FirstOrDefault();
		}

		private bool ColumnHasFilter(int colIndex)
		{
			// The Count check covers the state before any table columns are known.
			return _filters.Count > 0 && _filters[colIndex] != null;
		}

		/// <summary>
		/// Selects a row.
		/// </summary>
		/// <param name="key">Target value.</param>
		/// <param name="col">Column index used to find a target value.</param>
		/// <returns>True if the target value is found, false if not.</returns>
		public bool SelectRow(object key, int col)
		{
			if (col < 0 || Columns.Count <= col)
				throw new System.ArgumentOutOfRangeException();
			DataView view = Table.DefaultView;
			// Leaves the view sorted by this column, which re-sorts the grid. The Find position
			// then matches the grid row index.
			view.Sort = Columns[col].DataPropertyName;
			int index = view.Find(key);
			if (index < 0)
				return false;
			CurrentCell = Rows[index].Cells[col];
			return true;
		}

		/// <summary>
		/// Gets a selected string.
		/// </summary>
		/// <param name="cell">The cell number.</param>
		/// <returns>The selected string.</returns>
		public string GetCurSel(int cell)
		{
			if (cell < 0 || CurrentRow == null || CurrentRow.Cells.Count <= cell)
				return null;
			return CurrentRow.Cells[cell].Value?.ToString();
		}

		/// <summary>
		/// Selects a row.
		/// </summary>
		/// <param name="row">Row number to be selected.</param>
		/// <returns>True if the target value is found, false if not.</returns>
		public bool SelectRow(int row)
		{
			if (row < 0 || Rows.Count <= row)
				throw new System.ArgumentOutOfRangeException();
			// Keeps the current column, or uses the first column when there is no current cell.
			int col = CurrentCell == null ? 0 : CurrentCell.ColumnIndex;
			CurrentCell = Rows[row].Cells[col];
			return true;
		}

		/// <summary>
		/// ANDs all non-null column filters except skipCol, each in parentheses. Returns null when
		/// there are none, which clears RowFilter. Example: "[A]=1", null, "[C]='x'" gives ([A]=1)
		/// AND ([C]='x').
		/// </summary>
		private string BuildFilter(int skipCol = -1)
		{
			string cascadingAndOperator = null;
			string rowFilter = null;
			for (int i = 0; i < _filters.Count; ++i)
			{
				if (_filters[i] != null && i != skipCol)
				{
					if (cascadingAndOperator != null)
						rowFilter += cascadingAndOperator;
					else
						cascadingAndOperator = " AND ";
					rowFilter += '(' + _filters[i] + ')';
				}
			}
			return rowFilter;
		}

		/// <summary>
		/// Boolean, DateTime and other types count as text, so their values are quoted and get the
		/// text menu.
		/// </summary>
		private bool IsNumericColumn(int colIndex)
		{
			switch (Type.GetTypeCode(Columns[colIndex].ValueType))
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:

					return true;
			}
			return false;
		}
	}
}
