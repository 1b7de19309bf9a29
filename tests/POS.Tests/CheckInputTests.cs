using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace POS.Tests
{
    /// <summary>P1–P3: frmCheckInputList and frmCheckInput (shop 0001, storage 01, goods S001C1/S001C2 of the master data).</summary>
    public class CheckInputTests : IDisposable
    {
        public CheckInputTests()
        {
            Ui.Start();
            Db.Exec("delete from t_CheckInput; delete from t_Record; delete from t_LockCheck; delete from t_LockBrand");
        }

        public void Dispose()
        {
            Db.Exec("insert ignore into t_UserRight values ('admin', 'FCheckDataDel')");
        }

        private static void Bill(string billNum, int qty)
        {
            Db.Exec("insert into t_CheckInput values ('" + billNum + "', now(), '0001', '01', 1, '');"
                + " insert into t_CheckInputDetail (aid, F_BillNum, F_GoodsNum, F_SizeNum, F_Qty) values (1, '" + billNum + "', 'S001C1', 'Z1S', " + qty + ")");
        }

        /// <summary>Presses a key on the control (its KeyDown handlers run, as for a real key).</summary>
        private static Task Key(Control c, Keys key)
        {
            MethodInfo m = typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
            return Ui.Post(() => m.Invoke(c, new object[] { new KeyEventArgs(key) }));
        }

        private static string Rows(GridView gv, params string[] fields)
        {
            return Ui.Run(() => string.Join("|", Enumerable.Range(0, gv.RowCount).Select(i => string.Join(" ", fields.Select(f => gv.GetRowCellValue(i, f))))));
        }

        [Fact]
        public void ListOpensNewAndFocusedBillsRefreshesAfterSaveAndDeletesWithLog()
        {
            Bill("0001PI0001", 4);
            Form frm = Ui.Open("frmCheckInputList");
            GridView gv = (GridView)Ui.Field(frm, "gvList");
            Assert.Equal("PI 0001PI0001 4", Rows(gv, "F_Tag", "F_BillNum", "F_Total"));
            Bill("0001PI0002", 2);

            Task edit = Ui.Click(frm, "btEdit");
            frmCheckInput bill = (frmCheckInput)Ui.WaitForm(f => f is frmCheckInput);
            Assert.Equal("0001PI0001 1", Ui.Run(() => ((TextEdit)Ui.Field(bill, "txtBillID")).Text + " " + ((GridView)Ui.Field(bill, "gvBill")).RowCount));
            Task save = Ui.Click(bill, "btSave");
            Assert.Contains("数据保存成功", Ui.AnswerMsg(DialogResult.OK));
            Ui.Wait(save);
            Ui.Run(() => bill.Close());
            Ui.Wait(edit);
            Assert.Equal("0001PI0001 4|0001PI0002 2", Rows(gv, "F_BillNum", "F_Total"));

            ComboBoxEdit kind = (ComboBoxEdit)Ui.Field(frm, "comboBoxEdit2");
            foreach (string s in new[] { "二维录入", "一维录入" })
            {
                Ui.Run(() => kind.EditValue = s);
                Task add = Ui.Click(frm, "btNew");
                Form added = Ui.WaitForm(f => f is frmCheckInput || f is frmCheckInputTwo);
                Assert.Equal(s == "一维录入", added is frmCheckInput);
                Assert.Equal("", Ui.Run(() => ((TextEdit)Ui.Field(added, "txtBillID")).Text));
                Ui.Run(() => added.Close());
                Ui.Wait(add);
            }

            Ui.Run(() => gv.FocusedRowHandle = 1);
            Task del = Ui.Click(frm, "btDel");
            Assert.Contains("真的要删除选定单据吗？", Ui.AnswerMsg(DialogResult.Yes));
            Ui.Wait(del);
            Assert.Equal("0001PI0001", Rows(gv, "F_BillNum"));
            Assert.Equal(0L, Db.Scalar("select count(*) from t_CheckInputDetail where F_BillNum = '0001PI0002'"));
            Assert.Equal("盘点数据录入列表 删除0001PI0002", Db.Scalar("select concat(F_Form, ' ', F_Action) from t_Record"));

            Task help = Key(frm, Keys.F1);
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
            Task del = Ui.Click(frm, "btDel");
            Assert.Contains("你没有此功能权限", Ui.AnswerMsg(DialogResult.OK));
            Ui.Wait(del);
            Assert.Equal(1L, Db.Scalar("select count(*) from t_CheckInput"));
            Ui.Close(frm);
        }
    }
}
