/*
 * Connects native document and view objects to the managed WinForms grids that show pipe-support,
 * anchor, beam and creep data, and to a pipe-selection dialog. Managed objects are held from
 * native memory through GCHandle roots: the first four bytes of a root hold the handle's integer
 * value, Alloc creates a handle with a null target, Assign swaps its target, Target and Value read
 * it back, and Free releases it and zeroes the slot. Alloc must therefore run before Assign or
 * Target on the same root. The view Create methods build the window and toolbar, cache the grid in
 * a root and subscribe grid events through a lazily created delegate proxy bound to the native
 * view, so every event for one view goes through one proxy object. Grid rows carry native object
 * pointers in their Tag as ints, which the event handlers turn back into pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualC.MFC;

internal partial class Module1
{
    /// <summary>
    /// Returns the native tee whose address is stored as an int in the row's Tag. The grid's
    /// new-row placeholder has no object behind it, so that row yields null, and callers must
    /// handle null before dereferencing.
    /// </summary>
    internal static unsafe CStandardTee* StandardTeePtr(DataLib.GridView view, DataGridViewCellCancelEventArgs e)
    {
        CStandardTee* tee;
        if (view.NewRowIndex == e.RowIndex)
            tee = null;
        else
            tee = (CStandardTee*)(int)view.Rows[e.RowIndex].Tag;
        return tee;
    }

    /// <summary>
    /// Does the same lookup as the overload above, but reads the row straight from the row-cancel
    /// event arguments and uses IsNewRow to recognise the placeholder row.
    /// </summary>
    internal static unsafe CStandardTee* StandardTeePtr(DataGridViewRowCancelEventArgs e)
    {
        CStandardTee* tee;
        if (e.Row.IsNewRow)
            tee = null;
        else
            tee = (CStandardTee*)(int)e.Row.Tag;
        return tee;
    }

    /// <summary>
    /// Reads the GCHandle stored in the root's first four bytes and frees it. It then zeroes the
    /// slot so the root no longer names a handle that has been released.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void EventHandlerListRootFree(EventHandlerListRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        handle.Free();
        *(int*)thisptr = 0;
    }

    /// <summary>
    /// Zeroes the first two ints, bytes 0–3 and 4–7, and returns the same pointer, so the call can
    /// be used directly where the constructed object is expected.
    /// </summary>
    internal static unsafe __EventHandlerListAutoCleaner* EventHandlerListAutoCleanerConstruct(__EventHandlerListAutoCleaner* retval)
    {
        *(int*)retval = 0;
        *(int*)((byte*)retval + 4) = 0;
        return retval;
    }

    /// <summary>
    /// Reads the document pointer stored 856 bytes into the application object, with no null check.
    /// </summary>
    internal static unsafe CPipeDoc* GetPipeDocPtr(CDDEApp* pThis)
    {
        return *(CPipeDoc**)((byte*)pThis + 856);
    }

    /// <summary>
    /// Runs the string constructor only on the CString 8 bytes in. The first 8 bytes of the
    /// arguments object are not touched here.
    /// </summary>
    internal static unsafe void ImportFromDBaseEventArgsConstruct(CImportFromDBaseEventArgs* thisptr)
    {
        CStringConstruct((ATL.CString*)((byte*)thisptr + 8));
    }

    /// <summary>
    /// Ends the dialog and passes the int stored 320 bytes into it as the dialog result, so that
    /// value must already be set before this is called.
    /// </summary>
    internal static unsafe void SelPipeDlgCloseWithResult(CSelPipeDlg* dlg)
    {
        DialogEndDialog((CDialog*)dlg, *(int*)((byte*)dlg + 320));
    }

    /// <summary>
    /// Records the grid's current sort state in the dialog: the sorted column index at byte 308 and
    /// an ascending flag at byte 312. For example, a grid sorted descending on column 2 stores 2
    /// and 0. The grid is fetched through the control site at byte 292, and the site is read again
    /// before the second lookup.
    /// </summary>
    internal static unsafe void SelPipeDlgOnSorted(CSelPipeDlg* dlg, object sender, EventArgs e)
    {
        CWinFormsControlSite* site = *(CWinFormsControlSite**)((byte*)dlg + 292);
        Control grid = null;
        if (site != null)
            grid = GetSiteControl(site);
        *(int*)((byte*)dlg + 308) = ((DataGridView)grid).SortedColumn.Index;
        site = *(CWinFormsControlSite**)((byte*)dlg + 292);
        grid = null;
        if (site != null)
            grid = GetSiteControl(site);
        // Only Ascending gives 1; both Descending and None give 0.
        int ascending = ((DataGridView)grid).SortOrder == SortOrder.Ascending ? 1 : 0;
        *(int*)((byte*)dlg + 312) = ascending;
    }

    /// <summary>
    /// Runs on every change to the row collection, so the dialog child with ID 1 is enabled exactly
    /// while the grid has at least one row. For example, removing the last row gives a count of 0,
    /// which passes 0 and disables it.
    /// </summary>
    internal static unsafe void SelPipeDlgOnRowsChanged(CSelPipeDlg* dlg, object sender, System.ComponentModel.CollectionChangeEventArgs e)
    {
        CWinFormsControlSite* site = *(CWinFormsControlSite**)((byte*)dlg + 292);
        Control grid = null;
        if (site != null)
            grid = GetSiteControl(site);
        int hasRows = ((DataGridView)grid).Rows.Count == 0 ? 0 : 1;
        WndEnableWindow(WndGetDlgItem((CWnd*)dlg, 1), hasRows);
    }

    /// <summary>
    /// Lazily creates the managed proxy that forwards events to the native dialog. The proxy root
    /// lives 4 bytes into the factory. The first call builds a proxy bound to pNativeTarget and
    /// stores it in the root's handle, and later calls return that same proxy. The root must
    /// already have been allocated.
    /// </summary>
    internal static unsafe CSelPipeDlg.delegate_proxy_type SelPipeDlgGetDelegateProxy(msclr.delegate_map.@internal.SelPipeDlgProxyFactory* thisptr, CSelPipeDlg* pNativeTarget)
    {
        SelPipeDlgProxyRoot* proxyRoot = (SelPipeDlgProxyRoot*)((byte*)thisptr + 4);
        if (SelPipeDlgProxyRootTarget(proxyRoot) == null)
        {
            SelPipeDlgProxyRootAssign(proxyRoot, new CSelPipeDlg.delegate_proxy_type(pNativeTarget));
        }
        return SelPipeDlgProxyRootTarget(proxyRoot);
    }

    /// <summary>
    /// Returns the managed object the root's handle points at. This is null until Assign has stored
    /// one, because Alloc creates the handle with no target.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe CSelPipeDlg.delegate_proxy_type SelPipeDlgProxyRootValue(SelPipeDlgProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        return (CSelPipeDlg.delegate_proxy_type)handle.Target;
    }

    /// <summary>
    /// Behaves the same as the Value accessor above. GetDelegateProxy uses this one for both its
    /// null test and its result.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe CSelPipeDlg.delegate_proxy_type SelPipeDlgProxyRootTarget(SelPipeDlgProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        return (CSelPipeDlg.delegate_proxy_type)handle.Target;
    }

    /// <summary>
    /// Changes the target of the handle that already exists instead of allocating a new one, so the
    /// integer stored in the root stays the same. Returns the root so calls can be chained.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe SelPipeDlgProxyRoot* SelPipeDlgProxyRootAssign(SelPipeDlgProxyRoot* thisptr, CSelPipeDlg.delegate_proxy_type t)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        handle.Target = t;
        return thisptr;
    }

    /// <summary>
    /// Frees the proxy handle and zeroes the slot. After this the proxy can be collected unless it
    /// is referenced elsewhere.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void SelPipeDlgProxyRootFree(SelPipeDlgProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        handle.Free();
        *(int*)thisptr = 0;
    }

    /// <summary>
    /// Allocates a GCHandle with a null target and writes its integer value into the root's first
    /// four bytes. This must run before Assign, Target or Free use the same root.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe SelPipeDlgProxyRoot* SelPipeDlgProxyRootAlloc(SelPipeDlgProxyRoot* thisptr)
    {
        IntPtr ptrHandle = (IntPtr)GCHandle.Alloc(null);
        *(int*)thisptr = ptrHandle.ToInt32();
        return thisptr;
    }

    /// <summary>
    /// Registers SelPipeDlgStaticCleanup through _atexit_m so that it runs at exit.
    /// </summary>
    internal static unsafe void SelPipeDlgRegisterAtExit()
    {
        _atexit_m((delegate*<void>)(&SelPipeDlgStaticCleanup));
    }

    /// <summary>
    /// Copies six float stiffness values into the anchor starting at byte 168. Any negative input
    /// is stored as exactly -1 and other values pass through unchanged; for example, inputs {250,
    /// -3, 0, …} are stored as {250, -1, 0, …}. A NaN fails the &lt; 0 test and is copied as NaN.
    /// </summary>
    internal static unsafe void AnchorBaseSetStiffness(CAnchorBase* pAnchor, StiffnessValues* stf)
    {
        float* values = (float*)stf;
        float* target = (float*)((byte*)pAnchor + 168);
        for (int i = 0; i < 6; i++)
            target[i] = values[i] < 0f ? -1f : values[i];
    }

    /// <summary>
    /// The document pointer sits 128 bytes into the view. The import handlers below read the same
    /// offset directly.
    /// </summary>
    internal static unsafe CPipeDoc* WinFormsViewGetDocument(CDDEWinFormsView* view)
    {
        return *(CPipeDoc**)((byte*)view + 128);
    }

    /// <summary>
    /// Allocates 3744 bytes and constructs the anchor view in place. The constructed flag is set
    /// only after the constructor returns, so if it throws, the finally block frees the raw memory
    /// through the unwind helper and OperatorDelete, and the exception then propagates. If the
    /// allocation returns null, no constructor runs and null is returned.
    /// </summary>
    internal static unsafe CObject* AnchorViewCreateObject()
    {
        CAnchorView* memory = (CAnchorView*)@new(3744u);
        bool constructed = false;
        CAnchorView* view = null;
        try
        {
            if (memory != null)
                view = AnchorViewConstruct(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
        }
        return (CObject*)view;
    }

    /// <summary>
    /// Returns GetViewRuntimeClass, the same value every view type in this file returns.
    /// </summary>
    internal static unsafe CRuntimeClass* AnchorViewGetRuntimeClass()
    {
        return GetViewRuntimeClass();
    }

    /// <summary>
    /// Anchor view teardown is handed entirely to the managed support view destructor.
    /// </summary>
    internal static unsafe void AnchorViewDestruct(CAnchorView* view)
    {
        ManagedSupportViewDestruct((CManagedSupportView*)view);
    }

    /// <summary>
    /// The anchor view base uses the same managed support view destructor as the anchor view.
    /// </summary>
    internal static unsafe void AnchorViewBaseDestruct(CAnchorViewBase* view)
    {
        ManagedSupportViewDestruct((CManagedSupportView*)view);
    }

    /// <summary>
    /// Tears the pane toolbar down as a plain MFC toolbar.
    /// </summary>
    internal static unsafe void PaneToolBarDestruct(CPaneToolBar* toolBar)
    {
        MFCToolBarDestruct((CMFCToolBar*)toolBar);
    }

    /// <summary>
    /// Uses the same allocate, construct and free-on-throw sequence as AnchorViewCreateObject, with
    /// the same 3744-byte size.
    /// </summary>
    internal static unsafe CObject* SupportViewCreateObject()
    {
        CSupportView* memory = (CSupportView*)@new(3744u);
        bool constructed = false;
        CSupportView* view = null;
        try
        {
            if (memory != null)
                view = SupportViewConstruct(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
        }
        return (CObject*)view;
    }

    internal static unsafe CRuntimeClass* SupportViewGetRuntimeClass()
    {
        return GetViewRuntimeClass();
    }

    /// <summary>
    /// Support view teardown is also handed to the managed support view destructor.
    /// </summary>
    internal static unsafe void SupportViewDestruct(CSupportView* view)
    {
        ManagedSupportViewDestruct((CManagedSupportView*)view);
    }

    /// <summary>
    /// Looks up the anchor for the edited row and does nothing when there is none, such as the
    /// new-row placeholder. Column index 11 gets a link combo box filled from the anchor's extra
    /// data, and every other column goes to the generic support view initialiser.
    /// </summary>
    internal static unsafe void AnchorViewInitializeEditingControl(CAnchorViewBase* view, object sender, WinFormsExtension.InitializeEditingControlEventArgs e)
    {
        CAnchorBase* pAnchor = AnchorPtr(view, e);
        if (pAnchor != null)
        {
            if (e.ColumnIndex == 11)
                InitializeLinkComboBox((CExtraData*)pAnchor, e);
            else
                ManagedSupportViewInitializeEditingControl((CManagedSupportView*)view, sender, e);
        }
    }

    /// <summary>
    /// Each of the proxy and control root Free methods below reads the handle from the root's first
    /// four bytes, frees it and zeroes the slot. Calling one again on a zeroed root does not find
    /// the original handle.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void AnchorViewProxyRootFree(AnchorViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        handle.Free();
        *(int*)thisptr = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void AnchorViewBaseProxyRootFree(AnchorViewBaseProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        handle.Free();
        *(int*)thisptr = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void SupportViewProxyRootFree(SupportViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        handle.Free();
        *(int*)thisptr = 0;
    }

    /// <summary>
    /// Returns the delegate proxy held by the managed support view root, or null before one is
    /// assigned.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe CManagedSupportView.delegate_proxy_type ManagedSupportViewProxyRootValue(ManagedSupportViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        return (CManagedSupportView.delegate_proxy_type)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe CManagedSupportView.delegate_proxy_type ManagedSupportViewProxyRootTarget(ManagedSupportViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        return (CManagedSupportView.delegate_proxy_type)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void ManagedSupportViewProxyRootFree(ManagedSupportViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        handle.Free();
        *(int*)thisptr = 0;
    }

    /// <summary>
    /// Returns the delegate proxy held by the extra-data view root, or null before one is assigned.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe CManagedExtraDataView.delegate_proxy_type ManagedExtraDataViewProxyRootValue(ManagedExtraDataViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        return (CManagedExtraDataView.delegate_proxy_type)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe CManagedExtraDataView.delegate_proxy_type ManagedExtraDataViewProxyRootTarget(ManagedExtraDataViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        return (CManagedExtraDataView.delegate_proxy_type)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void ManagedExtraDataViewProxyRootFree(ManagedExtraDataViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        handle.Free();
        *(int*)thisptr = 0;
    }

    /// <summary>
    /// Returns the delegate proxy held by the WinForms view root, or null before one is assigned.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe CDDEWinFormsView.delegate_proxy_type WinFormsViewProxyRootValue(WinFormsViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        return (CDDEWinFormsView.delegate_proxy_type)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe CDDEWinFormsView.delegate_proxy_type WinFormsViewProxyRootTarget(WinFormsViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        return (CDDEWinFormsView.delegate_proxy_type)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void WinFormsViewProxyRootFree(WinFormsViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        handle.Free();
        *(int*)thisptr = 0;
    }

    internal static unsafe void WinFormsViewOnDraw(Microsoft.VisualC.MFC.CWinFormsView* view, CDC* pDC)
    {
    }

    /// <summary>
    /// Destroys the creep control host as a plain CWnd.
    /// </summary>
    internal static unsafe void CreepViewControlHostDestruct(Microsoft.VisualC.MFC.CreepViewControlHost* host)
    {
        WndDestruct((CWnd*)host);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void WinFormsViewControlRootFree(WinFormsViewControlRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        handle.Free();
        *(int*)thisptr = 0;
    }

    internal static unsafe void EventingCriticalSectionStubLock(__EventingCriticalSectionStub* stub)
    {
    }

    internal static unsafe void EventingCriticalSectionStubUnlock(__EventingCriticalSectionStub* stub)
    {
    }

    /// <summary>
    /// Convenience overload that forwards to the four-argument DataSourceLoad with 0 as its third
    /// argument.
    /// </summary>
    internal static unsafe int DataSourceLoad(CDataSource* source, ATL.CString* rstrPath, uint* pFlags)
    {
        return DataSourceLoad(source, rstrPath, 0, pFlags);
    }

    /// <summary>
    /// Returns the control hosted by the site 260 bytes into the view, or null when no site is set.
    /// The hosted control must be a GridViewControl or the cast throws.
    /// </summary>
    internal static unsafe DataLib.GridViewControl WinFormsViewGetGridViewControl(CDDEWinFormsView* view)
    {
        CWinFormsControlSite* site = *(CWinFormsControlSite**)((byte*)view + 260);
        Control control = null;
        if (site != null)
            control = GetSiteControl(site);
        return (DataLib.GridViewControl)control;
    }

    /// <summary>
    /// Uses the same allocate, construct and free-on-throw sequence as the other CreateObject
    /// methods, with a 3704-byte block.
    /// </summary>
    internal static unsafe CObject* BeamViewCreateObject()
    {
        CBeamView* memory = (CBeamView*)@new(3704u);
        bool constructed = false;
        CBeamView* view = null;
        try
        {
            if (memory != null)
                view = BeamViewConstruct(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
        }
        return (CObject*)view;
    }

    internal static unsafe CRuntimeClass* BeamViewGetRuntimeClass()
    {
        return GetViewRuntimeClass();
    }

    /// <summary>
    /// Creates the base WinForms view first and then the pane toolbar at byte 312 with ID 137,
    /// parented to the view. If either step fails it returns 0 before any grid wiring. On success
    /// it caches the grid's active view in the root at byte 304, which must already be allocated,
    /// and subscribes six grid events.
    /// </summary>
    internal static unsafe int BeamViewCreate(CBeamView* view, sbyte* lpszClassName, sbyte* lpszWindowName, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, uint nID, CCreateContext* pContext)
    {
        if (WinFormsViewCreate((CDDEWinFormsView*)view, lpszClassName, lpszWindowName, dwStyle, rect, pParentWnd, nID, pContext) == 0
            || PaneToolBarCreate((CPaneToolBar*)((byte*)view + 312), (CWnd*)view, 137u) == 0)
            return 0;

        BeamViewGridRoot* gridRoot = (BeamViewGridRoot*)((byte*)view + 304);
        // The grid is cached in the root so later handlers reach it without going back through the
        // control site.
        BeamViewGridRootAssign(gridRoot, WinFormsViewGetGridViewControl((CDDEWinFormsView*)view).ActiveView);
        msclr.delegate_map.@internal.BeamViewProxyFactory* proxies = (msclr.delegate_map.@internal.BeamViewProxyFactory*)((byte*)view + 296);
        DataLib.BeamView grid = BeamViewGridRootTarget(gridRoot);
        // The first GetDelegateProxy call creates the proxy and each later call returns it, so all
        // six handlers are bound to one proxy object for this view.
        grid.CellValueNeeded += new DataGridViewCellValueEventHandler(BeamViewGetDelegateProxy(proxies, view).OnCellValueNeeded);
        grid.CellBeginEdit += new DataGridViewCellCancelEventHandler(BeamViewGetDelegateProxy(proxies, view).OnCellBeginEdit);
        grid.UserAddedRow += new DataGridViewRowEventHandler(BeamViewGetDelegateProxy(proxies, view).OnUserAddedRow);
        grid.CellValuePushed += new DataGridViewCellValueEventHandler(BeamViewGetDelegateProxy(proxies, view).OnCellValuePushed);
        grid.UserDeletingRow += new DataGridViewRowCancelEventHandler(BeamViewGetDelegateProxy(proxies, view).OnUserDeletingRow);
        grid.Properties += new DataGridViewCellValueEventHandler(BeamViewGetDelegateProxy(proxies, view).OnProperties);
        return 1;
    }

    // Handler for CPipeDocAssociate::eHint_ReferenceObjectsReplaced
    internal static unsafe void BeamViewOnReferenceObjectsReplaced(CBeamView* view, CPipeline* ppl, CObjectReplaceEventArgs* pErea)
    {
        // Acts only when the replaced object, read from 4 bytes into the arguments, is a beam. It
        // finds the row tagged with the old pointer, retags it with the new pointer taken from the
        // first int, and invalidates the row so it is redrawn with the new object.
        CRuntimeClass* beamClass = GetBeamRuntimeClass();
        if (ObjectIsKindOf(*(CPLObject**)((byte*)pErea + 4), beamClass) != 0)
        {
            CPLObject* pOldPLObj = *(CPLObject**)((byte*)pErea + 4);
            BeamViewGridRoot* gridRoot = (BeamViewGridRoot*)((byte*)view + 304);
            DataGridViewRow row = BeamViewGridRootTarget(gridRoot).GetRowWithTag(pOldPLObj);
            row.Tag = *(int*)pErea;
            BeamViewGridRootTarget(gridRoot).InvalidateRow(row.Index);
        }
    }

    /// <summary>
    /// The int at byte 292 is set to 0 for the duration of the row deletion and to 1 afterwards. It
    /// ends at 1 whatever its value was before the call.
    /// </summary>
    internal static unsafe void BeamViewOnBeamIsGoingToBeDestroyed(CBeamView* view, CPipelineBase* pBm, CObjectEventArgs* e)
    {
        *(int*)((byte*)view + 292) = 0;
        CPLObject* pPLObj = *(CPLObject**)e;
        BeamViewGridRootTarget((BeamViewGridRoot*)((byte*)view + 304)).DeleteRowWithTag(pPLObj);
        *(int*)((byte*)view + 292) = 1;
    }

    /// <summary>
    /// Opens the section material editor only for column index 8 on a row that has a section. The
    /// event's Cancel flag is not changed, so the grid's edit still begins.
    /// </summary>
    internal static unsafe void BeamViewOnCellBeginEdit(CBeamView* view, object sender, DataGridViewCellCancelEventArgs e)
    {
        CScnBeam* pSection = BeamViewGridRootTarget((BeamViewGridRoot*)((byte*)view + 304)).GetRowTag(e.RowIndex);
        if (pSection != null && e.ColumnIndex == 8)
            EditSectionMaterial((CSection*)pSection, (CDDEWinFormsView*)view);
    }

    /// <summary>
    /// Counts selected rows through the grid's SelectedTagCount, while the creep view below counts
    /// SelectedRows instead.
    /// </summary>
    internal static unsafe int BeamViewSelectedRowCount(CBeamView* view)
    {
        return BeamViewGridRootTarget((BeamViewGridRoot*)((byte*)view + 304)).SelectedTagCount;
    }

    internal static unsafe AFX_MSGMAP* BeamViewGetMessageMap(CBeamView* view)
    {
        return BeamViewGetThisMessageMap();
    }

    /// <summary>
    /// Passes the first int of the import arguments to the document's beam import.
    /// </summary>
    internal static unsafe void BeamViewOnImportFromDBase(CBeamView* view, CWnd* pWnd, CImportFromDBaseEventArgs* e)
    {
        PipeDocImportBeams(*(CPipeDoc**)((byte*)view + 128), *(int*)e);
    }

    internal static unsafe void BeamViewIntSetDestruct(BeamViewIntSet* set)
    {
        IntSetDestruct((CIntSet*)set);
    }

    /// <summary>
    /// Returns the cached beam grid, or null if no grid has been assigned since Alloc.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe DataLib.BeamView BeamViewGridRootTarget(BeamViewGridRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        return (DataLib.BeamView)handle.Target;
    }

    /// <summary>
    /// Behaves the same as BeamViewGridRootTarget.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe DataLib.BeamView BeamViewGridRootValue(BeamViewGridRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        return (DataLib.BeamView)handle.Target;
    }

    /// <summary>
    /// Swaps the grid held by the existing handle, leaving the integer stored in the root
    /// unchanged.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe BeamViewGridRoot* BeamViewGridRootAssign(BeamViewGridRoot* thisptr, DataLib.BeamView t)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        handle.Target = t;
        return thisptr;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void BeamViewGridRootFree(BeamViewGridRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        handle.Free();
        *(int*)thisptr = 0;
    }

    /// <summary>
    /// Must run before BeamViewCreate, because Assign reads the handle from this root's slot.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe BeamViewGridRoot* BeamViewGridRootAlloc(BeamViewGridRoot* thisptr)
    {
        IntPtr ptrHandle = (IntPtr)GCHandle.Alloc(null);
        *(int*)thisptr = ptrHandle.ToInt32();
        return thisptr;
    }

    /// <summary>
    /// Works the same way as the pipe-selection dialog factory: the root 4 bytes in receives one
    /// proxy bound to the beam view on first use, and that proxy is reused afterwards.
    /// </summary>
    internal static unsafe CBeamView.delegate_proxy_type BeamViewGetDelegateProxy(msclr.delegate_map.@internal.BeamViewProxyFactory* thisptr, CBeamView* pNativeTarget)
    {
        BeamViewProxyRoot* proxyRoot = (BeamViewProxyRoot*)((byte*)thisptr + 4);
        if (BeamViewProxyRootTarget(proxyRoot) == null)
        {
            BeamViewProxyRootAssign(proxyRoot, new CBeamView.delegate_proxy_type(pNativeTarget));
        }
        return BeamViewProxyRootTarget(proxyRoot);
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe CBeamView.delegate_proxy_type BeamViewProxyRootValue(BeamViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        return (CBeamView.delegate_proxy_type)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe CBeamView.delegate_proxy_type BeamViewProxyRootTarget(BeamViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        return (CBeamView.delegate_proxy_type)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe BeamViewProxyRoot* BeamViewProxyRootAssign(BeamViewProxyRoot* thisptr, CBeamView.delegate_proxy_type t)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        handle.Target = t;
        return thisptr;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void BeamViewProxyRootFree(BeamViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = new IntPtr(*(int*)thisptr);
        GCHandle handle = (GCHandle)ptrHandle;
        handle.Free();
        *(int*)thisptr = 0;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe BeamViewProxyRoot* BeamViewProxyRootAlloc(BeamViewProxyRoot* thisptr)
    {
        IntPtr ptrHandle = (IntPtr)GCHandle.Alloc(null);
        *(int*)thisptr = ptrHandle.ToInt32();
        return thisptr;
    }

    /// <summary>
    /// An entry matches when the int stored 8 bytes into it equals the given pointer, giving 1, and
    /// otherwise gives 0. The two HandlerIsFor methods below apply the same test to their own entry
    /// types.
    /// </summary>
    internal static unsafe int DBaseDlgHandlerIsFor(CDBaseDlg.HandlerEntry* entry, void* p)
    {
        return (int)p == *(int*)((byte*)entry + 8) ? 1 : 0;
    }

    internal static unsafe int PipelineBaseHandlerIsFor(CPipelineBase.HandlerEntry* entry, void* p)
    {
        return (int)p == *(int*)((byte*)entry + 8) ? 1 : 0;
    }

    internal static unsafe int PipelineHandlerIsFor(CPipeline.HandlerEntry* entry, void* p)
    {
        return (int)p == *(int*)((byte*)entry + 8) ? 1 : 0;
    }

    /// <summary>
    /// Truncates the resource ID to 16 bits. It then finds the module holding a resource of type 2
    /// (RT_BITMAP in Win32), loads the bitmap and attaches the handle to the CBitmap, returning the
    /// attach result.
    /// </summary>
    internal static unsafe int BitmapLoadBitmap(CBitmap* bitmap, uint nIDResource)
    {
        ushort resourceId = (ushort)nIDResource;
        return GdiObjectAttach((CGdiObject*)bitmap, (void*)LoadBitmapW(AfxFindResourceHandle(resourceId, 2), resourceId));
    }

    /// <summary>
    /// Returns the control hosted by the site 116 bytes into the host, or null when the host has no
    /// site.
    /// </summary>
    internal static unsafe Control CreepViewControlHostGetControl(Microsoft.VisualC.MFC.CreepViewControlHost* host)
    {
        CWinFormsControlSite* site = *(CWinFormsControlSite**)((byte*)host + 116);
        Control control = null;
        if (site != null)
            control = GetSiteControl(site);
        return control;
    }

    /// <summary>
    /// The diagram's count is the int stored 12 bytes into it.
    /// </summary>
    internal static unsafe int DiagramGetCount(CDiagram* diagram)
    {
        return *(int*)((byte*)diagram + 12);
    }

    /// <summary>
    /// Allocates 3704 bytes and builds the creep view with the same free-on-throw handling as the
    /// other CreateObject methods.
    /// </summary>
    internal static unsafe CObject* CreepViewCreateObject()
    {
        CCreepView* memory = (CCreepView*)@new(3704u);
        bool constructed = false;
        CCreepView* view = null;
        try
        {
            if (memory != null)
                view = CreepViewConstruct(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
        }
        return (CObject*)view;
    }

    internal static unsafe CRuntimeClass* CreepViewGetRuntimeClass()
    {
        return GetViewRuntimeClass();
    }

    internal static unsafe AFX_MSGMAP* CreepViewGetMessageMap(CCreepView* view)
    {
        return CreepViewGetThisMessageMap();
    }

    /// <summary>
    /// Performs the same window and toolbar creation as BeamViewCreate, returning 0 if either step
    /// fails. The creep grid comes from the control host 144 bytes into the view and is cached at
    /// byte 304. The control at the site at byte 260 must be a CreepViewControl, because its THi
    /// and TDelta tables are wired to the same shared proxy.
    /// </summary>
    internal static unsafe int CreepViewCreate(CCreepView* view, sbyte* lpszClassName, sbyte* lpszWindowName, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, uint nID, CCreateContext* pContext)
    {
        if (WinFormsViewCreate((CDDEWinFormsView*)view, lpszClassName, lpszWindowName, dwStyle, rect, pParentWnd, nID, pContext) == 0
            || PaneToolBarCreate((CPaneToolBar*)((byte*)view + 312), (CWnd*)view, 137u) == 0)
            return 0;

        DataLib.CreepView creepGrid = ((DataLib.CreepViewControl)CreepViewControlHostGetControl((Microsoft.VisualC.MFC.CreepViewControlHost*)((byte*)view + 144))).CreepView;
        CreepViewGridRoot* gridRoot = (CreepViewGridRoot*)((byte*)view + 304);
        CreepViewGridRootAssign(gridRoot, creepGrid);
        msclr.delegate_map.@internal.CreepViewProxyFactory* proxies = (msclr.delegate_map.@internal.CreepViewProxyFactory*)((byte*)view + 296);
        DataLib.CreepView grid = CreepViewGridRootTarget(gridRoot);
        grid.CurrentRowChanged += new DataLib.GridViewCtrlRowEventHandler(CreepViewGetDelegateProxy(proxies, view).OnCurrentRowChanged);
        grid.CellValueNeeded += new DataGridViewCellValueEventHandler(CreepViewGetDelegateProxy(proxies, view).OnCellValueNeeded);
        grid.CellValuePushed += new DataGridViewCellValueEventHandler(CreepViewGetDelegateProxy(proxies, view).OnCellValuePushed);
        grid.UserAddedRow += new DataGridViewRowEventHandler(CreepViewGetDelegateProxy(proxies, view).OnRowAdded);
        grid.UserDeletingRow += new DataGridViewRowCancelEventHandler(CreepViewGetDelegateProxy(proxies, view).OnDeletingRow);

        CWinFormsControlSite* site = *(CWinFormsControlSite**)((byte*)view + 260);
        Control control = null;
        if (site != null)
            control = GetSiteControl(site);
        DataLib.CreepViewControl creepControl = (DataLib.CreepViewControl)control;
        creepControl.THiValueNeeded += new DataGridViewCellValueEventHandler(CreepViewGetDelegateProxy(proxies, view).OnTHiValueNeeded);
        creepControl.TDeltaValueNeeded += new DataGridViewCellValueEventHandler(CreepViewGetDelegateProxy(proxies, view).OnTDeltaValueNeeded);
        creepControl.THiRowAdded += new DataGridViewRowEventHandler(CreepViewGetDelegateProxy(proxies, view).OnTHiRowAdded);
        creepControl.TDeltaRowAdded += new DataGridViewRowEventHandler(CreepViewGetDelegateProxy(proxies, view).OnTDeltaRowAdded);
        creepControl.THiValuePushed += new DataGridViewCellValueEventHandler(CreepViewGetDelegateProxy(proxies, view).OnTHiValuePushed);
        creepControl.TDeltaValuePushed += new DataGridViewCellValueEventHandler(CreepViewGetDelegateProxy(proxies, view).OnTDeltaValuePushed);
        creepControl.THiRowDeleting += new DataGridViewRowCancelEventHandler(CreepViewGetDelegateProxy(proxies, view).OnTHiRowDeleting);
        creepControl.TDeltaRowDeleting += new DataGridViewRowCancelEventHandler(CreepViewGetDelegateProxy(proxies, view).OnTDeltaRowDeleting);
        return 1;
    }

    /// <summary>
    /// Has no kind check, unlike the beam handler: every replacement notification retags the row
    /// carrying the old pointer with the new pointer and invalidates it.
    /// </summary>
    internal static unsafe void CreepViewOnReferenceObjectsReplaced(CCreepView* view, CPipeline* ppl, CObjectReplaceEventArgs* pErea)
    {
        CPLObject* pOldPLObj = *(CPLObject**)((byte*)pErea + 4);
        CreepViewGridRoot* gridRoot = (CreepViewGridRoot*)((byte*)view + 304);
        DataGridViewRow row = CreepViewGridRootTarget(gridRoot).GetRowWithTag(pOldPLObj);
        row.Tag = *(int*)pErea;
        CreepViewGridRootTarget(gridRoot).InvalidateRow(row.Index);
    }

    /// <summary>
    /// Clears the int at byte 292 while the row for the destroyed creep is removed and sets it to 1
    /// afterwards, in the same way as the beam handler.
    /// </summary>
    internal static unsafe void CreepViewOnCreepIsGoingToBeDestroyed(CCreepView* view, CPipelineBase* pBase, CObjectEventArgs* e)
    {
        *(int*)((byte*)view + 292) = 0;
        CPLObject* pPLObj = *(CPLObject**)e;
        CreepViewGridRootTarget((CreepViewGridRoot*)((byte*)view + 304)).DeleteRowWithTag(pPLObj);
        *(int*)((byte*)view + 292) = 1;
    }

    internal static unsafe int CreepViewSelectedRowCount(CCreepView* view)
    {
        return CreepViewGridRootTarget((CreepViewGridRoot*)((byte*)view + 304)).SelectedRows.Count;
    }

    /// <summary>
    /// Writes 1 at byte 4 of the arguments when the document finds no creep import for the given
    /// source, and 0 when it finds one.
    /// </summary>
    internal static unsafe void CreepViewOnImportFromDBase(CCreepView* view, CWnd* pWnd, CImportFromDBaseEventArgs* e)
    {
        int notFound = PipeDocFindCreepImport(*(CPipeDoc**)((byte*)view + 128), ImportArgsGetSource(e)) == null ? 1 : 0;
        *(int*)((byte*)e + 4) = notFound;
    }

    internal static unsafe void CreepViewIntSetDestruct(CreepViewIntSet* set)
    {
        IntSetDestruct((CIntSet*)set);
    }

    /// <summary>
    /// When the current row carries a creep, copies its THi and TDelta counts from the ints at
    /// bytes 60 and 104 into the control. For example, stored values 3 and 5 give THiCount 3 and
    /// TDeltaCount 5. A row with no creep leaves both counts as they were.
    /// </summary>
    internal static unsafe void CreepViewOnCurrentRowChanged(CCreepView* view, object sender, DataLib.GridViewCtrlRowEventArgs e)
    {
        CCreep* pCreep = CreepViewGridRootTarget((CreepViewGridRoot*)((byte*)view + 304)).CurrentRowTag;
        if (pCreep != null)
        {
            CWinFormsControlSite* site = *(CWinFormsControlSite**)((byte*)view + 260);
            Control control = null;
            if (site != null)
                control = GetSiteControl(site);
            DataLib.CreepViewControl creepControl = (DataLib.CreepViewControl)control;
            creepControl.THiCount = *(int*)((byte*)pCreep + 60);
            creepControl.TDeltaCount = *(int*)((byte*)pCreep + 104);
        }
    }
}
