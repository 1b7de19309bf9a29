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
            DialogKit.Init(this, "未审核单据", 480, 320);
            DialogKit.Grid(this, gcMain);
            DialogKit.Bar(this, DockStyle.Bottom, DialogKit.Button("sbClose", "关闭", DialogResult.Cancel));
            DialogKit.Show(gcMain, ds.Tables[0].DefaultView);
        }
    }
}
