/*
 * Shows a material grid above tabbed diagram grids of temperature curves for the current material,
 * and holds no curve or material data itself: every cell value is fetched and stored through
 * public events keyed by material tag, row and column. MaterialViewMode decides which material
 * columns, diagram panels and second tab are visible, and relabels shared grids, so one
 * DiagramEdit carries different curves in different modes. For example, _diagramSuSy shows Sa/Tau
 * in RD, _diagramTSa shows Sol in RD, _diagramTSt shows weld data in ASME_B311 and _diagramTSol
 * shows Z in PNAE2022. The *Count setters, the value-needed handlers and the row and push handlers
 * all repeat this same sender-plus-mode routing, so a mode change must be applied before counts
 * are set. A current material tag of 0 is treated as no material, which blocks row adding, context
 * menus and edit commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataLib.Properties;
using WinFormsExtension;
// ReSharper disable SwitchStatementMissingSomeCases

// ReSharper disable SwitchStatementHandlesSomeKnownEnumValuesWithDefault
#pragma warning disable IDE0002

namespace DataLib {

	public partial class MaterialViewControl : GridViewSplittedControl {

		public event GridViewCtrlCellValueEventHandler? MaterialValueNeeded;
		public event GridViewCtrlRowEventHandler? EditMaterialCurve;
		public event GridViewCtrlCellValueEventHandler? MaterialValuePushed;
		public event DataGridViewRowEventHandler? MaterialAdded;
		public event GridViewCtrlRowEventHandler? MaterialDeleting;

		#region ctor

		/// <summary>
		/// InitializeComponent must run first, because every field read below is created there.
		/// </summary>
		public MaterialViewControl() {
			this.InitializeComponent();
			// Captures the designer's column count of the first diagram panel; it bounds the width
			// loop in the MaterialViewMode setter.
			this._panel1ColumnCount = this._tablePanel1.ColumnCount;
			this.ActiveView = this._materialView;
			this.EditPaste = false;
		}

		#endregion
		public int TECount {
			set => this.SetViewRowCount(this._diagramTE, value);
		}

		public int TACount {
			set => this.SetViewRowCount(this._diagramTA, value);
		}

		/// <summary>
		/// TSuSyCount and TSaTauCount both size _diagramSuSy, and only the one that matches the
		/// mode takes effect: Sa-Tau in RD, Su-Sy otherwise; the other value is dropped.
		/// </summary>
		public int TSuSyCount {
			set {
				if (this.MaterialViewMode != MaterialViewMode.RD)
					this.SetViewRowCount(this._diagramSuSy, value);
			}
		}

		public int TSaTauCount {
			set {
				if (this.MaterialViewMode == MaterialViewMode.RD)
					this.SetViewRowCount(this._diagramSuSy, value);
			}
		}

		public int TSaCount {
			set {
				if (this.MaterialViewMode != MaterialViewMode.RD)
					this.SetViewRowCount(this._diagramTSa, value);
			}
		}

		/// <summary>
		/// In RD the Sol curve lives in _diagramTSa, otherwise in _diagramTSol, which TZCount also
		/// sizes for PNAE2022.
		/// </summary>
		public int TSolCount {
			set => this.SetViewRowCount(this.MaterialViewMode == MaterialViewMode.RD
				? this._diagramTSa
				: this._diagramTSol, value);
		}

		/// <summary>
		/// TStCount and TWeldCount share _diagramTSt; ASME_B311 takes only the weld count and every
		/// other mode takes only the St count.
		/// </summary>
		public int TStCount {
			set {
				if (this.MaterialViewMode != MaterialViewMode.ASME_B311)
					this.SetViewRowCount(this._diagramTSt, value);
			}
		}

		public int TWeldCount {
			set {
				if (this.MaterialViewMode == MaterialViewMode.ASME_B311)
					this.SetViewRowCount(this._diagramTSt, value);
			}
		}

		public int TSrTauCount {
			set => this.SetViewRowCount(this._diagramTSrTau, value);
		}

		public int TZCount {
			set => this.SetViewRowCount(this._diagramTSol, value);
		}

		public MaterialViewMode MaterialViewMode {
			get => this._materialViewMode;
			set {
				if (value == this._materialViewMode)
					return;
				// Leaving RD undoes its special setup: the Sa-Tau menu is detached and the grid
				// gets in-cell add and delete back.
				if (this._materialViewMode == MaterialViewMode.RD) {
					this._contextMenuSaTau.Detach();
					this._diagramSuSy.AllowUserToDeleteRows = true;
					this._diagramSuSy.AllowUserToAddRows = true;
				}
				this._materialViewMode = value;
				// Defaults before the switch are one tab, no diagram panel shown, only material
				// column 0, and the second tab split 57.14/0 so only the Sr-Tau diagram has width.
				int nTabs = 1;
				int visibleMask = 0;
				int gridMask = 1;
				float column2Width = 57.14f;
				float column3Width = 0;
				float percent = 0;
				float percent2 = 0;
				var su = "Su";
				var sy = "Sy";
				var sa = "Sa";
				var st = "St";
				var sol = "Sol";
				// gridMask bit i shows material column i, and visibleMask bit i gives width to
				// panel column i (TE, TA, SuSy, TSa, TSt). PNAE: gridMask 0b1_1101_0011 shows
				// columns 0, 1, 4, 6, 7 and 8; visibleMask 0b111 gives TE 30, TA 30 and SuSy 40, a
				// total of 100.
				switch (value) {
				case MaterialViewMode.PNAE:
					visibleMask = 0b111;
					gridMask = 0b1_1101_0011;
					percent2 = 40;
					percent = 30;
					break;
				case MaterialViewMode.PNAE2022:
					visibleMask = 0b111;
					gridMask = 0b1_1111_0001;
					percent2 = 40;
					percent = 30;
					nTabs = 2;
					column2Width = 0;
					column3Width = 100;
					sol = "Z";
					break;
				// RD turns the Su/Sy grid into a Sa-Tau table edited through the context menu, so
				// in-cell add and delete are switched off.
				case MaterialViewMode.RD:
					visibleMask = 0b1111;
					gridMask = 0b1011111;
					su = "Sa";
					sy = "Tau";
					sa = "Sol";
					percent2 = 30.77f;
					percent = 23.07f;
					this._contextMenuSaTau.Attach(this._diagramSuSy);
					this._diagramSuSy.AllowUserToDeleteRows = false;
					this._diagramSuSy.AllowUserToAddRows = false;
					break;
				case MaterialViewMode.ASME:
					visibleMask = 0b1111;
					gridMask = 0b1010001;
					percent2 = 30.77f;
					percent = 23.07f;
					break;
				case MaterialViewMode.PNAE_HT:
					visibleMask = 0b111;
					gridMask = 0b1_1101_1011;
					nTabs = 2;
					percent2 = 40;
					percent = 30;
					break;
				// visibleMask 0b1011 shows panel columns 0, 1 and 3 at 33.33 each, and leaves SuSy
				// hidden; percent2 stays 0 and is never used.
				case MaterialViewMode.ASME_B314:
					visibleMask = 0b1011;
					gridMask = 0b1010001;
					percent = 33.33f;
					break;
				case MaterialViewMode.ASME_NB:
					visibleMask = 0b1111;
					gridMask = 0b1_1101_0011;
					percent2 = 30.77f;
					percent = 23.07f;
					break;
				// Five panels: four at 18.75 plus SuSy at 25 gives 100; the second tab is split
				// 57.14/42.86 between Sr-Tau and Sol.
				case MaterialViewMode.EN:
					visibleMask = 0b11111;
					gridMask = 0b1010001;
					nTabs = 2;
					column3Width = 42.86f;
					percent2 = 25;
					percent = 18.75f;
					break;
				case MaterialViewMode.ASME_B311:
					visibleMask = 0b11111;
					gridMask = 0b10_0101_0001;
					percent2 = 25;
					percent = 18.75f;
					st = "WLD";
					break;
				}
				// The material grid is assumed to have at least ten columns; columns from index 10
				// up are left as they are.
				for (int i = 0; i < 10; i++)
					this._materialView.Columns[i].Visible = ( gridMask & 1 << i ) != 0;
				// Only tabPage2 is ever added or removed, so the tab count is kept at one or two.
				if (nTabs > this._tabControl.TabCount) {
					this._tabControl.TabPages.Add(this.tabPage2);
				} else if (nTabs < this._tabControl.TabCount) {
					this._tabControl.TabPages.Remove(this.tabPage2);
				}
				// Hidden panels get width 0 rather than being removed, so their cells stay in
				// place for a later mode.
				for (int i = 0; i < this._panel1ColumnCount; i++) {
					this._tablePanel1.ColumnStyles[i].Width = ( ( 1 << i ) & visibleMask ) == 0 ? 0 :
						( i == 2 ? percent2 : percent );
					this._tablePanel1.ColumnStyles[i].SizeType = SizeType.Percent;
				}
				// The second panel's split matters only in modes with two tabs; PNAE2022 sets
				// 0/100 so only the Z grid is shown.
				this._tablePanel2.ColumnStyles[0].SizeType = SizeType.Percent;
			    this._tablePanel2.ColumnStyles[0].Width = column2Width;
				this._tablePanel2.ColumnStyles[1].SizeType = SizeType.Percent;
				this._tablePanel2.ColumnStyles[1].Width = column3Width;
				// Headers are reassigned on every mode change, so a label set for one mode, such
				// as WLD or Z, is reset when the mode changes again.
				this._diagramSuSy.ColumnYHeaderText = su;
				this._diagramSuSy.ColumnZHeaderText = sy;
				this._diagramTSa.ColumnYHeaderText = sa;
				this._diagramTSt.ColumnYHeaderText = st;
				this._diagramTSol.ColumnYHeaderText = sol;
			}
		}

		/// <summary>
		/// The material grid's own ProcessEvents is switched off for the fill and switched back on
		/// afterwards.
		/// </summary>
		public void PopulateMaterials(int[] tags) {
			this._materialView.ProcessEvents = false;
			this.PopulateGridViewData(this._materialView, tags);
			this._materialView.ProcessEvents = true;
		}

		/// <summary>
		/// Clears the material rows first, then every diagram; the control-level flag is off
		/// meanwhile, so the diagram value-needed handlers return at once instead of asking the
		/// host about rows being dropped.
		/// </summary>
		public void DeleteContents() {
			this._materialView.ProcessEvents = false;
			this.SetViewRowCount(this._materialView, 0);
			this._materialView.ProcessEvents = true;

			this.ProcessEvents = false;
			DiagramEdit[] diagrams = {
				this._diagramTE,
				this._diagramTA,
				this._diagramSuSy,
				this._diagramTSa,
				this._diagramTSt,
				this._diagramTSrTau,
				this._diagramTSol
			};
			foreach (DiagramEdit d in diagrams) {
				d.ProcessEvents = false;
				this.SetViewRowCount(d, 0);
				d.ProcessEvents = true;
			}

			this.ProcessEvents = true;
		}

		/// <summary>
		/// Turns the grid row index into the row's material tag before asking the host;
		/// MaterialValueNeeded needs a subscriber.
		/// </summary>
		private void OnMaterialValueNeeded(
			object? sender,
			DataGridViewCellValueEventArgs e) {
			if (!this.ProcessEvents)
				return;
			GridViewCtrlCellValueEventArgs args = new(
				this.GetRowTag(sender, e.RowIndex),
				e.ColumnIndex);
			this.MaterialValueNeeded!.Invoke(this, args);
			e.Value = args.Value;
		}

		/// <summary>
		/// Columns 1 to 3 open an external curve editor instead of in-cell editing; any other
		/// column edits normally.
		/// </summary>
		private void OnMaterialBeginEdit(
			object? sender,
			DataGridViewCellCancelEventArgs e) {
			switch (e.ColumnIndex) {
			case 1:
			case 2:
			case 3:
				break;
			default:
				return;
			}

			// The grid is disabled while the host handler runs, then reselected and redrawn so
			// edits made in the editor show up.
			this._materialView.Enabled = false;
			var args = new GridViewCtrlRowEventArgs(this.GetRowTag(sender, e.RowIndex)) {
				ColumnIndex = e.ColumnIndex
			};
			this.EditMaterialCurve!.Invoke(this, args);
			this._materialView.Enabled = true;
			this._materialView.Select();
			this._materialView.Refresh();
			// Always cancelled, so these cells never enter in-cell edit mode.
			e.Cancel = true;
		}

		private void OnMaterialValuePushed(
			object? sender,
			DataGridViewCellValueEventArgs e) {
			GridViewCtrlCellValueEventArgs args = new(
				this.GetRowTag(sender, e.RowIndex),
				e.ColumnIndex) {Value = e.Value};
			this.MaterialValuePushed!.Invoke(this, args);
		}

		private void OnMaterialAdded(object? sender, DataGridViewRowEventArgs e) {
			this.MaterialAdded!.Invoke(this, e);
		}

		private void OnMaterialDeleting(
			object? sender,
			DataGridViewRowCancelEventArgs e) {
			// The host can veto the deletion by setting Cancel on the args.
			GridViewCtrlRowEventArgs args = new(this.GetRowTag(e.Row));
			this.MaterialDeleting!.Invoke(this, args);
			e.Cancel = args.Cancel;
		}

		public void AddMaterial(int tag) => this._materialView.AddRow(tag);

		/// <summary>
		/// Only the row's tag changes; the row's position and selection stay as they were.
		/// </summary>
		public void ReplaceMaterial(int newTag, int oldTag) =>
			this._materialView.GetRowWithTag(oldTag).Tag = newTag;

		public void DeleteMaterial(int tag) => this._materialView.DeleteRowWithTag(tag);

		/// <summary>
		/// Counts raw selected rows, which can include the new row; SelectedMaterials skips it, so
		/// the two can differ by one.
		/// </summary>
		public int SelectedMaterialsCount {
			get => this._materialView.SelectedRows.Count;
		}

		public int[] SelectedMaterials {
			get => this._materialView.SelectedRows.Cast<DataGridViewRow>()
				.Where(r => !r.IsNewRow).Select(r => r.Tag).Cast<int>().ToArray();
		}

		public event GridViewCtrlCellValueEventHandler? TEValueNeeded;

		public event GridViewCtrlCellValueEventHandler? TAValueNeeded;

		public event GridViewCtrlCellValueEventHandler? TSuSyValueNeeded;

		public event GridViewCtrlCellValueEventHandler? TSaTauValueNeeded;

		public event GridViewCtrlCellValueEventHandler? TSaValueNeeded;

		public event GridViewCtrlCellValueEventHandler? TSolValueNeeded;

		public event GridViewCtrlCellValueEventHandler? TZValueNeeded;

		public event GridViewCtrlCellValueEventHandler? TStValueNeeded;

		public event GridViewCtrlCellValueEventHandler? TWeldValueNeeded;

		public event GridViewCtrlCellValueEventHandler? TSrTauValueNeeded;

		public event GridViewCtrlRowEventHandler? TERowAdded;
		public event GridViewCtrlRowEventHandler? TARowAdded;

		public event GridViewCtrlRowEventHandler? TSuSyRowAdded;

		public event GridViewCtrlRowEventHandler? TSaRowAdded;

		public event GridViewCtrlRowEventHandler? TSolRowAdded;

		public event GridViewCtrlRowEventHandler? TZRowAdded;

		public event GridViewCtrlRowEventHandler? TStRowAdded;

		public event GridViewCtrlRowEventHandler? TWeldRowAdded;

		public event GridViewCtrlRowEventHandler? TSaTauBeginEdit;

		public event GridViewCtrlRowEventHandler? TSrTauBeginEdit;

		public event EventHandler? AddNewSaTauDiagram;

		public event EventHandler? AddNewSrTauDiagram;

		public event GridViewCtrlRowEventHandler? TSaTauDeleting;

		public event GridViewCtrlRowEventHandler? TSrTauDeleting;

		public event GridViewCtrlRowEventHandler? TERowDeleted;

		public event GridViewCtrlRowEventHandler? TARowDeleted;

		public event GridViewCtrlRowEventHandler? SuSyRowDeleted;

		public event GridViewCtrlRowEventHandler? TSaRowDeleted;

		public event GridViewCtrlRowEventHandler? TStRowDeleted;

		public event GridViewCtrlRowEventHandler? TSolRowDeleted;

		public event GridViewCtrlRowEventHandler? TZRowDeleted;

		public event GridViewCtrlRowEventHandler? TWeldRowDeleted;

		public event GridViewCtrlCellValueEventHandler? TEValuePushed;

		public event GridViewCtrlCellValueEventHandler? TAValuePushed;

		public event GridViewCtrlCellValueEventHandler? SuSyValuePushed;

		public event GridViewCtrlCellValueEventHandler? TSaValuePushed;

		public event GridViewCtrlCellValueEventHandler? TStValuePushed;

		public event GridViewCtrlCellValueEventHandler? TSolValuePushed;

		public event GridViewCtrlCellValueEventHandler? TZValuePushed;

		public event GridViewCtrlCellValueEventHandler? TWeldValuePushed;

		/// <summary>
		/// The placeholder new row is skipped, and so is everything while ProcessEvents is off.
		/// Args carry the current material tag, column and row; with no subscriber, e.Value takes
		/// whatever args.Value holds.
		/// </summary>
		private void OnTEValueNeeded(object? sender, DataGridViewCellValueEventArgs e) {
			if (!this.ProcessEvents ||
				( (GridView)sender! ).NewRowIndex == e.RowIndex)
				return;
			GridViewCtrlCellValueEventArgs args = new(
				this.CurrentMaterial,
				e.ColumnIndex, e.RowIndex, false);
			this.TEValueNeeded?.Invoke(this, args);
			e.Value = args.Value;
		}

		private void OnTAValueNeeded(object? sender, DataGridViewCellValueEventArgs e) {
			if (!this.ProcessEvents ||
				( (GridView)sender! ).NewRowIndex == e.RowIndex)
				return;
			GridViewCtrlCellValueEventArgs args = new(
				this.CurrentMaterial,
				e.ColumnIndex, e.RowIndex, false);
			this.TAValueNeeded?.Invoke(this, args);
			e.Value = args.Value;
		}

		private void OnSuSyValueNeeded(object? sender, DataGridViewCellValueEventArgs e) {
			if (!this.ProcessEvents ||
				( (GridView)sender! ).NewRowIndex == e.RowIndex)
				return;
			// In RD this grid shows Sa-Tau, so the request goes to TSaTauValueNeeded instead of
			// TSuSyValueNeeded.
			var handler = this.MaterialViewMode == MaterialViewMode.RD
				? this.TSaTauValueNeeded : this.TSuSyValueNeeded;
			GridViewCtrlCellValueEventArgs args = new(
				this.CurrentMaterial,
				e.ColumnIndex, e.RowIndex, false);
			handler?.Invoke(this, args);
			e.Value = args.Value;
		}

		private void OnTSaValueNeeded(object? sender, DataGridViewCellValueEventArgs e) {
			if (!this.ProcessEvents ||
				( (GridView)sender! ).NewRowIndex == e.RowIndex)
				return;
			// In RD this grid holds the Sol curve.
			var handler = this.MaterialViewMode == MaterialViewMode.RD
				? this.TSolValueNeeded : this.TSaValueNeeded;
			GridViewCtrlCellValueEventArgs args = new(
				this.CurrentMaterial,
				e.ColumnIndex, e.RowIndex, false);
			handler?.Invoke(this, args);
			e.Value = args.Value;
		}

		private void OnTStValueNeeded(object? sender, DataGridViewCellValueEventArgs e) {
			if (!this.ProcessEvents ||
				( (GridView)sender! ).NewRowIndex == e.RowIndex)
				return;
			// In ASME_B311 this grid holds the weld curve.
			var handler = this.MaterialViewMode == MaterialViewMode.ASME_B311
				? this.TWeldValueNeeded : this.TStValueNeeded;
			GridViewCtrlCellValueEventArgs args = new(
				this.CurrentMaterial,
				e.ColumnIndex, e.RowIndex, false);
			handler?.Invoke(this, args);
			e.Value = args.Value;
		}

		private void OnTSrTauValueNeeded(object? sender, DataGridViewCellValueEventArgs e) {
			if (!this.ProcessEvents ||
				( (GridView)sender! ).NewRowIndex == e.RowIndex)
				return;
			GridViewCtrlCellValueEventArgs args = new(
				this.CurrentMaterial,
				e.ColumnIndex, e.RowIndex, false);
			this.TSrTauValueNeeded?.Invoke(this, args);
			e.Value = args.Value;
		}

		private void OnTSolValueNeeded(object? sender, DataGridViewCellValueEventArgs e) {
			if (!this.ProcessEvents ||
				( (GridView)sender! ).NewRowIndex == e.RowIndex)
				return;
			GridViewCtrlCellValueEventArgs args = new(
				this.CurrentMaterial,
				e.ColumnIndex, e.RowIndex, false);
			// In PNAE2022 this grid holds the Z curve, matching the header set by the mode.
			var handler = this.MaterialViewMode == MaterialViewMode.PNAE2022
				? this.TZValueNeeded : this.TSolValueNeeded;
			handler?.Invoke(this, args);

			e.Value = args.Value;
		}

		private void OnCurrentMaterialChanged(object? sender, GridViewCtrlRowEventArgs args) => CurrentMaterialChanged!.Invoke(this, EventArgs.Empty);
		public event EventHandler? CurrentMaterialChanged;

		/// <summary>
		/// The tag of the material grid's current row; 0 means no material and gates row adding,
		/// menus and edit commands.
		/// </summary>
		public int CurrentMaterial {
			get => this._materialView.CurrentRowTag;
		}

		/// <summary>
		/// Runs only on a real edit of an existing row. Column 0 accepts any expression that
		/// evaluates; the others are range-checked by grid and mode.
		/// </summary>
		private void OnCellValidating(
			object? sender,
			DataGridViewCellValidatingEventArgs e) {
			var gridView = (sender as DiagramEdit)!;

			if (!gridView.IsCurrentCellInEditMode || e.RowIndex == gridView.NewRowIndex)
				return;

			string?   input         = e.FormattedValue as string;
			var       message       = (string?)null;
			var       defaultValStr = "1.0";

			// For an empty cell the column header becomes the first format argument of the
			// required-field message.
			if (string.IsNullOrEmpty(input)) {
				message = Resources.MessageFieldIsRequired;
				input = gridView.Columns[e.ColumnIndex].HeaderText;
			} else if (!new StringCalculator().Calc<double>(input, out var v)) {
				message = Resources.InvalidExpression;
			} else if (e.ColumnIndex != 0) {
				// input now holds the lower bound to quote in the message; "0" fits the >= 0, > 0
				// and 0..100 checks.
				input = "0";
				if (gridView == this._diagramSuSy && this.MaterialViewMode != MaterialViewMode.RD) {
					if (v < 0)
						message = Resources.MsgValueMustBeGreaterOrEqualTo;
				} else if (gridView == this._diagramTSt &&
					this.MaterialViewMode == MaterialViewMode.ASME_B311) {
					// ASME_B311 weld values must lie in 0.5..1. For example, 1.2 formats the
					// message with "0.5", the header and "1.0".
					if (v is < 0.5 or > 1) {
						message = Resources.MsgValueMustBeGreaterOrEqualToAndLessOrEqualTo;
						input = "0.5";
					}
				} else if (gridView == this._diagramTSol &&
					this.MaterialViewMode == MaterialViewMode.PNAE2022) {
					// PNAE2022 Z values must lie in 0..100. For example, 150 formats the message
					// with "0", the header and "100".
					if (v is < 0 or > 100) {
						message = Resources.MsgValueMustBeGreaterOrEqualToAndLessOrEqualTo;
						defaultValStr = "100";
					}
				} else if (v <= 0)
					message = Resources.MsgValueMustBeGreaterThan;
			}

			e.Cancel = !string.IsNullOrEmpty(message);

			if (!e.Cancel)
				return;

			// The format arguments are {0} the bound or field name, {1} the column header and {2}
			// defaultValStr.
			var msg = string.Format(message!, input, gridView.Columns[e.ColumnIndex].HeaderText, defaultValStr);

			// During a paste the message is written into the cell instead of opening a dialog for
			// each bad value.
			if (gridView.PasteMode)
				e.SetFormattedValue(msg);
			else
				WinFormsExtension.MessageBox.Show(msg);
		}

		private void OnCellParsing(
			object? sender,
			DataGridViewCellParsingEventArgs e) {
			// Runs after validation, so the text has already evaluated; the result is stored as
			// float, while validation checked it as double.
			e.Value = (float)new StringCalculator().Calc(e.Value!.ToString());
			e.ParsingApplied = true;
		}

		/// <summary>
		/// Picks the event by sender and mode; the last branch covers _diagramTSol. _diagramTSrTau
		/// does not subscribe here. The chosen event needs a subscriber.
		/// </summary>
		private void OnRowAdded(object? sender, DataGridViewRowEventArgs e) {
			GridViewCtrlRowEventHandler? handler;
			if (sender == this._diagramTE) handler = this.TERowAdded;
			else if (sender == this._diagramTA) handler = this.TARowAdded;
			else if (sender == this._diagramSuSy) handler = this.TSuSyRowAdded;
			else if (sender == this._diagramTSa)
				handler = this.MaterialViewMode == MaterialViewMode.RD
					? this.TSolRowAdded : this.TSaRowAdded;
			else if (sender == this._diagramTSt) {
				handler = this.MaterialViewMode == MaterialViewMode.ASME_B311
					? this.TWeldRowAdded : this.TStRowAdded;
			} else
				handler = this.MaterialViewMode == MaterialViewMode.PNAE2022
					? this.TZRowAdded : this.TSolRowAdded;
			GridViewCtrlRowEventArgs args = new(
				this.CurrentMaterial,
				e.Row.Index);
			handler!(this, args);
		}

		/// <summary>
		/// Tells the host which row is leaving and never sets e.Cancel, so the grid always removes
		/// the row. In the last branch three modes pick three different events.
		/// </summary>
		private void OnRowDeleting(
			object? sender,
			DataGridViewRowCancelEventArgs e) {
			GridViewCtrlRowEventHandler? handler;
			if (sender == this._diagramTE) handler = this.TERowDeleted;
			else if (sender == this._diagramTA) handler = this.TARowDeleted;
			else if (sender == this._diagramSuSy) handler = this.SuSyRowDeleted;
			else if (sender == this._diagramTSa) {
				handler = this.MaterialViewMode == MaterialViewMode.RD
					? this.TSolRowDeleted : this.TSaRowDeleted;
			} else if (sender == this._diagramTSt) {
				handler = this.MaterialViewMode == MaterialViewMode.ASME_B311
					? this.TWeldRowDeleted : this.TStRowDeleted;
			} else
				handler = this.MaterialViewMode == MaterialViewMode.PNAE2022
					? this.TZRowDeleted
					: this.MaterialViewMode == MaterialViewMode.ASME_B311
						? this.TWeldRowDeleted
						: this.TSolRowDeleted;
			GridViewCtrlRowEventArgs args = new(
				this.CurrentMaterial,
				e.Row.Index);
			handler!(this, args);
		}

		/// <summary>
		/// Blocks adding rows while no material is current.
		/// </summary>
		private void OnRowAdding(object? sender, System.ComponentModel.CancelEventArgs e) => e.Cancel = this.CurrentMaterial == 0;

		/// <summary>
		/// Reached from a menu item, where the owning strip picks the event, or from a paste with
		/// the grid itself as sender; then the grid picks the menu.
		/// </summary>
		private void OnDiagramContextMenuAddClick(object? sender, EventArgs e) {
			var dgMenu = (sender as ToolStripMenuItem)?.Owner as ContextMenuStrip ??
				( (sender == this._diagramSuSy) ? this._contextMenuSaTau : this._contextMenuSrTau);
			if (dgMenu == this._contextMenuSaTau)
				this.AddNewSaTauDiagram!.Invoke(this, EventArgs.Empty);
			else
				this.AddNewSrTauDiagram!.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Reached only from a menu item; the row comes from the cell under the last mouse-down,
		/// and nothing happens if there was none.
		/// </summary>
		private void OnDiagramContextMenuDeleteClick(object? sender, EventArgs e) {
			var menuItem = (sender as ToolStripMenuItem)!;
			var dgMenu = menuItem.Owner as ContextMenuStrip;
			GridViewCtrlRowEventHandler? handler;
			GridView gv;
			if (dgMenu == this._contextMenuSaTau) {
				handler = this.TSaTauDeleting;
				gv = this._diagramSuSy;
			} else {
				handler = this.TSrTauDeleting;
				gv = this._diagramTSrTau;
			}
			if (!gv.GetMouseDownCellAddress(out var cell))
				return;
			GridViewCtrlRowEventArgs ea = new(this.CurrentMaterial, cell.Y);
			handler!(this, ea);
		}

		/// <summary>
		/// Like the add click, this also accepts the grid as sender for paste. The grid is disabled
		/// while the host edits, and it is redrawn only if the host did not cancel.
		/// </summary>
		private void OnDiagramContextMenuEditClick(object? sender, EventArgs e) {
			var menuItem = sender as ToolStripMenuItem;
			var dgMenu = menuItem == null
				? ( ( sender == this._diagramSuSy) ? this._contextMenuSaTau : this._contextMenuSrTau )
				: menuItem.Owner as ContextMenuStrip;
            GridViewCtrlRowEventHandler? handler;
			GridView gv;
			if (dgMenu == this._contextMenuSaTau) {
				handler = this.TSaTauBeginEdit;
				gv = this._diagramSuSy;
			} else {
				handler = this.TSrTauBeginEdit;
				gv = this._diagramTSrTau;
			}
			if (!gv.GetMouseDownCellAddress(out var cell))
				return;
			GridViewCtrlRowEventArgs ea = new(this.CurrentMaterial, cell.Y);
			gv.Enabled = false;
			handler!(this, ea);
			gv.Enabled = true;
			gv.Select();
			if (!ea.Cancel)
				gv.Refresh();
		}

		/// <summary>
		/// With no current material the menu is not shown at all; Delete and Edit are enabled only
		/// when the mouse went down on a cell.
		/// </summary>
		private void OnDiagramContextMenuOpening(object? sender, System.ComponentModel.CancelEventArgs e) {
			e.Cancel = this.CurrentMaterial == 0;
			if (e.Cancel) return;
			var contextMenu = (sender as DiagramEditContextMenuStrip)!;
			var enabled = contextMenu.OwningGridView.GetMouseDownCellAddress(out _);
			contextMenu.ItemDelete.Enabled = enabled;
			contextMenu.ItemEdit.Enabled = enabled;
		}

		/// <summary>
		/// _diagramSuSy outside RD returns without cancelling, so it keeps normal in-cell editing.
		/// In RD, and always for Sr-Tau, the edit goes to the host editor and the cell edit is
		/// cancelled.
		/// </summary>
		private void OnCellBeginEdit(
			object? sender,
			DataGridViewCellCancelEventArgs e) {
			GridViewCtrlRowEventHandler? handler;
			GridView gv;
			if (sender == this._diagramSuSy) {
				if (this.MaterialViewMode != MaterialViewMode.RD)
					return;
				handler = this.TSaTauBeginEdit;
				gv = this._diagramSuSy;
			} else {
				handler = this.TSrTauBeginEdit;
				gv = this._diagramTSrTau;
			}
			GridViewCtrlRowEventArgs ea = new(this.CurrentMaterial, e.RowIndex);
			gv.Enabled = false;
			handler!(this, ea);
			gv.Enabled = true;
			gv.Select();
			if (!ea.Cancel)
				gv.Refresh();
			e.Cancel = true;
		}

		/// <summary>
		/// Routes like OnRowAdded and forwards the pushed value with the material, column and row.
		/// </summary>
		private void OnCellValuePushed(object? sender, DataGridViewCellValueEventArgs e) {
			GridViewCtrlCellValueEventHandler? handler;
			if (sender == this._diagramTE) handler = this.TEValuePushed;
			else if (sender == this._diagramTA) handler = this.TAValuePushed;
			else if (sender == this._diagramSuSy) handler = this.SuSyValuePushed;
			else if (sender == this._diagramTSa) {
				handler = this.MaterialViewMode == MaterialViewMode.RD
					? this.TSolValuePushed
					: this.TSaValuePushed;
			} else if (sender == this._diagramTSt) {
				handler = this.MaterialViewMode == MaterialViewMode.ASME_B311
					? this.TWeldValuePushed
					: this.TStValuePushed;
			} else
				handler = this.MaterialViewMode == MaterialViewMode.PNAE2022
					? this.TZValuePushed : this.TSolValuePushed;
			GridViewCtrlCellValueEventArgs ea = new(
				this.CurrentMaterial, e.ColumnIndex, e.RowIndex, false) {Value = e.Value};
			handler!(this, ea);
		}

        #region EditOperation

        /// <summary>
        /// True only while a paste is routed to the Sa-Tau or Sr-Tau editors, so handlers can tell
        /// a paste from a menu click.
        /// </summary>
        public bool EditPaste {
			get;
			private set;
		}

		protected override void EditOperationHandler(uint cmdid) {
			if (this.ActiveView == null)
				return;
			// Every edit command needs a current material; without one a message is shown and
			// nothing runs.
			if (this.CurrentMaterial == 0) {
				WinFormsExtension.MessageBox.Show(Resources.MaterialNotDefined);
				return;
			}
			switch ((EditCommands)cmdid) {
			case EditCommands.ID_EDIT_PASTE: {
				// These grids cannot take cell-by-cell pastes, so a paste opens the host's add
				// editor for an empty table or its edit editor otherwise.
				bool tableDiagram = 
				(this.ActiveView == this._diagramTSrTau ||
				(this.ActiveView == this._diagramSuSy && this.MaterialViewMode == MaterialViewMode.RD));
				if (tableDiagram) {
					this.EditPaste = true;
					if (this.ActiveView!.RowCount == 0)
						this.OnDiagramContextMenuAddClick(this.ActiveView, EventArgs.Empty);
					else
						this.OnDiagramContextMenuEditClick(this.ActiveView, EventArgs.Empty);
					this.EditPaste = false;
				} else {
					base.EditOperationHandler(cmdid);
				}
				break;
			}
			default:
				base.EditOperationHandler(cmdid);
				break;
			}
		}

		#endregion

	}

}
