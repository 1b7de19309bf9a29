/*
 * Every message box is built by the private Box method: a fixed dialog with a wrapped label and
 * one button per requested DialogResult, returning the one pressed. YcMsg and YcErrMsg differ only
 * in caption. YcMsgBox and YcMsgBox2 ask yes or no, with Yes or No as the default. Data access
 * goes through Base.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace POS.Class
{
    /// <summary>提示框、数据集和多语言工具条</summary>
    public static class BaseClass
    {
        public static void YcMsg(string msg)
        {
            Box(msg, "提示", 0, DialogResult.OK);
        }

        public static void YcErrMsg(string msg)
        {
            Box(msg, "错误", 0, DialogResult.OK);
        }

        public static DialogResult YcMsgBox(string question)
        {
            return Box(question, "提示", 0, DialogResult.Yes, DialogResult.No);
        }

        /// <summary>默认按钮为“否”</summary>
        public static DialogResult YcMsgBox2(string question)
        {
            return Box(question, "提示", 1, DialogResult.Yes, DialogResult.No);
        }

        public static DataSet GetDataSet(string sql)
        {
            return new Base().GetDs(sql);
        }

        /// <summary>按 t_Language 翻译工具条按钮的文字</summary>
        public static void DoToolStrip(ToolStrip ts)
        {
            // Each item's text is matched against the loaded t_Language rows; a match replaces it
            // with F_Text, and with several matches the last one wins.
            DataSet ds = GetDataSet("select F_Chinese,F_Text from t_Language");
            if (ds == null) return;
            foreach (ToolStripItem item in ts.Items)
                foreach (DataRow dr in ds.Tables[0].Select("F_Chinese = '" + Base.Sql(item.Text) + "'"))
                    item.Text = dr["F_Text"].ToString();
        }

        /// <summary>模态提示框；关闭窗口视为最后一个按钮（确定/否）</summary>
        private static DialogResult Box(string text, string caption, int defaultButton, params DialogResult[] results)
        {
            using (Form frm = new Form())
            {
                frm.Text = caption;
                frm.FormBorderStyle = FormBorderStyle.FixedDialog;
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.MinimizeBox = frm.MaximizeBox = frm.ShowInTaskbar = false;
                frm.AutoSize = true;
                frm.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
                panel.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(400, 0), Margin = new Padding(3, 3, 3, 12) });
                FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right };
                foreach (DialogResult r in results)
                {
                    Button bt = new Button { Text = r == DialogResult.OK ? "确定" : r == DialogResult.Yes ? "是" : "否", DialogResult = r };
                    buttons.Controls.Add(bt);
                }
                panel.Controls.Add(buttons);
                frm.Controls.Add(panel);
                // defaultButton indexes the created buttons, e.g. 1 with Yes/No makes No the
                // default; the last button is also the cancel button, so Esc clicks it.
                frm.AcceptButton = (Button)buttons.Controls[defaultButton];
                frm.CancelButton = (Button)buttons.Controls[results.Length - 1];
                frm.ActiveControl = frm.AcceptButton as Control;
                DialogResult result = frm.ShowDialog();
                // Esc returns the last button's own result, so only the title-bar close yields
                // Cancel, which is mapped here.
                return result == DialogResult.Cancel ? results[results.Length - 1] : result;
            }
        }
    }
}
