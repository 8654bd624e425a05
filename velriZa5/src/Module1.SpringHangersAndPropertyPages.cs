/*
 * Bridges native MFC dialogs and property pages, reached through raw pointers and fixed byte
 * offsets, to WinForms grids and managed helper objects. Control state is read by sending window
 * messages to the handle stored at offset 32 of each CWnd. Dialog state sits in int fields that
 * several handlers share. For the spring hanger dialog these are the page mask at 0x444, the
 * cached table selection at 1088, the default flag at 1096 and the bit flags at 1100. Managed
 * objects held by native code live in GCHandle slots: the Init method must fill a slot before Get,
 * Set or the lazy proxy getters use it, and Free releases it. Native pointers travel through
 * managed code as int values, such as grid cell values and mode IDs, and are cast back when read.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security;
using System.Runtime.InteropServices;
using msclr.delegate_map;
using msclr.delegate_map.@internal;
using ATL;
using Microsoft.VisualC.MFC;
using MFCMIFC80;
using DataLib;

internal partial class Module1
{
    /// <summary>
    /// Shows the values of the selected valve record in an InfoDialog. When no item is selected,
    /// the method returns without creating the dialog.
    /// </summary>
    internal static unsafe void ShowValveInfo(CSelValveDlg* d)
    {
        COTTValveRecord* ptRecord;
        var args=new object[4];
        InfoDialog layInfo=null;
        // The list control pointer is read from the int at offset 0xAC. Starting from -1 makes the
        // search begin before the first item, so the first item matching flags 2 is returned, or a
        // negative value if none matches.
        var nSelect = GetNextListItem((CListCtrl*)*((int*)((byte*)d + 0xAC)), -1, 2);
        if (0 <= nSelect)
        {
            // The record comes from the list object embedded at offset 0x210, which is not the
            // control queried above. The same index is used for both.
            ptRecord = inl((CListCtrl*)((byte*)d + 0x210), nSelect);
            layInfo=new InfoDialog();
            // The nine floats at 0x18 through 0x38 are contiguous. The first four fill the
            // PipeMaterial block and the next five fill the ValveDimensions block, each boxed into
            // an object array in field order.
            args[0] = *(float*)(((byte*)ptRecord + 0x18));
            args[1] = *(float*)(((byte*)ptRecord + 0x1C));
            args[2] = *(float*)(((byte*)ptRecord + 0x20));
            args[3] = *(float*)((byte*)ptRecord + 0x24);
            layInfo.Format(HtmlFormatId.PipeMaterial, args);
            var propArgs = new object[5];
            propArgs[0] = *(float*)((byte*)ptRecord + 0x28);
            propArgs[1] = *(float*)((byte*)ptRecord + 0x2C);
            propArgs[2] = *(float*)((byte*)ptRecord + 0x30);
            propArgs[3] = *(float*)((byte*)ptRecord + 0x34);
            propArgs[4] = *(float*)((byte*)ptRecord + 0x38);
            layInfo.Format(HtmlFormatId.ValveDimensions, propArgs);
            // The native dialog's window is passed as owner, so the info dialog is modal over it.
            layInfo.ShowDialog(GetNativeWindow((CWnd *)d));
        }
    }
    
    unsafe internal static int GetNextListItem(CListCtrl* d,int nItem,int nFlags)
  {
    // The int at offset 32 of the control is used as the window handle. nFlags is narrowed to
    // ushort, so only its low 16 bits reach lParam.
    return SendMessageA(*((int *)((byte *)d + 32)), 4108, (uint)nItem, (ushort)nFlags);
  }
  
  
  unsafe internal static int IsChildComboBox(HWND__ *hWndCheck, CWnd *pParentWnd, uint nIDC)
  {
    // Lets callers pass a CWnd; it is converted with fon and handed to the overload that does the
    // check.
    return IsChildComboBox(hWndCheck, fon(pParentWnd), nIDC);
  }
  
  unsafe internal static void DDXText(CDataExchange *pDX, uint nIDC, int *n)
  {
     DDX_Text(pDX, (int) nIDC, n);
  }
  
  
  /// <summary>
  /// Returns the address of slot nIndex in a 4-byte-per-entry array whose base pointer is at offset
  /// 112 and count at 116. For example, index 3 gives base + 12. An index that is negative or not
  /// below the count throws through AfxThrowInvalidArgException, which does not return normally.
  /// </summary>
  unsafe internal static sbyte *GetSprTableFirstItem(CSprTable *d,int nIndex)
  {
    if ((0 <= nIndex) && (nIndex < *((int *)((byte *)d + 108 + 8))))
        return ijw(nIndex*4 + *((int *)((byte *)d + 108 + 4)));
    AfxThrowInvalidArgException();
    return (sbyte *) 0;
  }

  /// <summary>
  /// Same scheme as GetSprTableFirstItem but over the array with base at 132 and count at 136.
  /// </summary>
  unsafe internal static sbyte *GetSprTableSecondItem(CSprTable *d, int nIndex)
  {
    if ((0 <= nIndex) && (nIndex < *((int *)((byte *)d + 128 + 8))))
        return ijw(nIndex*4 + *((int *)((byte *)d + 128 + 4)));
    AfxThrowInvalidArgException();
    return (sbyte *) 0;
  }

  /// <summary>
  /// Same bounds scheme over the array with base at 192 and count at 196. A negative index returns
  /// null here instead of throwing; only an index at or above the count throws.
  /// </summary>
  unsafe internal static sbyte *GetSprTableThirdItem(CSprTable *d,int nIndex)
  {
    sbyte* result;
    if (0 <= nIndex)
    {
      if (nIndex >= *((int *)((byte *)d + 188 + 8)))
      {
        AfxThrowInvalidArgException();
        return (sbyte *) 0;
      }
      result = ijw(nIndex*4 + *((int *)((byte *)d + 188 + 4)));
    }
    else
      result = (sbyte *) null;
    return result;
  }
  

  /// <summary>
  /// Returns 1 if any row of the grid's DataTable holds text equal to val in column col, otherwise
  /// 0. Deleted rows and DBNull cells are skipped. A cell that is not a string compares as null and
  /// never matches.
  /// </summary>
  unsafe internal static int ContainsStringValue(CDataGridViewControl *d,int col, sbyte *val)
  {
    string text = new string(val);
    // The grid's control site pointer is kept at offset 116 of the native grid wrapper.
    var site = (Microsoft.VisualC.MFC.CWinFormsControlSite *) *((int *)((byte *)d + 116));
    System.Windows.Forms.Control control = null;
    if (site != null)
        control = GetSiteControl(site);
    foreach (DataRow row in ((WinFormsExtension.DataGridView)control).DataTable.Rows)
        if (row.RowState != System.Data.DataRowState.Deleted && row[col] != System.DBNull.Value && text == row[col] as string)
        return 1;
    return 0;

  }
  
  /// <summary>
  /// These four wrappers cast their dialog type to CDialog and pass it to ijp, each giving a
  /// differently typed entry point to the same call.
  /// </summary>
  unsafe internal static void CallChildDialogBase(CChildDialog *d)
  {
    ijp((CDialog *) d);
  }

  unsafe internal static void CallSpecNodeDialogBase(CSpecNodeDlg *d)
  {
    ijp((CDialog *) d);
  }   
  
  unsafe internal static void CallSprHangerParamsBase(CPPSprHangerParams *d)
  {
    ijp((CDialog *) d);
  }
  
  unsafe internal static void CallSupGroupOperDialogBase(CSupGroupOperDlg *d)
  {
    ijp((CDialog *) d);
  }

  /// <summary>
  /// Looks up a hanger in the dialog's grid, which is embedded at offset 3256. Row lookup compares
  /// pKey as an int against column 0; any other flag reads pKey as a native string and compares it
  /// against column 1.
  /// </summary>
  unsafe internal static int FindSpringHanger(CSetSpringHangersDlg *d, void *pKey, SGOD_FINDFLAGS Flag)
  {
      int found;
      var grid = (CDataGridViewControl *)((IntPtr)d + 3256).ToPointer();
      if (Flag == SGOD_FINDFLAGS.SGOD_FIND_BY_ROW )
          found = ContainsIntValue(grid, 0, (int)pKey);
      else
          found = ContainsStringValue(grid, 1, (sbyte*)pKey);
      // Inverts the 1/0 from the Contains helpers: a match gives 0 and no match gives ~0 (-1).
      return found == 0 ? ~0 : 0;
  }
  
  
  unsafe internal static int ClearSpringHangers(CSetSpringHangersDlg *d)
  {
    // Offset 3372 is the grid at 3256 plus the site offset 116 used by the Contains helpers, so
    // this clears the same table FindSpringHanger searches.
    var site = (Microsoft.VisualC.MFC.CWinFormsControlSite *) *((int *)((byte *)d + 3372));
    System.Windows.Forms.Control control = null;
    if (site != null)
        control = GetSiteControl(site);
    ((WinFormsExtension.DataGridView)control).DataTable.Rows.Clear();
    return 1;
  }
  
  unsafe internal static int IsSpringHangersChildWindow(CSetSpringHangersDlg *d,HWND__* hWnd)
  {
      int result;
      // Returns 1 when hWnd belongs to the dialog by the iog test, or is the combo child 0x3ea or
      // 0x3eb of the dialog, or is child 0x41f of the window embedded at 0xbe8. The checks
      // short-circuit left to right.
      if (iog((CWndModalDialog *) d, hWnd) == 0 && IsChildComboBox(hWnd, (CWnd *) d, 0x3ea) == 0 && (IsChildComboBox(hWnd, (CWnd *) d, 0x3eb) == 0 && IsChildComboBox(hWnd, (CWnd *) ((byte *) d + 0xbe8), 0x41f) == 0))
          result = 0;
      else
          result = 1;
      return result;
  }
  
   /// <summary>
   /// Sets or clears bit nPage of the page mask at 0x444 and writes it back before anything reads
   /// it.
   /// </summary>
   unsafe internal static void EnableSpringHangersPage(CSetSpringHangersDlg *d, int nPage, int bEnable)
  {
    uint mask;
    if (bEnable != 0)
    {
      mask = (uint)*((int*)((byte*)d + 0x444)) | (uint)(1 << nPage);
    }
    else
    {
      mask = (uint)*((int*)((byte*)d + 0x444)) & ~(uint)(1 << nPage);
    }
    *((int *)((byte *)d + 0x444)) = (int) mask;
    // With neither bit set (0) or both bits set (3) nothing is sent. Otherwise mask >> 1 is sent
    // to control 1014 as wParam: mask 1 sends 0 and mask 2 sends 1, the index of the one enabled
    // page.
    switch (mask)
    {
      case 0U:
      case 3U:
        break;
      default:
        SendMessageA(*((int*)((byte*)WndGetDlgItem((CWnd*)d, 1014) + 32)), 4876, (uint)(*((int*)((byte*)d + 0x444)) >> 1), 0);
        break;
    }
    // Any non-empty mask then runs the tab-change handler with null header and result pointers,
    // which that handler does not read.
    if (0U != mask)
        OnSpringHangersTabChange(d, (tagNMHDR *)0, (int *)0);
  }
  
  /// <summary>
  /// Builds a bit set from two inputs. Bit 0 is always set. Mode combo 1003 at selection 0 gives 1,
  /// and any other selection (including none) gives 17. Table field 0x440 at 1 or less adds 12,
  /// otherwise 2. For example, selection 0 with table 1 gives 13, and selection 2 with table 3
  /// gives 19.
  /// </summary>
  unsafe internal static uint GetSpringHangersFlags(CSetSpringHangersDlg *d)
  {
    uint flags;
    if (SendMessageA(*((int*)((byte*)WndGetDlgItem((CWnd*)d, 1003) + 32)), CB_GETCURSEL, 0, 0) == 0)
      flags = 1;
    else
      flags = 17U;
    int springTable = *((int *)((byte *)d + 0x440));
    if (springTable <= 1)
      flags = flags | 12U;
    else
      flags = flags | 2U;
    return flags;
  }
  
  /// <summary>
  /// Chooses the value passed to the params page at 0x458. When the default flag at 1096 is set the
  /// value is 0. Otherwise it is 0xff if GetSpringHangersFlags has bit 2 (table field above 1) and
  /// 1 if not.
  /// </summary>
  unsafe internal static void UpdateSpringHangersParams(CSetSpringHangersDlg *d)
  {
    int value;
    if (*((int *)((byte *)d + 1096ul)) != 0)
    {
      value = 0;
    }
    else
    {
      value = (GetSpringHangersFlags(d) & 2U) != 0U ? 0xff : 1;
    }
    iof((CPPSprHangerParams *)((byte *)d + 0x458), (uint) value);
    // 0x448 is the same default flag as 1096, so table combo 1002 is enabled exactly when that
    // flag is clear.
    var enable = *((int*)((IntPtr)d + 0x448)) == 0 ? 1 : 0;
    WndEnableWindow(WndGetDlgItem((CWnd *)d, 1002), enable);
  }
  

  
  unsafe internal static AFX_MSGMAP* GetSpringHangersMessageMap(CSetSpringHangersDlg *d)
  {
    return GetSpringHangersThisMessageMap();
  }
  
  
  /// <summary>
  /// Adds a hanger to the grid at offset 3256. A non-negative result from fls makes the call return
  /// 0 without changes. Otherwise bit 4 of the field at 0xa8 is set, fpi is called, and 1 is
  /// returned.
  /// </summary>
  unsafe internal static int AddSpringHanger(CSetSpringHangersDlg *d,CSprHanger* pSprHanger)
  {
    var inDatGrid = (CDataGridViewControl*)((IntPtr)d + 3256).ToPointer();
    var cnt = fls(inDatGrid, (void *)pSprHanger);
    if (cnt >=0)
      return 0;
    *((int *)((byte *)d + 0xa8)) = *((int *)((byte *)d + 0xa8)) | 4;
    fpi(d, flu(inDatGrid, (void *)pSprHanger), pSprHanger);
    return 1;
  }

  unsafe internal static void OnSpringHangersTabChanging(CSetSpringHangersDlg *d,tagNMHDR *pNMHdr,int *pResult)
  {
    int currentTab = SendMessageA(*((int*)((byte*)WndGetDlgItem((CWnd*)d, 1014) + 32)), 0x130B, 0u, 0);
    // TCM_GETCURSEL (0x130B) gives the current tab. Leaving is allowed (*pResult = 0) only if the
    // other tab (currentTab ^ 1) has its bit in the enabled mask. This logic assumes exactly two
    // tabs.
    if ((1 << (currentTab ^ 1) & *((int *)((byte *)d + 1092ul))) == 0)
      *pResult = 1;
    else
      *pResult = 0;
  }
  
  /// <summary>
  /// The ints at 1104 and 1108 form a two-entry per-tab table. For current tab 0, entry 1104 is
  /// passed as the first argument and 1108 as the other. For tab 1 the roles swap. The other tab's
  /// entry alone is then passed to inj.
  /// </summary>
  unsafe internal static void OnSpringHangersTabChange(CSetSpringHangersDlg *d, tagNMHDR *pNMHdr, int *pResult)
  {
    int currentTab = SendMessageA(*((int*)((byte*)WndGetDlgItem((CWnd*)d, 1014) + 32)), 0x130B, 0U, 0);
    ins(*((int*)((byte*)d + 4 * currentTab + 1104)), *((int*)((byte*)d + 4 * (currentTab ^ 1) + 1104)), 0, 0, 0, 0, 0x43U);
    inj(*((int*)((byte*)d + 4 * (currentTab ^ 1) + 1104)), 0);
  }
  
  /// <summary>
  /// Acts only when the table combo selection differs from the cached value at 1088. In that case
  /// it caches the new selection, sets bit 0x10000000 in the flags at 1100, and calls fps.
  /// </summary>
  unsafe internal static void OnSpringTableSelChange(CSetSpringHangersDlg *d)
  {
    int selection = SendMessageA(*((int*)((byte*)WndGetDlgItem((CWnd*)d, 1002) + 32)), CB_GETCURSEL, 0, 0);
    if (*((int*)((byte*)d + 1088)) != selection)
    {
      *((int*)((byte*)d + 1088)) = selection;
      *((int *)((byte *)d + 1100)) |= 268435456;
      fps(d);
    }
  }
  
  /// <summary>
  /// The defaults hide group 1008 and show group 1011 with code 5. Mode 0 and mode 2 swap the two
  /// groups and clear bit 16 of the flags at 1100. Mode 0 also passes code 0 to group 1008, the
  /// same code the hidden group gets. Mode 1 keeps the defaults and sets bit 16. Any other value,
  /// such as -1 for no selection, keeps the defaults and leaves the bit alone. fps runs in every
  /// case.
  /// </summary>
  unsafe internal static void OnSpringModeSelChange(CSetSpringHangersDlg *d)
  {
    uint hiddenGroupId = 1008;
    uint shownGroupId = 1011;
    int nCmdShow = 5;
    var mode = SendMessageA(*((int*)((byte*)WndGetDlgItem((CWnd*)d, 1003) + 32)), CB_GETCURSEL, 0, 0);
    switch (mode)
    {
        case 0:
        case 2:
            if (mode == 0)
                nCmdShow = 0;
            hiddenGroupId = 1011;
            shownGroupId = 1008;
            *((int *)((byte *)d + 1100)) = (*((int *)((byte *)d + 1100)) & ~16);
            break;
        case 1:
            *((int *)((byte *)d + 1100)) = *((int *)((byte *)d + 1100)) | 16;
            break;
    }
    ShowCtrlsGroup(WndGetDlgItem((CWnd *)d, (int)hiddenGroupId), 0);
    ShowCtrlsGroup(WndGetDlgItem((CWnd *)d, (int)shownGroupId), nCmdShow);
    fps(d);
  }
  
  /// <summary>
  /// A zero result from control 1007 enables the window embedded at offset 176. A nonzero result
  /// first calls inn on that window with 0, then disables it.
  /// </summary>
  unsafe internal static void OnSpringOptionCheck(CSetSpringHangersDlg *d)
  {
    int enable;
    if (SendMessageA(*((int*)((byte*)WndGetDlgItem((CWnd*)d, 1007) + 32)), 0xF0, 0U, 0) == 0)
    {
      enable = 1;
    }
    else
    {
      inn((CWnd *)((byte *) d + 176), 0);
      enable = 0;
    }
    WndEnableWindow((CWnd *)((byte *) d + 176), enable);
  }
  
  /// <summary>
  /// The result of querying check box 1010 is stored as the default flag at 1096, which
  /// UpdateSpringHangersParams later reads.
  /// </summary>
  unsafe internal static void OnSpringDefaultCheck(CSetSpringHangersDlg *d)
  {
    *((int *)((byte *)d + 1096ul)) = SendMessageA(*((int*)((byte*)WndGetDlgItem((CWnd*)d, 1010) + 32)), 0xF0, 0U, 0);
    var tableCombo = WndGetDlgItem((CWnd*)d, 1002);
    if (*((int *)((byte *)d + 1096ul)) != 0)
    {
      // When a default table name is found it is selected in combo 1002 and 1088 becomes 1.
      // Otherwise the combo selection is reset with wParam -1 and 1088 becomes 0.
      var tableName = foq((CSprDef*)((byte*)GetMainPipeline() + 568));
      if (tableName == null)
      {
          SendMessageA(*((int*)((byte*)tableCombo + 32)), 0x14E, uint.MaxValue, 0);
        *((int *)((byte *)d + 1088ul)) = 0;
      }
      else
      {
          SendMessageA(*((int*)((byte*)tableCombo + 32)), CB_SELECTSTRING, uint.MaxValue, (sbyte *)tableName);
        *((int *)((byte *)d + 1088ul)) = 1;
      }
    }
    *((int *)((byte *)d + 1100)) = *((int *)((byte *)d + 1100)) | 268435456;
    // Sets the 0x10000000 flag first. OnSpringTableSelChange then compares the live combo
    // selection with the value 1088 was just given, so fps runs only if the two differ.
    OnSpringTableSelChange(d);
    UpdateSpringHangersParams(d);
  }
  
  /// <summary>
  /// Creates the proxy on first use and stores it in the GCHandle slot at offset 4. Later calls
  /// return the same instance. The slot must already hold a handle made by SpringHangersProxyInit.
  /// </summary>
  unsafe internal static CSetSpringHangersDlg.delegate_proxy_type GetSpringHangersProxy(fr* d,
    CSetSpringHangersDlg * pNativeTarget)
  {
    var root = (fs*)((byte*)d + 4);
    if (SpringHangersProxyGet(root) == null)
      SpringHangersProxySet(root, new CSetSpringHangersDlg.delegate_proxy_type(pNativeTarget));
    return SpringHangersProxyGet(root);
  }

  [SecuritySafeCritical]
  unsafe internal static CSetSpringHangersDlg.delegate_proxy_type SpringHangersProxyArrow(fs *d)
  {
    // Same body as SpringHangersProxyGet; both return the current target of the handle, which is
    // null before Set.
    return (CSetSpringHangersDlg.delegate_proxy_type) ((GCHandle) new IntPtr(*(int *) d)).Target;
  }
  
  [SecuritySafeCritical]
  unsafe internal static CSetSpringHangersDlg.delegate_proxy_type SpringHangersProxyGet(fs *d)
  {
    return (CSetSpringHangersDlg.delegate_proxy_type) ((GCHandle) new IntPtr(*(int *) d)).Target;
  }
  
  [DebuggerStepThrough]
  [SecurityCritical]
  unsafe internal static fs *SpringHangersProxySet(fs*d, CSetSpringHangersDlg.delegate_proxy_type t)
  {
      // GCHandle is a struct, but setting Target on this copy changes the shared handle-table
      // entry that the stored int refers to.
      GCHandle handle = (GCHandle)new IntPtr(*(int*)d);
      handle.Target = t;
      return d;
  }
  
  [DebuggerStepThrough]
  [SecurityCritical]
  unsafe internal static void SpringHangersProxyFree(fs*d)
  {
    ((GCHandle) (IntPtr)(*(int *) d)).Free();
    *(int*)d =0;
    return;
  }
  
  [DebuggerStepThrough]
  [SecuritySafeCritical]
  unsafe internal static fs *SpringHangersProxyInit(fs*d)
  {
    *(int *) d = ((IntPtr) GCHandle.Alloc(null)).ToInt32();
    return d;
  }

  /// <summary>
  /// Integer counterpart of ContainsStringValue. It uses the same site offset 0x74 (116) and skips
  /// deleted and DBNull rows. Cells are unboxed with an int cast.
  /// </summary>
  unsafe internal static int ContainsIntValue(CDataGridViewControl *d,int col,int val)
  {
    var site = (Microsoft.VisualC.MFC.CWinFormsControlSite *) *((int *)((byte *)d + 0x74));
    System.Windows.Forms.Control control = null;
    if (site != null)
        control = GetSiteControl(site);
    foreach (DataRow row in ((WinFormsExtension.DataGridView)control).DataTable.Rows)
      if (row.RowState != DataRowState.Deleted && row[col] != DBNull.Value && (int) row[col] == val)
        return 1;
    return 0;
  }
  
  
  unsafe internal static CSprHanger* GetSprHangerFromValue(object o)
  {
    // Grid cells hold native hanger pointers boxed as int. Null or DBNull maps to a null pointer.
    return o == null || o == DBNull.Value ? null : (CSprHanger*) (int) o;
  }
  
  /// <summary>
  /// Returns null when bSkipEmpty is set and the count at 28 is zero. Otherwise it returns position
  /// -1 when the field at 44 is nonzero, which is the value MFC uses for BEFORE_START_POSITION, and
  /// null when it is zero.
  /// </summary>
  unsafe internal static __POSITION *GetFatigueStartPosition(CFatigue *d,int bSkipEmpty)
  {
    if (bSkipEmpty != 0 && 0 == *((int *)((byte *)d + 28)))
      return null;
    return *((int *)((byte *)d + 44)) != 0 ? (__POSITION *) new IntPtr(-1).ToPointer() : null;
  }
  
  unsafe internal static CRuntimeClass *GetModuleRuntimeClass()
  {
    return iow();
  }

  unsafe internal static AFX_MSGMAP *GetSolvePostMessageMap(CSolvePostManagedPage *d)
  {
    return GetSolvePostThisMessageMap();
  }
  
  /// <summary>
  /// Filters messages only while a grid cell editor is open. Messages in the
  /// WM_KEYFIRST..WM_KEYLAST range 0x100..0x109 are classified by wParam, read from offset 8 of the
  /// MSG structure.
  /// </summary>
  unsafe internal static int PreTranslateSolvePostMessage(CSolvePostManagedPage *d,tagMSG *pMsg)
  {
    var grid = SolvePostPage_GetDataGridView(d);
    if (grid.EditingControl != null)
    {
        var msg = *((uint*)((byte*)pMsg + 4));
        if ((0x100u <= msg && msg <= 0x109u))
        {
            uint key = (uint)*((int*)((byte*)pMsg + 8));
            switch (key)
            {
                case 0x9u:
                case VK_RETURN:
                case 0x25u:
                case 39:
                    // The MSG fields at offsets 0, 4, 8 and 12 (hwnd, message, wParam, lParam) are
                    // rebuilt into a WinForms Message. The grid decides whether the message is
                    // handled, and its bool becomes 1 or 0.
                    var wParam = new IntPtr(*((int*)((byte*)pMsg + 8)));
                    var lParam = new IntPtr(*((int*)((byte*)pMsg + 12)));
                    var hWnd = new IntPtr(*((int*)((byte*)pMsg + 0)));
                    var message = Message.Create(hWnd, *((int*)((byte*)pMsg + 4)), wParam, lParam);
                    return grid.PreProcessMessage(ref message) ? 1 : 0;
                // Key 0x1B aborts the edit and reports the message as handled. Any other key
                // returns 0 so the native loop continues.
                case 0x1Bu:
                    grid.AbortEdit();
                    return 1;

                default:
                    return 0;
            }

        }
    }
    return 0;
  }
  
  unsafe internal static void OnSolvePostActivate(CSolvePostManagedPage *d, uint nState, CWnd *pWndOther, int bMinimized)
  {
  }
  
  unsafe internal static void OnSolvePostCancel(CSolvePostManagedPage *d)
  {
    // The grid edit is cancelled before the page's own cancel handling in iov runs.
    SolvePostPage_GetDataGridView(d).CancelEdit();
    iov((CPropertyPage *) d);
  }
  
  unsafe internal static int OnSolvePostKillActive(CSolvePostManagedPage *d)
  {
    // Short-circuit order matters: if committing the edit fails, iou is never called and 0 keeps
    // the page active.
    return SolvePostPage_GetDataGridView(d).CommitAndEndEdit() && iou((CDDEPropPage *) d) != 0 ? 1 : 0;
  }

  /// <summary>
  /// Returns the grid hosted by the site pointer at offset 348, or null when that site is null.
  /// </summary>
  unsafe internal static void GetFatAdditionalGridView(CFatAdditionalPage *d,object sender, ref WinFormsExtension.DataGridViewBase gridView)
  {
      var site = (Microsoft.VisualC.MFC.CWinFormsControlSite *) *((int *)((byte *) d + 348));
      WinFormsExtension.DataGridView grid = null;
      if (site != null)
          grid = (WinFormsExtension.DataGridView)GetSiteControl(site);
      gridView = grid;
  }
  unsafe internal static void InitFatAdditionalPage(CFatAdditionalPage *d)
  {
    // The value returned by ioq is cached at 0xE0. InitSupportLoadsPage uses the same offset 224,
    // and the Support Loads handlers read it back.
    CFatPage *pFatigue = (CFatPage*)ior(*((int*)((byte*)d + 0x94)), 0xBDu);
    *(int *) ((byte *) d + 0xe0) = ioq(pFatigue, 0);
    iko((COptPropPage *) d, 0x443u, 0x452u, 0xecu);
  }
  
  unsafe internal static void FatAdditionalPageDefault(CFatAdditionalPage *d)
  {
  }
  
  
  
  unsafe internal static CFatAdditionalPage.delegate_proxy_type GetFatAdditionalProxy(dd* d,
    CFatAdditionalPage * pNativeTarget)
  {
    var root = (dl*)((byte*)d + 4);
    if (FatAdditionalProxyGet(root) == null)
      FatAdditionalProxySet(root, new CFatAdditionalPage.delegate_proxy_type(pNativeTarget));
    return FatAdditionalProxyGet(root);
  }
  
  [SecuritySafeCritical]
  unsafe internal static CFatAdditionalPage.delegate_proxy_type FatAdditionalProxyArrow(dl * d)
  {
    return (CFatAdditionalPage.delegate_proxy_type) ((GCHandle) new IntPtr(*(int *) d)).Target;
  }
  
  [SecuritySafeCritical]
  unsafe internal static CFatAdditionalPage.delegate_proxy_type FatAdditionalProxyGet(dl * d)
  {
    return (CFatAdditionalPage.delegate_proxy_type) ((GCHandle) new IntPtr(*(int *) d)).Target;
  }
  
  [SecurityCritical]
  [DebuggerStepThrough]
  unsafe internal static dl *FatAdditionalProxySet(dl *d,CFatAdditionalPage.delegate_proxy_type t)
  {
    var handle = (GCHandle)new IntPtr(*(int*)d);
    handle.Target = t;
    return d;
  }
  
  [SecurityCritical]
  [DebuggerStepThrough]
  unsafe internal static void FatAdditionalProxyFree(dl*d)
  {
    ((GCHandle) (IntPtr)(*(int *) d)).Free();
    *(int*)d =0;
    return;
  }
  
  [SecuritySafeCritical]
  [DebuggerStepThrough]
  unsafe internal static dl *FatAdditionalProxyInit(dl *d)
  {
    *(int *) d = ((IntPtr) GCHandle.Alloc(null)).ToInt32();
    return d;
  }
  
  unsafe internal static AFX_MSGMAP *GetDefSupDbRefMessageMap(CDefSupDbRefDlg *d)
  {
    return GetDefSupDbRefThisMessageMap();
  }
  
  unsafe internal static __POSITION *GetLabelMapStartPosition(CMapLabelToObj *d)
  {
    return *((int *) ((byte *) d + 12)) == 0 ? null : (__POSITION*) (*((int*)((byte*)d + 32)));
  }
  
  unsafe internal static void CallWindowBase(Microsoft.VisualC.MFC.fz* d)
  {
    WndDestruct((CWnd *) d);
  }
  
  unsafe internal static void InitSupportLoadsPage(CSupportLoadsPage *d)
  {
    var reports = (CRepPrintPage *)ior(*((int*)((byte*)d + 148)), 218);
    *(int*)((byte*)d + 224) = ipm(reports, 0);
    iko((COptPropPage *)d, 1110, 1111, 0);
  }
    
  /// <summary>
  /// The support loads view is held in the GCHandle slot at offset 360; its ActiveView is returned
  /// as the grid.
  /// </summary>
  unsafe internal static void GetSupportLoadsGridView(CSupportLoadsPage *d, object sender, ref WinFormsExtension.DataGridViewBase gridView)
  {
      gridView = GetSupportLoadsView((ga*)((byte*)d + 360)).ActiveView;
  }
  
  
  /// <summary>
  /// Collects every mode of the native support loads object as an int ID, in list order, and passes
  /// the IDs to the view. The array is sized from the count at offset 64 and filled from the list
  /// header at offset 48, whose head pointer is at 52.
  /// </summary>
  unsafe internal static void OnSupportLoadsPopulateModes(CSupportLoadsPage *d,object sender, DataLib.GridViewCtrlRowEventArgs e)
  {
      var pSupportLoads = (CSupportLoads*)e.Tag;
      var modeIDs = new int[*((int*)((byte*)pSupportLoads + 64))];
      var length = 0;
      CSupportLoadsMode* pMode;
      if ((pMode = (CSupportLoadsMode*)*((int*)((byte*)pSupportLoads + 52))) != null)
      {
          var pModes = (di*)((byte*)pSupportLoads + 48);
          do
          {
              // Each ID is the mode's native pointer, which is why OnSupportLoadsModeNameNeeded
              // can cast RowIndex back to a mode.
              modeIDs[length] = (int)pMode;
              ++length;
          } while ((pMode = GetNextSupportLoadsMode(pModes, pMode)) != null);
      }
      GetSupportLoadsView((ga*)((byte*)d + 360)).PopulateModes(modeIDs);
    }
  
  unsafe internal static void OnSupportLoadsModeNameNeeded(CSupportLoadsPage *d,object sender, DataGridViewCellValueEventArgs e)
  {
      // RowIndex carries one of the pointer IDs from PopulateModes. A zero value leaves e.Value
      // unchanged.
      var pMode = (CSupportLoadsMode*)e.RowIndex;
      if (pMode != null)
      {
          var valueName = fsn(pMode);
          e.Value = new string(valueName);
      }
}
  
  unsafe internal static AFX_MSGMAP *GetSupportLoadsMessageMap(CSupportLoadsPage *d)
  {
    return GetSupportLoadsThisMessageMap();
  }
  
/// <summary>
/// Copies check box 1008 into bit 1 of the report flags at offset 104 and leaves all other bits
/// alone. For example, with flags 5 and the box checked, ((2 ^ 5) &amp; 2) = 2, and 5 ^ 2 gives 7.
/// Unchecked, 7 goes back to 5.
/// </summary>
unsafe internal static void OnSupportLoadsSecondOptionCheck(CSupportLoadsPage *d,uint nID)
  {
      uint flag = SendMessageA( *((int *)((byte *)WndGetDlgItem((CWnd *)d, 1008) + 32)), 240U, 0U, 0) == 0 ? 0U : 1U;
      CReport* pReports = (CReport*)*((int*)((byte*)d + 224));
      *((int*)((byte*)pReports + 104)) ^= ((int)flag << 1 ^ *((int *)((byte *)pReports + 104))) & 2;
  }
  
  
  unsafe internal static void CloseSupportLoadsDatabase(CSupportLoadsPage *d)
  {
    GetSupportLoadsView((ga*)((byte*)d + 360)).CloseDatabase();
  }
  
  /// <summary>
  /// Same masked update for check box 1006 into bit 0. For example, with flags 6 and the box
  /// checked, ((6 ^ 1) &amp; 1) = 1, giving 7.
  /// </summary>
  unsafe internal static void OnSupportLoadsFirstOptionCheck(CSupportLoadsPage *d,uint nID)
  {
      uint flag = SendMessageA( *((int*)((byte*)WndGetDlgItem((CWnd *)d, 1006) + 32)), 240U, 0U, 0) == 0 ? 0U : 1U;
      CReport* pReports = (CReport*)*((int*)((byte*)d + 224));
      *((int*)((byte*)pReports + 104)) ^= (*((int *)((byte*)pReports + 104)) ^ (int)flag) & 1;
  }
  
  /// <summary>
  /// Combo entry 0 stands for no load case. A selection of 0 or less resets the combo with wParam
  /// -1 and passes a null load case. Selection n maps to job case n - 1, so selection 3 gives case
  /// 2.
  /// </summary>
  unsafe internal static void OnSupportLoadsLoadCaseSelChange(CSupportLoadsPage *d,uint nID)
  {
      var comboBox = (CComboBox*)WndGetDlgItem((CWnd*)d, (int)nID);
      int selection = SendMessageA(*((int*)((byte*)comboBox + 32)), CB_GETCURSEL, 0, 0);

      CLoadCase* pLoadCase = null;
      if (selection <= 0)
      {
          SendMessageA(*((int *)((byte *)comboBox + 32)), 334, uint.MaxValue, 0);
      } else
          pLoadCase = fjd((CSolveJob*)((byte*)GetMainPipeline() + 1000), selection-1);
      // The value cached at 0xE0 is used as an int base address. Controls 1000 to 1003 write to
      // base + 4, +8, +12 and +16 in that order. Any other ID does nothing.
      int pReports = *((int*)((byte*)d + 0xe0));
      switch (nID)
      {
        case 1000:
            SetLoadCase(pLoadCase, pReports + 4);
            break;
        case 1001:
            SetLoadCase(pLoadCase, pReports + 8);
            break;
        case 1002:
            SetLoadCase(pLoadCase, pReports + 12);
            break;
        case 1003:
            SetLoadCase(pLoadCase, pReports + 16);
            break;
      }
  }
  
  [SecuritySafeCritical]
  unsafe internal static SupportLoadsViewControl GetSupportLoadsView(ga *d)
  {
      return (SupportLoadsViewControl)((GCHandle)new IntPtr(*(int*)d)).Target;
  }
  
  [SecurityCritical]
  [DebuggerStepThrough]
  unsafe internal static ga *SetSupportLoadsView(ga *d,SupportLoadsViewControl t)
  {
      GCHandle handle = (GCHandle)new IntPtr(*(int*)d);
      handle.Target = t;
      return d;
  }
  
  [DebuggerStepThrough]
  [SecurityCritical]
  unsafe internal static void FreeSupportLoadsView(ga*d)
  {
    ((GCHandle) (IntPtr)(*(int *) d)).Free();
    *(int*)d =0;
    return;
  }
  
  [SecuritySafeCritical]
  [DebuggerStepThrough]
  unsafe internal static ga *InitSupportLoadsView(ga *d)
  {
    *(int *) d = ((IntPtr) GCHandle.Alloc(null)).ToInt32();
    return d;
  }
  
  /// <summary>
  /// Lazy proxy getter like GetSpringHangersProxy, using the handle slot at offset 4 of the outer
  /// object.
  /// </summary>
  unsafe internal static CSupportLoadsPage.delegate_proxy_type GetSupportLoadsProxy(db*d, CSupportLoadsPage *pNativeTarget)
  {
    var root = (dj*)((byte*)d + 4);
    if (SupportLoadsProxyGet(root) == null)
      SupportLoadsProxySet(root, new CSupportLoadsPage.delegate_proxy_type(pNativeTarget));
    return SupportLoadsProxyGet(root);
  }
  
  /// <summary>
  /// Each mode node holds its next pointer at the byte offset stored at offset 8 of the list
  /// header, so the list is walked without a fixed node layout. A null p throws.
  /// </summary>
  unsafe internal static CSupportLoadsMode *GetNextSupportLoadsMode(di *d, CSupportLoadsMode *p)
  {
    if (p == null)
      AfxThrowInvalidArgException();
    return (CSupportLoadsMode*) *((int *) (*((int *) ((byte *)d + 8)) + (int)p));
  }
  
  [SecuritySafeCritical]
  unsafe internal static CSupportLoadsPage.delegate_proxy_type SupportLoadsProxyArrow(dj *d)
  {
      return (CSupportLoadsPage.delegate_proxy_type) ((GCHandle)new IntPtr(*(int*)d)).Target;
  }
  
  [SecuritySafeCritical]
  unsafe internal static CSupportLoadsPage.delegate_proxy_type SupportLoadsProxyGet(dj *d)
  {
      return (CSupportLoadsPage.delegate_proxy_type) ((GCHandle)new IntPtr(*(int*)d)).Target;
  }
  
  [SecurityCritical]
  [DebuggerStepThrough]
  unsafe internal static dj *SupportLoadsProxySet(dj *d, CSupportLoadsPage.delegate_proxy_type t)
  {
      GCHandle handle = (GCHandle)new IntPtr(*(int*)d);
      handle.Target = t;
      return d;
  }
  
  [SecurityCritical]
  [DebuggerStepThrough]
  unsafe internal static void SupportLoadsProxyFree(dj*d)
  {
      ((GCHandle)(IntPtr)(*(int *)d)).Free();
      *(int*)d = 0;
    return;
  }
  
  [SecuritySafeCritical]
  [DebuggerStepThrough]
  unsafe internal static dj *SupportLoadsProxyInit(dj *d)
  {
    *(int *) d = ((IntPtr) GCHandle.Alloc(null)).ToInt32();
    return d;
  }
  
  /// <summary>
  /// Walks and frees the nodes only when the field at 12 is nonzero. Each node's successor is read
  /// before the node is freed, so the walk never touches freed memory. The count at 16 and the head
  /// at 4 are zeroed in every case.
  /// </summary>
  unsafe internal static void RemoveAllSupportLoadsModes(di *d)
  {
      if (*((int *)((byte *) d + 12)) != 0)
      {
          CSupportLoadsMode* pMode;
          if ((pMode = (CSupportLoadsMode*)*((int *) ((byte *)d + 4))) != null)
          {
              CSupportLoadsMode* pNext;
              do
              {
                  pNext = GetNextSupportLoadsMode(d, pMode);
                  if (pMode != null)
                  {
                      fsm(pMode);
                      // The 12 passed to delete is the node's allocation size in bytes.
                      delete((void*)pMode, 12u);
                  }
                  pMode = pNext;
              } while (pNext != null);
          }
      }
      *((int *)((byte *) d + 16)) = 0;
      *((int*)((byte*)d + 4)) = 0;
    return;
  }

  unsafe internal static int CompareStringA(sbyte* csz1, sbyte* csz2, int bWholeWord)
  {
    return CompareNativeStrings(csz1, csz2, bWholeWord);
  }
    
    internal static void SetNetModuleLocale(UInt16 langID)
    {
        DataLib.Localizer.LCID = langID;
    }

  unsafe internal static int CompareNativeStrings(sbyte* csz1, sbyte* csz2, int bWholeWord)
  {
    string second = new string(csz2);
    // Both native strings are converted to managed strings. A nonzero bWholeWord becomes true, and
    // the bool result is returned as 1 or 0.
    return (DataLib.LibNet.CompareString(new string(csz1),second, bWholeWord != 0)? 1 : 0);
  }
  
  unsafe internal static CMainFrame *GetMainFrame(CDDEApp *d)
  {
    return (CMainFrame *)*((int *)((byte *)d + 32ul));
  }
  
  unsafe internal static ushort GetLanguageId(CDDEApp *d)
  {
     // The language ID is the 16-bit value at offset 0x1E4 of the app object.
     return *((ushort *)((byte *)d + 0x1E4));
  }
  
  unsafe internal static void ClearAtlString(gg* d)
  {
    iln((ct*)d);
  }
  
  
  /// <summary>
  /// Restores the converter window from the minimized or maximized state, brings it to the front
  /// and activates it. All three calls go through the same handle slot at offset 12.
  /// </summary>
  unsafe internal static void ActivateConverter(CPcfConverter *d)
  {
    fuv((gh*)((byte*)d + 12)).WindowState = System.Windows.Forms.FormWindowState.Normal;
    fuv((gh*)((byte*)d + 12)).BringToFront();
    fuv((gh*)((byte*)d + 12)).Activate();
  }
  
  unsafe internal static int ConverterHasFocus(CPcfConverter *d)
  {
    // A null converter returns 0 without touching the handle slot.
    return d != null && fuv((gh*)((byte*)d + 12)).ContainsFocus ? 1 : 0;
  }
  
  unsafe internal static void OnConverterEvent(CPcfConverter *d,Object sender, System.EventArgs e)
  {
    fum(d);
  }
  
  unsafe internal static void OnConverterRunSpecToMap(CPcfConverter *d,Object sender, System.EventArgs e)
  {
    // The converter's map file name is converted to a multibyte string before being passed to
    // RunSpecToMap.
    RunSpecToMap(SystemStringToMultyByte(fuv((gh*)((byte*)d + 12)).MapFileName));
  }
  
  unsafe internal static int ParseWideStringValue(gg *d)
  {
    // The result is computed before ipp is called with -1, so that call cannot affect the value
    // returned.
    int result = fvh(iqf((cu*)d, iqg((cu*)d)));
    ipp((cu*)d, -1);
    return result;
  }
  
  unsafe internal static int ParseStringValue(df *d)
  {
    // Narrow-string counterpart of ParseWideStringValue, using ink, iop and ini with the same
    // ordering.
    int result = fvh(ink((ci*)d, iop((ci*)d)));
    ini((ci*)d, -1);
    return result;
  }
}
