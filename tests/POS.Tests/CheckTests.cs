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
        private frmCheck frm;

        public CheckTests()
        {
            Ui.Start();
            Clean();
        }

        public void Dispose()
        {
            Ui.Close(frm);
            Clean();
        }

        private static void Clean()
        {
            Db.Exec("delete from t_CheckDetail; delete from t_Check; delete from t_LockCheck; delete from t_MonthCheck; delete from t_CheckInput;"
                + " update t_Parameter set F_Value = 1; insert ignore into t_UserRight values ('admin', 'F11'), ('admin', 'F12'),"
                + " ('admin', 'FCheckFlag'), ('admin', 'FCheckUnChk')");
        }

        private frmCheck Open(string bill = null)
        {
            return frm = (frmCheck)Ui.Open("frmCheck", f => ((frmCheck)f).psBill = bill);
        }

        /// <summary>A bill of storage 01 in the database; lines: "('goods', 'size', book, counted, odd, '')".</summary>
        private static void Bill(string bill, int flag, string lines)
        {
            Db.Exec("insert into t_Check (F_BillNum, F_BillDate, F_ShopNum, F_StorageNum, F_Flag, F_Type) values ('" + bill + "', now(), '0001', '01', "
                + flag + ", '盘点单'); insert into t_CheckDetail values " + lines.Replace("('", "('" + bill + "', '"));
        }

        private GridView Grid { get { return (GridView)Ui.Field(frm, "gvBill"); } }

        private string BillID { get { return Ui.Run(() => ((TextEdit)Ui.Field(frm, "txtBillID")).Text); } }

        private object Storage
        {
            get { return Ui.Run(() => ((LookUpEdit)Ui.Field(frm, "lupStorage")).EditValue); }
            set { Ui.Run(() => ((LookUpEdit)Ui.Field(frm, "lupStorage")).EditValue = value); }
        }

        /// <summary>Types the barcode and presses Enter (posted).</summary>
        private Task Scan(string code)
        {
            TextEdit txt = (TextEdit)Ui.Field(frm, "txtBarCode");
            return Ui.Post(() =>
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

        private static string[] Rows(GridView gv, params string[] fields)
        {
            return Ui.Run(() => Enumerable.Range(0, gv.RowCount).Select(i => string.Join(" ", fields.Select(f => gv.GetRowCellValue(i, f)))).ToArray());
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

        /// <summary>Types the value into the grid cell (posted: it may open a dialog).</summary>
        private Task Type(int row, string field, object value)
        {
            GridView gv = Grid;
            return Ui.Post(() => { gv.FocusedRowHandle = row; gv.SetRowCellValue(row, field, value); });
        }

        /// <summary>Types style S001, picks the goods'th of frmFindGoods, then types the size.</summary>
        private void Goods(int row, int goods, string size)
        {
            Task t = Type(row, "F_StyleName", "S001");
            Form find = Ui.WaitForm(f => f is frmFindGoods);
            Ui.Run(() => ((frmFindGoods)find).binSource.Position = goods);
            Ui.Wait(Ui.Click(find, "sbOK"));
            Ui.Wait(t);
            if (size != null) Ui.Wait(Type(row, "F_SizeName", size));
        }

        private static Form Dialog<T>(Func<T, bool> ok = null) where T : Form
        {
            return Ui.WaitForm(f => f is T && (ok == null || Ui.Run(() => ok((T)f))));
        }

        [Fact]
        public void NewBillByBarcodeIsSavedAuditedAndUnaudited()
        {
            Open();
            Storage = "01";
            Ui.Wait(Scan("6900000000018"));
            Ui.Wait(Scan("6900000000018"));
            Assert.Equal(new[] { "S001C1 S 5 2 -3 -297.00" }, Rows());
            Assert.Equal("数据保存成功！", Click("btSave", DialogResult.OK));
            string bill = BillID;
            Assert.StartsWith("0001PD", bill);
            Assert.Equal("01 0 盘点单 S001C1 Z1S 5 2 -3", Db.Scalar("select concat_ws(' ', c.F_StorageNum, c.F_Flag, c.F_Type, d.F_GoodsNum,"
                + " d.F_SizeNum, d.F_ComputerQty, d.F_CheckQty, d.F_OddQty) from t_Check c join t_CheckDetail d on d.F_BillNum = c.F_BillNum"
                + " where c.F_BillNum = '" + bill + "'"));
            Db.Exec("insert into t_LockCheck values ('0001', '01', now(), 1, 0)");
            Task t = Ui.Click(frm, "btCheck");
            Assert.Equal("真的要审核本单吗？|单据审核成功！|是否结束盘点？", Answer(Task.CompletedTask, DialogResult.Yes, DialogResult.OK, DialogResult.Yes));
            Ui.Answer(f => f is frmSetCheck, DialogResult.Cancel);
            Ui.Wait(t);
            Assert.Equal("1 管理员", Db.Scalar("select concat_ws(' ', F_Flag, F_Checker) from t_Check where F_BillNum = '" + bill + "'"));
            Assert.Equal("真的要反审核本单吗？|单据反审核成功！", Click("btUnCheck", DialogResult.Yes, DialogResult.OK));
            Assert.Equal("0 ", Db.Scalar("select concat_ws(' ', F_Flag, F_Checker) from t_Check where F_BillNum = '" + bill + "'"));
        }

        [Fact]
        public void StyleAndSizeGiveTheBookQuantityAndTheCountGivesOddQuantityAndMoney()
        {
            Open();
            Storage = "01";
            Goods(0, 0, "M");
            Assert.Equal(new[] { "S001C1 M 8 0 -8 -792.00" }, Rows());
            Ui.Wait(Type(0, "F_CheckQty", 6));
            Assert.Equal(new[] { "S001C1 M 8 6 -2 -198.00" }, Rows());
            Ui.Run(() => ((BindingSource)Ui.Field(frm, "binSlaver")).AddNew());
            Goods(1, 1, null);
            Task t = Type(1, "F_SizeName", "XL");
            frmSelSize size = (frmSelSize)Dialog<frmSelSize>();
            Assert.Equal(new[] { "S 0", "M 0", "L 3" }, Rows(size.gvSize, "F_SizeName", "F_Num"));
            Ui.Run(() => size.gvSize.FocusedRowHandle = 2);
            Ui.Answer(f => f == size, DialogResult.OK);
            Ui.Wait(t);
            Assert.Equal("S001C2 L 3 0 -3 -297.00", Rows()[1]);
            Assert.Equal("你是否要把数量设定为零？", Click("simpleButton1", DialogResult.Yes));
            Assert.Equal(new[] { "S001C1 M 8 0 -8 -792.00", "S001C2 L 3 0 -3 -297.00" }, Rows());
        }

        [Fact]
        public void SaveIsRefusedForMissingStorageStyleSizeOrCountDuplicatesAndAClosedMonth()
        {
            Open();
            Assert.Equal("盘点仓不能为空！", Answer(Scan("6900000000018"), DialogResult.OK));
            Assert.Equal("盘点仓不能为空！", Click("btSave", DialogResult.OK));
            Storage = "01";
            Assert.Equal("款式不能为空！", Click("btSave", DialogResult.OK));
            Goods(0, 0, null);
            Assert.Equal("尺码不能为空！", Click("btSave", DialogResult.OK));
            Ui.Wait(Type(0, "F_SizeName", "S"));
            Ui.Wait(Type(0, "F_CheckQty", null));
            Assert.Equal("实盘数不能为空！", Click("btSave", DialogResult.OK));
            Ui.Wait(Type(0, "F_CheckQty", 4));
            Ui.Wait(Ui.Click(frm, "btAddRow"));
            Goods(1, 0, "S");
            Assert.Equal("款号为S001，尺码为S的货品重复，请检查！", Click("btSave", DialogResult.OK));
            Ui.Wait(Ui.Click(frm, "btDelRow"));
            Db.Exec("insert into t_MonthCheck values ('0001', date_format(now(), '%Y%m'))");
            Assert.Equal("该月已结帐，单据不能保存！", Click("btSave", DialogResult.OK));
            Assert.Equal(0L, Db.Scalar("select count(*) from t_Check"));
        }

        [Fact]
        public void AuditIsRefusedWithoutTheRightInAClosedMonthOrForGoodsTheStorageHasNoStockOf()
        {
            Bill("0001PD9001", 0, "('S001C1', 'Z1S', 5, 5, 0, ''), ('S001C2', 'Z1S', 0, 1, 1, '')");
            Open("0001PD9001");
            Db.Exec("delete from t_UserRight where F_RightCode = 'FCheckFlag'");
            Assert.Equal("你没有此功能权限！", Click("btCheck", DialogResult.OK));
            Db.Exec("insert into t_UserRight values ('admin', 'FCheckFlag'); insert into t_MonthCheck values ('0001', date_format(now(), '%Y%m'))");
            Assert.Equal("该月已结帐，单据不能执行此操作！", Click("btCheck", DialogResult.OK));
            Db.Exec("delete from t_MonthCheck");
            Task t = Ui.Click(frm, "btCheck");
            Form noData = Dialog<Form>(f => f.GetType().Name == "frmCheckNoData");
            Assert.Equal(new[] { "S001C2 S 1" }, Rows((GridView)((DevExpress.XtraGrid.GridControl)Ui.Field(noData, "gcMain")).MainView, "F_GoodsNum", "F_SizeName", "F_CheckQty"));
            Ui.Answer(f => f == noData, DialogResult.Cancel);
            Ui.Wait(t);
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("select F_Flag from t_Check")));
            Db.Exec("update t_Parameter set F_Value = 0");
            Assert.Equal("真的要审核本单吗？|单据审核成功！", Click("btCheck", DialogResult.Yes, DialogResult.OK));
            Db.Exec("delete from t_UserRight where F_RightCode = 'FCheckUnChk'");
            Assert.Equal("你没有此功能权限！", Click("btUnCheck", DialogResult.OK));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select F_Flag from t_Check")));
        }

        [Fact]
        public void ImportSumsTheChosenCheckInputBillsAgainstTheBookStock()
        {
            Db.Exec("insert into t_CheckInput values ('0001PI9001', now(), '0001', '01', 1, ''), ('0001PI9002', now(), '0001', '01', 2, ''),"
                + " ('0001PI9003', now(), '0001', '01', 3, ''); insert into t_CheckInputDetail values (1, '0001PI9001', 'S001C1', 'Z1S', 3, ''),"
                + " (2, '0001PI9001', 'S001C2', 'Z1S', 2, ''), (1, '0001PI9002', 'S001C1', 'Z1S', 1, ''), (1, '0001PI9003', 'S001C2', 'Z1L', 9, '')");
            Open();
            Task t = Ui.Click(frm, "btnImport");
            Form com = Dialog<frmComCheck>(f => ((GridView)Ui.Field(f, "gvCheck")).RowCount == 3);
            GridView gv = (GridView)Ui.Field(com, "gvCheck");
            Ui.Run(() => { gv.SetRowCellValue(1, "F_Sel", true); gv.SetRowCellValue(2, "F_Sel", true); });
            Ui.Wait(Ui.Click(com, "sbGen"));
            Ui.Wait(t);
            Assert.Equal("01", Storage);
            Assert.Equal(new[] { "S001C1 S 5 4 -1 -99.00", "S001C2 S 0 2 2 198.00", "S001C1 M 8 0 -8 -792.00", "S001C2 L 3 0 -3 -297.00" }, Rows());
            Assert.Equal("数据保存成功！", Click("btSave", DialogResult.OK));
            Assert.Equal("第2次盘点 4", Db.Scalar("select concat_ws(' ', F_Remark, (select count(*) from t_CheckDetail)) from t_Check"));
        }

        [Fact]
        public void LostCheckFillsANewBillWithTheStockNoBillCounted()
        {
            Bill("0001PD9001", 1, "('S001C1', 'Z1S', 5, 5, 0, '')");
            Bill("0001PD9002", 0, "('S001C1', 'Z1M', 8, 7, -1, '')");
            Bill("0001PD9003", 1, "('S001C2', 'Z1L', 3, 3, 0, '')");
            Open("0001PD9001");
            Task t = Ui.Click(frm, "sbLostCheck");
            Ui.Answer(f => f is frmLostCheck, DialogResult.OK);
            Ui.Wait(t);
            Assert.Equal("", BillID);
            Assert.Equal("01", Storage);
            Assert.Equal(new[] { "S001C2 L 3 3 0 0.00" }, Rows());
        }

        [Fact]
        public void ReCheckFillsANewBillFromTheAuditedBillWithTheBookStock()
        {
            Bill("0001PD9001", 0, "('S001C1', 'Z1S', 6, 4, -2, '')");
            Bill("0001PD9002", 1, "('S001C1', 'Z1S', 6, 4, -2, ''), ('S001C2', 'Z1L', 1, 2, 1, '')");
            Open("0001PD9001");
            Assert.Equal("本单还未审核,请审核后再执行此操作！", Click("sbReCheck", DialogResult.OK));
            Ui.Close(frm);
            Open("0001PD9002");
            Task t = Ui.Click(frm, "btnCheckReport");
            Form report = Dialog<frmProfitReport>();
            Assert.Equal(new[] { "S001C1 -2 -198.00", "S001C2 1 99.00" }, Rows((GridView)((DevExpress.XtraGrid.GridControl)Ui.Field(report, "gcReport")).MainView,
                "F_GoodsNum", "F_OddQty", "F_Money"));
            Ui.Answer(f => f == report, DialogResult.Cancel);
            Ui.Wait(t);
            t = Ui.Click(frm, "sbReCheck");
            Ui.Answer(f => f is frmReCheck, DialogResult.OK);
            Ui.Wait(t);
            Assert.Equal("", BillID);
            Assert.Equal(new[] { "S001C1 S 5 4 -1 -99.00", "S001C2 L 3 2 -1 -99.00" }, Rows());
        }

        [Fact]
        public void PickerAddsTheChosenGoodsAndBarcodeAndHelpDialogsOpen()
        {
            Open();
            Storage = "01";
            Task t = Ui.Click(frm, "spGoods");
            Form goods = Dialog<frmGoods>(f => f.Controls.OfType<DevExpress.XtraGrid.GridControl>().Any());
            Ui.Run(() =>
            {
                DataGridView dgv = goods.Controls.OfType<DevExpress.XtraGrid.GridControl>().First().Controls.OfType<DataGridView>().First();
                dgv.ClearSelection();
                dgv.Rows[1].Selected = dgv.Rows[5].Selected = true;
            });
            Ui.Answer(f => f == goods, DialogResult.OK);
            Ui.Wait(t);
            Assert.Equal(new[] { "S001C1 M 8 1 -7 -693.00", "S001C2 L 3 1 -2 -198.00" }, Rows());
            t = Ui.Click(frm, "sbBarCode");
            Ui.Answer(f => f is frmGoods, DialogResult.Cancel);
            Ui.Wait(t);
            t = Ui.Post(() => Key(frm, Keys.F1));
            Assert.Contains("盘点单：", Ui.Answer(f => f is frmHelpMe, DialogResult.Cancel));
            Ui.Wait(t);
        }

        [Fact]
        public void BookAndOddColumnsShowByTheRightsF11AndF12()
        {
            Db.Exec("delete from t_UserRight where F_RightCode = 'F12'");
            Open();
            Assert.Equal(new[] { "F_ComputerQty True", "F_OddQty False", "F_Money False" },
                Ui.Run(() => new[] { "F_ComputerQty", "F_OddQty", "F_Money" }.Select(f => f + " " + Grid.Columns[f].Visible).ToArray()));
            Ui.Close(frm);
            Db.Exec("delete from t_UserRight where F_RightCode = 'F11'");
            Open();
            Assert.False(Ui.Run(() => Grid.Columns["F_ComputerQty"].Visible));
        }
    }
}
