/*
 * Builds a grid of every size in one size group, with that size's stock of one goods item in one
 * storage. Set the three public strings first, then call DataBind.
 */
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace POS
{
    /// <summary>选尺码：货品 sGoodsNum 的尺码组 sSizeGroup 各尺码，及其在仓库 sStorageNum 的库存（F_Num）</summary>
    public class frmSelSize : Form
    {
        public string sGoodsNum = "";
        public string sStorageNum = "";
        public string sSizeGroup = "";
        public GridView gvSize;
        private GridControl gcSize = new GridControl();

        public frmSelSize()
        {
            gvSize = DialogKit.GridForm(this, "选择尺码", 360, 320, gcSize, true);
        }

        //不显示窗体也可用 gvSize 查找尺码
        public void DataBind()
        {
            // The left join keeps sizes that have no stock row, and isnull turns their count into
            // 0. The size-group filter sits in the where clause, so only that group's sizes
            // appear, in AID order.
            DialogKit.Show(gcSize, DialogKit.View("select s.F_SizeNum,s.F_SizeName,isnull(t.F_Num,0) as F_Num from t_Size s "
                + "left join t_StorageGoodsDetail t on t.F_SizeNum = s.F_SizeNum and t.F_GoodsNum = '" + DialogKit.Sql(sGoodsNum)
                + "' and t.F_StorageNum = '" + DialogKit.Sql(sStorageNum) + "' where s.F_SizeGroupNum = '" + DialogKit.Sql(sSizeGroup)
                + "' order by s.AID"));
            gvSize.Columns["F_Num"].Caption = "库存";
        }
    }
}
