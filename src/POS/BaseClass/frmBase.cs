using System.Windows.Forms;

namespace BaseClass
{
    /// <summary>
    /// 普通窗体基类：窗体先收到按键（F1 帮助、Esc 关闭由子类处理）。
    /// </summary>
    public class frmBase : Form
    {
        public frmBase()
        {
            this.KeyPreview = true;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
