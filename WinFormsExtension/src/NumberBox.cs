/*
 * Text box that applies the digit-only edit style ES_NUMBER once its window handle exists.
 */
using Win32Native;

namespace WinFormsExtension;

public class NumberBox : TextBox {
    protected override void OnHandleCreated(EventArgs e) {
        base.OnHandleCreated(e);
        NativeMethods.ModifyStyle(Handle, ES.ES_NUMBER, 0);
    }
}
