using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using POS.Class;
using Xunit;

namespace POS.Tests
{
    /// <summary>The data rules the screens rest on, against the MariaDB of scripts/pos-db.sh; test rows are keyed T9….</summary>
    public class DataTests : IDisposable
    {
        private readonly Base db = new Base();
        private readonly string shop;

        public DataTests()
        {
            Ui.Start();
            shop = SysVar.sShopID;
            Clean();
            db.ExecuteSQL("insert into t_Shop values('T901','测试店',1,0),('T902','测试分店',1,0);"
                + "insert into t_StorageName values('T9S','测试仓','T901',1);"
                + "insert into t_Goods(F_GoodsNum,F_GoodsName,F_BrandNum,F_SizeGroupNum) values('T9G1','测试货品','T9B1','T9Z'),('T9G2','测试货品2','T9B2','T9Z')");
            SysVar.sShopID = "T901";
        }

        public void Dispose()
        {
            Clean();
            SysVar.sShopID = shop;
        }

        private void Clean()
        {
            string sql = "";
            foreach (string t in "t_Shop,t_StorageName,t_SetShopRight,t_BillNo,t_LockCheck,t_LockBrand,t_CheckInput".Split(','))
                sql += "delete from " + t + " where F_ShopNum like 'T9%';";
            db.ExecuteSQL(sql + "delete from t_Goods where F_GoodsNum like 'T9%'");
        }

        private static string[] Names(DataTable dt)
        {
            return dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
        }

        [Fact]
        public void IfExistsBatchReturnsTheRowsOfTheBranchTaken()
        {
            // frmCheckPre.BindDrop's batch
            string sql = "if exists(select F_ShopNum from t_SetShopRight where F_SetShopNum='T901') begin "
                + "select F_ShopNum,F_ShopName from t_Shop where F_ShopNum='T901' union all "
                + "select a.F_ShopNum,b.F_ShopName from t_SetShopRight a inner join t_Shop b on a.F_ShopNum=b.F_ShopNum and b.F_Use=1 "
                + "where a.F_SetShopNum='T901' and a.F_ShopNum != 'T901'end else begin "
                + "select F_ShopNum,cast('' as varchar(30)) as F_ShopName from t_SetShopRight where 1=2 end";
            DataTable none = PosData.GetPosDataSet(sql).Tables[0];
            Assert.Equal(new[] { "F_ShopNum", "F_ShopName" }, Names(none));
            Assert.Empty(none.Rows);

            db.ExecuteSQL("insert into t_SetShopRight values('T902','T901')");
            DataTable shops = PosData.GetPosDataSet(sql).Tables[0];
            Assert.Equal(new[] { "T901", "T902" }, shops.Rows.Cast<DataRow>().Select(r => r["F_ShopNum"].ToString()));
        }

        [Fact]
        public void GetMaxBillNumbersPerShopTagAndDay()
        {
            SysClass sys = new SysClass();
            string day = SysVar.GetDateTime().ToString("yyMMdd");
            Assert.Equal("T901PI" + day + "0001", sys.GetMaxBill("PI"));
            Assert.Equal("T901PI" + day + "0002", sys.GetMaxBill("PI"));
            Assert.Equal("T901PD" + day + "0001", sys.GetMaxBill("PD"));
        }

        [Fact]
        public void TestCheckRefusesGoodsOutsideAPartialLock()
        {
            db.ExecuteSQL("insert into t_LockCheck values('T901','T9S',now(),1,0);insert into t_LockBrand values('T901','T9S','T9B1')");
            SysClass sys = new SysClass();
            Assert.Equal(1, sys.TestCheck("T901", "T9S", "T9G1"));
            Assert.Equal(0, sys.TestCheck("T901", "T9S", "T9G2"));
            Assert.Equal(1, sys.TestCheck("T901", "T9T", "T9G2"));
            db.ExecuteSQL("update t_LockCheck set F_CheckState = 0 where F_ShopNum = 'T901'");
            Assert.Equal(1, sys.TestCheck("T901", "T9S", "T9G2"));
        }

        [Fact]
        public void SaveMuteDataWritesNothingWhenOneTableFails()
        {
            string[] sql = { "select * from t_CheckInput where F_BillNum = ''", "select * from t_CheckInputDetail where F_BillNum = ''" };
            DataSet master = db.GetDs(sql[0]), detail = db.GetDs(sql[1]);
            master.Tables[0].Rows.Add("T901PI0001", DateTime.Now, "T901", "T9S", 1, "");
            detail.Tables[0].Rows.Add(1, "T901PI0001", "T9G1", "T9Z1", 1);
            detail.Tables[0].Rows.Add(1, "T901PI0001", "T9G1", "T9Z1", 2); // same key: the second table fails
            int result = 0;
            Task save = Ui.Post(() => result = db.SaveMuteData(new[] { master, detail }, sql));
            string shown = Ui.AnswerMsg(DialogResult.OK);
            Ui.Wait(save);
            Assert.Equal(-1, result);
            Assert.Contains("Duplicate", shown);
            Assert.Empty(db.GetDs("select * from t_CheckInput where F_BillNum = 'T901PI0001'").Tables[0].Rows);
        }
    }
}
