using System.Windows.Forms;


namespace DataLib
{
    partial class AccelView : GridView2
    {
        /// <summary>
        /// The name and three multiplier columns come from InitializeComponent.
        /// </summary>
        public AccelView()
        {
            InitializeComponent();
        }
    }
}
