/*
 * A small top-most tool window with no control box and one centered, fill-docked label. It offers
 * no close button, so the code that opened it must close it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace POS.ReportClass
{
    /// <summary>长时间操作时显示的“请稍候”提示（非模态，调用者改 labInfo.Text 后 Update）</summary>
    public class WaitFrm : Form
    {
        public Label labInfo = new Label();

        public WaitFrm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            Text = "请稍候";
            ClientSize = new Size(320, 70);
            labInfo.Dock = DockStyle.Fill;
            labInfo.TextAlign = ContentAlignment.MiddleCenter;
            labInfo.Text = "正在处理，请稍候......";
            Controls.Add(labInfo);
        }
    }
}
