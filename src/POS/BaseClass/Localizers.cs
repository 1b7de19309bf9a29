namespace BaseClass.XtraChinese
{
    /// <summary>打印预览的中文本地化（frmCheckPre 预览时设为 PreviewLocalizer.Active）。</summary>
    public class DxperienceXtraPrintingLocalizationCHS : DevExpress.XtraPrinting.Localization.PreviewLocalizer
    {
    }
}

namespace BaseClass
{
    /// <summary>报表设计、预览的中文本地化（frmCheckPre 设为 ReportLocalizer.Active）。</summary>
    public class DxperienceXtraReportsLocalizationCHS : DevExpress.XtraReports.Localization.ReportLocalizer
    {
    }
}
