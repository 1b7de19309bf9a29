/*
 * Tests the stock query form against rows added for shop 0001, plus one row of shop 0002 with 100
 * units that never appears in any expected result. The constructor adds the rows and opens one
 * form per test. Choose ticks a dimension and optionally picks its value, Refresh reruns the
 * query, and Rows renders the visible grid as sorted caption=value lines that the assertions and
 * the exported sheet are compared with. Dispose closes the form before Clean removes the P7 rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using NPOI.HSSF.UserModel;
using Xunit;

namespace POS.Tests
{
    /// <summary>frmCheckPre: stock of shop 0001 by the ticked dimensions, size matrix, export. Test rows are keyed P7….</summary>
    public class CheckPreTests : IDisposable
    {
        private readonly Form frm;

        public CheckPreTests()
        {
            Ui.Start();
            Clean();
            // Sizes are inserted out of AID order (703, 701, 702) so the matrix test can show that
            // F1 to F3 follow AID: 28, 29, 30. Shop 0001 holds P7G1 28 ×4 and 30 ×6 and P7G2 29
            // ×7.
            Db.Exec("insert into t_Style values ('P7S', 'P7款'); insert into t_Color values ('P7C1', 'P7红'), ('P7C2', 'P7白');"
                + " insert into t_Size (AID, F_SizeNum, F_SizeName, F_SizeGroupNum) values (703, 'P7Z3', '30', 'P7Z'), (701, 'P7Z1', '28', 'P7Z'), (702, 'P7Z2', '29', 'P7Z');"
                + " insert into t_Goods values ('P7G1', '裤红', 'B01', 'T1', 'P7S', 'P7C1', 'U1', 'P7Z'), ('P7G2', '裤白', 'B01', 'T1', 'P7S', 'P7C2', 'U1', 'P7Z');"
                + " insert into t_StorageGoodsDetail values ('0001', '01', 'P7G1', 'P7Z1', 4), ('0001', '01', 'P7G1', 'P7Z3', 6),"
                + " ('0001', '01', 'P7G2', 'P7Z2', 7), ('0002', '02', 'P7G1', 'P7Z1', 100)");
            Program.Init();
            frm = Ui.Open("frmCheckPre");
        }

        public void Dispose()
        {
            // The form is closed first so it does not still show the rows Clean is about to
            // remove.
            Ui.Close(frm);
            Clean();
            Program.Init();
        }

        private static void Clean()
        {
            Db.Exec("delete from t_StorageGoodsDetail where F_GoodsNum like 'P7%'; delete from t_Goods where F_GoodsNum like 'P7%';"
                + " delete from t_Size where F_SizeNum like 'P7%';"
                + " delete from t_Color where F_ColorNum like 'P7%'; delete from t_Style where F_StyleNum like 'P7%'");
        }

        private GridView Grid { get { return (GridView)Ui.Field(frm, "gvQuery"); } }

        /// <summary>Ticks the dimension (ckX) and chooses its value in lupX, as a user does.</summary>
        private void Choose(string name, object value)
        {
            Ui.Run(() =>
            {
                ((CheckEdit)Ui.Field(frm, "ck" + name)).Checked = true;
                // A null value only ticks the dimension, which groups by it without filtering on a
                // value.
                if (value != null) ((LookUpEdit)Ui.Field(frm, "lup" + name)).EditValue = value;
            });
        }

        private void Refresh()
        {
            Ui.Wait(Ui.Click(frm, "sbRefresh"));
        }

        /// <summary>The grid's rows as "caption=value ..." lines (visible columns), sorted.</summary>
        private string[] Rows()
        {
            GridView gv = Grid;
            // Sorting makes the comparison independent of the order the grid returns rows in. Only
            // visible columns count, so an unticked dimension leaves no caption in the line.
            return Ui.Run(() => Enumerable.Range(0, gv.RowCount).Select(i => string.Join(" ", gv.Columns.Where(c => c.Visible)
                .Select(c => c.Caption + "=" + gv.GetRowCellValue(i, c)))).OrderBy(s => s).ToArray());
        }

        [Fact]
        public void RefreshSumsTheShopsStockByTheTickedDimensionsAndResetClearsTheFilters()
        {
            Choose("Style", "P7S");
            Choose("Color", "P7C1");
            Choose("Size", null);
            Refresh();
            // Style and colour filter to P7G1, and the ticked size splits it into 28 with 4 and 30
            // with 6. P7G2 and the shop 0002 row are left out.
            Assert.Equal(new[] { "店铺=总店 仓库=总店仓库 款式=P7款 颜色=P7红 尺码=28 库存=4", "店铺=总店 仓库=总店仓库 款式=P7款 颜色=P7红 尺码=30 库存=6" }, Rows());

            // This button resets the filters. After the refresh, P7白 appears again and rows of
            // styles other than P7款 come back, so the style filter is gone too.
            Ui.Wait(Ui.Click(frm, "simpleButton1"));
            Refresh();
            string[] rows = Rows();
            Assert.Contains("店铺=总店 仓库=总店仓库 款式=P7款 颜色=P7白 尺码=29 库存=7", rows);
            Assert.Contains(rows, r => !r.Contains("款式=P7款"));
        }

        [Fact]
        public void AChosenValueFiltersOnlyWhileItsDimensionIsTicked()
        {
            Choose("Style", "P7S");
            Choose("Color", "P7C1");
            // The colour value stays chosen but is unticked, so it neither filters nor groups. All
            // P7 stock then sums to 4 + 6 + 7 = 17 in one row with no colour column.
            Ui.Run(() => ((CheckEdit)Ui.Field(frm, "ckColor")).Checked = false);
            Refresh();
            Assert.Equal(new[] { "店铺=总店 仓库=总店仓库 款式=P7款 库存=17" }, Rows());
        }

        [Fact]
        public void SizeMatrixShowsTheShopsStockPerSizeCaptionedByTheFocusedRowsSizeGroup()
        {
            // Ticking the matrix fills the grid with no refresh.
            Choose("SizeTwo", null);
            GridView gv = Grid;
            // S001C1 is goods data already in the database; its size group supplies the second set
            // of captions.
            int p7 = Ui.Run(() => gv.LocateByValue(0, gv.Columns["F_GoodsNum"], "P7G1"));
            int s001 = Ui.Run(() => gv.LocateByValue(0, gv.Columns["F_GoodsNum"], "S001C1"));
            Func<string> captions = () => Ui.Run(() => string.Join(",", Enumerable.Range(1, 4).Select(i => gv.Columns["F" + i].Caption)));
            // P7G1 has 4 in size 28 (F1), nothing in 29 (F2) and 6 in 30 (F3), so the total is 10.
            Assert.Equal("4,,6,10", Ui.Run(() => string.Join(",", new[] { "F1", "F2", "F3", "F_Total" }.Select(f => gv.GetRowCellValue(p7, f)))));

            Ui.Run(() => gv.FocusedRowHandle = p7);
            // With a P7 row focused, the captions are that group's sizes, and F4 has no size, so
            // its caption is empty.
            Assert.Equal("28,29,30,", captions());
            Ui.Run(() => gv.FocusedRowHandle = s001);
            Assert.Equal("S,M,L,", captions());
            // The size columns and F1 to F30 are left out, leaving the fixed columns the matrix
            // shows. Brand is among them while ckBrand is disabled in this mode.
            Assert.Equal("仓库 货品编码 品牌 款式 颜色 合计", Ui.Run(() => string.Join(" ", gv.Columns.Where(c => c.Visible && !c.FieldName.StartsWith("F_Size")
                && !Enumerable.Range(1, 30).Any(i => c.FieldName == "F" + i)).Select(c => c.Caption))));
            Assert.False(Ui.Run(() => ((CheckEdit)Ui.Field(frm, "ckBrand")).Enabled));
        }

        [Fact]
        public void ExportWritesTheGridsCaptionsAndRowsToTheChosenXlsFile()
        {
            // A new GUID in the name keeps runs from clashing over the same temp file, and the
            // finally block deletes it.
            string file = Path.Combine(Path.GetTempPath(), "P7export" + Guid.NewGuid().ToString("N") + ".xls");
            Choose("Style", "P7S");
            Choose("Color", null);
            Refresh();
            var export = Ui.Click(frm, "tbExport");
            Form dialog = Ui.WaitForm(f => f.Text == "引出到 Excel 文件");
            Ui.Run(() =>
            {
                // The file name is typed into the dialog's editable combo box, and its accept
                // button confirms.
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                ((Button)dialog.AcceptButton).PerformClick();
            });
            Ui.Wait(export);
            try
            {
                HSSFWorkbook book;
                using (FileStream fs = File.OpenRead(file)) book = new HSSFWorkbook(fs);
                var sheet = book.GetSheetAt(0);
                // Row 0 of the sheet holds the captions, and each later row is paired with them
                // over 5 columns, giving lines in the same form as Rows.
                string[] rows = Enumerable.Range(1, sheet.LastRowNum).Select(i => string.Join(" ", Enumerable.Range(0, 5)
                    .Select(j => sheet.GetRow(0).GetCell(j) + "=" + sheet.GetRow(i).GetCell(j)))).OrderBy(s => s).ToArray();
                // Matching Rows shows the sheet holds exactly the grid's visible columns and rows.
                // P7红 is 4 + 6 = 10, and P7白 is 7.
                Assert.Equal(Rows(), rows);
                Assert.Equal(new[] { "店铺=总店 仓库=总店仓库 款式=P7款 颜色=P7白 库存=7", "店铺=总店 仓库=总店仓库 款式=P7款 颜色=P7红 库存=10" }, rows);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void ExportIsRefusedWithoutTheExportRight()
        {
            // The right is put back in the finally block, so later tests keep the export right
            // even if this one fails.
            Db.Exec("delete from t_UserRight where F_UserID = 'admin' and F_RightCode = 'FExportFile'");
            try
            {
                var export = Ui.Click(frm, "tbExport");
                Assert.Contains("你无此操作权限！", Ui.AnswerMsg(DialogResult.OK));
                Ui.Wait(export);
            }
            finally { Db.Exec("insert into t_UserRight values ('admin', 'FExportFile')"); }
        }
    }
}
