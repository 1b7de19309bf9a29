using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace POS.Tests
{
    /// <summary>frmSetCheck: the main shop (0001) sets a stock-take on the branch's storage 0002/02. Test rows are keyed P6….</summary>
    public class SetCheckTests : IDisposable
    {
        private readonly Form frm;

        public SetCheckTests()
        {
            Ui.Start();
            Clean();
            frm = Ui.Open("frmSetCheck");
            Ui.Run(() =>
            {
                ((LookUpEdit)Ui.Field(frm, "lupShop")).EditValue = "0002";
                ((LookUpEdit)Ui.Field(frm, "lupStorage")).EditValue = "02";
            });
        }

        public void Dispose()
        {
            Ui.Close(frm);
            Clean();
        }

        private static void Clean()
        {
            Db.Exec("delete from t_LockCheck where F_ShopNum = '0002'; delete from t_LockBrand where F_ShopNum = '0002';"
                + " delete from t_StorageGoodsLock where F_ShopNum = '0002'; delete from t_MonthCheck where F_ShopNum = '0001';"
                + " delete from t_StockIn where F_BillNum like 'P6%'; delete from t_Check where F_BillNum like 'P6%'; delete from t_Brand where F_BrandNum like 'P6%'");
        }

        private static string Locks()
        {
            return Db.Scalar("select concat((select count(*) from t_LockCheck where F_ShopNum = '0002'), ' ',"
                + " (select count(*) from t_StorageGoodsLock where F_ShopNum = '0002'))").ToString();
        }

        private void Partial()
        {
            Ui.Run(() => ((RadioGroup)Ui.Field(frm, "rgCheckState")).SelectedIndex = 1);
        }

        /// <summary>Clicks 开始盘点/结束盘点 and answers its question with Yes.</summary>
        private Task StartOrEnd()
        {
            Task t = Ui.Click(frm, "simpleButton1");
            Ui.AnswerMsg(DialogResult.Yes);
            return t;
        }

        /// <summary>Starts; returns the refusal shown, after checking that nothing was locked.</summary>
        private string Refusal()
        {
            Task t = StartOrEnd();
            string text = Ui.AnswerMsg(DialogResult.OK);
            Ui.Wait(t);
            Assert.Equal("0 0", Locks());
            return text;
        }

        [Fact]
        public void PartialStockTakeLocksTheChosenBrandsAndTheBookStockUntilItEnds()
        {
            Db.Exec("insert into t_Brand values ('P6B', 'P6牌')");
            Partial();
            Task sel = Ui.Click(frm, "sbSelect");
            Form dlg = Ui.WaitForm(f => f is frmSelLockData);
            Ui.Run(() => ((DataGridView)((Control)Ui.Field(dlg, "gcCheckData")).Controls[0]).SelectAll());
            Ui.Answer(f => f == dlg, DialogResult.OK);
            Ui.Wait(sel);
            GridControl gc = (GridControl)Ui.Field(frm, "gcBrand");
            GridView gv = (GridView)Ui.Field(frm, "gvBrand");
            Assert.Equal(2, Ui.Run(() => gv.RowCount));

            Task start = StartOrEnd();
            Assert.Contains("盘点状态设定成功！", Ui.AnswerMsg(DialogResult.OK));
            Ui.Wait(start);
            Assert.Equal("0002 02 1 0 1", Db.Scalar("select concat_ws(' ', F_ShopNum, F_StorageNum, F_CheckState, F_CheckType, date(F_CheckDate) = curdate()) from t_LockCheck").ToString());
            Assert.Equal("S001C1 Z1M 2", Db.Scalar("select group_concat(concat_ws(' ', F_GoodsNum, F_SizeNum, F_Num)) from t_StorageGoodsLock where F_ShopNum = '0002' and F_StorageNum = '02'").ToString());

            Ui.Run(() => gv.FocusedRowHandle = gv.LocateByValue(0, gv.Columns["F_BrandNum"], "P6B"));
            Task del = Ui.Key(gc.Controls[0], Keys.Delete);
            Assert.Contains("真的要移除选定品牌吗？", Ui.AnswerMsg(DialogResult.Yes));
            Ui.Wait(del);
            Assert.Equal("B01 B01", Ui.Run(() => gv.RowCount == 1 ? gv.GetRowCellValue(0, "F_BrandNum") : null) + " "
                + Db.Scalar("select group_concat(F_BrandNum) from t_LockBrand where F_ShopNum = '0002'"));

            Task end = StartOrEnd();
            Assert.Contains("盘点结束成功！", Ui.AnswerMsg(DialogResult.OK));
            Ui.Wait(end);
            Assert.Equal("0 0", Locks());
            Assert.Equal("开始盘点", Ui.Run(() => ((SimpleButton)Ui.Field(frm, "simpleButton1")).Text));
        }

        [Fact]
        public void StartIsRefusedWhileTheStorageHasUnauditedBillsAndListsThem()
        {
            Db.Exec("insert into t_Check (F_BillNum, F_BillDate, F_ShopNum, F_StorageNum, F_Type) values ('P6PD1', now() - interval 1 minute, '0002', '02', '盘点单')");
            Task t = StartOrEnd();
            Assert.Contains("本店在盘点前还有单据未审核", Ui.AnswerMsg(DialogResult.OK));
            Form list = Ui.WaitForm(f => f is frmNotCheckOne);
            GridView gv = (GridView)((GridControl)Ui.Field(list, "gcMain")).MainView;
            Assert.Equal("1 P6PD1", Ui.Run(() => gv.RowCount + " " + gv.GetRowCellValue(0, "F_BillNum")));
            Ui.Answer(f => f == list, DialogResult.Cancel);
            Ui.Wait(t);
            Assert.Equal("0 0", Locks());
        }

        [Fact]
        public void StartIsRefusedInAClosedMonthOrWhileThePreviousMonthIsOpen()
        {
            Db.Exec("insert into t_MonthCheck values ('0001', date_format(now(), '%Y%m'))");
            Assert.Contains("本月已月结,不能开始盘点！", Refusal());
            Db.Exec("delete from t_MonthCheck where F_ShopNum = '0001'; insert into t_StockIn values ('P6JH1', now() - interval 1 month, '0002', '02', 1)");
            Assert.Contains("上月还没月结,不能开始盘点！", Refusal());
        }

        [Fact]
        public void PartialStockTakeWithoutAChosenBrandDoesNotStart()
        {
            Partial();
            Ui.Wait(StartOrEnd());
            Assert.Equal("0 0", Locks());
            Assert.Equal("开始盘点", Ui.Run(() => ((SimpleButton)Ui.Field(frm, "simpleButton1")).Text));
        }
    }
}
