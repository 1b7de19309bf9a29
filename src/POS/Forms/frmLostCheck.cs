/*
 * The caller sets strShop, strStorageNum and strBill before showing. OnLoad fills the storage
 * picker for that shop, selects the given storage and lists its uncounted stock; changing the
 * storage relists it. OK, Cancel and double-click confirm come from GridForm. The grid is public
 * through gcReport and gvReport.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace POS
{
    /// <summary>漏盘：仓库中有库存、而本盘点单和该仓其他未审核盘点单都没有盘到的货品尺码</summary>
    public class frmLostCheck : Form
    {
        public string strShop = "";
        public string strStorageNum = "";
        public string strBill = "";
        public GridControl gcReport = new GridControl();
        public GridView gvReport;
        private LookUpEdit lupStorage = new LookUpEdit();

        public frmLostCheck()
        {
            gvReport = DialogKit.GridForm(this, "漏盘", 760, 420, gcReport, true);
            lupStorage.Name = "lupStorage";
            lupStorage.Size = new System.Drawing.Size(150, 21);
            DialogKit.Bar(this, DockStyle.Top, DialogKit.Label("盘点仓:"), lupStorage);
        }

        protected override void OnLoad(EventArgs e)
        {
            DialogKit.Storages(lupStorage, strShop);
            lupStorage.EditValue = strStorageNum;
            BindLost();
            // Attached after the first bind, so the EditValue assignment above does not list
            // twice.
            lupStorage.EditValueChanged += delegate { BindLost(); };
            base.OnLoad(e);
        }

        private void BindLost()
        {
            // Written back so the caller can read the storage last shown.
            strStorageNum = Convert.ToString(lupStorage.EditValue);
            // A stocked size counts as counted when it appears in this bill or in any bill of the
            // same storage with F_Flag = 0.
            DialogKit.Show(gcReport, DialogKit.Uncounted(strStorageNum, "select 1 from t_CheckDetail d inner join t_Check c "
                + "on c.F_BillNum = d.F_BillNum where d.F_GoodsNum = a.F_GoodsNum and d.F_SizeNum = a.F_SizeNum and c.F_StorageNum = a.F_StorageNum "
                + "and (c.F_BillNum = '" + DialogKit.Sql(strBill) + "' or c.F_Flag = 0)"));
            // Set after Show, because the shared caption for F_Num is the generic quantity label.
            gvReport.Columns["F_Num"].Caption = "账面数";
        }
    }
}
