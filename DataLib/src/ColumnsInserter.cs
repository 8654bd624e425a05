using System.Windows.Forms;

namespace DataLib
{
    internal static class ColumnsInserter
    {
        public static void InsertRange(this DataGridViewColumnCollection columnCollection, int startIndex, params DataGridViewColumn[] columns)
        {
            // Each column lands after the previous one, so the array order is kept from startIndex
            // onward.
            foreach (DataGridViewColumn column in columns) columnCollection.Insert(startIndex++, column);
        }
    }
}
