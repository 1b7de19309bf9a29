/*
 * Its constructor runs after frmBase's, so CenterParent here replaces the CenterScreen set there,
 * while the key preview is kept.
 */
using System.Windows.Forms;

namespace BaseClass
{
    /// <summary>
    /// 对话框基类：固定边框，居中于父窗体。
    /// </summary>
    public class frmDialog : frmBase
    {
        public frmDialog()
        {
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
