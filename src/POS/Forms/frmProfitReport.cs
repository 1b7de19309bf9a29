/*
 * The caller sets strBill. OnLoad puts it in the title and lists that bill from
 * V_CheckDetailPrice, with goods names from t_Goods and sizes ordered by s.AID.
 */
using System;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace POS
{
    /// <summary>盈亏表：盘点单 strBill 各货品尺码的账面数、实盘数、盈亏数和盈亏金额，带合计</summary>
    public class frmProfitReport : Form
    {
        public string strBill = "";
        private GridControl gcReport = new GridControl();
        private GridView gvReport;

        public frmProfitReport()
        {
            gvReport = DialogKit.GridForm(this, "盈亏表", 760, 420, gcReport, false);
            gvReport.OptionsView.ShowFooter = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            Text = "盈亏表 - " + strBill;
            DialogKit.Show(gcReport, DialogKit.View("select a.F_GoodsNum,b.F_GoodsName,a.F_StyleName,a.F_ColorName,a.F_SizeName,a.F_Price,"
                + "a.F_ComputerQty,a.F_CheckQty,a.F_OddQty,a.F_Money from V_CheckDetailPrice a inner join t_Goods b on a.F_GoodsNum = b.F_GoodsNum "
                + "left join t_Size s on s.F_SizeNum = a.F_SizeNum where a.F_BillNum = '" + DialogKit.Sql(strBill) + "' order by a.F_GoodsNum,s.AID"));
            // Footer totals for the book, counted, difference and money columns. These columns
            // exist only after Show has bound the data, so this loop must follow it.
            foreach (string sField in new string[] { "F_ComputerQty", "F_CheckQty", "F_OddQty", "F_Money" })
                gvReport.Columns[sField].SummaryItem.SummaryType = SummaryItemType.Sum;
            base.OnLoad(e);
        }
    }
}
