/*
 * Connects native MFC views and dialogs, reached through raw pointers and fixed byte or word
 * offsets, to the WinForms grid controls hosted in them. Each managed object that a native object
 * refers to is held through a GCHandle, whose value is stored as a 32-bit int in the first word of
 * a small slot. For each slot type, Init allocates an empty handle, Set replaces its target, Get
 * reads it, and Free releases it and zeroes the slot, so Init must come first and Free last.
 * Factory methods allocate and construct views with cleanup if construction throws. The event
 * handlers copy native fields into grid cells or keep grid rows in step with pipeline and node
 * events.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualC.MFC;

internal partial class Module1
{
    /// <summary>
    /// Reads the 32-bit word at d as a GCHandle value and returns its target cast to the proxy
    /// type. A slot zeroed by FreeSolvePostViewProxy gives IntPtr.Zero, which GCHandle.FromIntPtr
    /// throws on, so the slot must hold a live handle from InitSolvePostViewProxy.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe CSolvePostView.delegate_proxy_type GetSolvePostViewProxyTarget(of* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (CSolvePostView.delegate_proxy_type)handle.Target;
    }
    /// <summary>
    /// Performs the same read as GetSolvePostViewProxyTarget. It returns null while the handle has
    /// no target, and a target of another type makes the cast throw InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe CSolvePostView.delegate_proxy_type GetSolvePostViewProxy(of* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (CSolvePostView.delegate_proxy_type)handle.Target;
    }
    /// <summary>
    /// Retargets the existing handle instead of allocating a new one, so the stored slot value does
    /// not change. The same d is returned, which allows chained calls.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe of* SetSolvePostViewProxy(of* d, CSolvePostView.delegate_proxy_type t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Target = t;
        return d;
    }
    /// <summary>
    /// Frees the handle and writes 0 into the slot. The zero makes any later Get, Set or Free
    /// through this slot throw in GCHandle.FromIntPtr rather than reach a released handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeSolvePostViewProxy(of* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Free();
        *(int*)d = 0;
    }
    /// <summary>
    /// GCHandle.Alloc(null) creates a normal handle with no target, and its value is kept as the
    /// 32-bit int that every Get, Set and Free reads back. Each Init needs exactly one matching
    /// Free, or the handle stays allocated.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe of* InitSolvePostViewProxy(of* d)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)d = (int)handle.ToPointer();
        return d;
    }
    internal static unsafe int LoadMenuResource(CMenu* d, uint nIDResource)
    {
        // The id is cut to 16 bits, so 0x10080 becomes 0x80 (128). That value is used both to find
        // the module holding resource type 4 and to load the menu from it, and the result of jhz
        // on d and the loaded menu is returned.
        ushort resourceId = (ushort)nIDResource;
        return jhz(d, LoadMenuW(AfxFindResourceHandle(resourceId, 4), resourceId));
    }
    internal static unsafe int ParseReal(float* f, sbyte* str, sbyte** ppLastChar)
    {
        // Forwards to the general ParseReal overload, passing the float target as void* and 0 as
        // its third argument. The return value and what is written to ppLastChar come from that
        // overload.
        return ParseReal((void*)f, str, 0, ppLastChar);
    }
    internal static unsafe int IsNullOrEmpty(sbyte* str)
    {
        // Returns 1 for a null pointer or a string whose first byte is 0, and 0 otherwise. Callers
        // compare the result with 0, so 0 means the string has text.
        return (str != null && *str != 0) ? 0 : 1;
    }
    internal static unsafe int GetBufferCount(CBuffer* d)
    {
        // The count is the fourth 32-bit word, at byte offset 12.
        return *((int*)d + 3);
    }
    internal static unsafe void* GetBufferCurrent(CBuffer* d)
    {
        // Word 6, at byte offset 24, holds the current position as a 32-bit address.
        return (void*)*((int*)d + 6);
    }
    internal static unsafe int GetBufferRemaining(CBuffer* d)
    {
        // The result is word 4 minus word 6. For example, 0x1100 and 0x1040 give 0xC0 (192).
        return *((int*)d + 4) - *((int*)d + 6);
    }
    internal static unsafe void SetSpectraNameX(CSpectraData* d, sbyte* value)
    {
        // The X, Y and Z name setters differ only in the field they pass to ijm: byte offsets 156,
        // 160 and 164, four bytes apart.
        ijm((ATL.al*)((byte*)d + 156), value);
    }
    internal static unsafe void SetSpectraNameY(CSpectraData* d, sbyte* value)
    {
        ijm((ATL.al*)((byte*)d + 160), value);
    }
    internal static unsafe void SetSpectraNameZ(CSpectraData* d, sbyte* value)
    {
        ijm((ATL.al*)((byte*)d + 164), value);
    }
    internal static unsafe DataLib.AccelSpectraViewControl GetAccelSpectraViewControl(CAccelSpectraView* d)
    {
        // The hosting control site pointer sits at byte offset 260. With no site the method
        // returns null, because casting null succeeds; a hosted control of another type makes the
        // cast throw InvalidCastException.
        var controlSite = *(CWinFormsControlSite**)((byte*)d + 260);
        System.Windows.Forms.Control control = null;
        if (controlSite != null)
        {
            control = GetSiteControl(controlSite);
        }

        return (DataLib.AccelSpectraViewControl)control;
    }
    internal static unsafe CObject* CreateAccelSpectraView()
    {
        // If the constructor throws, constructed stays false and the raw block is released through
        // OperatorDelete. A null allocation returns null without a constructor call.
        bool constructed = false;
        // Requests a 3704-byte block. The constructor receives this raw block, so the size must
        // cover the whole object it initializes.
        CAccelSpectraView* acc = (CAccelSpectraView*)@new(3704u);
        CAccelSpectraView* view;
        try
        {
            if (acc != null)
            {
                view = ConstructAccelSpectraView(acc);
                constructed = true;
            }
            else
            {
                view = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                // Only releases the memory and runs no destructor, because the object was never
                // fully constructed.
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), acc);
            }
        }
        return (CObject*)view;
    }
    internal static unsafe CRuntimeClass* GetAccelSpectraViewBaseClass()
    {
        // The accel spectra, spring hanger, tee, valve and weight base-class getters all return
        // gji(), so all five report the same base runtime class.
        return gji();
    }
    internal static unsafe AFX_MSGMAP* GetAccelSpectraViewMessageMap(CAccelSpectraView* d)
    {
        // d is ignored because the message map belongs to the class, not the instance.
        return GetAccelSpectraViewThisMessageMap();
    }
    internal static unsafe int OnCreateAccelSpectraView(CAccelSpectraView* d, tagCREATESTRUCTA* lpCreateStruct)
    {
        // Returns 0 only when jdq reports 0 and the pane toolbar at byte offset 312 is then
        // created with d as parent and id 0x8A. Because && short-circuits, the toolbar is
        // attempted only after jdq succeeds, and any failure gives -1.
        if (0 == jdq((CView*)d, lpCreateStruct)
        && PaneToolBarCreate((CPaneToolBar*)((byte*)d + 312), (CWnd*)d, 0x8Au) != 0)
            return 0;
        else
            return -1;
    }
    /// <summary>
    /// Pushes the current spectra state into the hosted control. When both CurrentSpectrum and
    /// CurrentSpectraSet are nonzero, the counts come from the spectra data and each axis with a
    /// nonempty name is marked read-only with that name as its tooltip. Otherwise all nine
    /// properties are reset to 0, false and null.
    /// </summary>
    internal static unsafe void UpdateSpectraInfo(CAccelSpectraView* d)
    {
        int spectraCountX = 0;
        int spectraCountY = 0;
        int spectraCountZ = 0;
        bool readOnlyX = false;
        bool readOnlyY = false;
        bool readOnlyZ = false;
        string toolTipX = null;
        string toolTipY = null;
        string toolTipZ = null;

        // Each property access looks the control up again, and a view with no control site would
        // throw NullReferenceException here, so the site must exist before this runs.
        if (GetAccelSpectraViewControl(d).CurrentSpectrum != 0 && GetAccelSpectraViewControl(d).CurrentSpectraSet != 0)
        {
            CSpectraData* spectraData = hvx(d);
            // The three counts sit 11 words (44 bytes) apart, at words 3, 14 and 25 of the spectra
            // data.
            spectraCountX = *((int*)spectraData + 3);
            spectraCountY = *((int*)spectraData + 14);
            spectraCountZ = *((int*)spectraData + 25);
            // The name pointer is fetched twice, once for the empty test and once to copy it into
            // a managed string. An empty name leaves that axis editable with no tooltip.
            if (IsNullOrEmpty(hvo(spectraData)) == 0)
            {
                readOnlyX = true;
                toolTipX = new string(hvo(spectraData));
            }

            if (IsNullOrEmpty(hvq(spectraData)) == 0)
            {
                readOnlyY = true;
                toolTipY = new string(hvq(spectraData));
            }

            if (IsNullOrEmpty(hvs(spectraData)) == 0)
            {
                readOnlyZ = true;
                toolTipZ = new string(hvs(spectraData));
            }
        }
        // All nine properties are assigned even when unchanged, so switching to a state with no
        // current spectrum clears stale read-only flags, counts and tooltips.
        GetAccelSpectraViewControl(d).SpectrumReadOnlyX = readOnlyX;
        GetAccelSpectraViewControl(d).SpectrumReadOnlyY = readOnlyY;
        GetAccelSpectraViewControl(d).SpectrumReadOnlyZ = readOnlyZ;
        GetAccelSpectraViewControl(d).SpectrumCountX = spectraCountX;
        GetAccelSpectraViewControl(d).SpectrumCountY = spectraCountY;
        GetAccelSpectraViewControl(d).SpectrumCountZ = spectraCountZ;
        GetAccelSpectraViewControl(d).SpectrumToolTipTextX = toolTipX;
        GetAccelSpectraViewControl(d).SpectrumToolTipTextY = toolTipY;
        GetAccelSpectraViewControl(d).SpectrumToolTipTextZ = toolTipZ;
    }
    internal static unsafe void DestroyBuffer(gs* d)
    {
        // Treats the object as a CBuffer and passes it to jju. The two DestroyBuffer overloads
        // differ only in the pointer type they accept.
        jju((CBuffer*)d);
    }
    internal static unsafe void OnAccelSpectraObjectAdded(CAccelSpectraView* d, CPipeline* sender, CObjectEventArgs* e)
    {
    }
    internal static unsafe void OnAccelSpectraObjectDeleted(CAccelSpectraView* d, CPipeline* sender, CObjectEventArgs* e)
    {
        *((int*)d + 73) = 0;
        // The first word of the event args holds the deleted object's pointer. Word 73 (byte
        // offset 292) is 0 during DeleteSpectrum and is set back to 1 only when that call returns
        // normally.
        CPLObject* deletedObject = (CPLObject*)*(int*)e;
        GetAccelSpectraViewControl(d).DeleteSpectrum(deletedObject);
        *((int*)d + 73) = 1;
    }
    internal static unsafe void OnAccelCellValueNeeded(CAccelSpectraView* d, object sender, DataLib.GridViewCtrlCellValueEventArgs args)
    {
        // Picks the cell text by args.Tag: tags 0, 1 and 2 read three strings of the current accel
        // data through hvt, hvu and hvv. Any other tag leaves args.Value untouched. When there is
        // no current accel or accel set, Value is set to null so the cell stays empty.
        if (GetAccelSpectraViewControl(d).CurrentAccel != 0 && GetAccelSpectraViewControl(d).CurrentAccelSet != 0)
        {
            CAccelData* accelData = hvy(d);
            int tag = args.Tag;
            switch (tag)
            {
                case 0:
                    args.Value = str_cast(hvt(accelData));
                    break;
                case 1:
                    args.Value = str_cast(hvu(accelData));
                    break;
                case 2:
                    args.Value = str_cast(hvv(accelData));
                    break;
            }
        }
        else
        {
            args.Value = null;
        }
    }
    internal static unsafe CRuntimeClass* GetSpecDlgBaseClass()
    {
        // Uses ijr, not the gji shared by the view classes.
        return ijr();
    }
    internal static unsafe AFX_MSGMAP* GetSpecDlgMessageMap(CSpecDlg* d)
    {
        return GetSpecDlgThisMessageMap();
    }
    internal static unsafe void OnSpecDlgCheck(CSpecDlg* d)
    {
        // Message 0xF0 asks the check box (control 1007) for its state. The state is stored in
        // word 45 and passed to control 1006 through WndEnableWindow().
        int result = SendMessageA(*((HWND__**)WndGetDlgItem((CWnd*)d, 1007) + 8), 0xF0u, 0u, 0);
        *((int*)d + 45) = result;
        // The enable state follows the check result directly, so a nonzero state enables control
        // 1006 and zero disables it. The window handle is read from word 8 (byte offset 32) of the
        // object that WndGetDlgItem returns.
        WndEnableWindow(WndGetDlgItem((CWnd*)d, 1006), result);
    }
    internal static unsafe AFX_MSGMAP* GetSaveRelPathsDialogMessageMap(CSaveRelPathsDialog* d)
    {
        return GetSaveRelPathsDialogThisMessageMap();
    }
    /// <summary>
    /// Stores the state of check box 1000 in word 44 (byte offset 176). This is the same field that
    /// SaveRelPathsDoDataExchange binds, so a click and a data exchange update one value.
    /// </summary>
    internal static unsafe void OnSaveRelPathsCheck(CSaveRelPathsDialog* d)
    {
        *((int*)d + 44) = SendMessageA(*((HWND__**)WndGetDlgItem((CWnd*)d, 1000) + 8), 0xF0u, 0u, 0);
    }
    internal static unsafe void SaveRelPathsDoDataExchange(CSaveRelPathsDialog* d, CDataExchange* pDX)
    {
        int* checkValue = (int*)d + 44;
        // DDX_Check moves the value between control 1000 and word 44 in the direction pDX selects.
        DDX_Check(pDX, 1000, checkValue);
    }
    internal static unsafe CAccelSpectraView.delegate_proxy_type GetAccelSpectraViewDelegate(msclr.delegate_map.@internal.oq* d, CAccelSpectraView* pNativeTarget)
    {
        // Creates the proxy lazily. The handle slot sits 4 bytes into d, and a proxy wrapping
        // pNativeTarget is stored only while the handle has no target. Later calls return the
        // first proxy even when they pass another pNativeTarget, and the slot must already hold a
        // live handle from InitAccelSpectraViewProxy.
        os* proxyHandle = (os*)((byte*)d + 4);
        if (GetAccelSpectraViewProxy(proxyHandle) == null)
            SetAccelSpectraViewProxy(proxyHandle, new CAccelSpectraView.delegate_proxy_type(pNativeTarget));
        return GetAccelSpectraViewProxy(proxyHandle);
    }
    internal static unsafe void StripPath(ATL.df* d)
    {
        // PathStripPathA edits the buffer from ink in place, leaving only the file name, so
        // "C:\dir\file.txt" becomes "file.txt". ini is then called with -1 after the buffer has
        // been shortened.
        PathStripPathA(ink((ATL.ci*)d, iop((ATL.ci*)d)));
        ini((ATL.ci*)d, -1);
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe CAccelSpectraView.delegate_proxy_type GetAccelSpectraViewProxyTarget(os* d)
    {
        // Uses the same handle-slot pattern as the SolvePost proxy methods, here for the accel
        // spectra proxy type. The later Get, Set, Free and Init methods behave the same way.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (CAccelSpectraView.delegate_proxy_type)handle.Target;
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe CAccelSpectraView.delegate_proxy_type GetAccelSpectraViewProxy(os* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (CAccelSpectraView.delegate_proxy_type)handle.Target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe os* SetAccelSpectraViewProxy(os* d, CAccelSpectraView.delegate_proxy_type t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Target = t;
        return d;
    }
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeAccelSpectraViewProxy(os* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Free();
        *(int*)d = 0;
    }
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe os* InitAccelSpectraViewProxy(os* d)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)d = (int)handle.ToPointer();
        return d;
    }
    /// <summary>
    /// Compares the third pointer-sized word of d with p and returns 1 only when they are the same
    /// pointer. The three methods after it and the IsNodeEventTarget overloads repeat this identity
    /// test for other types.
    /// </summary>
    internal static unsafe int IsEnterRealDlgTarget(CEnterRealDlg.oo* d, void* p)
    {
        int result;

        if (*((void**)d + 2) != p)
            result = 0;
        else
            result = 1;
        return result;
    }
    internal static unsafe int IsViewBarTarget(CDDEViewBar.op* d, void* p)
    {
        int result;

        if (*((void**)d + 2) != p)
            result = 0;
        else
            result = 1;
        return result;
    }
    internal static unsafe int IsPipelineAddTarget(CPipeline.om* d, void* p)
    {
        int result;

        if (*((void**)d + 2) != p)
            result = 0;
        else
            result = 1;
        return result;
    }
    internal static unsafe int IsPipelineDeleteTarget(CPipeline.ol* d, void* p)
    {
        int result;

        if (*((void**)d + 2) != p)
            result = 0;
        else
            result = 1;
        return result;
    }
    internal static unsafe CObject* CreateSpringHangerView()
    {
        bool constructed = false;
        // Uses the same allocate, construct and free-on-throw pattern as CreateAccelSpectraView,
        // here with a 3752-byte block.
        CSpringHangerView* hanger = (CSpringHangerView*)@new(3752u);
        CSpringHangerView* view;
        try
        {
            if (hanger != null)
            {
                view = ConstructSpringHangerView(hanger);
                constructed = true;
            }
            else
            {
                view = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), hanger);
            }
        }
        return (CObject*)view;
    }
    internal static unsafe CRuntimeClass* GetSpringHangerViewBaseClass()
    {
        return gji();
    }
    internal static unsafe void InvokeSupportViewBase(ov* d)
    {
        // Both overloads treat the pointer as the managed support view base and destroy it at that
        // level.
        DestroyManagedSupportView((CManagedSupportView*)d);
    }
    internal static unsafe void InvokeSupportViewBase(ow* d)
    {
        DestroyManagedSupportView((CManagedSupportView*)d);
    }
    internal static unsafe void OnSpringHangerCellValueNeeded(CSpringHangerView* d, object sender, DataGridViewCellValueEventArgs e)
    {
        bool value;

        // The cell shows false only when ibe finds a hanger and jkb returns nonzero for it. A null
        // hanger, or a zero from jkb, shows true.
        CSprHanger* hanger = ibe((ow*)d, e);
        if (hanger != null && jkb(hanger) != 0)
        {
            value = false;
        }
        else
        {
            value = true;
        }
        e.Value = value;
    }
    internal static unsafe CSpringHangerView.delegate_proxy_type GetSpringHangerViewDelegate(msclr.delegate_map.@internal.ox* d, CSpringHangerView* pNativeTarget)
    {
        // Uses the same lazy proxy creation as GetAccelSpectraViewDelegate: the slot is 4 bytes
        // into d, and the first proxy stored is kept.
        oy* proxyHandle = (oy*)((byte*)d + 4);
        if (GetSpringHangerViewProxy(proxyHandle) == null)
            SetSpringHangerViewProxy(proxyHandle, new CSpringHangerView.delegate_proxy_type(pNativeTarget));
        return GetSpringHangerViewProxy(proxyHandle);
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe CSpringHangerView.delegate_proxy_type GetSpringHangerViewProxyTarget(oy* d)
    {
        // Uses the same handle-slot pattern as the other proxy accessors, for the spring hanger
        // proxy type.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (CSpringHangerView.delegate_proxy_type)handle.Target;
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe CSpringHangerView.delegate_proxy_type GetSpringHangerViewProxy(oy* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (CSpringHangerView.delegate_proxy_type)handle.Target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe oy* SetSpringHangerViewProxy(oy* d, CSpringHangerView.delegate_proxy_type t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Target = t;
        return d;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeSpringHangerViewProxy(oy* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Free();
        *(int*)d = 0;
    }
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe oy* InitSpringHangerViewProxy(oy* d)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)d = (int)handle.ToPointer();
        return d;
    }
    internal static unsafe sbyte* GetTeeLabel(CTee* d)
    {
        int label;

        // Word 29 is passed to ibj only when jki returns nonzero for it, otherwise ibj receives 0.
        // For example, a word 29 of 5 that jki rejects yields ibj(0).
        if (jki(*((int*)d + 29)) != 0)
            label = *((int*)d + 29);
        else
            label = 0;
        return ibj(label);
    }
    internal static unsafe int IsTeeTypeUnset(CTee* d)
    {
        // Only the low seven bits of word 28 (byte offset 112) count. 0x7F, 0xFF and 0x17F all
        // give 1, while 0x7E gives 0.
        return (*((int*)d + 28) & 0x7F) == 127 ? 1 : 0;
    }
    internal static unsafe CObject* CreateTeeView()
    {
        bool constructed = false;
        // Uses the same construction pattern as the other view factories, with a 336-byte block.
        CTeeView* tee = (CTeeView*)@new(336u);
        CTeeView* view;
        try
        {
            if (tee != null)
            {
                view = ConstructTeeView(tee);
                constructed = true;
            }
            else
            {
                view = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), tee);
            }
        }
        return (CObject*)view;
    }
    internal static unsafe CRuntimeClass* GetTeeViewBaseClass()
    {
        return gji();
    }
    internal static unsafe void InvokeExtraDataViewBase(pb* d)
    {
        // Destroys the object at the managed extra data view level.
        DestroyManagedExtraDataView((CManagedExtraDataView*)d);
    }
    internal static unsafe void OnTeeViewUpdate(CTeeView* d, CView* pSender, int lHint, CObject* pHint)
    {
        // Updates that this view sent to itself are ignored. Only the low 16 bits of lHint select
        // a case, so 0x10001 is handled as 1, and every case, including default, still passes the
        // full hint to the base handler.
        if (pSender != (CView*)d)
        {
            switch ((ushort)lHint)
            {
                case 1:
                case 2:
                    CCtrlParams* ctrlParams = (CCtrlParams*)((byte*)GetMainPipeline() + 744);
                    // Keeps the low 16 bits of the word at byte offset 188 of the parameters found
                    // 744 bytes into the main pipeline, then sets the high 16 bits by ORing with
                    // -65536. For example, 0x00012345 becomes 0xFFFF2345, which is passed to ibu.
                    ibu(d, (ushort)(*(int*)((byte*)ctrlParams + 188)) | -65536);
                    // Sort runs before ProcessEvents and AllowSort are switched back on, reversing
                    // the state that hint 4 leaves.
                    GetTeeViewTarget((pc*)((byte*)d + 328)).Sort();
                    GetTeeViewTarget((pc*)((byte*)d + 328)).ProcessEvents = true;
                    GetTeeViewTarget((pc*)((byte*)d + 328)).AllowSort = true;
                    GetTeeViewTarget((pc*)((byte*)d + 328)).SetUpperLeftCellCurrent();
                    break;
                case 4:
                    // Hint 4 shrinks the grid to one row and turns off sorting and event
                    // processing.
                    GetTeeViewTarget((pc*)((byte*)d + 328)).RowCount = 1;
                    GetTeeViewTarget((pc*)((byte*)d + 328)).AllowSort = false;
                    GetTeeViewTarget((pc*)((byte*)d + 328)).ProcessEvents = false;
                    break;
                case 0xF:
                    // Hint 0xF passes pHint itself to ibu instead of a value computed from the
                    // pipeline.
                    ibu(d, pHint);
                    break;
                default:
                    break;
            }
            ManagedExtraDataViewOnUpdate((CManagedExtraDataView*)d, pSender, lHint, pHint);
        }
    }
    internal static unsafe CRuntimeClass* GetTeeViewRuntimeClass(CTeeView* d, object sender)
    {
        CRuntimeClass* result;

        // Compares senders by reference: the tee grid maps to jkj's runtime class, and any other
        // sender falls back to the base view's lookup.
        if (sender == (object)GetTeeView((pc*)((byte*)d + 328)))
            result = jkj();
        else
            result = hah((CManagedExtraDataView*)d, sender);
        return result;
    }
    internal static unsafe void AttachTeeView(CTeeView* d)
    {
        // Order matters here. Base handlers are installed first, then the hosted control's TeeView
        // is stored in the slot at offset 328, and only then is the second overload given what
        // that slot holds. The slot must already be initialized, and a view with no site makes the
        // TeeView access throw.
        InstallExtraDataViewHandlers((CManagedExtraDataView*)d);
        CWinFormsControlSite* controlSite = *(CWinFormsControlSite**)((byte*)d + 260);
        System.Windows.Forms.Control control = null;
        if (controlSite != null)
        {
            control = GetSiteControl(controlSite);
        }
        pc* teeView = (pc*)((byte*)d + 328);
        SetTeeView(teeView, ((DataLib.TeeViewControl)control).TeeView);
        InstallExtraDataViewHandlers((CManagedExtraDataView*)d, (DataLib.ExtraDataView)GetTeeView(teeView));
    }
    internal static unsafe DataLib.ExtraDataView GetTeeExtraDataView(CTeeView* d, CExtraData* pExtraData)
    {
        DataLib.ExtraDataView result;

        // Extra data that passes ObjectIsKindOf with jkj() is shown by the tee grid, and all other
        // kinds go to the base lookup.
        if (ObjectIsKindOf((CObject*)pExtraData, jkj()) != 0)
            result = GetTeeView((pc*)((byte*)d + 328));
        else
            result = GetExtraDataView((CManagedExtraDataView*)d, pExtraData);
        return result;
    }
    internal static unsafe DataLib.ExtraDataView GetTeeExtraDataView(CTeeView* d)
    {
        CWinFormsControlSite* controlSite = *(CWinFormsControlSite**)((byte*)d + 260);
        System.Windows.Forms.Control control = null;
        if (controlSite != null)
        {
            control = GetSiteControl(controlSite);
        }
        DataLib.ExtraDataView result;

        // Selected page index 1 means the tee grid; any other index defers to the base view.
        if (((DataLib.TeeViewControl)control).SelectedPageIndex == 1)
            result = GetTeeView((pc*)((byte*)d + 328));
        else
            result = GetExtraDataView((CManagedExtraDataView*)d);
        return result;
    }
    internal static unsafe void OnTeeCellValueNeeded(CTeeView* d, object sender, DataGridViewCellValueEventArgs e)
    {
        // Routes by reference comparison: cells from the tee grid go to ibz, and those from any
        // other grid go to ica.
        if ((object)GetTeeView((pc*)((byte*)d + 328)) == sender)
            ibz(d, e);
        else
            ica(d, e);
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe DataLib.TeeView GetTeeViewTarget(pc* d)
    {
        // Uses the same handle-slot pattern, with DataLib.TeeView as the target type.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (DataLib.TeeView)handle.Target;
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe DataLib.TeeView GetTeeView(pc* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (DataLib.TeeView)handle.Target;
    }
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe pc* SetTeeView(pc* d, DataLib.TeeView t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Target = t;
        return d;
    }
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeTeeView(pc* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Free();
        *(int*)d = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe pc* InitTeeViewHandle(pc* d)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)d = (int)handle.ToPointer();
        return d;
    }
    internal static unsafe void DestroyBuffer(fd* d)
    {
        jju((CBuffer*)d);
    }
    internal static unsafe void SetValveWrapperText(CValveView.CValveWrapper* d, sbyte* value)
    {
        // The wrapper holds two words, and SetValveWrapperObject leaves at most one of them
        // nonzero. When word 1 is set, the text lives at that object plus 152 plus 24; otherwise
        // it lives at word 0's object plus 112 plus 24. For example, a word 1 of 0x5000 gives
        // 0x50B0, computed in 32-bit unsigned arithmetic.
        uint element = (uint)*((int*)d + 1);
        uint data;
        if (element != 0u)
        {
            data = element + 152u;
        }
        else
        {
            data = (uint)(*(int*)d + 112);
        }
        ijm((ATL.al*)(data + 24u), value);
    }
    internal static unsafe sbyte* GetValveWrapperText(CValveView.CValveWrapper* d)
    {
        // Picks its base exactly as SetValveWrapperText does before the +24, and returns icp of
        // that base with 0.
        uint element = (uint)*((int*)d + 1);
        uint data;
        if (element != 0u)
        {
            data = element + 152u;
        }
        else
        {
            data = (uint)(*(int*)d + 112);
        }
        return icp((ATL.al*)data, 0);
    }
    internal static unsafe void SetValveWrapperName(CValveView.CValveWrapper* d, sbyte* value)
    {
        // The name is at byte offset 340 in a word-1 object, or at offset 48 in a word-0 object.
        uint element = (uint)*((int*)d + 1);
        if (element != 0u)
            ijm((ATL.al*)(element + 340u), value);
        else
            ijm((ATL.al*)(*(int*)d + 48), value);
    }
    internal static unsafe sbyte* GetValveWrapperName(CValveView.CValveWrapper* d)
    {
        uint element = (uint)*((int*)d + 1);
        uint data;
        if (element != 0u)
            data = element + 340u;
        else
            data = (uint)(*(int*)d + 48);
        return ijw((ATL.al*)data);
    }
    internal static unsafe void SetValveWrapperNote(CValveView.CValveWrapper* d, sbyte* value)
    {
        // The note is at byte offset 144 in a word-1 object, or at offset 52 in a word-0 object.
        uint element = (uint)*((int*)d + 1);
        if (element != 0u)
            ijm((ATL.al*)(element + 144u), value);
        else
            ijm((ATL.al*)(*(int*)d + 52), value);
    }
    internal static unsafe sbyte* GetValveWrapperNote(CValveView.CValveWrapper* d)
    {
        uint element = (uint)*((int*)d + 1);
        sbyte* result;

        // In the word-1 case the note comes from gse on the object address rather than from a
        // field offset.
        if (element != 0u)
            result = gse(element);
        else
            result = ijw((ATL.al*)(*(int*)d + 52));
        return result;
    }
    internal static unsafe CObject* CreateValveView()
    {
        bool constructed = false;
        // Uses the same construction pattern as the other view factories, with a 3704-byte block.
        CValveView* valve = (CValveView*)@new(3704u);
        CValveView* view;
        try
        {
            if (valve != null)
            {
                view = ConstructValveView(valve);
                constructed = true;
            }
            else
            {
                view = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), valve);
            }
        }
        return (CObject*)view;
    }
    internal static unsafe CRuntimeClass* GetValveViewBaseClass()
    {
        return gji();
    }
    internal static unsafe AFX_MSGMAP* GetValveViewMessageMap(CValveView* d)
    {
        return GetValveViewThisMessageMap();
    }
    internal static unsafe void SetValveWrapperObject(CValveView.CValveWrapper* d, int tag)
    {
        *((int*)d) = tag;
        *((int*)d + 1) = tag;
        if (tag != 0 && ObjectIsKindOf((CObject*)*((int*)d + 1), ing()) != 0)
            *((int*)d) = 0;
        else
            *((int*)d + 1) = 0;
    }
    internal static unsafe void OnValveObjectChanged(CValveView* d, CObject* pObject)
    {
        // The valve grid's handle slot sits at byte offset 3696. Only the row tagged with pObject
        // is repainted, and objects with no row are ignored.
        pn* valveView = (pn*)((byte*)d + 3696);
        DataGridViewRow row = GetValveViewTarget(valveView).GetRowWithTag(pObject);
        if (row != null)
            GetValveViewTarget(valveView).InvalidateRow(row.Index);
    }
    internal static unsafe void OnValveAdded(CValveView* d, CNode* sender, CExtraData* pData)
    {
        // Only extra data that passes ObjectIsKindOf with jcd() adds a row here or removes one in
        // OnValveDeleted; other kinds leave the grid unchanged.
        if (ObjectIsKindOf((CObject*)pData, jcd()) != 0)
            GetValveViewTarget((pn*)((byte*)d + 3696)).AddRow(pData);
    }
    internal static unsafe void OnValveDeleted(CValveView* d, CNode* sender, CExtraData* pData)
    {
        if (ObjectIsKindOf((CObject*)pData, jcd()) != 0)
            GetValveViewTarget((pn*)((byte*)d + 3696)).DeleteRowWithTag(pData);
    }
    internal static unsafe CValveDescriptor* InitValveDescriptor(CValveDescriptor* d)
    {
        *((double*)d + 1) = 0.0;
        *((double*)d + 2) = 0.0;
        *((double*)d + 3) = 0.0;
        *((double*)d + 4) = 0.0;
        *((double*)d + 5) = 0.0;
        *((double*)d + 6) = 0.0;
        return d;
    }
    internal static unsafe void DestroyLabelMap(pk* d)
    {
        // Treats the object as a CMapLabelToObj and passes it to jkq.
        jkq((CMapLabelToObj*)d);
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe DataGridViewCell GetGridCell(pm* d)
    {
        // Uses the same handle read as the other slots, with DataGridViewCell as the target type.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (DataGridViewCell)handle.Target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeGridCell(pm* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Free();
        *(int*)d = 0;
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe DataLib.ValveView GetValveViewTarget(pn* d)
    {
        // Uses the same handle-slot pattern, with DataLib.ValveView as the target type.
        // OnValveObjectChanged, OnValveAdded and OnValveDeleted read this slot.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (DataLib.ValveView)handle.Target;
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe DataLib.ValveView GetValveView(pn* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (DataLib.ValveView)handle.Target;
    }
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe pn* SetValveView(pn* d, DataLib.ValveView t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Target = t;
        return d;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeValveView(pn* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Free();
        *(int*)d = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe pn* InitValveViewHandle(pn* d)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)d = (int)handle.ToPointer();
        return d;
    }
    internal static unsafe CValveView.delegate_proxy_type GetValveViewDelegate(msclr.delegate_map.@internal.po* d, CValveView* pNativeTarget)
    {
        // Uses the same lazy proxy creation as the other delegate getters: the slot is 4 bytes
        // into d, and the first proxy stored is returned from then on.
        pp* proxyHandle = (pp*)((byte*)d + 4);
        if (GetValveViewProxy(proxyHandle) == null)
            SetValveViewProxy(proxyHandle, new CValveView.delegate_proxy_type(pNativeTarget));
        return GetValveViewProxy(proxyHandle);
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe CValveView.delegate_proxy_type GetValveViewProxyTarget(pp* d)
    {
        // Uses the same handle-slot pattern, for the valve view proxy type.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (CValveView.delegate_proxy_type)handle.Target;
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe CValveView.delegate_proxy_type GetValveViewProxy(pp* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (CValveView.delegate_proxy_type)handle.Target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe pp* SetValveViewProxy(pp* d, CValveView.delegate_proxy_type t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Target = t;
        return d;
    }
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeValveViewProxy(pp* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Free();
        *(int*)d = 0;
    }
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe pp* InitValveViewProxy(pp* d)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)d = (int)handle.ToPointer();
        return d;
    }
    internal static unsafe int IsNodeEventTarget(CNodeStaticEvents.pj* d, void* p)
    {
        int result;

        if (*((void**)d + 2) != p)
            result = 0;
        else
            result = 1;
        return result;
    }
    internal static unsafe int IsNodeEventTarget(CNodeStaticEvents.pi* d, void* p)
    {
        int result;

        if (*((void**)d + 2) != p)
            result = 0;
        else
            result = 1;
        return result;
    }
    internal static unsafe int IsNodeEventTarget(CNodeStaticEvents.ph* d, void* p)
    {
        int result;

        if (*((void**)d + 2) != p)
            result = 0;
        else
            result = 1;
        return result;
    }
    internal static unsafe CRuntimeClass* GetWeightViewBaseClass()
    {
        // Returns the gji() base class, the same one the other view classes report.
        return gji();
    }
    internal static unsafe void InvokeExtraDataViewBase(CWeightView* d)
    {
        // Both overloads destroy the object at the managed extra data view level.
        DestroyManagedExtraDataView((CManagedExtraDataView*)d);
    }
    internal static unsafe void InvokeExtraDataViewBase(pr* d)
    {
        DestroyManagedExtraDataView((CManagedExtraDataView*)d);
    }
    internal static unsafe void OnWeightCellValueNeeded(CWeightView* d, object sender, DataGridViewCellValueEventArgs e)
    {
        // A null weight from ifw leaves e.Value unset. Column 1 boxes the float at word 34 (byte
        // offset 136), columns 2 to 4 box doubles, and every other column goes to the base
        // handler.
        CWeight* weight = ifw((pr*)d, e);
        if (weight != null)
        {
            switch (e.ColumnIndex)
            {
                case 1:
                    e.Value = *((float*)weight + 34);
                    break;
                case 2:
                case 3:
                case 4:
                    // The offset is 112 + 8 × (column − 2). Column 2 reads offset 112, column 3
                    // reads 120 and column 4 reads 128, ending just before the float at 136.
                    e.Value = *(double*)((byte*)weight + 8 * (e.ColumnIndex - 2) + 112);
                    break;
                default:
                    ManagedExtraDataViewOnCellValueNeeded((CManagedExtraDataView*)d, sender, e);
                    break;
            }
        }
    }
}
