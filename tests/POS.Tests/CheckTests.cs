using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace POS.Tests
{
    /// <summary>P5 frmCheck: a stock-check bill of storage 01 (book stock S001C1 S 5, M 8; S001C2 L 3).</summary>
    public class CheckTests : IDisposable
    {
        private readonly frmCheck frm;

        public CheckTests()
        {
            Ui.Start();
            Clean();
            frm = (frmCheck)Ui.Open("frmCheck");
        }

        public void Dispose()
        {
            Ui.Close(frm);
            Clean();
        }

        private static void Clean()
        {
            Db.Exec("delete from t_CheckDetail; delete from t_Check; delete from t_LockCheck; delete from t_MonthCheck;"
                + " delete from t_CheckInput; update t_Parameter set F_Value = 1");
        }

        private GridView Grid { get { return (GridView)Ui.Field(frm, "gvBill"); } }

        private string BillID { get { return Ui.Run(() => ((TextEdit)Ui.Field(frm, "txtBillID")).Text); } }

        private void Storage(string storage)
        {
            Ui.Run(() => ((LookUpEdit)Ui.Field(frm, "lupStorage")).EditValue = storage);
        }

        /// <summary>Types the barcode and presses Enter.</summary>
        private void Scan(string code)
        {
            TextEdit txt = (TextEdit)Ui.Field(frm, "txtBarCode");
            Ui.Run(() =>
            {
                txt.Text = code;
                Key(txt, Keys.Enter);
            });
        }

        private static void Key(Control c, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>Rows as "goods size book counted odd money".</summary>
        private string[] Rows()
        {
            GridView gv = Grid;
            return Ui.Run(() => Enumerable.Range(0, gv.RowCount).Select(i => string.Join(" ", new[] { "F_GoodsNum", "F_SizeName",
                "F_ComputerQty", "F_CheckQty", "F_OddQty", "F_Money" }.Select(f => Convert.ToString(gv.GetRowCellValue(i, f))))).ToArray());
        }

        /// <summary>Clicks the item and answers the message boxes in turn; returns their messages.</summary>
        private string Click(string item, params DialogResult[] answers)
        {
            return Answer(Ui.Click(frm, item), answers);
        }

        private static string Answer(Task t, params DialogResult[] answers)
        {
            string texts = string.Join("|", answers.Select(a => Ui.AnswerMsg(a).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]));
            Ui.Wait(t);
            return texts;
        }

        [Fact]
        public void NewBillByBarcodeIsSavedAuditedAndUnaudited()
        {
            Storage("01");
            Scan("6900000000018");
            Scan("6900000000018");
            Assert.Equal(new[] { "S001C1 S 5 2 -3 -297.00" }, Rows());
            Assert.Contains("数据保存成功", Click("btSave", DialogResult.OK));
            string bill = BillID;
            Assert.StartsWith("0001PD", bill);
            Assert.Equal("01 0 盘点单 S001C1 Z1S 5 2 -3", Db.Scalar("select concat_ws(' ', c.F_StorageNum, c.F_Flag, c.F_Type, d.F_GoodsNum,"
                + " d.F_SizeNum, d.F_ComputerQty, d.F_CheckQty, d.F_OddQty) from t_Check c join t_CheckDetail d on d.F_BillNum = c.F_BillNum"
                + " where c.F_BillNum = '" + bill + "'"));
            Assert.Equal("真的要审核本单吗？|单据审核成功！", Click("btCheck", DialogResult.Yes, DialogResult.OK));
            Assert.Equal("1 管理员", Db.Scalar("select concat_ws(' ', F_Flag, F_Checker) from t_Check where F_BillNum = '" + bill + "'"));
            Assert.Equal("真的要反审核本单吗？|单据反审核成功！", Click("btUnCheck", DialogResult.Yes, DialogResult.OK));
            Assert.Equal("0 ", Db.Scalar("select concat_ws(' ', F_Flag, F_Checker) from t_Check where F_BillNum = '" + bill + "'"));
        }

        /// <summary>Types the value into the grid cell (posted: it may open a dialog).</summary>
        private Task Type(int row, string field, object value)
        {
            GridView gv = Grid;
            return Ui.Post(() => { gv.FocusedRowHandle = row; gv.SetRowCellValue(row, field, value); });
        }

        [Fact]
        public void StyleAndSizeGiveTheBookQuantityAndTheCountGivesOddQuantityAndMoney()
        {
            Storage("01");
            Task t = Type(0, "F_StyleName", "S001");
            Ui.Wait(Ui.Click(Ui.WaitForm(f => f is frmFindGoods), "sbOK"));
            Ui.Wait(t);
            Ui.Wait(Type(0, "F_SizeName", "M"));
            Assert.Equal(new[] { "S001C1 M 8 0 -8 -792.00" }, Rows());
            Ui.Wait(Type(0, "F_CheckQty", 6));
            Assert.Equal(new[] { "S001C1 M 8 6 -2 -198.00" }, Rows());
            Ui.Run(() => ((BindingSource)Ui.Field(frm, "binSlaver")).AddNew());
            t = Type(1, "F_StyleName", "S001");
            Form find = Ui.WaitForm(f => f is frmFindGoods);
            Ui.Run(() => ((BindingSource)((frmFindGoods)find).binSource).Position = 1);
            Ui.Wait(Ui.Click(find, "sbOK"));
            Ui.Wait(t);
            t = Type(1, "F_SizeName", "XL");
            frmSelSize size = (frmSelSize)Ui.WaitForm(f => f is frmSelSize);
            Assert.Equal("S 0 M 0 L 3", Ui.Run(() => string.Join(" ", Enumerable.Range(0, size.gvSize.RowCount)
                .Select(i => size.gvSize.GetRowCellValue(i, "F_SizeName") + " " + size.gvSize.GetRowCellValue(i, "F_Num")))));
            Ui.Run(() => size.gvSize.FocusedRowHandle = 2);
            Ui.Answer(f => f == size, DialogResult.OK);
            Ui.Wait(t);
            Assert.Equal("S001C2 L 3 0 -3 -297.00", Rows()[1]);
        }
    }
}
