global using DataGridView = System.Windows.Forms.DataGridView;
global using DataGridViewTextBoxColumn = WinFormsExtension.DataGridViewTextBoxColumn;
