/*
 * Answers per-session database checks: user rights, on/off parameters, stock-count locks and
 * closed months. It also issues bill numbers and writes the operation log. Each query is built as
 * a SQL string, with caller strings passed through Base.Sql. The current user and shop come from
 * the SysVar statics sUID, sUName and sShopID. Most yes/no checks share the private Rows helper,
 * so any returned row means true.
 */
using System;
using System.Data;

namespace POS.Class
{
    /// <summary>权限、参数、单号、盘点锁定、月结、操作日志</summary>
    public class SysClass
    {
        public bool GetRight(string uid, string rightCode)
        {
            return Rows("select 1 from t_UserRight where F_UserID = '" + Base.Sql(uid) + "' and F_RightCode = '" + Base.Sql(rightCode) + "'") > 0;
        }

        /// <summary>
        /// On refusal it reports through BaseClass.YcMsg before returning false, so callers only
        /// need to stop on false.
        /// </summary>
        public bool TestRight(string rightCode)
        {
            if (GetRight(SysVar.sUID, rightCode)) return true;
            BaseClass.YcMsg("你没有此功能权限！");
            return false;
        }

        public bool GetBoolParm(string parmName)
        {
            // A parameter is on only when a row with F_Value = 1 exists, so a missing parameter
            // reads as false.
            return Rows("select 1 from t_Parameter where F_Value = 1 and F_ParmName = '" + Base.Sql(parmName) + "'") > 0;
        }

        /// <summary>下一个单号：店号 + 单据标记 + yyMMdd + 4 位流水号（每店每标记每日）</summary>
        public string GetMaxBill(string prefix)
        {
            // The key is shop, prefix and the server's yyMMdd. It is reused both as insert values
            // and inside concat, so the returned number starts with exactly those three parts.
            string key = "'" + Base.Sql(SysVar.sShopID) + "','" + Base.Sql(prefix) + "',date_format(now(),'%y%m%d')";
            // The first call for a key inserts F_No 1. When the table's unique key matches, the
            // update bumps F_No instead. last_insert_id(expr) records the new value, and the
            // select in the same GetDs call reads it back. Example: the third call today for shop
            // 01 and prefix PD gives 01PD plus yyMMdd plus 0003.
            DataSet ds = new Base().GetDs("insert into t_BillNo(F_ShopNum,F_Tag,F_Day,F_No) values(" + key + ",last_insert_id(1)) "
                + "on duplicate key update F_No = last_insert_id(F_No + 1); select concat(" + key + ",lpad(last_insert_id(),4,'0'))");
            return ds.Tables[0].Rows[0][0].ToString();
        }

        /// <summary>盘点锁定中（部分盘点）且货品不在锁定的品牌/区域/大类/小类内时返回 0，否则 1</summary>
        public int TestCheck(string shopNum, string storageNum, string goodsNum)
        {
            // This is the shared tail that ties each lock table x to the lock row a. The trailing
            // number picks which F_CheckType the branch serves: 0 brand, 1 type parent, 2 type
            // group, 3 type.
            string lockOf = " x where x.F_ShopNum = a.F_ShopNum and x.F_StorageNum = a.F_StorageNum and a.F_CheckType = ";
            // A row comes back only for an active lock (F_CheckState = 1) on this shop and storage
            // where no branch matches the goods' own brand or type. Example: a type-0 lock on
            // brand B and goods of brand C give a row, so 0. No lock, a matching lock item, or
            // goods missing from v_tGoods give 1.
            return Rows("select 1 from t_LockCheck a, v_tGoods g where a.F_ShopNum = '" + Base.Sql(shopNum) + "' and a.F_StorageNum = '"
                + Base.Sql(storageNum) + "' and g.F_GoodsNum = '" + Base.Sql(goodsNum) + "' and a.F_CheckState = 1 and not exists("
                + "select 1 from t_LockBrand" + lockOf + "0 and x.F_BrandNum = g.F_BrandNum union all "
                + "select 1 from t_LockTypeParent" + lockOf + "1 and x.F_TypeParentNum = g.F_TypeParentNum union all "
                + "select 1 from t_LockTypeGroup" + lockOf + "2 and x.F_TypeGroupNum = g.F_TypeGroupNum union all "
                + "select 1 from t_LockType" + lockOf + "3 and x.F_TypeNum = g.F_TypeNum)") > 0 ? 0 : 1;
        }

        /// <summary>本店该月是否已月结</summary>
        public static bool IsMonthCheck(DateTime date)
        {
            // The month key is the date formatted yyyyMM, checked for the session shop only.
            return Rows("select 1 from t_MonthCheck where F_ShopNum = '" + Base.Sql(SysVar.sShopID) + "' and F_YearMonth = '" + date.ToString("yyyyMM") + "'") > 0;
        }

        public static void WriteRecord(string formText, string action)
        {
            // Records the server time via now(), together with the SysVar user id and name current
            // at the call.
            new Base().ExecuteSQL("insert into t_Record(F_UserID,F_UserName,F_Time,F_Form,F_Action) values('" + Base.Sql(SysVar.sUID) + "','"
                + Base.Sql(SysVar.sUName) + "',now(),'" + Base.Sql(formText) + "','" + Base.Sql(action) + "')");
        }

        private static int Rows(string sql)
        {
            // Callers only compare this count with zero.
            return new Base().GetDs(sql).Tables[0].Rows.Count;
        }
    }
}
