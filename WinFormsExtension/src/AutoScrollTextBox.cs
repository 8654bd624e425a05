namespace WinFormsExtension;

/// <summary>
/// Multiline text box that shows its scroll bars only while the text does not fit.
/// </summary>
public class AutoScrollTextBox : TextBox {
	protected override void OnTextChanged(EventArgs e) {
		base.OnTextChanged(e);
		UpdateScrollBars();
	}

	protected override void OnClientSizeChanged(EventArgs e) {
		base.OnClientSizeChanged(e);
		UpdateScrollBars();
	}

	private void UpdateScrollBars() {
		if (!Multiline) return;
		Size text = TextRenderer.MeasureText(Text, Font, new Size(WordWrap ? ClientSize.Width : int.MaxValue, int.MaxValue), WordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.Default);
		bool vertical = text.Height > ClientSize.Height, horizontal = !WordWrap && text.Width > ClientSize.Width;
		ScrollBars = vertical ? (horizontal ? ScrollBars.Both : ScrollBars.Vertical) : (horizontal ? ScrollBars.Horizontal : ScrollBars.None);
	}
}
