/*
 * Pivots per-size rows into one row per key. It carries over every column except the value field,
 * F_SizeNum and the money fields, and adds thirty decimal size columns plus F_Total. Each source
 * value is summed into F plus its size position and into F_Total. Money fields are then recomputed
 * as price times total.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace POS.Class
{
    /// <summary>一维明细（每尺码一行）转为二维表：每键一行，尺码数在 F1…F30（尺码在尺码组中按 AID 的位置）</summary>
    public class CrossTable
    {
        /// <summary>
        /// Paired by index: MoneyList[i] becomes PriceList[i] times F_Total, so both arrays need
        /// the same length and each price column must be carried into the result.
        /// </summary>
        public string[] PriceList = new string[0];
        public string[] MoneyList = new string[0];

        public DataSet BuildCrossTable(DataSet source, string valueField, string keyFields)
        {
            DataSet sizes = new Base().GetDs("select F_SizeNum,F_Pos from v_Size");
            if (source == null || sizes == null) return null;
            Dictionary<string, int> pos = new Dictionary<string, int>();
            // Maps size number to column position; every F_SizeNum in the source has to appear
            // here for the lookup below.
            foreach (DataRow dr in sizes.Tables[0].Rows) pos[dr["F_SizeNum"].ToString()] = Convert.ToInt32(dr["F_Pos"]);

            DataTable src = source.Tables[0];
            DataTable dt = new DataTable(src.TableName);
            foreach (DataColumn col in src.Columns)
                if (col.ColumnName != valueField && col.ColumnName != "F_SizeNum" && Array.IndexOf(MoneyList, col.ColumnName) < 0)
                    dt.Columns.Add(col.ColumnName, col.DataType);
            for (int i = 1; i < 31; i++) dt.Columns.Add("F" + i, typeof(decimal));
            dt.Columns.Add("F_Total", typeof(decimal));
            foreach (string money in MoneyList) dt.Columns.Add(money, typeof(decimal));

            string[] keys = keyFields.Split(',');
            Dictionary<string, DataRow> rows = new Dictionary<string, DataRow>();
            foreach (DataRow dr in src.Rows)
            {
                string key = "";
                foreach (string k in keys) key += dr[k] + "\u0001";
                DataRow row;
                if (!rows.TryGetValue(key, out row))
                {
                    row = dt.NewRow();
                    foreach (DataColumn col in src.Columns)
                        if (dt.Columns.Contains(col.ColumnName) && Array.IndexOf(MoneyList, col.ColumnName) < 0) row[col.ColumnName] = dr[col];
                    row["F_Total"] = 0m;
                    dt.Rows.Add(row);
                    rows.Add(key, row);
                }
                string f = "F" + pos[dr["F_SizeNum"].ToString()];
                decimal v = dr[valueField] == DBNull.Value ? 0 : Convert.ToDecimal(dr[valueField]);
                // Example: sizes at positions 2 and 5 with 3 and 4 units give F2 = 3, F5 = 4 and
                // F_Total = 7; repeated sizes add up.
                row[f] = (row[f] == DBNull.Value ? 0 : (decimal)row[f]) + v;
                row["F_Total"] = (decimal)row["F_Total"] + v;
            }
            foreach (DataRow row in dt.Rows)
                for (int i = 0; i < MoneyList.Length; i++)
                    row[MoneyList[i]] = (row[PriceList[i]] == DBNull.Value ? 0 : Convert.ToDecimal(row[PriceList[i]])) * (decimal)row["F_Total"];
            // Marks every row Unchanged so the result reads as loaded data rather than pending
            // inserts.
            dt.AcceptChanges();
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }
    }
}
