/*
 * Adds one unit of a goods item to a bill's detail table, found either by barcode or by picking in
 * frmGoods. AddGoods queries goods, size, shop price and stock by barcode. It then reuses a
 * matching row, a blank row or a new row and increments the quantity column chosen by flag. The
 * public methods differ only in how the price shop is given.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS.Class
{
    /// <summary>
    /// 按条码或选货把货品加进单据明细（billDetail.Tables[0]），已有的行数量加一。
    /// flag 1：二维录入，一货品一行，尺码数量在 F1…F30；2：盘点单，带账面数 F_ComputerQty，数量 F_CheckQty；3：盘点录入，数量 F_Qty。
    /// </summary>
    public class BillClass
    {
        public void GetGoods(DataSet billDetail, string storageNum, int flag)
        {
            POS.frmGoods frm = new POS.frmGoods();
            frm.bPick = true;
            if (frm.ShowDialog() == DialogResult.OK)
                foreach (int i in frm.gvGoods.GetSelectedRows())
                    AddGoods(billDetail, frm.gvGoods.GetDataRow(i)["F_Entry"].ToString(), StorageShop(storageNum), storageNum, flag);
            frm.Dispose();
        }

        public void GetGoodsEntry(DataSet billDetail, string barCode, string storageNum, int flag)
        {
            AddGoods(billDetail, barCode, StorageShop(storageNum), storageNum, flag);
        }

        public void GetGoodsEntryA(DataSet billDetail, string barCode, string shopNum, int flag)
        {
            // Quotes the shop number so it fits where the other methods pass a subquery; no
            // storage is given.
            AddGoods(billDetail, barCode, "'" + Base.Sql(shopNum) + "'", "", flag);
        }

        public DataRow GetGoodsEntry1(DataSet billDetail, string barCode, string storageNum, int flag)
        {
            return AddGoods(billDetail, barCode, StorageShop(storageNum), storageNum, flag);
        }

        private static string StorageShop(string storageNum)
        {
            return "(select F_ShopNum from t_StorageName where F_StorageNum = '" + Base.Sql(storageNum) + "')";
        }

        //条码同盘点机导入：13 位的按前 12 位比对；价格取 shop（SQL 表达式）的，账面数取仓库 storageNum 的
        private DataRow AddGoods(DataSet billDetail, string barCode, string shop, string storageNum, int flag)
        {
            string sCode = barCode.Trim().Length == 13 ? barCode.Trim().Substring(0, 12) : barCode.Trim();
            DataSet ds = new Base().GetDs("select g.*,s.F_SizeNum,s.F_SizeName,s.F_Pos,p.F_Price,p.F_CostPrice,p.F_StockPrice,p.F_Price as F_SellPrice,"
                + "isnull(t.F_Num,0) as F_Num from t_GoodsDetail a inner join v_tGoods g on g.F_GoodsNum = a.F_GoodsNum "
                + "inner join v_Size s on s.F_SizeNum = a.F_SizeNum left join t_GoodsPrice p on p.F_GoodsNum = a.F_GoodsNum and p.F_ShopNum = " + shop
                + " left join t_StorageGoodsDetail t on t.F_StorageNum = '" + Base.Sql(storageNum) + "' and t.F_GoodsNum = a.F_GoodsNum and t.F_SizeNum = a.F_SizeNum "
                + "where (case len(a.F_Entry) when 13 then left(a.F_Entry,12) else a.F_Entry end) = '" + Base.Sql(sCode) + "'");
            if (ds == null) return null;
            if (ds.Tables[0].Rows.Count == 0)
            {
                BaseClass.YcMsg("没有此条码！");
                return null;
            }
            DataRow goods = ds.Tables[0].Rows[0];
            DataTable dt = billDetail.Tables[0];
            // With flag 1 the count goes to F plus the size's F_Pos, e.g. F_Pos 3 gives F3; flag 2
            // uses F_CheckQty, and any other flag uses F_Qty.
            string sQty = flag == 1 ? "F" + goods["F_Pos"] : flag == 2 ? "F_CheckQty" : "F_Qty";
            // With flag 1 rows match on goods alone, because sizes are columns there; otherwise
            // goods and size must both match.
            DataRow[] rows = dt.Select("F_GoodsNum = '" + Base.Sql(goods["F_GoodsNum"].ToString()) + "'"
                + (flag == 1 ? "" : " and F_SizeNum = '" + Base.Sql(goods["F_SizeNum"].ToString()) + "'"));
            DataRowView drv = null;
            DataRow row;
            if (rows.Length > 0)
                row = rows[0];
            else
            {
                // Reuses the first row without goods before adding one; a row from AddNew stays in
                // edit mode until the EndEdit below.
                drv = BlankRow(dt) ?? dt.DefaultView.AddNew();
                row = drv.Row;
                row["F_GoodsNum"] = goods["F_GoodsNum"];
                // Copies each goods column the detail table also has, except F_Num, which flag 2
                // stores as the book count F_ComputerQty.
                foreach (DataColumn col in goods.Table.Columns)
                    if (dt.Columns.Contains(col.ColumnName) && col.ColumnName != "F_Num")
                        row[col.ColumnName] = goods[col];
                if (flag == 2)
                    row["F_ComputerQty"] = goods["F_Num"];
            }
            // An empty quantity counts as 0, so a new row gets 1 and each further scan adds 1.
            row[sQty] = (row[sQty] == DBNull.Value ? 0 : Convert.ToDecimal(row[sQty])) + 1;
            if (drv != null)
                drv.EndEdit();
            return row;
        }

        //表格里还没录货品的空行（新单的第一行等）
        private static DataRowView BlankRow(DataTable dt)
        {
            // Scans in view order, so any sort or filter on DefaultView decides which blank row is
            // reused.
            foreach (DataRowView drv in dt.DefaultView)
                if (drv.Row["F_GoodsNum"] == DBNull.Value)
                    return drv;
            return null;
        }
    }
}
