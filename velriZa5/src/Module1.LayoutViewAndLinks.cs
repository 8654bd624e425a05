/*
 * Static helpers connect native view, dialog and link objects, reached through raw byte offsets,
 * to managed WinForms grids and delegates. Managed objects are kept alive by GCHandles stored as
 * 32-bit ints in native slots. Each slot is filled by an Init call with an empty handle,
 * retargeted by Set, read by the getters, and released by Free, which zeroes it. The layout-view
 * helpers find their managed LayoutView through the handle slot at view+316, and flag bits at
 * view+312 are set around grid calls. The link-list helpers share one layout: the head at +4, the
 * next-pointer offset at +8, an ownership flag at +12 and a count at +16.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Microsoft.VisualC.MFC;
using DataLib;
using WinFormsExtension;

#pragma warning disable 108, 114, 162

internal partial class Module1
{
	/// <summary>
	/// Reads the slot's 32-bit handle value and casts its target, so a slot left empty after Init
	/// yields null and a target of another type throws InvalidCastException.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CForceView.delegate_proxy_type GetForceViewProxy(kl* handleSlot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		return (CForceView.delegate_proxy_type)handle.Target;
	}

	/// <summary>
	/// Retargets the handle already in the slot without allocating a new one, so the slot must hold
	/// a live handle from InitForceViewProxy; the slot is returned for chaining.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static kl* SetForceViewProxy(kl* handleSlot, CForceView.delegate_proxy_type target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		handle.Target = target;
		return handleSlot;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot. Reading a zeroed slot through the getters would need a
	/// new handle from InitForceViewProxy first.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeForceViewProxy(kl* handleSlot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		// A second Free on the same slot would convert the zeroed value back to a GCHandle, which
		// throws, so each slot is freed once.
		handle.Free();
		*(int*)handleSlot = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static kl* InitForceViewProxy(kl* handleSlot)
	{
		// The handle starts with a null target, so getters return null until a Set call. ToInt32
		// throws OverflowException if the handle value does not fit in 32 bits.
		GCHandle handle = GCHandle.Alloc(null);
		IntPtr value = GCHandle.ToIntPtr(handle);
		*(int*)handleSlot = value.ToInt32();
		return handleSlot;
	}

	/// <summary>
	/// Returns 1 when item equals the 32-bit value at offset 8 of entry, and 0 otherwise.
	/// </summary>
	internal unsafe static int IsPipelineHandlerKiTarget(CPipelineBase.ki* entry, void* item)
	{
		return ((int)item == *(int*)((byte*)entry + 8)) ? 1 : 0;
	}

	/// <summary>
	/// Same comparison against offset 8 as IsPipelineHandlerKiTarget.
	/// </summary>
	internal unsafe static int IsPipelineHandlerKhTarget(CPipelineBase.kh* entry, void* item)
	{
		return ((int)item == *(int*)((byte*)entry + 8)) ? 1 : 0;
	}

	/// <summary>
	/// Allocates 3744 bytes and constructs the view in place. A null allocation returns null
	/// without constructing anything.
	/// </summary>
	internal unsafe static CObject* CreateGuideViewObject()
	{
		CGuideView* memory = (CGuideView*)@new(3744u);
		bool constructed = false;
		CGuideView* result;
		try
		{
			if (memory != null)
			{
				result = ConstructGuideView(memory);
			}
			else
			{
				result = null;
			}
			// This is reached only after the constructor returns, so the finally block frees the
			// memory only when construction throws.
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				// Releases the raw allocation through the unwind helper before the exception
				// leaves this method, so a failed constructor leaks nothing.
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* GetGuideViewBaseClass()
	{
		return gji();
	}

	/// <summary>
	/// Each of these three destroy helpers casts the same address to CManagedSupportView and runs
	/// that shared teardown.
	/// </summary>
	internal unsafe static void DestroyGuideView(CGuideView* view)
	{
		DestroyManagedSupportView((CManagedSupportView*)view);
	}

	internal unsafe static void DestroyGuideViewPart(ko* view)
	{
		DestroyManagedSupportView((CManagedSupportView*)view);
	}

	internal unsafe static void DestroyGuideViewPart(kp* view)
	{
		DestroyManagedSupportView((CManagedSupportView*)view);
	}

	/// <summary>
	/// Column 4 gets the link combo box set up from the row's guide, and every other column gets
	/// the base handling. When GuidePtr returns null, neither runs.
	/// </summary>
	internal unsafe static void GuideViewInitializeEditingControl(CGuideView* view, object sender, WinFormsExtension.InitializeEditingControlEventArgs e)
	{
		CGuide* guide = GuidePtr((kp*)view, e);
		if (guide != null)
		{
			if (e.ColumnIndex == 4)
			{
				InitializeLinkComboBox((CExtraData*)guide, e);
			}
			else
			{
				ManagedSupportViewInitializeEditingControl((CManagedSupportView*)view, sender, e);
			}
		}
	}

	internal unsafe static uint gsa(CExceptionEx* exception)
	{
		// Returns the 32-bit value at offset 148 of the exception object as unsigned.
		return (uint)(*(int*)((byte*)exception + 148));
	}

	internal unsafe static void LinkGetVector(CLink* link, ei* rVec)
	{
		// Copies 24 bytes from offset 72 of the link into rVec.
		memcpy((void*)rVec, (void*)((byte*)link + 72), 24u);
	}

	internal unsafe static int IsLink(CLink* link)
	{
		int result;
		// A null link gives 0 without calling ObjectIsKindOf. Otherwise the result is 1 only when
		// the object is of the jcu class.
		if (link != null && ObjectIsKindOf((CObject*)link, jcu()) != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Copies bit 0 of value into bit 8 of the flags and leaves every other bit unchanged. With
	/// value 1 and flags 0, diff is 0x100, so flags becomes 0x100. With value 0 and flags 0x100, diff
	/// is again 0x100, so the bit is cleared.
	/// </summary>
	internal unsafe static void LinkSetBit8(CLink* link, int value)
	{
		int* flags = (int*)((byte*)link + 148);
		int diff = value << 8 ^ *flags;
		*flags ^= (diff & 0x100);
		// After the flag write, inh is called with the value at link+16 and 1. LinkSetBits12To13
		// makes the same call.
		inh(*(int*)((byte*)link + 16), 1);
	}

	/// <summary>
	/// Same masked copy as LinkSetBit8, into bits 12-13. Only the two low bits of value count, so value 2
	/// gives 0x2000.
	/// </summary>
	internal unsafe static void LinkSetBits12To13(CLink* link, int value)
	{
		int* flags = (int*)((byte*)link + 148);
		int diff = value << 12 ^ *flags;
		*flags ^= (diff & 0x3000);
		inh(*(int*)((byte*)link + 16), 1);
	}

	/// <summary>
	/// The iterator's first int is the current element and its second int selects the stepping
	/// function. It advances first and then returns the new current, so a call never returns the
	/// element it started from.
	/// </summary>
	internal unsafe static CLink* LinkIteratorNext(CLinkIterator* iterator)
	{
		uint current = (uint)(*(int*)iterator);
		// A zero current element is left as it is, so an exhausted iterator keeps returning null.
		if (current != 0u)
		{
			CLink* next;
			int singlyLinked = cik;
			// When the mode equals cik the step uses ilx, otherwise ily.
			if (*(int*)((byte*)iterator + 4) == singlyLinked)
			{
				next = ilx(current);
			}
			else
			{
				next = ily(current);
			}
			*(int*)iterator = (int)next;
		}
		return (CLink*)(*(int*)iterator);
	}

	/// <summary>
	/// Returns 1 only when bit 0x10 of the node's flags at +132 is set and bit 0 of the main
	/// pipeline's value at +636 is clear.
	/// </summary>
	internal unsafe static int gst(CNode* node)
	{
		int result;
		if ((*(int*)((byte*)node + 132) & 0x10) != 0 && (*(int*)((byte*)GetMainPipeline() + 636) & 1) == 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal unsafe static int gsu(CNode* node)
	{
		int result;
		// Same test as gst, using bit 2 of the node flags instead of 0x10.
		if ((*(int*)((byte*)node + 132) & 2) != 0 && (*(int*)((byte*)GetMainPipeline() + 636) & 1) == 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal unsafe static float gsv(COperParams* parameters)
	{
		float result;
		// The float at +32 is used when IsValidFloat accepts it. Otherwise the main pipeline's
		// float at +744 is the fallback.
		if (IsValidFloat(*(float*)((byte*)parameters + 32)) != 0)
		{
			result = *(float*)((byte*)parameters + 32);
		}
		else
		{
			result = *(float*)((byte*)GetMainPipeline() + 744);
		}
		return result;
	}

	internal unsafe static int FindDialogGetCheck(CFindDialog* dialog)
	{
		// The 32-bit value at offset 32 of dialog item 1000 is passed as the target of
		// SendMessageA, and the message result is returned unchanged.
		return SendMessageA(*(int*)((byte*)WndGetDlgItem((CWnd*)dialog, 1000) + 32), 240u, 0u, 0);
	}

	internal unsafe static SingleViewControl<LayoutView> GetLayoutViewControl(CLayoutView* view)
	{
		// The site pointer is read from view+260. A null site leaves the control null, and casting
		// null returns null rather than throwing.
		CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((byte*)view + 260));
		Control control = null;
		if (site != null)
		{
			control = GetSiteControl(site);
		}
		return (SingleViewControl<LayoutView>)(object)control;
	}

	internal unsafe static void DestroyPLObjectDlg(CPLObjectDlg* dialog)
	{
		ils((CPLObjectDlgBase*)dialog);
	}

	internal unsafe static void gsz(CSelectDlg* dialog)
	{
		// Acts only when the dialog's value at +128 equals 181, and then passes control 1002 to
		// jbs. gta does the same for control 1003.
		if (*(int*)((byte*)dialog + 128) == 181)
		{
			jbs(WndGetDlgItem((CWnd*)dialog, 1002), 268435456u, 0u, 0u);
		}
	}

	internal unsafe static void gta(CSelectDlg* dialog)
	{
		if (*(int*)((byte*)dialog + 128) == 181)
		{
			jbs(WndGetDlgItem((CWnd*)dialog, 1003), 268435456u, 0u, 0u);
		}
	}

	internal unsafe static void DestroyPCFOptionsDlg(CPCFOptionsDlg* dialog)
	{
		ijp((CDialog*)dialog);
	}

	internal unsafe static void DestroyChildFileDialog(CChildFileDialog* dialog)
	{
		ijp((CDialog*)dialog);
	}

	internal unsafe static void ViewModeDlgDoDataExchange(CViewModeDlg* dialog, CDataExchange* pDX)
	{
		// The body runs only when the first field of pDX is zero, which in MFC means data is being
		// loaded into the controls, and the dialog's value at +132 equals 267.
		if (*(int*)pDX == 0 && *(int*)((byte*)dialog + 132) == 267)
		{
			// The low 16 bits of the main pipeline's value at +744+188 are used;
			// LayoutViewOnCodeNeeded reads the same value.
			int frameType = (ushort)(*(int*)((byte*)GetMainPipeline() + 744 + 188));
			// Control 1002 stays enabled only for values 2 and 6. For any other value it is
			// disabled, and a stored selection of 2 is reset to 0 so the radio group does not load
			// a disabled choice.
			switch (frameType)
			{
			case 2:
			case 6:
				break;
			default:
				WndEnableWindow(WndGetDlgItem((CWnd*)dialog, 1002), 0);
				if (*(int*)((byte*)dialog + 168) == 2)
				{
					*(int*)((byte*)dialog + 168) = 0;
				}
				break;
			}
			// Control 1004 stays enabled only for values 0, 3 and 10. For example, value 3
			// disables 1002 and keeps 1004, so a selection of 2 becomes 0 and a selection of 4 is
			// kept.
			switch (frameType)
			{
			case 0:
			case 3:
			case 10:
				break;
			default:
				WndEnableWindow(WndGetDlgItem((CWnd*)dialog, 1004), 0);
				if (*(int*)((byte*)dialog + 168) == 4)
				{
					*(int*)((byte*)dialog + 168) = 0;
				}
				break;
			}
		}
		// Runs in both directions: on load it pushes the possibly reset value at dialog+168 into
		// the group that starts at 1000, and on save it writes the chosen index back.
		DDX_Radio(pDX, 1000, (int*)((byte*)dialog + 168));
	}

	internal unsafe static void DestroySelSafetyClassDlg(CSelSafetyClassDlg* dialog)
	{
		ijp((CDialog*)dialog);
	}

	internal unsafe static void SelSafetyClassDlgDoDataExchange(CSelSafetyClassDlg* dialog, CDataExchange* pDX)
	{
		DDX_Radio(pDX, 1000, (int*)((byte*)dialog + 168));
	}

	internal unsafe static void DestroySetSBPDlg(CSetSBPDlg* dialog)
	{
		ijp((CDialog*)dialog);
	}

	internal unsafe static void SetSBPDlgDoDataExchange(CSetSBPDlg* dialog, CDataExchange* pDX)
	{
		// Exchanges check box 1035 with the int at dialog+168.
		DDX_Check(pDX, 1035, (int*)((byte*)dialog + 168));
	}

	/// <summary>
	/// Same guarded construction as CreateGuideViewObject, for a 328-byte CLayoutView.
	/// </summary>
	internal unsafe static CObject* CreateLayoutViewObject()
	{
		CLayoutView* memory = (CLayoutView*)@new(328u);
		bool constructed = false;
		CLayoutView* result;
		try
		{
			if (memory != null)
			{
				result = ConstructLayoutView(memory);
			}
			else
			{
				result = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
			}
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* GetLayoutViewBaseClass()
	{
		return gji();
	}

	internal unsafe static AFX_MSGMAP* GetLayoutViewMessageMap(CLayoutView* view)
	{
		return GetLayoutViewThisMessageMap();
	}

	/// <summary>
	/// Every layout-view helper below reaches its managed LayoutView through the GCHandle slot at
	/// view+316, which therefore must have been set.
	/// </summary>
	internal unsafe static int LayoutViewSelectedRowCount(CLayoutView* view)
	{
		return GetLayoutViewTarget((lf*)((byte*)view + 316)).SelectedRowCount;
	}

	internal unsafe static void LayoutViewClearSelection(CLayoutView* view)
	{
		((DataGridView)GetLayoutViewTarget((lf*)((byte*)view + 316))).ClearSelection();
	}

	/// <summary>
	/// Appends pLink1 and then pLink2 as two separate 8-byte elements, with the next pointer at 0
	/// cleared and the link at 4. Nothing is added when both pointers are equal.
	/// </summary>
	internal unsafe static void AddPieces(kv* listPieces, CLink* pLink1, CLink* pLink2)
	{
		if (pLink1 != pLink2)
		{
			CLinkListElement* memory = (CLinkListElement*)@new(8u);
			bool firstBuilt = false;
			CLinkListElement* first;
			CLinkListElement* second;
			try
			{
				if (memory != null)
				{
					*(int*)((byte*)memory + 4) = (int)pLink1;
					*(int*)memory = 0;
					first = memory;
				}
				else
				{
					first = null;
				}
				firstBuilt = true;
			}
			finally
			{
				// Building the element is only plain stores, so this delete runs only if an
				// exception escapes the try block.
				if (!firstBuilt)
				{
					delete((void*)memory, 8u);
				}
			}
			// The count at +16 is raised after each append, so it matches the elements added.
			// LinkListRemove lowers it and LinkListRemoveAll zeroes it.
			iph((CSinglyLinkedList*)listPieces, (void*)first);
			*(int*)((byte*)listPieces + 16) = *(int*)((byte*)listPieces + 16) + 1;
			CLinkListElement* memory2 = (CLinkListElement*)@new(8u);
			bool secondBuilt = false;
			try
			{
				if (memory2 != null)
				{
					*(int*)((byte*)memory2 + 4) = (int)pLink2;
					*(int*)memory2 = 0;
					second = memory2;
				}
				else
				{
					second = null;
				}
				secondBuilt = true;
			}
			finally
			{
				if (!secondBuilt)
				{
					delete((void*)memory2, 8u);
				}
			}
			iph((CSinglyLinkedList*)listPieces, (void*)second);
			*(int*)((byte*)listPieces + 16) = *(int*)((byte*)listPieces + 16) + 1;
		}
	}

	internal unsafe static void LayoutViewResetUIState(CLayoutView* view)
	{
		GetLayoutViewTarget((lf*)((byte*)view + 316)).ResetUIState();
	}

	internal unsafe static void LayoutViewInvalidateRowHeights(CLayoutView* view)
	{
		((DataGridViewBase)GetLayoutViewTarget((lf*)((byte*)view + 316))).InvalidateRowHeights();
	}

	internal unsafe static void LayoutViewSetCurrentLink(CLayoutView* view, CLink* pLink)
	{
		((GridView)GetLayoutViewTarget((lf*)((byte*)view + 316))).SetRowWithTagCurrent(pLink);
	}

	internal unsafe static CLink* LayoutViewGetLink(CLayoutView* view, int nIndex)
	{
		return ((GridView)GetLayoutViewTarget((lf*)((byte*)view + 316))).GetRowTag(nIndex);
	}

	internal unsafe static int LayoutViewCurrentRowCount(CLayoutView* view)
	{
		return ((GridViewControl)GetLayoutViewControl(view)).CurrentViewRowCount;
	}

	/// <summary>
	/// Link types matching jcl or jcm are never selected by this overload. After a selection,
	/// LayoutViewSelectRelatedLink also applies it to the related link.
	/// </summary>
	internal unsafe static void LayoutViewSelectLink(CLayoutView* view, CLink* pLink, int bSelect)
	{
		if (ObjectIsKindOf((CObject*)pLink, jcl()) == 0 && ObjectIsKindOf((CObject*)pLink, jcm()) == 0)
		{
			LayoutView layoutView = GetLayoutViewTarget((lf*)((byte*)view + 316));
			int rowIndex = layoutView.GetRowIndex(pLink);
			layoutView.SelectRow(rowIndex, bSelect != 0);
			LayoutViewSelectRelatedLink(view, pLink, bSelect);
		}
	}

	/// <summary>
	/// Unlike the link overload, this one applies no class test. It selects row nLink directly and
	/// then passes that row's tag to the related-link step.
	/// </summary>
	internal unsafe static void LayoutViewSelectLink(CLayoutView* view, int nLink, int bSelect)
	{
		LayoutView layoutView = GetLayoutViewTarget((lf*)((byte*)view + 316));
		layoutView.SelectRow(nLink, bSelect != 0);
		LayoutViewSelectRelatedLink(view, ((GridView)layoutView).GetRowTag(nLink), bSelect);
	}

	/// <summary>
	/// ilx maps the link to another link. Only a non-null result of the jcs class has its row
	/// selected or deselected.
	/// </summary>
	internal unsafe static void LayoutViewSelectRelatedLink(CLayoutView* view, CLink* pLink, int bSelect)
	{
		pLink = ilx(pLink);
		if (pLink != null && ObjectIsKindOf((CObject*)pLink, jcs()) != 0)
		{
			LayoutView layoutView = GetLayoutViewTarget((lf*)((byte*)view + 316));
			int rowIndex = layoutView.GetRowIndex(pLink);
			layoutView.SelectRow(rowIndex, bSelect != 0);
		}
	}

	internal unsafe static void DestroyPtrQueue(kw* queue)
	{
		jal((CPtrQueue*)queue);
	}

	internal unsafe static void DestroyPtrArray(kx* array)
	{
		jcx((CPtrArray*)array);
	}

	internal unsafe static void DestroyOptimizationResultsDlg(COptimizationResultsDlg* dialog)
	{
		ijp((CDialog*)dialog);
	}

	internal unsafe static int LayoutViewRowCount(CLayoutView* view)
	{
		// One less than the grid's RowCount, so the last grid row is never counted.
		// LayoutViewSetCurrentRow uses the same bound.
		return ((DataGridView)GetLayoutViewTarget((lf*)((byte*)view + 316))).RowCount - 1;
	}

	internal unsafe static void LayoutViewInsertRow(CLayoutView* view)
	{
		// Copies jad's result into bit 3 of the flags at view+312 for the duration of InsertRow,
		// then clears it. With jad true and flags 0, diff is 8, so flags becomes 8, and the final
		// mask brings it back to 0.
		int modifiable = (jad((CPipelineBase*)GetMainPipeline()) != 0) ? 1 : 0;
		int* flags = (int*)((byte*)view + 312);
		*flags ^= ((modifiable << 3 ^ *flags) & 8);
		GetLayoutViewTarget((lf*)((byte*)view + 316)).InsertRow(true);
		*flags &= -9;
	}

	internal unsafe static void gvp(CLayoutView* view, object sender, GridViewCtrlCellValueEventArgs e)
	{
		// The target view comes from jbv with the value at view+128 and jbu. The link in the row
		// named by the event's Tag is then passed to izt with 1.
		CView* target = jbv(*(int*)((byte*)view + 128), jbu());
		int tag = ((GridViewCtrlEventArgs)e).Tag;
		CLink* rowTag = ((GridView)GetLayoutViewTarget((lf*)((byte*)view + 316))).GetRowTag(tag);
		izt((CPipe3DXView*)target, (CObject*)rowTag, 1);
	}

	internal unsafe static void LayoutViewSetCurrentRow(CLayoutView* view, CNode* pNode)
	{
		// Keeps gul's link when its node at +44 is already pNode. Otherwise rows 0 through
		// RowCount-2 are scanned for the first jcu link whose node at +44 is pNode.
		CLink* link = gul(view);
		if (link == null || *(int*)((byte*)link + 44) != (int)pNode)
		{
			int row = 0;
			if (0 < ((DataGridView)GetLayoutViewTarget((lf*)((byte*)view + 316))).RowCount - 1)
			{
				do
				{
					link = ((GridView)GetLayoutViewTarget((lf*)((byte*)view + 316))).GetRowTag(row);
					if (ObjectIsKindOf((CObject*)link, jcu()) != 0 && *(int*)((byte*)link + 44) == (int)pNode)
					{
						break;
					}
					row++;
				}
				while (row < ((DataGridView)GetLayoutViewTarget((lf*)((byte*)view + 316))).RowCount - 1);
			}
		}
		// The chosen link's row is made current, and that row's index is handed to the index
		// overload.
		GridView grid = GetLayoutViewTarget((lf*)((byte*)view + 316));
		grid.SetRowWithTagCurrent(link);
		LayoutViewSetCurrentRow(view, grid.CurrentRowIndex);
	}

	/// <summary>
	/// Reverses the order of link rows between the row stored at view+320 and pReverseEnd,
	/// inclusive. Rows whose tag fails IsLink are left in place and skipped from either end. With
	/// links at rows 2, 3 and 5 and a non-link at row 4, rows 2 and 5 swap and row 3 stays put.
	/// </summary>
	internal unsafe static void LayoutViewReverseLinks(CLayoutView* view, CLink* pReverseEnd)
	{
		CLink* reverseStart = (CLink*)(*(int*)((byte*)view + 320));
		int low = GetLayoutViewTarget((lf*)((byte*)view + 316)).GetRowIndex(reverseStart);
		int high = GetLayoutViewTarget((lf*)((byte*)view + 316)).GetRowIndex(pReverseEnd);
		*(int*)((byte*)view + 320) = 0;
		// The endpoints may come in either order. They are swapped so that low is always the
		// smaller index.
		if (high < low)
		{
			int swap = high;
			high = low;
			low = swap;
		}
		if (low < high)
		{
			do
			{
				CLink* lowLink = ((GridView)GetLayoutViewTarget((lf*)((byte*)view + 316))).GetRowTag(low);
				if (IsLink(lowLink) == 0)
				{
					low++;
				}
				else
				{
					CLink* highLink = ((GridView)GetLayoutViewTarget((lf*)((byte*)view + 316))).GetRowTag(high);
					if (IsLink(highLink) == 0)
					{
						high--;
					}
					else
					{
						// Only the row tags are exchanged, not the grid rows. Both bounds step
						// inward after each swap, and the loop stops when they meet.
						int lowIndex = low;
						low++;
						((GridView)GetLayoutViewTarget((lf*)((byte*)view + 316))).SetRowTag(highLink, lowIndex);
						int highIndex = high;
						high--;
						((GridView)GetLayoutViewTarget((lf*)((byte*)view + 316))).SetRowTag(lowLink, highIndex);
					}
				}
			}
			while (low < high);
		}
	}

	internal unsafe static void gvy(CLayoutView* view, object sender, GridViewCtrlRowEventArgs e)
	{
		// Runs only when the value at view+292 is nonzero. Bit 0 of view+312 stays set only while
		// the gvy overload decides, and a nonzero result cancels the row event.
		if (*(int*)((byte*)view + 292) != 0)
		{
			*(int*)((byte*)view + 312) |= 1;
			e.Cancel = gvy(view, e.RowIndex) != 0;
			*(int*)((byte*)view + 312) &= -2;
		}
	}

	internal unsafe static void gwa(CLayoutView* view, object sender, System.Windows.Forms.QuestionEventArgs e)
	{
		// The current row's tag is cleared on the grid before gut gets the link with 0, so gut
		// runs while the grid no longer holds it as current.
		GridView grid = GetLayoutViewTarget((lf*)((byte*)view + 316));
		CLink* currentRowTag = grid.CurrentRowTag;
		grid.CurrentRowTag = null;
		gut(view, currentRowTag, 0u);
	}

	internal unsafe static void LayoutViewOnCodeNeeded(CLayoutView* view, object sender, CodeNeededEventArgs e)
	{
		// jcv turns the 16-bit frame value into a null-terminated byte string, which new string
		// decodes with the ANSI code page.
		sbyte* frameType = jcv((ushort)(*(int*)((byte*)GetMainPipeline() + 744 + 188)));
		e.Code = new string(frameType);
	}

	internal unsafe static void LayoutViewInsertCommentRow(CLayoutView* view)
	{
		LayoutView layoutView = GetLayoutViewTarget((lf*)((byte*)view + 316));
		// The flag is set before InsertRow so that the insert it triggers sees it.
		layoutView.InsertCommentRow = true;
		layoutView.InsertRow(true);
	}

	internal unsafe static void LayoutViewToggleComments(CLayoutView* view)
	{
		LayoutView layoutView = GetLayoutViewTarget((lf*)((byte*)view + 316));
		layoutView.ShowComments = !layoutView.ShowComments;
	}

	internal unsafe static void DestroyIntSet(ky* set)
	{
		DestroyIntSet((CIntSet*)set);
	}

	internal unsafe static void LayoutViewOnRowSelectedStateChanged(CLayoutView* view, object sender, LayoutViewRowSelectedStateChangedEventArgs e)
	{
		// Ignored unless the value at view+292 is nonzero, and rows whose tag is not a link are
		// skipped.
		if (*(int*)((byte*)view + 292) != 0)
		{
			int rowIndex = e.RowIndex;
			LayoutView layoutView = GetLayoutViewTarget((lf*)((byte*)view + 316));
			CLink* rowTag = ((GridView)layoutView).GetRowTag(rowIndex);
			if (IsLink(rowTag) != 0)
			{
				int selected;
				int selectedOnly;
				// Selecting passes 1 for both arguments. Deselecting passes 0 and sets the last
				// argument to 1 only when at most one link is still selected: with three selected
				// links it gets 0, and with one it gets 1.
				if (e.Selected)
				{
					selected = 1;
					selectedOnly = 1;
				}
				else
				{
					selected = 0;
					selectedOnly = (layoutView.SelectedLinksCount > 1) ? 0 : 1;
				}
				izh((CPipe3DXView*)jbv(*(int*)((byte*)view + 128), jbu()), (CObject*)rowTag, (uint)selected, selectedOnly);
			}
		}
	}

	internal unsafe static int TeeWrapperNotEquals(CTeeWrapper* left, CTeeWrapper* right)
	{
		// Returns 1 when any of the three 32-bit fields at offsets 0, 4 and 8 differ, and 0 when
		// all match.
		return (*(int*)right != *(int*)left || *(int*)((byte*)right + 4) != *(int*)((byte*)left + 4) || *(int*)((byte*)left + 8) != *(int*)((byte*)right + 8)) ? 1 : 0;
	}

	internal unsafe static void DestroyIntSet(lc* set)
	{
		DestroyIntSet((CIntSet*)set);
	}

	internal unsafe static void DestroyIntSet(ld* set)
	{
		DestroyIntSet((CIntSet*)set);
	}

	internal unsafe static void DestroyIntSet(lb* set)
	{
		DestroyIntSet((CIntSet*)set);
	}

	internal unsafe static void DestroyPtrArray(ep* array)
	{
		jcx((CPtrArray*)array);
	}

	/// <summary>
	/// When the flag at context+4 is set, this walks up from the row above the edited one and
	/// returns the nearest row whose tag passes jcu, row 0 included, or null when none does.
	/// Otherwise the result comes from the value at context+8, or null when that value is zero.
	/// </summary>
	internal unsafe static CLink* gwy(j.__l2.le* context, LayoutViewCellBeginEditEventArgs e)
	{
		if (*(int*)((byte*)context + 4) != 0)
		{
			int row = ((DataGridViewCellCancelEventArgs)e).RowIndex - 1;
			while (0 <= row)
			{
				// The first int of the context is the view pointer, and its +316 slot gives the
				// grid.
				CLink* rowTag = ((GridView)GetLayoutViewTarget((lf*)(*(int*)context + 316))).GetRowTag(row);
				if (ObjectIsKindOf((CObject*)rowTag, jcu()) != 0)
				{
					return rowTag;
				}
				row--;
			}
			return null;
		}
		uint link = (uint)(*(int*)((byte*)context + 8));
		if (link != 0u)
		{
			return ilx(link);
		}
		return null;
	}

	internal unsafe static void DestroySelLinkTypeDlg(CSelLinkTypeDlg* dialog)
	{
		geg((CSelectDlg*)dialog);
	}

	internal unsafe static void gxf(CLayoutView* view, uint pObject, int lParam)
	{
		// gxs maps lParam to a section. Only a non-null section is passed to ixm, and the grid is
		// repainted only in that case.
		CSection* section = gxs(view, lParam);
		if (section != null)
		{
			ixm(pObject, section);
			((Control)GetLayoutViewTarget((lf*)((byte*)view + 316))).Refresh();
		}
	}

	internal unsafe static void gxp(CLayoutView* view)
	{
		*(int*)((byte*)view + 312) |= 4;
		gxq(view);
	}

	internal unsafe static int LayoutViewOnSetRedraw(CLayoutView* view, uint wp, int lp)
	{
		// Redraw is switched before ivk handles the message. The grid is repainted only when
		// redraw is turned back on (wp nonzero), and ivk's result is returned.
		LayoutView layoutView = GetLayoutViewTarget((lf*)((byte*)view + 316));
		((GridView)layoutView).EnableRedraw(wp != 0u);
		int result = ivk((CWnd*)view);
		if (wp != 0u)
		{
			((Control)layoutView).Refresh();
		}
		return result;
	}

	internal unsafe static int CanSetStandard(CLink* pLink, sbyte* lpLabel)
	{
		// Returns 0 when jce finds no pipe for the link.
		CScnPipe* scnPipe = (CScnPipe*)jce(pLink);
		if (scnPipe == null)
		{
			return 0;
		}
		// ilv is tested before ilu, so an object of both classes takes this branch. A null label
		// asks isw; any other label returns 1 only if iyc finds it.
		if (ObjectIsKindOf((CObject*)pLink, ilv()) != 0)
		{
			if (lpLabel == null)
			{
				return isw(scnPipe);
			}
			return (iyc(scnPipe, lpLabel) == null) ? 0 : 1;
		}
		// Same pattern for the ilu class, with iso for a null label and iyb for a lookup.
		if (ObjectIsKindOf((CObject*)pLink, ilu()) != 0)
		{
			if (lpLabel == null)
			{
				return iso(scnPipe);
			}
			return (iyb(scnPipe, lpLabel) == null) ? 0 : 1;
		}
		return 0;
	}

	internal unsafe static void LayoutViewOnEditingControlTypeNeeded(CLayoutView* view, object sender, EditingControlTypeEventArgs e)
	{
		int rowIndex = ((DataGridViewCellEventArgs)e).RowIndex;
		CLink* rowTag = ((GridView)GetLayoutViewTarget((lf*)((byte*)view + 316))).GetRowTag(rowIndex);
		// The tests run in order, so fmb and CanSetStandard only see row tags that pass IsLink. A
		// row gets the combo box only when all three tests succeed, and every other row gets the
		// text box.
		if (IsLink(rowTag) != 0 && fmb(rowTag) != 0 && CanSetStandard(rowTag, null) != 0)
		{
			e.EditType = typeof(DataLib.DataGridViewComboBoxEditingControl);
		}
		else
		{
			e.EditType = typeof(WinFormsExtension.DataGridViewTextBoxEditingControl);
		}
	}

	internal unsafe static int LinkListRemove(kv* list, CLinkListElement* element)
	{
		// ixp removes the element from the embedded list at +4. If it is not found, 0 is returned
		// and neither the element nor the count is touched.
		if (ixp((CSimpleList*)((byte*)list + 4), (void*)element) == 0)
		{
			return 0;
		}
		// The element is freed only when the list's flag at +12 is set. Otherwise the caller keeps
		// ownership of its memory.
		if (*(int*)((byte*)list + 12) != 0)
		{
			delete((void*)element, 8u);
		}
		*(int*)((byte*)list + 16) = *(int*)((byte*)list + 16) - 1;
		return 1;
	}

	internal unsafe static CLinkListElement* LinkListGetNext(kv* list, CLinkListElement* element)
	{
		// A null element throws through AfxThrowInvalidArgException and is never dereferenced.
		if (element == null)
		{
			AfxThrowInvalidArgException();
		}
		// The next pointer sits at the offset stored at list+8, so that offset is a property of
		// the list rather than of the element.
		return (CLinkListElement*)(*(int*)((byte*)element + *(int*)((byte*)list + 8)));
	}

	[SecuritySafeCritical]
	internal unsafe static LayoutView GetLayoutViewTarget(lf* handleSlot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		return (LayoutView)handle.Target;
	}

	/// <summary>
	/// Reads the slot exactly as GetLayoutViewTarget does.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static LayoutView GetLayoutView(lf* handleSlot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		return (LayoutView)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static lf* SetLayoutView(lf* handleSlot, LayoutView target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		handle.Target = target;
		return handleSlot;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeLayoutView(lf* handleSlot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		handle.Free();
		*(int*)handleSlot = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static lf* InitLayoutViewHandle(lf* handleSlot)
	{
		GCHandle handle = GCHandle.Alloc(null);
		IntPtr value = GCHandle.ToIntPtr(handle);
		*(int*)handleSlot = value.ToInt32();
		return handleSlot;
	}

	internal unsafe static CLayoutView.delegate_proxy_type GetLayoutViewDelegate(msclr.delegate_map.@internal.lg* map, CLayoutView* pNativeTarget)
	{
		// The slot at map+4 must already hold a handle from InitLayoutViewProxy, because
		// converting a zero slot throws.
		lj* proxyRoot = (lj*)((byte*)map + 4);
		// The proxy is created on the first call only. Later calls return that proxy even when
		// pNativeTarget differs.
		if (GetLayoutViewProxy(proxyRoot) == null)
		{
			SetLayoutViewProxy(proxyRoot, new CLayoutView.delegate_proxy_type(pNativeTarget));
		}
		return GetLayoutViewProxy(proxyRoot);
	}

	/// <summary>
	/// The handler slot follows the same Init, Set, Get and Free order as the view slots.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static OptimizePipelineEventHandler GetOptimizePipelineHandlerTarget(lh* handleSlot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		return (OptimizePipelineEventHandler)handle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static OptimizePipelineEventHandler GetOptimizePipelineHandler(lh* handleSlot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		return (OptimizePipelineEventHandler)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static lh* SetOptimizePipelineHandler(lh* handleSlot, OptimizePipelineEventHandler target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		handle.Target = target;
		return handleSlot;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeOptimizePipelineHandler(lh* handleSlot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		handle.Free();
		*(int*)handleSlot = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static lh* InitOptimizePipelineHandler(lh* handleSlot)
	{
		GCHandle handle = GCHandle.Alloc(null);
		IntPtr value = GCHandle.ToIntPtr(handle);
		*(int*)handleSlot = value.ToInt32();
		return handleSlot;
	}

	/// <summary>
	/// Same next-pointer rule as LinkListGetNext, for a list of CDiagramEx elements.
	/// </summary>
	internal unsafe static CDiagramEx* DiagramExListGetNext(eo* list, CDiagramEx* element)
	{
		if (element == null)
		{
			AfxThrowInvalidArgException();
		}
		return (CDiagramEx*)(*(int*)((byte*)element + *(int*)((byte*)list + 8)));
	}

	internal unsafe static CDiagramEx* DiagramExListGetHead(eo* list)
	{
		// Returns the head stored at list+4, the same offset LinkListRemoveAll clears for link
		// lists.
		return (CDiagramEx*)(*(int*)((byte*)list + 4));
	}

	internal unsafe static void QuoteSpaces(ATL.df* path)
	{
		// ink provides a buffer of at least 260 characters. PathQuoteSpacesA wraps the path in
		// quotation marks when it contains spaces, and ini is then called with -1 after the
		// in-place edit.
		PathQuoteSpacesA(ink((ATL.ci*)path, 260));
		ini((ATL.ci*)path, -1);
	}

	internal unsafe static CRuntimeClass* gyo(eq* link)
	{
		return jcs();
	}

	[SecuritySafeCritical]
	internal unsafe static CLayoutView.delegate_proxy_type GetLayoutViewProxyTarget(lj* handleSlot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		return (CLayoutView.delegate_proxy_type)handle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static CLayoutView.delegate_proxy_type GetLayoutViewProxy(lj* handleSlot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		return (CLayoutView.delegate_proxy_type)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static lj* SetLayoutViewProxy(lj* handleSlot, CLayoutView.delegate_proxy_type target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		handle.Target = target;
		return handleSlot;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeLayoutViewProxy(lj* handleSlot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
		handle.Free();
		*(int*)handleSlot = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static lj* InitLayoutViewProxy(lj* handleSlot)
	{
		GCHandle handle = GCHandle.Alloc(null);
		IntPtr value = GCHandle.ToIntPtr(handle);
		*(int*)handleSlot = value.ToInt32();
		return handleSlot;
	}

	/// <summary>
	/// Bit 0 of the archive flags selects the direction. When it is clear, the element count is
	/// written first. When it is set, the count is read and the array is resized before
	/// SerializeTeeWrappers runs, so SerializeTeeWrappers always sees a matching size.
	/// </summary>
	internal unsafe static void TeeWrapperArraySerialize(lk* array, CArchive* archive)
	{
		if ((*(int*)((byte*)archive + 24) & 1) == 0)
		{
			itp(archive, (uint)(*(int*)((byte*)array + 8)));
		}
		else
		{
			uint count = ito(archive);
			TeeWrapperArraySetSize(array, (int)count, -1);
		}
		// Both directions pass the data pointer at +4 and the count at +8, so on load the count
		// read from the archive governs both.
		SerializeTeeWrappers(archive, *(int*)((byte*)array + 4), *(int*)((byte*)array + 8));
	}

	/// <summary>
	/// Frees every element only when the flag at +12 is set, matching LinkListRemove. The count and
	/// head are reset in every case, so a list without that flag leaves its elements to the caller.
	/// </summary>
	internal unsafe static void LinkListRemoveAll(kv* list)
	{
		if (*(int*)((byte*)list + 12) != 0)
		{
			CLinkListElement* element = (CLinkListElement*)(*(int*)((byte*)list + 4));
			if (element != null)
			{
				CLinkListElement* next;
				do
				{
					// The next pointer is read before the delete, because the element's memory
					// cannot be read after it is freed.
					next = LinkListGetNext(list, element);
					delete((void*)element, 8u);
					element = next;
				}
				while (next != null);
			}
		}
		*(int*)((byte*)list + 16) = 0;
		*(int*)((byte*)list + 4) = 0;
	}
}
