/*
 * Drives the size-matrix check input form end to end: each test opens it from the list or
 * directly, fills the grid by scanning, typing and the goods finder, then compares the grid text
 * and the stored t_CheckInput and t_CheckInputDetail rows. The constructor adds two styles, three
 * sizes of one group, two goods, one barcode and shop prices, and Clean removes them and any bill
 * holding their goods before and after each test. Type, Style and Scan act as a user would. Rows
 * renders each grid row as one line, so each assertion reads as the matrix looks on screen.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace POS.Tests
{
    /// <summary>frmCheckInputTwo: size matrix of styles P4款, P4裤 (sizes S, M, XL in AID order), shop 0001, storage 01. Test rows are keyed P4….</summary>
    public class CheckInputTwoTests : IDisposable
    {
        /// <summary>
        /// Clean runs before the inserts so rows left by an earlier run that stopped midway cannot
        /// break the inserts or the counts.
        /// </summary>
        public CheckInputTwoTests()
        {
            Ui.Start();
            Clean();
            // The sizes are inserted in the order XL, S, M with AIDs 403, 401, 402, so the matrix
            // showing S, M, XL in F1 to F3 follows AID and not insertion order. Barcode P4G1M maps
            // to goods P4G1 in size M, and P4G1 sells at 50 and P4G2 at 60 in shop 0001, going by
            // the money asserted below.
            Db.Exec("insert into t_Style values ('P4S', 'P4款'), ('P4T', 'P4裤');"
                + " insert into t_Size (AID, F_SizeNum, F_SizeName, F_SizeGroupNum) values (403, 'P4ZX', 'XL', 'P4Z'), (401, 'P4ZS', 'S', 'P4Z'), (402, 'P4ZM', 'M', 'P4Z');"
                + " insert into t_Goods values ('P4G1', 'P4红', 'B01', 'T1', 'P4S', 'C1', 'U1', 'P4Z'), ('P4G2', 'P4白', 'B01', 'T1', 'P4T', 'C2', 'U1', 'P4Z');"
                + " insert into t_GoodsDetail values ('P4G1M', 'P4G1', 'P4ZM');"
                + " insert into t_GoodsPrice values ('P4G1', '0001', 50, 20, 25), ('P4G2', '0001', 60, 20, 25)");
        }

        /// <summary>
        /// Runs after every test, whether it passed or failed, so no P4 rows outlive the test.
        /// </summary>
        public void Dispose()
        {
            Clean();
        }

        private static void Clean()
        {
            // The first delete finds bills by their detail goods because bills made through the
            // form get a generated number that does not start with P4, unlike the P4PI0001 bill
            // that OpenBill inserts.
            Db.Exec("delete from t_CheckInput where F_BillNum in (select F_BillNum from t_CheckInputDetail where F_GoodsNum like 'P4%');"
                + " delete from t_CheckInput where F_BillNum like 'P4%'; delete from t_GoodsPrice where F_GoodsNum like 'P4%';"
                + " delete from t_GoodsDetail where F_GoodsNum like 'P4%'; delete from t_Goods where F_GoodsNum like 'P4%';"
                + " delete from t_Size where F_SizeNum like 'P4%'; delete from t_Style where F_StyleNum like 'P4%'");
        }

        private static GridView Grid(Form frm)
        {
            return (GridView)Ui.Field(frm, "gvBill");
        }

        /// <summary>Types the value into the grid's cell and leaves it, as a user does.</summary>
        private static void Type(Form frm, int row, string field, string value)
        {
            GridView gv = Grid(frm);
            Ui.Run(() =>
            {
                // The cell is edited through the DataGridView inside the grid control, so the text
                // goes through the editor and EndEdit commits it the way a user's edit does.
                DataGridView dgv = ((GridControl)Ui.Field(frm, "gcBill")).Controls.OfType<DataGridView>().First();
                gv.FocusedRowHandle = row;
                gv.FocusedColumn = gv.Columns[field];
                dgv.BeginEdit(true);
                dgv.EditingControl.Text = value;
                dgv.EndEdit();
            });
        }

        /// <summary>Types the style into the row; in the goods finder that opens, chooses the goods.</summary>
        private static void Style(Form frm, int row, string style, string goods)
        {
            // Posted and not waited at once: typing a style that matches several goods opens the
            // goods finder, which has to be answered before the typing returns.
            Task typed = Ui.Post(() => Type(frm, row, "F_StyleName", style));
            if (goods != null)
            {
                // Only reached when a goods is named; an exact style with one goods, as in the
                // retyped-style test, passes null and opens no finder.
                frmFindGoods find = (frmFindGoods)Ui.WaitForm(f => f is frmFindGoods);
                // Find returns the index of the row whose F_GoodsNum equals goods, and setting
                // Position to it selects that goods before OK is clicked.
                Ui.Run(() => find.binSource.Position = find.binSource.Find("F_GoodsNum", goods));
                Ui.Wait(Ui.Click(find, "sbOK"));
            }
            // Waiting last means the cell edit has fully finished, finder included, before the
            // caller reads the grid.
            Ui.Wait(typed);
        }

        /// <summary>Types the barcode and presses Enter.</summary>
        private static Task Scan(Form frm, string code)
        {
            TextEdit bar = (TextEdit)Ui.Field(frm, "txtBarCode");
            Ui.Run(() => bar.Text = code);
            // Enter goes to the first child control of the TextEdit. The task is returned unwaited
            // so a caller can answer a message box the scan raises, as the unknown-barcode case
            // does.
            return Ui.Key(bar.Controls[0], Keys.Enter);
        }

        /// <summary>Opens bill P4PI0001 (P4G1: S 3, XL 5).</summary>
        private static Form OpenBill()
        {
            // Both detail rows carry aid 1, so they are two sizes of one matrix row: P4G1 with S 3
            // and XL 5, total 8, money 8 × 50 = 400.
            Db.Exec("insert into t_CheckInput values ('P4PI0001', now(), '0001', '01', 1, '');"
                + " insert into t_CheckInputDetail (aid, F_BillNum, F_GoodsNum, F_SizeNum, F_Qty) values (1, 'P4PI0001', 'P4G1', 'P4ZS', 3), (1, 'P4PI0001', 'P4G1', 'P4ZX', 5)");
            // psBill is set to P4PI0001 so the form opens that existing bill instead of a new one.
            return Ui.Open("frmCheckInputTwo", f => ((frmCheckInputTwo)f).psBill = "P4PI0001");
        }

        /// <summary>Row by row: goods, the sizes' captions with their counts, total, money.</summary>
        private static string[] Rows(Form frm)
        {
            GridView gv = Grid(frm);
            // Each row is focused before its columns are read, so the captions taken are the ones
            // shown while that row is focused.
            return Ui.Run(() => Enumerable.Range(0, gv.RowCount).Select(i =>
            {
                gv.FocusedRowHandle = i;
                // Only the first 30 size columns are scanned, and those with an empty caption are
                // skipped, so the P4 group yields just S, M and XL. Money is formatted with no
                // decimals, giving 200 rather than 200.00.
                return gv.GetRowCellValue(i, "F_GoodsNum") + " " + string.Join(" ", Enumerable.Range(1, 30).Select(k => gv.Columns["F" + k])
                    .Where(c => c.Caption.Length > 0).Select(c => c.Caption + "=" + gv.GetRowCellValue(i, c))) + " 合计=" + gv.GetRowCellValue(i, "F_Total")
                    + " 金额=" + Convert.ToDecimal(gv.GetRowCellValue(i, "F_SellMoney")).ToString("0");
            }).ToArray());
        }

        [Fact]
        public void NewBillByBarcodeAndStyleIsSavedAsSizeRowsAndReopensAsTheMatrix()
        {
            Form list = Ui.Open("frmCheckInputList");
            // Choosing this entry mode makes btNew open frmCheckInputTwo, which the next wait
            // expects.
            Ui.Run(() => ((ComboBoxEdit)Ui.Field(list, "comboBoxEdit2")).EditValue = "二维录入");
            // The click task stays open while the new form is up and is waited only after that
            // form is closed.
            Task create = Ui.Click(list, "btNew");
            Form frm = Ui.WaitForm(f => f is frmCheckInputTwo);
            Ui.Run(() =>
            {
                ((LookUpEdit)Ui.Field(frm, "lupStorage")).EditValue = "01";
                ((ComboBoxEdit)Ui.Field(frm, "cbFlag")).EditValue = "2";
                ((TextBox)Ui.Field(frm, "txtRemark")).Text = "P4复盘";
            });
            // The scan fills row 0 with P4G1 and a count of 1 in M, the size the barcode maps to.
            Ui.Wait(Scan(frm, "P4G1M"));
            Ui.Wait(Ui.Click(frm, "btAddRow"));
            // Typing just "P4" matches both styles, so the finder opens and P4G2 is chosen for row
            // 1.
            Style(frm, 1, "P4", "P4G2");
            Type(frm, 0, "F1", "3");
            Type(frm, 1, "F1", "2");
            Type(frm, 1, "F3", "4");
            // Row 0 is S 3 + M 1 = 4, money 4 × 50 = 200. Row 1 is S 2 + XL 4 = 6, money 6 × 60 =
            // 360. XL shows 0 in the new row 0 but stays empty in row 1, where nothing was entered
            // in M.
            Assert.Equal(new[] { "P4G1 S=3 M=1 XL=0 合计=4 金额=200", "P4G2 S=2 M= XL=4 合计=6 金额=360" }, Rows(frm));

            Task save = Ui.Click(frm, "btSave");
            // The success box has to be answered before the save click can finish, so it is
            // answered before waiting on save.
            Assert.Contains("数据保存成功", Ui.AnswerMsg(DialogResult.OK));
            Ui.Wait(save);
            string bill = Ui.Run(() => ((TextEdit)Ui.Field(frm, "txtBillID")).Text);
            // The first six characters are the shop number followed by PI. The storage, the flag
            // chosen in cbFlag and the remark are saved as F_StorageNum, F_CheckNum and F_Remark.
            Assert.Equal("0001PI 01 2 P4复盘", Db.Scalar("select concat_ws(' ', left(F_BillNum, 6), F_StorageNum, F_CheckNum, F_Remark) from t_CheckInput where F_BillNum = '" + bill + "'"));
            // Each grid row becomes one detail row per counted size under the same aid (1 for
            // P4G1, 2 for P4G2). The XL of row 0 is 0 and gets no row, so 4 rows are saved, not 5.
            Assert.Equal("1 P4G1 P4ZM 1,1 P4G1 P4ZS 3,2 P4G2 P4ZS 2,2 P4G2 P4ZX 4", Db.Scalar("select group_concat(concat_ws(' ', aid, F_GoodsNum, F_SizeNum, F_Qty)"
                + " order by aid, F_SizeNum) from t_CheckInputDetail where F_BillNum = '" + bill + "'"));
            Ui.Run(() => frm.Close());
            Ui.Wait(create);

            GridView gvList = (GridView)Ui.Field(list, "gvList");
            // The saved bill is focused in the list so btEdit reopens it in the matrix form.
            Ui.Run(() => gvList.FocusedRowHandle = gvList.LocateByValue(0, gvList.Columns["F_BillNum"], bill));
            Task edit = Ui.Click(list, "btEdit");
            frm = Ui.WaitForm(f => f is frmCheckInputTwo);
            // Reopened from the saved rows, row 0's XL is empty rather than 0 because no detail
            // row was stored for it.
            Assert.Equal(new[] { "P4G1 S=3 M=1 XL= 合计=4 金额=200", "P4G2 S=2 M= XL=4 合计=6 金额=360" }, Rows(frm));
            Ui.Run(() => frm.Close());
            Ui.Wait(edit);
            Ui.Close(list);
        }

        [Fact]
        public void NothingIsTakenOrSavedWithoutStorageStyleOrCounts()
        {
            Form frm = Ui.Open("frmCheckInputTwo");
            Task style = Ui.Post(() => Type(frm, 0, "F_StyleName", "P4"));
            Assert.Contains("请先选择仓库", Ui.AnswerMsg(DialogResult.OK));
            Ui.Wait(style);
            // With no storage chosen, the style typed is refused and the cell keeps DBNull.
            Assert.Equal(DBNull.Value, Ui.Run(() => Grid(frm).GetRowCellValue(0, "F_StyleName")));
            Task save = Ui.Click(frm, "btSave");
            Assert.Contains("仓库不能为空", Ui.AnswerMsg(DialogResult.OK));
            Ui.Wait(save);
            Ui.Run(() => ((LookUpEdit)Ui.Field(frm, "lupStorage")).EditValue = "01");
            save = Ui.Click(frm, "btSave");
            Assert.Contains("款式不能为空", Ui.AnswerMsg(DialogResult.OK));
            Ui.Wait(save);
            Ui.Wait(Scan(frm, "P4G1M"));
            // Clearing M, the only count the scan gave, leaves the row with a style but no counts.
            Type(frm, 0, "F2", "");
            save = Ui.Click(frm, "btSave");
            Assert.Contains("请录入盘点数", Ui.AnswerMsg(DialogResult.OK));
            Ui.Wait(save);
            Ui.Wait(Ui.Click(frm, "btDelRow"));
            save = Ui.Click(frm, "btSave");
            // After the only row is deleted, save is refused because the bill has no rows.
            Assert.Contains("单据必须存在一条以上分录", Ui.AnswerMsg(DialogResult.OK));
            Ui.Wait(save);
            // Counts the detail rows of any bill, so it shows that none of the refused saves wrote
            // a row.
            Assert.Equal(0L, Db.Scalar("select count(*) from t_CheckInputDetail where F_GoodsNum like 'P4%'"));
            Ui.Close(frm);
        }

        [Fact]
        public void ScansOfOneGoodsCountInItsRowAndSavingReplacesTheBillsRows()
        {
            Form frm = OpenBill();
            // Two scans of the same barcode add to one row: M goes from empty to 2 in the P4G1 row
            // rather than adding a second row.
            Ui.Wait(Scan(frm, "P4G1M"));
            Ui.Wait(Scan(frm, "P4G1M"));
            // An unknown barcode shows a message and leaves the grid as it was.
            Task scan = Scan(frm, "P4X");
            Assert.Contains("没有此条码", Ui.AnswerMsg(DialogResult.OK));
            Ui.Wait(scan);
            // S 3 + M 2 + XL 5 = 10, money 10 × 50 = 500.
            Assert.Equal(new[] { "P4G1 S=3 M=2 XL=5 合计=10 金额=500" }, Rows(frm));
            Task save = Ui.Click(frm, "btSave");
            Assert.Contains("数据保存成功", Ui.AnswerMsg(DialogResult.OK));
            Ui.Wait(save);
            // Saving replaces the bill's detail rows with one row per counted size, so M 2 is
            // added beside the S 3 and XL 5 that OpenBill stored.
            Assert.Equal("P4ZM 2,P4ZS 3,P4ZX 5", Db.Scalar("select group_concat(concat_ws(' ', F_SizeNum, F_Qty) order by F_SizeNum) from t_CheckInputDetail where F_BillNum = 'P4PI0001'"));
            Ui.Close(frm);
        }

        [Fact]
        public void RetypedStyleKeepsTheCountsOfTheSameGoodsAndClearsThemForAnother()
        {
            Form frm = OpenBill();
            // Typing the exact name of the row's own style keeps P4G1, so its S 3 and XL 5 stay. M
            // is empty because the bill stored no M row.
            Style(frm, 0, "P4款", null);
            Assert.Equal("P4G1 S=3 M= XL=5 合计=8 金额=400", Rows(frm)[0]);
            // Choosing another goods through the finder empties all the counts, so the total and
            // money drop to 0.
            Style(frm, 0, "P4", "P4G2");
            Assert.Equal("P4G2 S= M= XL= 合计=0 金额=0", Rows(frm)[0]);
            Ui.Close(frm);
        }

        [Fact]
        public void PrintPreviewsTheBillWithItsSizeRows()
        {
            Form frm = OpenBill();
            Task print = Ui.Click(frm, "btPrint");
            // The preview is found by its form name, and each control named grid inside it holds
            // one DataTable.
            Form preview = Ui.WaitForm(f => f.Name == "PrintPreview");
            // A table with an F_Qty column is the detail, rendered as goods name, size name and
            // quantity. Any other table is the header, rendered as bill number and storage.
            string[] tables = Ui.Run(() => preview.Controls.Find("grid", true).Select(g => ((DataTable)((DataGridView)g).DataSource))
                .Select(t => t.TableName + ":" + string.Join(",", t.Rows.Cast<DataRow>().Select(r => t.Columns.Contains("F_Qty")
                    ? r["F_GoodsName"] + " " + r["F_SizeName"] + " " + r["F_Qty"] : r["F_BillNum"] + " " + r["F_StorageNum"]))).ToArray());
            // The preview is closed and the print task waited before asserting, so a failed
            // assertion cannot leave the preview open.
            Ui.Run(() => preview.Close());
            Ui.Wait(print);
            // The detail uses goods and size names rather than numbers: P4红 for P4G1, S and XL for
            // P4ZS and P4ZX.
            Assert.Equal(new[] { "t_CheckInput:P4PI0001 01", "t_CheckInputDetail:P4红 S 3,P4红 XL 5" }, tables);
            Ui.Close(frm);
        }
    }
}
