/*
 * Goods picker: the caller sets the target binding source and options, calls BindData with a style
 * prefix, then shows the form. Choosing a row by double-click or OK copies it into the caller's
 * current row and closes with OK. Prices come from sShopID, or from the session shop when it is
 * empty, and stock comes from sStorageID.
 */
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using POS.Class;

namespace POS
{
    /// <summary>按款号找货品：BindData 查出款号以 sStyle 开头的货品（binSource），SetRow 把选中的货品填入单据当前行（binSlaver）</summary>
    public class frmFindGoods : Form
    {
        public BindingSource binSlaver;
        public BindingSource binSource = new BindingSource();
        public int intFlag = 0;     //4：二维录入，另带单价 F_SellPrice
        public string sShopID = "";
        public string sStorageID = "";
        public bool bTwoFlag = false;
        public bool bLookGoods = false;     //二维录入选回本行原来的货品时为 true，已录的尺码数量保留
        private GridControl gcGoods = new GridControl();
        private GridView gvGoods;
        private SimpleButton sbOK = DialogKit.Button("sbOK", "确定", DialogResult.None);

        public frmFindGoods()
        {
            DialogKit.Init(this, "选择货品", 720, 360);
            gvGoods = DialogKit.Grid(this, gcGoods);
            // binSource stays the grid's source; BindData only swaps its DataSource.
            gcGoods.DataSource = binSource;
            gvGoods.DoubleClick += delegate { Choose(); };
            sbOK.Click += delegate { Choose(); };
            DialogKit.Bar(this, DockStyle.Bottom, DialogKit.Button("sbCancel", "取消", DialogResult.Cancel), sbOK);
        }

        public void BindData(string sStyle)
        {
            BindData(sStyle, SysVar.IsMainShop());
        }

        //总店列出全部货品，分店只列出本店有价格的货品
        public void BindData(string sStyle, bool isMainShop)
        {
            string sShop = DialogKit.Sql(sShopID.Length == 0 ? SysVar.sShopID : sShopID);
            // The join type carries the main-shop rule: left keeps goods unpriced at this shop,
            // inner drops them. F_Stock sums every size of the goods in sStorageID and is null
            // without stock rows. An empty sStyle matches every style.
            binSource.DataSource = DialogKit.View("select g.F_GoodsNum,g.F_GoodsName,g.F_BrandName,g.F_TypeGroup,g.F_TypeName,g.F_StyleName,"
                + "g.F_ColorName,g.F_UnitName,g.F_SizeGroupNum,p.F_Price,p.F_CostPrice,p.F_StockPrice," + (intFlag == 4 ? "p.F_Price as F_SellPrice," : "")
                + "(select sum(t.F_Num) from t_StorageGoodsDetail t where t.F_StorageNum = '" + DialogKit.Sql(sStorageID)
                + "' and t.F_GoodsNum = g.F_GoodsNum) as F_Stock from v_tGoods g " + (isMainShop ? "left" : "inner")
                + " join t_GoodsPrice p on p.F_GoodsNum = g.F_GoodsNum and p.F_ShopNum = '" + sShop + "' where g.F_StyleName like '"
                + DialogKit.Sql(sStyle) + "%' order by g.F_StyleName,g.F_GoodsNum");
            DialogKit.Show(gcGoods, binSource);
        }

        //把 binSource 的当前货品填入 binSlaver 的当前行（单据有的列）
        public void SetRow()
        {
            DataRowView goods = (DataRowView)binSource.Current;
            DataRow row = ((DataRowView)binSlaver.Current).Row;
            // Only in two-dimensional mode, and only when the chosen goods number equals the
            // row's, is the row left untouched.
            bLookGoods = bTwoFlag && goods["F_GoodsNum"].Equals(row["F_GoodsNum"]);
            if (bLookGoods) return;
            row.BeginEdit();
            // Copies only the columns the target table also has; the others are skipped.
            foreach (DataColumn col in goods.Row.Table.Columns)
                if (row.Table.Columns.Contains(col.ColumnName))
                    row[col.ColumnName] = goods[col.ColumnName];
            // A new goods makes the previous size meaningless, so size number and name are
            // blanked. This assumes F_SizeNum exists wherever F_SizeName does.
            if (row.Table.Columns.Contains("F_SizeName"))
            {
                row["F_SizeNum"] = "";
                row["F_SizeName"] = "";
            }
            row.EndEdit();
        }

        private void Choose()
        {
            // With no goods listed, the form stays open.
            if (binSource.Count == 0) return;
            SetRow();
            DialogResult = DialogResult.OK;
        }
    }
}
