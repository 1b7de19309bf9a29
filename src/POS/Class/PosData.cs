/*
 * Hands the SQL to a new Base and returns its DataSet.
 */
using System.Data;

namespace POS.Class
{
    public static class PosData
    {
        public static DataSet GetPosDataSet(string sql)
        {
            return new Base().GetDs(sql);
        }
    }
}
