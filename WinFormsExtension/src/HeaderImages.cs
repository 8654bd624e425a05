/*
 * Values for column header glyphs, for the header drop-down menu's entries and for its click
 * callback.
 */
namespace WinFormsExtension
{
    public enum HeaderImages
    {
        HdrImgOrdinary,
        HdrImgSortAcs,
        HdrImgSortDesc,
        HdrImgFilter,
        HdrImgFilterAsc,
        HdrImgFilterDesc
    }
    public struct HeaderMenuStripItem
    {
        public object Value;
        public string FormatedValue;
        public bool Checked;
    }
    public delegate void HeaderMenuStripItemClicked(object sender, HeaderMenuItemClickedEventArgs e);
    public enum HeaderMenuStripItems
    {
        SortAz,
        SortZa,
        /// <summary>
        /// SortAz and SortZa take 0 and 1, while ClearFilter and Filter are pinned to 3 and 4, so
        /// no member has the value 2.
        /// </summary>
        ClearFilter = 3,
        Filter = 4
    }
}
