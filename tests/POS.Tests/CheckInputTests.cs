/*
 * Checks the stock-count entry forms frmCheckInputList and frmCheckInput. Tests open the forms,
 * click their buttons and press keys, answer the message boxes and dialogs that follow, and
 * compare grid rows, messages and database rows with expected text. Clean empties the lock,
 * brand-lock and month-close tables and grants admin the FCheckDataDel right. The constructor runs
 * it together with emptying t_CheckInput and t_Record, and Dispose runs it again, so no lock or
 * closed month carries over between tests. A click or key that raises a modal window is started as
 * a Task, the window is answered, and only then is the Task waited on.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace POS.Tests
{
    /// <summary>frmCheckInputList and frmCheckInput (shop 0001, storage 01, goods S001C1/S001C2 of the master data).</summary>
    public class CheckInputTests : IDisposable
    {
        /// <summary>
        /// insert ignore lets the grant run every time without failing when the right already
        /// exists; it is restored here because DeleteNeedsTheRight removes it.
        /// </summary>
        private const string Clean = "delete from t_LockCheck; delete from t_LockBrand; delete from t_MonthCheck; insert ignore into t_UserRight values ('admin', 'FCheckDataDel');";

        public CheckInputTests()
        {
            Ui.Start();
            // t_CheckInput and t_Record are emptied only at start, and the first test's log check
            // expects exactly one t_Record row.
            Db.Exec(Clean + " delete from t_CheckInput; delete from t_Record");
        }

        public void Dispose()
        {
            Db.Exec(Clean);
        }

        private static void Bill(string billNum, int qty)
        {
            // One header dated now plus one detail line of S001C1 in size Z1S, so the bill's total
            // equals qty, e.g. 4 for 0001PI0001 in the list test.
            Db.Exec("insert into t_CheckInput values ('" + billNum + "', now(), '0001', '01', 1, '');"
                + " insert into t_CheckInputDetail (aid, F_BillNum, F_GoodsNum, F_SizeNum, F_Qty) values (1, '" + billNum + "', 'S001C1', 'Z1S', " + qty + ")");
        }

        /// <summary>
        /// Fetches a named control or component of the form and casts it; a wrong T throws
        /// InvalidCastException.
        /// </summary>
        private static T F<T>(Form frm, string name) { return (T)Ui.Field(frm, name); }

        private static string Rows(GridView gv, params string[] fields)
        {
            // Joins the row strings with |; the assertions show each row's fields separated by
            // spaces, e.g. PI 0001PI0001 4.
            return string.Join("|", Ui.Rows(gv, fields));
        }

        /// <summary>
        /// Clicks item, answers with result, waits for the click's task and returns what AnswerMsg
        /// gave, which the tests match against the expected message text.
        /// </summary>
        private static string Answered(Form frm, string item, DialogResult result = DialogResult.OK)
        {
            Task click = Ui.Click(frm, item);
            string msg = Ui.AnswerMsg(result);
            Ui.Wait(click);
            return msg;
        }

        [Fact]
        public void ListOpensNewAndFocusedBillsRefreshesAfterSaveAndDeletesWithLog()
        {
            Bill("0001PI0001", 4);
            Bill("0001PI0002", 2);
            Form frm = Ui.Open("frmCheckInputList");
            GridView gv = F<GridView>(frm, "gvList");
            // Both bills are listed with tag PI and totals 4 and 2, in this order.
            Assert.Equal("PI 0001PI0001 4|PI 0001PI0002 2", Rows(gv, "F_Tag", "F_BillNum", "F_Total"));

            // Editing opens the focused first bill with its single line.
            Task edit = Ui.Click(frm, "btEdit");
            Form bill = Ui.WaitForm(f => f is frmCheckInput);
            Assert.Equal("0001PI0001 1", Ui.Run(() => F<TextEdit>(bill, "txtBillID").Text + " " + F<GridView>(bill, "gvBill").RowCount));
            // Answering Yes to the question whether to set the quantity to zero and then saving
            // makes the bill's total 0.
            Assert.Contains("你是否要把数量设定为零？", Answered(bill, "simpleButton1", DialogResult.Yes));
            Assert.Contains("数据保存成功", Answered(bill, "btSave"));
            Ui.Run(() => bill.Close());
            Ui.Wait(edit);
            // Once the editor is closed, the list shows the first bill at 0 while the second keeps
            // 2.
            Assert.Equal("0001PI0001 0|0001PI0002 2", Rows(gv, "F_BillNum", "F_Total"));

            // With 二维录入 chosen, btNew opens frmCheckInputTwo, with 一维录入 frmCheckInput; either way
            // the bill number starts empty.
            foreach (string kind in new[] { "二维录入", "一维录入" })
            {
                Ui.Run(() => F<ComboBoxEdit>(frm, "comboBoxEdit2").EditValue = kind);
                Task add = Ui.Click(frm, "btNew");
                Form added = Ui.WaitForm(f => f is frmCheckInput || f is frmCheckInputTwo);
                Assert.Equal(kind == "一维录入", added is frmCheckInput);
                Assert.Equal("", Ui.Run(() => F<TextEdit>(added, "txtBillID").Text));
                Ui.Run(() => added.Close());
                Ui.Wait(add);
            }

            // The second bill is focused and its delete confirmed with Yes: its header and lines
            // go, and one t_Record row logs the list's title and 删除 with the bill number.
            Ui.Run(() => gv.FocusedRowHandle = 1);
            Assert.Contains("真的要删除选定单据吗？", Answered(frm, "btDel", DialogResult.Yes));
            Assert.Equal("0001PI0001", Rows(gv, "F_BillNum"));
            Assert.Equal(0L, Db.Scalar("select count(*) from t_CheckInputDetail where F_BillNum = '0001PI0002'"));
            Assert.Equal("盘点数据录入列表 删除0001PI0002", Db.Scalar("select concat(F_Form, ' ', F_Action) from t_Record"));

            // F1 opens frmHelpMe, which must show the list's title followed by a colon; Cancel
            // closes it.
            Task help = Ui.Key(frm, Keys.F1);
            Assert.Contains("盘点数据录入列表：", Ui.Answer(f => f is frmHelpMe, DialogResult.Cancel));
            Ui.Wait(help);
            Ui.Close(frm);
        }

        [Fact]
        public void DeleteNeedsTheRight()
        {
            Bill("0001PI0001", 4);
            Db.Exec("delete from t_UserRight where F_RightCode = 'FCheckDataDel'");
            Form frm = Ui.Open("frmCheckInputList");
            // Without FCheckDataDel the delete is refused with the no-right message and the bill
            // stays.
            Assert.Contains("你没有此功能权限", Answered(frm, "btDel"));
            Assert.Equal(1L, Db.Scalar("select count(*) from t_CheckInput"));
            Ui.Close(frm);
        }

        [Fact]
        public void NewBillTakesRowsByBarcodePickerStyleAndSizeAndSavesAsPI()
        {
            Form frm = Ui.Open("frmCheckInput");
            GridView gv = F<GridView>(frm, "gvBill");
            LookUpEdit storage = F<LookUpEdit>(frm, "lupStorage");
            // A new bill starts with shop 0001, cbFlag 1, today's date and a single storage to
            // choose from.
            Assert.Equal("0001 1 " + DateTime.Today.ToShortDateString() + " 1", Ui.Run(() => F<LookUpEdit>(frm, "lupShop").EditValue + " "
                + F<ComboBoxEdit>(frm, "cbFlag").EditValue + " " + F<DateEdit>(frm, "deDate").DateTime.ToShortDateString() + " " + ((DataView)storage.Properties.DataSource).Count));
            Ui.Run(() => storage.EditValue = "01");
            TextEdit barcode = F<TextEdit>(frm, "txtBarCode");
            // The first code, entered twice, makes one S001C1 S row with qty 2 rather than two
            // rows; the second code adds the M row, both at price 99.00.
            foreach (string code in new[] { "6900000000018", "6900000000018", "6900000000025" })
            {
                Ui.Run(() => barcode.Text = code);
                Ui.Wait(Ui.Key(barcode, Keys.Enter));
            }
            Assert.Equal("S001C1 S 2 99.00|S001C1 M 1 99.00", Rows(gv, "F_GoodsNum", "F_SizeName", "F_Qty", "F_Price"));

            Task pick = Ui.Click(frm, "spGoods");
            Form goods = Ui.WaitForm(f => f is frmGoods);
            Ui.Run(() => { GridView g = F<GridView>(goods, "gvGoods"); g.FocusedRowHandle = g.LocateByValue(0, g.Columns["F_Entry"], "6900000000063"); });
            // The goods picked here add the S001C2 L row with qty 1 seen in the final check.
            Ui.Answer(f => f == goods, DialogResult.OK);
            Ui.Wait(pick);

            Ui.Wait(Ui.Click(frm, "btAddRow"));
            // Typing style S00 on the added row opens frmFindGoods; its second entry, position 1,
            // makes the row S001C2.
            Task style = Ui.Post(() => gv.SetRowCellValue(gv.FocusedRowHandle, "F_StyleName", "S00"));
            Form find = Ui.WaitForm(f => f is frmFindGoods);
            Ui.Run(() => { F<BindingSource>(find, "binSource").Position = 1; F<SimpleButton>(find, "sbOK").PerformClick(); });
            Ui.Wait(style);
            // Size name X opens frmSelSize, and its third row, handle 2, gives size number Z1L.
            Task size = Ui.Post(() => gv.SetRowCellValue(gv.FocusedRowHandle, "F_SizeName", "X"));
            Form sizes = Ui.WaitForm(f => f is frmSelSize);
            Ui.Run(() => ((frmSelSize)sizes).gvSize.FocusedRowHandle = 2);
            Ui.Answer(f => f == sizes, DialogResult.OK);
            Ui.Wait(size);
            Assert.Equal("Z1L", Ui.Run(() => gv.GetRowCellValue(gv.FocusedRowHandle, "F_SizeNum")));
            // Setting size and qty directly turns that row into S001C2 M 5; the saved size number
            // follows as Z1M.
            Ui.Run(() => { gv.SetRowCellValue(gv.FocusedRowHandle, "F_SizeName", "M"); gv.SetRowCellValue(gv.FocusedRowHandle, "F_Qty", 5); });
            Assert.Equal("S001C1 S 2|S001C1 M 1|S001C2 L 1|S001C2 M 5", Rows(gv, "F_GoodsNum", "F_SizeName", "F_Qty"));

            Assert.Contains("数据保存成功", Answered(frm, "btSave"));
            string billNum = Ui.Run(() => F<TextEdit>(frm, "txtBillID").Text);
            // Shop, PI, today's yyMMdd and four more digits make the new bill number.
            Assert.Matches("^0001PI" + DateTime.Today.ToString("yyMMdd") + "[0-9]{4}$", billNum);
            // Saved lines keep grid order by aid and store size numbers, S becoming Z1S, M Z1M and
            // L Z1L, with storage 01 and F_CheckNum 1 on the header.
            Assert.Equal("01 1 S001C1 Z1S 2,S001C1 Z1M 1,S001C2 Z1L 1,S001C2 Z1M 5", Db.Scalar("select concat(F_StorageNum, ' ', F_CheckNum, ' ',"
                + " group_concat(concat(F_GoodsNum, ' ', F_SizeNum, ' ', F_Qty) order by d.aid)) from t_CheckInput m join t_CheckInputDetail d"
                + " on d.F_BillNum = m.F_BillNum where m.F_BillNum = '" + billNum + "'"));
            Ui.Close(frm);
        }

        [Fact]
        public void SaveIsRefusedWithItsMessageUntilTheBillIsCompleteAndInsideTheLock()
        {
            // A count lock on shop 0001 and storage 01 whose brand list holds only B99, plus the
            // current month marked as closed, so the saves below are refused one by one.
            Db.Exec("insert into t_LockCheck values ('0001', '01', now(), 1, 0); insert into t_LockBrand values ('0001', '01', 'B99');"
                + " insert into t_MonthCheck values ('0001', date_format(now(), '%Y%m'))");
            Form frm = Ui.Open("frmCheckInput");
            GridView gv = F<GridView>(frm, "gvBill");
            TextEdit barcode = F<TextEdit>(frm, "txtBarCode");
            Ui.Run(() => barcode.Text = "6900000000018");
            Task scan = Ui.Key(barcode, Keys.Enter);
            // Scanning before a storage is chosen is refused with the message that storage must
            // not be empty, and so is saving.
            Assert.Contains("仓库不能为空！", Ui.AnswerMsg(DialogResult.OK));
            Ui.Wait(scan);
            Assert.Contains("仓库不能为空！", Answered(frm, "btSave"));
            // Editing a style without a storage asks for a storage to be chosen first instead.
            Task style = Ui.Post(() => gv.SetRowCellValue(0, "F_StyleName", "S001"));
            Assert.Contains("请先选择仓库！", Ui.AnswerMsg(DialogResult.OK));
            Ui.Wait(style);
            Ui.Run(() => F<LookUpEdit>(frm, "lupStorage").EditValue = "01");
            // With storage set, the code still in the box is entered again and an empty row added,
            // which fails for its empty style until btDelRow removes it.
            Ui.Wait(Ui.Key(barcode, Keys.Enter));
            Ui.Wait(Ui.Click(frm, "btAddRow"));
            Assert.Contains("款式不能为空！", Answered(frm, "btSave"));
            Ui.Wait(Ui.Click(frm, "btDelRow"));
            Ui.Run(() => gv.SetRowCellValue(0, "F_SizeName", null));
            Assert.Contains("尺码不能为空！", Answered(frm, "btSave"));
            Ui.Run(() => gv.SetRowCellValue(0, "F_SizeName", "S"));
            // With every field filled, the closed month refuses the save first; once t_MonthCheck
            // is emptied, the brand lock refuses it, and still nothing has been saved.
            Assert.Contains("该月已结帐，单据不能保存！", Answered(frm, "btSave"));
            Db.Exec("delete from t_MonthCheck");
            Assert.Contains("该货品,款式:S001不在锁定盘点范围内，不能保存！", Answered(frm, "btSave"));
            Assert.Equal(0L, Db.Scalar("select count(*) from t_CheckInput"));
            // Adding B01 to the lock lets S001 through and the save succeeds; after the last line
            // is deleted, a save asks for at least one line.
            Db.Exec("insert into t_LockBrand values ('0001', '01', 'B01')");
            Assert.Contains("数据保存成功", Answered(frm, "btSave"));
            Ui.Wait(Ui.Click(frm, "btDelRow"));
            Assert.Contains("单据必须存在一条以上分录!!", Answered(frm, "btSave"));
            Ui.Close(frm);
        }

        [Fact]
        public void NewBillIsFilledFromTheRowsAndStorageACallerGives()
        {
            DataTable dt = new POS.Class.Base().GetDs("select g.*, 'Z1L' F_SizeNum, 'L' F_SizeName, 99 F_Price, 40 F_CostPrice, 3 F_Num from v_tGoods g where F_GoodsNum = 'S001C2'").Tables[0];
            // The caller's DataTable and storage are set in Open's callback; the line takes F_Num
            // 3 as its qty and aid 1, and storage 01 shows by its name.
            Form frm = Ui.Open("frmCheckInput", f => { ((frmCheckInput)f).dtSource = dt; ((frmCheckInput)f).strStorageNum = "01"; });
            Assert.Equal("1 S001C2 L 3", Rows(F<GridView>(frm, "gvBill"), "aid", "F_GoodsNum", "F_SizeName", "F_Qty"));
            Assert.Equal("总店仓库", Ui.Run(() => F<LookUpEdit>(frm, "lupStorage").Text));
            Ui.Close(frm);
        }

        /// <summary>Imports the lines by the menu item; answers the file dialog and (when lost) frmLostData; returns grid rows / lost codes.</summary>
        private static string Import(string item, bool check, bool lost, params string[] lines)
        {
            // The file has a fixed name in the temp folder and is overwritten on every call, so
            // two imports must not run at once.
            string file = Path.Combine(Path.GetTempPath(), "pos-import.TXT");
            File.WriteAllLines(file, lines);
            Form frm = Ui.Open("frmCheckInput");
            Ui.Run(() => { F<LookUpEdit>(frm, "lupStorage").EditValue = "01"; F<CheckBox>(frm, "checkBox1").Checked = check; });
            Ui.Wait(Ui.Click(frm, "sbImport"));
            Task import = Ui.Click(frm, item);
            // The open-file dialog is found by its form's full type name; the path goes into its
            // editable combo box, and the accept button is pressed.
            Form dialog = Ui.WaitForm(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
            Ui.Run(() => { dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file; ((Button)dialog.AcceptButton).PerformClick(); });
            string codes = "";
            if (lost)
            {
                frmLostData shown = (frmLostData)Ui.WaitForm(f => f is frmLostData);
                // With lost set, frmLostData lists the codes that matched no goods and their
                // counts; they follow / in the result, and the window is cancelled.
                codes = " / " + Rows((GridView)shown.gcMain.MainView, "F_Entry", "F_Num");
                Ui.Answer(f => f == shown, DialogResult.Cancel);
            }
            Ui.Wait(import);
            // Grid rows are sorted so the result does not depend on the order of the import.
            string rows = string.Join("|", Rows(F<GridView>(frm, "gvBill"), "F_GoodsNum", "F_SizeName", "F_Qty").Split('|').OrderBy(r => r));
            Ui.Close(frm);
            return rows + codes;
        }

        /// <summary>
        /// Shared by the next two tests: the first code twice, another 13-digit code, a second
        /// known code and a short code.
        /// </summary>
        private static readonly string[] ScannerA = { "6900000000018", "6900000000018", "6900000000012", "6900000000025", "9999" };

        [Fact]
        public void ImportSumsTheScannedCodesOfKnownGoodsAndShowsTheOthers()
        {
            // Without checkBox1, 6900000000012 counts toward the same S row as the first code,
            // giving 3; only 9999 is reported as lost.
            Assert.Equal("S001C1 M 1|S001C1 S 3 / 9999 1", Import("toolStripMenuItem1", false, true, ScannerA));
        }

        [Fact]
        public void WithoutCheckDigitThirteenDigitCodesMatchOnlyWhole()
        {
            // With checkBox1 set, 6900000000012 must match a code whole, so it is lost like 9999
            // and the S row keeps 2.
            Assert.Equal("S001C1 M 1|S001C1 S 2 / 6900000000012 1|9999 1", Import("toolStripMenuItem1", true, true, ScannerA));
        }

        [Fact]
        public void ImportsBDAndEReadTheirLineFormats()
        {
            // toolStripMenuItem2 reads comma lines of goods number, barcode, qty and an optional
            // date; the first line gives S 2 and puts its date in t_CheckTmp, the second gives M
            // 3.
            Assert.Equal("S001C1 M 3|S001C1 S 2", Import("toolStripMenuItem2", false, false, "S001C1,6900000000018,2,2026-01-05", "S001C1,6900000000025,3"));
            Assert.Equal("2026-01-05", Db.Scalar("select date_format(F_Time, '%Y-%m-%d') from t_CheckTmp where F_Time is not null"));
            // toolStripMenuItem4 reads barcode and qty; ToolStripMenuItem5 counts each line once
            // whatever follows the comma, so two lines give qty 2.
            Assert.Equal("S001C1 S 5", Import("toolStripMenuItem4", false, false, "6900000000018,5"));
            Assert.Equal("S001C2 L 2", Import("ToolStripMenuItem5", false, false, "6900000000063,x", "6900000000063"));
        }
    }
}
