/*
 * Row header cell that shows each row's one-based position, right-aligned, instead of any stored
 * header value.
 */
namespace WinFormsExtension;
public class DataGridViewRowNumberedHeaderCell : DataGridViewRowHeaderCell {
	public DataGridViewRowNumberedHeaderCell() {
		Style = new DataGridViewCellStyle(this.Style) {
			Alignment = DataGridViewContentAlignment.MiddleRight
		};
	}
	protected override object GetValue(int rowIndex) {
		return (rowIndex + 1).ToString();
	}
}
