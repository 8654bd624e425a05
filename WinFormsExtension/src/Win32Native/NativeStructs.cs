/*
 * Win32 structures, enums, a callback delegate and constants for calls into native window code.
 * The sequential-layout structs mirror native memory field by field, so their field order and
 * types must stay as they are for marshalling. The remaining structs and the static class only
 * group message, style and notification values as constants.
 */
using System.Runtime.InteropServices;
using System.Security;

#pragma warning disable CA1401, CA2101, CA1060, CA1021, SYSLIB1054, CA1401

namespace Win32Native;
[StructLayout(LayoutKind.Sequential)]
public struct COMBOBOXINFO {
	/// <summary>
	/// Must hold the size of this struct, for example Marshal.SizeOf&lt;COMBOBOXINFO&gt;(), before
	/// the struct is passed to native code.
	/// </summary>
	public int cbSize;
	public RECT rcItem;
	public RECT rcButton;
	public ComboBoxButtonState buttonState;
	/// <summary>
	/// Window handles of the combo box, its edit part and its drop-down list.
	/// </summary>
	public IntPtr hwndCombo;
	public IntPtr hwndEdit;
	public IntPtr hwndList;
}

/// <summary>
/// The int base keeps buttonState four bytes wide, matching the native field.
/// </summary>
public enum ComboBoxButtonState : int {
	STATE_SYSTEM_NONE = 0 //The button has no action.
,
	STATE_SYSTEM_INVISIBLE = 0x00008000 //The button is invisible.
,
	STATE_SYSTEM_PRESSED = 0x00000008 //The button is pressed.
}

/// <summary>
/// Event codes carried in the wParam of WM_DEVICECHANGE.
/// </summary>
public struct DeviceChangeEvent {
	// http://msdn.microsoft.com/en-us/library/aa363480.aspx
	public const int DBT_CONFIGCHANGECANCELED = 0x0019;
	public const int DBT_CONFIGCHANGED = 0x0018;
	public const int DBT_CUSTOMEVENT = 0x8006;
	public const int DBT_DEVICEARRIVAL = 0x8000;
	public const int DBT_DEVICEQUERYREMOVE = 0x8001;
	public const int DBT_DEVICEQUERYREMOVEFAILED = 0x8002;
	public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
	public const int DBT_DEVICEREMOVEPENDING = 0x8003;
	public const int DBT_DEVICETYPESPECIFIC = 0x8005;
	public const int DBT_DEVNODES_CHANGED = 0x0007;
	public const int DBT_QUERYCHANGECONFIG = 0x0017;
	public const int DBT_USERDEFINED = unchecked((int)0xFFFF);
}

/// <summary>
/// Returning false stops the window enumeration.
/// </summary>
public delegate bool EnumWindowsProc(IntPtr hwnd, IntPtr lParam);

/// <summary>
/// WM_GETDLGCODE return flags, combined with bitwise OR; DLGC_WANTALLKEYS and DLGC_WANTMESSAGE
/// share one value.
/// </summary>
public struct DialogCode {
	public const int DLGC_BUTTON = (0x2000);
	public const int DLGC_DEFPUSHBUTTON = (0x0010);
	public const int DLGC_HASSETSEL = (0x0008);
	public const int DLGC_RADIOBUTTON = (0x0040);
	public const int DLGC_STATIC = (0x0100);
	public const int DLGC_UNDEFPUSHBUTTON = (0x0020);
	public const int DLGC_WANTALLKEYS = (0x0004);
	public const int DLGC_WANTARROWS = (0x0001);
	public const int DLGC_WANTCHARS = (0x0080);
	public const int DLGC_WANTMESSAGE = (0x0004);
	public const int DLGC_WANTTAB = (0x0002);
}

/// <summary>
/// Edge coordinates: right and bottom are positions, not width and height.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct RECT {
	public int left;
	public int top;
	public int right;
	public int bottom;
}

/// <summary>
/// Received by pointer with WM_WINDOWPOSCHANGING and WM_WINDOWPOSCHANGED; cx and cy are the width
/// and height.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct WINDOWPOS {
	public IntPtr hwnd;
	public IntPtr hwndInsertAfter;
	public int x;
	public int y;
	public int cx;
	public int cy;
	public uint flags;
}

/// <summary>
/// Edit control styles.
/// </summary>
public struct ES {
	/// <summary>
	/// NumberBox sets this style on its handle so that typed input is limited to digits.
	/// </summary>
	public const int ES_NUMBER = 0x2000;
}

[StructLayout(LayoutKind.Sequential)]
public struct POINT {
	public int x;
	public int y;
}

/// <summary>
/// Window message numbers.
/// </summary>
public static class WinConst {
	/// <summary>
	/// First message number free for a window class's own messages.
	/// </summary>
	public const int WM_USER = 0x0400;
}
