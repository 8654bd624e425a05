/*
 * Sets up a grid with six resource-labelled float columns sharing its width.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DataLib;

public class MovementsView : ViewWithModeColumn
{
    public MovementsView()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        ComponentResourceManager oResources = new ComponentResourceManager(typeof(MovementsView));
        GridViewReal32Column     colDx      = new GridViewReal32Column();
        GridViewReal32Column     colDy      = new GridViewReal32Column();
        GridViewReal32Column     colDz      = new GridViewReal32Column();
        GridViewReal32Column     colRx      = new GridViewReal32Column();
        GridViewReal32Column     colRy      = new GridViewReal32Column();
        GridViewReal32Column     colRz      = new GridViewReal32Column();
        oResources.ApplyResources(colDx, "colDx");
        colDx.Name = "colDx";
        oResources.ApplyResources(colDy, "colDy");
        colDy.Name = "colDy";
        oResources.ApplyResources(colDz, "colDz");
        colDz.Name = "colDz";
        oResources.ApplyResources(colRx, "colRx");
        colRx.Name = "colRx";
        oResources.ApplyResources(colRy, "colRy");
        colRy.Name = "colRy";
        oResources.ApplyResources(colRz, "colRz");
        colRz.Name = "colRz";
        //
        // this
        //
        Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
                         {
                             colDx, colDy, colDz,
                             colRx, colRy, colRz
                         });
        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);

    }
}
