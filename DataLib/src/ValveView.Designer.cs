using System.ComponentModel;
using System.Windows.Forms;
using WinFormsExtension;
using DataLib.Properties;
using Win32Native;

namespace DataLib
{
    partial class ValveView
    {
		#region Constructing

		/// <summary>
		/// Для поддержки конструктора требуется этот метод - не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ValveView));
            DataGridViewTextBoxColumn colNodes = new DataGridViewTextBoxColumn();
            GridViewComboBoxColumn colType = new GridViewComboBoxColumn();
            GridViewReal32Column colW1 = new GridViewReal32Column();
            GridViewReal32Column colW2 = new GridViewReal32Column();
            GridViewReal32Column colW3 = new GridViewReal32Column();
            GridViewReal32Column colWop = new GridViewReal32Column();
            DataGridViewTextBoxColumn colDataBase = new DataGridViewTextBoxColumn();
            GridViewReal32Column colLength = new GridViewReal32Column();
            GridViewReal32Column colVl1 = new GridViewReal32Column();
            GridViewReal32Column colVl2 = new GridViewReal32Column();
            GridViewReal32Column colL1 = new GridViewReal32Column();
            GridViewReal32Column colL2 = new GridViewReal32Column();
            GridViewReal32Column colL3 = new GridViewReal32Column();
            GridViewReal32Column colL4 = new GridViewReal32Column();
            DataGridViewTextBoxColumn colDesign = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn colComment = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // colNodes
            // 
            resources.ApplyResources(colNodes, "colNodes");
            colNodes.Name = "colNodes";
            colNodes.ReadOnly = true;
            colNodes.FillWeight = 7F;
            // 
            // colType
            // 
            colType.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            resources.ApplyResources(colType, "colType");
            colType.Items.AddRange(new object[] {
            DataLib.Properties.Resources.ValveTypeGeneral,
            DataLib.Properties.Resources.ValveTypeLeftHalf,
            DataLib.Properties.Resources.ValveTypeRightHalf,
            DataLib.Properties.Resources.ValveTypeAngular,
            DataLib.Properties.Resources.ValveTypeWithOffset,
            DataLib.Properties.Resources.ValveType3Way});
            colType.Name = "colType";
            colType.FillWeight = 8.9F;
            // 
            // colW1
            // 
            colW1.DefaultValue = new float?(-1F);
            resources.ApplyResources(colW1, "colW1");
            colW1.Name = "colW1";
            colW1.FillWeight = 4.55F;
            // 
            // colW2
            // 
            colW2.DefaultValue = new float?(-1F);
            resources.ApplyResources(colW2, "colW2");
            colW2.Name = "colW2";
            colW2.FillWeight = 4.55F;
            // 
            // colW3
            // 
            colW3.DefaultValue = new float?(-1F);
            resources.ApplyResources(colW3, "colW3");
            colW3.Name = "colW3";
            colW3.FillWeight = 4.55F;
            // 
            // colWop
            // 
            colWop.DefaultValue = new float?(-1F);
            resources.ApplyResources(colWop, "colWop");
            colWop.Name = "colWop";
            colWop.FillWeight = 4.55F;
            // 
            // colDataBase
            // 
            colDataBase.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            resources.ApplyResources(colDataBase, "colDataBase");
            colDataBase.Name = "colDataBase";
            colDataBase.FillWeight = 5.94F;
            // 
            // colLength
            // 
            resources.ApplyResources(colLength, "colLength");
            colLength.Name = "colLength";
            colLength.ReadOnly = true;
            colLength.FillWeight = 4.75F;
            // 
            // colVl1
            // 
            resources.ApplyResources(colVl1, "colVl1");
            colVl1.Name = "colVl1";
            colVl1.FillWeight = 4.75F;
            // 
            // colVl2
            // 
            resources.ApplyResources(colVl2, "colVl2");
            colVl2.Name = "colVl2";
            colVl2.FillWeight = 4.75F;
            // 
            // colL1
            // 
            resources.ApplyResources(colL1, "colL1");
            colL1.Name = "colL1";
            colL1.FillWeight = 4.75F;
            // 
            // colL2
            // 
            resources.ApplyResources(colL2, "colL2");
            colL2.Name = "colL2";
            colL2.FillWeight = 4.75F;
            // 
            // colL3
            // 
            resources.ApplyResources(colL3, "colL3");
            colL3.Name = "colL3";
            colL3.FillWeight = 4.75F;
            // 
            // colL4
            // 
            resources.ApplyResources(colL4, "colL4");
            colL4.Name = "colL4";
            colL4.FillWeight = 4.75F;
            // 
            // colDesign
            // 
            resources.ApplyResources(colDesign, "colDesign");
            colDesign.Name = "colDesign";
            colDesign.FillWeight = 10.67F;
            // 
            // colComment
            // 
            resources.ApplyResources(colComment, "colComment");
            colComment.Name = "colComment";
            colComment.FillWeight = 30F;
            // 
            // ValveView
            // 
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            ContextMenuStrip.Remove(ItemAddRowName);
            ContextMenuStrip.Remove(ItemDeleteRowName);
            AddPropertiesItem();
            Columns.AddRange(new DataGridViewColumn[] {
            colNodes,
            colType,
            colW1,
            colW2,
            colW3,
            colWop,
            colDataBase,
            colLength,
            colVl1,
            colVl2,
            colL1,
            colL2,
            colL3,
            colL4,
            colDesign,
            colComment});
            Dock = DockStyle.Fill;
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
