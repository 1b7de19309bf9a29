using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using POS.Class;
using Xunit;

namespace POS.Tests
{
    /// <summary>Each screen opens from the program's start code and shows the data of the test database.</summary>
    public class ScreenTests
    {
        [Fact]
        public void StartSetsTheSessionFromTheSettings()
        {
            Ui.Start();
            Assert.Equal("0001 admin 管理员 data", SysVar.sShopID + " " + SysVar.sUID + " " + SysVar.sUName + " " + Path.GetFileName(SysVar.sPath));
            Assert.Contains("Port=3307;Database=pos", SysVar.sCon);
        }

        [Fact]
        public void CheckInputListShowsTheShopsBillsOfTheMonth()
        {
            Ui.Start();
            Db.Exec("delete from t_CheckInput; insert into t_CheckInput values ('0001PI0001', now(), '0001', '01', 1, ''),"
                + " ('0001PI0002', now() - interval 2 month, '0001', '01', 1, ''), ('0002PI0001', now(), '0002', '02', 1, '');"
                + " insert into t_CheckInputDetail (aid, F_BillNum, F_GoodsNum, F_SizeNum, F_Qty) values (1, '0001PI0001', 'S001C1', 'Z1S', 4),"
                + " (2, '0001PI0001', 'S001C1', 'Z1M', 3), (1, '0001PI0002', 'S001C1', 'Z1S', 1), (1, '0002PI0001', 'S001C1', 'Z1S', 1)");
            Form frm = Ui.Open("frmCheckInputList");
            GridView gv = (GridView)Ui.Field(frm, "gvList");
            Assert.Equal(1, Ui.Run(() => gv.RowCount));
            Assert.Equal("0001PI0001 7", Ui.Run(() => gv.GetRowCellValue(0, "F_BillNum") + " " + gv.GetRowCellValue(0, "F_Total")));
            Ui.Close(frm);
        }

        [Fact]
        public void CheckShowsTheBillItIsGiven()
        {
            Ui.Start();
            Db.Exec("delete from t_Check; insert into t_Check (F_BillNum, F_BillDate, F_ShopNum, F_StorageNum, F_Type)"
                + " values ('0001PD0001', now(), '0001', '01', '盘点单');"
                + " insert into t_CheckDetail values ('0001PD0001', 'S001C1', 'Z1S', 5, 4, -1, '')");
            Form frm = Ui.Open("frmCheck", f => ((frmCheck)f).psBill = "0001PD0001");
            GridView gv = (GridView)Ui.Field(frm, "gvBill");
            Assert.Equal("0001PD0001", Ui.Run(() => ((TextEdit)Ui.Field(frm, "txtBillID")).Text));
            Assert.Equal("1 S001 S 4", Ui.Run(() => gv.RowCount + " " + gv.GetRowCellValue(0, "F_StyleName") + " "
                + gv.GetRowCellValue(0, "F_SizeName") + " " + gv.GetRowCellValue(0, "F_CheckQty")));
            Ui.Close(frm);
        }

        [Fact]
        public void SetCheckShowsTheShopAndItsStorages()
        {
            Form frm = Ui.Open("frmSetCheck");
            LookUpEdit shop = (LookUpEdit)Ui.Field(frm, "lupShop");
            LookUpEdit storage = (LookUpEdit)Ui.Field(frm, "lupStorage");
            Assert.Equal("0001 2 1", Ui.Run(() => shop.EditValue + " " + ((DataView)shop.Properties.DataSource).Count
                + " " + ((DataView)storage.Properties.DataSource).Count));
            Ui.Close(frm);
        }

        [Fact]
        public void CheckPreShowsTheMasterDataFilesAndShops()
        {
            Form frm = Ui.Open("frmCheckPre");
            LookUpEdit color = (LookUpEdit)Ui.Field(frm, "lupColor");
            LookUpEdit shop = (LookUpEdit)Ui.Field(frm, "lupShop");
            Assert.Equal("2 2 0001", Ui.Run(() => ((DataView)color.Properties.DataSource).Count + " "
                + ((DataView)shop.Properties.DataSource).Count + " " + shop.EditValue));
            Ui.Close(frm);
        }
    }
}
