namespace Report
{
    /// <summary>盘点数准备的报表：布局文件由调用者 LoadLayout 载入，数据、预览、设计由 XtraReport 完成</summary>
    public class ReportModal : DevExpress.XtraReports.UI.XtraReport
    {
    }
}
