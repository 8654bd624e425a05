/*
 * Helpers over native objects reached by raw byte offsets: a growable array of 12-byte records
 * with its archive serializer and checked copy, event wiring and GCHandle roots for managed
 * extra-data, support and material views, and direct field access on materials and diagrams. Each
 * managed object a native view holds sits in a 4-byte slot storing a GCHandle, which the matching
 * Init method must allocate before any Get or Set reads it. GetExtraDataViewProxy and
 * GetSupportViewProxy create their proxy only on first request, so every handler subscribed
 * through one map shares one proxy. Array growth copies through CopyMemoryChecked and
 * AfxCrtErrorCheck, so a failed copy throws before the old block reaches ijt.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module1
{
    /// <summary>
    /// Resizes an array whose header keeps the data pointer at offset 4, the count at 8, the
    /// capacity at 12 and the grow step at 16; new slots are always zeroed, while shrinking inside
    /// capacity only lowers the count and leaves old slots in memory.
    /// </summary>
    internal static void TeeWrapperArraySetSize(lk* array, int nNewSize, int nGrowBy)
    {
        // Each element is three ints, so every byte size below is count times 12.
        const int ElementSize = 12;
        byte* fields = (byte*)array;
        byte** data = (byte**)(fields + 4);
        int* size = (int*)(fields + 8);
        int* maxSize = (int*)(fields + 12);
        int* growBy = (int*)(fields + 16);

        // A negative size is rejected before any field changes.
        if (nNewSize < 0)
            AfxThrowInvalidArgException();
        // A negative nGrowBy keeps the stored grow step; zero or more replaces it and affects this
        // call's allocation.
        if (nGrowBy >= 0)
            *growBy = nGrowBy;

        // Size zero passes the block to ijt and resets count and capacity, so the next nonzero
        // call takes the fresh-allocation branch.
        if (nNewSize == 0)
        {
            if (*data != null)
            {
                ijt(*data);
                *data = null;
            }
            *maxSize = 0;
            *size = 0;
            return;
        }

        // First allocation reserves at least the grow step: nNewSize 3 with grow step 10 gives
        // capacity 10 and count 3.
        if (*data == null)
        {
            // The byte size is computed from this slot count, not from nNewSize, so the whole
            // reserved block is cleared.
            int allocated = Math.Max(nNewSize, *growBy);
            uint bytes = (uint)(allocated * ElementSize);
            *data = (byte*)ilm(bytes);
            memset(*data, 0, bytes);
            for (int i = 0; i < nNewSize; i++)
            {
                int* element = (int*)(*data + i * ElementSize);
                element[0] = 0;
                element[1] = 0;
                element[2] = 0;
            }
            *size = nNewSize;
            *maxSize = allocated;
            return;
        }

        // When the new size fits the current capacity, no memory moves; only the slots between the
        // old and new count are cleared.
        int oldSize = *size;
        if (nNewSize <= *maxSize)
        {
            if (nNewSize > oldSize)
            {
                memset(*data + oldSize * ElementSize, 0, (uint)((nNewSize - oldSize) * ElementSize));
                for (int i = 0; i < nNewSize - oldSize; i++)
                {
                    int* element = (int*)(*data + (oldSize + i) * ElementSize);
                    element[0] = 0;
                    element[1] = 0;
                    element[2] = 0;
                }
            }
            *size = nNewSize;
            return;
        }

        // A zero grow step becomes one eighth of the current count, clamped to 4..1024: count 100
        // gives 12, count 20 gives 4, count 20000 gives 1024.
        int grow = *growBy;
        if (grow == 0)
            grow = Math.Min(Math.Max(oldSize / 8, 4), 1024);
        // Capacity grows by at least that step: capacity 100, step 12 and nNewSize 101 give a new
        // capacity of 112, while nNewSize 500 gives 500.
        int newMax = Math.Max(nNewSize, *maxSize + grow);
        // A sum that wrapped below the old capacity is treated as invalid input.
        if (newMax < *maxSize)
            AfxThrowInvalidArgException();

        uint newBytes = (uint)(newMax * ElementSize);
        byte* newData = (byte*)ilm(newBytes);
        // Existing records are copied before anything else changes; a nonzero error throws here,
        // leaving the array's fields as they were.
        AfxCrtErrorCheck(CopyMemoryChecked(newData, newBytes, *data, (uint)(oldSize * ElementSize)));
        // Only the slots past the old count are cleared; the copied records keep their values.
        memset(newData + oldSize * ElementSize, 0, (uint)((nNewSize - oldSize) * ElementSize));
        for (int i = 0; i < nNewSize - oldSize; i++)
        {
            int* element = (int*)(newData + (oldSize + i) * ElementSize);
            element[0] = 0;
            element[1] = 0;
            element[2] = 0;
        }
        // The old block goes to ijt only after the copy succeeded, then the header takes the new
        // pointer, count and capacity together.
        ijt(*data);
        *data = newData;
        *size = nNewSize;
        *maxSize = newMax;
    }

    /// <summary>
    /// Reads or writes nCount 12-byte records as raw bytes in chunks, so no single transfer's byte
    /// count exceeds what fits in a signed 32-bit size.
    /// </summary>
    internal static void SerializeTeeWrappers(CArchive* ar, CTeeWrapper* pElements, int nCount)
    {
        // 178956970 records times 12 is 2,147,483,640 bytes, the largest multiple of 12 below the
        // signed 32-bit maximum.
        const uint MaxChunk = 178956970u;
        // A null buffer is accepted only with a zero count, in which case the loop does nothing.
        if (nCount != 0 && pElements == null)
            AfxThrowInvalidArgException();

        // Bit 0 of the int at offset 24 of the archive chooses the direction: set means loading
        // through itm, clear means storing through itn.
        bool loading = (*(int*)((byte*)ar + 24) & 1) != 0;
        byte* current = (byte*)pElements;
        uint remaining = (uint)nCount;
        while (remaining > 0u)
        {
            uint chunk = remaining >= MaxChunk ? MaxChunk : remaining;
            uint bytes = chunk * 12u;
            if (loading)
            {
                // A short read of any chunk throws and stops the loop, so the records from that
                // chunk onward may be partly filled.
                if (itm(ar, current, bytes) != bytes)
                {
                    AfxThrowArchiveException(3, 0);
                    return;
                }
            }
            else
            {
                itn(ar, current, bytes);
            }
            // Both the remaining count and the buffer pointer advance by the chunk just moved, so
            // the next pass continues directly after it.
            remaining -= chunk;
            current += bytes;
        }
    }

    /// <summary>
    /// Returns 1 when p, taken as an int, equals the int at offset 8 of the handler, else 0; the
    /// Lt, Ls, Lz and Ly variants below compare the same way.
    /// </summary>
    internal static int IsNodeHandlerKuTarget(CNodeStaticEvents.ku* handler, void* p)
    {
        return (int)p == *(int*)((byte*)handler + 8) ? 1 : 0;
    }

    internal static void OnDropFilesDefault(CWnd* window, HDROP__* hDropInfo)
    {
        // hDropInfo is not used; the call goes to ivk with the window alone.
        ivk(window);
    }

    /// <summary>
    /// Copies _SourceSize bytes into a buffer of _DestinationSize bytes, returning 0 on success or
    /// an errno value; on failure with a usable destination, the destination is zeroed first.
    /// </summary>
    internal static int CopyMemoryChecked(void* _Destination, uint _DestinationSize, void* _Source, uint _SourceSize)
    {
        const int EINVAL = 22;
        const int ERANGE = 34;
        // A zero-length copy succeeds at once, even with null pointers.
        if (_SourceSize == 0u)
            return 0;
        if (_Destination == null)
        {
            *_errno() = EINVAL;
            _invalid_parameter_noinfo();
            return EINVAL;
        }
        // The copy runs only when the source is present and fits: copying 12 bytes into a 24-byte
        // buffer returns 0, copying 36 into 24 falls through to the error path.
        if (_Source != null && _DestinationSize >= _SourceSize)
        {
            memcpy(_Destination, _Source, _SourceSize);
            return 0;
        }
        // From here the copy has failed, so the whole destination is cleared before the error is
        // reported.
        memset(_Destination, 0, _DestinationSize);
        if (_Source == null)
        {
            *_errno() = EINVAL;
            _invalid_parameter_noinfo();
            return EINVAL;
        }
        if (_DestinationSize < _SourceSize)
        {
            *_errno() = ERANGE;
            _invalid_parameter_noinfo();
            return ERANGE;
        }
        return EINVAL;
    }

    /// <summary>
    /// Maps a CRT error code to an exception: 0 and 80 pass through, 12 throws a memory exception
    /// and any other value throws an invalid-argument exception; the code is returned only when
    /// nothing was thrown.
    /// </summary>
    internal static int AfxCrtErrorCheck(int error)
    {
        switch (error)
        {
            case 0:
            case 80:
                break;
            case 12:
                AfxThrowMemoryException();
                break;
            default:
                AfxThrowInvalidArgException();
                break;
        }
        return error;
    }

    internal static void InstallExtraDataViewHandlers(CManagedExtraDataView* extraDataView, DataLib.ExtraDataView view)
    {
        // The handler map sits at offset 296 of the native view; each subscription below asks the
        // same map for its proxy, so all nine handlers share one proxy object.
        var handlers = (msclr.delegate_map.@internal.hs*)((byte*)extraDataView + 296);
        view.ExtraDataViewRowPrePaint += new EventHandler<DataLib.ExtraDataViewRowPrePaintEventArgs>(GetExtraDataViewProxy(handlers, extraDataView).OnRowPrePaint);
        view.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(GetExtraDataViewProxy(handlers, extraDataView).OnUserAddedRow);
        view.Properties += new System.Windows.Forms.DataGridViewCellValueEventHandler(GetExtraDataViewProxy(handlers, extraDataView).OnProperties);
        view.CurrentRowChanged += new DataLib.GridViewCtrlRowEventHandler(GetExtraDataViewProxy(handlers, extraDataView).OnCurrentRowChanged);
        view.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(GetExtraDataViewProxy(handlers, extraDataView).OnUserDeletingRow);
        view.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(GetExtraDataViewProxy(handlers, extraDataView).OnCellValidating);
        view.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(GetExtraDataViewProxy(handlers, extraDataView).OnCellValueNeeded);
        view.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(GetExtraDataViewProxy(handlers, extraDataView).OnCellValuePushed);
        view.RowHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(GetExtraDataViewProxy(handlers, extraDataView).OnRowHeaderMouseDoubleClick);
    }

    internal static void InstallExtraDataViewHandlers(CManagedExtraDataView* extraDataView)
    {
        // The managed view is read from the GCHandle slot at offset 304, which must already be
        // initialized.
        InstallExtraDataViewHandlers(extraDataView, GetExtraDataViewRootTarget((hr*)((byte*)extraDataView + 304)));
    }

    internal static DataLib.ExtraDataView GetExtraDataView(CManagedExtraDataView* extraDataView)
    {
        return GetExtraDataViewRootTarget((hr*)((byte*)extraDataView + 304));
    }

    internal static void ShowExtraDataObject(CManagedExtraDataView* extraDataView, int bShow)
    {
        // The object id at offset 320 is shown only when it is nonzero, bShow is nonzero and the
        // mask from jdk() shares no bit with the int at offset 316; with bShow zero nothing
        // happens.
        int objectId = *(int*)((byte*)extraDataView + 320);
        if (objectId != 0 && bShow != 0 && ((int)jdk() & *(int*)((byte*)extraDataView + 316)) == 0)
        {
            // The target for jdj is obtained from jbv with the int at offset 128 and the result of
            // jbu.
            jdj((CPipe3DXView*)jbv(*(int*)((byte*)extraDataView + 128), jbu()), (uint)objectId, CPipe3DXView.SHOWFLAG.Show);
        }
    }

    internal static void OnExtraDataChanged(CManagedExtraDataView* extraDataView, CExtraData* pExtraData)
    {
    }

    internal static CRuntimeClass* GetExtraDataRuntimeClass(CManagedExtraDataView* extraDataView, object argument)
    {
        // The argument is ignored; the pointer stored at offset 312 is returned as is.
        return *(CRuntimeClass**)((byte*)extraDataView + 312);
    }

    internal static AFX_MSGMAP* GetExtraDataViewMessageMap(CManagedExtraDataView* extraDataView)
    {
        // Ignores the view pointer and returns the shared message map for the class.
        return GetExtraDataViewThisMessageMap();
    }

    [SecuritySafeCritical]
    internal static DataLib.ExtraDataView GetExtraDataViewRootValue(hr* d)
    {
        // The slot holds a GCHandle as a 4-byte int; the target is cast to ExtraDataView, so a
        // null target comes back as null and a target of another type throws.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (DataLib.ExtraDataView)handle.Target;
    }

    [SecuritySafeCritical]
    internal static DataLib.ExtraDataView GetExtraDataViewRootTarget(hr* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (DataLib.ExtraDataView)handle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static hr* SetExtraDataViewRoot(hr* d, DataLib.ExtraDataView t)
    {
        // Replaces the target of the existing handle instead of allocating a new one, so the slot
        // value stays the same and every reader sees t.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Target = t;
        return d;
    }

    internal static hr* InitExtraDataViewRoot(hr* d, hr* r)
    {
        // Allocates a second handle to the same target as r, so d and r hold separate handles that
        // share one object.
        GCHandle source = GCHandle.FromIntPtr(new IntPtr(*(int*)r));
        IntPtr copy = GCHandle.ToIntPtr(GCHandle.Alloc(source.Target));
        *(int*)d = copy.ToInt32();
        return d;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static hr* InitExtraDataViewRoot(hr* d)
    {
        // Allocates a handle with a null target so later Get and Set calls on this slot find a
        // valid handle.
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)d = handle.ToInt32();
        return d;
    }

    /// <summary>
    /// Lazily creates the proxy: the first call for a map stores a new proxy bound to pNativeTarget
    /// in the GCHandle slot at offset 4 of the map, and every later call returns that same proxy,
    /// ignoring the target passed then.
    /// </summary>
    internal static CManagedExtraDataView.delegate_proxy_type GetExtraDataViewProxy(msclr.delegate_map.@internal.hs* map, CManagedExtraDataView* pNativeTarget)
    {
        hv* proxyRoot = (hv*)((byte*)map + 4);
        if (GetExtraDataViewProxyRoot(proxyRoot) == null)
            SetExtraDataViewProxyRoot(proxyRoot, new CManagedExtraDataView.delegate_proxy_type(pNativeTarget));
        // The result is read back from the slot, so the caller gets the stored proxy rather than a
        // local reference.
        return GetExtraDataViewProxyRoot(proxyRoot);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static hv* SetExtraDataViewProxyRoot(hv* d, CManagedExtraDataView.delegate_proxy_type t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Target = t;
        return d;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static hv* InitExtraDataViewProxyRoot(hv* d)
    {
        // As for the view root, a null-target handle is allocated so the proxy getter's first
        // check finds null and creates the proxy.
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)d = handle.ToInt32();
        return d;
    }

    internal static int IsNodeHandlerLtTarget(CNodeStaticEvents.lt* handler, void* p)
    {
        return (int)p == *(int*)((byte*)handler + 8) ? 1 : 0;
    }

    internal static int IsNodeHandlerLsTarget(CNodeStaticEvents.ls* handler, void* p)
    {
        return (int)p == *(int*)((byte*)handler + 8) ? 1 : 0;
    }

    internal static AFX_MSGMAP* GetSupportViewMessageMap(CManagedSupportView* supportView)
    {
        // Ignores the view pointer and returns the shared message map for the class.
        return GetSupportViewThisMessageMap();
    }

    internal static void OnSupportPipelineObjectAdded(CManagedSupportView* supportView, CPipelineBase* pipeline, CObjectEventArgs* e)
    {
        // The event fires only when bit 0 of the int at offset 348 is set.
        if ((*(int*)((byte*)supportView + 348) & 1) != 0)
        {
            // The delegate in the slot at offset 344 is invoked with one more than the value ixd
            // returns for the main pipeline: a result of 4 sends 5.
            GetModeCountChanged((ho*)((byte*)supportView + 344)).Invoke(new DataLib.ModeCountChangedEventArgs(ixd((CPipelineBase*)GetMainPipeline()) + 1));
        }
    }

    /// <summary>
    /// Rebuilds the movements grid for a support base; a null base returns early and leaves the
    /// grid and column visibility as they were.
    /// </summary>
    internal static void OnSupportBaseChanged(CManagedSupportView* supportView, CSupportBase* pSupportBase)
    {
        if (pSupportBase == null)
            return;

        byte* support = (byte*)pSupportBase;
        // The array is sized from the count at offset 124, while the loop below stops only at the
        // end of the list starting at offset 140, so that list must hold no more nodes than the
        // count.
        int[] movementIds = new int[*(int*)(support + 124)];
        int index = 0;
        if (*(int*)(support + 124) != 0)
        {
            CDispAssoc* assoc = *(CDispAssoc**)(support + 140);
            while (assoc != null)
            {
                // Each entry is the node's own address as an int, taken in list order; the next
                // node is read from offset 16.
                movementIds[index] = (int)assoc;
                index++;
                assoc = *(CDispAssoc**)((byte*)assoc + 16);
            }
        }

        DataLib.MovementsView movementsView = GetMovementsViewRoot((hp*)((byte*)supportView + 340));
        // The grid is filled from the managed movements view in slot 340 and the collected ids,
        // before column visibility is set.
        WinFormsViewGetGridViewControl((CDDEWinFormsView*)supportView).PopulateGridViewData(movementsView, movementIds);

        // Only the low two bits of the int at offset 148 matter: bit 0 shows columns 1 to 3, bit 1
        // shows columns 4 to 6, and column 0 is never changed.
        uint flags = (uint)(*(int*)(support + 148) & 3);
        bool firstGroupVisible = (flags & 1u) != 0;
        // With flags 2, columns 1 to 3 are hidden and columns 4 to 6 shown; the grid needs at
        // least seven columns.
        for (int column = 1; column < 4; column++)
            GetMovementsViewRoot((hp*)((byte*)supportView + 340)).Columns[column].Visible = firstGroupVisible;

        bool secondGroupVisible = (flags & 2u) != 0;
        for (int column = 4; column < 7; column++)
            GetMovementsViewRoot((hp*)((byte*)supportView + 340)).Columns[column].Visible = secondGroupVisible;
    }

    [SecuritySafeCritical]
    internal static DataLib.MovementsView GetMovementsViewRoot(hp* d)
    {
        // Reads the MovementsView target of the handle slot; the slot must have been set up by
        // InitMovementsViewRoot.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (DataLib.MovementsView)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static hp* SetMovementsViewRoot(hp* d, DataLib.MovementsView t)
    {
        // Replaces the handle's target in place, so the slot value does not change.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Target = t;
        return d;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static hp* InitMovementsViewRoot(hp* d)
    {
        // Allocates a null-target handle for the slot so the getter returns null until a view is
        // set.
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)d = handle.ToInt32();
        return d;
    }

    /// <summary>
    /// Same lazy pattern as GetExtraDataViewProxy: gdj reads the proxy from the slot at offset 4 of
    /// the map, a proxy for pNativeTarget is stored only while it is null, and the stored proxy is
    /// returned.
    /// </summary>
    internal static CManagedSupportView.delegate_proxy_type GetSupportViewProxy(msclr.delegate_map.@internal.hq* map, CManagedSupportView* pNativeTarget)
    {
        hu* proxyRoot = (hu*)((byte*)map + 4);
        if (gdj(proxyRoot) == null)
            SetSupportViewProxyRoot(proxyRoot, new CManagedSupportView.delegate_proxy_type(pNativeTarget));
        return gdj(proxyRoot);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static hu* SetSupportViewProxyRoot(hu* d, CManagedSupportView.delegate_proxy_type t)
    {
        // Replaces the handle's target in place; the slot keeps its value.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Target = t;
        return d;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static hu* InitSupportViewProxyRoot(hu* d)
    {
        // A null-target handle makes the first gdj call return null, which triggers proxy
        // creation.
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)d = handle.ToInt32();
        return d;
    }

    internal static int IsPipelineHandlerLzTarget(CPipelineBase.lz* handler, void* p)
    {
        return (int)p == *(int*)((byte*)handler + 8) ? 1 : 0;
    }

    internal static int IsPipelineHandlerLyTarget(CPipelineBase.ly* handler, void* p)
    {
        return (int)p == *(int*)((byte*)handler + 8) ? 1 : 0;
    }

    internal static float* DiagramGetPtrAt(CDiagram* diagram, int nIndex)
    {
        // Element nIndex of the member at offset 4, through gil; DiagramGetValPtrAt does the same
        // on the member at offset 24.
        return gil((dn*)((byte*)diagram + 4), nIndex);
    }

    internal static float* DiagramGetValPtrAt(CDiagram* diagram, int nIndex)
    {
        return gil((dn*)((byte*)diagram + 24), nIndex);
    }

    internal static void DiagramExCallBase(CDiagramEx* diagram)
    {
        // Passes the diagram to jeg as its CDiagram base.
        jeg((CDiagram*)diagram);
    }

    internal static CStressCycleDiagram* MaterialGetStressCycleDiagram(CMaterial* material)
    {
        // Returns the raw pointer at offset 424 with no check, so it may be null.
        return *(CStressCycleDiagram**)((byte*)material + 424);
    }

    internal static void MaterialSetStressCycleDiagram(CMaterial* material, CStressCycleDiagram* pSCD)
    {
        // Setting goes through jef with the material, the new object and the address of its slot
        // at 424, rather than writing the slot directly; the second diagram (428) and creep (432)
        // setters work the same way.
        jef(material, (CLabeledObject*)pSCD, (CLabeledObject**)((byte*)material + 424));
    }

    internal static CStressCycleDiagram* MaterialGetSecondStressCycleDiagram(CMaterial* material)
    {
        return *(CStressCycleDiagram**)((byte*)material + 428);
    }

    internal static void MaterialSetSecondStressCycleDiagram(CMaterial* material, CStressCycleDiagram* pSCD)
    {
        jef(material, (CLabeledObject*)pSCD, (CLabeledObject**)((byte*)material + 428));
    }

    internal static CCreep* MaterialGetCreep(CMaterial* material)
    {
        return *(CCreep**)((byte*)material + 432);
    }

    internal static void MaterialSetCreep(CMaterial* material, CCreep* pCreep)
    {
        jef(material, (CLabeledObject*)pCreep, (CLabeledObject**)((byte*)material + 432));
    }

    internal static float MaterialGetDensity(CMaterial* material)
    {
        // The scalar material fields below are raw floats at fixed offsets (density 416, Mu 420, M
        // 440, N 444, coefficient 448); setters store values without validation.
        return *(float*)((byte*)material + 416);
    }

    internal static float MaterialGetM(CMaterial* material)
    {
        return *(float*)((byte*)material + 440);
    }

    internal static float MaterialGetN(CMaterial* material)
    {
        return *(float*)((byte*)material + 444);
    }

    internal static void MaterialSetM(CMaterial* material, float m)
    {
        *(float*)((byte*)material + 440) = m;
    }

    internal static void MaterialSetN(CMaterial* material, float n)
    {
        *(float*)((byte*)material + 444) = n;
    }

    internal static void MaterialSetDensity(CMaterial* material, float fltDen)
    {
        *(float*)((byte*)material + 416) = fltDen;
    }

    internal static float MaterialGetMu(CMaterial* material)
    {
        return *(float*)((byte*)material + 420);
    }

    internal static void MaterialSetMu(CMaterial* material, float fltMu)
    {
        *(float*)((byte*)material + 420) = fltMu;
    }

    internal static float MaterialGetCoefficient(CMaterial* material)
    {
        return *(float*)((byte*)material + 448);
    }

    internal static void MaterialSetCoefficient(CMaterial* material, float coefficient)
    {
        *(float*)((byte*)material + 448) = coefficient;
    }

    internal static void MaterialSetAvailability(CMaterial* material, int value)
    {
        *(int*)((byte*)material + 452) = value;
    }

    internal static int MaterialGetAvailability(CMaterial* material)
    {
        return *(int*)((byte*)material + 452);
    }

    internal static DataLib.MaterialViewControl GetMaterialViewControl(CMatView* matView)
    {
        // The control site sits at offset 260; with no site the method returns null.
        Microsoft.VisualC.MFC.CWinFormsControlSite* site = *(Microsoft.VisualC.MFC.CWinFormsControlSite**)((byte*)matView + 260);
        System.Windows.Forms.Control control = null;
        if (site != null)
            control = GetSiteControl(site);
        // The explicit cast throws if the site hosts a control of another type, while null passes
        // through.
        return (DataLib.MaterialViewControl)control;
    }

    internal static CObject* CreateMatViewObject()
    {
        // Reserves 3696 bytes and constructs the view in them; a null allocation yields null
        // without running the constructor.
        CMatView* memory = (CMatView*)@new(3696u);
        bool constructed = false;
        CMatView* matView;
        try
        {
            matView = memory != null ? ConstructMatView(memory) : null;
            constructed = true;
        }
        finally
        {
            // The constructed flag is set only after the constructor returns, so when it throws,
            // the memory goes to ___CxxCallUnwindDelDtor with OperatorDelete before the exception
            // continues.
            if (!constructed)
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), memory);
        }
        return (CObject*)matView;
    }

    internal static CRuntimeClass* GetMatViewRuntimeClass()
    {
        return gji();
    }

    internal static int CreateMatView(CMatView* matView, sbyte* lpszClassName, sbyte* lpszWindowName, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, uint nID, CCreateContext* pContext)
    {
        // Returns 0 if either the WinForms view or the toolbar at offset 304 (id 170) fails to
        // create; because of the short-circuit, the toolbar is not attempted when the view fails.
        if (WinFormsViewCreate((CDDEWinFormsView*)matView, lpszClassName, lpszWindowName, dwStyle, rect, pParentWnd, nID, pContext) == 0
            || PaneToolBarCreate((CPaneToolBar*)((byte*)matView + 304), (CWnd*)matView, 170u) == 0)
        {
            return 0;
        }

        // Handler map at offset 296; the control is fetched again for each subscription, so its
        // site must hold a MaterialViewControl once creation has succeeded.
        var handlers = (msclr.delegate_map.@internal.mi*)((byte*)matView + 296);
        GetMaterialViewControl(matView).MaterialValueNeeded += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnMaterialValueNeeded);
        GetMaterialViewControl(matView).EditMaterialCurve += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnEditMaterialCurve);
        GetMaterialViewControl(matView).MaterialValuePushed += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnMaterialValuePushed);
        GetMaterialViewControl(matView).MaterialDeleting += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnMaterialDeleting);
        GetMaterialViewControl(matView).MaterialAdded += new System.Windows.Forms.DataGridViewRowEventHandler(GetMatViewProxy(handlers, matView).OnMaterialAdded);
        GetMaterialViewControl(matView).CurrentMaterialChanged += new EventHandler(GetMatViewProxy(handlers, matView).OnCurrentMaterialChanged);
        GetMaterialViewControl(matView).TEValueNeeded += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTEValueNeeded);
        GetMaterialViewControl(matView).TAValueNeeded += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTAValueNeeded);
        GetMaterialViewControl(matView).TSuSyValueNeeded += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTSuSyValueNeeded);
        GetMaterialViewControl(matView).TSaTauValueNeeded += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTSaTauValueNeeded);
        GetMaterialViewControl(matView).TSaValueNeeded += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTSaValueNeeded);
        GetMaterialViewControl(matView).TSolValueNeeded += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTSolValueNeeded);
        GetMaterialViewControl(matView).TZValueNeeded += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTZValueNeeded);
        GetMaterialViewControl(matView).TStValueNeeded += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTStValueNeeded);
        GetMaterialViewControl(matView).TWeldValueNeeded += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTWeldValueNeeded);
        GetMaterialViewControl(matView).TSrTauValueNeeded += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTSrTauValueNeeded);
        GetMaterialViewControl(matView).TERowAdded += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTERowAdded);
        GetMaterialViewControl(matView).TARowAdded += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTARowAdded);
        GetMaterialViewControl(matView).TSuSyRowAdded += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTSuSyRowAdded);
        GetMaterialViewControl(matView).TSaRowAdded += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTSaRowAdded);
        GetMaterialViewControl(matView).TZRowAdded += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTZRowAdded);
        GetMaterialViewControl(matView).TSolRowAdded += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTSolRowAdded);
        GetMaterialViewControl(matView).TStRowAdded += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTStRowAdded);
        GetMaterialViewControl(matView).TWeldRowAdded += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTWeldRowAdded);
        GetMaterialViewControl(matView).TSaTauBeginEdit += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTSaTauBeginEdit);
        GetMaterialViewControl(matView).TSrTauBeginEdit += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTSrTauBeginEdit);
        GetMaterialViewControl(matView).AddNewSaTauDiagram += new EventHandler(GetMatViewProxy(handlers, matView).OnAddNewSaTauDiagram);
        GetMaterialViewControl(matView).AddNewSrTauDiagram += new EventHandler(GetMatViewProxy(handlers, matView).OnAddNewSrTauDiagram);
        GetMaterialViewControl(matView).TSaTauDeleting += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTSaTauDeleting);
        GetMaterialViewControl(matView).TSrTauDeleting += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTSrTauDeleting);
        GetMaterialViewControl(matView).TERowDeleted += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTERowDeleted);
        GetMaterialViewControl(matView).TARowDeleted += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTARowDeleted);
        GetMaterialViewControl(matView).SuSyRowDeleted += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnSuSyRowDeleted);
        GetMaterialViewControl(matView).TSaRowDeleted += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTSaRowDeleted);
        GetMaterialViewControl(matView).TStRowDeleted += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTStRowDeleted);
        GetMaterialViewControl(matView).TZRowDeleted += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTZRowDeleted);
        GetMaterialViewControl(matView).TSolRowDeleted += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTSolRowDeleted);
        GetMaterialViewControl(matView).TWeldRowDeleted += new DataLib.GridViewCtrlRowEventHandler(GetMatViewProxy(handlers, matView).OnTWeldRowDeleted);
        GetMaterialViewControl(matView).TEValuePushed += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTEValuePushed);
        GetMaterialViewControl(matView).TAValuePushed += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTAValuePushed);
        GetMaterialViewControl(matView).SuSyValuePushed += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnSuSyValuePushed);
        GetMaterialViewControl(matView).TSaValuePushed += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTSaValuePushed);
        GetMaterialViewControl(matView).TStValuePushed += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTStValuePushed);
        GetMaterialViewControl(matView).TSolValuePushed += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTSolValuePushed);
        GetMaterialViewControl(matView).TZValuePushed += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTZValuePushed);
        GetMaterialViewControl(matView).TWeldValuePushed += new DataLib.GridViewCtrlCellValueEventHandler(GetMatViewProxy(handlers, matView).OnTWeldValuePushed);
        // 1 reports that both windows were created and all handlers were subscribed.
        return 1;
    }

    internal static AFX_MSGMAP* GetMatViewMessageMap(CMatView* matView)
    {
        // Ignores the view pointer and returns the shared message map for the class.
        return GetMatViewThisMessageMap();
    }

    internal static void OnMatViewDraw(CMatView* matView)
    {
        // Passes the view to jed as a CView.
        jed((CView*)matView);
    }

    internal static void OnMatViewPipelineObjectDeleted(CMatView* matView, CPipelineBase* pipeline, CObjectEventArgs* e)
    {
        *(int*)((byte*)matView + 292) = 0;
        // The deleted object is the first pointer-sized field of the event arguments.
        CPLObject* deletedObject = *(CPLObject**)e;
        GetMaterialViewControl(matView).DeleteMaterial(deletedObject);
        *(int*)((byte*)matView + 292) = 1;
    }
}
