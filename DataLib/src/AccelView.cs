/*
 * Grid view set up with one name column and three real-valued columns.
 */
using System.Windows.Forms;


namespace DataLib
{
    partial class AccelView : FillOnInsertGridView
    {
        public AccelView()
        {
            InitializeComponent();
        }
    }
}
