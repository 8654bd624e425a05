/*
 * Signature for handlers that receive the sender and an InitializeEditingControlEventArgs.
 */
namespace WinFormsExtension
{
    public delegate void InitializeEditingControlEventHandler(object sender, InitializeEditingControlEventArgs e);
}
