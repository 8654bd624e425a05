/*
 * Static helpers let managed code work on native window and dialog objects by reading and writing
 * fields at fixed byte offsets, and reach the Windows Forms grids hosted inside them. Most
 * handlers follow one path: read a control-site pointer from the object, turn it into a Control
 * through GetSiteControl, cast it to a grid type, then act on it. Managed references held by
 * native objects sit in GCHandle slots: *_Init allocates an empty handle, *_Assign retargets it,
 * *_Get reads it, and *_Free releases it, so Init comes first and Free last. Native combo boxes
 * are driven directly with SendMessageA.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Microsoft.VisualC.MFC;
using WinFormsExtension;
using msclr.delegate_map;

static unsafe partial class Module1
{
    /// <summary>
    /// Win32 combo box message IDs, sent through SendMessageA by the combo helpers and
    /// selection-change handlers below.
    /// </summary>
    private const uint CB_ADDSTRING = 0x0143;
    private const uint CB_GETCURSEL = 0x0147;
    private const uint CB_SELECTSTRING = 0x014D;
    /// <summary>
    /// Keyboard message and virtual-key codes tested by DpToLicadPage_PreTranslateMessage; KEY_D is
    /// the virtual-key code of the letter D.
    /// </summary>
    private const int WM_KEYDOWN = 0x0100;
    private const int VK_RETURN = 0x0D;
    private const int VK_SHIFT = 0x10;
    private const int VK_CONTROL = 0x11;
    private const int KEY_D = 0x44;
    /// <summary>
    /// Window style passed to flw when GridViewControl_Create creates the hosted grid.
    /// </summary>
    private const uint GRID_WINDOW_STYLE = 0x50010000;

    /// <summary>
    /// Reads the 32-bit int at the given byte offset and returns it as a pointer, so pointer fields
    /// are taken to be four bytes wide. For example, ReadPointer(d, 32) returns the int stored at
    /// d+32.
    /// </summary>
    private static void* ReadPointer(void* owner, int offset)
    {
        return (void*)*(int*)((byte*)owner + offset);
    }

    /// <summary>
    /// Looks up a dialog child by control ID through WndGetDlgItem and returns the window handle at
    /// offset 32 of the returned object, the same offset that Wnd_GetSafeHwnd reads.
    /// </summary>
    private static HWND__* GetItemHwnd(CWnd* parent, int id)
    {
        return (HWND__*)ReadPointer(WndGetDlgItem(parent, id), 32);
    }

    /// <summary>
    /// Returns the static grid flag as an integer boolean: 1 for true, 0 for false.
    /// </summary>
    internal static int GetEditOnCellDoubleClick()
    {
        return WinFormsExtension.DataGridViewBase.EditOnCellDoubleClick ? 1 : 0;
    }

    /// <summary>
    /// Any nonzero value turns the flag on and only 0 turns it off, so 2 and -1 both enable it.
    /// </summary>
    internal static void SetEditOnCellDoubleClick(int value)
    {
        WinFormsExtension.DataGridViewBase.EditOnCellDoubleClick = value != 0;
    }

    /// <summary>
    /// Builds a managed string from a null-terminated signed-byte buffer using the string(sbyte*)
    /// constructor, which decodes with the system's default ANSI code page.
    /// </summary>
    internal static string str_cast(sbyte* csz)
    {
        return new string(csz);
    }

    /// <summary>
    /// Destruction goes through WndDestruct on the same pointer viewed as a CWnd.
    /// </summary>
    internal static void DestructGridControl(cj* d)
    {
        WndDestruct((CWnd*)d);
    }

    internal static CRuntimeClass* GetControlRuntimeClass()
    {
        return ijr();
    }

    /// <summary>
    /// Stores the database in the GCHandle slot at offset 328, then sets bit 0 of the int at offset
    /// 188. The slot must already hold a live handle from DatabaseRoot_Init, because
    /// DatabaseRoot_Assign only retargets an existing handle.
    /// </summary>
    internal static void SupLoadsDialog_SetDatabase(CSupLoadsDialog* d, DataLib.DP5Database database)
    {
        DatabaseRoot_Assign((ck*)((byte*)d + 328), database);
        *(int*)((byte*)d + 188) |= 1;
    }

    /// <summary>
    /// Copies the strings at offsets 192 and 196 out to the caller's strings through ijm.
    /// SupLoadsDialog_SetTable writes the same two fields in the opposite direction.
    /// </summary>
    internal static void SupLoadsDialog_GetTable(CSupLoadsDialog* d, ATL.al* strTableName, ATL.al* strLabel)
    {
        ijm(strTableName, (ATL.al*)((byte*)d + 192));
        ijm(strLabel, (ATL.al*)((byte*)d + 196));
    }

    /// <summary>
    /// The field order matches SupLoadsDialog_GetTable: the table name goes to offset 192 and the
    /// label to offset 196.
    /// </summary>
    internal static void SupLoadsDialog_SetTable(CSupLoadsDialog* d, sbyte* pTableName, sbyte* pLabel)
    {
        ijm((ATL.al*)((byte*)d + 192), pTableName);
        ijm((ATL.al*)((byte*)d + 196), pLabel);
    }

    internal static AFX_MSGMAP* SupLoadsDialog_GetMessageMap(CSupLoadsDialog* d)
    {
        return SupLoadsDialog_GetThisMessageMap();
    }

    /// <summary>
    /// Calls fhy on the dialog and returns 1 in every case, so the help request always counts as
    /// handled.
    /// </summary>
    internal static int SupLoadsDialog_OnHelpInfo(CSupLoadsDialog* d, tagHELPINFO* pHelpInfo)
    {
        fhy(d);
        return 1;
    }

    /// <summary>
    /// Finds the row whose first-column value equals key and makes that row's first cell current.
    /// DataView.Find searches on the view's sort key, which is why the view is sorted first on the
    /// first column's DataPropertyName. Returns 1 when found and 0 otherwise. Example: key "A2" in
    /// sorted values A1, A2, A3 gives index 1, so row 1 becomes current.
    /// </summary>
    internal static int SupLoadsDialog_SelectKey(CSupLoadsDialog* d, sbyte* key)
    {
        CWinFormsControlSite* site = (CWinFormsControlSite*)ReadPointer(d, 316);
        WinFormsExtension.DataGridView grid = null;
        if (site != null)
            grid = (WinFormsExtension.DataGridView)GetSiteControl(site);

        DataView view = grid.DataTable.DefaultView;
        view.Sort = ((System.Windows.Forms.DataGridView)grid).Columns[0].DataPropertyName;
        int index = view.Find(new string(key));
        if (index >= 0)
        {
            System.Windows.Forms.DataGridView baseGrid = grid;
            baseGrid.CurrentCell = baseGrid.Rows[index].Cells[0];
        }
        return index >= 0 ? 1 : 0;
    }

    [SecuritySafeCritical]
    internal static DataLib.DP5Database DatabaseRoot_Get(ck* d)
    {
        // The int at d is a GCHandle value made by ToIntPtr. Its target is cast back to the
        // database type, so a null target yields null and a target of another type throws
        // InvalidCastException.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (DataLib.DP5Database)handle.Target;
    }

    [SecuritySafeCritical]
    internal static DataLib.DP5Database DatabaseRoot_GetConst(ck* d)
    {
        // Performs the same read as DatabaseRoot_Get.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (DataLib.DP5Database)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static ck* DatabaseRoot_Assign(ck* d, DataLib.DP5Database t)
    {
        // Retargets the existing handle instead of allocating a new one, so the stored int does
        // not change.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Target = t;
        return d;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void DatabaseRoot_Free(ck* d)
    {
        // Releases the handle and zeroes the slot. A zero int is not a valid handle, so the other
        // helpers here fail on this slot until DatabaseRoot_Init runs again.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Free();
        *(int*)d = 0;
    }

    /// <summary>
    /// Allocates a normal GCHandle with a null target and stores its IntPtr value as an int in the
    /// slot; this must run before Assign, Get or Free.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static ck* DatabaseRoot_Init(ck* d)
    {
        *(int*)d = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return d;
    }

    /// <summary>
    /// Returns the hosted grid from the site pointer at offset 116, or null when that pointer is 0.
    /// </summary>
    internal static WinFormsExtension.DataGridView GridControl_GetControl(cj* d)
    {
        CWinFormsControlSite* site = (CWinFormsControlSite*)ReadPointer(d, 116);
        WinFormsExtension.DataGridView grid = null;
        if (site != null)
            grid = (WinFormsExtension.DataGridView)GetSiteControl(site);
        return grid;
    }

    [SecuritySafeCritical]
    internal static CWinFormsEventsHelper EventsHelperRoot_Get(cm* d)
    {
        // Reads the events helper from its GCHandle slot, using the same scheme as the database
        // slot.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (CWinFormsEventsHelper)handle.Target;
    }

    [SecuritySafeCritical]
    internal static CWinFormsEventsHelper EventsHelperRoot_GetConst(cm* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (CWinFormsEventsHelper)handle.Target;
    }

    /// <summary>
    /// Resolves the managed control hosted by a site: the GCHandle slot at offset 244 holds an
    /// events helper, and the helper's m_pControl is the control. A null control raises
    /// AfxThrowInvalidArgException instead of returning.
    /// </summary>
    internal static Control GetSiteControl(CWinFormsControlSite* d)
    {
        cm* helperRoot = (cm*)((byte*)d + 244);
        Control control = EventsHelperRoot_Get(helperRoot).m_pControl;
        if (EventsHelperRoot_GetConst(helperRoot) == null || control == null)
            AfxThrowInvalidArgException();
        return control;
    }

    /// <summary>
    /// Width is right (offset 8) minus left (offset 0). For left 10 and right 110 this gives 100,
    /// and a right edge below the left gives a negative width.
    /// </summary>
    internal static int RectWidth(CRect* d)
    {
        return *(int*)((byte*)d + 8) - *(int*)d;
    }

    /// <summary>
    /// Height is bottom (offset 12) minus top (offset 4).
    /// </summary>
    internal static int RectHeight(CRect* d)
    {
        return *(int*)((byte*)d + 12) - *(int*)((byte*)d + 4);
    }

    /// <summary>
    /// Returns the same address, since both types use the four-int left, top, right, bottom layout
    /// that RectWidth and RectHeight read.
    /// </summary>
    internal static tagRECT* RectToTagRect(CRect* d)
    {
        return (tagRECT*)d;
    }

    /// <summary>
    /// Converts lpRect from dialog units to pixels in place with the Win32 MapDialogRect, using the
    /// window handle at offset 32.
    /// </summary>
    internal static void Dialog_MapDialogRect(CDialog* d, tagRECT* lpRect)
    {
        MapDialogRect((HWND__*)ReadPointer(d, 32), lpRect);
    }

    /// <summary>
    /// Reads the application pointer at offset 4 of the module state returned by AfxGetModuleState.
    /// </summary>
    internal static CWinApp* AfxGetApp()
    {
        return (CWinApp*)ReadPointer(AfxGetModuleState(), 4);
    }

    internal static CWaitCursor* WaitCursor_Construct(CWaitCursor* d)
    {
        // Passes the same module-state application pointer as AfxGetApp to ijl and returns d; no
        // field of d is written.
        ijl((CWinApp*)ReadPointer(AfxGetModuleState(), 4));
        return d;
    }

    internal static int ComboBox_SelectString(CComboBox* d, int nStartAfter, sbyte* lpszString)
    {
        // Sends CB_SELECTSTRING with nStartAfter as wParam and the string address as lParam. The
        // call is synchronous, so the string only has to live for its duration, and the message
        // result is returned unchanged.
        return SendMessageA((HWND__*)ReadPointer(d, 32), CB_SELECTSTRING, (uint)nStartAfter, (int)lpszString);
    }

    internal static int ComboBox_AddString(CComboBox* d, sbyte* lpszString)
    {
        // Sends CB_ADDSTRING with wParam 0 and the string address as lParam, and returns the
        // message result.
        return SendMessageA((HWND__*)ReadPointer(d, 32), CB_ADDSTRING, 0u, (int)lpszString);
    }

    internal static void Wnd_DoDataExchange(CWnd* d, CDataExchange* pDX)
    {
    }

    /// <summary>
    /// Writes x at offset 0 and y at offset 4, and returns the same pointer so calls can be
    /// chained.
    /// </summary>
    internal static CPoint* Point_Construct(CPoint* d, int initX, int initY)
    {
        *(int*)d = initX;
        *(int*)((byte*)d + 4) = initY;
        return d;
    }

    /// <summary>
    /// Uses the same layout as Point_Construct: cx first, then cy.
    /// </summary>
    internal static CSize* Size_Construct(CSize* d, int initCX, int initCY)
    {
        *(int*)d = initCX;
        *(int*)((byte*)d + 4) = initCY;
        return d;
    }

    /// <summary>
    /// Zeroes all four edges, so RectWidth and RectHeight of a new rectangle are both 0.
    /// </summary>
    internal static CRect* Rect_Construct(CRect* d)
    {
        *(int*)d = 0;
        *(int*)((byte*)d + 4) = 0;
        *(int*)((byte*)d + 8) = 0;
        *(int*)((byte*)d + 12) = 0;
        return d;
    }

    internal static void OperatorDelete(void* p)
    {
        delete(p);
    }

    /// <summary>
    /// Reads the element count stored at offset 16.
    /// </summary>
    internal static int SinglyLinkedList_GetCount(CSinglyLinkedList* d)
    {
        return *(int*)((byte*)d + 16);
    }

    /// <summary>
    /// Stores the object pointer as the first int; LclsPtr_Get reads it back from offset 0.
    /// </summary>
    internal static CLCLSPtr* LclsPtr_Construct(CLCLSPtr* d, CLCLSObject* pObject)
    {
        *(int*)d = (int)pObject;
        return d;
    }

    internal static CLCLSObject* LclsPtr_Get(CLCLSPtr* d)
    {
        return (CLCLSObject*)ReadPointer(d, 0);
    }

    /// <summary>
    /// Passes both the address and the current value to TextRealFormat, with 6 as the fifth
    /// argument.
    /// </summary>
    internal static int DDXText(CDataExchange* pDX, int nIDC, float* value, uint nFlags)
    {
        return TextRealFormat(pDX, nIDC, value, *value, 6, nFlags);
    }

    /// <summary>
    /// Asks the handler in the GCHandle slot at offset 208 for the grid: the handler is invoked
    /// with a null sender and fills grid by reference. The result is null if the handler leaves it
    /// unset, and a null handler target makes Invoke throw.
    /// </summary>
    internal static WinFormsExtension.DataGridViewBase SolvePostPage_GetDataGridView(CSolvePostManagedPage* d)
    {
        WinFormsExtension.DataGridViewBase grid = null;
        GridViewHandlerRoot_Get((de*)((byte*)d + 208)).Invoke(null, ref grid);
        return grid;
    }

    internal static void DestructViewControl(da* d)
    {
        WndDestruct((CWnd*)d);
    }

    internal static void DpToLicadPage_SetupOptions(CDpToLicadPage* d)
    {
        iko((COptPropPage*)d, 1091u, 500u, 0u);
    }

    internal static void DpToLicadPage_Cleanup(CDpToLicadPage* d)
    {
    }

    /// <summary>
    /// Returns null only when ikm on the window at offset 148 yields this page and ikl(page, 1)
    /// returns 0. Otherwise it returns the embedded object at offset 224, whose first int is the
    /// field that DpToLicadPage_OnSelChangeType writes.
    /// </summary>
    internal static CVelrizaToLicad* DpToLicadPage_GetConverter(CDpToLicadPage* d)
    {
        if ((void*)ikm((CWnd*)ReadPointer(d, 148)) == d && ikl((CWnd*)d, 1) == 0)
            return null;
        return (CVelrizaToLicad*)((byte*)d + 224);
    }

    /// <summary>
    /// Takes the current row's tag from the grid whose site pointer is at offset 684 and
    /// reinterprets it as a load pointer.
    /// </summary>
    internal static CLicadLoad* DpToLicadPage_GetCurrentLoad(CDpToLicadPage* d)
    {
        CWinFormsControlSite* site = (CWinFormsControlSite*)ReadPointer(d, 684);
        Control control = null;
        if (site != null)
            control = GetSiteControl(site);
        return (CLicadLoad*)((DataLib.GridView)control).CurrentRowTag;
    }

    internal static AFX_MSGMAP* DpToLicadPage_GetMessageMap(CDpToLicadPage* d)
    {
        return DpToLicadPage_GetThisMessageMap();
    }

    /// <summary>
    /// Stores the option combo's zero-based selection plus one at offset 260, so the first item
    /// becomes 1. With no selection, CB_GETCURSEL returns CB_ERR (-1), which is stored as 0. Rows
    /// are then revalidated against the new value.
    /// </summary>
    internal static void DpToLicadPage_OnSelChangeOption(CDpToLicadPage* d)
    {
        HWND__* combo = GetItemHwnd((CWnd*)d, 1004);
        *(int*)((byte*)d + 260) = SendMessageA(combo, CB_GETCURSEL, 0u, 0) + 1;
        DpToLicadPage_RevalidateRows(d);
    }

    /// <summary>
    /// Stores the type combo's selection at offset 224, sets ColumnSfVisible only for selection 1,
    /// enables the option combo (ID 1004) only for selection 0, then revalidates rows. Example:
    /// index 1 shows the column and disables the option combo; index 0 hides the column and enables
    /// the combo.
    /// </summary>
    internal static void DpToLicadPage_OnSelChangeType(CDpToLicadPage* d)
    {
        int selection = SendMessageA(GetItemHwnd((CWnd*)d, 1000), CB_GETCURSEL, 0u, 0);
        *(int*)((byte*)d + 224) = selection;

        CWinFormsControlSite* site = (CWinFormsControlSite*)ReadPointer(d, 684);
        Control control = null;
        if (site != null)
            control = GetSiteControl(site);
        ((DataLib.VelriZaToLicadView)control).ColumnSfVisible = selection == 1;

        // Reads back the field just written rather than the local, so the stored value and the
        // enabled state always agree.
        WndEnableWindow(WndGetDlgItem((CWnd*)d, 1004), *(int*)((byte*)d + 224) == 0 ? 1 : 0);
        DpToLicadPage_RevalidateRows(d);
    }

    /// <summary>
    /// Clears bit 1 (value 2) of the flags at offset 696 while ValidateAllRows(false) runs, then
    /// sets it again; if validation throws, the bit stays cleared. Bit 0 of the same int is what
    /// DpToLicadPage_Validate returns.
    /// </summary>
    private static void DpToLicadPage_RevalidateRows(CDpToLicadPage* d)
    {
        *(int*)((byte*)d + 696) &= ~2;
        CWinFormsControlSite* site = (CWinFormsControlSite*)ReadPointer(d, 684);
        Control control = null;
        if (site != null)
            control = GetSiteControl(site);
        ((DataLib.GridView)control).ValidateAllRows(false);
        *(int*)((byte*)d + 696) |= 2;
    }

    /// <summary>
    /// Stores the raw units selection at offset 248. Unlike the option handler, nothing is added,
    /// so having no selection stores -1.
    /// </summary>
    internal static void DpToLicadPage_OnSelChangeUnits(CDpToLicadPage* d)
    {
        HWND__* combo = GetItemHwnd((CWnd*)d, 1001);
        *(int*)((byte*)d + 248) = SendMessageA(combo, CB_GETCURSEL, 0u, 0);
    }

    /// <summary>
    /// Only selections 0 and 1 are stored at offset 256; any other index, including -1 for no
    /// selection, keeps the previous mode.
    /// </summary>
    internal static void DpToLicadPage_OnSelChangeMode(CDpToLicadPage* d)
    {
        int mode = SendMessageA(GetItemHwnd((CWnd*)d, 1002), CB_GETCURSEL, 0u, 0);
        if (mode == 0 || mode == 1)
            *(int*)((byte*)d + 256) = mode;
    }

    /// <summary>
    /// Returns 0 if frb returns 0. Otherwise it runs ValidateAllRows(true) on the grid and returns
    /// bit 0 of the flags at offset 696, so the result is always 0 or 1.
    /// </summary>
    internal static int DpToLicadPage_Validate(CDpToLicadPage* d)
    {
        if (frb((CSolvePostManagedPage*)d) == 0)
            return 0;
        CWinFormsControlSite* site = (CWinFormsControlSite*)ReadPointer(d, 684);
        Control control = null;
        if (site != null)
            control = GetSiteControl(site);
        ((DataLib.GridView)control).ValidateAllRows(true);
        return *(int*)((byte*)d + 696) & 1;
    }

    /// <summary>
    /// Lets fqy handle the message first. Otherwise it adds grid shortcuts that apply only when no
    /// cell is being edited: Ctrl+Enter inserts a row and Ctrl+D deletes rows. Returns 1 when a
    /// shortcut consumes the message, 0 when it is passed on.
    /// </summary>
    internal static int DpToLicadPage_PreTranslateMessage(CDpToLicadPage* d, tagMSG* pMsg)
    {
        if (fqy((CSolvePostManagedPage*)d, pMsg) != 0)
            return 1;

        System.Windows.Forms.DataGridView grid = SolvePostPage_GetDataGridView((CSolvePostManagedPage*)d);
        // Reads the message ID at offset 4 and wParam at offset 8 of the MSG struct. A set high
        // bit (0x8000) in GetKeyState means the key is down now.
        if (grid.IsCurrentCellInEditMode
            || *(int*)((byte*)pMsg + 4) != WM_KEYDOWN
            || (GetKeyState(VK_CONTROL) & 0x8000) == 0)
            return 0;

        int key = *(int*)((byte*)pMsg + 8);
        if (key != VK_RETURN && key != KEY_D)
            return 0;

        CWinFormsControlSite* site = (CWinFormsControlSite*)ReadPointer(d, 684);
        Control control = null;
        if (site != null)
            control = GetSiteControl(site);

        if (key == VK_RETURN)
        {
            // Passes true to InsertRow when Shift is up and false when Shift is held.
            bool before = (GetKeyState(VK_SHIFT) & 0x8000) == 0;
            ((DataLib.GridView)control).InsertRow(before);
        }
        else
        {
            ((DataLib.GridView)control).DeleteRows();
        }
        return 1;
    }

    /// <summary>
    /// Creates the delegate proxy for the native page on first use and caches it in the GCHandle
    /// slot at offset 4. Later calls return the cached proxy even if a different target pointer is
    /// passed.
    /// </summary>
    internal static CDpToLicadPage.delegate_proxy_type DpToLicadDelegateMap_GetProxy(@internal.dc* d, CDpToLicadPage* pNativeTarget)
    {
        dk* proxyRoot = (dk*)((byte*)d + 4);
        if (DpToLicadProxyRoot_GetConst(proxyRoot) == null)
            DpToLicadProxyRoot_Assign(proxyRoot, new CDpToLicadPage.delegate_proxy_type(pNativeTarget));
        return DpToLicadProxyRoot_GetConst(proxyRoot);
    }

    [SecuritySafeCritical]
    internal static GetDataGridViewEventHandler GridViewHandlerRoot_Get(de* d)
    {
        // Uses the same GCHandle slot scheme as the database helpers, but the target is cast to
        // the grid-view handler delegate.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (GetDataGridViewEventHandler)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static de* GridViewHandlerRoot_Assign(de* d, GetDataGridViewEventHandler t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Target = t;
        return d;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void GridViewHandlerRoot_Free(de* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Free();
        *(int*)d = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static de* GridViewHandlerRoot_Init(de* d)
    {
        *(int*)d = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return d;
    }

    /// <summary>
    /// Raises an invalid-argument exception for a null p. Otherwise it reads the int offset stored
    /// at offset 8 of d and returns the pointer-sized value at that offset inside p; if d holds 12
    /// there, the result is the int at p+12.
    /// </summary>
    internal static CLicadLoad* ResolveMemberPointer(dh* d, CLicadLoad* p)
    {
        if (p == null)
            AfxThrowInvalidArgException();
        return (CLicadLoad*)ReadPointer(p, *(int*)((byte*)d + 8));
    }

    [SecuritySafeCritical]
    internal static CDpToLicadPage.delegate_proxy_type DpToLicadProxyRoot_Get(dk* d)
    {
        // Proxy slot helpers follow the same Init, Assign, Get, Free order as the other GCHandle
        // slots.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (CDpToLicadPage.delegate_proxy_type)handle.Target;
    }

    [SecuritySafeCritical]
    internal static CDpToLicadPage.delegate_proxy_type DpToLicadProxyRoot_GetConst(dk* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (CDpToLicadPage.delegate_proxy_type)handle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static dk* DpToLicadProxyRoot_Assign(dk* d, CDpToLicadPage.delegate_proxy_type t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Target = t;
        return d;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void DpToLicadProxyRoot_Free(dk* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Free();
        *(int*)d = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static dk* DpToLicadProxyRoot_Init(dk* d)
    {
        *(int*)d = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return d;
    }

    /// <summary>
    /// Frees the GCHandle at offset 4 and zeroes it; it pairs with ControlCreationInfoEx_Construct,
    /// which allocates that handle.
    /// </summary>
    internal static void ControlCreationInfoEx_Destruct(CControlCreationInfoEx* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)d + 4)));
        handle.Free();
        *(int*)((byte*)d + 4) = 0;
    }

    /// <summary>
    /// Runs ika on the base part first, then stores a new null-target GCHandle at offset 4.
    /// </summary>
    internal static CControlCreationInfoEx* ControlCreationInfoEx_Construct(CControlCreationInfoEx* d)
    {
        ika((CControlCreationInfo*)d);
        *(int*)((byte*)d + 4) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return d;
    }

    internal static void FileSaveDialog_Destruct(velriZa5.CFileSaveDialog* d)
    {
        ilg((velriZa5.CFileDialog*)d);
    }

    internal static void FileOpenDialog_Destruct(velriZa5.CFileOpenDialog* d)
    {
        ilg((velriZa5.CFileDialog*)d);
    }

    /// <summary>
    /// Copies _N wide characters by doubling the count into bytes for memcpy: an _N of 5 copies 10
    /// bytes. For counts of 2^31 or more, the shift wraps in unsigned arithmetic.
    /// </summary>
    internal static char* wmemcpy(char* _S1, char* _S2, uint _N)
    {
        return (char*)memcpy(_S1, _S2, _N << 1);
    }

    internal static CRuntimeClass* GetFileDialogRuntimeClass()
    {
        return ilp();
    }

    /// <summary>
    /// Creates the hosted grid with flw and returns 0 if that fails. On success it fetches the grid
    /// from the site at offset 116, docks it to fill the parent, keeps Tab moving between cells
    /// (StandardTab false), hides row headers and sets tab index 0.
    /// </summary>
    internal static int GridViewControl_Create(CGridViewControl* d, tagRECT* rect, CWnd* pParentWnd, int nID)
    {
        if (flw((cj*)d, typeof(WinFormsExtension.DataGridView), GRID_WINDOW_STYLE, rect, pParentWnd, nID) == 0)
            return 0;

        CWinFormsControlSite* site = (CWinFormsControlSite*)ReadPointer(d, 116);
        WinFormsExtension.DataGridView grid = null;
        if (site != null)
            grid = (WinFormsExtension.DataGridView)GetSiteControl(site);

        ((Control)grid).Dock = DockStyle.Fill;
        ((System.Windows.Forms.DataGridView)grid).StandardTab = false;
        ((System.Windows.Forms.DataGridView)grid).RowHeadersVisible = false;
        ((Control)grid).TabIndex = 0;
        return 1;
    }

    /// <summary>
    /// Builds on GridViewControl_Create, then turns on automatic column generation and binds an
    /// empty DataTable, so the grid's columns come from whatever columns that table later gains.
    /// </summary>
    internal static int DataGridViewControl_Create(CDataGridViewControl* d, tagRECT* rect, CWnd* pParentWnd, int nID)
    {
        if (GridViewControl_Create((CGridViewControl*)d, rect, pParentWnd, nID) == 0)
            return 0;

        CWinFormsControlSite* site = (CWinFormsControlSite*)ReadPointer(d, 116);
        Control control = null;
        if (site != null)
            control = GetSiteControl(site);
        System.Windows.Forms.DataGridView grid = (System.Windows.Forms.DataGridView)control;
        grid.AutoGenerateColumns = true;
        grid.DataSource = new DataTable();
        return 1;
    }

    /// <summary>
    /// Makes the cell at row and col current; a negative col keeps the current column, which
    /// requires a current cell. Example: (3, -1) with the current cell in column 2 moves to row 3,
    /// column 2.
    /// </summary>
    internal static void GridViewControl_SetCurrentCell(CGridViewControl* d, int row, int col)
    {
        CWinFormsControlSite* site = (CWinFormsControlSite*)ReadPointer(d, 116);
        Control control = null;
        if (site != null)
            control = GetSiteControl(site);
        System.Windows.Forms.DataGridView grid = (System.Windows.Forms.DataGridView)control;

        if (col < 0)
            col = grid.CurrentCell.ColumnIndex;
        grid.CurrentCell = grid.Rows[row].Cells[col];
    }

    /// <summary>
    /// Returns null for a row or column outside the grid and for DBNull cells, so callers get one
    /// null for both missing and empty values. Example: row 5 on a five-row grid returns null,
    /// because indexes run from 0 to 4.
    /// </summary>
    internal static object DataGridViewControl_GetCellValue(CDataGridViewControl* d, int row, int col)
    {
        CWinFormsControlSite* site = (CWinFormsControlSite*)ReadPointer(d, 116);
        Control control = null;
        if (site != null)
            control = GetSiteControl(site);

        DataGridViewRowCollection rows = ((System.Windows.Forms.DataGridView)control).Rows;
        if (row < 0 || rows.Count <= row)
            return null;

        DataGridViewCellCollection cells = rows[row].Cells;
        if (col < 0 || cells.Count <= col)
            return null;

        object value = cells[col].Value;
        return value == DBNull.Value ? null : value;
    }

    /// <summary>
    /// The double is the first member, so the object's address is also the value's address.
    /// </summary>
    internal static double* Tol64_GetValuePointer(CTol64* d)
    {
        return (double*)d;
    }

    internal static CNode* Link_GetNode(CLink* d)
    {
        // Reads the node pointer at offset 40.
        return (CNode*)ReadPointer(d, 40);
    }

    /// <summary>
    /// Returns bit 4 of the int at offset 148 as 0 or 1: a value of 0x30 gives 1 and 0x20 gives 0.
    /// </summary>
    internal static int Link_IsBit4Set(CLink* d)
    {
        return (*(int*)((byte*)d + 148) >> 4) & 1;
    }

    /// <summary>
    /// Returns 1 if ObjectIsKindOf matches either the runtime class from ilv or the one from ilu,
    /// testing ilv's first; otherwise returns 0.
    /// </summary>
    internal static int Link_IsOfKnownKind(CLink* d)
    {
        if (ObjectIsKindOf((CObject*)d, ilv()) != 0 || ObjectIsKindOf((CObject*)d, ilu()) != 0)
            return 1;
        return 0;
    }

    /// <summary>
    /// Wraps the window handle at offset 32 in a new NativeWindow through AssignHandle, which
    /// subclasses that window until ReleaseHandle is called on the wrapper.
    /// </summary>
    internal static NativeWindow GetNativeWindow(CWnd* pWnd)
    {
        NativeWindow window = new NativeWindow();
        window.AssignHandle(new IntPtr(*(int*)((byte*)pWnd + 32)));
        return window;
    }

    internal static void PipePropertiesDialog_Destruct(CPipePropertiesDialog* d)
    {
        ils((CPLObjectDlgBase*)d);
    }

    /// <summary>
    /// Writes x, y and z as consecutive doubles at offsets 0, 8 and 16.
    /// </summary>
    internal static ei* Vector3_Construct(ei* d, double _x, double _y, double _z)
    {
        *(double*)d = _x;
        *(double*)((byte*)d + 8) = _y;
        *(double*)((byte*)d + 16) = _z;
        return d;
    }

    /// <summary>
    /// Computes the element address with a fixed 20-byte stride from the start of the collection,
    /// so index 2 gives d+40. The index is not checked against any count.
    /// </summary>
    internal static CDataSource* DataSourceCollection_GetAt(CDataSourceCollection* d, int index)
    {
        return (CDataSource*)((byte*)d + index * 20);
    }

    internal static void DDEPropPage_Destruct(CDDEPropPage* d)
    {
        DestroyPropertyPage((CPropertyPage*)d);
    }

    internal static void PPSupportBase_Destruct(CPPSupportBase* d)
    {
        DestroyPropertyPage((CPropertyPage*)d);
    }

    internal static AFX_MSGMAP* PropPageLoad_GetMessageMap(CPropPageLoad* d)
    {
        return PropPageLoad_GetThisMessageMap();
    }

    internal static void PropPageLoad_CallHandler(CPropPageLoad* d)
    {
        fmx(d);
    }

    internal static CLink* LinkIterator_Current(CLinkIterator* d)
    {
        return (CLink*)ReadPointer(d, 0);
    }

    /// <summary>
    /// Compares only the first int of each iterator, which is the current link pointer that
    /// LinkIterator_Current reads; 1 means they differ.
    /// </summary>
    internal static int LinkIterator_NotEquals(CLinkIterator* d, CLinkIterator* li)
    {
        return *(int*)d == *(int*)li ? 0 : 1;
    }

    internal static void DDEDialog_Destruct(CDDEDialog* d)
    {
        ijp((CDialog*)d);
    }

    internal static AFX_MSGMAP* ReadSprHangersDlg_GetMessageMap(CReadSprHangersDlg* d)
    {
        return ReadSprHangersDlg_GetThisMessageMap();
    }

    internal static void PathString_Destruct(ATL.df* d)
    {
        ijy((ATL.al*)d);
    }

    /// <summary>
    /// Stores the selection at offset 168: combo 1001's current index when the int at offset 508 is
    /// positive, otherwise 3. When the result is 3 and the int at offset 344 is 0, fns is called.
    /// Control 1000 is enabled only for selection 3.
    /// </summary>
    internal static void ReadSprHangersDlg_OnSelChange(CReadSprHangersDlg* d)
    {
        int* selection = (int*)((byte*)d + 168);
        if (*(int*)((byte*)d + 508) > 0)
            *selection = SendMessageA(GetItemHwnd((CWnd*)d, 1001), CB_GETCURSEL, 0u, 0);
        else
            *selection = 3;

        if (*selection == 3 && *(int*)((byte*)d + 344) == 0)
            fns(d);

        WndEnableWindow(WndGetDlgItem((CWnd*)d, 1000), *selection == 3 ? 1 : 0);
    }

    /// <summary>
    /// Runs the dialog modally. It disables the owner window returned by imn, then either creates
    /// the window from its dialog resource or, if the window already exists, clears the grid's
    /// filters and reselects the stored load case. It then runs iml and inj, re-enables and
    /// activates the owner, and returns the int at offset 104.
    /// </summary>
    internal static int SelectLoadCaseDialog_DoModal(CSelectLoadCaseDialog* d)
    {
        // Records whether a window handle already existed, so the final AfxUnhookWindowCreate runs
        // only when this call did the creating.
        int hadWindow = *(int*)((byte*)d + 32);
        CWnd* parent = (CWnd*)ReadPointer(d, 148);
        HWND__* parentHwnd = imn(parent == null ? null : (HWND__*)ReadPointer(parent, 32), (HWND__**)((byte*)d + 152));
        EnableWindow(parentHwnd, 0);

        if (*(int*)((byte*)d + 32) == 0)
        {
            AfxUnhookWindowCreate();
            sbyte* templateName = (sbyte*)ReadPointer(d, 132);
            // Resource type 5 is RT_DIALOG. The template is found, loaded and locked; the window
            // is created from it while the create hook is set; FreeResource runs after creation.
            HINSTANCE__* instance = AfxFindResourceHandle(templateName, (sbyte*)5);
            HRSRC__* resource = FindResourceA(instance, templateName, (sbyte*)5);
            void* resourceData = LoadResource(instance, resource);
            DLGTEMPLATE* dialogTemplate = (DLGTEMPLATE*)LockResource(resourceData);
            AfxHookWindowCreate((CWnd*)d);
            imm((CWnd*)d, dialogTemplate, ine(parentHwnd), instance);
            FreeResource(resourceData);
        }
        else
        {
            CWinFormsControlSite* site = (CWinFormsControlSite*)ReadPointer(d, 292);
            Control control = null;
            if (site != null)
                control = GetSiteControl(site);
            ((WinFormsExtension.DataGridView)control).RemoveAllFilters();

            // A stored load case of 0 skips selection. Otherwise fls maps the case to a row in the
            // grid embedded at offset 176, and column -1 keeps the current column.
            uint loadCase = *(uint*)((byte*)d + 168);
            if (loadCase != 0u)
            {
                GridViewControl_SetCurrentCell((CGridViewControl*)((byte*)d + 176),
                    fls((CDataGridViewControl*)((byte*)d + 176), loadCase), -1);
            }
        }

        iml((CWnd*)d, 4u);
        inj((CWnd*)d, 0);
        // Re-enables the owner before activating it, because SetActiveWindow cannot activate a
        // disabled window.
        EnableWindow(parentHwnd, 1);
        SetActiveWindow(parentHwnd);
        if (hadWindow == 0)
            AfxUnhookWindowCreate();
        return *(int*)((byte*)d + 104);
    }

    /// <summary>
    /// Uses the same lazy proxy caching as DpToLicadDelegateMap_GetProxy, with its slot at offset 4
    /// of d.
    /// </summary>
    internal static CSelectLoadCaseDialog.delegate_proxy_type SelectLoadCaseDelegateMap_GetProxy(@internal.fe* d, CSelectLoadCaseDialog* pNativeTarget)
    {
        ff* proxyRoot = (ff*)((byte*)d + 4);
        if (SelectLoadCaseProxyRoot_GetConst(proxyRoot) == null)
            SelectLoadCaseProxyRoot_Assign(proxyRoot, new CSelectLoadCaseDialog.delegate_proxy_type(pNativeTarget));
        return SelectLoadCaseProxyRoot_GetConst(proxyRoot);
    }

    /// <summary>
    /// Gets a 260-char buffer from the path string through ink, renames the extension with
    /// PathRenameExtensionA, then calls ini with -1. Returns the Win32 result, which is nonzero on
    /// success.
    /// </summary>
    internal static int Path_RenameExtension(ATL.df* d, sbyte* pszExtension)
    {
        int result = PathRenameExtensionA(ink((ATL.ci*)d, 260), pszExtension);
        ini((ATL.ci*)d, -1);
        return result;
    }

    internal static ATL.df* Path_Construct(ATL.df* d, sbyte* pszPath)
    {
        // Initialises the path string from pszPath through iju and returns the same pointer.
        iju((ATL.al*)d, pszPath);
        return d;
    }

    [SecuritySafeCritical]
    internal static CSelectLoadCaseDialog.delegate_proxy_type SelectLoadCaseProxyRoot_Get(ff* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (CSelectLoadCaseDialog.delegate_proxy_type)handle.Target;
    }

    [SecuritySafeCritical]
    internal static CSelectLoadCaseDialog.delegate_proxy_type SelectLoadCaseProxyRoot_GetConst(ff* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        return (CSelectLoadCaseDialog.delegate_proxy_type)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static ff* SelectLoadCaseProxyRoot_Assign(ff* d, CSelectLoadCaseDialog.delegate_proxy_type t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Target = t;
        return d;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void SelectLoadCaseProxyRoot_Free(ff* d)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)d));
        handle.Free();
        *(int*)d = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static ff* SelectLoadCaseProxyRoot_Init(ff* d)
    {
        *(int*)d = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return d;
    }

    /// <summary>
    /// Calls AfxTryCleanup without using d.
    /// </summary>
    internal static void ExceptionLink_Destruct(AFX_EXCEPTION_LINK* d)
    {
        AfxTryCleanup();
    }

    internal static void Exception_Destruct(CException* d)
    {
    }

    internal static void Object_Destruct(CObject* d)
    {
    }

    /// <summary>
    /// Returns null for a null window; otherwise returns the handle at offset 32, the same field
    /// that GetItemHwnd and Dialog_MapDialogRect read.
    /// </summary>
    internal static HWND__* Wnd_GetSafeHwnd(CWnd* d)
    {
        if (d == null)
            return null;
        return (HWND__*)ReadPointer(d, 32);
    }
}
