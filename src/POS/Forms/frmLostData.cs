/*
 * Shows what the caller put in gcMain.DataSource; OnLoad rebinds it so the shared captions apply,
 * with one Close button.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace POS
{
    /// <summary>导入盘点机数据后没有对应货品的条码及其数量（调用者把数据放进 gcMain）</summary>
    public class frmLostData : Form
    {
        public GridControl gcMain = new GridControl();

        public frmLostData()
        {
            DialogKit.GridForm(this, "以下条码没有对应的货品", 420, 360, gcMain, false);
        }

        protected override void OnLoad(EventArgs e)
        {
            DialogKit.Show(gcMain, gcMain.DataSource);
            base.OnLoad(e);
        }
    }
}
