using System.IO;
using System.Reflection;

namespace Win32Native;

/// <summary>
/// The window calls the controls make, done with WinForms means so that they work under Mono
/// as well as on Windows.
/// </summary>
public static class NativeMethods {
	private static readonly MethodInfo WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

	/// <summary>
	/// Queues the message to the control's WndProc; returns false when no control owns the handle.
	/// </summary>
	public static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam) {
		Control control = Control.FromHandle(hWnd);
		if (control == null) return false;
		control.BeginInvoke(new Action(() => SendMessage(hWnd, msg, wParam, lParam)));
		return true;
	}

	/// <summary>
	/// Passes the message to the control's WndProc at once and returns its result.
	/// </summary>
	public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam) {
		Control control = Control.FromHandle(hWnd);
		if (control == null) return IntPtr.Zero;
		object[] args = { Message.Create(hWnd, msg, wParam, lParam) };
		WndProc.Invoke(control, args);
		return ((Message)args[0]).Result;
	}

	/// <summary>
	/// Adds and removes window styles. Of the styles the controls change, ES_NUMBER is kept by a
	/// key filter that lets only digits and control keys into the text box.
	/// </summary>
	public static bool ModifyStyle(IntPtr hWnd, int add, int remove) {
		if (Control.FromHandle(hWnd) is not TextBoxBase textBox) return false;
		if (((add | remove) & ES.ES_NUMBER) != 0) textBox.KeyPress -= DigitsOnly;
		if ((add & ES.ES_NUMBER) != 0) textBox.KeyPress += DigitsOnly;
		return true;
	}

	public const int WM_CUT = 0x0300, WM_COPY = 0x0301, WM_PASTE = 0x0302;

	public static bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam) =>
		PostMessage(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam));

	public static bool GetCursorPos(ref POINT point) {
		Point position = Cursor.Position;
		point.x = position.X;
		point.y = position.Y;
		return true;
	}

	/// <summary>
	/// The control's bounds in screen coordinates.
	/// </summary>
	public static bool GetWindowRect(IntPtr hWnd, ref RECT rect) {
		Control control = Control.FromHandle(hWnd);
		if (control == null) return false;
		Rectangle bounds = control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
		rect.left = bounds.Left;
		rect.top = bounds.Top;
		rect.right = bounds.Right;
		rect.bottom = bounds.Bottom;
		return true;
	}

	/// <summary>
	/// The handle of the control of an open form that has captured the mouse, or zero.
	/// </summary>
	public static IntPtr GetCapture() {
		foreach (Form form in Application.OpenForms) {
			Control control = FindCapture(form);
			if (control != null) return control.Handle;
		}
		return IntPtr.Zero;
	}

	private static Control FindCapture(Control control) {
		if (control.Capture) return control;
		foreach (Control child in control.Controls) {
			Control found = FindCapture(child);
			if (found != null) return found;
		}
		return null;
	}

	/// <summary>
	/// Shows the cursor (none for zero) and returns the handle of the previous one.
	/// </summary>
	public static IntPtr SetCursor(IntPtr hCursor) {
		IntPtr previous = Cursor.Current?.Handle ?? IntPtr.Zero;
		Cursor.Current = hCursor == IntPtr.Zero ? null : new Cursor(hCursor);
		return previous;
	}

	/// <summary>
	/// Stops (false) or resumes (true) the control's layout; resuming repaints it.
	/// </summary>
	public static void EnableControlRedraw(Control control, bool enable) {
		if (!enable) {
			control.SuspendLayout();
			return;
		}
		control.ResumeLayout();
		control.Invalidate(true);
	}

	public static bool PathIsRelative(string path) => !Path.IsPathRooted(path);

	/// <summary>
	/// The path relative to the current directory (empty when there is none, e.g. another drive),
	/// or the full path when relative is false.
	/// </summary>
	public static string PathFullOrRelative(string path, bool relative) {
		string full = Path.GetFullPath(path);
		if (!relative) return full;
		string directory = Environment.CurrentDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
		if (Path.GetPathRoot(full) != Path.GetPathRoot(directory)) return string.Empty;
		string result = Uri.UnescapeDataString(new Uri(directory).MakeRelativeUri(new Uri(full)).ToString());
		return result.Replace('/', Path.DirectorySeparatorChar);
	}

	private static void DigitsOnly(object sender, KeyPressEventArgs e) {
		e.Handled |= !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
	}
}
