using System.ComponentModel;

namespace WinFormsExtension;

/// <summary>
/// The text about to be pasted, read from the clipboard; set Handled to refuse the paste.
/// </summary>
public class TextPasteEventArgs : HandledEventArgs {
	public string Text { get; } = Clipboard.GetText();
}
