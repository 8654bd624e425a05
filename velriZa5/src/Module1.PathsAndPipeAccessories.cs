/*
 * Connects native dialog, document and grid-control objects, reached through raw pointers and
 * fixed byte offsets, to the .NET objects they use. Each native object keeps a GCHandle value as a
 * 32-bit int in a slot. The Alloc helpers put a handle with a null target there, Get and Set read
 * or replace the target, and Free releases it and zeroes the slot. The delegate-map getters use
 * those roots to create one managed proxy per native control on first use and hand back the cached
 * proxy afterwards. The grid handlers find their hosted GridView through a site pointer at offset
 * 0x74 and turn each row's Tag back into a native bend, miter or tee pointer. Path and bounded
 * string-copy helpers operate in place on native character buffers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using DataLib;
using Microsoft.VisualC.MFC;
using WinFormsExtension;

internal partial class Module1
{
	/// <summary>
	/// The path object is initialised by running the simple-string constructor on the same memory,
	/// so the path's string data must start at offset 0; the same pointer is returned so calls can
	/// be chained.
	/// </summary>
	internal static unsafe ATL.CPathA* ConstructPath(ATL.CPathA* d)
	{
		ConstructSimpleString((ATL.CSimpleStringA*)d);
		return d;
	}

	[SecuritySafeCritical]
	internal static unsafe PcfToDp5Dialog GetPcfDialog(GcRootPcfToDp5Dialog* d)
	{
		// The root's first 4 bytes hold the handle value that AllocPcfDialogRoot stored; widening
		// it back to a pointer-sized value and casting rebuilds the GCHandle. After
		// FreePcfDialogRoot the slot is 0, and converting zero to a GCHandle throws, so reads must
		// fall between Alloc and Free.
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		return (PcfToDp5Dialog)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe GcRootPcfToDp5Dialog* SetPcfDialog(GcRootPcfToDp5Dialog* d, PcfToDp5Dialog t)
	{
		// Only the handle's target is replaced and no new handle is allocated, so the slot value
		// stays the same and every later reader sees the new dialog.
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		handle.Target = t;
		return d;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreePcfDialogRoot(GcRootPcfToDp5Dialog* d)
	{
		// Releases the handle, then zeroes the slot so the root is left empty rather than holding
		// a released handle value.
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		handle.Free();
		*(int*)d = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe GcRootPcfToDp5Dialog* AllocPcfDialogRoot(GcRootPcfToDp5Dialog* d)
	{
		// A handle allocated with a null target makes the Get helpers return null until Set is
		// called; the lazy delegate getters depend on this.
		System.IntPtr ptr = (System.IntPtr)GCHandle.Alloc(null);
		*(int*)d = (int)ptr.ToPointer();
		return d;
	}

	internal static unsafe CPcfConverter.delegate_proxy_type GetPcfConverterDelegate(msclr.delegate_map.@internal.PcfConverterDelegateMap* d, CPcfConverter* pNativeTarget)
	{
		// The proxy root sits 4 bytes into the map. The first call creates a proxy bound to
		// pNativeTarget and stores it, and later calls return that cached proxy whatever target
		// they pass. The root must already have been allocated.
		if (GetPcfConverterProxy((GcRootPcfConverterProxy*)((nint)d + 4)) == null)
		{
			SetPcfConverterProxy((GcRootPcfConverterProxy*)((nint)d + 4), new CPcfConverter.delegate_proxy_type(pNativeTarget));
		}
		return GetPcfConverterProxy((GcRootPcfConverterProxy*)((nint)d + 4));
	}

	/// <summary>
	/// Reads the same slot in the same way as GetPcfConverterProxy and returns the stored proxy, or
	/// null if none has been set.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe CPcfConverter.delegate_proxy_type PcfConverterProxyTarget(GcRootPcfConverterProxy* d)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		return (CPcfConverter.delegate_proxy_type)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe CPcfConverter.delegate_proxy_type GetPcfConverterProxy(GcRootPcfConverterProxy* d)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		return (CPcfConverter.delegate_proxy_type)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe GcRootPcfConverterProxy* SetPcfConverterProxy(GcRootPcfConverterProxy* d, CPcfConverter.delegate_proxy_type t)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		handle.Target = t;
		return d;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreePcfConverterProxyRoot(GcRootPcfConverterProxy* d)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		handle.Free();
		*(int*)d = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe GcRootPcfConverterProxy* AllocPcfConverterProxyRoot(GcRootPcfConverterProxy* d)
	{
		// Same pattern as the other Alloc helpers: the slot receives a handle whose target is
		// null, so the converter getter sees "no proxy yet".
		System.IntPtr ptr = (System.IntPtr)GCHandle.Alloc(null);
		*(int*)d = (int)ptr.ToPointer();
		return d;
	}

	/// <summary>
	/// The ANSI overload strips the last path component in place through the shell path function;
	/// nonzero means something was removed.
	/// </summary>
	internal static unsafe int RemoveFileSpec(sbyte* pszPath)
	{
		return PathRemoveFileSpecA(pszPath);
	}

	/// <summary>
	/// The wide-character overload does the same work as the sbyte* version, for UTF-16 buffers.
	/// </summary>
	internal static unsafe int RemoveFileSpec(char* pszPath)
	{
		return PathRemoveFileSpecW(pszPath);
	}

	/// <summary>
	/// The document's XmlDocument root lives at byte offset 452 inside CPipeDoc. This must run
	/// before ClearDocument or FindElementByName read that slot.
	/// </summary>
	internal static unsafe void InitDocumentRoot(CPipeDoc* d)
	{
		System.IntPtr ptr = (System.IntPtr)GCHandle.Alloc(null);
		*(int*)((nint)d + 452) = (int)ptr.ToPointer();
	}

	internal static unsafe void ClearDocument(CPipeDoc* d)
	{
		GcRootXmlDocument* root = (GcRootXmlDocument*)((nint)d + 452);
		// Clearing sets the target to null rather than freeing the handle, so the slot stays valid
		// and a later SetXmlDocument can store a new document.
		if (GetXmlDocument(root) != null)
		{
			SetXmlDocument(root, null);
		}
	}

	internal static unsafe XmlElement FindElementByName(CPipeDoc* d, string name)
	{
		// Returns null when no document is loaded or the root element has no children, without
		// scanning.
		if (GetXmlDocument((GcRootXmlDocument*)((nint)d + 452)) != null && GetRootElement(d).ChildNodes.Count != 0)
		{
			// Scans the root's children in order and returns the first whose "name" attribute
			// matches with invariant-culture, case-insensitive comparison; for example "Elbow"
			// matches name="ELBOW". Every child reached before a match must be an element that has
			// a name attribute, because neither Cast nor the attribute lookup skips other nodes.
			IEnumerator<XmlElement> enumerator = System.Linq.Enumerable.Cast<XmlElement>(GetRootElement(d).ChildNodes).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					XmlElement current = enumerator.Current;
					if (current.Attributes["name"].InnerText.Equals(name, StringComparison.InvariantCultureIgnoreCase))
					{
						return current;
					}
				}
			}
			finally
			{
				// The enumerator is disposed on every exit, including the early return of a match.
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			// The scan found no match.
			return null;
		}
		return null;
	}

	[SecuritySafeCritical]
	internal static unsafe XmlDocument XmlDocumentTarget(GcRootXmlDocument* d)
	{
		// Returns the same target that GetXmlDocument returns.
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		return (XmlDocument)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe XmlDocument GetXmlDocument(GcRootXmlDocument* d)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		return (XmlDocument)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe GcRootXmlDocument* SetXmlDocument(GcRootXmlDocument* d, XmlDocument t)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		handle.Target = t;
		return d;
	}

	internal static unsafe void RemoveExtension(ATL.CPathA* d)
	{
		// The buffer is requested at its current allocated length so the in-place edit never grows
		// it. ReleaseBuffer(-1) then recomputes the length from the new terminator, for example
		// "C:\dir\file.pcf" becomes "C:\dir\file".
		PathRemoveExtensionA(GetBuffer((ATL.CStringA*)d, GetAllocLength((ATL.CStringA*)d)));
		ReleaseBuffer((ATL.CStringA*)d, -1);
	}

	internal static unsafe int FindFileName(ATL.CPathA* d)
	{
		// The result is the file name's offset in bytes from the start of the string, for example
		// 7 for "C:\dir\a.txt".
		sbyte* path = GetString((ATL.CStringA*)d);
		sbyte* fileName = PathFindFileNameA(path);
		// When the shell returns a pointer at the terminator there is no file-name part, and -1
		// reports that.
		if (*fileName == 0)
		{
			return -1;
		}
		return (int)((nint)fileName - (nint)path);
	}

	internal static unsafe int AddExtension(ATL.CPathA* d, sbyte* pszExtension)
	{
		// The buffer is opened at 260 characters so the extension has room. The shell adds the
		// extension only when the path has none and returns nonzero on success. ReleaseBuffer(-1)
		// resyncs the length.
		int result = PathAddExtensionA(GetBuffer((ATL.CStringA*)d, 260), pszExtension);
		ReleaseBuffer((ATL.CStringA*)d, -1);
		return result;
	}

	internal static unsafe int Append(ATL.CPathA* d, sbyte* pszMore)
	{
		// Joins pszMore onto the path inside a 260-character buffer; the shell supplies any
		// separator needed between the parts. The length is resynced afterwards.
		int result = PathAppendA(GetBuffer((ATL.CStringA*)d, 260), pszMore);
		ReleaseBuffer((ATL.CStringA*)d, -1);
		return result;
	}

	/// <summary>
	/// Copies at most cchToCopy characters, stopping early at the source terminator or when the
	/// destination capacity runs out. The result is null-terminated and its length optionally
	/// reported through pcchNewDestLength.
	/// </summary>
	internal static unsafe int StringCchCopyNA(sbyte* pszDest, uint cchDest, uint* pcchNewDestLength, sbyte* pszSrc, uint cchToCopy)
	{
		uint copied = 0;
		uint remaining;
		sbyte ch;
		int hr = 0;
		bool truncated = true;
		if (cchDest != 0)
		{
			remaining = cchToCopy;
			// The distance between source and destination lets a single advancing pointer address
			// both buffers: each read is made at pszDest plus this offset.
			nint sourceOffset = (nint)pszSrc - (nint)pszDest;
			while (remaining != 0)
			{
				ch = *(sbyte*)(sourceOffset + (nint)pszDest);
				if (ch == 0)
				{
					break;
				}
				*pszDest = ch;
				pszDest += 1;
				cchDest--;
				remaining--;
				copied++;
				if (cchDest == 0)
				{
					break;
				}
			}
			// Truncation means the destination filled before the source ended. For example, "ab"
			// into capacity 4 stops at the terminator with 2 slots left: no truncation, result
			// "ab", return 0.
			truncated = cchDest == 0;
		}
		if (truncated)
		{
			// On truncation the last copied character is dropped to make room for the terminator.
			// For example, "abcdef" into capacity 4 copies four characters, then backs up to "abc"
			// with a count of 3 and returns the negative failure code.
			pszDest -= 1;
			copied--;
			hr = -2147024774;
		}
		*pszDest = 0;
		if (pcchNewDestLength != null)
		{
			*pcchNewDestLength = copied;
		}
		return hr;
	}

	internal static unsafe int StringCchCopyA(sbyte* pszDest, uint cchDest, sbyte* pszSrc)
	{
		int hr = 0;
		// A capacity of 0 or above 0x7fffffff is rejected with a negative code before any copy.
		if ((cchDest == 0) || (cchDest > 0x7fffffff))
		{
			hr = -2147024809;
		}
		if (hr >= 0)
		{
			// The maximum count 0x7ffffffe means only the source terminator or the destination
			// capacity ends the copy.
			hr = StringCchCopyNA(pszDest, cchDest, null, pszSrc, 0x7ffffffe);
		}
		else if (cchDest > 0)
		{
			*pszDest = 0;
		}
		return hr;
	}

	internal static unsafe void DestroyEventHandlerListCleaner(__EventHandlerListAutoCleaner* d)
	{
		// Runs the auto-cleaner's destructor on memory owned by the caller; nothing is freed here.
		EventHandlerListAutoCleanerDestructor(d);
	}

	internal static unsafe void DDXText(CDataExchange* pDX, uint nIDC, ATL.CSimpleStringA* str)
	{
		// Forwards to the data-exchange routine, converting the unsigned control ID to the int it
		// expects.
		DDX_Text(pDX, (int)nIDC, str);
	}

	internal static unsafe int CommitAndEndEdit(CPipeAccessoriesControl* d)
	{
		// The hosted grid is reached through the site pointer at offset 0x74. With no site the
		// control is null and the cast call below fails, so a site must exist. The bool result
		// becomes 1 or 0 for native callers.
		CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
		Control control = (site != null) ? GetSiteControl(site) : null;
		return ((DataGridViewBase)control).CommitAndEndEdit() ? 1 : 0;
	}

	internal static unsafe void AbortEdit(CPipeAccessoriesControl* d)
	{
		// Finds the hosted grid through the same site lookup and discards any pending cell edit.
		CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
		Control control = (site != null) ? GetSiteControl(site) : null;
		((DataGridViewBase)control).AbortEdit();
	}

	internal static unsafe int IsBatchDelete(CPipeAccessoriesControl* d)
	{
		CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
		Control control = (site != null) ? GetSiteControl(site) : null;
		// Reports the grid's batch-delete flag to native code as 1 or 0.
		return ((GridView)control).BatchDelete ? 1 : 0;
	}

	internal static unsafe void DestroyAccessoriesPage(CPipeAccessoriesPage* d)
	{
		// Destruction is routed through the property-page base, so the page must start with a
		// CPropertyPage layout.
		DestroyPropertyPage((CPropertyPage*)d);
	}

	internal static unsafe void DestroyTeeControl(CPipeTeeCotrol* d)
	{
		// The tee control is destroyed as an accessories control, so its layout must begin with
		// that base.
		DestroyAccessoriesControl((CPipeAccessoriesControl*)d);
	}

	internal static unsafe void DestroyStdTeePropPage(CStdTeePropPage* d)
	{
		DestroyPropertyPage((CPropertyPage*)d);
	}

	/// <summary>
	/// Wires the grid's virtual-mode and row events to a managed proxy kept in the delegate map at
	/// offset 0x80. Every GetAccessoriesDelegate call returns the same cached proxy, so all four
	/// handlers reach the same native control. Calling this twice subscribes each handler twice.
	/// </summary>
	internal static unsafe void AttachGridEvents(CPipeAccessoriesControl* d)
	{
		CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
		GridView control = (site != null) ? (GridView)GetSiteControl(site) : null;
		msclr.delegate_map.@internal.AccessoriesControlDelegateMap* delegateMap = (msclr.delegate_map.@internal.AccessoriesControlDelegateMap*)((nint)d + 0x80);
		((DataGridView)control).CellValueNeeded += new DataGridViewCellValueEventHandler(GetAccessoriesDelegate(delegateMap, d).OnCellValueNeeded);
		((DataGridView)control).CellBeginEdit += new DataGridViewCellCancelEventHandler(GetAccessoriesDelegate(delegateMap, d).OnCellBeginEdit);
		((DataGridView)control).UserAddedRow += new DataGridViewRowEventHandler(GetAccessoriesDelegate(delegateMap, d).OnUserAddedRow);
		((DataGridView)control).UserDeletingRow += new DataGridViewRowCancelEventHandler(GetAccessoriesDelegate(delegateMap, d).OnUserDeletingRow);
	}

	internal static unsafe int PreTranslateMessage(CPipeAccessoriesControl* d, tagMSG* pMsg)
	{
		GridView control;
		// Reads the MSG fields by offset: hwnd at 0, message at 4, wParam at 8, lParam at 12. Only
		// keyboard messages in 0x100 through 0x109 get special handling.
		uint msg = (uint)(*(int*)((nint)pMsg + 4));
		if ((msg >= 0x100) && (msg <= 0x109))
		{
			CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
			control = (site != null) ? (GridView)GetSiteControl(site) : null;
			// Escape (virtual key 0x1B) pressed while a cell is being edited cancels the edit and
			// reports the message as handled, so the grid does not process the key as well.
			if ((*(int*)((nint)pMsg + 8) == 0x1b) && ((DataGridView)control).IsCurrentCellInEditMode)
			{
				((DataGridViewBase)control).AbortEdit();
				return 1;
			}
			nint lparam = (nint)(*(int*)((nint)pMsg + 12));
			nint wparam = (nint)(*(int*)((nint)pMsg + 8));
			nint hWnd = (nint)(*(int*)pMsg);
			// The native message is rebuilt as a WinForms Message so the grid's own key
			// preprocessing and the tool-strip shortcut handling get a chance first. A true result
			// from either stops dispatch.
			Message m = Message.Create(hWnd, *(int*)((nint)pMsg + 4), wparam, lparam);
			if (((Control)control).PreProcessMessage(ref m) || LibNet.ToolStripManagerProcessCmdKey(ref m))
			{
				return 1;
			}
		}
		// Keyboard messages not consumed above, and all other messages, go to the base window's
		// translation.
		return WndPreTranslateMessage((CWnd*)d, pMsg);
	}

	internal static unsafe void AttachBendGridEvents(CPipeBendCotrol* d)
	{
		// The shared accessories events are attached first. The bend-specific handlers come from a
		// separate delegate map at offset 0x90.
		AttachGridEvents((CPipeAccessoriesControl*)d);
		CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
		GridView control = (site != null) ? (GridView)GetSiteControl(site) : null;
		msclr.delegate_map.@internal.BendControlDelegateMap* delegateMap = (msclr.delegate_map.@internal.BendControlDelegateMap*)((nint)d + 0x90);
		((DataGridView)control).CellValuePushed += new DataGridViewCellValueEventHandler(GetBendDelegate(delegateMap, d).OnCellValuePushed);
		// RowNeedToValidating is a GridView event. The section-value callback is a delegate field,
		// so it is extended with Delegate.Combine instead of +=.
		control.RowNeedToValidating += new DataGridViewCellCancelEventHandler(GetBendDelegate(delegateMap, d).OnRowNeedToValidating);
		((SectionBendView)control).PipeSectionValueNeeded = (EventHandler<GridViewCtrlCellValueEventArgs>)Delegate.Combine(((SectionBendView)control).PipeSectionValueNeeded, new EventHandler<GridViewCtrlCellValueEventArgs>(GetBendDelegate(delegateMap, d).OnPipeSectionValueNeeded));
	}

	internal static unsafe void OnBendCellValueNeeded(CPipeBendCotrol* d, object sender, DataGridViewCellValueEventArgs e)
	{
		CStdBend* bend;
		CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
		Control view = (site != null) ? GetSiteControl(site) : null;
		// A null pointer (from the placeholder new row) means no value is supplied.
		bend = GetBend((GridView)view, e);
		if (bend != null)
		{
			e.Value = GetStandardBendValue(bend, e.ColumnIndex);
		}
	}

	internal static unsafe void OnBendRowNeedToValidating(CPipeBendCotrol* d, object sender, DataGridViewCellCancelEventArgs e)
	{
		GridView control;
		CStdBend* bend;
		CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
		Control view = (site != null) ? GetSiteControl(site) : null;
		bend = GetBend((GridView)view, e);
		// Only column index 5 opens the section editor. The grid is disabled for the duration of
		// the edit, then re-enabled, focused and repainted, and the cell edit is cancelled so the
		// grid does not start its own editor.
		if ((bend != null) && (e.ColumnIndex == 5))
		{
			site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
			control = (site != null) ? (GridView)GetSiteControl(site) : null;
			((Control)control).Enabled = false;
			EditStandardSection((CPLObject*)bend);
			((Control)control).Enabled = true;
			((Control)control).Select();
			((Control)control).Refresh();
			e.Cancel = true;
		}
	}

	internal static unsafe void OnBendCellValuePushed(CPipeBendCotrol* d, object sender, DataGridViewCellValueEventArgs e)
	{
		CStdBend* bend;
		CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
		Control view = (site != null) ? GetSiteControl(site) : null;
		// Writes the pushed cell value back to the native bend; the new row has no bend, so
		// nothing is written.
		bend = GetBend((GridView)view, e);
		if (bend != null)
		{
			SetStandardBendValue(bend, e.Value, e.ColumnIndex);
		}
	}

	internal static unsafe void AttachMiterGridEvents(CPipeMiterCotrol* d)
	{
		// Same wiring as the bend control, but without a section-value callback.
		AttachGridEvents((CPipeAccessoriesControl*)d);
		CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
		GridView control = (site != null) ? (GridView)GetSiteControl(site) : null;
		msclr.delegate_map.@internal.MiterControlDelegateMap* delegateMap = (msclr.delegate_map.@internal.MiterControlDelegateMap*)((nint)d + 0x90);
		((DataGridView)control).CellValuePushed += new DataGridViewCellValueEventHandler(GetMiterDelegate(delegateMap, d).OnCellValuePushed);
		control.RowNeedToValidating += new DataGridViewCellCancelEventHandler(GetMiterDelegate(delegateMap, d).OnRowNeedToValidating);
	}

	internal static unsafe void OnMiterCellValueNeeded(CPipeMiterCotrol* d, object sender, DataGridViewCellValueEventArgs e)
	{
		CStdMiter* miter;
		CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
		Control view = (site != null) ? GetSiteControl(site) : null;
		// The row tag supplies the native miter; when it is null the cell is left without a value.
		miter = GetMiter((GridView)view, e);
		if (miter != null)
		{
			e.Value = GetStandardMiterValue(miter, e.ColumnIndex);
		}
	}

	internal static unsafe void OnMiterRowNeedToValidating(CPipeMiterCotrol* d, object sender, DataGridViewCellCancelEventArgs e)
	{
		GridView control;
		CStdMiter* miter;
		CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
		Control view = (site != null) ? GetSiteControl(site) : null;
		miter = GetMiter((GridView)view, e);
		// Column index 5 on a real miter row runs the same disable, edit, re-enable, focus and
		// repaint sequence as the bend handler, and then cancels the grid edit.
		if ((miter != null) && (e.ColumnIndex == 5))
		{
			site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
			control = (site != null) ? (GridView)GetSiteControl(site) : null;
			((Control)control).Enabled = false;
			EditStandardSection((CPLObject*)miter);
			((Control)control).Enabled = true;
			((Control)control).Select();
			((Control)control).Refresh();
			e.Cancel = true;
		}
	}

	internal static unsafe void OnMiterCellValuePushed(CPipeMiterCotrol* d, object sender, DataGridViewCellValueEventArgs e)
	{
		CStdMiter* miter;
		CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
		Control view = (site != null) ? GetSiteControl(site) : null;
		// Pushed values reach the native miter only for rows that carry one.
		miter = GetMiter((GridView)view, e);
		if (miter != null)
		{
			SetStandardMiterValue(miter, e.Value, e.ColumnIndex);
		}
	}

	internal static unsafe void OnTeeCellValueNeeded(CPipeTeeCotrol* d, object sender, DataGridViewCellValueEventArgs e)
	{
		CStandardTee* tee;
		CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)d + 0x74));
		Control view = (site != null) ? GetSiteControl(site) : null;
		// Tee rows are resolved the same way; the new row yields null and no value.
		tee = GetTee((GridView)view, e);
		if (tee != null)
		{
			e.Value = GetStandardTeeValue(tee, e.ColumnIndex);
		}
	}

	internal static unsafe CPipeAccessoriesControl* GetAccessoriesControl(CPipeBendsPage* d)
	{
		// The accessories control is embedded at byte 192 of each page type, so these return an
		// interior pointer and allocate nothing.
		return (CPipeAccessoriesControl*)(((nint)d) + 192);
	}

	internal static unsafe CPipeAccessoriesControl* GetAccessoriesControl(CPipeMitersPage* d)
	{
		return (CPipeAccessoriesControl*)(((nint)d) + 192);
	}

	internal static unsafe CPipeAccessoriesControl* GetAccessoriesControl(CPipeTeesPage* d)
	{
		return (CPipeAccessoriesControl*)(((nint)d) + 192);
	}

	internal static unsafe AFX_MSGMAP* GetMessageMap(CPipeScnGen* d)
	{
		// The instance pointer is ignored; the class-level message map is returned.
		return GetThisMessageMap();
	}

	internal static unsafe CObject* CreatePipeScnDlg()
	{
		// Allocates 0x12a0 bytes for the dialog. A null allocation skips construction and yields
		// null.
		CPipeScnDlg* memory = (CPipeScnDlg*)@new(0x12a0);
		bool constructed = false;
		CPipeScnDlg* dlg;
		try
		{
			if (memory != null)
			{
				dlg = ConstructPipeScnDlg(memory);
			}
			else
			{
				dlg = null;
			}
			// The flag is set only after the constructor returns. If the constructor throws, the
			// finally block frees the raw memory through the unwind deleter.
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&DeletePipeScnDlg), (void*)memory);
			}
		}
		return (CObject*)dlg;
	}

	internal static unsafe CPipeMiterCotrol.delegate_proxy_type GetMiterDelegate(msclr.delegate_map.@internal.MiterControlDelegateMap* map, CPipeMiterCotrol* pNativeTarget)
	{
		// Lazy creation as in GetPcfConverterDelegate: the first call binds a proxy to
		// pNativeTarget and stores it in the root 4 bytes into the map; later calls return the
		// stored proxy.
		GcRootMiterProxy* root = (GcRootMiterProxy*)((nint)map + 4);
		if (GetMiterProxy(root) == null)
		{
			SetMiterProxy(root, new CPipeMiterCotrol.delegate_proxy_type(pNativeTarget));
		}
		return GetMiterProxy(root);
	}

	internal static unsafe CPipeBendCotrol.delegate_proxy_type GetBendDelegate(msclr.delegate_map.@internal.BendControlDelegateMap* map, CPipeBendCotrol* pNativeTarget)
	{
		GcRootBendProxy* root = (GcRootBendProxy*)((nint)map + 4);
		if (GetBendProxy(root) == null)
		{
			SetBendProxy(root, new CPipeBendCotrol.delegate_proxy_type(pNativeTarget));
		}
		return GetBendProxy(root);
	}

	internal static unsafe CPipeAccessoriesControl.delegate_proxy_type GetAccessoriesDelegate(msclr.delegate_map.@internal.AccessoriesControlDelegateMap* map, CPipeAccessoriesControl* pNativeTarget)
	{
		GcRootAccessoriesProxy* root = (GcRootAccessoriesProxy*)((nint)map + 4);
		if (GetAccessoriesProxy(root) == null)
		{
			SetAccessoriesProxy(root, new CPipeAccessoriesControl.delegate_proxy_type(pNativeTarget));
		}
		return GetAccessoriesProxy(root);
	}

	[SecuritySafeCritical]
	internal static unsafe Type GetStoredType(GcRootType* d)
	{
		// Returns the Type stored in the root, or null while none has been set.
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		return (Type)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe GcRootType* SetStoredType(GcRootType* d, Type t)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		handle.Target = t;
		return d;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe GcRootType* AllocTypeRoot(GcRootType* d)
	{
		// The Type root starts with a null target until SetStoredType fills it.
		System.IntPtr ptr = (System.IntPtr)GCHandle.Alloc(null);
		*(int*)d = (int)ptr.ToPointer();
		return d;
	}

	[SecuritySafeCritical]
	internal static unsafe CPipeMiterCotrol.delegate_proxy_type MiterProxyTarget(GcRootMiterProxy* d)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		return (CPipeMiterCotrol.delegate_proxy_type)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe CPipeMiterCotrol.delegate_proxy_type GetMiterProxy(GcRootMiterProxy* d)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		return (CPipeMiterCotrol.delegate_proxy_type)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe GcRootMiterProxy* SetMiterProxy(GcRootMiterProxy* d, CPipeMiterCotrol.delegate_proxy_type t)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		handle.Target = t;
		return d;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeMiterProxyRoot(GcRootMiterProxy* d)
	{
		// Releases the miter proxy handle and zeroes the slot, leaving the root empty.
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		handle.Free();
		*(int*)d = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe GcRootMiterProxy* AllocMiterProxyRoot(GcRootMiterProxy* d)
	{
		System.IntPtr ptr = (System.IntPtr)GCHandle.Alloc(null);
		*(int*)d = (int)ptr.ToPointer();
		return d;
	}

	[SecuritySafeCritical]
	internal static unsafe CPipeBendCotrol.delegate_proxy_type BendProxyTarget(GcRootBendProxy* d)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		return (CPipeBendCotrol.delegate_proxy_type)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe CPipeBendCotrol.delegate_proxy_type GetBendProxy(GcRootBendProxy* d)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		return (CPipeBendCotrol.delegate_proxy_type)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe GcRootBendProxy* SetBendProxy(GcRootBendProxy* d, CPipeBendCotrol.delegate_proxy_type t)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		handle.Target = t;
		return d;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeBendProxyRoot(GcRootBendProxy* d)
	{
		// Releases the bend proxy handle and zeroes the slot; reading the root afterwards throws.
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		handle.Free();
		*(int*)d = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe GcRootBendProxy* AllocBendProxyRoot(GcRootBendProxy* d)
	{
		System.IntPtr ptr = (System.IntPtr)GCHandle.Alloc(null);
		*(int*)d = (int)ptr.ToPointer();
		return d;
	}

	[SecuritySafeCritical]
	internal static unsafe CPipeAccessoriesControl.delegate_proxy_type AccessoriesProxyTarget(GcRootAccessoriesProxy* d)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		return (CPipeAccessoriesControl.delegate_proxy_type)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe CPipeAccessoriesControl.delegate_proxy_type GetAccessoriesProxy(GcRootAccessoriesProxy* d)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		return (CPipeAccessoriesControl.delegate_proxy_type)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe GcRootAccessoriesProxy* SetAccessoriesProxy(GcRootAccessoriesProxy* d, CPipeAccessoriesControl.delegate_proxy_type t)
	{
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		handle.Target = t;
		return d;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeAccessoriesProxyRoot(GcRootAccessoriesProxy* d)
	{
		// Releases the accessories proxy handle and zeroes the slot; a later
		// GetAccessoriesDelegate would need a fresh Alloc first.
		System.IntPtr ptr = (nint)(*(int*)d);
		GCHandle handle = (GCHandle)ptr;
		handle.Free();
		*(int*)d = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe GcRootAccessoriesProxy* AllocAccessoriesProxyRoot(GcRootAccessoriesProxy* d)
	{
		System.IntPtr ptr = (System.IntPtr)GCHandle.Alloc(null);
		*(int*)d = (int)ptr.ToPointer();
		return d;
	}

	internal static unsafe CStdBend* GetBend(GridView view, DataGridViewCellValueEventArgs e)
	{
		int tag;
		// The placeholder new row has no native object, so it maps to a null pointer.
		if (((DataGridView)view).NewRowIndex == e.RowIndex)
		{
			tag = 0;
		}
		else
		{
			// Any other row's Tag must hold the native bend's address boxed as an int; the unbox
			// fails if the Tag holds something else.
			tag = (int)((DataGridView)view).Rows[e.RowIndex].Tag;
		}
		return (CStdBend*)tag;
	}

	internal static unsafe CStdBend* GetBend(GridView view, DataGridViewCellCancelEventArgs e)
	{
		int tag;
		if (((DataGridView)view).NewRowIndex == e.RowIndex)
		{
			tag = 0;
		}
		else
		{
			tag = (int)((DataGridView)view).Rows[e.RowIndex].Tag;
		}
		return (CStdBend*)tag;
	}

	internal static unsafe CStdBend* GetBend(DataGridViewRowCancelEventArgs e)
	{
		int tag;
		// This overload checks the row's IsNewRow flag directly instead of comparing row indices.
		if (e.Row.IsNewRow)
		{
			tag = 0;
		}
		else
		{
			tag = (int)e.Row.Tag;
		}
		return (CStdBend*)tag;
	}

	internal static unsafe CStdMiter* GetMiter(GridView view, DataGridViewCellValueEventArgs e)
	{
		int tag;
		if (((DataGridView)view).NewRowIndex == e.RowIndex)
		{
			tag = 0;
		}
		else
		{
			// Same tag convention as the bend lookups: the Tag holds the native miter's address as
			// an int.
			tag = (int)((DataGridView)view).Rows[e.RowIndex].Tag;
		}
		return (CStdMiter*)tag;
	}

	internal static unsafe CStdMiter* GetMiter(GridView view, DataGridViewCellCancelEventArgs e)
	{
		int tag;
		if (((DataGridView)view).NewRowIndex == e.RowIndex)
		{
			tag = 0;
		}
		else
		{
			tag = (int)((DataGridView)view).Rows[e.RowIndex].Tag;
		}
		return (CStdMiter*)tag;
	}

	internal static unsafe CStdMiter* GetMiter(DataGridViewRowCancelEventArgs e)
	{
		int tag;
		if (e.Row.IsNewRow)
		{
			tag = 0;
		}
		else
		{
			tag = (int)e.Row.Tag;
		}
		return (CStdMiter*)tag;
	}

	internal static unsafe CStandardTee* GetTee(GridView view, DataGridViewCellValueEventArgs e)
	{
		int tag;
		if (((DataGridView)view).NewRowIndex == e.RowIndex)
		{
			tag = 0;
		}
		else
		{
			// The Tag holds the native tee's address as an int; it is cast straight back to a
			// pointer.
			tag = (int)((DataGridView)view).Rows[e.RowIndex].Tag;
		}
		return (CStandardTee*)tag;
	}
}
