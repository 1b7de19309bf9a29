/*
 * Previews a bill by loading the .repx layout named after the DataSet's first table from
 * SysVar.sPath\FZFormat and binding the whole DataSet.
 */
using System.Data;

namespace POS.Class
{
    /// <summary>单据打印：按主表名取 FZFormat 下的报表布局，主表和明细表作数据源预览打印</summary>
    public class sysPrint
    {
        public void SetPrintData(DataSet ds)
        {
            Report.ReportModal rpt = new Report.ReportModal();
            rpt.LoadLayout(SysVar.sPath + "\\FZFormat\\" + ds.Tables[0].TableName + ".repx");
            rpt.DataSource = ds;
            rpt.CreateDocument();
            rpt.ShowPreview();
        }
    }
}
