/*
 * Read-only list with a single Close button. dsDataSoure must be assigned before showing, because
 * OnLoad binds its first table with the shared captions.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace POS
{
    /// <summary>审核前检查：本单盘到而仓库没有库存资料的货品（GetCheckNoData 的结果 dsDataSoure）</summary>
    public class frmCheckNoData : Form
    {
        public DataSet dsDataSoure;
        private GridControl gcMain = new GridControl();

        public frmCheckNoData()
        {
            DialogKit.GridForm(this, "以下货品没有库存资料，不能审核", 640, 360, gcMain, false);
        }

        protected override void OnLoad(EventArgs e)
        {
            DialogKit.Show(gcMain, dsDataSoure.Tables[0].DefaultView);
            base.OnLoad(e);
        }
    }
}
