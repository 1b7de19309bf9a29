/*
 * Holds the session's global values as plain mutable statics. It adds a few database lookups built
 * on them: server time, the main shop number, and whether the session shop is the main one.
 */
using System;
using System.Data;

namespace POS.Class
{
    /// <summary>会话全局变量</summary>
    public static class SysVar
    {
        public static string sUID;
        public static string sUName;
        public static string sShopID;
        public static string sCon = "Server=127.0.0.1;Port=3307;Database=pos;User ID=root;Password=;Allow User Variables=true;Convert Zero Datetime=true";
        public static string sPath;
        public static int iVersionFlag;
        public static int iMulti_Lan;

        /// <summary>服务器时间</summary>
        public static DateTime GetDateTime()
        {
            // Takes the time from the database server, not the local clock.
            return Convert.ToDateTime(new Base().GetDs("select now()").Tables[0].Rows[0][0]);
        }

        public static string GetMainShupNum()
        {
            DataTable dt = new Base().GetDs("select F_ShopNum from t_Shop where F_Main = 1").Tables[0];
            // Returns an empty string when no shop has F_Main = 1; with several, the first row
            // returned wins.
            return dt.Rows.Count == 0 ? "" : dt.Rows[0][0].ToString();
        }

        public static bool IsMainShop()
        {
            // With no main shop this is true only when sShopID is itself the empty string.
            return sShopID == GetMainShupNum();
        }

        public static bool IsMonthCheck(DateTime date)
        {
            return SysClass.IsMonthCheck(date);
        }
    }
}
