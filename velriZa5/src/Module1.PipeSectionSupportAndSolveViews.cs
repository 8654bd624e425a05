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
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void hls(gp* d)
	{
		// Reads the GCHandle that is stored as a 32-bit integer in the slot and releases it.
		IntPtr intPtr = new IntPtr(*(int*)d);
		GCHandle gCHandle = (GCHandle)intPtr;
		// The slot is zeroed straight after Free, so a later read or free of this slot cannot act
		// on a handle that no longer exists.
		gCHandle.Free();
		*(int*)d = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static gp* hlt(gp* d)
	{
		// This allocates a handle whose target is null. The target is filled in later by the
		// setter, so the slot holds a valid handle from the start.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)d = (int)intPtr.ToPointer();
		return d;
	}

	internal unsafe static void hlu(go* d)
	{
		// This clears a 4x4 float matrix (16 × 4 = 64 bytes) and then sets its diagonal to 1,
		// which gives the identity. The byte offsets 0, 20, 40 and 60 are elements 0, 5, 10 and
		// 15, that is row × 5 × 4 bytes.
		WipeMemory(d, 64u);
		*(float*)((long)d + 60L) = 1f;
		*(float*)((long)d + 40L) = 1f;
		*(float*)((long)d + 20L) = 1f;
		*(float*)d = 1f;
	}

	internal unsafe static void hlv(er* d)
	{
		// This builds the double version of the identity: 16 × 8 = 128 bytes. The diagonal offsets
		// 0, 40, 80 and 120 are elements 0, 5, 10 and 15 at 8 bytes each.
		WipeMemory(d, 128u);
		*(double*)((long)d + 120L) = 1.0;
		*(double*)((long)d + 80L) = 1.0;
		*(double*)((long)d + 40L) = 1.0;
		*(double*)d = 1.0;
	}

	internal unsafe static PipeSectionViewControl hlx(CPipeScnView* d)
	{
		// The hosted WinForms control site pointer is kept at offset 260. When no site exists yet,
		// the method returns null rather than failing.
		CWinFormsControlSite* intPtr = (CWinFormsControlSite*)*(int*)((long)d + 260L);
		System.Windows.Forms.Control control = null;
		if (intPtr != null)
		{
			control = fin(intPtr);
		}
		return (PipeSectionViewControl)control;
	}

	internal unsafe static int hmc(CPipeScnView* d, uint nExceptionCode)
	{
		// This maps a command id to an integer code. Any id not listed yields 0.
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
				// The result for this id depends on the grid mode. Both insertion modes give 0 and
				// every other mode gives 10.
				return hlx(d).PipeSectionViewMode switch
				{
					PipeSectionViewMode.ImparityAdd => 0, 
					PipeSectionViewMode.ImparityInsert => 0, 
					_ => 10, 
				};
			case 5012u:
				return 7;
			}
			if (nExceptionCode == 5026)
			{
				return 1;
			}
			return 0;
		}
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

	internal unsafe static CObject* hmd()
	{
		// The view is allocated natively and then constructed. The flag records whether
		// construction finished. If it did not, the finally block destroys and frees the raw
		// memory so nothing leaks. A null allocation gives a null result instead of a construction
		// attempt.
		CPipeScnView* ptr = (CPipeScnView*)@new(3704u);
		bool flag = false;
		CPipeScnView* result;
		try
		{
			if (ptr != null)
			{
				result = hmh(ptr);
				flag = true;
			}
			else
			{
				result = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&fja), ptr);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* hme()
	{
		return gji();
	}

	internal unsafe static AFX_MSGMAP* hmk(CPipeScnView* d)
	{
		return hml();
	}

	internal unsafe static int hmm(CPipeScnView* d, sbyte* lpszClassName, sbyte* lpszWindowName, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, uint nID, CCreateContext* pContext)
	{
		// The handlers are wired only when both the base window and the toolbar were created.
		// Otherwise the method returns 0 and no events are attached.
		if (gjn((CDDEWinFormsView*)d, lpszClassName, lpszWindowName, dwStyle, rect, pParentWnd, nID, pContext) != 0 && iuh((CPaneToolBar*)((long)d + 304L), (CWnd*)d, 170u) != 0)
		{
			CPipeScnView* pNativeTarget = (CPipeScnView*)((long)d + 296L);
			// Every hog call returns the same proxy object, so all grid events go to one managed
			// target bound to this view.
			hlx(d).PipeSectionValueNeeded += new GridViewCtrlCellValueEventHandler(hog((nj*)pNativeTarget, d).OnPipeSectionValueNeeded);
			hlx(d).BendValueNeeded += new GridViewCtrlCellValueEventHandler(hog((nj*)pNativeTarget, d).OnBendValueNeeded);
			hlx(d).MiterValueNeeded += new GridViewCtrlCellValueEventHandler(hog((nj*)pNativeTarget, d).OnMiterValueNeeded);
			hlx(d).PipeSectionProperties += new GridViewCtrlCellValueEventHandler(hog((nj*)pNativeTarget, d).OnPipeSectionProperties);
			hlx(d).TeeValueNeeded += new GridViewCtrlCellValueEventHandler(hog((nj*)pNativeTarget, d).OnTeeValueNeeded);
			hlx(d).EditingControlTypeNeeded += new EventHandler<EditingControlTypeEventArgs>(hog((nj*)pNativeTarget, d).OnEditingControlTypeNeeded);
			hlx(d).InitializeEditingControl += new InitializeEditingControlEventHandler(hog((nj*)pNativeTarget, d).OnInitializeEditingControl);
			hlx(d).PipeSectionCellValidating += new GridViewCtrlCellValueEventHandler(hog((nj*)pNativeTarget, d).OnPipeSectionCellValidating);
			hlx(d).PipeSectionValuePushed += new GridViewCtrlCellValueEventHandler(hog((nj*)pNativeTarget, d).OnPipeSectionValuePushed);
			hlx(d).BendValuePushed += new GridViewCtrlCellValueEventHandler(hog((nj*)pNativeTarget, d).OnBendValuePushed);
			hlx(d).MiterValuePushed += new GridViewCtrlCellValueEventHandler(hog((nj*)pNativeTarget, d).OnMiterValuePushed);
			hlx(d).PipeSectionAdded += hog((nj*)pNativeTarget, d).OnPipeSectionAdded;
			hlx(d).BendAdded += hog((nj*)pNativeTarget, d).OnBendAdded;
			hlx(d).MiterAdded += hog((nj*)pNativeTarget, d).OnMiterAdded;
			hlx(d).TeeAdded += hog((nj*)pNativeTarget, d).OnTeeAdded;
			hlx(d).PipeSectionDeleting += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnPipeSectionDeleting);
			hlx(d).BendDeleting += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnBendDeleting);
			hlx(d).MiterDeleting += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnMiterDeleting);
			hlx(d).TeeDeleting += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnTeeDeleting);
			hlx(d).RowValidating += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnRowValidating);
			hlx(d).PipeSectionNeedToValidating += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnPipeSectionNeedToValidating);
			hlx(d).RowPrePaint += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnRowPrePaint);
			hlx(d).BendNeedToValidating += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnBendNeedToValidating);
			hlx(d).MiterNeedToValidating += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnMiterNeedToValidating);
			hlx(d).TeeNeedToValidating += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnTeeNeedToValidating);
			hlx(d).CurrentPipeSectionChanged += new EventHandler<CurrentPipeSectionChangedEventArgs>(hog((nj*)pNativeTarget, d).OnCurrentPipeSectionChanged);
			hlx(d).EditPipeSectionMaterial += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnEditPipeSectionMaterial);
			hlx(d).EditPipeSectionCore += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnEditPipeSectionCore);
			hlx(d).EditBendSection += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnEditBendSection);
			hlx(d).EditMiterSection += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnEditMiterSection);
			hlx(d).EditTee += new GridViewCtrlRowEventHandler(hog((nj*)pNativeTarget, d).OnEditTee);
			hlx(d).BatchRowDeleteChanged += hog((nj*)pNativeTarget, d).OnBatchRowDeleteChanged;
			// The pipeline-optimize notification from the document is routed to the same proxy.
			SetOptimizePipelineHandler((lh*)((long)jbv(*(int*)((long)d + 128L), gtx()) + 296), hog((nj*)pNativeTarget, d).OnOptimizePipeline);
			return 1;
		}
		return 0;
	}

	internal unsafe static void hmo(CPipeScnView* d, CPipeline* pObj, CObjectReplaceEventArgs* e)
	{
		// The grid replaces a row only when the new object passes the type check against ite.
		// Other replacements are ignored here.
		if (ima(*(int*)((long)e + 4L), ite()) != 0)
		{
			CPLObject* pNewObject = (CPLObject*)*(int*)((long)e + 4L);
			CPLObject* pOldObject = (CPLObject*)*(int*)e;
			hlx(d).ReplaceSection(pOldObject, pNewObject);
		}
	}

	internal unsafe static void hmp(CPipeScnView* d, CPipelineBase* pObj, CObjectEventArgs* e)
	{
		*(int*)((long)d + 292L) = 0;
		CPLObject* pObject = (CPLObject*)*(int*)e;
		hlx(d).DeletePipeSection(pObject);
		*(int*)((long)d + 292L) = 1;
	}

	internal unsafe static int hms(CPipeScnView* d)
	{
		return hlx(d).SelectedPipeSectionsCount;
	}

	internal unsafe static void hmt(CPipeScnView* d, CLayoutView* pView, int bBegin)
	{
		*(int*)((long)d + 3696L) |= 7;
		uint num = (uint)(*(int*)((long)d + 3696L));
		int num2;
		if (bBegin != 0)
		{
			num2 = 1;
		}
		else
		{
			num2 = 0;
		}
		uint num3 = (uint)num2;
		*(int*)((long)d + 3696L) = ((int)num3 << 4 ^ (int)num) & 0x10 ^ (int)num;
		*(int*)((long)d + 3700L) = 0;
	}

	internal unsafe static void hni(CPipeScnView* d, object _, InitializeEditingControlEventArgs e)
	{
		int num = 0;
		do
		{
			// Up to three entries, for indices 0 to 2, are offered. An index whose string is null
			// is skipped rather than added as empty.
			sbyte* ptr = irv(num);
			if (ptr != null)
			{
				string item = new string(ptr);
				e.Items.Add(item);
			}
			num++;
		}
		while (num < 3);
	}

	internal unsafe static void hnj(CPipeScnView* d, object _, EditingControlTypeEventArgs e)
	{
		// Only values other than 1 and 3 force a plain text-box editor. For 1 and 3 the editor
		// type is left as the grid set it.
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

	internal unsafe static CScnPipe* hns(g.__l2.nh* d)
	{
		CScnPipe* result;
		// An object that passes the jgn check yields its pipe through jgq. Any other object is
		// read as a miter.
		if (ima(*(int*)d, jgn()) != 0)
		{
			result = jgq(*(int*)d);
		}
		else
		{
			CStdMiter* ptr = (CStdMiter*)*(int*)d;
			uint num = (uint)(*(int*)((long)ptr + 76L));
			// The field at 76 is preferred. The field at 72 is used only when the field at 76 is
			// 0.
			int num2 = ((num != 0) ? ((int)num) : (*(int*)((long)ptr + 72L)));
			result = (CScnPipe*)num2;
		}
		return result;
	}

	internal unsafe static void hnt(g.__l2.ni* d, CScnPipe* pPipe)
	{
		// The same type split as in the getter picks which setter receives the pipe.
		if (ima(*(int*)d, jgn()) != 0)
		{
			isr(*(int*)d, pPipe);
		}
		else
		{
			isj(*(int*)d, pPipe);
		}
	}

	internal unsafe static void hnx(CPipeScnView* d, object _, EventArgs __unnamed001)
	{
		// This flips bit 5 and always sets the low three bits. For example, 0x07 becomes 0x27, and
		// 0x27 becomes 0x07.
		uint num = (uint)(~(*(int*)((long)d + 3696L) >>> 5) & 1);
		*(int*)((long)d + 3696L) = ((int)num << 5 ^ *(int*)((long)d + 3696L)) & 0x20 ^ *(int*)((long)d + 3696L) | 7;
	}

	internal unsafe static void hny(CPipeScnView* d, CWnd* _, CImportFromDBaseEventArgs* e)
	{
		iut(*(int*)((long)d + 128L), *(int*)e);
	}

	internal unsafe static void hob(CPipeScnView* d)
	{
		jed((CView*)d);
	}

	internal unsafe static void hoc(CPipeScnView* d, object _, GridViewCtrlCellValueEventArgs e)
	{
		// Cell values are filled only for rows that carry a tag. Untagged rows keep the value the
		// grid already had.
		CStdBend* tag = e.Tag;
		if (tag != null)
		{
			e.Value = GetStandardBendValue(tag, e.ColumnIndex);
		}
	}

	internal unsafe static void hod(CPipeScnView* d, object _, GridViewCtrlCellValueEventArgs e)
	{
		CStdMiter* tag = e.Tag;
		if (tag != null)
		{
			e.Value = GetStandardMiterValue(tag, e.ColumnIndex);
		}
	}

	internal unsafe static void hof(CPipeScnView* d, object _, GridViewCtrlCellValueEventArgs e)
	{
		CStandardTee* tag = e.Tag;
		if (tag != null)
		{
			e.Value = GetStandardTeeValue(tag, e.ColumnIndex);
		}
	}

	internal unsafe static CPipeScnView.delegate_proxy_type hog(nj* d, CPipeScnView* pNativeTarget)
	{
		// The proxy is created lazily, once for each handle slot, and every later call reuses it.
		// This requires hon to have allocated the handle at offset 4 first.
		nk* d2 = (nk*)((long)d + 4L);
		if (hok(d2) == null)
		{
			hol(d2, new CPipeScnView.delegate_proxy_type(pNativeTarget));
		}
		return hok(d2);
	}

	[SecuritySafeCritical]
	internal unsafe static CPipeScnView.delegate_proxy_type hoj(nk* d)
	{
		IntPtr intPtr = new IntPtr(*(int*)d);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (CPipeScnView.delegate_proxy_type)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static CPipeScnView.delegate_proxy_type hok(nk* d)
	{
		IntPtr intPtr = new IntPtr(*(int*)d);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (CPipeScnView.delegate_proxy_type)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static nk* hol(nk* d, CPipeScnView.delegate_proxy_type t)
	{
		// This only changes the target of a handle that already exists. It allocates nothing, so
		// the slot must hold a live handle.
		IntPtr intPtr = new IntPtr(*(int*)d);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return d;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void hom(nk* d)
	{
		// After the handle is freed the slot is zeroed, which marks the proxy slot as empty.
		IntPtr intPtr = new IntPtr(*(int*)d);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)d = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static nk* hon(nk* d)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)d = (int)intPtr.ToPointer();
		return d;
	}

	internal unsafe static int how(CSelPipeDlg.nf* d, void* p)
	{
		// Returns 1 only when p equals the pointer stored at offset 8, and 0 otherwise.
		return (((long)p == *(int*)((long)d + 8L)) ? 1 : 0);
	}

	internal unsafe static int hoy(CPipelineBase.nd* d, void* p)
	{
		return (((long)p == *(int*)((long)d + 8L)) ? 1 : 0);
	}

	internal unsafe static int hpa(CPipeline.ng* d, void* p)
	{
		return (((long)p == *(int*)((long)d + 8L)) ? 1 : 0);
	}

	internal unsafe static int hpd(CStandardElementEventHelper.ne* d, void* p)
	{
		return (((long)p == *(int*)((long)d + 8L)) ? 1 : 0);
	}

	internal unsafe static CObject* hpf()
	{
		CRigidStrutView* ptr = (CRigidStrutView*)@new(3744u);
		bool flag = false;
		CRigidStrutView* result;
		try
		{
			if (ptr != null)
			{
				result = hpj(ptr);
				flag = true;
			}
			else
			{
				result = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&fja), ptr);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* hpg()
	{
		return gji();
	}

	internal unsafe static void hpl(CRigidStrutView* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void hpm(nn* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void hpn(no* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static CObject* hpx()
	{
		CRodHangerView* ptr = (CRodHangerView*)@new(3744u);
		bool flag = false;
		CRodHangerView* result;
		try
		{
			if (ptr != null)
			{
				result = hqb(ptr);
				flag = true;
			}
			else
			{
				result = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&fja), ptr);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* hpy()
	{
		return gji();
	}

	internal unsafe static void hqd(CRodHangerView* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void hqe(nr* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void hqf(ns* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void hqg(CRodHangerView* d, object o, System.Windows.Forms.DataGridViewCellValueEventArgs e)
	{
		CRodHanger* ptr = hql((ns*)d, e);
		if (ptr != null)
		{
			// Columns 1 to 3 are read from the hanger record: an int at 168 and floats at 172 and
			// 176. All other columns fall back to the shared support-view handler.
			switch (e.ColumnIndex)
			{
			case 1:
				e.Value = *(int*)((long)ptr + 168L);
				break;
			case 2:
				e.Value = *(float*)((long)ptr + 172L);
				break;
			case 3:
				e.Value = *(float*)((long)ptr + 176L);
				break;
			default:
				hbq((CManagedSupportView*)d, o, e);
				break;
			}
		}
	}

	internal unsafe static CObject* hqp()
	{
		CRestraintView* ptr = (CRestraintView*)@new(3744u);
		bool flag = false;
		CRestraintView* result;
		try
		{
			if (ptr != null)
			{
				result = hqt(ptr);
				flag = true;
			}
			else
			{
				result = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&fja), ptr);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* hqq()
	{
		return gji();
	}

	internal unsafe static void hqv(CRestraintView* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void hqw(nv* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void hqx(nw* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void hqy(CRestraintView* d, object _, System.Windows.Forms.DataGridViewCellValueEventArgs e)
	{
		CRestraint* ptr = hrd((nw*)d, e);
		if (ptr != null)
		{
			switch (e.ColumnIndex)
			{
			case 1:
			{
				float num = *(float*)((long)ptr + 168L);
				// A negative stored value means "not set". In that case the main pipeline's value
				// at 744 + 36 is shown instead.
				float num2 = ((num < 0f) ? (*(float*)((long)GetMainPipeline() + 744L + 36L)) : num);
				e.Value = num2;
				break;
			}
			case 2:
				e.Value = jgt((CRestraintBase*)ptr);
				break;
			case 3:
				e.Value = ixj((CRestraintBase*)ptr);
				break;
			default:
				hbq((CManagedSupportView*)d, _, e);
				break;
			}
		}
	}

	internal unsafe static CObject* hrh()
	{
		CSlidingView* ptr = (CSlidingView*)@new(3744u);
		bool flag = false;
		CSlidingView* result;
		try
		{
			if (ptr != null)
			{
				result = hrl(ptr);
				flag = true;
			}
			else
			{
				result = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&fja), ptr);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* hri()
	{
		return gji();
	}

	internal unsafe static void hrn(CSlidingView* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void hro(nx* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void hrp(ny* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static CObject* hrz()
	{
		CSnubberView* ptr = (CSnubberView*)@new(3744u);
		bool flag = false;
		CSnubberView* result;
		try
		{
			if (ptr != null)
			{
				result = hsd(ptr);
				flag = true;
			}
			else
			{
				result = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&fja), ptr);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* hsa()
	{
		return gji();
	}

	internal unsafe static void hsf(CSnubberView* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void hsg(ob* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void hsh(oc* d)
	{
		DestroyManagedSupportView((CManagedSupportView*)d);
	}

	internal unsafe static void hsk(CSnubberView* d, object _, InitializeEditingControlEventArgs e)
	{
		CSnubber* ptr = hsp((oc*)d, e);
		if (ptr != null)
		{
			// Column 11 receives the link combo items. Other columns use the shared support-view
			// initialisation.
			if (e.ColumnIndex == 11)
			{
				InitializeLinkComboBox((CExtraData*)ptr, e);
			}
			else
			{
				ManagedSupportViewInitializeEditingControl((CManagedSupportView*)d, _, e);
			}
		}
	}

	internal unsafe static void hst(CSolveJob* d, int nIndex)
	{
		// A 28-byte load case is allocated and built for this job. The same unwind rule as the
		// view factories frees it if construction throws.
		CLoadCase* ptr = (CLoadCase*)@new(28u);
		bool flag = false;
		CLoadCase* result;
		try
		{
			if (ptr != null)
			{
				result = jip(ptr, d);
				flag = true;
			}
			else
			{
				result = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&fja), ptr);
			}
		}
		// Exactly one entry is inserted at nIndex in the pointer array at offset 4.
		jio((CPtrArray*)((long)d + 4L), nIndex, result, 1);
	}

	internal unsafe static SolvePostViewControl hsz(CSolvePostView* d)
	{
		CWinFormsControlSite* intPtr = (CWinFormsControlSite*)*(int*)((long)d + 260L);
		System.Windows.Forms.Control control = null;
		if (intPtr != null)
		{
			control = fin(intPtr);
		}
		return (SolvePostViewControl)control;
	}

	internal unsafe static void htb(CSolveLoadDlg* d)
	{
		fnh((CDDEDialog*)d);
	}

	internal unsafe static CObject* htd()
	{
		CSolvePostView* ptr = (CSolvePostView*)@new(3984u);
		bool flag = false;
		CSolvePostView* result;
		try
		{
			if (ptr != null)
			{
				result = htj(ptr);
				flag = true;
			}
			else
			{
				result = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&fja), ptr);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* hte()
	{
		return gji();
	}

	internal unsafe static AFX_MSGMAP* hth(CSolvePostView* d)
	{
		return hti();
	}

	internal unsafe static void htn(CViewPane* d)
	{
		ijs((CWnd*)d);
	}

	internal unsafe static int hto(CSolvePostView* d, sbyte* lpszClassName, sbyte* lpszWindowName, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, uint nID, CCreateContext* pContext)
	{
		if (gjn((CDDEWinFormsView*)d, lpszClassName, lpszWindowName, dwStyle, rect, pParentWnd, nID, pContext) == 0)
		{
			return 0;
		}
		*(int*)((long)pParentWnd + 96L) |= 4096;
		CSolvePostView* pNativeTarget = (CSolvePostView*)((long)d + 296L);
		// All load-case, load-set and dynamic-load events go to the single proxy that hux returns.
		hsz(d).LoadCaseValueNeeded += new GridViewCtrlCellValueEventHandler(hux((oe*)pNativeTarget, d).OnLoadCaseValueNeeded);
		hsz(d).LoadCaseBeginEdit += new GridViewCtrlCellValueEventHandler(hux((oe*)pNativeTarget, d).OnLoadCaseBeginEdit);
		hsz(d).LoadCaseInserted += new GridViewCtrlRowEventHandler(hux((oe*)pNativeTarget, d).OnLoadCaseInserted);
		hsz(d).LoadCaseValuePushed += new GridViewCtrlCellValueEventHandler(hux((oe*)pNativeTarget, d).OnLoadCaseValuePushed);
		hsz(d).LoadCaseDeleting += new GridViewCtrlRowEventHandler(hux((oe*)pNativeTarget, d).OnLoadCaseDeleting);
		hsz(d).SolveViewInitializeIditingControl += new InitializeEditingControlEventHandler(hux((oe*)pNativeTarget, d).OnSolveViewInitializeIditingControl);
		hsz(d).SolveTitleChanged += hux((oe*)pNativeTarget, d).OnSolveTitleChanged;
		hsz(d).LoadSetValueNeeded += new GridViewCtrlCellValueEventHandler(hux((oe*)pNativeTarget, d).OnLoadSetValueNeeded);
		hsz(d).LoadSetInserted += new GridViewCtrlRowEventHandler(hux((oe*)pNativeTarget, d).OnLoadSetInserted);
		hsz(d).LoadSetValuePushed += new GridViewCtrlCellValueEventHandler(hux((oe*)pNativeTarget, d).OnLoadSetValuePushed);
		hsz(d).LoadSetDeleting += new GridViewCtrlRowEventHandler(hux((oe*)pNativeTarget, d).OnLoadSetDeleting);
		hsz(d).LoadSetValidating += new GridViewCtrlRowEventHandler(hux((oe*)pNativeTarget, d).OnLoadSetValidating);
		hsz(d).PostViewInitializeIditingControl += new InitializeEditingControlEventHandler(hux((oe*)pNativeTarget, d).OnPostViewInitializeIditingControl);
		hsz(d).LoadSetValueValidating += new GridViewCtrlCellValueEventHandler(hux((oe*)pNativeTarget, d).OnLoadSetValueValidating);
		hsz(d).DynamicLoadValueNeeded += new GridViewCtrlCellValueEventHandler(hux((oe*)pNativeTarget, d).OnDynamicLoadValueNeeded);
		hsz(d).DynamicLoadValueValidating += new GridViewCtrlCellValueEventHandler(hux((oe*)pNativeTarget, d).OnDynamicLoadValueValidating);
		hsz(d).DynamicLoadValuePushed += new GridViewCtrlCellValueEventHandler(hux((oe*)pNativeTarget, d).OnDynamicLoadValuePushed);
		hsz(d).DynamicLoadDeleting += new GridViewCtrlRowEventHandler(hux((oe*)pNativeTarget, d).OnDynamicLoadDeleting);
		hsz(d).DynamicLoadInserted += new GridViewCtrlRowEventHandler(hux((oe*)pNativeTarget, d).OnDynamicLoadInserted);
		hsz(d).DynamicLoadViewInitializeIditingControl += new InitializeEditingControlEventHandler(hux((oe*)pNativeTarget, d).OnDynamicLoadViewInitializeIditingControl);
		hsz(d).DynamicLoadValidating += new GridViewCtrlRowEventHandler(hux((oe*)pNativeTarget, d).OnDynamicLoadValidating);
		hsz(d).ModalCombButtonClick += new GridViewCtrlCellValueEventHandler(hux((oe*)pNativeTarget, d).OnModalCombButtonClick);
		hsz(d).ValidatingFailed += hux((oe*)pNativeTarget, d).OnValidatingFailed;
		return 1;
	}

	internal unsafe static int hts(CSolvePostView* d, tagCREATESTRUCTA* lpCreateStruct)
	{
		// When the toolbar cannot be created the method returns -1. MFC treats this as a failed
		// OnCreate and aborts window creation.
		if (iuh((CPaneToolBar*)((long)d + 320L), (CWnd*)d, 139u) != 0)
		{
			return jdq((CView*)d, lpCreateStruct);
		}
		return -1;
	}

	internal unsafe static void htw(CSolvePostView* d)
	{
		jed((CView*)d);
	}

	internal unsafe static void htz(CSolvePostView* d)
	{
		jib(*(int*)((long)d + 128L));
	}

	internal unsafe static CSolvePostView.delegate_proxy_type hux(oe* d, CSolvePostView* pNativeTarget)
	{
		of* d2 = (of*)((long)d + 4L);
		// Same lazy single-proxy rule as for the pipe section view, here for the solve/post view.
		if (hva(d2) == null)
		{
			hvb(d2, new CSolvePostView.delegate_proxy_type(pNativeTarget));
		}
		return hva(d2);
	}
}
