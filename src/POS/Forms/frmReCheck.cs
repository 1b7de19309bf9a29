/*
 * The caller sets strBill. OnLoad lists that bill's counted sizes, with prices from the bill's
 * shop and the storage's current book quantity. OK, Cancel and double-click come from GridForm,
 * and gcReport is public for reading the result.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace POS
{
    /// <summary>复盘：已审核盘点单 strBill 的货品尺码、实盘数，及仓库现在的账面数（F_StorageNum）</summary>
    public class frmReCheck : Form
    {
        public string strBill = "";
        public GridControl gcReport = new GridControl();
        private GridView gvReport;

        public frmReCheck()
        {
            gvReport = DialogKit.GridForm(this, "复盘", 760, 420, gcReport, true);
        }

        protected override void OnLoad(EventArgs e)
        {
            Text = "复盘 - " + strBill;
            // The book quantity is 0 where the bill's storage has no row for the size. It is
            // aliased F_StorageNum, which the shared captions lack, so it is relabelled below.
            DialogKit.Show(gcReport, DialogKit.View("select " + DialogKit.GoodsCols + ",a.F_CheckQty,isnull(t.F_Num,0) as F_StorageNum "
                + "from t_CheckDetail a inner join t_Check c on c.F_BillNum = a.F_BillNum" + DialogKit.GoodsJoin("c.F_ShopNum")
                + " left join t_StorageGoodsDetail t on t.F_ShopNum = c.F_ShopNum and t.F_StorageNum = c.F_StorageNum"
                + " and t.F_GoodsNum = a.F_GoodsNum and t.F_SizeNum = a.F_SizeNum where a.F_BillNum = '" + DialogKit.Sql(strBill)
                + "' order by a.F_GoodsNum,s.AID"));
            gvReport.Columns["F_StorageNum"].Caption = "账面数";
            base.OnLoad(e);
        }
    }
}
