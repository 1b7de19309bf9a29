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
                + "insert into t_Size(F_SizeNum,F_SizeName,F_SizeGroupNum) values('T9Z2','XL','T9Z'),('T9Z1','S','T9Z');"
                + "insert into t_Goods(F_GoodsNum,F_GoodsName,F_BrandNum,F_SizeGroupNum) values('T9G1','测试货品','T9B1','T9Z'),('T9G2','测试货品2','T9B2','T9Z');"
                + "insert into t_GoodsPrice values('T9G1','T901',10,5,6)");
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
            foreach (string t in "t_Shop,t_StorageName,t_SetShopRight,t_BillNo,t_LockCheck,t_LockBrand,t_MonthCheck,t_CheckInput,t_StorageGoodsDetail".Split(','))
                sql += "delete from " + t + " where F_ShopNum like 'T9%';";
            db.ExecuteSQL(sql + "delete from t_Size where F_SizeNum like 'T9%';delete from t_Goods where F_GoodsNum like 'T9%';"
                + "delete from t_GoodsPrice where F_GoodsNum like 'T9%';delete from t_GoodsDetail where F_Entry like 'T9%';delete from t_CheckTmp where F_Entry like 'T9%'");
        }

        private static string[] Names(DataTable dt)
        {
            return dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
        }

        [Fact]
        public void BareProcedureCallsReturnSizesInAidOrderOfTheGroup()
        {
            db.ExecuteSQL("insert into t_StorageGoodsDetail values('T901','T9S','T9G1','T9Z1',4),('T901','T9S','T9G1','T9Z2',6)");
            DataRow size = db.GetDs("sp_Size").Tables[0].Select("F_SizeGroupNum = 'T9Z'")[0];
            Assert.Equal(new object[] { "XL", "S", DBNull.Value }, new[] { size["F1"], size["F2"], size["F3"] });

            DataTable stock = db.GetDs("sp_TwoStore 'T901'").Tables[0];
            Assert.Contains("F_SizeGroupNum", Names(stock));
            Assert.Equal(new[] { 6m, 4m, 10m }, new[] { stock.Rows[0]["F1"], stock.Rows[0]["F2"], stock.Rows[0]["F_Total"] }.Select(Convert.ToDecimal));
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
        public void IsNullAndLenMatchBarcodesWithoutCheckDigit()
        {
            db.ExecuteSQL("insert into t_GoodsDetail values('T900000000011','T9G1','T9Z1');insert into t_CheckTmp(F_Entry,F_Num) values('T900000000013',2),('T9X',1)");
            DataTable dt = db.GetDs("select c.F_Entry, isnull(b.F_GoodsNum,'') F_GoodsNum from t_CheckTmp c left join t_GoodsDetail b "
                + "on (case len(b.F_Entry) when 13 then left(b.F_Entry,12) else b.F_Entry end) = (case len(c.F_Entry) when 13 then left(c.F_Entry,12) else c.F_Entry end) "
                + "where c.F_Entry like 'T9%' order by c.F_Entry").Tables[0];
            Assert.Equal(new[] { "F_Entry", "F_GoodsNum" }, Names(dt));
            Assert.Equal(new[] { "T9G1", "" }, dt.Rows.Cast<DataRow>().Select(r => r["F_GoodsNum"].ToString()));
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
        public void IsMonthCheckIsTrueForAClosedMonthOfTheShop()
        {
            db.ExecuteSQL("insert into t_MonthCheck values('T901','202601')");
            Assert.True(SysClass.IsMonthCheck(new DateTime(2026, 1, 31)));
            Assert.False(SysClass.IsMonthCheck(new DateTime(2026, 2, 1)));
        }

        private DataSet[] Bill(int[] qty)
        {
            DataSet master = db.GetDs("select * from t_CheckInput where F_BillNum = 'T901PI0001'");
            if (master.Tables[0].Rows.Count == 0)
                master.Tables[0].Rows.Add("T901PI0001", DateTime.Now, "T901", "T9S", 1, "");
            master.Tables[0].Rows[0]["F_Remark"] = "第" + qty.Length + "次";
            DataSet detail = db.GetDs("select * from t_CheckInputDetail where F_BillNum = 'T901PI0001'");
            foreach (DataRow dr in detail.Tables[0].Rows) dr.Delete();
            for (int i = 0; i < qty.Length; i++)
            {
                DataRow dr = detail.Tables[0].NewRow();
                dr["aid"] = 1;
                dr["F_BillNum"] = "T901PI0001";
                dr["F_GoodsNum"] = "T9G1";
                dr["F_SizeNum"] = qty.Length > 2 ? "T9Z1" : "T9Z" + (i + 1);
                dr["F_Qty"] = qty[i];
                detail.Tables[0].Rows.Add(dr);
            }
            return new[] { master, detail };
        }

        private int Save(DataSet[] bill)
        {
            return db.SaveMuteData(bill, new[] { "select * from t_CheckInput where F_BillNum = ''", "select * from t_CheckInputDetail where F_BillNum = ''" });
        }

        [Fact]
        public void SavedBillIsListedRebuiltAsSizeMatrixAndDeletedWithItsRows()
        {
            Assert.NotEqual(-1, Save(Bill(new[] { 4, 6 })));
            Assert.NotEqual(-1, Save(Bill(new[] { 3, 6 })));

            // frmCheckInputList.Retrieve's query, dates in the zh-CN culture
            DataTable list = db.GetDs("select substring(a.F_BillNum,5,2) as F_Tag,a.F_BillNum,d.F_Total, a.F_BillDate from t_CheckInput a "
                + "inner join (select F_BillNum,sum(isnull(F_Qty,0)) as F_Total from t_CheckInputDetail group by F_BillNum) as d on a.F_BillNum=d.F_BillNum "
                + "where left(a.F_BillNum,4) = 'T901' and F_BillDate >= '" + DateTime.Today + "' and F_BillDate <= '" + DateTime.Today.AddDays(1) + "' ").Tables[0];
            Assert.Equal(new object[] { "PI", 9m }, new[] { list.Rows[0]["F_Tag"], Convert.ToDecimal(list.Rows[0]["F_Total"]) });

            CrossTable ct = new CrossTable();
            ct.PriceList = new[] { "F_SellPrice" };
            ct.MoneyList = new[] { "F_SellMoney" };
            DataTable t = ct.BuildCrossTable(db.GetDs("select * from v_CheckInputOne where F_BillNum = 'T901PI0001'"), "F_Num", "F_Order,F_GoodsNum").Tables[0];
            Assert.Single(t.Rows);
            Assert.Equal(new[] { 6m, 3m, 9m, 90m }, new[] { "F1", "F2", "F_Total", "F_SellMoney" }.Select(c => (decimal)t.Rows[0][c]));
            Assert.Equal(DBNull.Value, t.Rows[0]["F30"]);
            Assert.Equal("T9Z", t.Rows[0]["F_SizeGroupNum"]);

            Assert.Equal(0, db.ExecuteSQL("delete from t_CheckInput where F_BillNum = 'T901PI0001'"));
            Assert.Empty(db.GetDs("select * from t_CheckInputDetail where F_BillNum = 'T901PI0001'").Tables[0].Rows);
        }

        [Fact]
        public void SaveMuteDataWritesNothingWhenOneTableFails()
        {
            int result = 0;
            Task save = Ui.Post(() => result = Save(Bill(new[] { 1, 2, 3 })));
            string shown = Ui.AnswerMsg(DialogResult.OK);
            Ui.Wait(save);
            Assert.Equal(-1, result);
            Assert.Contains("Duplicate", shown);
            Assert.Empty(db.GetDs("select * from t_CheckInput where F_BillNum = 'T901PI0001'").Tables[0].Rows);
        }
    }
}
