/*
 * Type codes for column values: boolean, integer, float, date and text.
 */
namespace WinFormsExtension
{
    public enum ColumnValueTypeCode
    {
        Boolean,
        Integer,
        Float,
        Date,
        Text,
    }
}
