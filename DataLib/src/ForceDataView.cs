/*
 * Shows force and moment values per mode as six float columns (Fx to Mz) after the inherited mode
 * column. When a row is left, it is refused if all six values are explicit zeros, and the message
 * names the mode.
 */
using System.ComponentModel;
using System.Windows.Forms;
using WinFormsExtension;

namespace DataLib;

public class ForceDataView : ViewWithModeColumn
{
    #region - Constants -

    /// <summary>
    /// These indices follow InitializeComponent, which adds Fx through Mz in this order after the
    /// mode column.
    /// </summary>
    public const int ColIndexMode = 0;
    public const int ColIndexFx   = 1;
    public const int ColIndexFy   = 2;
    public const int ColIndexFz   = 3;
    public const int ColIndexMx   = 4;
    public const int ColIndexMy   = 5;
    public const int ColIndexMz   = 6;

    #endregion

    public ForceDataView()
    {
        InitializeComponent();
    }

    protected override void OnRowValidating(System.Windows.Forms.DataGridViewCellCancelEventArgs e)
    {
        DataGridViewRow oRow = Rows[e.RowIndex];
        // The check is skipped for the new-row placeholder, when validation is disabled, and for
        // rows with no Tag.
        if (e.RowIndex != NewRowIndex && EnableRowValidating && oRow.Tag != null)
        {
            // An empty cell or any nonzero value among ColIndexFx through ColIndexMz accepts the
            // row, so only six explicit zeros reject it.
            for (int i = ColIndexFx; i <= ColIndexMz; i++)
            {
                if (oRow.Cells[i].Value == null ||
                    0f != oRow.Field<float>(i))
                {
                    oRow.ErrorText = null;
                    return;
                }
            }

            // The mode column holds the mode name, which is shown in the message.
            oRow.ErrorText =
                string.Format(DataLib.Properties.Resources.MsgNoForcesOrMomentsDefined, oRow.Field<string>(ColIndexMode));
            WinFormsExtension.MessageBox.Show(oRow.ErrorText);
            // Cancel is set before the event is raised, so handlers see the row already rejected.
            e.Cancel       = true;
            RaiseRowValidatingEvent(e);
        }
    }

    private void InitializeComponent()
    {
        ComponentResourceManager oResources = new ComponentResourceManager(typeof(ForceDataView));
        GridViewReal32Column     colFx      = new GridViewReal32Column();
        GridViewReal32Column     colFy      = new GridViewReal32Column();
        GridViewReal32Column     colFz      = new GridViewReal32Column();
        GridViewReal32Column     colMx      = new GridViewReal32Column();
        GridViewReal32Column     colMy      = new GridViewReal32Column();
        GridViewReal32Column     colMz      = new GridViewReal32Column();
        colMode.FillWeight = 23.4f;
        //
        // colFx
        //
        oResources.ApplyResources(colFx, "colFx");
        colFx.Name       = "colFx";
        colFx.FillWeight = 14.25f;
        //
        // colFy
        //
        oResources.ApplyResources(colFy, "colFy");
        colFy.Name       = "colFy";
        colFy.FillWeight = 14.25f;
        //
        // colFz
        //
        oResources.ApplyResources(colFz, "colFz");
        colFz.Name       = "colFz";
        colFz.FillWeight = 14.25f;
        //
        // colMx
        //
        oResources.ApplyResources(colMx, "colMx");
        colMx.Name       = "colMx";
        colMx.FillWeight = 14.25f;
        //
        // colMy
        //
        oResources.ApplyResources(colMy, "colMy");
        colMy.Name       = "colMy";
        colMy.FillWeight = 14.25f;
        //
        // colMz
        //
        oResources.ApplyResources(colMz, "colMz");
        colMz.Name       = "colMz";
        colMz.FillWeight = 14.25f;
        //
        // this
        //
        oResources.ApplyResources(this, "$this");
        Columns.AddRange(new DataGridViewColumn[]
                         {
                             colFx, colFy, colFz,
                             colMx, colMy, colMz
                         });
        RowTemplate.DefaultHeaderCellType = typeof(DataGridViewRowHeaderCell);
        ((ISupportInitialize)this).EndInit();
        ResumeLayout(false);
    }
}
