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

	private static void DigitsOnly(object sender, KeyPressEventArgs e) {
		e.Handled |= !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
	}
}
