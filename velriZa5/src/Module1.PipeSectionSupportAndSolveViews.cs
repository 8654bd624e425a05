/*
 * Bridges native view objects, reached through raw pointers and fixed byte offsets, to the managed
 * WinForms grid controls that display pipe sections, supports and solve data. Factory functions
 * allocate a fixed-size block, construct the view in place and release the block only if
 * construction throws. The Create functions build the native window, then subscribe grid events to
 * one managed proxy per view. That proxy is kept as the target of a GCHandle whose value sits in a
 * 32-bit slot, so the slot must be initialized before the first delegate lookup and freed exactly
 * once. The cell-value handlers read typed fields from native records by offset and pass columns
 * they do not handle to the shared managed-support base handlers.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using DataLib;
using Microsoft.VisualC.MFC;
using WinFormsExtension;
using msclr.delegate_map.@internal;

internal partial class Module1
{
	/// <summary>
	/// Rebuilds the GCHandle from the 32-bit value stored at d, frees it and writes zero back. A
	/// second call on the same slot would rebuild a handle from zero, so each InitGcRoot should be
	/// matched by exactly one call here.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeGcRoot(gp* d)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)d);
		handle.Free();
		*(int*)d = 0;
	}

	/// <summary>
	/// Allocates a normal GCHandle with a null target and stores its value, truncated to 32 bits,
	/// in the slot. The same pointer is returned so the call can be chained.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static gp* InitGcRoot(gp* d)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)d = (int)handle.ToPointer();
		return d;
	}

	/// <summary>
	/// The 64 bytes hold 16 floats. After zeroing, the writes at byte offsets 0, 20, 40 and 60 land
	/// on element indexes 0, 5, 10 and 15, which is the diagonal of a 4x4 row-major matrix.
	/// </summary>
	internal unsafe static void SetIdentityMatrix(go* d)
	{
		WipeMemory(d, 64u);
		*(float*)((long)d + 60L) = 1f;
		*(float*)((long)d + 40L) = 1f;
		*(float*)((long)d + 20L) = 1f;
		*(float*)d = 1f;
	}

	/// <summary>
	/// This is the double-precision form: 128 bytes hold 16 doubles, and byte offsets 0, 40, 80 and
	/// 120 are element indexes 0, 5, 10 and 15, the diagonal of a 4x4 matrix.
	/// </summary>
	internal unsafe static void SetIdentityMatrix(er* d)
	{
		WipeMemory(d, 128u);
		*(double*)((long)d + 120L) = 1.0;
		*(double*)((long)d + 80L) = 1.0;
		*(double*)((long)d + 40L) = 1.0;
		*(double*)d = 1.0;
	}

	/// <summary>
	/// The control site pointer is read from offset 260 of the view. With no site the result is
	/// null. A hosted control of another type makes the cast throw InvalidCastException.
	/// </summary>
	internal unsafe static PipeSectionViewControl GetPipeSectionViewControl(CPipeScnView* d)
	{
		CWinFormsControlSite* site = (CWinFormsControlSite*)*(int*)((long)d + 260L);
		System.Windows.Forms.Control control = null;
		if (site != null)
		{
			control = GetSiteControl(site);
		}
		return (PipeSectionViewControl)control;
	}

	/// <summary>
	/// Maps a uint code to a small integer. Codes that are not listed give 0. Code 5011 is the only
	/// case that consults the grid control, so it needs a hosted control to be present. For
	/// example, 5011 gives 0 in ImparityAdd or ImparityInsert mode and 10 in any other mode.
	/// </summary>
	internal unsafe static int hmc(CPipeScnView* d, uint nExceptionCode)
	{
		if (nExceptionCode <= 5027)
		{
			switch (nExceptionCode)
			{
			case 5027u:
				return 5;
			case 5007u:
				return 5;
			case 5008u:
				return 1;
			case 5009u:
				return 2;
			case 5010u:
				return 4;
			case 5011u:
				return GetPipeSectionViewControl(d).PipeSectionViewMode switch
				{
					PipeSectionViewMode.ImparityAdd => 0, 
					PipeSectionViewMode.ImparityInsert => 0, 
					_ => 10, 
				};
			case 5012u:
				return 7;
			}
			// Among codes at or below 5027, 5026 is the only value outside the switch that gives a
			// nonzero result.
			if (nExceptionCode == 5026)
			{
				return 1;
			}
			return 0;
		}
		// Codes above 5027 are matched in this second switch. For example, 5051 gives 3, 6014
		// gives 11 and 6015 gives 6.
		switch (nExceptionCode)
		{
		case 5034u:
		case 5051u:
			return 3;
		case 5057u:
		case 5059u:
		case 6014u:
			return 11;
		case 6015u:
			return 6;
		}
		return 0;
	}

	/// <summary>
	/// Allocates 3704 bytes and constructs the pipe-section view in place. If the allocation
	/// returns null, the function returns null without constructing anything.
	/// </summary>
	internal unsafe static CObject* CreatePipeScnViewObject()
	{
		CPipeScnView* memory = (CPipeScnView*)@new(3704u);
		// The flag is set on both branches, so it stays false only when ConstructPipeScnView
		// throws.
		bool constructed = false;
		CPipeScnView* result;
		try
		{
			if (memory != null)
			{
				result = ConstructPipeScnView(memory);
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			// This runs only on an exception from the constructor. It releases the raw block
			// through OperatorDelete so the partly built object does not leak, and the exception
			// then continues to propagate.
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), memory);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* GetPipeScnViewBaseClass()
	{
		return gji();
	}

	internal unsafe static AFX_MSGMAP* GetPipeScnViewMessageMap(CPipeScnView* d)
	{
		return GetPipeScnViewThisMessageMap();
	}

	/// <summary>
	/// Both steps must succeed for the function to return 1. Short-circuit evaluation means the
	/// toolbar at offset 304 is created with id 170 only after the window exists. Event wiring
	/// happens only after both steps, because the grid control is reached through the site created
	/// by WinFormsViewCreate.
	/// </summary>
	internal unsafe static int CreatePipeScnView(CPipeScnView* d, sbyte* lpszClassName, sbyte* lpszWindowName, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, uint nID, CCreateContext* pContext)
	{
		if (WinFormsViewCreate((CDDEWinFormsView*)d, lpszClassName, lpszWindowName, dwStyle, rect, pParentWnd, nID, pContext) != 0 && PaneToolBarCreate((CPaneToolBar*)((long)d + 304L), (CWnd*)d, 170u) != 0)
		{
			// The delegate map starts at offset 296. Its GCHandle slot at offset 4, which is view
			// offset 300, holds the proxy.
			nj* delegateMap = (nj*)((long)d + 296L);
			// Every GetPipeScnViewDelegate call returns the same proxy object, so all grid events go
			// to one managed target bound to this view.
			GetPipeSectionViewControl(d).PipeSectionValueNeeded += new GridViewCtrlCellValueEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnPipeSectionValueNeeded);
			GetPipeSectionViewControl(d).BendValueNeeded += new GridViewCtrlCellValueEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnBendValueNeeded);
			GetPipeSectionViewControl(d).MiterValueNeeded += new GridViewCtrlCellValueEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnMiterValueNeeded);
			GetPipeSectionViewControl(d).PipeSectionProperties += new GridViewCtrlCellValueEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnPipeSectionProperties);
			GetPipeSectionViewControl(d).TeeValueNeeded += new GridViewCtrlCellValueEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnTeeValueNeeded);
			GetPipeSectionViewControl(d).EditingControlTypeNeeded += new EventHandler<EditingControlTypeEventArgs>(GetPipeScnViewDelegate(delegateMap, d).OnEditingControlTypeNeeded);
			GetPipeSectionViewControl(d).InitializeEditingControl += new InitializeEditingControlEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnInitializeEditingControl);
			GetPipeSectionViewControl(d).PipeSectionCellValidating += new GridViewCtrlCellValueEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnPipeSectionCellValidating);
			GetPipeSectionViewControl(d).PipeSectionValuePushed += new GridViewCtrlCellValueEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnPipeSectionValuePushed);
			GetPipeSectionViewControl(d).BendValuePushed += new GridViewCtrlCellValueEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnBendValuePushed);
			GetPipeSectionViewControl(d).MiterValuePushed += new GridViewCtrlCellValueEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnMiterValuePushed);
			GetPipeSectionViewControl(d).PipeSectionAdded += GetPipeScnViewDelegate(delegateMap, d).OnPipeSectionAdded;
			GetPipeSectionViewControl(d).BendAdded += GetPipeScnViewDelegate(delegateMap, d).OnBendAdded;
			GetPipeSectionViewControl(d).MiterAdded += GetPipeScnViewDelegate(delegateMap, d).OnMiterAdded;
			GetPipeSectionViewControl(d).TeeAdded += GetPipeScnViewDelegate(delegateMap, d).OnTeeAdded;
			GetPipeSectionViewControl(d).PipeSectionDeleting += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnPipeSectionDeleting);
			GetPipeSectionViewControl(d).BendDeleting += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnBendDeleting);
			GetPipeSectionViewControl(d).MiterDeleting += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnMiterDeleting);
			GetPipeSectionViewControl(d).TeeDeleting += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnTeeDeleting);
			GetPipeSectionViewControl(d).RowValidating += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnRowValidating);
			GetPipeSectionViewControl(d).PipeSectionNeedToValidating += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnPipeSectionNeedToValidating);
			GetPipeSectionViewControl(d).RowPrePaint += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnRowPrePaint);
			GetPipeSectionViewControl(d).BendNeedToValidating += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnBendNeedToValidating);
			GetPipeSectionViewControl(d).MiterNeedToValidating += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnMiterNeedToValidating);
			GetPipeSectionViewControl(d).TeeNeedToValidating += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnTeeNeedToValidating);
			GetPipeSectionViewControl(d).CurrentPipeSectionChanged += new EventHandler<CurrentPipeSectionChangedEventArgs>(GetPipeScnViewDelegate(delegateMap, d).OnCurrentPipeSectionChanged);
			GetPipeSectionViewControl(d).EditPipeSectionMaterial += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnEditPipeSectionMaterial);
			GetPipeSectionViewControl(d).EditPipeSectionCore += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnEditPipeSectionCore);
			GetPipeSectionViewControl(d).EditBendSection += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnEditBendSection);
			GetPipeSectionViewControl(d).EditMiterSection += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnEditMiterSection);
			GetPipeSectionViewControl(d).EditTee += new GridViewCtrlRowEventHandler(GetPipeScnViewDelegate(delegateMap, d).OnEditTee);
			GetPipeSectionViewControl(d).BatchRowDeleteChanged += GetPipeScnViewDelegate(delegateMap, d).OnBatchRowDeleteChanged;
			// The optimize-pipeline callback is stored 296 bytes into the object that jbv returns
			// for the pointer at view offset 128. It is not a grid event.
			SetOptimizePipelineHandler((lh*)((long)jbv(*(int*)((long)d + 128L), gtx()) + 296), GetPipeScnViewDelegate(delegateMap, d).OnOptimizePipeline);
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// The replacement args hold the old object at offset 0 and the new object at offset 4. The
	/// grid is updated only when the new object passes the ObjectIsKindOf test against ite(); any
	/// other replacement is ignored.
	/// </summary>
	internal unsafe static void OnPipeScnViewReferenceObjectsReplaced(CPipeScnView* d, CPipeline* pObj, CObjectReplaceEventArgs* e)
	{
		if (ObjectIsKindOf(*(int*)((long)e + 4L), ite()) != 0)
		{
			CPLObject* pNewObject = (CPLObject*)*(int*)((long)e + 4L);
			CPLObject* pOldObject = (CPLObject*)*(int*)e;
			GetPipeSectionViewControl(d).ReplaceSection(pOldObject, pNewObject);
		}
	}

	/// <summary>
	/// The int at offset 292 is cleared while the grid removes the row and set to 1 afterwards. If
	/// DeletePipeSection throws, it stays 0.
	/// </summary>
	internal unsafe static void OnPipeScnViewPipelineObjectDeleted(CPipeScnView* d, CPipelineBase* pObj, CObjectEventArgs* e)
	{
		*(int*)((long)d + 292L) = 0;
		CPLObject* pObject = (CPLObject*)*(int*)e;
		GetPipeSectionViewControl(d).DeletePipeSection(pObject);
		*(int*)((long)d + 292L) = 1;
	}

	internal unsafe static int PipeScnViewSelectedCount(CPipeScnView* d)
	{
		return GetPipeSectionViewControl(d).SelectedPipeSectionsCount;
	}

	/// <summary>
	/// The three low bits of the flag word at 3696 are set, and then bit 4 (0x10) is set to match
	/// bBegin while the other bits are kept. The word at 3700 is cleared.
	/// </summary>
	internal unsafe static void hmt(CPipeScnView* d, CLayoutView* pView, int bBegin)
	{
		*(int*)((long)d + 3696L) |= 7;
		uint flags = (uint)(*(int*)((long)d + 3696L));
		int begin;
		if (bBegin != 0)
		{
			begin = 1;
		}
		else
		{
			begin = 0;
		}
		*(int*)((long)d + 3696L) = (begin << 4 ^ (int)flags) & 0x10 ^ (int)flags;
		*(int*)((long)d + 3700L) = 0;
	}

	/// <summary>
	/// Adds the strings that irv returns for indexes 0, 1 and 2 to the editing control's item list,
	/// skipping null entries. The do-while always tries exactly three indexes.
	/// </summary>
	internal unsafe static void PipeScnViewOnInitializeEditingControl(CPipeScnView* d, object sender, InitializeEditingControlEventArgs e)
	{
		int index = 0;
		do
		{
			sbyte* text = irv(index);
			if (text != null)
			{
				string item = new string(text);
				e.Items.Add(item);
			}
			index++;
		}
		while (index < 3);
	}

	/// <summary>
	/// Reads a ushort at offset 932 of the main pipeline. Values 1 and 3 leave EditType as the grid
	/// set it; every other value forces a text-box editor.
	/// </summary>
	internal unsafe static void PipeScnViewOnEditingControlTypeNeeded(CPipeScnView* d, object sender, EditingControlTypeEventArgs e)
	{
		switch (*(ushort*)((long)GetMainPipeline() + 932L))
		{
		case 1:
			break;
		case 3:
			break;
		default:
			e.EditType = typeof(DataGridViewTextBoxEditingControl);
			break;
		}
	}

	/// <summary>
	/// If the object pointed to by d passes the kind test against jgn(), the pipe comes from jgq.
	/// Otherwise the object is read as a CStdMiter, and the pointer at offset 76 is used when it is
	/// nonzero, with offset 72 as the fallback. For example, if offset 76 holds 0 and offset 72
	/// holds P, the result is P.
	/// </summary>
	internal unsafe static CScnPipe* hns(g.__l2.nh* d)
	{
		CScnPipe* result;
		if (ObjectIsKindOf(*(int*)d, jgn()) != 0)
		{
			result = jgq(*(int*)d);
		}
		else
		{
			CStdMiter* miter = (CStdMiter*)*(int*)d;
			uint preferred = (uint)(*(int*)((long)miter + 76L));
			int pipe = ((preferred != 0) ? ((int)preferred) : (*(int*)((long)miter + 72L)));
			result = (CScnPipe*)pipe;
		}
		return result;
	}

	/// <summary>
	/// Uses the same kind test as hns to choose between isr and isj for storing pPipe.
	/// </summary>
	internal unsafe static void hnt(g.__l2.ni* d, CScnPipe* pPipe)
	{
		if (ObjectIsKindOf(*(int*)d, jgn()) != 0)
		{
			isr(*(int*)d, pPipe);
		}
		else
		{
			isj(*(int*)d, pPipe);
		}
	}

	/// <summary>
	/// Toggles bit 5 (0x20) of the flag word at 3696 and sets its three low bits, the same low bits
	/// hmt sets. For example, 0x00 becomes 0x27, and 0x27 becomes 0x07.
	/// </summary>
	internal unsafe static void hnx(CPipeScnView* d, object sender, EventArgs e)
	{
		uint flipped = (uint)(~(*(int*)((long)d + 3696L) >>> 5) & 1);
		*(int*)((long)d + 3696L) = ((int)flipped << 5 ^ *(int*)((long)d + 3696L)) & 0x20 ^ *(int*)((long)d + 3696L) | 7;
	}

	internal unsafe static void PipeScnViewOnImportFromDBase(CPipeScnView* d, CWnd* pWnd, CImportFromDBaseEventArgs* e)
	{
		iut(*(int*)((long)d + 128L), *(int*)e);
	}

	internal unsafe static void OnPipeScnViewDraw(CPipeScnView* d)
	{
		jed((CView*)d);
	}

	/// <summary>
	/// Fills the cell only when the row tag holds a bend. With a null tag, e.Value keeps whatever
	/// the grid put there.
	/// </summary>
	internal unsafe static void PipeScnViewOnBendValueNeeded(CPipeScnView* d, object sender, GridViewCtrlCellValueEventArgs e)
	{
		CStdBend* tag = e.Tag;
		if (tag != null)
		{
			e.Value = GetStandardBendValue(tag, e.ColumnIndex);
		}
	}

	/// <summary>
	/// Same pattern for miter rows: a null tag leaves the cell value untouched.
	/// </summary>
	internal unsafe static void PipeScnViewOnMiterValueNeeded(CPipeScnView* d, object sender, GridViewCtrlCellValueEventArgs e)
	{
		CStdMiter* tag = e.Tag;
		if (tag != null)
		{
			e.Value = GetStandardMiterValue(tag, e.ColumnIndex);
		}
	}

	/// <summary>
	/// Same pattern for tee rows, reading through GetStandardTeeValue by column index.
	/// </summary>
	internal unsafe static void PipeScnViewOnTeeValueNeeded(CPipeScnView* d, object sender, GridViewCtrlCellValueEventArgs e)
	{
		CStandardTee* tag = e.Tag;
		if (tag != null)
		{
			e.Value = GetStandardTeeValue(tag, e.ColumnIndex);
		}
	}

	/// <summary>
	/// The proxy is bound to the pNativeTarget passed on the first call. Later calls return that
	/// same proxy even if a different target is passed.
	/// </summary>
	internal unsafe static CPipeScnView.delegate_proxy_type GetPipeScnViewDelegate(nj* d, CPipeScnView* pNativeTarget)
	{
		// The proxy is created lazily, once for each handle slot, and every later call reuses it.
		// This requires InitPipeScnViewProxy to have allocated the handle at offset 4 first.
		nk* proxyRoot = (nk*)((long)d + 4L);
		if (GetPipeScnViewProxy(proxyRoot) == null)
		{
			SetPipeScnViewProxy(proxyRoot, new CPipeScnView.delegate_proxy_type(pNativeTarget));
		}
		return GetPipeScnViewProxy(proxyRoot);
	}

	/// <summary>
	/// The body is identical to GetPipeScnViewProxy. It returns null while no proxy has been
	/// stored. Once the slot has been zeroed by FreePipeScnViewProxy, rebuilding the handle from
	/// zero throws InvalidOperationException.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CPipeScnView.delegate_proxy_type GetPipeScnViewProxyTarget(nk* d)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)d);
		return (CPipeScnView.delegate_proxy_type)handle.Target;
	}

	/// <summary>
	/// Rebuilds the GCHandle from the 32-bit slot and casts its target. A null target gives null,
	/// which is the signal GetPipeScnViewDelegate uses to create the proxy.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CPipeScnView.delegate_proxy_type GetPipeScnViewProxy(nk* d)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)d);
		return (CPipeScnView.delegate_proxy_type)handle.Target;
	}

	/// <summary>
	/// Changes only the handle's target, so the handle value in the slot stays valid and does not
	/// need to be rewritten.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static nk* SetPipeScnViewProxy(nk* d, CPipeScnView.delegate_proxy_type t)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)d);
		handle.Target = t;
		return d;
	}

	/// <summary>
	/// Frees the proxy handle and zeroes the slot. After this, every Get call on the slot throws
	/// until InitPipeScnViewProxy runs again.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreePipeScnViewProxy(nk* d)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)d);
		handle.Free();
		*(int*)d = 0;
	}

	/// <summary>
	/// Must run before the first GetPipeScnViewDelegate call, because the Get and Set functions
	/// rebuild a handle from whatever value the slot holds.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static nk* InitPipeScnViewProxy(nk* d)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)d = (int)handle.ToPointer();
		return d;
	}

	/// <summary>
	/// These four predicates return 1 when p equals the 32-bit pointer stored at offset 8 of the
	/// handler record, and 0 otherwise.
	/// </summary>
	internal unsafe static int IsSelPipeDlgHandlerTarget(CSelPipeDlg.nf* d, void* p)
	{
		return (((long)p == *(int*)((long)d + 8L)) ? 1 : 0);
	}

	internal unsafe static int IsPipelineHandlerNdTarget(CPipelineBase.nd* d, void* p)
	{
		return (((long)p == *(int*)((long)d + 8L)) ? 1 : 0);
	}

	internal unsafe static int IsPipelineHandlerNgTarget(CPipeline.ng* d, void* p)
	{
		return (((long)p == *(int*)((long)d + 8L)) ? 1 : 0);
	}

	internal unsafe static int IsStandardElementHandlerTarget(CStandardElementEventHelper.ne* d, void* p)
	{
		return (((long)p == *(int*)((long)d + 8L)) ? 1 : 0);
	}

	/// <summary>
	/// The rigid-strut, rod-hanger, restraint, sliding and snubber factories all allocate 3744
	/// bytes and use the same construct-or-free-on-throw pattern as CreatePipeScnViewObject.
	/// </summary>
	internal unsafe static CObject* CreateRigidStrutViewObject()
	{
		CRigidStrutView* memory = (CRigidStrutView*)@new(3744u);
		bool constructed = false;
		CRigidStrutView* result;
		try
		{
			if (memory != null)
			{
				result = ConstructRigidStrutView(memory);
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), memory);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* GetRigidStrutViewBaseClass()
	{
		return gji();
	}

	/// <summary>
	/// Each destroy entry for the support views casts its pointer directly to CManagedSupportView,
	/// with no offset adjustment, and uses the shared destructor.
	/// </summary>
	internal unsafe static void DestroyRigidStrutView(CRigidStrutView* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void DestroyRigidStrutViewPart(nn* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void DestroyRigidStrutViewPart(no* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static CObject* CreateRodHangerViewObject()
	{
		CRodHangerView* memory = (CRodHangerView*)@new(3744u);
		bool constructed = false;
		CRodHangerView* result;
		try
		{
			if (memory != null)
			{
				result = ConstructRodHangerView(memory);
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), memory);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* GetRodHangerViewBaseClass()
	{
		return gji();
	}

	internal unsafe static void DestroyRodHangerView(CRodHangerView* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void DestroyRodHangerViewPart(nr* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void DestroyRodHangerViewPart(ns* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	/// <summary>
	/// A null hanger leaves the cell untouched and skips the base handler. Columns 1 to 3 read an
	/// int at 168 and floats at 172 and 176. Any other column goes to the shared support handler.
	/// </summary>
	internal unsafe static void OnRodHangerCellValueNeeded(CRodHangerView* d, object sender, System.Windows.Forms.DataGridViewCellValueEventArgs e)
	{
		CRodHanger* hanger = RodHangerPtr((ns*)d, e);
		if (hanger != null)
		{
			switch (e.ColumnIndex)
			{
			case 1:
				e.Value = *(int*)((long)hanger + 168L);
				break;
			case 2:
				e.Value = *(float*)((long)hanger + 172L);
				break;
			case 3:
				e.Value = *(float*)((long)hanger + 176L);
				break;
			default:
				ManagedSupportViewOnCellValueNeeded((CManagedSupportView*)d, sender, e);
				break;
			}
		}
	}

	internal unsafe static CObject* CreateRestraintViewObject()
	{
		CRestraintView* memory = (CRestraintView*)@new(3744u);
		bool constructed = false;
		CRestraintView* result;
		try
		{
			if (memory != null)
			{
				result = ConstructRestraintView(memory);
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), memory);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* GetRestraintViewBaseClass()
	{
		return gji();
	}

	internal unsafe static void DestroyRestraintView(CRestraintView* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void DestroyRestraintViewPart(nv* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void DestroyRestraintViewPart(nw* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	/// <summary>
	/// A null restraint leaves the cell untouched. Columns 2 and 3 come from jgt and ixj, and other
	/// columns go to the base handler.
	/// </summary>
	internal unsafe static void OnRestraintCellValueNeeded(CRestraintView* d, object sender, System.Windows.Forms.DataGridViewCellValueEventArgs e)
	{
		CRestraint* restraint = RestraintPtr((nw*)d, e);
		if (restraint != null)
		{
			switch (e.ColumnIndex)
			{
			case 1:
			{
				// A negative stored value means the main pipeline's float at offset 780 (744 + 36)
				// is shown instead. For example, a stored -1 shows the pipeline value, while a
				// stored 2.5 shows 2.5.
				float stored = *(float*)((long)restraint + 168L);
				float shown = ((stored < 0f) ? (*(float*)((long)GetMainPipeline() + 744L + 36L)) : stored);
				e.Value = shown;
				break;
			}
			case 2:
				e.Value = jgt((CRestraintBase*)restraint);
				break;
			case 3:
				e.Value = ixj((CRestraintBase*)restraint);
				break;
			default:
				ManagedSupportViewOnCellValueNeeded((CManagedSupportView*)d, sender, e);
				break;
			}
		}
	}

	internal unsafe static CObject* CreateSlidingViewObject()
	{
		CSlidingView* memory = (CSlidingView*)@new(3744u);
		bool constructed = false;
		CSlidingView* result;
		try
		{
			if (memory != null)
			{
				result = ConstructSlidingView(memory);
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), memory);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* GetSlidingViewBaseClass()
	{
		return gji();
	}

	internal unsafe static void DestroySlidingView(CSlidingView* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void DestroySlidingViewPart(nx* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void DestroySlidingViewPart(ny* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static CObject* CreateSnubberViewObject()
	{
		CSnubberView* memory = (CSnubberView*)@new(3744u);
		bool constructed = false;
		CSnubberView* result;
		try
		{
			if (memory != null)
			{
				result = ConstructSnubberView(memory);
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), memory);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* GetSnubberViewBaseClass()
	{
		return gji();
	}

	internal unsafe static void DestroySnubberView(CSnubberView* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void DestroySnubberViewPart(ob* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void DestroySnubberViewPart(oc* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	/// <summary>
	/// Column 11 is filled by InitializeLinkComboBox from the snubber's extra data; other columns
	/// use the base initializer. A null snubber leaves the editor unchanged.
	/// </summary>
	internal unsafe static void SnubberViewInitializeEditingControl(CSnubberView* d, object sender, InitializeEditingControlEventArgs e)
	{
		CSnubber* snubber = SnubberPtr((oc*)d, e);
		if (snubber != null)
		{
			if (e.ColumnIndex == 11)
			{
				InitializeLinkComboBox((CExtraData*)snubber, e);
			}
			else
			{
				ManagedSupportViewInitializeEditingControl((CManagedSupportView*)d, sender, e);
			}
		}
	}

	/// <summary>
	/// Allocates 28 bytes and constructs the load case with the job as its argument. A throwing
	/// constructor frees the block before jio is reached. A null allocation still reaches jio, with
	/// a null load case.
	/// </summary>
	internal unsafe static void SolveJobInsertLoadCase(CSolveJob* d, int nIndex)
	{
		CLoadCase* memory = (CLoadCase*)@new(28u);
		bool constructed = false;
		CLoadCase* loadCase;
		try
		{
			if (memory != null)
			{
				loadCase = ConstructLoadCase(memory, d);
				constructed = true;
			}
			else
			{
				loadCase = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), memory);
			}
		}
		// Passes the pointer array at offset 4 of the job, the index, the new load case and a
		// count of 1 to jio.
		jio((CPtrArray*)((long)d + 4L), nIndex, loadCase, 1);
	}

	/// <summary>
	/// Works like GetPipeSectionViewControl, reading the site at offset 260; it returns null when
	/// there is no site.
	/// </summary>
	internal unsafe static SolvePostViewControl GetSolvePostViewControl(CSolvePostView* d)
	{
		CWinFormsControlSite* site = (CWinFormsControlSite*)*(int*)((long)d + 260L);
		System.Windows.Forms.Control control = null;
		if (site != null)
		{
			control = GetSiteControl(site);
		}
		return (SolvePostViewControl)control;
	}

	internal unsafe static void DestroySolveLoadDlg(CSolveLoadDlg* d)
	{
		fnh((CDDEDialog*)d);
	}

	/// <summary>
	/// Allocates 3984 bytes for the solve/post view and uses the same free-on-throw pattern as the
	/// other factories.
	/// </summary>
	internal unsafe static CObject* CreateSolvePostViewObject()
	{
		CSolvePostView* memory = (CSolvePostView*)@new(3984u);
		bool constructed = false;
		CSolvePostView* result;
		try
		{
			if (memory != null)
			{
				result = ConstructSolvePostView(memory);
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), memory);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* GetSolvePostViewBaseClass()
	{
		return gji();
	}

	internal unsafe static AFX_MSGMAP* GetSolvePostViewMessageMap(CSolvePostView* d)
	{
		return GetSolvePostViewThisMessageMap();
	}

	internal unsafe static void DestroyViewPane(CViewPane* d)
	{
		WndDestruct((CWnd*)d);
	}

	/// <summary>
	/// Unlike CreatePipeScnView, this function creates no toolbar; OnCreateSolvePostView creates
	/// it. If window creation fails, it returns 0 before touching the parent.
	/// </summary>
	internal unsafe static int CreateSolvePostView(CSolvePostView* d, sbyte* lpszClassName, sbyte* lpszWindowName, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, uint nID, CCreateContext* pContext)
	{
		if (WinFormsViewCreate((CDDEWinFormsView*)d, lpszClassName, lpszWindowName, dwStyle, rect, pParentWnd, nID, pContext) == 0)
		{
			return 0;
		}
		*(int*)((long)pParentWnd + 96L) |= 4096;
		// The delegate map is at offset 296, the same position used by the pipe-section view.
		oe* delegateMap = (oe*)((long)d + 296L);
		// All load-case, load-set and dynamic-load events go to the single proxy that
		// GetSolvePostViewDelegate returns.
		GetSolvePostViewControl(d).LoadCaseValueNeeded += new GridViewCtrlCellValueEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnLoadCaseValueNeeded);
		GetSolvePostViewControl(d).LoadCaseBeginEdit += new GridViewCtrlCellValueEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnLoadCaseBeginEdit);
		GetSolvePostViewControl(d).LoadCaseInserted += new GridViewCtrlRowEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnLoadCaseInserted);
		GetSolvePostViewControl(d).LoadCaseValuePushed += new GridViewCtrlCellValueEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnLoadCaseValuePushed);
		GetSolvePostViewControl(d).LoadCaseDeleting += new GridViewCtrlRowEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnLoadCaseDeleting);
		GetSolvePostViewControl(d).SolveViewInitializeIditingControl += new InitializeEditingControlEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnSolveViewInitializeIditingControl);
		GetSolvePostViewControl(d).SolveTitleChanged += GetSolvePostViewDelegate(delegateMap, d).OnSolveTitleChanged;
		GetSolvePostViewControl(d).LoadSetValueNeeded += new GridViewCtrlCellValueEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnLoadSetValueNeeded);
		GetSolvePostViewControl(d).LoadSetInserted += new GridViewCtrlRowEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnLoadSetInserted);
		GetSolvePostViewControl(d).LoadSetValuePushed += new GridViewCtrlCellValueEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnLoadSetValuePushed);
		GetSolvePostViewControl(d).LoadSetDeleting += new GridViewCtrlRowEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnLoadSetDeleting);
		GetSolvePostViewControl(d).LoadSetValidating += new GridViewCtrlRowEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnLoadSetValidating);
		GetSolvePostViewControl(d).PostViewInitializeIditingControl += new InitializeEditingControlEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnPostViewInitializeIditingControl);
		GetSolvePostViewControl(d).LoadSetValueValidating += new GridViewCtrlCellValueEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnLoadSetValueValidating);
		GetSolvePostViewControl(d).DynamicLoadValueNeeded += new GridViewCtrlCellValueEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnDynamicLoadValueNeeded);
		GetSolvePostViewControl(d).DynamicLoadValueValidating += new GridViewCtrlCellValueEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnDynamicLoadValueValidating);
		GetSolvePostViewControl(d).DynamicLoadValuePushed += new GridViewCtrlCellValueEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnDynamicLoadValuePushed);
		GetSolvePostViewControl(d).DynamicLoadDeleting += new GridViewCtrlRowEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnDynamicLoadDeleting);
		GetSolvePostViewControl(d).DynamicLoadInserted += new GridViewCtrlRowEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnDynamicLoadInserted);
		GetSolvePostViewControl(d).DynamicLoadViewInitializeIditingControl += new InitializeEditingControlEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnDynamicLoadViewInitializeIditingControl);
		GetSolvePostViewControl(d).DynamicLoadValidating += new GridViewCtrlRowEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnDynamicLoadValidating);
		GetSolvePostViewControl(d).ModalCombButtonClick += new GridViewCtrlCellValueEventHandler(GetSolvePostViewDelegate(delegateMap, d).OnModalCombButtonClick);
		GetSolvePostViewControl(d).ValidatingFailed += GetSolvePostViewDelegate(delegateMap, d).OnValidatingFailed;
		return 1;
	}

	/// <summary>
	/// The toolbar at offset 320 is created with id 139. If that fails, -1 is returned and jdq is
	/// not called; otherwise jdq's result is returned.
	/// </summary>
	internal unsafe static int OnCreateSolvePostView(CSolvePostView* d, tagCREATESTRUCTA* lpCreateStruct)
	{
		if (PaneToolBarCreate((CPaneToolBar*)((long)d + 320L), (CWnd*)d, 139u) != 0)
		{
			return jdq((CView*)d, lpCreateStruct);
		}
		return -1;
	}

	internal unsafe static void OnSolvePostViewDraw(CSolvePostView* d)
	{
		jed((CView*)d);
	}

	internal unsafe static void htz(CSolvePostView* d)
	{
		jib(*(int*)((long)d + 128L));
	}

	/// <summary>
	/// Mirrors GetPipeScnViewDelegate. The slot at offset 4 of the map must already hold a live
	/// GCHandle, and the first pNativeTarget passed stays bound to the proxy.
	/// </summary>
	internal unsafe static CSolvePostView.delegate_proxy_type GetSolvePostViewDelegate(oe* d, CSolvePostView* pNativeTarget)
	{
		of* proxyRoot = (of*)((long)d + 4L);
		if (GetSolvePostViewProxy(proxyRoot) == null)
		{
			SetSolvePostViewProxy(proxyRoot, new CSolvePostView.delegate_proxy_type(pNativeTarget));
		}
		return GetSolvePostViewProxy(proxyRoot);
	}
}
