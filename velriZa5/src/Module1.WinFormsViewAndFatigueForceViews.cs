/*
 * Bridges native view objects and managed WinForms grids. Native structs keep a GCHandle value in
 * their first four bytes, and the Init, Set, Get and Free helpers create, retarget, read and
 * release the managed object behind each slot. Views reach their grids and proxies by adding fixed
 * offsets to the native pointer and reading such slots, then pass events such as object
 * replacement, row deletion and mode-count changes on to the grid. During a cell edit, Edit runs
 * its own message loop, and ProcessMouseMessageLoop swallows input aimed at other windows by
 * briefly subclassing them with SkipMouseEvent through the shared previousWndProc field. Factory
 * functions allocate and construct native views, and free the memory if construction throws.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;

using WinFormsExtension;

internal partial class Module1
{
	/// <summary>
	/// Reads the GCHandle value stored in the first four bytes of the root and returns its target
	/// as a CreepView. The slot must have been filled by InitDataGridView and not yet freed,
	/// because GCHandle.FromIntPtr throws InvalidOperationException for a zero value.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static DataLib.CreepView GetDataGridView(CreepViewRoot* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		return (DataLib.CreepView)handle.Target;
	}

	/// <summary>
	/// Replaces the target of the existing handle in place, so the slot value stays the same and no
	/// new handle is allocated. The root is returned so calls can be chained.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static CreepViewRoot* SetDataGridView(CreepViewRoot* root, DataLib.CreepView view)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Target = view;
		return root;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot, so a later Get or Set on the same root fails in
	/// GCHandle.FromIntPtr instead of reaching a released handle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeDataGridView(CreepViewRoot* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Free();
		*(int*)root = 0;
	}

	/// <summary>
	/// Allocates a normal, unpinned GCHandle with a null target and stores its value as a 32-bit
	/// integer in the root. This must run before any Get, Set or Free on the same root.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static CreepViewRoot* InitDataGridView(CreepViewRoot* root)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)root = handle.ToInt32();
		return root;
	}

	/// <summary>
	/// Creates the proxy lazily. The handle slot lives four bytes into the factory. The first call
	/// finds a null target and stores a new proxy for pNativeTarget, and later calls return that
	/// same proxy whatever pNativeTarget they pass.
	/// </summary>
	internal unsafe static CCreepView.delegate_proxy_type GetDelegateProxy(msclr.delegate_map.@internal.CreepViewProxyFactory* factory, CCreepView* pNativeTarget)
	{
		CreepViewProxyHandle* proxy = (CreepViewProxyHandle*)((nint)factory + 4);
		if (GetProxy(proxy) == null)
		{
			SetProxy(proxy, new CCreepView.delegate_proxy_type(pNativeTarget));
		}
		return GetProxy(proxy);
	}

	/// <summary>
	/// Reads the same slot as GetProxy and returns the same object.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CCreepView.delegate_proxy_type GetProxyTarget(CreepViewProxyHandle* proxy)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)proxy));
		return (CCreepView.delegate_proxy_type)handle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static CCreepView.delegate_proxy_type GetProxy(CreepViewProxyHandle* proxy)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)proxy));
		return (CCreepView.delegate_proxy_type)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static CreepViewProxyHandle* SetProxy(CreepViewProxyHandle* proxy, CCreepView.delegate_proxy_type target)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)proxy));
		handle.Target = target;
		return proxy;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeProxy(CreepViewProxyHandle* proxy)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)proxy));
		handle.Free();
		*(int*)proxy = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static CreepViewProxyHandle* InitProxy(CreepViewProxyHandle* proxy)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)proxy = handle.ToInt32();
		return proxy;
	}

	/// <summary>
	/// Checks nIndex against the element count at offset 8 and returns a pointer into the float
	/// buffer whose address is at offset 4. Elements are 4 bytes, so index 3 maps to buffer + 12.
	/// Negative or too-large indexes go to AfxThrowInvalidArgException, and the null return is
	/// reached only if that call returns.
	/// </summary>
	internal unsafe static float* ElementAt(FloatArray* d, int nIndex)
	{
		if (nIndex >= 0 && nIndex < *(int*)((nint)d + 8))
		{
			return (float*)(nIndex * 4 + *(int*)((nint)d + 4));
		}
		AfxThrowInvalidArgException();
		return null;
	}

	/// <summary>
	/// Finds the grid through the handle slot 304 bytes into the native view and returns the native
	/// object tagged on the row that the cell-value event refers to.
	/// </summary>
	internal unsafe static CCreep* CreepRowTag(CCreepView* view, DataGridViewCellValueEventArgs e)
	{
		return ((DataLib.GridView)GetDataGridView((CreepViewRoot*)((nint)view + 304))).GetRowTag(e.RowIndex);
	}

	/// <summary>
	/// Returns 1 when p equals the pointer stored 8 bytes into the sink, and 0 otherwise. Every
	/// sink overload in this class uses the same layout.
	/// </summary>
	internal unsafe static int IsEqual(CDBaseDlg.CreepViewSink* sink, void* p)
	{
		return (nint)p == *(int*)((nint)sink + 8) ? 1 : 0;
	}

	internal unsafe static int IsEqual(CPipelineBase.CreepViewSink* sink, void* p)
	{
		return (nint)p == *(int*)((nint)sink + 8) ? 1 : 0;
	}

	internal unsafe static int IsEqual(CPipeline.CreepViewSink* sink, void* p)
	{
		return (nint)p == *(int*)((nint)sink + 8) ? 1 : 0;
	}

	/// <summary>
	/// The load name is the CStringA held 4 bytes into the event arguments.
	/// </summary>
	internal unsafe static sbyte* GetLoadName(CSaveLoadStateEventArgs* args)
	{
		return GetString((ATL.CStringA*)((nint)args + 4));
	}

	/// <summary>
	/// Tests bit 1 of the first 32-bit field. A value of 6 (binary 110) shifts to 3 and masks to 1,
	/// while 5 (binary 101) shifts to 2 and masks to 0.
	/// </summary>
	internal unsafe static int GetLoadWithBitmaps(CSaveLoadStateEventArgs* args)
	{
		return (int)((uint)(*(int*)args) >> 1) & 1;
	}

	/// <summary>
	/// Prefers the view pointer at offset 220 and falls back to the one at offset 55976 only when
	/// the first is null. The result is still null if both are.
	/// </summary>
	internal unsafe static CView* ActivePaneViewOrDefault(CMainFrame* frame)
	{
		int view;
		if (*(int*)((nint)frame + 220) == 0)
		{
			view = *(int*)((nint)frame + 55976);
		}
		else
		{
			view = *(int*)((nint)frame + 220);
		}
		return (CView*)view;
	}

	/// <summary>
	/// A null control gives a null handle. Otherwise, reading Control.Handle creates the window if
	/// it does not exist yet, and the value is narrowed to 32 bits.
	/// </summary>
	internal unsafe static HWND__* GetControlHWnd(Control ctrl)
	{
		int hwnd;
		if (ctrl == null)
		{
			hwnd = 0;
		}
		else
		{
			IntPtr handle = ctrl.Handle;
			hwnd = handle.ToInt32();
		}
		return (HWND__*)hwnd;
	}

	internal unsafe static int HasBatchDeleteRows(CDDEWinFormsView* view)
	{
		return GetGridControl(view).ActiveView.BatchDelete ? 1 : 0;
	}

	/// <summary>
	/// EditingControl is null when no cell is being edited, and GetControlHWnd turns that into a
	/// null handle.
	/// </summary>
	internal unsafe static HWND__* GetEditingControlHWnd(CDDEWinFormsView* view)
	{
		return GetControlHWnd(((DataGridView)GetGridControl(view).ActiveView).EditingControl);
	}

	internal unsafe static CRuntimeClass* GetDDEWinFormsViewBaseClass()
	{
		return GetWinFormsViewClass();
	}

	internal unsafe static AFX_MSGMAP* GetDDEWinFormsViewMessageMap(CDDEWinFormsView* view)
	{
		return GetDDEWinFormsViewThisMessageMap();
	}

	/// <summary>
	/// Keyboard messages (the Windows range 256 to 265) go to the grid's WinForms
	/// PreProcessMessage, and all other messages go to the WinForms-view translation. The native
	/// message is read as hwnd at offset 0, message at 4, wParam at 8 and lParam at 12.
	/// </summary>
	internal unsafe static int PreProcessMessage(CDDEWinFormsView* view, tagMSG* pMsg)
	{
		uint msg = (uint)(*(int*)((nint)pMsg + 4));
		if (msg >= 256u && msg <= 265u)
		{
			byte[] array;
			// For a character message (258), the low byte of wParam is taken as an ANSI character
			// in the default code page. It is converted to one UTF-16 code unit and written back
			// into the native message before the managed Message is built. For example, byte 0x41
			// becomes the bytes 0x41, 0x00 and the wParam 0x0041.
			if (msg == 258u)
			{
				array = Encoding.Convert(Encoding.Default, Encoding.Unicode, new byte[]
				{
					(byte)(*(int*)((nint)pMsg + 8))
				});
				*(int*)((nint)pMsg + 8) = (ushort)(array[1] << 8) | array[0];
			}
			IntPtr lParam = new IntPtr(*(int*)((nint)pMsg + 12));
			IntPtr wParam = new IntPtr(*(int*)((nint)pMsg + 8));
			IntPtr hWnd = new IntPtr(*(int*)pMsg);
			Message m = Message.Create(hWnd, *(int*)((nint)pMsg + 4), wParam, lParam);
			return GetGridControl(view).PreProcessMessage(ref m) ? 1 : 0;
		}
		return WinFormsViewPreTranslateMessage((Microsoft.VisualC.MFC.CWinFormsView*)view, pMsg);
	}

	/// <summary>
	/// Moves focus to the hosted control, found through the control site pointer 260 bytes into the
	/// view. Nothing happens when there is no site or the site has no control.
	/// </summary>
	internal unsafe static void OnSetFocus(CDDEWinFormsView* view, CWnd* pOldWnd)
	{
		Microsoft.VisualC.MFC.CWinFormsControlSite* site = (Microsoft.VisualC.MFC.CWinFormsControlSite*)(*(int*)((nint)view + 260));
		Control control = null;
		if (site != null)
		{
			control = GetSiteControl(site);
		}
		if (control != null)
		{
			control.Focus();
		}
	}

	/// <summary>
	/// Both main-frame queries report 0 for this view, whatever its state.
	/// </summary>
	internal unsafe static int GetMainFrameClosing(CDDEWinFormsView* view)
	{
		return 0;
	}

	internal unsafe static int GetMainFrameMenu(CDDEWinFormsView* view)
	{
		return 0;
	}

	/// <summary>
	/// Only the low 16 bits of lHint choose the case, so lHint 0x1000B truncates to 11 and is
	/// handled like 11. For hints 11 and 19, any open cell edit is cancelled before the title is
	/// refreshed. The second argument is 1 only when pHint is non-null.
	/// </summary>
	internal unsafe static void OnUpdate(CDDEWinFormsView* view, CView* pSender, int lHint, CObject* pHint)
	{
		int hint = (ushort)lHint;
		if (hint == 11 || hint == 19)
		{
			GetGridControl(view).CancelEdit();
			UpdateTitle((CWnd*)view, (pHint == null) ? 0 : 1);
		}
	}

	internal unsafe static void ViewWindowActivate(CDDEWinFormsView* view)
	{
	}

	/// <summary>
	/// The title goes to the ancestor that GetParentOfKind finds for the data-grid parent dialog
	/// class, not to the view itself.
	/// </summary>
	internal unsafe static void SetTitle(CDDEWinFormsView* view, sbyte* lpTitle)
	{
		SetParentName(GetParentOfKind((CWnd*)view, GetDataGridParentDialogClass()), lpTitle);
	}

	/// <summary>
	/// Posts message 1280 to the view's window (its handle is at offset 32) rather than sending it.
	/// It is therefore handled only after this event handler has returned.
	/// </summary>
	internal unsafe static void OnEditingControlShowing(CDDEWinFormsView* view, object sender, DataGridViewEditingControlShowingEventArgs e)
	{
		PostMessageA(*(int*)((nint)view + 32), 1280u, 0u, 0);
	}

	/// <summary>
	/// Clears bit 0 of the flags at offset 288, which is the same bit Edit sets when its loop
	/// starts.
	/// </summary>
	internal unsafe static void OnCellClick(CDDEWinFormsView* view, object sender, DataGridViewCellEventArgs e)
	{
		*(int*)((nint)view + 288) &= -2;
	}

	/// <summary>
	/// Runs a modal message loop for the length of a cell edit. Idle work runs while the queue is
	/// empty, then queued messages are filtered and pumped. The loop ends only when
	/// PreProcessKeyboardMessageLoop returns 0 or when AfxPumpMessage retrieves WM_QUIT.
	/// </summary>
	internal unsafe static void Edit(CDDEWinFormsView* view)
	{
		CWnd* parent = GetParentWnd((CWnd*)view);
		int idle = 1;
		int idleCount = 0;
		*(int*)((nint)view + 288) |= 1;
		tagMSG* msgCur = AfxGetCurrentMessage();
		while (true)
		{
			if (idle != 0)
			{
				// While the queue is empty, the first idle pass sends WM_ENTERIDLE (289) to the
				// parent with the view's handle. Each pass then sends WM_KICKIDLE (874) to the
				// view with the running count. Idle work stops once the view answers 0, so an
				// answer of 0 on pass 0 ends it after one pass.
				while (PeekMessageA(msgCur, 0, 0u, 0u, 0u) == 0)
				{
					if (idleCount == 0)
					{
						SendMessageA(*(int*)((nint)parent + 32), 289u, 0u, *(int*)((nint)view + 32));
					}
					idle = SendMessageA(*(int*)((nint)view + 32), 874u, 0u, idleCount);
					idleCount++;
					if (idle == 0)
					{
						break;
					}
				}
			}
			if (PeekMessageA(msgCur, 0, 0u, 0u, 0u) != 0)
			{
				do
				{
					// Keyboard handling comes first, and a result of 0 ends the edit loop.
					if (PreProcessKeyboardMessageLoop(view, msgCur) == 0)
					{
						return;
					}
					// A 0 from the mouse filter means the message was not swallowed, so
					// AfxPumpMessage dispatches it normally.
					if (ProcessMouseMessageLoop(view, msgCur) == 0)
					{
						// AfxPumpMessage returns 0 on WM_QUIT. The edit is aborted and the quit
						// message is posted again, so the outer loop also ends.
						if (AfxPumpMessage() == 0)
						{
							((WinFormsExtension.DataGridViewBase)GetGridControl(view).ActiveView).AbortEdit();
							AfxPostQuitMessage(0);
							return;
						}
						// A message that AfxIsIdleMessage accepts re-arms idle processing with the
						// count back at 0, so the next empty queue sends WM_ENTERIDLE again.
						if (AfxIsIdleMessage(msgCur) != 0)
						{
							idle = 1;
							idleCount = 0;
						}
					}
				}
				while (PeekMessageA(msgCur, 0, 0u, 0u, 0u) != 0);
			}
		}
	}

	/// <summary>
	/// Looks two levels up from the view's window. When the grandparent is the main frame, the
	/// parent's handle is returned. Otherwise the grandparent's handle is returned, or null when
	/// there is no grandparent.
	/// </summary>
	internal unsafe static HWND__* GetMainFrameHwnd(CDDEWinFormsView* view)
	{
		CWnd* parent = WndFromHandle(GetParent(*(int*)((nint)view + 32)));
		CWnd* grandparent = WndFromHandle(GetParent(*(int*)((nint)parent + 32)));
		HWND__* result;
		if (grandparent == GetMainFrame((CWnd*)view))
		{
			result = (HWND__*)(*(int*)((nint)parent + 32));
		}
		else
		{
			int hwnd;
			if (grandparent == null)
			{
				hwnd = 0;
			}
			else
			{
				hwnd = *(int*)((nint)grandparent + 32);
			}
			result = (HWND__*)hwnd;
		}
		return result;
	}

	/// <summary>
	/// A temporary window procedure installed by ProcessMouseMessageLoop. It answers
	/// WM_MOUSEACTIVATE (33) with 4, MA_NOACTIVATEANDEAT, so the window is not activated and the
	/// click is discarded. Every other message goes on to the procedure saved in previousWndProc.
	/// </summary>
	internal unsafe static int SkipMouseEvent(HWND__* hWnd, uint nMsg, uint wParam, int lParam)
	{
		if (nMsg != 33u)
		{
			return CallWindowProcA(previousWndProc, hWnd, nMsg, wParam, lParam);
		}
		return 4;
	}

	/// <summary>
	/// Decides whether an input message for another window is swallowed during an edit. A null
	/// hwnd, or a message for the view, the grid, its active view, a child of the grid, the main
	/// frame or a window that IsPreProcessWindow accepts, returns 0 and is pumped normally.
	/// </summary>
	internal unsafe static int ProcessMouseMessageLoop(CDDEWinFormsView* view, tagMSG* pMsg)
	{
		HWND__* mainFrameHwnd = GetMainFrameHwnd(view);
		HWND__* gridControlHWnd = GetControlHWnd(GetGridControl(view));
		HWND__* activeViewHWnd = GetControlHWnd(GetGridControl(view).ActiveView);
		uint hwnd = (uint)(*(int*)pMsg);
		int result;
		if (hwnd != 0u && (int)hwnd != *(int*)((nint)view + 32) && (nint)hwnd != (nint)gridControlHWnd && (nint)hwnd != (nint)activeViewHWnd && (nint)hwnd != (nint)mainFrameHwnd && IsChild(gridControlHWnd, hwnd) == 0 && IsPreProcessWindow(view, *(int*)pMsg) == 0)
		{
			uint msg = (uint)(*(int*)((nint)pMsg + 4));
			// Only keyboard messages (256–265), non-client button messages (161–173) and client
			// button messages (513–525) are filtered. Message 522, the mouse wheel, is left out of
			// the client range.
			if ((msg >= 256u && msg <= 265u) || (msg >= 161u && msg <= 173u) || (msg >= 513u && msg <= 525u && msg != 522u))
			{
				// For a live window that gets a mouse or non-client mouse message, the edit is
				// committed first. If CommitAndEndEdit succeeds, the method returns 0 and the
				// click is delivered normally. Keyboard messages never pass this test, so they are
				// always swallowed.
				if (IsWindow(*(int*)pMsg) != 0 && ((msg >= 512u && msg <= 526u) || (msg >= 160u && msg <= 169u)) && ((WinFormsExtension.DataGridViewBase)GetGridControl(view).ActiveView).CommitAndEndEdit())
				{
					result = 0;
					return result;
				}
				// Subclasses the target window (GWL_WNDPROC, -4) with SkipMouseEvent, removes only
				// this message for this window with PM_REMOVE, then restores the saved procedure
				// and clears previousWndProc. Any WM_MOUSEACTIVATE the window receives during the
				// removal is answered by SkipMouseEvent.
				previousWndProc = SetWindowLongA(*(int*)pMsg, -4, skipMouseEventProc);
				uint message = (uint)(*(int*)((nint)pMsg + 4));
				PeekMessageA(pMsg, *(int*)pMsg, message, message, 1u);
				if (previousWndProc != 0)
				{
					SetWindowLongA(*(int*)pMsg, -4, previousWndProc);
					previousWndProc = 0;
				}
				// A result of 1 tells Edit that the message has been consumed and must not be
				// pumped.
				result = 1;
			}
			else
			{
				result = 0;
			}
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal unsafe static void HandleInitDialog(CDDEWinFormsView* view)
	{
		WinFormsViewHandleInitDialog((CWnd*)view, 0);
	}

	/// <summary>
	/// Returns 0 whatever exception or flag is passed.
	/// </summary>
	internal unsafe static int CanTabOut(CDDEWinFormsView* view, CPLException* exception, int bShowErrorMessage)
	{
		return 0;
	}

	/// <summary>
	/// Uses the same lazy proxy creation as the CreepView variant, with the WinForms-view handle
	/// slot four bytes into the factory.
	/// </summary>
	internal unsafe static CDDEWinFormsView.delegate_proxy_type GetDelegateProxy(msclr.delegate_map.@internal.WinFormsViewProxyFactory* factory, CDDEWinFormsView* pNativeTarget)
	{
		WinFormsViewProxyHandle* proxy = (WinFormsViewProxyHandle*)((nint)factory + 4);
		if (GetProxy(proxy) == null)
		{
			SetProxy(proxy, new CDDEWinFormsView.delegate_proxy_type(pNativeTarget));
		}
		return GetProxy(proxy);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static WinFormsViewProxyHandle* SetProxy(WinFormsViewProxyHandle* proxy, CDDEWinFormsView.delegate_proxy_type target)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)proxy));
		handle.Target = target;
		return proxy;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static WinFormsViewProxyHandle* InitProxy(WinFormsViewProxyHandle* proxy)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)proxy = handle.ToInt32();
		return proxy;
	}

	internal unsafe static int IsEqual(CDDEViewBar.WinFormsViewSink* sink, void* p)
	{
		return (nint)p == *(int*)((nint)sink + 8) ? 1 : 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static ViewBarControlRoot* InitViewBarControl(ViewBarControlRoot* root)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)root = handle.ToInt32();
		return root;
	}

	/// <summary>
	/// Copies the horizontal and vertical values into the two floats at offset 168, but only when
	/// the damper has no owner object. With an owner, the call changes nothing.
	/// </summary>
	internal unsafe static void SetPrimaryPair(CDamper* damper, CHorzVertPair* pair)
	{
		if (GetOwnerObject(damper) == null)
		{
			*(float*)((nint)damper + 168) = *(float*)pair;
			*(float*)((nint)damper + 168 + 4) = *(float*)((nint)pair + 4);
		}
	}

	/// <summary>
	/// Follows the same rule as SetPrimaryPair, writing the floats at offset 176 instead.
	/// </summary>
	internal unsafe static void SetSecondaryPair(CDamper* damper, CHorzVertPair* pair)
	{
		if (GetOwnerObject(damper) == null)
		{
			*(float*)((nint)damper + 176) = *(float*)pair;
			*(float*)((nint)damper + 176 + 4) = *(float*)((nint)pair + 4);
		}
	}

	/// <summary>
	/// Allocates 3744 bytes and constructs the view in place. A null allocation gives a null result
	/// without construction. If the constructor throws, constructed stays false, and the finally
	/// block releases the raw memory through OperatorDelete before the exception continues.
	/// </summary>
	internal unsafe static CObject* CreateDamperView()
	{
		CDamperView* memory = (CDamperView*)@new(3744u);
		bool constructed = false;
		CDamperView* view;
		try
		{
			view = (memory != null) ? ConstructDamperView(memory) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
			}
		}
		return (CObject*)view;
	}

	internal unsafe static CRuntimeClass* GetDamperViewBaseClass()
	{
		return GetManagedViewClass();
	}

	/// <summary>
	/// All three destroy entry points cast to CManagedSupportView and run the same destruction.
	/// </summary>
	internal unsafe static void DestroyDamperView(CDamperView* view)
	{
		DestroyManagedSupportView((CManagedSupportView*)view);
	}

	internal unsafe static void DestroyDamperViewPart(DamperViewSupportPart* part)
	{
		DestroyManagedSupportView((CManagedSupportView*)part);
	}

	internal unsafe static void DestroyDamperViewPart(DamperViewExtraPart* part)
	{
		DestroyManagedSupportView((CManagedSupportView*)part);
	}

	internal unsafe static AFX_MSGMAP* GetDamperViewMessageMap(CDamperView* view)
	{
		return GetDamperViewThisMessageMap();
	}

	/// <summary>
	/// Succeeds only if both steps succeed. The pane toolbar, 352 bytes into the view, is created
	/// with id 188 as a child of the view only after the base window exists, because &amp;&amp;
	/// skips it when the first call fails.
	/// </summary>
	internal unsafe static int CreateDamperViewWindow(CDamperView* view, sbyte* lpszClassName, sbyte* lpszWindowName, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, uint nID, CCreateContext* pContext)
	{
		int result;
		if (CreateManagedExtraDataView((CManagedExtraDataView*)view, lpszClassName, lpszWindowName, dwStyle, rect, pParentWnd, nID, pContext) != 0 && CreatePaneToolBar((CPaneToolBar*)((nint)view + 352), (CWnd*)view, 188u) != 0)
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
	/// An empty path counts as not relative. Only a non-empty path that PathIsRelativeA accepts
	/// gives 1, so "data\f.txt" gives 1 and "C:\f.txt" gives 0.
	/// </summary>
	internal unsafe static int HasRelativePath(CDynForce* force)
	{
		int result;
		ATL.CStringA* path = (ATL.CStringA*)((nint)force + 112);
		if (!IsEmpty(path) && PathIsRelativeA(GetString(path)) != 0)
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
	/// Uses the same allocate, construct or free pattern as CreateDamperView, with a 336-byte
	/// object.
	/// </summary>
	internal unsafe static CObject* CreateDynamicForceView()
	{
		CDynamicForceView* memory = (CDynamicForceView*)@new(336u);
		bool constructed = false;
		CDynamicForceView* view;
		try
		{
			view = (memory != null) ? ConstructDynamicForceView(memory) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
			}
		}
		return (CObject*)view;
	}

	internal unsafe static CRuntimeClass* GetDynamicForceViewBaseClass()
	{
		return GetManagedViewClass();
	}

	internal unsafe static void DestroyDynamicForceViewPart(DynamicForceViewPart* part)
	{
		DestroyManagedExtraDataView((CManagedExtraDataView*)part);
	}

	internal unsafe static CDynamicForceView.delegate_proxy_type GetDelegateProxy(msclr.delegate_map.@internal.DynamicForceViewProxyFactory* factory, CDynamicForceView* pNativeTarget)
	{
		DynamicForceViewProxyHandle* proxy = (DynamicForceViewProxyHandle*)((nint)factory + 4);
		if (GetProxy(proxy) == null)
		{
			SetProxy(proxy, new CDynamicForceView.delegate_proxy_type(pNativeTarget));
		}
		return GetProxy(proxy);
	}

	[SecuritySafeCritical]
	internal unsafe static CDynamicForceView.delegate_proxy_type GetProxyTarget(DynamicForceViewProxyHandle* proxy)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)proxy));
		return (CDynamicForceView.delegate_proxy_type)handle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static CDynamicForceView.delegate_proxy_type GetProxy(DynamicForceViewProxyHandle* proxy)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)proxy));
		return (CDynamicForceView.delegate_proxy_type)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static DynamicForceViewProxyHandle* SetProxy(DynamicForceViewProxyHandle* proxy, CDynamicForceView.delegate_proxy_type target)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)proxy));
		handle.Target = target;
		return proxy;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeProxy(DynamicForceViewProxyHandle* proxy)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)proxy));
		handle.Free();
		*(int*)proxy = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static DynamicForceViewProxyHandle* InitProxy(DynamicForceViewProxyHandle* proxy)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)proxy = handle.ToInt32();
		return proxy;
	}

	/// <summary>
	/// Uses the same allocate, construct or free pattern, with a 3704-byte object.
	/// </summary>
	internal unsafe static CObject* CreateFatigueView()
	{
		CFatigueView* memory = (CFatigueView*)@new(3704u);
		bool constructed = false;
		CFatigueView* view;
		try
		{
			view = (memory != null) ? ConstructFatigueView(memory) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
			}
		}
		return (CObject*)view;
	}

	internal unsafe static CRuntimeClass* GetFatigueViewBaseClass()
	{
		return GetManagedViewClass();
	}

	internal unsafe static AFX_MSGMAP* GetFatigueViewMessageMap(CFatigueView* view)
	{
		return GetFatigueViewThisMessageMap();
	}

	/// <summary>
	/// Retags the row that showed the replaced object. The old object pointer is read 4 bytes into
	/// the event arguments and the replacement from its first field. Then only that row is
	/// invalidated, so it repaints with the new tag.
	/// </summary>
	internal unsafe static void HandleRelationObjectReplaceEvent(CFatigueView* view, CPipeline* pipeline, CObjectReplaceEventArgs* e)
	{
		CPLObject* oldObject = (CPLObject*)(*(int*)((nint)e + 4));
		FatigueViewRoot* root = (FatigueViewRoot*)((nint)view + 304);
		DataGridViewRow row = ((DataLib.GridView)GetDataGridView(root)).GetRowWithTag(oldObject);
		row.Tag = *(int*)e;
		((DataGridView)GetDataGridView(root)).InvalidateRow(row.Index);
	}

	/// <summary>
	/// The flag at offset 292 is 0 only while DeleteRowWithTag removes the matching row, and it is
	/// set to 1 afterwards, whatever value it held before.
	/// </summary>
	internal unsafe static void HandleRelationObjectPreDeleteRelationsEvent(CFatigueView* view, CPipelineBase* pipeline, CObjectEventArgs* e)
	{
		*(int*)((nint)view + 292) = 0;
		CPLObject* objectToDelete = (CPLObject*)(*(int*)e);
		((DataLib.GridView)GetDataGridView((FatigueViewRoot*)((nint)view + 304))).DeleteRowWithTag(objectToDelete);
		*(int*)((nint)view + 292) = 1;
	}

	internal unsafe static int GetSelectedRowCount(CFatigueView* view)
	{
		return ((DataGridView)GetDataGridView((FatigueViewRoot*)((nint)view + 304))).SelectedRows.Count;
	}

	/// <summary>
	/// Sets the field 4 bytes into the event arguments to 1 when FindObject does not find the
	/// imported object in the collection at offset 128, and to 0 when it does.
	/// </summary>
	internal unsafe static void OnDBaseImportEvent(CFatigueView* view, CWnd* sender, CImportFromDBaseEventArgs* e)
	{
		int notFound = (nint)FindObject(*(int*)((nint)view + 128), GetImportedObject(e)) == 0 ? 1 : 0;
		*(int*)((nint)e + 4) = notFound;
	}

	internal unsafe static void DestroyFatigueIntSet(FatigueIntSet* set)
	{
		DestroyIntSet((CIntSet*)set);
	}

	/// <summary>
	/// Resizes the data grid (slot 308 bytes into the view) to one row more than the count at
	/// offset 60 of the current row's diagram, so a count of 5 gives 6 rows. Redraw is turned off
	/// around the RowCount change, and the grid is refreshed once afterwards. Nothing happens when
	/// no row is current.
	/// </summary>
	internal unsafe static void HandleCreepRelationObjectReplaceEvent(CFatigueView* view, object sender, DataLib.GridViewCtrlRowEventArgs e)
	{
		CStressCycleDiagram* current = ((DataLib.GridView)GetDataGridView((FatigueViewRoot*)((nint)view + 304))).CurrentRowTag;
		if (current != null)
		{
			FatigueDataViewRoot* dataView = (FatigueDataViewRoot*)((nint)view + 308);
			Win32Native.NativeMethods.EnableControlRedraw((Control)GetDataGridView(dataView), false);
			int count = *(int*)((nint)current + 60);
			((DataGridView)GetDataGridView(dataView)).RowCount = count + 1;
			Win32Native.NativeMethods.EnableControlRedraw((Control)GetDataGridView(dataView), true);
			((Control)GetDataGridView(dataView)).Refresh();
		}
	}

	/// <summary>
	/// These are the same handle-slot accessors as for the CreepView root, typed for the fatigue
	/// data grid at offset 308. The FatigueViewRoot set below serves the main grid at offset 304.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static DataLib.FatigueDataView GetDataGridView(FatigueDataViewRoot* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		return (DataLib.FatigueDataView)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static FatigueDataViewRoot* SetDataGridView(FatigueDataViewRoot* root, DataLib.FatigueDataView view)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Target = view;
		return root;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeDataGridView(FatigueDataViewRoot* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Free();
		*(int*)root = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static FatigueDataViewRoot* InitDataGridView(FatigueDataViewRoot* root)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)root = handle.ToInt32();
		return root;
	}

	[SecuritySafeCritical]
	internal unsafe static DataLib.FatigueView GetDataGridView(FatigueViewRoot* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		return (DataLib.FatigueView)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static FatigueViewRoot* SetDataGridView(FatigueViewRoot* root, DataLib.FatigueView view)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Target = view;
		return root;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeDataGridView(FatigueViewRoot* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Free();
		*(int*)root = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static FatigueViewRoot* InitDataGridView(FatigueViewRoot* root)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)root = handle.ToInt32();
		return root;
	}

	/// <summary>
	/// Uses the same lazy proxy creation as the other views, with the fatigue-view handle slot four
	/// bytes into the factory.
	/// </summary>
	internal unsafe static CFatigueView.delegate_proxy_type GetDelegateProxy(msclr.delegate_map.@internal.FatigueViewProxyFactory* factory, CFatigueView* pNativeTarget)
	{
		FatigueViewProxyHandle* proxy = (FatigueViewProxyHandle*)((nint)factory + 4);
		if (GetProxy(proxy) == null)
		{
			SetProxy(proxy, new CFatigueView.delegate_proxy_type(pNativeTarget));
		}
		return GetProxy(proxy);
	}

	[SecuritySafeCritical]
	internal unsafe static CFatigueView.delegate_proxy_type GetProxyTarget(FatigueViewProxyHandle* proxy)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)proxy));
		return (CFatigueView.delegate_proxy_type)handle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static CFatigueView.delegate_proxy_type GetProxy(FatigueViewProxyHandle* proxy)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)proxy));
		return (CFatigueView.delegate_proxy_type)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static FatigueViewProxyHandle* SetProxy(FatigueViewProxyHandle* proxy, CFatigueView.delegate_proxy_type target)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)proxy));
		handle.Target = target;
		return proxy;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeProxy(FatigueViewProxyHandle* proxy)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)proxy));
		handle.Free();
		*(int*)proxy = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static FatigueViewProxyHandle* InitProxy(FatigueViewProxyHandle* proxy)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)proxy = handle.ToInt32();
		return proxy;
	}

	/// <summary>
	/// Returns the diagram tagged on the row of the cell-value event, taken from the main fatigue
	/// grid.
	/// </summary>
	internal unsafe static CStressCycleDiagram* StressCycleRowTag(CFatigueView* view, DataGridViewCellValueEventArgs e)
	{
		return ((DataLib.GridView)GetDataGridView((FatigueViewRoot*)((nint)view + 304))).GetRowTag(e.RowIndex);
	}

	internal unsafe static int IsEqual(CDBaseDlg.FatigueViewSink* sink, void* p)
	{
		return (nint)p == *(int*)((nint)sink + 8) ? 1 : 0;
	}

	internal unsafe static int IsEqual(CPipelineBase.FatigueViewSink* sink, void* p)
	{
		return (nint)p == *(int*)((nint)sink + 8) ? 1 : 0;
	}

	internal unsafe static int IsEqual(CPipeline.FatigueViewSink* sink, void* p)
	{
		return (nint)p == *(int*)((nint)sink + 8) ? 1 : 0;
	}

	/// <summary>
	/// Uses the same allocate, construct or free pattern, with a 344-byte object.
	/// </summary>
	internal unsafe static CObject* CreateForceView()
	{
		CForceView* memory = (CForceView*)@new(344u);
		bool constructed = false;
		CForceView* view;
		try
		{
			view = (memory != null) ? ConstructForceView(memory) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
			}
		}
		return (CObject*)view;
	}

	internal unsafe static CRuntimeClass* GetForceViewBaseClass()
	{
		return GetManagedViewClass();
	}

	internal unsafe static void DestroyForceViewPart(ForceViewPart* part)
	{
		DestroyManagedExtraDataView((CManagedExtraDataView*)part);
	}

	/// <summary>
	/// Acts only when bit 3 (value 8) of the flags at offset 308 is set and the row carries a
	/// force. The force is shown before the base extra-data handler runs.
	/// </summary>
	internal unsafe static void OnForceRowChanged(CForceView* view, object sender, DataLib.GridViewCtrlRowEventArgs e)
	{
		CForce* force = GetForceRowTag((ForceViewPart*)view, e);
		if ((*(int*)((nint)view + 308) & 8) != 0 && force != null)
		{
			ShowForce(view, force);
			OnExtraDataRowChanged((CManagedExtraDataView*)view, sender, e);
		}
	}

	/// <summary>
	/// Selecting extra data shows it through ShowForce, so the pointer is passed on as a CForce.
	/// </summary>
	internal unsafe static void SelectExtraData(CForceView* view, CExtraData* pExtraData)
	{
		ShowForce(view, (CForce*)pExtraData);
	}

	/// <summary>
	/// Invokes the ModeCountChanged handler held 336 bytes into the view only when bit 0 of the
	/// flags at offset 340 is set. It passes the main pipeline's mode count plus one, so a count of
	/// 3 is reported as 4.
	/// </summary>
	internal unsafe static void OnPipelineModeCountChanged(CForceView* view, CPipelineBase* pipeline, CObjectEventArgs* e)
	{
		if ((*(int*)((nint)view + 340) & 1) != 0)
		{
			GetModeCountChanged((ModeCountChangedRoot*)((nint)view + 336)).Invoke(new DataLib.ModeCountChangedEventArgs(GetModeCount((CPipelineBase*)GetMainPipeline()) + 1));
		}
	}

	/// <summary>
	/// The slot holds a single delegate, which SetModeCountChanged replaces rather than adding to.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static DataLib.ModeCountChangedEventHandler GetModeCountChanged(ModeCountChangedRoot* root)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		return (DataLib.ModeCountChangedEventHandler)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ModeCountChangedRoot* SetModeCountChanged(ModeCountChangedRoot* root, DataLib.ModeCountChangedEventHandler handler)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Target = handler;
		return root;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static ModeCountChangedRoot* InitModeCountChanged(ModeCountChangedRoot* root)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)root = handle.ToInt32();
		return root;
	}

	/// <summary>
	/// Uses the same lazy proxy creation, with the force-view handle slot four bytes into the
	/// factory.
	/// </summary>
	internal unsafe static CForceView.delegate_proxy_type GetDelegateProxy(msclr.delegate_map.@internal.ForceViewProxyFactory* factory, CForceView* pNativeTarget)
	{
		ForceViewProxyHandle* proxy = (ForceViewProxyHandle*)((nint)factory + 4);
		if (GetProxy(proxy) == null)
		{
			SetProxy(proxy, new CForceView.delegate_proxy_type(pNativeTarget));
		}
		return GetProxy(proxy);
	}

	[SecuritySafeCritical]
	internal unsafe static CForceView.delegate_proxy_type GetProxyTarget(ForceViewProxyHandle* proxy)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)proxy));
		return (CForceView.delegate_proxy_type)handle.Target;
	}
}
