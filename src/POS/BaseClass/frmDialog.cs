using System.Windows.Forms;

namespace BaseClass
{
    /// <summary>
    /// 对话框基类：固定边框，居中于父窗体，窗体先收到按键。
    /// </summary>
    public class frmDialog : Form
    {
        public frmDialog()
        {
            this.KeyPreview = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
