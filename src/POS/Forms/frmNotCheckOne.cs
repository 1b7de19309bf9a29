/*
 * Binds the first table of the DataSet passed to the constructor at once, so the data must exist
 * before construction; only Close is offered.
 */
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace POS
{
    /// <summary>开始盘点前该仓还未审核的单据（sp_NotCheckOne 的结果）</summary>
    public class frmNotCheckOne : Form
    {
        private GridControl gcMain = new GridControl();

        public frmNotCheckOne(DataSet ds)
        {
            DialogKit.GridForm(this, "未审核单据", 480, 320, gcMain, false);
            DialogKit.Show(gcMain, ds.Tables[0].DefaultView);
        }
    }
}
