using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataLib.Properties;
using WinFormsExtension;

// ReSharper disable SwitchStatementMissingSomeCases

// ReSharper disable SwitchStatementHandlesSomeKnownEnumValuesWithDefault
#pragma warning disable IDE0002

namespace DataLib {
	partial class MaterialViewControl {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && ( components != null )) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MaterialViewControl));
			this.tabPage1 = new TabPage();
			this._tablePanel1 = new DataLib.TablePanel();
			this._diagramTE = new DataLib.DiagramEdit();
			this._diagramTA = new DataLib.DiagramEdit();
			this._diagramSuSy = new DataLib.DiagramEditXYZ();
			this._diagramTSa = new DataLib.DiagramEdit();
			this._diagramTSt = new DataLib.DiagramEdit();
			this._materialView = new DataLib.MaterialView();
			this._tabControl = new TabControl();
			this._tablePanel2 = new DataLib.TablePanel();
			this._diagramTSrTau = new DataLib.DiagramEditXYZ();
			this._diagramTSol = new DataLib.DiagramEdit();
			this.tabPage2 = new TabPage();
			this._contextMenuSaTau = new DataLib.DiagramEditContextMenuStrip();
			this._contextMenuSrTau = new DataLib.DiagramEditContextMenuStrip();
			this.tabPage1.SuspendLayout();
			this._tablePanel1.SuspendLayout();
			((ISupportInitialize)( this._diagramTE )).BeginInit();
			((ISupportInitialize)( this._diagramTA )).BeginInit();
			((ISupportInitialize)( this._diagramSuSy )).BeginInit();
			((ISupportInitialize)( this._diagramTSa )).BeginInit();
			((ISupportInitialize)( this._diagramTSt )).BeginInit();
			this.tabPage2.SuspendLayout();
			((ISupportInitialize)( this.splitContainer )).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			((ISupportInitialize)( this._materialView )).BeginInit();
			this._tabControl.SuspendLayout();
			this._tablePanel2.SuspendLayout();
			((ISupportInitialize)( this._diagramTSrTau )).BeginInit();
			((ISupportInitialize)( this._diagramTSol )).BeginInit();
			this.SuspendLayout();
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this._tablePanel1);
			resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// _tablePanel1
			// 
			resources.ApplyResources(this._tablePanel1, "_tablePanel1");
			this._tablePanel1.Controls.Add(this._diagramTE, 0, 0);
			this._tablePanel1.Controls.Add(this._diagramTA, 1, 0);
			this._tablePanel1.Controls.Add(this._diagramSuSy, 2, 0);
			this._tablePanel1.Controls.Add(this._diagramTSa, 3, 0);
			this._tablePanel1.Controls.Add(this._diagramTSt, 4, 0);
			this._tablePanel1.Name = "_tablePanel1";
			// 
			// _diagramTE
			// 
			this._diagramTE.ColumnXHeaderText = "T";
			this._diagramTE.ColumnYHeaderText = "E";
			resources.ApplyResources(this._diagramTE, "_diagramTE");
			this._diagramTE.Name = "_diagramTE";
			this._diagramTE.Dock = DockStyle.Fill;
			this._diagramTE.CellValueNeeded += OnTEValueNeeded;
			this._diagramTE.CellValidating += OnCellValidating;
			this._diagramTE.CellParsing += OnCellParsing;
			this._diagramTE.UserAddedRow += OnRowAdded;
			this._diagramTE.UserDeletingRow += OnRowDeleting;
			this._diagramTE.UserAddingRow += OnRowAdding;
			this._diagramTE.CellValuePushed += OnCellValuePushed;
			// 
			// _diagramTA
			// 
			this._diagramTA.ColumnXHeaderText = "T";
			this._diagramTA.ColumnYHeaderText = "A";
			this._diagramTA.Columns[1].DefaultCellStyle.Format = "G";
			resources.ApplyResources(this._diagramTA, "_diagramTA");
			this._diagramTA.Name = "_diagramTA";
			this._diagramTA.Dock = DockStyle.Fill;
			this._diagramTA.CellValueNeeded += OnTAValueNeeded;
			this._diagramTA.CellValidating += OnCellValidating;
			this._diagramTA.CellParsing += OnCellParsing;
			this._diagramTA.UserAddedRow += OnRowAdded;
			this._diagramTA.UserDeletingRow += OnRowDeleting;
			this._diagramTA.UserAddingRow += OnRowAdding;
			this._diagramTA.CellValuePushed += OnCellValuePushed;
			// 
			// _diagramSuSy
			// 
			this._diagramSuSy.ColumnXHeaderText = "T";
			this._diagramSuSy.ColumnYHeaderText = "Su";
			this._diagramSuSy.ColumnZHeaderText = "Sy";
			resources.ApplyResources(this._diagramSuSy, "_diagramSuSy");
			this._diagramSuSy.Name = "_diagramSuSy";
			this._diagramSuSy.Dock = DockStyle.Fill;
			this._diagramSuSy.CellValueNeeded += OnSuSyValueNeeded;
			this._diagramSuSy.CellValidating += OnCellValidating;
			this._diagramSuSy.CellParsing += OnCellParsing;
			this._diagramSuSy.UserAddedRow += OnRowAdded;
			this._diagramSuSy.UserDeletingRow += OnRowDeleting;
			this._diagramSuSy.UserAddingRow += OnRowAdding;
			this._diagramSuSy.CellBeginEdit += OnCellBeginEdit;
			this._diagramSuSy.CellValuePushed += OnCellValuePushed;
			// 
			// _diagramTSa
			// 
			this._diagramTSa.ColumnXHeaderText = "T";
			this._diagramTSa.ColumnYHeaderText = "Sa";
			resources.ApplyResources(this._diagramTSa, "_diagramTSa");
			this._diagramTSa.Name = "_diagramTSa";
			this._diagramTSa.Dock = DockStyle.Fill;
			this._diagramTSa.CellValueNeeded += OnTSaValueNeeded;
			this._diagramTSa.CellValidating += OnCellValidating;
			this._diagramTSa.CellParsing += OnCellParsing;
			this._diagramTSa.UserAddedRow += OnRowAdded;
			this._diagramTSa.UserDeletingRow += OnRowDeleting;
			this._diagramTSa.UserAddingRow += OnRowAdding;
			this._diagramTSa.CellValuePushed += OnCellValuePushed;
			// 
			// _diagramTSt
			// 
			this._diagramTSt.ColumnXHeaderText = "T";
			this._diagramTSt.ColumnYHeaderText = "St";
			resources.ApplyResources(this._diagramTSt, "_diagramTSt");
			this._diagramTSt.Name = "_diagramTSt";
			this._diagramTSt.Dock = DockStyle.Fill;
			this._diagramTSt.CellValueNeeded += OnTStValueNeeded;
			this._diagramTSt.CellValidating += OnCellValidating;
			this._diagramTSt.CellParsing += OnCellParsing;
			this._diagramTSt.UserAddedRow += OnRowAdded;
			this._diagramTSt.UserDeletingRow += OnRowDeleting;
			this._diagramTSt.UserAddingRow += OnRowAdding;
			this._diagramTSt.CellValuePushed += OnCellValuePushed;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this._tablePanel2);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// splitContainer
			// 
			this.splitContainer.Orientation = Orientation.Horizontal;
			this.splitContainer.Panel1.Controls.Add(this._materialView);
			this.splitContainer.Panel2.Controls.Add(this._tabControl);
			// 
			// _materialView
			// 
			resources.ApplyResources(this._materialView, "_materialView");
			this._materialView.Name = "_materialView";
			this._materialView.CellValueNeeded += this.OnMaterialValueNeeded;
			this._materialView.CellBeginEdit += this.OnMaterialBeginEdit;
			this._materialView.CellValuePushed += this.OnMaterialValuePushed;
			this._materialView.UserAddedRow += this.OnMaterialAdded;
			this._materialView.UserDeletingRow += this.OnMaterialDeleting;
			this._materialView.CurrentRowChanged += OnCurrentMaterialChanged;
			// 
			// _tabControl
			// 
			resources.ApplyResources(this._tabControl, "_tabControl");
			this._tabControl.Controls.Add(this.tabPage1);
			this._tabControl.Controls.Add(this.tabPage2);
			this._tabControl.Name = "_tabControl";
			this._tabControl.SelectedIndex = 0;
			// 
			// _tablePanel2
			// 
			resources.ApplyResources(this._tablePanel2, "_tablePanel2");
			this._tablePanel2.Controls.Add(this._diagramTSrTau, 0, 0);
			this._tablePanel2.Controls.Add(this._diagramTSol, 1, 0);
			this._tablePanel2.MinimumCellSize = new Size(25, 25);
			this._tablePanel2.Name = "_tablePanel2";
			// 
			// _contextMenuSaTau
			// 
			this._contextMenuSaTau.ItemAdd.Click += this.OnDiagramContextMenuAddClick;
			this._contextMenuSaTau.ItemDelete.Click += this.OnDiagramContextMenuDeleteClick;
			this._contextMenuSaTau.ItemEdit.Click += this.OnDiagramContextMenuEditClick;
			this._contextMenuSaTau.Opening += this.OnDiagramContextMenuOpening;
			// 
			// _contextMenuSrTau
			// 
			this._contextMenuSrTau.ItemAdd.Click += this.OnDiagramContextMenuAddClick;
			this._contextMenuSrTau.ItemDelete.Click += this.OnDiagramContextMenuDeleteClick;
			this._contextMenuSrTau.ItemEdit.Click += this.OnDiagramContextMenuEditClick;
			this._contextMenuSrTau.Opening += this.OnDiagramContextMenuOpening;
			this._contextMenuSrTau.Attach(this._diagramTSrTau);
			// 
			// _diagramTSrTau
			// 
			this._diagramTSrTau.ColumnXHeaderText = "T";
			this._diagramTSrTau.ColumnYHeaderText = "Sr";
			this._diagramTSrTau.ColumnZHeaderText = "Tau";
			resources.ApplyResources(this._diagramTSrTau, "_diagramTSrTau");
			this._diagramTSrTau.Name = "_diagramTSrTau";
			this._diagramTSrTau.Dock = DockStyle.Fill;
			this._diagramTSrTau.CellValueNeeded += OnTSrTauValueNeeded;
			this._diagramTSrTau.CellBeginEdit += OnCellBeginEdit;
			this._diagramTSrTau.AllowUserToAddRows = false;
			this._diagramTSrTau.AllowUserToDeleteRows = false;
			// 
			// _diagramTSol
			// 
			this._diagramTSol.ColumnXHeaderText = "T";
			this._diagramTSol.ColumnYHeaderText = "Sol";
			resources.ApplyResources(this._diagramTSol, "_diagramTSol");
			this._diagramTSol.Name = "_diagramTSol";
			this._diagramTSol.Dock = DockStyle.Fill;
			this._diagramTSol.CellValueNeeded += OnTSolValueNeeded;
			this._diagramTSol.CellValidating += OnCellValidating;
			this._diagramTSol.CellParsing += OnCellParsing;
			this._diagramTSol.UserAddedRow += OnRowAdded;
			this._diagramTSol.UserDeletingRow += OnRowDeleting;
			this._diagramTSol.UserAddingRow += OnRowAdding;
			this._diagramTSol.CellValuePushed += OnCellValuePushed;
			// 
			// MaterialViewControl
			// 
			this.Name = "MaterialViewControl";
			resources.ApplyResources(this, "$this");
			this.tabPage1.ResumeLayout(false);
			this._tablePanel1.ResumeLayout(false);
			((ISupportInitialize)( this._diagramTE )).EndInit();
			((ISupportInitialize)( this._diagramTA )).EndInit();
			((ISupportInitialize)( this._diagramSuSy )).EndInit();
			((ISupportInitialize)( this._diagramTSa )).EndInit();
			((ISupportInitialize)( this._diagramTSt )).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((ISupportInitialize)( this.splitContainer )).EndInit();
			this.splitContainer.ResumeLayout(false);
			((ISupportInitialize)( this._materialView )).EndInit();
			this._tabControl.ResumeLayout(false);
			this._tablePanel2.ResumeLayout(false);
			((ISupportInitialize)( this._diagramTSrTau )).EndInit();
			((ISupportInitialize)( this._diagramTSol )).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		// No mode at first, so that the first MaterialViewMode set, PNAE too, applies its layout.
		private MaterialViewMode _materialViewMode = (MaterialViewMode)(-1);
		private readonly int _panel1ColumnCount;
		private TabControl _tabControl;
		private MaterialView _materialView;
		private TabPage tabPage1;
		private TablePanel _tablePanel1;
		private DiagramEdit _diagramTE;
		private DiagramEdit _diagramTA;
		private DiagramEditXYZ _diagramSuSy;
		private DiagramEdit _diagramTSa;
		private DiagramEdit _diagramTSt;
		private TabPage tabPage2;
		private TablePanel _tablePanel2;
		private DiagramEditXYZ _diagramTSrTau;
		private DiagramEdit _diagramTSol;
		private DiagramEditContextMenuStrip _contextMenuSaTau;
		private DiagramEditContextMenuStrip _contextMenuSrTau;
	}

}
