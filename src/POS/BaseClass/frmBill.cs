/*
 * Base for bill-entry forms: a header panel, a detail grid bound to binSlaver, and a barcode
 * strip, with toolbar buttons that call virtual methods subclasses override. On load the grid is
 * fitted between the panels and BindData runs. Master bindings are then switched to write on every
 * change, and the form starts a new bill or edits psBill before captions are applied. Typing a
 * style or size in the grid calls SetGoods or SetSize under a reentry guard. SetBillStatus reads
 * the master row's F_Flag to lock or unlock editing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace BaseClass
{
    /// <summary>
    /// 单据窗体基类：工具栏（新单、保存、审核、反审、打印、盈亏表、导入、关闭），
    /// 表头 panelControl1，明细表格 gcBill（binSlaver），表尾条码录入 panelControl2。
    /// </summary>
    public class frmBill : frmBase
    {
        protected BarButtonItem btNew;
        protected BarButtonItem btSave;
        protected BarButtonItem btCheck;
        protected BarButtonItem btUnCheck;
        protected BarButtonItem btAddRow;
        protected BarButtonItem btDelRow;
        protected BarButtonItem btPrint;
        protected BarButtonItem btnCheckReport;
        protected BarButtonItem btnImport;
        protected BarButtonItem btClose;

        protected PanelControl panelControl1;
        protected Label LbTitle;
        protected Label lab2;
        protected Label lab99;
        protected TextEdit txtBillID;
        protected DateEdit deDate;
        protected PanelControl panelControl2;
        protected Label lbBarCode;
        protected TextEdit txtBarCode;
        protected SimpleButton spGoods;
        protected GridControl gcBill;
        protected GridView gvBill;
        protected BindingSource binMaster;
        protected BindingSource binSlaver;

        protected string sMaster;
        protected string sSlaver;
        /// <summary>
        /// Bill number being edited; empty means a new bill. OnLoad chooses NewBill or EditBill
        /// from it, NewBill clears it, and the base SaveBill fills it from txtBillID.
        /// </summary>
        public string psBill;
        protected bool bSaving = false;
        protected string sCon;
        /// <summary>
        /// Set once the Save button sees SaveBill return 0; from then on closing reports
        /// DialogResult.OK, so the caller can tell that a save happened.
        /// </summary>
        private bool bSaved = false;
        private bool bCellChanging = false;

        public frmBill()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.btNew = NewItem("新单", delegate { NewBill(); });
            this.btSave = NewItem("保存", delegate { if (SaveBill() == 0) bSaved = true; });
            this.btCheck = NewItem("审核", delegate { CheckBill(); });
            this.btUnCheck = NewItem("反审", delegate { UnCheckBill(); });
            this.btAddRow = NewItem("增行", delegate { binSlaver.AddNew(); });
            this.btDelRow = NewItem("删行", delegate { if (binSlaver.Current != null) binSlaver.RemoveCurrent(); });
            this.btPrint = NewItem("打印", delegate { SetPrintData(); });
            this.btnCheckReport = NewItem("盈亏表", delegate { ProfitReport(); });
            this.btnImport = NewItem("导入", delegate { ImportBill(); });
            this.btClose = NewItem("关闭", delegate { Close(); });
            this.btUnCheck.Visibility = BarItemVisibility.Never;
            this.btnCheckReport.Visibility = BarItemVisibility.Never;
            this.btnImport.Visibility = BarItemVisibility.Never;

            this.panelControl1 = new PanelControl();
            this.LbTitle = new Label();
            this.lab2 = new Label();
            this.txtBillID = new TextEdit();
            this.lab99 = new Label();
            this.deDate = new DateEdit();
            this.panelControl2 = new PanelControl();
            this.lbBarCode = new Label();
            this.txtBarCode = new TextEdit();
            this.spGoods = new SimpleButton();
            this.gcBill = new GridControl();
            this.gvBill = new GridView();
            this.binMaster = new BindingSource();
            this.binSlaver = new BindingSource();

            this.LbTitle.Font = new Font(Control.DefaultFont.FontFamily, 12F, FontStyle.Bold);
            this.LbTitle.Location = new Point(12, 10);
            this.LbTitle.Size = new Size(170, 24);
            this.lab2.AutoSize = true;
            this.lab2.Location = new Point(196, 16);
            this.lab2.Text = "单号:";
            this.txtBillID.Location = new Point(237, 12);
            this.txtBillID.Size = new Size(124, 21);
            this.lab99.AutoSize = true;
            this.lab99.Location = new Point(378, 16);
            this.lab99.Text = "日期:";
            this.deDate.Location = new Point(420, 12);
            this.deDate.Size = new Size(124, 21);
            this.panelControl1.Location = new Point(0, 26);
            this.panelControl1.Size = new Size(772, 107);
            this.panelControl1.Controls.AddRange(new Control[] { this.LbTitle, this.lab2, this.txtBillID, this.lab99, this.deDate });

            this.lbBarCode.AutoSize = true;
            this.lbBarCode.Location = new Point(16, 7);
            this.lbBarCode.Text = "条码:";
            this.txtBarCode.Location = new Point(52, 4);
            this.txtBarCode.Size = new Size(130, 21);
            this.spGoods.Location = new Point(188, 2);
            this.spGoods.Size = new Size(75, 25);
            this.spGoods.Text = "选择货品";
            this.panelControl2.Location = new Point(0, 438);
            this.panelControl2.Size = new Size(772, 29);
            this.panelControl2.Controls.AddRange(new Control[] { this.lbBarCode, this.txtBarCode, this.spGoods });

            this.gcBill.MainView = this.gvBill;
            this.gcBill.DataSource = this.binSlaver;
            this.gvBill.GridControl = this.gcBill;
            this.gvBill.OptionsView.ShowGroupPanel = false;
            this.gvBill.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvBill_CellValueChanged);

            this.ClientSize = new Size(792, 489);
            this.Controls.Add(this.gcBill);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.panelControl2);
        }

        protected override void OnLoad(EventArgs e)
        {
            LbTitle.Text = Text;
            // The grid takes exactly the gap between header and footer panels; with the anchors
            // below, it then stretches with the form while the panels stay at top and bottom.
            gcBill.SetBounds(panelControl1.Left, panelControl1.Bottom, panelControl1.Width, panelControl2.Top - panelControl1.Bottom);
            panelControl1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelControl2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gcBill.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            BindData();
            foreach (Binding b in binMaster.CurrencyManager.Bindings) //Mono 的 EndEdit 不取回控件值（.NET 取回）：随改随写
                b.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            // An empty psBill opens a blank bill; otherwise EditBill loads the given one.
            if (string.IsNullOrEmpty(psBill))
                NewBill();
            else
                EditBill();
            SetCaptions(gvBill);
            base.OnLoad(e);
            //子类 Load 之后才通知焦点行变化，先通知一次当前行
            gvBill.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.FocusedRowChanged);
            FocusedRowChanged(null, null);
        }

        //列标题：字段名对应的中文
        private const string sCaptions = "aid=序号;F_Order=序号;F_Tag=类别;F_BillNum=单号;F_BillDate=日期;F_ShopNum=店铺编号;F_ShopName=店铺;"
            + "F_StorageName=仓库;F_GoodsNum=货号;F_GoodsName=品名;F_BrandName=品牌;F_TypeGroup=大类;F_TypeName=小类;F_StyleName=款式;"
            + "F_ColorName=颜色;F_UnitName=单位;F_SizeNum=尺码编号;F_SizeName=尺码;F_SizeGroupNum=尺码组;F_Price=单价;F_SellPrice=单价;"
            + "F_CostPrice=成本价;F_StockPrice=进价;F_ComputerQty=账面数;F_CheckQty=实盘数;F_OddQty=盈亏数;F_Money=盈亏金额;"
            + "F_Qty=数量;F_Total=合计;F_SellMoney=金额;F_Remark=备注";

        /// <summary>
        /// Splits sCaptions on ';' and then '=' and captions each matching column, e.g. F_CheckQty
        /// becomes 实盘数. Fields with no column are skipped. frmBillList uses this for its list grid
        /// as well.
        /// </summary>
        internal static void SetCaptions(GridView gv)
        {
            foreach (string sPair in sCaptions.Split(';'))
            {
                string[] s = sPair.Split('=');
                if (gv.Columns.ColumnByFieldName(s[0]) != null)
                    gv.Columns.ColumnByFieldName(s[0]).Caption = s[1];
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (bSaved)
                DialogResult = DialogResult.OK;
            base.OnFormClosing(e);
        }

        //格中录入款号、尺码时由子类选货、选尺码
        private void gvBill_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // While bSaving is true, or while a change is already being handled, edits are ignored
            // entirely, including the CellValueChanged override. Only a non-empty style or size
            // triggers a lookup, because Convert.ToString turns a null value into an empty string.
            if (bSaving || bCellChanging) return;
            bCellChanging = true;
            try
            {
                string sValue = Convert.ToString(e.Value);
                if (e.Column.FieldName == "F_StyleName" && sValue.Length > 0)
                    SetGoods(sValue);
                else if (e.Column.FieldName == "F_SizeName" && sValue.Length > 0)
                    SetSize(sValue);
                CellValueChanged(sender, e);
            }
            finally
            {
                // Cleared in finally, so an exception inside a lookup doesn't leave the grid
                // ignoring every later edit.
                bCellChanging = false;
            }
        }

        //打开单据的店铺仓库的盘点数据选择（frmComCheck）
        private void ImportBill()
        {
            POS.frmComCheck frm = new POS.frmComCheck();
            frm.ShowDialog(this);
            frm.Dispose();
        }

        protected void SetBillStatus()
        {
            DataRowView row = binMaster.Current as DataRowView;
            // F_Flag true marks a checked bill: save, row editing and check are disabled, and only
            // uncheck stays enabled. A missing row, a missing F_Flag column or DBNull all count as
            // unchecked.
            bool bChecked = row != null && row.Row.Table.Columns.Contains("F_Flag")
                && row["F_Flag"] != DBNull.Value && Convert.ToBoolean(row["F_Flag"]);
            btSave.Enabled = !bChecked;
            btAddRow.Enabled = !bChecked;
            btDelRow.Enabled = !bChecked;
            btCheck.Enabled = !bChecked;
            btUnCheck.Enabled = bChecked;
            gvBill.OptionsBehavior.Editable = !bChecked;
        }

        protected virtual void SetCostPrice()
        {
            POS.Class.Base.SetGridRight(gvBill, Name);
        }

        protected virtual void ProfitReport()
        {
            POS.Class.BaseClass.YcMsg("本单据没有盈亏表！");
        }

        protected virtual int SetSize(string sSize)
        {
            return 1;
        }

        /// <summary>
        /// Hook for a style typed into the grid (SetSize is the same for sizes); the base ignores
        /// the value and returns 1.
        /// </summary>
        protected virtual int SetGoods(string sStyle)
        {
            return 1;
        }

        protected virtual void BindData()
        {
            // Overrides do the binding; an override that skips this base call leaves sCon unset
            // for the rest of the form.
            sCon = POS.Class.SysVar.sCon;
        }

        protected virtual void EditBill()
        {
            SetBillStatus();
        }

        //清空当前单据，子类再加新单
        protected virtual int NewBill()
        {
            psBill = "";
            // Only rows are removed, so the tables keep their columns and bindings for the new
            // bill; a source that isn't a DataView is left as it is.
            if (binMaster.DataSource is DataView)
                ((DataView)binMaster.DataSource).Table.Rows.Clear();
            if (binSlaver.DataSource is DataView)
                ((DataView)binSlaver.DataSource).Table.Rows.Clear();
            return 1;
        }

        protected virtual void CheckBill()
        {
            SetBillStatus();
        }

        protected virtual void UnCheckBill()
        {
            SetBillStatus();
        }

        protected virtual int SaveBill()
        {
            psBill = txtBillID.Text;
            SetBillStatus();
            return 0;
        }

        protected virtual void CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            gvBill.UpdateSummary();
        }

        protected virtual void FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (binSlaver.Position < binSlaver.Count) //Mono：换数据源时 Position 尚未更新
                binSlaver.EndEdit();
        }

        //打印：主表、明细表按表名交打印类
        protected virtual void SetPrintData()
        {
            // EndEdit commits pending header and grid edits so the copies include them; both
            // sources must be DataViews for the casts below to work.
            binMaster.EndEdit();
            binSlaver.EndEdit();
            DataSet ds = new DataSet();
            DataTable dtMaster = ((DataView)binMaster.DataSource).Table.Copy();
            DataTable dtSlaver = ((DataView)binSlaver.DataSource).Table.Copy();
            dtMaster.TableName = sMaster;
            dtSlaver.TableName = sSlaver;
            ds.Tables.Add(dtMaster);
            ds.Tables.Add(dtSlaver);
            new POS.Class.sysPrint().SetPrintData(ds);
        }
    }
}
