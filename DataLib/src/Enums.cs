using System;

namespace DataLib
{
	/// <summary>
	/// Design codes of the operating-mode views; combined and tested as flags.
	/// </summary>
	[Flags]
	public enum OperModeViewStyle { PNAE = 0x1, PNAE_2022 = 0x2, PNAE_HT = 0x4, RD = 0x8, EN = 0x10, ASME_NB = 0x20 }

	/// <summary>
	/// LayoutView's header double click steps Cartesian, Spherical and back, so the order counts.
	/// </summary>
	public enum CoordinateSystem { Cartesian = 0, Spherical = 1, Local = 2 }

	public enum ColumnGroupDisplayMode { LoadGroup, SmallBorePipes, SafetyClass, SeismCategory }

	public enum ColumnCommentDisplayMode { Comment, BranchLabel }

	public enum ColumnSizeDisplayMode { DefinedSize, ActualSize }

	public enum MaterialViewMode { PNAE, PNAE2022, RD, ASME, PNAE_HT, ASME_B314, ASME_NB, EN, ASME_B311 }

	public enum PipeSectionViewMode { ShowAllColumns, CodeRD, CodeEn2020, CodeASME, HideAllColumns, ImparityAdd, ImparityInsert }

	public enum WeldViewMode { AsmeEn, Rd, Pnae }

	/// <summary>
	/// Tab pages of AccelSpectraViewControl in page order.
	/// </summary>
	public enum AccelSpectraTab { TabSpectra = 0, TabAccel = 1 }

	/// <summary>
	/// Images shown in LayoutView's row headers; the names are the keys of the images in
	/// LayoutView's resources.
	/// </summary>
	public enum LayoutViewRowHeaderImages { None, Warning, Error }

	/// <summary>
	/// Columns of DynamicLoadView in order. The excitation and radius columns are read by
	/// SolvePostViewControl but DynamicLoadView has no such columns.
	/// </summary>
	public enum DynamicLoadViewColumns { Type, LoadCase, Set, ModComb, ModDamp, TotalTime, IntStep, OutStep, ThaAvi, ThaStress, Note, XExct, YExct, ZExct, RADIUS }

	/// <summary>
	/// Columns of SolveGridView in order; the load-case type holds the action types.
	/// </summary>
	public enum SolveGridViewColumns { ActionTypes, Mode, Load, Pend, Fric, Nls, HangStif, Pe, SBP, Note }

	/// <summary>
	/// Columns of PostView in order. LoadFactorX is read by SolvePostViewControl but PostView has
	/// no such column.
	/// </summary>
	public enum PostViewColumns { Type, Rule, Print, LoadSet, Note, LoadFactorX }

	/// <summary>
	/// Ids of the host's menu commands, as GridViewControl.Initialize registers them (MFC's
	/// standard edit ids; SolvePostViewControl also handles the row commands).
	/// </summary>
	public static class IDM
	{
		public const uint IDC_EDIT_COPY = 0xE122, IDC_EDIT_CUT = 0xE123, IDC_EDIT_FIND = 0xE124, IDC_EDIT_PASTE = 0xE125;
		public const uint IDC_EDIT_COPY_INCLUDE_HEADER_TEXT = 33031;
		public const uint IDC_EDIT_INSERT_ROW_ABOVE = 33032, IDC_EDIT_INSERT_ROW_BELOW = 33033, IDC_EDIT_DELETE_ROW = 33034;
		public const uint IDC_WINDOW_HIDE = 33035;
	}

	public enum EditCommands : uint { ID_EDIT_PASTE = IDM.IDC_EDIT_PASTE }
}
