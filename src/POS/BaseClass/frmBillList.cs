/*
 * Base for bill list forms: a title panel with a date range above a read-only grid, plus toolbar
 * buttons that call virtual NewBill, EditBill, DelBill and Retrieve. Loading sizes the grid to the
 * client area, retrieves the current range and applies frmBill's captions. Double-clicking a row
 * acts like the Edit button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace BaseClass
{
    /// <summary>
    /// 单据列表窗体基类：工具栏（新增、修改、删除、刷新、关闭），标题栏 pcTitle 带日期范围 ucDate，单据表格 gcList。
    /// </summary>
    public class frmBillList : frmBase
    {
        protected BarButtonItem btNew;
        protected BarButtonItem btEdit;
        protected BarButtonItem btDel;
        protected BarButtonItem btRefresh;
        protected BarButtonItem btClose;
        protected PanelControl pcTitle;
        protected ucDateRange ucDate;
        protected GridControl gcList;
        protected GridView gvList;
        protected string sIsAutoRefresh = POS.Program.sAutoRefresh;
        protected string strBillNum = "";

        public frmBillList()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.btNew = NewItem("新增", delegate { NewBill(); });
            this.btEdit = NewItem("修改", delegate { EditBill(); });
            this.btDel = NewItem("删除", delegate { DelBill(); });
            this.btRefresh = NewItem("刷新", delegate { Retrieve(ucDate.dtStart, ucDate.dtEnd); });
            this.btClose = NewItem("关闭", delegate { Close(); });
            this.pcTitle = new PanelControl();
            this.ucDate = new ucDateRange();
            this.gcList = new GridControl();
            this.gvList = new GridView();

            this.ucDate.Location = new Point(10, 10);
            this.pcTitle.Location = new Point(0, 26);
            this.pcTitle.Size = new Size(768, 38);
            this.pcTitle.Controls.Add(this.ucDate);
            this.gcList.MainView = this.gvList;
            this.gvList.DoubleClick += delegate { EditBill(); };
            this.gvList.GridControl = this.gcList;
            this.gvList.OptionsBehavior.Editable = false;
            this.gvList.OptionsView.ShowGroupPanel = false;

            this.ClientSize = new Size(768, 505);
            this.Controls.Add(this.gcList);
            this.Controls.Add(this.pcTitle);
        }

        protected override void OnLoad(EventArgs e)
        {
            gcList.SetBounds(0, pcTitle.Bottom, ClientSize.Width, ClientSize.Height - pcTitle.Bottom);
            pcTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gcList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Retrieve(ucDate.dtStart, ucDate.dtEnd);
            frmBill.SetCaptions(gvList);
            base.OnLoad(e);
        }

        protected virtual void NewBill()
        {
            strBillNum = "";
        }

        protected virtual void EditBill()
        {
            // A negative handle, as for no row or a group row, leaves strBillNum as it was;
            // otherwise it takes the focused row's F_BillNum for overrides to open.
            if (gvList.FocusedRowHandle >= 0)
                strBillNum = Convert.ToString(gvList.GetRowCellValue(gvList.FocusedRowHandle, "F_BillNum"));
        }

        protected virtual void DelBill()
        {
            strBillNum = "";
        }

        //按日期范围取单据，ucDate 显示所取的范围
        protected virtual void Retrieve(DateTime ldtStart, DateTime ldtEnd)
        {
            // Writes the requested range back into ucDate, so a range passed in code also shows on
            // screen; the base fetches nothing.
            ucDate.dtStart = ldtStart;
            ucDate.dtEnd = ldtEnd;
        }
    }
}
