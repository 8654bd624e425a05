using System.Windows.Forms;
using WinFormsExtension;

namespace DataLib
{
    partial class DynamicLoadView
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicLoadView));
            WinFormsExtension.DataGridViewComboBoxColumn colType = new WinFormsExtension.DataGridViewComboBoxColumn();
            GridViewComboBoxTextColumn colLoadCase = new GridViewComboBoxTextColumn();
            GridViewComboBoxTextColumn colSet = new GridViewComboBoxTextColumn();
            System.Windows.Forms.DataGridViewButtonColumn colModComb = new System.Windows.Forms.DataGridViewButtonColumn();
            WinFormsExtension.DataGridViewTextBoxColumn colModDamp = new WinFormsExtension.DataGridViewTextBoxColumn();
            WinFormsExtension.DataGridViewTextBoxColumn colTotalTime = new WinFormsExtension.DataGridViewTextBoxColumn();
            WinFormsExtension.DataGridViewTextBoxColumn colIntStep = new WinFormsExtension.DataGridViewTextBoxColumn();
            WinFormsExtension.DataGridViewTextBoxColumn colOutStep = new WinFormsExtension.DataGridViewTextBoxColumn();
            System.Windows.Forms.DataGridViewCheckBoxColumn colThaAvi = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            WinFormsExtension.DataGridViewComboBoxColumn colThaStress = new WinFormsExtension.DataGridViewComboBoxColumn();
            WinFormsExtension.DataGridViewTextBoxColumn colNote = new WinFormsExtension.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // colType
            // 
            colType.ComboBoxStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            colType.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            colType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(colType, "colType");
            colType.Items.AddRange(new object[] {
            "RSM",
            "THA"});
            colType.Name = "colType";
            colType.FillWeight = 7.49F;
            // 
            // colLoadCase
            // 
            colLoadCase.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            resources.ApplyResources(colLoadCase, "colLoadCase");
            colLoadCase.Name = "colLoadCase";
            colLoadCase.FillWeight = 6.83F;
            // 
            // colSet
            // 
            colSet.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            resources.ApplyResources(colSet, "colSet");
            colSet.Name = "colSet";
            colSet.FillWeight = 14.71F;
            // 
            // colModComb
            // 
            colModComb.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(colModComb, "colModComb");
            colModComb.Name = "colModComb";
            colModComb.UseColumnTextForButtonValue = true;
            // 
            // colModDamp
            // 
            colModDamp.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            resources.ApplyResources(colModDamp, "colModDamp");
            colModDamp.Name = "colModDamp";
            colModDamp.FillWeight = 6.96F;
            // 
            // colTotalTime
            // 
            colTotalTime.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            resources.ApplyResources(colTotalTime, "colTotalTime");
            colTotalTime.Name = "colTotalTime";
            colTotalTime.FillWeight = 6.96F;
            // 
            // colIntStep
            // 
            colIntStep.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            resources.ApplyResources(colIntStep, "colIntStep");
            colIntStep.Name = "colIntStep";
            colIntStep.FillWeight = 6.96F;
            // 
            // colOutStep
            // 
            colOutStep.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            resources.ApplyResources(colOutStep, "colOutStep");
            colOutStep.Name = "colOutStep";
            colOutStep.FillWeight = 6.96F;
            // 
            // colThaAvi
            // 
            colThaAvi.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(colThaAvi, "colThaAvi");
            colThaAvi.Name = "colThaAvi";
            // 
            // colThaStress
            // 
            colThaStress.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            colThaStress.ComboBoxStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            colThaStress.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(colThaStress, "colThaStress");
            colThaStress.Items.AddRange(new object[] {
            "TH",
            "FAST"});
            colThaStress.Name = "colThaStress";
            colThaStress.FillWeight = 8.28F;
            // 
            // colNote
            // 
            resources.ApplyResources(colNote, "colNote");
            colNote.Name = "colNote";
            colNote.FillWeight = 36.13F;
            // 
            // DynamicLoadView
            // 
            resources.ApplyResources(this, "$this");
            this.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            colType,
            colLoadCase,
            colSet,
            colModComb,
            colModDamp,
            colTotalTime,
            colIntStep,
            colOutStep,
            colThaAvi,
            colThaStress,
            colNote});
            this.RowTemplate.DefaultHeaderCellType = typeof(DataGridViewRowHeaderCell);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
