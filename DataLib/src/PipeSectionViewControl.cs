/*
 * Hosts a grid of pipe sections in one split panel and, in tabs in the other, grids of the bends,
 * miters and tees belonging to the current section. Grid rows carry integer tags, and grid events
 * such as value requests, pushes, row adds, deletes, validation, edit starts and pre-paint are
 * turned into tag-based events raised from this control, where host handlers supply values or set
 * Cancel. When the current section row changes, CurrentPipeSectionChanged lets the host fill the
 * Bends, Miters and Tees tag arrays, which then repopulate the three detail grids. ProcessEvents
 * flags are switched off around bulk row changes so those changes do not call back into the host.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using WinFormsExtension;

namespace DataLib
{
	public class PipeSectionViewControl : GridViewSplittedControl
	{
		/// <summary>
		/// Starts as ShowAllColumns; the PipeSectionViewMode setter compares against it and skips
		/// the column work when the mode is unchanged.
		/// </summary>
		private PipeSectionViewMode _pipeSectionViewMode;
		private PipeSectionView _pipeSectionView;
		private SectionBendView _bendView;
		private SectionTeeView _teeView;
		private SectionMiterView _miterView;
		private TabControl _tabControl;
		/// <summary>
		/// Disposed in Dispose when disposing is true.
		/// </summary>
		private IContainer components = null;

		#region events
		/// <summary>
		/// Most of these events are raised by calling the delegate directly rather than with
		/// ?.Invoke, so each one the handlers raise needs a subscriber before its grid event fires.
		/// </summary>
		public event GridViewCtrlCellValueEventHandler PipeSectionValueNeeded;
		public event GridViewCtrlCellValueEventHandler BendValueNeeded;
		public event GridViewCtrlCellValueEventHandler MiterValueNeeded;
		public event GridViewCtrlCellValueEventHandler TeeValueNeeded;
		public event GridViewCtrlCellValueEventHandler PipeSectionProperties;
		public event EventHandler<EditingControlTypeEventArgs> EditingControlTypeNeeded;
		public event InitializeEditingControlEventHandler InitializeEditingControl;
		public event GridViewCtrlCellValueEventHandler PipeSectionCellValidating;
		public event GridViewCtrlCellValueEventHandler PipeSectionValuePushed;
		public event GridViewCtrlCellValueEventHandler BendValuePushed;
		public event GridViewCtrlCellValueEventHandler MiterValuePushed;
		public event DataGridViewRowEventHandler PipeSectionAdded;
		public event DataGridViewRowEventHandler BendAdded;
		public event DataGridViewRowEventHandler MiterAdded;
		public event DataGridViewRowEventHandler TeeAdded;
		public event GridViewCtrlRowEventHandler PipeSectionDeleting;
		public event GridViewCtrlRowEventHandler BendDeleting;
		public event GridViewCtrlRowEventHandler MiterDeleting;
		public event GridViewCtrlRowEventHandler TeeDeleting;
		public event GridViewCtrlRowEventHandler RowValidating;
		public event GridViewCtrlRowEventHandler PipeSectionNeedToValidating;
		public event GridViewCtrlRowEventHandler BendNeedToValidating;
		public event GridViewCtrlRowEventHandler MiterNeedToValidating;
		public event GridViewCtrlRowEventHandler TeeNeedToValidating;
		public event GridViewCtrlRowEventHandler RowPrePaint;
		/// <summary>
		/// Has no backing field here: subscriptions go straight to the pipe section grid's event.
		/// </summary>
		public event EventHandler BatchRowDeleteChanged
		{
			add {  _pipeSectionView.BatchRowDeleteChanged += value; }
			remove {  _pipeSectionView.BatchRowDeleteChanged -= value; }
		}
		/// <summary>
		/// Handlers fill Bends, Miters and Tees on the args; an array left null empties the
		/// matching detail grid.
		/// </summary>
		public event EventHandler<CurrentPipeSectionChangedEventArgs> CurrentPipeSectionChanged;
		public event GridViewCtrlRowEventHandler EditPipeSectionMaterial;
		public event GridViewCtrlRowEventHandler EditPipeSectionCore;
		public event GridViewCtrlRowEventHandler EditBendSection;
		public event GridViewCtrlRowEventHandler EditMiterSection;
		public event GridViewCtrlRowEventHandler EditTee;
		#endregion

		public PipeSectionViewControl()
		{
			InitializeComponent();
			// The section grid becomes the active view from construction on.
			ActiveView = _pipeSectionView;
			_pipeSectionViewMode = PipeSectionViewMode.ShowAllColumns;
		}

		public void SetPipeSectionRowError(int rowIndex, string errorText) { SetViewRowError(rowIndex, errorText, _pipeSectionView); }
		/// <summary>
		/// The pointer's value is cast to int and used as a row tag, not dereferenced.
		/// </summary>
		public unsafe void SetPipeSectionRowError(void* pTag, string errorText) { SetViewRowError(pTag, errorText, _pipeSectionView); }

		public void SetBendRowError(int rowIndex, string errorText) { SetViewRowError(rowIndex, errorText, _bendView); }
		public unsafe void SetBendRowError(void* pTag, string errorText) { SetViewRowError(pTag, errorText, _bendView); }

		public unsafe void SetTeeRowError(void* pTag, string errorText, bool warning) { SetViewRowError(pTag, errorText, _teeView, warning); }

		/// <summary>
		/// A null or empty errorText resets the row colours to None; otherwise warning chooses
		/// Warning over Error. For example, ("bad", warning false) gives Error, and ("", warning
		/// true) gives None with the error text cleared.
		/// </summary>
		void SetViewRowError(int rowIndex, string errorText, GridView view, bool warning = false)
		{
			RowColors rowColors = string.IsNullOrEmpty(errorText) ? RowColors.None : (warning ? RowColors.Warning : RowColors.Error);
			view.SetRowColors(rowIndex, rowColors);
			view.SetRowErrorText(rowIndex, errorText);
		}

		/// <summary>
		/// When no row carries the tag, nothing happens.
		/// </summary>
		unsafe void SetViewRowError(void* pTag, string errorText, GridView view, bool warning = false)
		{
			DataGridViewRow row = view.GetRowWithTag((int)pTag);
			if(row != null)
				SetViewRowError(row.Index, errorText, view, warning);
		}

		public bool IsPipeSectionSelected(int tag) { return _pipeSectionView.IsRowWithTagSelected(tag); }

		/// <summary>
		/// Tabs were added in the order bends, miters, tees, so 0 selects bends and also focuses
		/// the bend grid; other indices only switch the tab.
		/// </summary>
		public int ActiveTab
		{
			set
			{
				_tabControl.SelectedIndex = value;

				switch(value)
				{
				case 0:
					_bendView.Focus();
					break;
				case 1:
					break;
				}
			}
		}

		public int CurrentSection { get { return _pipeSectionView.CurrentRowTag; } }

		/// <summary>
		/// For the columns it routes, the host's handler does the editing, and the in-cell edit is
		/// always cancelled afterwards. On the section grid only columns 5 and 11 are routed, and
		/// other columns return early, leaving the normal edit alone; bend and miter grids route
		/// only their section column, and the tee grid routes every column.
		/// </summary>
		void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			GridViewCtrlRowEventHandler handler;

			if(sender == _pipeSectionView)
			{
				switch(e.ColumnIndex)
				{
				case 5: handler = EditPipeSectionMaterial; break;
				case 11: handler = EditPipeSectionCore; break;
				default: return;
				}
			}
			else
			{
				// Detail rows need an existing section, so editing is refused while the section
				// grid's current row is its new row.
				if(_pipeSectionView.CurrentRow.IsNewRow) { e.Cancel = true; return; }

				if(sender == _bendView)
				{
					if(e.ColumnIndex != SectionBendView.ColSection)
						return;

					handler = EditBendSection;
				}
				else if(sender == _miterView)
				{
					if(e.ColumnIndex != SectionMiterView.ColSection)
						return;

					handler = EditMiterSection;
				}
				else
					handler = EditTee;
			}

			GridView view = sender as GridView;
			// The grid is disabled while the handler runs so it takes no input, then re-enabled,
			// focused and repainted to show values the handler may have changed.
			view.Enabled = false;

			GridViewCtrlRowEventArgs args = new GridViewCtrlRowEventArgs(GetRowTag(sender, e.RowIndex));
			handler(this, args);

			view.Enabled = true;
			view.Select();
			view.Refresh();

			e.Cancel = true;
		}

		void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			// This is the control's own flag, not a grid's; when it is off, the cell is left
			// without a value.
			if(!ProcessEvents)
				return;

			GridViewCtrlCellValueEventArgs args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex), e.ColumnIndex);
			if(sender == _pipeSectionView)
				PipeSectionValueNeeded(this, args);
			else if(sender == _bendView)
				BendValueNeeded(this, args);
			else if(sender == _miterView)
				MiterValueNeeded(this, args);
			else
				TeeValueNeeded(this, args);

			e.Value = args.Value;
		}

		/// <summary>
		/// The tee grid is not wired to CellValuePushed, so only the other three grids reach this.
		/// </summary>
		void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			GridViewCtrlCellValueEventArgs args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex), e.ColumnIndex) { Value = e.Value };
			if(sender == _pipeSectionView)
				PipeSectionValuePushed(this, args);
			else if(sender == _bendView)
				BendValuePushed(this, args);
			else if(sender == _miterView)
				MiterValuePushed(this, args);
		}

		void OnUserAddedRow(object sender, DataGridViewRowEventArgs e)
		{
			if(sender == _pipeSectionView)
				PipeSectionAdded(this, e);
			else if(sender == _bendView)
				BendAdded(this , e);
			else if(sender == _miterView)
				MiterAdded(this, e);
			else
			{
				// The host accepts a new tee by setting e.Row.Tag; if the tag stays null the row
				// is removed, otherwise it is repainted to show the tee's values.
				TeeAdded(this, e);
				if(e.Row.Tag == null)
					_teeView.Rows.Remove(e.Row);
				else
					_teeView.InvalidateRow(e.Row.Index);
			}
		}

		void OnUserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			GridViewCtrlRowEventArgs args = new GridViewCtrlRowEventArgs(GetRowTag(e.Row));
			if(sender == _pipeSectionView)
			{
				PipeSectionDeleting(this, args);
				// Once a section deletion is not cancelled, the tee and bend grids are cut down to
				// a single row; the miter grid is left unchanged.
				if(!args.Cancel)
				{
					_teeView.RowCount = 1;
					_bendView.RowCount = 1;
				}
			}
			else if(sender == _bendView)
				BendDeleting(this, args);
			else if(sender == _miterView)
				MiterDeleting(this, args);
			else
				TeeDeleting(this, args);

			e.Cancel = args.Cancel;
		}

		void OnInitializeEditingControl(object sender, InitializeEditingControlEventArgs e)
		{
			InitializeEditingControl?.Invoke(sender, e);
		}

		/// <summary>
		/// Events are off while counts drop to zero so the clearing raises no value requests or
		/// validation back to the host.
		/// </summary>
		public void DeleteContents()
		{
			_pipeSectionView.ProcessEvents = false;
			_bendView.ProcessEvents = false;
			_miterView.ProcessEvents = false;
			_teeView.ProcessEvents = false;

			SetViewRowCount(_pipeSectionView, 0);
			SetViewRowCount(_bendView, 0);
			SetViewRowCount(_miterView, 0);
			SetViewRowCount(_teeView, 0);

			_pipeSectionView.ProcessEvents = true;
			_bendView.ProcessEvents = true;
			_miterView.ProcessEvents = true;
			_teeView.ProcessEvents = true;
		}

		public void PopulateSections(int[] tags)
		{
			_pipeSectionView.ProcessEvents = false;

			PopulateGridViewData(_pipeSectionView, tags);

			_pipeSectionView.ProcessEvents = true;
		}

		public void AddPipeSection(int tag) { _pipeSectionView.AddRow(tag); }
		/// <summary>
		/// Returns false and only repaints when a row with this tag already exists, so a tee is
		/// never listed twice.
		/// </summary>
		public bool AddTee(int tag)
		{
			bool result = _teeView.GetRowWithTag(tag) == null;
			if(result)
				_teeView.AddRow(tag);
			else
				_teeView.Refresh();

			return result;
		}

		public void ReplaceSection(int newTag, int oldTag)
		{
			// GetRowWithTag returns null for an unknown tag, so an unknown oldTag throws here;
			// invalidating makes the row fetch its cells again under the new tag.
			DataGridViewRow row = _pipeSectionView.GetRowWithTag(oldTag);
			row.Tag = newTag;
			_pipeSectionView.InvalidateRow(row.Index);
		}

		public void DeletePipeSection(int tag) { _pipeSectionView.DeleteRowWithTag(tag); }
		public void DeleteBend(int tag) { _bendView.DeleteRowWithTag(tag); }
		public void DeleteMiter(int tag) { _miterView.DeleteRowWithTag(tag); }
		public void DeleteTee(int tag) { _teeView.DeleteRowWithTag(tag); }

		void OnEditingControlTypeNeeded(object sender, EditingControlTypeEventArgs e)
		{
			EditingControlTypeNeeded?.Invoke(sender, e);
		}

		public PipeSectionViewMode PipeSectionViewMode
		{
			get { return _pipeSectionViewMode; }
			set
			{
				if(value == _pipeSectionViewMode)
					return;

				_pipeSectionViewMode = value;

				// The mask names columns to hide, since its complement is passed to ShowColumns.
				// ShowAllColumns matches no case and keeps 0, so ~0 leaves every bit set; CodeASME
				// and HideAllColumns share one section-grid mask but differ for the bend grid.
				uint uiColumns = 0;
				switch(value)
				{
				case PipeSectionViewMode.CodeRD:
					uiColumns = 256;
					break;
				case PipeSectionViewMode.CodeEn2020:
					uiColumns = 464;
					break;
				case PipeSectionViewMode.CodeASME:
				case PipeSectionViewMode.HideAllColumns:
					uiColumns = 1488;
					break;
				}

				_pipeSectionView.ShowColumns(~uiColumns);

				switch(value)
				{
				case PipeSectionViewMode.CodeASME:
					uiColumns = 8;
					break;
				case PipeSectionViewMode.HideAllColumns:
					uiColumns = 12;
					break;
				default:
					uiColumns = 0;
					break;
				}

				_bendView.ShowColumns(~uiColumns);
			}
		}

		void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Only the section grid is wired here, and the formatted (typed) value is passed for
			// the host to check.
			GridViewCtrlCellValueEventArgs args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex), e.ColumnIndex) { Value = e.FormattedValue };
			PipeSectionCellValidating(this, args);
			e.Cancel = args.Cancel;
		}

		void OnRowValidating(object sender, DataGridViewCellCancelEventArgs e)
		{
			GridViewCtrlRowEventArgs args = new GridViewCtrlRowEventArgs(GetRowTag(sender, e.RowIndex), e.RowIndex);
			RowValidating(this, args);
			e.Cancel = args.Cancel;
			GridView view = (GridView)sender;
			// The host's ErrorText colours and labels the row, and null or empty clears the
			// marking.
			SetViewRowError(e.RowIndex, args.ErrorText, view);

			if(args.ColumnIndex < 0)
				return;

			// When the host names a column, focus moves to that cell with the grid's events off so
			// the move does not start another validation round.
			view.ProcessEvents = false;
			view.CurrentCell = view[args.ColumnIndex, args.RowIndex];
			view.ProcessEvents = true;
		}

		void OnRowNeedToValidating(object sender, DataGridViewCellCancelEventArgs e)
		{
			// While the control's ProcessEvents is off, validation is always refused.
			if(!ProcessEvents)
			{
				e.Cancel = true;
				return;
			}

			GridViewCtrlRowEventArgs args = new GridViewCtrlRowEventArgs(GetRowTag(sender, e.RowIndex));
			if(sender == _pipeSectionView)
				PipeSectionNeedToValidating(this, args);
			else if(sender == _bendView)
				BendNeedToValidating(this, args);
			else if(sender == _miterView)
				MiterNeedToValidating(this, args);
			else
				TeeNeedToValidating(this, args);

			e.Cancel = args.Cancel;
		}

		void OnRowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
		{
			GridView view = sender as GridView;
			// The new row and rows still in the grid's default colours are skipped, so the host is
			// asked only about rows already marked.
			if(e.RowIndex == view.NewRowIndex)
				return;

			DataGridViewRow row = view.Rows[e.RowIndex];
			if((row.DefaultCellStyle.BackColor == view.DefaultCellStyle.BackColor) && (row.DefaultCellStyle.ForeColor == view.DefaultCellStyle.ForeColor))
				return;
			GridViewCtrlRowEventArgs args = new GridViewCtrlRowEventArgs(GetRowTag(sender, e.RowIndex), e.RowIndex);
			RowPrePaint(this, args);

			// Cancel from the host clears that row's colours and error text.
			if(args.Cancel)
				SetViewRowError(e.RowIndex, null, view);
		}

		public void RefreshViews(int tag)
		{
			// An unknown tag throws; when the tag is the current section, the detail grids are
			// also refilled.
			DataGridViewRow currentRow = _pipeSectionView.GetRowWithTag(tag);
			_pipeSectionView.InvalidateRow(currentRow.Index);
			if(tag == CurrentSection)
				OnCurrentPipeSectionChanged(this, new GridViewCtrlRowEventArgs(currentRow.Index));
		}

		/// <summary>
		/// Converts the row index from the section grid into its tag before refilling the detail
		/// grids.
		/// </summary>
		void OnCurrentPipeSectionChanged(object sender, GridViewCtrlRowEventArgs args) { OnCurrentPipeSectionChanged(new CurrentPipeSectionChangedEventArgs(_pipeSectionView.GetRowTag(args.RowIndex))); }
		void OnCurrentPipeSectionChanged(CurrentPipeSectionChangedEventArgs e)
		{
			CurrentPipeSectionChanged(this, e);

			if(e.Bends == null)
				SetViewRowCount(_bendView, 0);
			else
				PopulateGridViewData(_bendView, e.Bends);

			if(e.Miters == null)
				SetViewRowCount(_miterView, 0);
			else
				PopulateGridViewData(_miterView, e.Miters);

			if(e.Tees == null)
				SetViewRowCount(_teeView, 0);
			else
				PopulateGridViewData(_teeView, e.Tees);
		}

		public unsafe void SetPipeSectionCell(int columnIndex, void* pTag) { SetViewCurrentCell(columnIndex, pTag, _pipeSectionView); }
		public unsafe void SetBendCell(int columnIndex, void* pTag) { SetViewCurrentCell(columnIndex, pTag, _bendView); }
		public unsafe void SetMiterCell(int columnIndex, void* pTag) { SetViewCurrentCell(columnIndex, pTag, _miterView); }
		public unsafe void SetTeeCell(int columnIndex, void* pTag) { SetViewCurrentCell(columnIndex, pTag, _teeView); }
		unsafe void SetViewCurrentCell(int columnIndex, void* pTag, GridView view)
		{
			// Nothing is moved while the grid is already changing its current cell; a negative
			// column becomes 0, and the cell is set only when the row exists and both the column
			// and the row are visible.
			if(view.CurrentCellAddresChanging)
				return;

			view.ProcessEvents = false;

			if(columnIndex < 0)
				columnIndex = 0;

			DataGridViewRow row = view.GetRowWithTag((int)pTag);
			if((row != null) && view.Columns[columnIndex].Visible && ((view.Rows.GetRowState(row.Index) & DataGridViewElementStates.Visible) != 0))
				view.CurrentCell = row.Cells[columnIndex];
			view.ProcessEvents = true;
		}

		public int[] SelectedPipeSections
		{
			get
			{
				// The new row is filtered out, and each remaining tag must be an int or the cast
				// throws.
				return _pipeSectionView.SelectedRows.Cast<DataGridViewRow>().Where((DataGridViewRow r) => !r.IsNewRow).Select(r => r.Tag).Cast<int>().ToArray();
			}
		}

		public int SelectedPipeSectionsCount
		{
			get
			{
				// Counts every selected row, so it can exceed SelectedPipeSections.Length when the
				// new row is selected.
				return _pipeSectionView.SelectedRows.Count;
			}
		}

		/// <summary>
		/// Finds the section row whose column 0 text equals e.Name ignoring case and returns the
		/// requested column's value; no match gives null, and more than one match throws from
		/// SingleOrDefault.
		/// </summary>
		void OnPipeSectionValueNeeded(object sender, GridViewCtrlCellValueEventArgs e)
		{
			DataGridViewRow row = _pipeSectionView.Rows.Cast<DataGridViewRow>().SingleOrDefault((DataGridViewRow r) => string.Compare(r.Field<string>(0), e.Name, StringComparison.OrdinalIgnoreCase) == 0);
			e.Value = row?.Cells[e.ColumnIndex].Value;
		}

		void OnPipeSectionProperties(object sender, DataGridViewCellValueEventArgs e)
		{
			GridViewCtrlCellValueEventArgs args = new GridViewCtrlCellValueEventArgs(_pipeSectionView.GetRowTag(e.RowIndex));
			PipeSectionProperties(this, args);
			// Unless the host cancels, the detail grids are refilled for args.Tag.
			if(!args.Cancel)
				OnCurrentPipeSectionChanged(new CurrentPipeSectionChangedEventArgs(args.Tag));
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Only the section grid is wired to validation, editing-control, current-row and
		/// Properties events, and the tee grid has no CellValuePushed handler.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PipeSectionViewControl));
			_bendView = new SectionBendView();
			_teeView = new SectionTeeView();
			_miterView = new SectionMiterView();
			_pipeSectionView = new PipeSectionView();
			_tabControl = new TabControl();
			TabPage tabPageBends = new TabPage();
			TabPage tabPageTees = new TabPage();
			TabPage tabPageMiters = new TabPage();
			((ISupportInitialize)splitContainer).BeginInit();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			tabPageBends.SuspendLayout();
			((ISupportInitialize)_bendView).BeginInit();
			tabPageTees.SuspendLayout();
			((ISupportInitialize)_teeView).BeginInit();
			tabPageMiters.SuspendLayout();
			((ISupportInitialize)_miterView).BeginInit();
			((ISupportInitialize)_pipeSectionView).BeginInit();
			_tabControl.SuspendLayout();
			SuspendLayout();
			//
			// splitContainer
			//
			resources.ApplyResources(splitContainer, "splitContainer");
			splitContainer.Panel1.Controls.Add(_pipeSectionView);
			splitContainer.Panel2.Controls.Add(_tabControl);
			//
			// tabPageBends
			//
			tabPageBends.Controls.Add(_bendView);
			resources.ApplyResources(tabPageBends, "tabPageBends");
			tabPageBends.Name = "tabPageBends";
			tabPageBends.UseVisualStyleBackColor = true;
			//
			// _bendView
			//
			resources.ApplyResources(_bendView, "_bendView");
			_bendView.Name = "_bendView";
			_bendView.CellBeginEdit += new DataGridViewCellCancelEventHandler(OnCellBeginEdit);
			_bendView.CellValueNeeded += new DataGridViewCellValueEventHandler(OnCellValueNeeded);
			_bendView.CellValuePushed += new DataGridViewCellValueEventHandler(OnCellValuePushed);
			_bendView.UserAddedRow += new DataGridViewRowEventHandler(OnUserAddedRow);
			_bendView.UserDeletingRow += new DataGridViewRowCancelEventHandler(OnUserDeletingRow);
			_bendView.RowNeedToValidating += new DataGridViewCellCancelEventHandler(OnRowNeedToValidating);
			_bendView.RowPrePaint += new DataGridViewRowPrePaintEventHandler(OnRowPrePaint);
			_bendView.PipeSectionValueNeeded += new EventHandler<GridViewCtrlCellValueEventArgs>(OnPipeSectionValueNeeded);
			//
			// tabPageTees
			//
			tabPageTees.Controls.Add(_teeView);
			resources.ApplyResources(tabPageTees, "tabPageTees");
			tabPageTees.Name = "tabPageTees";
			tabPageTees.UseVisualStyleBackColor = true;
			//
			// _teeView
			//
			resources.ApplyResources(_teeView, "_teeView");
			_teeView.Name = "_teeView";
			_teeView.CellBeginEdit += new DataGridViewCellCancelEventHandler(OnCellBeginEdit);
			_teeView.CellValueNeeded += new DataGridViewCellValueEventHandler(OnCellValueNeeded);
			_teeView.UserAddedRow += new DataGridViewRowEventHandler(OnUserAddedRow);
			_teeView.UserDeletingRow += new DataGridViewRowCancelEventHandler(OnUserDeletingRow);
			_teeView.RowNeedToValidating += new DataGridViewCellCancelEventHandler(OnRowNeedToValidating);
			_teeView.RowPrePaint += new DataGridViewRowPrePaintEventHandler(OnRowPrePaint);
			//
			// tabPageMiters
			//
			tabPageMiters.Controls.Add(_miterView);
			resources.ApplyResources(tabPageMiters, "tabPageMiters");
			tabPageMiters.Name = "tabPageMiters";
			//
			// _miterView
			//
			resources.ApplyResources(_miterView, "_miterView");
			_miterView.Name = "_miterView";
			_miterView.CellBeginEdit += new DataGridViewCellCancelEventHandler(OnCellBeginEdit);
			_miterView.CellValueNeeded += new DataGridViewCellValueEventHandler(OnCellValueNeeded);
			_miterView.CellValuePushed += new DataGridViewCellValueEventHandler(OnCellValuePushed);
			_miterView.UserAddedRow += new DataGridViewRowEventHandler(OnUserAddedRow);
			_miterView.UserDeletingRow += new DataGridViewRowCancelEventHandler(OnUserDeletingRow);
			_miterView.RowNeedToValidating += new DataGridViewCellCancelEventHandler(OnRowNeedToValidating);
			_miterView.RowPrePaint += new DataGridViewRowPrePaintEventHandler(OnRowPrePaint);
			//
			// _pipeSectionView
			//
			resources.ApplyResources(_pipeSectionView, "_pipeSectionView");
			_pipeSectionView.Name = "_pipeSectionView";
			_pipeSectionView.InitializeEditingControl += new InitializeEditingControlEventHandler(OnInitializeEditingControl);
			_pipeSectionView.CellBeginEdit += new DataGridViewCellCancelEventHandler(OnCellBeginEdit);
			_pipeSectionView.CellValueNeeded += new DataGridViewCellValueEventHandler(OnCellValueNeeded);
			_pipeSectionView.CellValuePushed += new DataGridViewCellValueEventHandler(OnCellValuePushed);
			_pipeSectionView.UserAddedRow += new DataGridViewRowEventHandler(OnUserAddedRow);
			_pipeSectionView.UserDeletingRow += new DataGridViewRowCancelEventHandler(OnUserDeletingRow);
			_pipeSectionView.EditingControlTypeNeeded += new EventHandler<EditingControlTypeEventArgs>(OnEditingControlTypeNeeded);
			_pipeSectionView.CellValidating += new DataGridViewCellValidatingEventHandler(OnCellValidating);
			_pipeSectionView.RowValidating += new DataGridViewCellCancelEventHandler(OnRowValidating);
			_pipeSectionView.RowNeedToValidating += new DataGridViewCellCancelEventHandler(OnRowNeedToValidating);
			_pipeSectionView.RowPrePaint += new DataGridViewRowPrePaintEventHandler(OnRowPrePaint);
			_pipeSectionView.CurrentRowChanged += new GridViewCtrlRowEventHandler(OnCurrentPipeSectionChanged);
			_pipeSectionView.Properties += new DataGridViewCellValueEventHandler(OnPipeSectionProperties);
			//
			// _tabControl
			//
			resources.ApplyResources(_tabControl, "_tabControl");
			_tabControl.Controls.Add(tabPageBends);
			_tabControl.Controls.Add(tabPageMiters);
			_tabControl.Controls.Add(tabPageTees);
			_tabControl.Name = "_tabControl";
			_tabControl.SelectedIndex = 0;
			//
			// PipeSectionViewControl
			//
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Name = "PipeSectionViewControl";
			SplitterRatio = 1.302325581395349;
			splitContainer.Panel1.ResumeLayout(false);
			splitContainer.Panel2.ResumeLayout(false);
			((ISupportInitialize)splitContainer).EndInit();
			splitContainer.ResumeLayout(false);
			tabPageBends.ResumeLayout(false);
			((ISupportInitialize)_bendView).EndInit();
			tabPageTees.ResumeLayout(false);
			((ISupportInitialize)_teeView).EndInit();
			tabPageMiters.ResumeLayout(false);
			((ISupportInitialize)_miterView).EndInit();
			((ISupportInitialize)_pipeSectionView).EndInit();
			_tabControl.ResumeLayout(false);
			ResumeLayout(false);
		}
	}

	/// <summary>
	/// Carries the tag of the new current section; the handler sets the three tag arrays that
	/// decide the rows of the bend, miter and tee grids.
	/// </summary>
	public class CurrentPipeSectionChangedEventArgs : GridViewCtrlEventArgs
	{
		internal CurrentPipeSectionChangedEventArgs(int tag) : base(tag) { }

		public int[] Bends { get; set; }
		public int[] Miters { get; set; }
		public int[] Tees { get; set; }
	}
}
