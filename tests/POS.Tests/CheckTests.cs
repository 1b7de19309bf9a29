/*
 * Exercises the stock-check bill form against book stock already present for storage 01. Bills are
 * built by scanning, the goods finder, the goods picker, import of check input bills, and the
 * lost-check and re-check dialogs, then saved, audited and unaudited. Clean empties every check
 * table, sets every t_Parameter value to 1 and re-adds four admin rights before and after each
 * test, so rights or parameters a test removes come back with the next Clean. Click, Answer and
 * Dialog pair each click with the boxes or dialogs it raises, answering them before waiting for
 * the click.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace POS.Tests
{
    /// <summary>frmCheck on storage 01 (book stock S001C1 S 5, M 8; S001C2 L 3; price 99).</summary>
    public class CheckTests : IDisposable
    {
        private const DialogResult OK = DialogResult.OK, Yes = DialogResult.Yes;
        /// <summary>
        /// Holds the form that the helpers act on. The import test swaps it for the generated form
        /// and swaps it back.
        /// </summary>
        private frmCheck frm;

        public CheckTests()
        {
            Ui.Start();
            Clean();
        }

        public void Dispose()
        {
            // With open false this only closes the current form, so no form outlives the test.
            Open(null, false);
            Clean();
        }

        private static void Clean()
        {
            // insert ignore skips a right that is already present, so Clean works whether or not a
            // test deleted it.
            Db.Exec("delete from t_CheckDetail; delete from t_Check; delete from t_LockCheck; delete from t_MonthCheck; delete from t_CheckInput;"
                + " update t_Parameter set F_Value = 1; insert ignore into t_UserRight values ('admin', 'F11'), ('admin', 'F12'),"
                + " ('admin', 'FCheckFlag'), ('admin', 'FCheckUnChk')");
        }

        private void Open(string bill = null, bool open = true)
        {
            if (frm != null) Ui.Close(frm);
            if (open) frm = (frmCheck)Ui.Open("frmCheck", f => ((frmCheck)f).psBill = bill);
        }

        /// <summary>A bill of storage 01; lines "('goods', 'size', book, counted, odd, '')".</summary>
        private static void Bill(string bill, int flag, string lines)
        {
            // Every "('" in the lines becomes "('bill', '", prefixing each tuple with the bill
            // number: "('S001C1', 'Z1S', 5, 5, 0, '')" becomes "('0001PD9001', 'S001C1', 'Z1S', 5,
            // 5, 0, '')".
            Db.Exec("insert into t_Check (F_BillNum, F_BillDate, F_ShopNum, F_StorageNum, F_Flag, F_Type) values ('" + bill + "', now(), '0001', '01', "
                + flag + ", '盘点单'); insert into t_CheckDetail values " + lines.Replace("('", "('" + bill + "', '"));
        }

        private object Edit(string name, object value = null)
        {
            BaseEdit edit = (BaseEdit)Ui.Field(frm, name);
            // A null value means a read; any other value is assigned and the assignment's value is
            // returned, so this helper cannot set an editor to null.
            return Ui.Run(() => value == null ? edit.EditValue : edit.EditValue = value);
        }

        private Task Scan(string code)
        {
            TextEdit txt = (TextEdit)Ui.Field(frm, "txtBarCode");
            Ui.Run(() => txt.Text = code);
            return Ui.Key(txt, Keys.Enter);
        }

        /// <summary>The bill's rows as "goods size book counted odd money".</summary>
        private string[] Rows()
        {
            return Rows((GridView)Ui.Field(frm, "gvBill"), "F_GoodsNum", "F_SizeName", "F_ComputerQty", "F_CheckQty", "F_OddQty", "F_Money");
        }

        private static string[] Rows(object grid, params string[] fields)
        {
            // Accepts either a GridView or a GridControl, and for a control reads its MainView.
            GridView gv = grid as GridView ?? (GridView)((GridControl)grid).MainView;
            return Ui.Rows(gv, fields);
        }

        /// <summary>Clicks the item, answers the message boxes in turn and returns their messages.</summary>
        private string Click(string item, params DialogResult[] answers)
        {
            return Answer(Ui.Click(frm, item), answers);
        }

        private static string Answer(Task t, params DialogResult[] answers)
        {
            // Keeps the second space-separated token of each message and joins the tokens with
            // "|". The boxes are answered before waiting on t, because t cannot finish while one
            // is open.
            string texts = string.Join("|", answers.Select(a => Ui.AnswerMsg(a).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]));
            Ui.Wait(t);
            return texts;
        }

        /// <summary>Clicks the item, runs act on the dialog it opens, then answers it (None: act closes it).</summary>
        private Form Dialog<T>(string item, DialogResult result, Action<T> act = null) where T : Form
        {
            Task t = Ui.Click(frm, item);
            T dlg = (T)Ui.WaitForm(f => f is T);
            if (act != null) Ui.Run(() => act(dlg));
            // None means act already closed the dialog, so nothing is answered.
            if (result != DialogResult.None) Ui.Answer(f => f == dlg, result);
            Ui.Wait(t);
            return dlg;
        }

        /// <summary>Types into the grid cell (posted: it may open a dialog).</summary>
        private Task Type(int row, string field, object value)
        {
            GridView gv = (GridView)Ui.Field(frm, "gvBill");
            // SetRowCellValue sets the cell directly. Posting lets the caller answer a finder or
            // size dialog that the change opens.
            return Ui.Post(() => { gv.FocusedRowHandle = row; gv.SetRowCellValue(row, field, value); });
        }

        /// <summary>Types style S001, picks the goods'th goods in frmFindGoods, then types the size.</summary>
        private void Goods(int row, int goods, string size)
        {
            Task t = Type(row, "F_StyleName", "S001");
            frmFindGoods find = (frmFindGoods)Ui.WaitForm(f => f is frmFindGoods);
            // goods is a row index in the finder; index 0 gives S001C1 and index 1 gives S001C2,
            // going by the rows asserted.
            Ui.Run(() => find.binSource.Position = goods);
            Ui.Wait(Ui.Click(find, "sbOK"));
            Ui.Wait(t);
            if (size != null) Ui.Wait(Type(row, "F_SizeName", size));
        }

        private static string Bills(string field)
        {
            // The left join gives a row even for a bill with no details. With no bills the result
            // is DBNull, which Convert.ToString turns into "", as the refused-save test asserts.
            return Convert.ToString(Db.Scalar("select group_concat(" + field + ") from t_Check c left join t_CheckDetail d using (F_BillNum)"));
        }

        [Fact]
        public void NewBillByBarcodeIsSavedAuditedAndUnaudited()
        {
            Open();
            Edit("lupStorage", "01");
            Ui.Wait(Scan("6900000000018"));
            Ui.Wait(Scan("6900000000018"));
            // Two scans give S001C1 S counted 2 against book 5: odd 2 − 5 = −3, money −3 × 99 =
            // −297.00.
            Assert.Equal(new[] { "S001C1 S 5 2 -3 -297.00" }, Rows());
            Assert.Equal("数据保存成功！", Click("btSave", OK));
            Assert.Equal(Edit("txtBillID") + " 01 0 S001C1 Z1S 5 2 -3", Bills("concat_ws(' ', c.F_BillNum, F_StorageNum, F_Flag, F_GoodsNum, F_SizeNum, F_ComputerQty, F_CheckQty, F_OddQty)"));
            // With this t_LockCheck row for shop 0001 and storage 01, the audit goes on to ask
            // whether to end the count and opens frmSetCheck.
            Db.Exec("insert into t_LockCheck values ('0001', '01', now(), 1, 0)");
            Task t = Ui.Click(frm, "btCheck");
            // A completed task is passed so Answer only collects the three messages; the click
            // task t is waited after frmSetCheck is answered.
            Assert.Equal("真的要审核本单吗？|单据审核成功！|是否结束盘点？", Answer(Task.CompletedTask, Yes, OK, Yes));
            Ui.Answer(f => f is frmSetCheck, DialogResult.Cancel);
            Ui.Wait(t);
            // Only distinct values are read, so both header flag and checker must be the same
            // across the bill's rows.
            Assert.Equal("1 管理员", Bills("distinct concat_ws(' ', F_Flag, F_Checker)"));
            Assert.Equal("真的要反审核本单吗？|单据反审核成功！", Click("btUnCheck", Yes, OK));
            // "0 " has a trailing space: concat_ws keeps an empty checker, so after unaudit the
            // checker is an empty string and not NULL.
            Assert.Equal("0 ", Bills("distinct concat_ws(' ', F_Flag, F_Checker)"));
        }

        [Fact]
        public void StyleAndSizeGiveTheBookQuantityAndTheCountGivesOddQuantityAndMoney()
        {
            Open();
            Edit("lupStorage", "01");
            Goods(0, 0, "M");
            // Size M gives book 8 with count 0: odd −8, money −8 × 99 = −792.00. A count of 6 then
            // gives −2 and −198.00.
            Assert.Equal(new[] { "S001C1 M 8 0 -8 -792.00" }, Rows());
            Ui.Wait(Type(0, "F_CheckQty", 6));
            Assert.Equal(new[] { "S001C1 M 8 6 -2 -198.00" }, Rows());
            Ui.Wait(Ui.Click(frm, "btAddRow"));
            Goods(1, 1, null);
            Task t = Type(1, "F_SizeName", "XL");
            // XL is not in the goods' size group, so the size picker opens with each size's book
            // stock, and row 2 (L 3) is chosen.
            frmSelSize size = (frmSelSize)Ui.WaitForm(f => f is frmSelSize);
            Assert.Equal(new[] { "S 0", "M 0", "L 3" }, Rows(size.gvSize, "F_SizeName", "F_Num"));
            Ui.Run(() => size.gvSize.FocusedRowHandle = 2);
            Ui.Answer(f => f == size, OK);
            Ui.Wait(t);
            Assert.Equal("S001C2 L 3 0 -3 -297.00", Rows()[1]);
            Assert.Equal("你是否要把数量设定为零？", Click("simpleButton1", Yes));
            // After the confirmation every count is 0, so row 0 goes back from 6 to 0 and odd −8.
            Assert.Equal(new[] { "S001C1 M 8 0 -8 -792.00", "S001C2 L 3 0 -3 -297.00" }, Rows());
        }

        [Fact]
        public void SaveIsRefusedForMissingStorageStyleSizeOrCountDuplicatesAndAClosedMonth()
        {
            Open();
            Assert.Equal("盘点仓不能为空！", Answer(Scan("6900000000018"), OK));
            Assert.Equal("盘点仓不能为空！", Click("btSave", OK));
            Edit("lupStorage", "01");
            Assert.Equal("款式不能为空！", Click("btSave", OK));
            Goods(0, 0, null);
            Assert.Equal("尺码不能为空！", Click("btSave", OK));
            Ui.Wait(Type(0, "F_SizeName", "S"));
            // A null count leaves the cell empty, which save refuses.
            Ui.Wait(Type(0, "F_CheckQty", null));
            Assert.Equal("实盘数不能为空！", Click("btSave", OK));
            Ui.Wait(Type(0, "F_CheckQty", 4));
            Ui.Wait(Ui.Click(frm, "btAddRow"));
            Goods(1, 0, "S");
            // Two rows with the same style and size are refused by name.
            Assert.Equal("款号为S001，尺码为S的货品重复，请检查！", Click("btSave", OK));
            Ui.Wait(Ui.Click(frm, "btDelRow"));
            // The current year and month in t_MonthCheck mark the month as closed, so save is
            // refused.
            Db.Exec("insert into t_MonthCheck values ('0001', date_format(now(), '%Y%m'))");
            Assert.Equal("该月已结帐，单据不能保存！", Click("btSave", OK));
            // No refused save stored a bill.
            Assert.Equal("", Bills("c.F_BillNum"));
        }

        [Fact]
        public void AuditIsRefusedWithoutTheRightInAClosedMonthOrForGoodsTheStorageHasNoStockOf()
        {
            // The book stock has no S001C2 in size S, so the second line counts 1 of goods the
            // storage holds none of.
            Bill("0001PD9001", 0, "('S001C1', 'Z1S', 5, 5, 0, ''), ('S001C2', 'Z1S', 0, 1, 1, '')");
            Open("0001PD9001");
            Db.Exec("delete from t_UserRight where F_RightCode = 'FCheckFlag'");
            Assert.Equal("你没有此功能权限！", Click("btCheck", OK));
            Db.Exec("insert into t_UserRight values ('admin', 'FCheckFlag'); insert into t_MonthCheck values ('0001', date_format(now(), '%Y%m'))");
            Assert.Equal("该月已结帐，单据不能执行此操作！", Click("btCheck", OK));
            Db.Exec("delete from t_MonthCheck");
            // With every parameter at 1, the audit stops at a frmCheckNoData dialog listing that
            // line, answered with Cancel.
            Form noData = Dialog<Form>("btCheck", DialogResult.Cancel);
            Assert.Equal("frmCheckNoData S001C2 S 1", noData.GetType().Name + " " + Rows(Ui.Field(noData, "gcMain"), "F_GoodsNum", "F_SizeName", "F_CheckQty").Single());
            // With every parameter at 0, the same bill audits without that dialog.
            Db.Exec("update t_Parameter set F_Value = 0");
            Assert.Equal("真的要审核本单吗？|单据审核成功！", Click("btCheck", Yes, OK));
            Db.Exec("delete from t_UserRight where F_RightCode = 'FCheckUnChk'");
            Assert.Equal("你没有此功能权限！", Click("btUnCheck", OK));
            // Both detail rows join a header whose flag is 1, so the audit stood even though the
            // unaudit was refused.
            Assert.Equal("1,1", Bills("F_Flag"));
        }

        [Fact]
        public void ImportSumsTheChosenCheckInputBillsAgainstTheBookStock()
        {
            Db.Exec("insert into t_CheckInput values ('0001PI9001', now(), '0001', '01', 1, ''), ('0001PI9002', now(), '0001', '01', 2, ''),"
                + " ('0001PI9003', now(), '0001', '01', 3, ''); insert into t_CheckInputDetail values (1, '0001PI9001', 'S001C1', 'Z1S', 3, ''),"
                + " (2, '0001PI9001', 'S001C2', 'Z1S', 2, ''), (1, '0001PI9002', 'S001C1', 'Z1S', 1, ''), (1, '0001PI9003', 'S001C2', 'Z1L', 9, '')");
            Open();
            frmCheck list = frm;
            Task t = Ui.Click(frm, "btnImport");
            Form com = Ui.WaitForm(f => f is frmComCheck);
            Ui.Run(() =>
            {
                GridView gv = (GridView)Ui.Field(com, "gvCheck");
                gv.SetRowCellValue(1, "F_Sel", true);
                gv.SetRowCellValue(2, "F_Sel", true);
            });
            // Not waited: generating opens a new check form, and the import click finishes only
            // once that form is closed.
            Ui.Click(com, "sbGen");
            frm = (frmCheck)Ui.WaitForm(f => f is frmCheck && f != list);
            Assert.Equal("01", Edit("lupStorage"));
            // The two ticked bills sum to S001C1 S 3 + 1 = 4 against book 5, and S001C2 S 2
            // against book 0 (money 2 × 99 = 198.00). The L count of 9 is absent, while the
            // uncounted book stock M 8 and L 3 appear with count 0.
            Assert.Equal(new[] { "S001C1 S 5 4 -1 -99.00", "S001C2 S 0 2 2 198.00", "S001C1 M 8 0 -8 -792.00", "S001C2 L 3 0 -3 -297.00" }, Rows());
            Assert.Equal("数据保存成功！", Click("btSave", OK));
            // Four detail rows are saved under one remark.
            Assert.Equal("第2次盘点 4", Bills("distinct c.F_Remark") + " " + Db.Scalar("select count(*) from t_CheckDetail"));
            Ui.Run(() => frm.Close());
            Ui.Wait(t);
            // Restoring the list form lets Dispose close it.
            frm = list;
        }

        [Fact]
        public void LostCheckFillsANewBillWithTheStockNoBillCounted()
        {
            Bill("0001PD9001", 1, "('S001C1', 'Z1S', 5, 5, 0, '')");
            Bill("0001PD9002", 0, "('S001C1', 'Z1M', 8, 7, -1, '')");
            Bill("0001PD9003", 1, "('S001C2', 'Z1L', 3, 3, 0, '')");
            Open("0001PD9001");
            // The dialog is answered OK, and the new bill opens unsaved, with an empty number and
            // storage 01.
            Dialog<frmLostCheck>("sbLostCheck", OK);
            Assert.Equal(" 01", Edit("txtBillID") + " " + Edit("lupStorage"));
            Assert.Equal(new[] { "S001C2 L 3 3 0 0.00" }, Rows());
        }

        [Fact]
        public void ReCheckFillsANewBillFromTheAuditedBillWithTheBookStockAndTheProfitReportShowsIt()
        {
            Bill("0001PD9001", 0, "('S001C1', 'Z1S', 6, 4, -2, '')");
            Bill("0001PD9002", 1, "('S001C1', 'Z1S', 6, 4, -2, ''), ('S001C2', 'Z1L', 1, 2, 1, '')");
            Open("0001PD9001");
            Assert.Equal("本单还未审核,请审核后再执行此操作！", Click("sbReCheck", OK));
            Open("0001PD9002");
            // The report for audited bill 9002 shows its odd quantities priced at 99: −2 gives
            // −198.00 and 1 gives 99.00.
            Form report = Dialog<frmProfitReport>("btnCheckReport", DialogResult.Cancel);
            Assert.Equal(new[] { "S001C1 -2 -198.00", "S001C2 1 99.00" }, Rows(Ui.Field(report, "gcReport"), "F_GoodsNum", "F_OddQty", "F_Money"));
            Dialog<frmReCheck>("sbReCheck", OK);
            Assert.Equal("", Edit("txtBillID"));
            // The counts 4 and 2 are copied from 9002, but the book quantities are the current
            // stock, 5 and 3, not the 6 and 1 the bill stored, giving −1 and −99.00 for each row.
            Assert.Equal(new[] { "S001C1 S 5 4 -1 -99.00", "S001C2 L 3 2 -1 -99.00" }, Rows());
        }

        [Fact]
        public void PickerAddsTheChosenGoodsAndTheBarcodeAndHelpDialogsOpen()
        {
            Open();
            Edit("lupStorage", "01");
            Dialog<frmGoods>("spGoods", OK, goods =>
            {
                DataGridView dgv = goods.Controls.OfType<GridControl>().First().Controls.OfType<DataGridView>().First();
                dgv.ClearSelection();
                // Rows 1 and 5 of the picker are selected, and each is added with a count of 1.
                dgv.Rows[1].Selected = dgv.Rows[5].Selected = true;
            });
            Assert.Equal(new[] { "S001C1 M 8 1 -7 -693.00", "S001C2 L 3 1 -2 -198.00" }, Rows());
            Dialog<frmGoods>("sbBarCode", DialogResult.Cancel);
            Task t = Ui.Key(frm, Keys.F1);
            Assert.Contains("盘点单：", Ui.Answer(f => f is frmHelpMe, DialogResult.Cancel));
            Ui.Wait(t);
        }

        [Theory]
        [InlineData("F11", "False True True")]
        [InlineData("F12", "True False False")]
        public void BookAndOddColumnsShowByTheRightsF11AndF12(string right, string visible)
        {
            Db.Exec("delete from t_UserRight where F_RightCode = '" + right + "'");
            Open();
            GridView gv = (GridView)Ui.Field(frm, "gvBill");
            // Removing F11 hides only the book column, while removing F12 hides the odd and money
            // columns and keeps the book column.
            Assert.Equal(visible, Ui.Run(() => string.Join(" ", new[] { "F_ComputerQty", "F_OddQty", "F_Money" }.Select(f => gv.Columns[f].Visible))));
        }
    }
}
