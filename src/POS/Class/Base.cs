/*
 * Database helpers: each call opens its own connection from SysVar.sCon and rewrites the SQL with
 * Dialect.ToMariaDb. On any exception it shows the message through YcErrMsg and returns null or -1
 * instead of throwing. SaveMuteData writes several DataSets in one transaction. SetGridRight uses
 * GetDs to hide grid columns by user right.
 */
using System;
using System.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using MySqlConnector;
using TSql;

namespace POS.Class
{
    /// <summary>数据库访问（T-SQL 经 TSql.Dialect 转到 MariaDB）</summary>
    public class Base
    {
        public DataSet GetDs(string sql)
        {
            try
            {
                using (MySqlConnection con = new MySqlConnection(SysVar.sCon))
                {
                    DataSet ds = new DataSet();
                    // Fill opens and closes the connection itself, so no Open call is needed; a
                    // query with no rows still yields a DataSet with one empty table.
                    new MySqlDataAdapter(Dialect.ToMariaDb(sql), con).Fill(ds);
                    return ds;
                }
            }
            catch (Exception ex)
            {
                BaseClass.YcErrMsg(ex.Message);
                return null;
            }
        }

        /// <summary>返回 0 成功，-1 失败</summary>
        public int ExecuteSQL(string sql)
        {
            try
            {
                using (MySqlConnection con = new MySqlConnection(SysVar.sCon))
                {
                    con.Open();
                    new MySqlCommand(Dialect.ToMariaDb(sql), con).ExecuteNonQuery();
                    return 0;
                }
            }
            catch (Exception ex)
            {
                BaseClass.YcErrMsg(ex.Message);
                return -1;
            }
        }

        /// <summary>在一个事务中按各自的 SELECT 保存多个表，返回更新行数，-1 失败</summary>
        public int SaveMuteData(DataSet[] data, string[] selectSql)
        {
            try
            {
                int count = 0;
                using (MySqlConnection con = new MySqlConnection(SysVar.sCon))
                {
                    con.Open();
                    using (MySqlTransaction tran = con.BeginTransaction())
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            // The command builder generates INSERT, UPDATE and DELETE from
                            // selectSql[i], so that SELECT must include the table's primary key;
                            // data and selectSql are paired by index, and only each Tables[0] is
                            // saved.
                            MySqlDataAdapter da = new MySqlDataAdapter(new MySqlCommand(Dialect.ToMariaDb(selectSql[i]), con, tran));
                            new MySqlCommandBuilder(da).ConflictOption = ConflictOption.OverwriteChanges;
                            // Changes are accepted only after Commit, so if any table fails and
                            // the transaction rolls back, every DataSet keeps its pending rows for
                            // another attempt.
                            da.AcceptChangesDuringUpdate = false;
                            count += da.Update(data[i].Tables[0]);
                        }
                        tran.Commit();
                    }
                }
                foreach (DataSet ds in data) ds.Tables[0].AcceptChanges();
                return count;
            }
            catch (Exception ex)
            {
                BaseClass.YcErrMsg(ex.Message);
                return -1;
            }
        }

        /// <summary>隐藏当前用户无权查看的列（t_GridRight：窗体、列、所需权限）</summary>
        public static void SetGridRight(GridView view, string formName)
        {
            // Returns this form's fields whose right code has no matching t_UserRight row for
            // SysVar.sUID; a failed query leaves every column visible.
            DataSet ds = new Base().GetDs("select F_FieldName from t_GridRight a where F_FormName = '" + Sql(formName)
                + "' and not exists(select 1 from t_UserRight b where b.F_UserID = '" + Sql(SysVar.sUID) + "' and b.F_RightCode = a.F_RightCode)");
            if (ds == null) return;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                GridColumn col = view.Columns.ColumnByFieldName(dr[0].ToString());
                if (col != null) col.Visible = false;
            }
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal, e.g. it's becomes it''s; null
        /// gives an empty string.
        /// </summary>
        internal static string Sql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
