using System.ComponentModel;
using System.Windows.Forms;
using WinFormsExtension;
using DataLib.Properties;

namespace DataLib
{
    partial class ViewWithModeColumn
    {
        #region Constructing

        /// <summary>
        /// Для поддержки конструктора требуется этот метод - не изменяйте 
        /// содержимое этого метода в редакторе кода.
        /// </summary>
        private void InitializeComponent( )
        {
            ComponentResourceManager resources = new ComponentResourceManager( typeof( ViewWithModeColumn ) );
            this.colMode = new GridViewComboBoxTextColumn();
            ( ( ISupportInitialize ) ( this ) ).BeginInit( );
            this.SuspendLayout( );
            // 
            // colMode
            // 
            resources.ApplyResources( this.colMode, "colMode" );
            this.colMode.Name = "colMode";
            // 
            // ViewWithModeColumn
            // 
            resources.ApplyResources( this, "$this" );
            this.Columns.Add( this.colMode );
        }

        #endregion
    }
}
