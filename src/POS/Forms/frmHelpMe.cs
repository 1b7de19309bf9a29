/*
 * Shows fixed help for the form whose Name the caller puts in strName, in a read-only scrolling
 * text box with a single Close button. The text is picked at load, so strName must be set before
 * showing. A name with no entry shows a generic message.
 */
using System;
using System.Windows.Forms;

namespace POS
{
    /// <summary>F1 帮助：按调用窗体的 Name 显示该画面的操作说明</summary>
    public class frmHelpMe : Form
    {
        public string strName = "";
        private TextBox txtHelp = new TextBox();

        public frmHelpMe()
        {
            DialogKit.Init(this, "帮助", 520, 300);
            txtHelp.Name = "txtHelp";
            txtHelp.Multiline = true;
            txtHelp.ReadOnly = true;
            txtHelp.ScrollBars = ScrollBars.Vertical;
            txtHelp.Dock = DockStyle.Fill;
            Controls.Add(txtHelp);
            DialogKit.Bar(this, DockStyle.Bottom, DialogKit.Button("sbClose", "关闭", DialogResult.Cancel));
        }

        protected override void OnLoad(EventArgs e)
        {
            // The help strings break lines with \n, but a multiline TextBox needs \r\n, hence the
            // replace with Environment.NewLine.
            txtHelp.Text = HelpText(strName).Replace("\n", Environment.NewLine);
            base.OnLoad(e);
        }

        private static string HelpText(string name)
        {
            // Matches exact, case-sensitive form names; six forms have an entry.
            switch (name)
            {
                case "frmCheck":
                    return "盘点单：选择店铺和盘点仓后，扫条码、点“选择货品”或在表格中录入款号、尺码和实盘数，系统按账面数算出盈亏数和盈亏金额。\n"
                        + "“导入”把所选的盘点数据录入单汇总生成盘点单；“漏盘”列出仓库中未盘到的货品；“复盘”按已审核的盘点单重新盘点；"
                        + "“实盘数设为零”清空本单实盘数；“盈亏表”查看本单盈亏；“货品条码”查询条码。\n保存后审核，审核后的单据可反审。";
                case "frmCheckInputList":
                    return "盘点数据录入列表：选择日期范围查询本店的盘点数据录入单。\n"
                        + "新增时按“一维录入”或“二维录入”打开录入单，修改打开当前单据，删除需要删除权限。";
                case "frmCheckInput":
                    return "盘点数据录入（一维）：每行一个货品尺码。选择店铺、仓库和盘点次数后扫条码、选择货品或录入款号和尺码。\n"
                        + "“导入盘点机数据”从盘点机的文本文件导入条码和数量，没有对应货品的条码会列出；勾选“没有校验位”时13位条码按前12位比对。\n"
                        + "保存时检查货品是否在锁定的盘点范围内。";
                case "frmCheckInputTwo":
                    return "盘点数据录入（二维）：每行一个货品，各尺码数量录入在尺码列中，列名按货品的尺码组显示。\n"
                        + "录入款号选择货品或扫条码，合计和金额自动计算，保存时按尺码拆成明细。";
                case "frmSetCheck":
                    return "盘点设定：选择店铺、仓库和盘点日期后“开始盘点”锁定库存，盘点前须审核所有单据。\n"
                        + "部分盘点时选择要盘的品牌、区域、大类或小类，Delete 键删除所选的锁定项；盘点完成后“结束盘点”解除锁定。";
                case "frmCheckPre":
                    return "盘点数准备：按店铺和所勾选的品牌、区域、大类、小类、款号、颜色、尺码汇总库存，勾选二维时按尺码横向显示。\n"
                        + "可以导出 Excel、打印、预览，或设计、预览报表。";
            }
            return "本画面暂无帮助说明。";
        }
    }
}
