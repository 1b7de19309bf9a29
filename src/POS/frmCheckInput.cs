/*
 * Edits a stock-count bill made of one master row in t_CheckInput and detail lines shown from
 * V_CheckInputDetail. The base bill form supplies binMaster, binSlaver, the grid and the
 * life-cycle hooks, which this class overrides. Lines come from several sources: goods lookup,
 * barcode entry, a preset dtSource table consumed by NewBill, or a text file from a counting
 * device. An imported file is loaded into t_CheckTmp, joined against goods, sizes and shop prices
 * to replace the grid, and ShowCheckBarNo then lists scanned codes that matched nothing. SaveBill
 * validates the lines, assigns a number if needed, and writes both tables in one SaveMuteData
 * call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using BaseClass;
using POS.Class;


namespace POS
{
    /// <summary>
    /// Bill form for count input. It fills the base hooks (BindData, EditBill, NewBill, SaveBill,
    /// SetGoods, SetSize) with queries against t_CheckInput and t_CheckInputDetail, and adds the
    /// file-import menu.
    /// </summary>
    public class frmCheckInput : BaseClass.frmBill
    {
        #region "变量"
        /// <summary>
        /// Set by the opening code. When it is non-null, FormClosed calls BindCheck on it so that
        /// the caller's list reloads after this form closes.
        /// </summary>
        public frmComCheck myComCheck;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Storage selector. Its value is required before goods lookup, barcode entry, any import,
        /// and saving. Its list is reloaded from t_StorageName whenever lupShop changes.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit lupStorage;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Shop selector, disabled in the designer. Its value comes from the master binding or from
        /// the NewBill default, and each change repopulates lupStorage.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit lupShop;
        private DevExpress.XtraEditors.SimpleButton sbImport;
        private System.Windows.Forms.OpenFileDialog OpenDialog;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Bound to F_CheckNum. Its list holds only "1" to "4", and NewBill starts a bill at 1.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cbFlag;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ContextMenuStrip Menu1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        /// <summary>
        /// Chooses how scanned codes are matched in every import and in ShowCheckBarNo. Checked
        /// means exact text equality. Unchecked means 13-character codes are compared on their
        /// first 12 characters.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox1;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtRemark;
        public bool pbFlag = false;
        /// <summary>
        /// Guards the one-time DataBindings.Add calls in BindData. Adding a second binding for the
        /// same control property throws ArgumentException, so later BindData calls must skip that
        /// block.
        /// </summary>
        private bool bBind = false;
        /// <summary>
        /// Optional preset lines consumed by the next NewBill and then reset to null. Each row must
        /// carry the goods, size and price columns copied there, and its F_Num becomes the line's
        /// F_Qty.
        /// </summary>
        public System.Data.DataTable dtSource = null;
        /// <summary>
        /// Preset storage for NewBill. When non-empty, no blank detail line is added. When dtSource
        /// is also set, the value is written into the master F_StorageNum.
        /// </summary>
        public string strStorageNum="";
        #endregion
        /// <summary>
        /// Hides the base check button, which matches the empty CheckBill override. Names the
        /// master and detail tables the base form works with.
        /// </summary>
        public frmCheckInput()
        {
            InitializeComponent();
            btCheck.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            sMaster = "t_CheckInput";
            sSlaver = "t_CheckInputDetail";
        }
        #region "函数"
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
        /// O'B becomes O''B. A null value becomes an empty string. Every concatenated query in this
        /// form passes user or file text through here, except the bill-number literal built in
        /// SaveBill.
        /// </summary>
        private static string SqlValue(string value)
        {
            if (value == null)
                return "";
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Applies the per-form grid rights through Base.SetGridRight, then hides the stock and
        /// cost price columns when SysVar.iVersionFlag is non-zero. Each column is looked up first,
        /// because ColumnByFieldName returns null for a field the grid lacks.
        /// </summary>
        protected override void SetCostPrice()
        {
            POS.Class.Base.SetGridRight(gvBill, "frmCheckInput");
            if (POS.Class.SysVar.iVersionFlag != 0)
            {
                if (gvBill.Columns.ColumnByFieldName("F_StockPrice") != null)
                    gvBill.Columns.ColumnByFieldName("F_StockPrice").Visible = false;
                if (gvBill.Columns.ColumnByFieldName("F_CostPrice") != null)
                    gvBill.Columns.ColumnByFieldName("F_CostPrice").Visible = false;
            }
        }

        /// <summary>
        /// Resolves the size text typed on the current detail line into F_SizeNum and F_SizeName.
        /// It loads frmSelSize for that line's goods, storage and size group. An exact display-text
        /// match is copied without showing the dialog. Otherwise the dialog opens: OK copies the
        /// focused size, and Cancel blanks both fields. It always returns 1.
        /// </summary>
        protected override int SetSize(string sSize)
        {
            frmSelSize myfrm = new frmSelSize();
            // Requires a current detail line. binSlaver.Current must be a DataRowView, and
            // lupStorage must hold a value because its EditValue is converted to text.
            System.Data.DataRow dr = ((System.Data.DataRowView)binSlaver.Current).Row;
            myfrm.sGoodsNum = dr["F_GoodsNum"].ToString();
            myfrm.sStorageNum = lupStorage.EditValue.ToString();
            myfrm.sSizeGroup = dr["F_SizeGroupNum"].ToString();
            myfrm.DataBind();
            // Searches the F_SizeName column from row 0 for the typed text. A negative handle
            // means no size matched, so the dialog is needed.
            int irow = myfrm.gvSize.LocateByDisplayText(0, myfrm.gvSize.Columns.ColumnByFieldName("F_SizeName"), sSize);
            System.Data.DataRow drs;

            if (irow >= 0)
            {
                drs = myfrm.gvSize.GetDataRow(irow);
                dr.BeginEdit();
                dr["F_SizeNum"] = drs["F_SizeNum"];
                dr["F_SizeName"] = drs["F_SizeName"];
                dr.EndEdit();
            }
            else
            {
                // OK with an empty size list leaves the line unchanged.
                if (myfrm.ShowDialog() == DialogResult.OK)
                {
                    if (myfrm.gvSize.RowCount > 0)
                    {
                        dr.BeginEdit();
                        dr["F_SizeNum"] = myfrm.gvSize.GetRowCellValue(myfrm.gvSize.FocusedRowHandle, "F_SizeNum");
                        dr["F_SizeName"] = myfrm.gvSize.GetRowCellValue(myfrm.gvSize.FocusedRowHandle, "F_SizeName");
                        dr.EndEdit();
                    }
                }
                else
                {
                    // On Cancel both size fields are set to empty strings. SaveBill later rejects
                    // such a line through its empty-text size check and focuses that cell.
                    dr.EndEdit();
                    dr["F_SizeNum"] = "";
                    dr["F_SizeName"] = "";
                    dr.EndEdit();
                }
            }
            myfrm.Dispose();
            return 1;
        }

        /// <summary>
        /// Fills the current detail line from a goods search on the typed style. Without a storage,
        /// it clears F_StyleName, focuses the storage box and returns -1. Otherwise frmFindGoods
        /// receives this form's binSlaver so it can write into the detail lines directly. When the
        /// search yields exactly one match, SetRow applies it without showing the dialog. It
        /// returns 1.
        /// </summary>
        protected override int SetGoods(string sStyle)
        {
            System.Data.DataRow dr;
            frmFindGoods myfrm;
            if (lupStorage.Text.ToString().Length == 0)
            {
                POS.Class.BaseClass.YcMsg("请先选择仓库！");
                dr = ((System.Data.DataRowView)binSlaver.Current).Row;
                dr["F_StyleName"] = DBNull.Value;
                dr.EndEdit();
                lupStorage.Focus();
                return -1;
            }
            myfrm = new frmFindGoods();
            myfrm.sShopID = lupShop.EditValue.ToString();
            myfrm.sStorageID = lupStorage.EditValue.ToString();
            myfrm.binSlaver = this.binSlaver;
            myfrm.BindData(sStyle);
            if (myfrm.binSource.Count == 1)
                myfrm.SetRow();
            else myfrm.ShowDialog();
            myfrm.Dispose();
            return 1;
        }

        /// <summary>
        /// Loads the master row for psBill into binMaster, then calls EditBill to load its detail
        /// lines. On the first call only, it binds the header controls to master columns and loads
        /// the full shop list into lupShop. Binding F_ShopNum sets lupShop's value, which in turn
        /// fills the storage list through lupShop_EditValueChanged.
        /// </summary>
        protected override void BindData()
        {
            string strSql;
            Class.Base myBase = new POS.Class.Base();
            strSql = "select * from t_CheckInput where F_BillNum = '" + SqlValue(psBill) + "'";
            System.Data.DataSet ds = myBase.GetDs(strSql);
            binMaster.DataSource = ds.Tables[0].DefaultView;
            // Runs on every BindData call, so the detail grid is reloaded even when the bindings
            // already exist.
            EditBill();
            if (!bBind)
            {
                txtBillID.DataBindings.Add("EditValue", binMaster, "F_BillNum");
                deDate.DataBindings.Add("EditValue", binMaster, "F_BillDate");
                lupShop.DataBindings.Add("EditValue", binMaster, "F_ShopNum");
                lupStorage.DataBindings.Add("EditValue", binMaster, "F_StorageNum");
                cbFlag.DataBindings.Add("EditValue", binMaster, "F_CheckNum");
                txtRemark.DataBindings.Add("Text", binMaster, "F_Remark");
                System.Data.DataSet myDs = myBase.GetDs("select F_ShopNum,F_ShopName from t_Shop");

                lupShop.Properties.DataSource = myDs.Tables[0].DefaultView;
                lupShop.Properties.ValueMember = "F_ShopNum";
                lupShop.Properties.DisplayMember = "F_ShopName";
                bBind = true;
            }

        }

        /// <summary>
        /// Loads the detail view rows whose F_BillNum equals psBill into binSlaver, then lets the
        /// base form finish its edit setup.
        /// </summary>
        protected override void EditBill()
        {
            string strSql = "select * from V_CheckInputDetail where F_BillNum = '" + SqlValue(psBill) + "'";
            Class.Base myBase = new POS.Class.Base();
            System.Data.DataSet ds = myBase.GetDs(strSql);
            binSlaver.DataSource = ds.Tables[0].DefaultView;
            base.EditBill();
        }

        /// <summary>
        /// Starts a new bill when the base NewBill succeeds, and returns -1 when it does not. The
        /// master row gets an empty bill number, which SaveBill later replaces with a "PI" number,
        /// plus the current date, the current shop and count number 1. Detail lines are then either
        /// one blank line or copies of dtSource.
        /// </summary>
        protected override int NewBill()
        {
            POS.Class.SysClass myClass;

            if (base.NewBill() == -1)
                return -1;
            myClass = new POS.Class.SysClass();
            System.Data.DataRow dr = ((System.Data.DataRowView)binMaster.AddNew()).Row;
            dr["F_BillNum"] = "";
            dr["F_BillDate"] = POS.Class.SysVar.GetDateTime();
            dr["F_ShopNum"] = POS.Class.SysVar.sShopID;
            dr["F_CheckNum"] = 1;
            // Commits the new master row so the bound header controls show the defaults before
            // SetBillStatus runs.
            binMaster.EndEdit();
            SetBillStatus();
            // A blank line for manual entry is added only when no storage was preset.
            if(strStorageNum.Length==0)
                binSlaver.AddNew();
            if (dtSource != null)
            {
                System.Data.DataRow drm = ((System.Data.DataRowView)binMaster.Current).Row;
                // The storage comes only from strStorageNum, so an empty preset leaves
                // F_StorageNum empty for the user to pick.
                drm["F_StorageNum"] = strStorageNum;
                // The line number aid counts from 1 in dtSource order, so three preset rows get 1,
                // 2 and 3. The source F_Num column feeds F_Qty.
                int i = 1;
                foreach (System.Data.DataRow drs in dtSource.Rows)
                {
                    System.Data.DataRow dr_s = ((System.Data.DataRowView)binSlaver.AddNew()).Row;
                    dr_s["aid"] = i;
                    dr_s["F_GoodsNum"] = drs["F_GoodsNum"];
                    dr_s["F_GoodsName"] = drs["F_GoodsName"];
                    dr_s["F_SizeNum"] = drs["F_SizeNum"];
                    dr_s["F_SizeName"] = drs["F_SizeName"];
                    dr_s["F_BrandName"] = drs["F_BrandName"];
                    dr_s["F_TypeGroup"] = drs["F_TypeGroup"];
                    dr_s["F_TypeName"] = drs["F_TypeName"];
                    dr_s["F_StyleName"] = drs["F_StyleName"];
                    dr_s["F_ColorName"] = drs["F_ColorName"];
                    dr_s["F_UnitName"] = drs["F_UnitName"];
                    dr_s["F_Price"] = drs["F_Price"];
                    dr_s["F_CostPrice"] = drs["F_CostPrice"];
                    dr_s["F_Qty"] = drs["F_Num"];
                    i++;
                }
                // Clearing the preset makes the next NewBill start from an empty bill instead of
                // copying the same lines again.
                dtSource = null;
            }
            return 1;
        }

        /// <summary>
        /// Overrides the base check action with an empty body. The matching toolbar button is
        /// hidden in the constructor.
        /// </summary>
        protected override void CheckBill()
        {

        }

        /// <summary>
        /// Validates and writes the bill, returning 0 on success and -1 on any rejected check or
        /// failed write. bSaving stays true for the whole call, and the finally block resets it on
        /// every return path.
        /// </summary>
        protected override int SaveBill()
        {
            bSaving = true;
            try
            {
                // Pushes pending edits from the bound controls and the grid into the rows before
                // they are read.
                binMaster.EndEdit();
                binSlaver.EndEdit();
                System.Data.DataRow dr;
                int i;
                // The storage is checked through EditValue text, so an empty selection stops the
                // save before any line is examined.
                if (lupStorage.EditValue.ToString().Length == 0)
                {
                    POS.Class.BaseClass.YcMsg("仓库不能为空！");
                    lupStorage.Focus();
                    return -1;
                }
                // Walks every visible grid row. A line fails when its style is DBNull, or its size
                // is DBNull or an empty string (the value SetSize writes on Cancel). The grid then
                // focuses the offending cell.
                i = gvBill.RowCount;
                for (int j = 0; j < i; j++)
                {
                    dr = gvBill.GetDataRow(j);
                    if (dr["F_StyleName"] == DBNull.Value)
                    {
                        POS.Class.BaseClass.YcMsg("款式不能为空！");
                        gcBill.Focus();
                        gvBill.FocusedRowHandle = j;
                        gvBill.FocusedColumn = gvBill.Columns["F_StyleName"];
                        return -1;
                    }
                    if (dr["F_SizeName"] == DBNull.Value)
                    {
                        POS.Class.BaseClass.YcMsg("尺码不能为空！");
                        gcBill.Focus();
                        gvBill.FocusedRowHandle = j;
                        gvBill.FocusedColumn = gvBill.Columns["F_SizeName"];
                        return -1;
                    }
                    if (dr["F_SizeName"].ToString() == "")
                    {
                        POS.Class.BaseClass.YcMsg("尺码不能为空！");
                        gcBill.Focus();
                        gvBill.FocusedRowHandle = j;
                        gvBill.FocusedColumn = gvBill.Columns["F_SizeName"];
                        return -1;
                    }
                }
                // A bill dated in a month already closed by SysClass.IsMonthCheck cannot be saved.
                if (POS.Class.SysClass.IsMonthCheck(Convert.ToDateTime(deDate.EditValue)))
                {
                    POS.Class.BaseClass.YcMsg("该月已结帐，单据不能保存！");
                    return -1;
                }
                // A new bill receives its number from GetMaxBill with prefix "PI". EndEdit then
                // moves the text into the master F_BillNum through the binding.
                if (txtBillID.Text.Length == 0)
                {
                    POS.Class.SysClass myClass = new SysClass();
                    txtBillID.Text = myClass.GetMaxBill("PI");
                    binMaster.EndEdit();
                }
                POS.Class.Base myBase = new Base();
                // Loads the stored detail rows of this bill and marks each one deleted. New rows
                // are added to the same table below, so the write removes the old lines and
                // inserts the current ones. For a brand-new number the set is empty.
                System.Data.DataSet myDs = myBase.GetDs("select * from t_CheckInputDetail where F_BillNum = '" + SqlValue(txtBillID.Text) + "'");
                foreach (System.Data.DataRow drs in myDs.Tables[0].Rows)
                {
                    drs.Delete();
                }
                System.Data.DataTable dtSource;
                // AcceptChanges on the grid table drops rows in the Deleted state and clears row
                // states. Rows.Count then counts only the remaining lines, and the save cannot
                // rely on the grid's own change tracking.
                dtSource = ((System.Data.DataView)binSlaver.DataSource).Table;
                dtSource.AcceptChanges();
                if (dtSource.Rows.Count == 0)
                {
                    POS.Class.BaseClass.YcMsg("单据必须存在一条以上分录!!");
                    return -1;
                }
                string strShopID = lupShop.EditValue.ToString();
                string strStorageID = lupStorage.EditValue.ToString();
                // Every line's goods must pass SysClass.TestCheck for this shop and storage. A
                // result of 0 stops the save and moves the grid to the first row holding that
                // goods number by moving to the top and then down by its handle.
                foreach (System.Data.DataRow drs in dtSource.Rows)
                {
                    POS.Class.SysClass myCheckClass = new SysClass();
                    if (myCheckClass.TestCheck(strShopID, strStorageID, drs["F_GoodsNum"].ToString()) == 0)
                    {
                        POS.Class.BaseClass.YcMsg("该货品,款式:" + drs["F_StyleName"].ToString() + "不在锁定盘点范围内，不能保存！");
                        int rowhandle = gvBill.LocateByValue(0, gvBill.Columns.ColumnByFieldName("F_GoodsNum"), drs["F_GoodsNum"].ToString());
                        if (rowhandle >= 0)
                        {
                            gcBill.Select();
                            gvBill.MoveFirst();
                            gvBill.MoveBy(rowhandle);
                        }
                        return -1;
                    }
                }
                // Rebuilds the detail rows with aid numbered from 1 in grid order. Only bill
                // number, goods, size, quantity and remark are stored; names and prices shown in
                // the grid are not written.
                i = 1;
                foreach (System.Data.DataRow drs in dtSource.Rows)
                {
                    System.Data.DataRow dr_ms;
                    dr_ms = myDs.Tables[0].NewRow();
                    dr_ms["aid"] = i;
                    dr_ms["F_BillNum"] = txtBillID.Text;
                    dr_ms["F_GoodsNum"] = drs["F_GoodsNum"];
                    dr_ms["F_SizeNum"] = drs["F_SizeNum"];
                    dr_ms["F_Qty"] = drs["F_Qty"];
                    dr_ms["F_Remark"] = drs["F_Remark"];
                    myDs.Tables[0].Rows.Add(dr_ms);
                    i++;
                }
                // The master dataset and the rebuilt detail set are passed together. Each is
                // paired by index with a select statement in strSql for SaveMuteData.
                System.Data.DataSet[] myDS = new System.Data.DataSet[2] { ((System.Data.DataView)binMaster.DataSource).Table.DataSet, myDs };
                string[] strSql = new string[2] { "select * from t_CheckInput where F_BillNum = '" + txtBillID + "'","select * from t_CheckInputDetail where F_BillNum = ''"};
                // Any result other than -1 counts as success. The message and base.SaveBill run
                // only then.
                if (myBase.SaveMuteData(myDS, strSql) != -1)
                {
                    POS.Class.BaseClass.YcMsg("数据保存成功！");
                    base.SaveBill();
                    return 0;
                }
                else
                    return -1;
            }
            finally
            {
                bSaving = false;
            }
        }

        #endregion

        #region "事件"
        
        #endregion

        #region "禁用"

        /// <summary>
        /// Reloads the storage list with the storages of the selected shop whose F_Use is 1. An
        /// empty shop value returns early and keeps the previous list.
        /// </summary>
        private void lupShop_EditValueChanged(object sender, EventArgs e)
        {
            if (lupShop.EditValue.ToString().Length == 0)
                return;
            Class.Base myBase = new POS.Class.Base();
            System.Data.DataSet myDs = myBase.GetDs("select F_StorageNum,F_StorageName from t_StorageName where F_ShopNum = '" + SqlValue(lupShop.EditValue.ToString()) + "' and F_Use=1");
            lupStorage.Properties.DataSource = myDs.Tables[0].DefaultView;
            lupStorage.Properties.ValueMember = "F_StorageNum";
            lupStorage.Properties.DisplayMember = "F_StorageName";
        }

        /// <summary>
        /// Takes the connection string from SysVar. It shades the line number and the three price
        /// columns and makes them read-only and unfocusable. It hides stock and cost prices when
        /// iVersionFlag is non-zero, then calls SetCostPrice so the per-form grid rights are
        /// applied last.
        /// </summary>
        private void frmCheck_Load(object sender, EventArgs e)
        {

            sCon = POS.Class.SysVar.sCon;
            if (gvBill.Columns.ColumnByFieldName("aid") != null)
            {
                gvBill.Columns.ColumnByFieldName("aid").AppearanceCell.BackColor = SystemColors.Info;
                gvBill.Columns.ColumnByFieldName("aid").OptionsColumn.AllowFocus = false;
                gvBill.Columns.ColumnByFieldName("aid").OptionsColumn.AllowEdit = false;
                gvBill.Columns.ColumnByFieldName("aid").AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                gvBill.Columns.ColumnByFieldName("aid").AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            }
            if (gvBill.Columns.ColumnByFieldName("F_Price") != null)
            {
                gvBill.Columns.ColumnByFieldName("F_Price").AppearanceCell.BackColor = SystemColors.Info;
                gvBill.Columns.ColumnByFieldName("F_Price").OptionsColumn.AllowFocus = false;
                gvBill.Columns.ColumnByFieldName("F_Price").OptionsColumn.AllowEdit = false;
            }
            if (gvBill.Columns.ColumnByFieldName("F_StockPrice") != null)
            {
                gvBill.Columns.ColumnByFieldName("F_StockPrice").AppearanceCell.BackColor = SystemColors.Info;
                gvBill.Columns.ColumnByFieldName("F_StockPrice").OptionsColumn.AllowFocus = false;
                gvBill.Columns.ColumnByFieldName("F_StockPrice").OptionsColumn.AllowEdit = false;
                if (POS.Class.SysVar.iVersionFlag != 0)
                    gvBill.Columns.ColumnByFieldName("F_StockPrice").Visible = false;
            }
            if (gvBill.Columns.ColumnByFieldName("F_CostPrice") != null)
            {
                gvBill.Columns.ColumnByFieldName("F_CostPrice").AppearanceCell.BackColor = SystemColors.Info;
                gvBill.Columns.ColumnByFieldName("F_CostPrice").OptionsColumn.AllowFocus = false;
                gvBill.Columns.ColumnByFieldName("F_CostPrice").OptionsColumn.AllowEdit = false;
                if (POS.Class.SysVar.iVersionFlag != 0)
                    gvBill.Columns.ColumnByFieldName("F_CostPrice").Visible = false;
            }
            SetCostPrice();
        }

        /// <summary>
        /// Overrides the base cell-change handler with an empty body, so a cell edit in this form
        /// triggers no handling from this override.
        /// </summary>
        protected override void CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {

        }


        /// <summary>
        /// Adds goods through BillClass.GetGoods into the dataset behind the detail grid, using the
        /// selected storage and the fixed argument 3. The master edit is committed first so
        /// lupStorage reflects the bound value, and an empty storage stops the call.
        /// </summary>
        private void spGoods_Click(object sender, EventArgs e)
        {
            binMaster.EndEdit();
            if (lupStorage.EditValue.ToString().Length == 0)
            {
                POS.Class.BaseClass.YcMsg("仓库不能为空！");
                lupStorage.Focus();
                return;
            }
            POS.Class.BillClass myBill = new BillClass();
            myBill.GetGoods(((System.Data.DataView)binSlaver.DataSource).Table.DataSet, lupStorage.EditValue.ToString(), 3);
        }

        /// <summary>
        /// Handles only the Return key on the barcode box. It ignores an empty box, requires both
        /// shop and storage, and passes the detail dataset, the code and the shop to
        /// BillClass.GetGoodsEntryA with argument 3. The box is then cleared for the next scan.
        /// </summary>
        private void txtBarCode_KeyDown(object sender, KeyEventArgs e)
        {
            POS.Class.BillClass myBill;
            if (e.KeyCode == Keys.Return)
            {
                if (txtBarCode.Text.Length == 0)
                    return;
                binMaster.EndEdit();
                if (lupShop.Text.ToString().Length == 0)
                {
                    POS.Class.BaseClass.YcMsg("门店不能为空！");
                    lupShop.Focus();
                    return;
                }

                if (lupStorage.Text.ToString().Length == 0)
                {
                    POS.Class.BaseClass.YcMsg("仓库不能为空！");
                    lupStorage.Focus();
                    return;
                }
                myBill = new BillClass();
                myBill.GetGoodsEntryA(((System.Data.DataView)binSlaver.DataSource).Table.DataSet, txtBarCode.EditValue.ToString(), lupShop.EditValue.ToString(), 3);

                txtBarCode.Text = "";

            }

        }
        ///导入盘点机数据
        private void ImportDataA()
        {
            // Imports a file with one barcode per line, each counted as 1, so repeated codes add
            // up: lines A, A, B give quantities 2 and 1. t_CheckTmp is emptied and refilled, then
            // aggregated into the grid. The finally block always disposes the reader, runs
            // ShowCheckBarNo and closes the wait form, including after an early return or an
            // exception.
            binMaster.EndEdit();
            string strFileName, strShopID, strSql, strBarCode;
            POS.ReportClass.WaitFrm myWait;
            Class.Base myBase;
            StreamReader objSr = null;
            System.Data.DataSet myDs;
            System.Data.DataTable dtSource;
            System.Data.DataRow dr;

            if (lupStorage.Text.ToString().Length == 0)
            {
                POS.Class.BaseClass.YcMsg("仓库不能为空！");
                lupStorage.Focus();
                return;
            }
            // Cancelling the file dialog returns before the wait form is created, so the finally
            // block is never reached.
            if (OpenDialog.ShowDialog() != DialogResult.OK)
                return;

            myWait = new POS.ReportClass.WaitFrm();
            myWait.Show();
            myWait.labInfo.Text = "正在导入盘点机数据，请稍候......";
            myWait.Update();

            try
            {
                strFileName = OpenDialog.FileName;
                myBase = new Base();
                // ExecuteSQL returning non-zero is treated as failure. The return still passes
                // through the finally block, so ShowCheckBarNo reports whatever t_CheckTmp
                // currently holds.
                if (myBase.ExecuteSQL("delete from t_CheckTmp") != 0)
                    return;
                objSr = File.OpenText(strFileName);
                while (!objSr.EndOfStream)
                {
                    strBarCode = objSr.ReadLine();
                    // Each line becomes one row with F_Num 1. A blank line is stored as an empty
                    // code, which matches no goods and then shows up in ShowCheckBarNo.
                    myBase.ExecuteSQL("insert into t_CheckTmp(F_Entry,F_Num) values('" + SqlValue(strBarCode.Trim()) + "',1)");
                }

                strShopID = SqlValue(lupShop.EditValue.ToString());
                // Both queries sum t_CheckTmp quantities per goods, size and shop price. The inner
                // joins drop codes lacking a goods detail, size or t_GoodsPrice row for this shop.
                // Unchecked, any 13-character code on either side is cut to its first 12
                // characters before comparing, so "1234567890128" matches "123456789012". Checked,
                // codes must be equal.
                if (!checkBox1.Checked)
                    strSql = "select a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum, "
                    + "sum(c.F_Num) as F_Qty,e.F_Price,e.F_StockPrice,e.F_CostPrice "
                    + "from v_tGoods a "
                    + "inner join t_GoodsDetail b on a.F_GoodsNum = b.F_GoodsNum "
                    + "inner join t_CheckTmp c on (case len(b.F_Entry) when 13 then left(b.F_Entry,12) else b.F_Entry end) = (case len(c.F_Entry) when 13 then left(c.F_Entry,12) else c.F_Entry end) "
                    + "inner join t_Size d on b.F_SizeNum = d.F_SizeNum "
                    + "inner join t_GoodsPrice e on a.F_GoodsNum = e.F_GoodsNum and e.F_ShopNum ='" + strShopID + "' "
                    + "group by a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum,e.F_Price, "
                    + "e.F_StockPrice,e.F_CostPrice ";
                else
                    strSql = "select a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum, "
                    + "sum(c.F_Num) as F_Qty,e.F_Price,e.F_StockPrice,e.F_CostPrice "
                    + "from v_tGoods a "
                    + "inner join t_GoodsDetail b on a.F_GoodsNum = b.F_GoodsNum "
                    + "inner join t_CheckTmp c on b.F_Entry=c.F_Entry "
                    + "inner join t_Size d on b.F_SizeNum = d.F_SizeNum "
                    + "inner join t_GoodsPrice e on a.F_GoodsNum = e.F_GoodsNum and e.F_ShopNum = '" + strShopID + "' "
                    + "group by a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum,e.F_Price, "
                    + "e.F_StockPrice,e.F_CostPrice ";
                myDs = myBase.GetDs(strSql);
                dtSource = ((System.Data.DataView)binSlaver.DataSource).Table;
                // Clearing the grid table first makes an import replace all current lines rather
                // than append. Imported rows receive no aid value.
                dtSource.Clear();
                foreach (System.Data.DataRow dr_s in myDs.Tables[0].Rows)
                {
                    dr = dtSource.NewRow();
                    dr["F_GoodsNum"] = dr_s["F_GoodsNum"];
                    dr["F_GoodsName"] = dr_s["F_GoodsName"];
                    dr["F_TypeGroup"] = dr_s["F_TypeGroup"];
                    dr["F_TypeName"] = dr_s["F_TypeName"];
                    dr["F_StyleName"] = dr_s["F_StyleName"];
                    dr["F_BrandName"] = dr_s["F_BrandName"];
                    dr["F_ColorName"] = dr_s["F_ColorName"];
                    dr["F_UnitName"] = dr_s["F_UnitName"];
                    dr["F_SizeName"] = dr_s["F_SizeName"];
                    dr["F_SizeNum"] = dr_s["F_SizeNum"];
                    dr["F_Qty"] = dr_s["F_Qty"];
                    dr["F_Price"] = dr_s["F_Price"];
                    dr["F_CostPrice"] = dr_s["F_CostPrice"];
                    dr["F_StockPrice"] = dr_s["F_StockPrice"];
                    dtSource.Rows.Add(dr);
                }
                objSr.Close();
                objSr.Dispose();
            }
            finally
            {
                if (objSr != null)
                    objSr.Dispose();
                // Runs even after a failed read, so unmatched codes in t_CheckTmp are always
                // offered for review.
                ShowCheckBarNo();
                myWait.Dispose();
            }

        }
        ///导入盘点机数据
        private void ImportDataB()
        {
            // Imports comma-separated lines of the form code, barcode, quantity and an optional
            // fourth date field. Each line stores the selected storage, the barcode and the
            // decimal quantity in t_CheckTmp, then the same aggregation as ImportDataA replaces
            // the grid. A line with fewer than three fields, or a quantity Convert.ToDecimal
            // cannot parse, throws and ends the loop; the finally block still runs.
            string strFileName, strShopID, strSql, dStorageNum, strText, dGoodsNum, dBarCode;
            decimal dQty = 0;
            binMaster.EndEdit();
            POS.ReportClass.WaitFrm myWait;
            Class.Base myBase;
            StreamReader objSr = null;
            string[] strLine;
            DateTime dt1;
            string yy, mm, dd;
            System.Data.DataSet myDs;
            System.Data.DataTable dtSource;
            System.Data.DataRow dr;

            if (lupStorage.Text.ToString().Length == 0)
            {
                POS.Class.BaseClass.YcMsg("仓库不能为空！");
                lupStorage.Focus();
                return;
            }

            if (OpenDialog.ShowDialog() != DialogResult.OK)
                return;

            myWait = new POS.ReportClass.WaitFrm();
            myWait.Show();
            myWait.labInfo.Text = "正在导入盘点机数据，请稍候......";
            myWait.Update();

            try
            {
                // The storage number is quoted once and stored on every temp row of this import.
                dStorageNum = SqlValue(lupStorage.EditValue.ToString());
                strFileName = OpenDialog.FileName;
                myBase = new Base();

                if (myBase.ExecuteSQL("delete from t_CheckTmp") != 0)
                    return;
                objSr = File.OpenText(strFileName);
                while (!objSr.EndOfStream)
                {
                    strText = objSr.ReadLine();
                    strLine = strText.Split(',');
                    dGoodsNum = strLine[0].ToString().Trim();
                    dBarCode = SqlValue(strLine[1].ToString().Trim());
                    dQty = Convert.ToDecimal(strLine[2].ToString().Trim());
                    // Only lines with exactly four fields store a time. The date is parsed,
                    // reduced to its yyyy-MM-dd text and parsed again, so the time of day is
                    // dropped. Lines with three fields, or five or more, take the branch without a
                    // time.
                    if (strLine.Length == 4)
                    {
                        dt1 = Convert.ToDateTime("1900-1-1");
                        string s1;
                        s1 = Convert.ToDateTime(strLine[3].ToString()).ToString("yyyy-MM-dd").Trim();
                        yy = s1.Substring(0, 4);
                        mm = s1.Substring(5, 2);
                        dd = s1.Substring(8, 2);
                        dt1 = System.DateTime.Parse(yy + "-" + mm + "-" + dd);
                        // The quantity is written as unquoted decimal text straight into the
                        // values list.
                        myBase.ExecuteSQL("insert into t_CheckTmp(F_StorageNum,F_Entry,F_Num,F_Time) values('" + dStorageNum + "','" + dBarCode + "'," + dQty.ToString() + ",'" + dt1.ToString() + "')");

                    }
                    else
                    {
                        myBase.ExecuteSQL("insert into t_CheckTmp(F_StorageNum,F_Entry,F_Num) values('" + dStorageNum + "','" + dBarCode + "'," + dQty.ToString() + ")");
                    }
                }
                strShopID = SqlValue(lupShop.EditValue.ToString());
                // Same matching choice as in ImportDataA: 12-character comparison of 13-character
                // codes unless checkBox1 is checked.
                if (!checkBox1.Checked)
                    strSql = "select a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum, "
                    + "sum(c.F_Num) as F_Qty,e.F_Price,e.F_StockPrice,e.F_CostPrice "
                    + "from v_tGoods a "
                    + "inner join t_GoodsDetail b on a.F_GoodsNum = b.F_GoodsNum "
                    + "inner join t_CheckTmp c on (case len(b.F_Entry) when 13 then left(b.F_Entry,12) else b.F_Entry end) = (case len(c.F_Entry) when 13 then left(c.F_Entry,12) else c.F_Entry end) "
                    + "inner join t_Size d on b.F_SizeNum = d.F_SizeNum "
                    + "inner join t_GoodsPrice e on a.F_GoodsNum = e.F_GoodsNum and e.F_ShopNum ='" + strShopID + "' "
                    + "group by a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum,e.F_Price, "
                    + "e.F_StockPrice,e.F_CostPrice ";
                else
                    strSql = "select a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum, "
                    + "sum(c.F_Num) as F_Qty,e.F_Price,e.F_StockPrice,e.F_CostPrice "
                    + "from v_tGoods a "
                    + "inner join t_GoodsDetail b on a.F_GoodsNum = b.F_GoodsNum "
                    + "inner join t_CheckTmp c on b.F_Entry=c.F_Entry "
                    + "inner join t_Size d on b.F_SizeNum = d.F_SizeNum "
                    + "inner join t_GoodsPrice e on a.F_GoodsNum = e.F_GoodsNum and e.F_ShopNum = '" + strShopID + "' "
                    + "group by a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum,e.F_Price, "
                    + "e.F_StockPrice,e.F_CostPrice ";
                myDs = myBase.GetDs(strSql);
                dtSource = ((System.Data.DataView)binSlaver.DataSource).Table;
                // Replaces every current line with the aggregated result.
                dtSource.Clear();
                foreach (System.Data.DataRow dr_s in myDs.Tables[0].Rows)
                {
                    dr = dtSource.NewRow();
                    dr["F_GoodsNum"] = dr_s["F_GoodsNum"];
                    dr["F_GoodsName"] = dr_s["F_GoodsName"];
                    dr["F_TypeGroup"] = dr_s["F_TypeGroup"];
                    dr["F_TypeName"] = dr_s["F_TypeName"];
                    dr["F_StyleName"] = dr_s["F_StyleName"];
                    dr["F_BrandName"] = dr_s["F_BrandName"];
                    dr["F_ColorName"] = dr_s["F_ColorName"];
                    dr["F_UnitName"] = dr_s["F_UnitName"];
                    dr["F_SizeName"] = dr_s["F_SizeName"];
                    dr["F_SizeNum"] = dr_s["F_SizeNum"];
                    dr["F_Qty"] = dr_s["F_Qty"];
                    dr["F_Price"] = dr_s["F_Price"];
                    dr["F_CostPrice"] = dr_s["F_CostPrice"];
                    dr["F_StockPrice"] = dr_s["F_StockPrice"];
                    dtSource.Rows.Add(dr);
                }
                objSr.Close();
                objSr.Dispose();
            }
            finally
            {
                if (objSr != null)
                    objSr.Dispose();
                ShowCheckBarNo();
                myWait.Dispose();
            }

        }

        /// <summary>
        /// Imports comma-separated barcode and quantity pairs into t_CheckTmp without a storage
        /// number, then rebuilds the grid with the shared aggregation query. Duplicate barcodes add
        /// their quantities. A line without a second field, or with a quantity that cannot be
        /// parsed, throws and ends the loop, after which the finally block still reports unmatched
        /// codes.
        /// </summary>
        private void ImportDataD()
        {
            string strFileName, strShopID, strSql, strText,dBarCode;
            decimal dQty = 0;
            binMaster.EndEdit();
            POS.ReportClass.WaitFrm myWait;
            Class.Base myBase;
            StreamReader objSr = null;
            string[] strLine;
            System.Data.DataSet myDs;
            System.Data.DataTable dtSource;
            System.Data.DataRow dr;

            if (lupStorage.Text.ToString().Length == 0)
            {
                POS.Class.BaseClass.YcMsg("仓库不能为空！");
                lupStorage.Focus();
                return;
            }

            if (OpenDialog.ShowDialog() != DialogResult.OK)
                return;

            myWait = new POS.ReportClass.WaitFrm();
            myWait.Show();
            myWait.labInfo.Text = "正在导入盘点机数据，请稍候......";
            myWait.Update();

            try
            {
                strFileName = OpenDialog.FileName;
                myBase = new Base();

                if (myBase.ExecuteSQL("delete from t_CheckTmp") != 0)
                    return;
                objSr = File.OpenText(strFileName);
                while (!objSr.EndOfStream)
                {
                    strText = objSr.ReadLine();
                    strLine = strText.Split(',');
                    dBarCode = SqlValue(strLine[0].ToString().Trim());
                    dQty = Convert.ToDecimal(strLine[1].ToString().Trim());
                    // The decimal quantity is written as unquoted text, so a line "X,2.5" inserts
                    // 2.5 for code X.
                    myBase.ExecuteSQL("insert into t_CheckTmp(F_Entry,F_Num) values('" + dBarCode + "'," + dQty.ToString() + ")");
                }
                strShopID = SqlValue(lupShop.EditValue.ToString());
                // Same 12/13-character matching choice as the other imports.
                if (!checkBox1.Checked)
                    strSql = "select a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum, "
                    + "sum(c.F_Num) as F_Qty,e.F_Price,e.F_StockPrice,e.F_CostPrice "
                    + "from v_tGoods a "
                    + "inner join t_GoodsDetail b on a.F_GoodsNum = b.F_GoodsNum "
                    + "inner join t_CheckTmp c on (case len(b.F_Entry) when 13 then left(b.F_Entry,12) else b.F_Entry end) = (case len(c.F_Entry) when 13 then left(c.F_Entry,12) else c.F_Entry end) "
                    + "inner join t_Size d on b.F_SizeNum = d.F_SizeNum "
                    + "inner join t_GoodsPrice e on a.F_GoodsNum = e.F_GoodsNum and e.F_ShopNum ='" + strShopID + "' "
                    + "group by a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum,e.F_Price, "
                    + "e.F_StockPrice,e.F_CostPrice ";
                else
                    strSql = "select a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum, "
                    + "sum(c.F_Num) as F_Qty,e.F_Price,e.F_StockPrice,e.F_CostPrice "
                    + "from v_tGoods a "
                    + "inner join t_GoodsDetail b on a.F_GoodsNum = b.F_GoodsNum "
                    + "inner join t_CheckTmp c on b.F_Entry=c.F_Entry "
                    + "inner join t_Size d on b.F_SizeNum = d.F_SizeNum "
                    + "inner join t_GoodsPrice e on a.F_GoodsNum = e.F_GoodsNum and e.F_ShopNum = '" + strShopID + "' "
                    + "group by a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum,e.F_Price, "
                    + "e.F_StockPrice,e.F_CostPrice ";
                myDs = myBase.GetDs(strSql);
                dtSource = ((System.Data.DataView)binSlaver.DataSource).Table;
                // The grid table is cleared, so the file replaces the bill's lines.
                dtSource.Clear();
                foreach (System.Data.DataRow dr_s in myDs.Tables[0].Rows)
                {
                    dr = dtSource.NewRow();
                    dr["F_GoodsNum"] = dr_s["F_GoodsNum"];
                    dr["F_GoodsName"] = dr_s["F_GoodsName"];
                    dr["F_TypeGroup"] = dr_s["F_TypeGroup"];
                    dr["F_TypeName"] = dr_s["F_TypeName"];
                    dr["F_StyleName"] = dr_s["F_StyleName"];
                    dr["F_BrandName"] = dr_s["F_BrandName"];
                    dr["F_ColorName"] = dr_s["F_ColorName"];
                    dr["F_UnitName"] = dr_s["F_UnitName"];
                    dr["F_SizeName"] = dr_s["F_SizeName"];
                    dr["F_SizeNum"] = dr_s["F_SizeNum"];
                    dr["F_Qty"] = dr_s["F_Qty"];
                    dr["F_Price"] = dr_s["F_Price"];
                    dr["F_CostPrice"] = dr_s["F_CostPrice"];
                    dr["F_StockPrice"] = dr_s["F_StockPrice"];
                    dtSource.Rows.Add(dr);
                }
                objSr.Close();
                objSr.Dispose();
            }
            finally
            {
                if (objSr != null)
                    objSr.Dispose();
                ShowCheckBarNo();
                myWait.Dispose();
            }

        }


        /// <summary>
        /// Imports comma-separated lines but reads only the first field as a barcode, counting each
        /// line as 1. Extra fields are ignored, and a line without a comma is taken whole. The grid
        /// is then rebuilt with the shared aggregation query, and unmatched codes are shown
        /// afterwards.
        /// </summary>
        private void ImportDataE()
        {
            binMaster.EndEdit();
            string strFileName, strShopID, strSql, strText,dBarCode;
            POS.ReportClass.WaitFrm myWait;
            Class.Base myBase;
            StreamReader objSr = null;
            string[] strLine;
            System.Data.DataSet myDs;
            System.Data.DataTable dtSource;
            System.Data.DataRow dr;

            if (lupStorage.Text.ToString().Length == 0)
            {
                POS.Class.BaseClass.YcMsg("仓库不能为空！");
                lupStorage.Focus();
                return;
            }

            if (OpenDialog.ShowDialog() != DialogResult.OK)
                return;

            myWait = new POS.ReportClass.WaitFrm();
            myWait.Show();
            myWait.labInfo.Text = "正在导入盘点机数据，请稍候......";
            myWait.Update();

            try
            {
                strFileName = OpenDialog.FileName;
                myBase = new Base();

                if (myBase.ExecuteSQL("delete from t_CheckTmp") != 0)
                    return;
                objSr = File.OpenText(strFileName);
                while (!objSr.EndOfStream)
                {
                    strText = objSr.ReadLine();
                    strLine = strText.Split(',');
                    dBarCode = SqlValue(strLine[0].ToString().Trim());
                    // Each line adds one unit, so three lines with the same code sum to a quantity
                    // of 3.
                    myBase.ExecuteSQL("insert into t_CheckTmp(F_Entry,F_Num) values('" + dBarCode + "',1)");
                }
                strShopID = SqlValue(lupShop.EditValue.ToString());
                // Same matching choice as the other imports, driven by checkBox1.
                if (!checkBox1.Checked)
                    strSql = "select a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum, "
                    + "sum(c.F_Num) as F_Qty,e.F_Price,e.F_StockPrice,e.F_CostPrice "
                    + "from v_tGoods a "
                    + "inner join t_GoodsDetail b on a.F_GoodsNum = b.F_GoodsNum "
                    + "inner join t_CheckTmp c on (case len(b.F_Entry) when 13 then left(b.F_Entry,12) else b.F_Entry end) = (case len(c.F_Entry) when 13 then left(c.F_Entry,12) else c.F_Entry end) "
                    + "inner join t_Size d on b.F_SizeNum = d.F_SizeNum "
                    + "inner join t_GoodsPrice e on a.F_GoodsNum = e.F_GoodsNum and e.F_ShopNum ='" + strShopID + "' "
                    + "group by a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum,e.F_Price, "
                    + "e.F_StockPrice,e.F_CostPrice ";
                else
                    strSql = "select a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum, "
                    + "sum(c.F_Num) as F_Qty,e.F_Price,e.F_StockPrice,e.F_CostPrice "
                    + "from v_tGoods a "
                    + "inner join t_GoodsDetail b on a.F_GoodsNum = b.F_GoodsNum "
                    + "inner join t_CheckTmp c on b.F_Entry=c.F_Entry "
                    + "inner join t_Size d on b.F_SizeNum = d.F_SizeNum "
                    + "inner join t_GoodsPrice e on a.F_GoodsNum = e.F_GoodsNum and e.F_ShopNum = '" + strShopID + "' "
                    + "group by a.F_GoodsNum,a.F_GoodsName,a.F_TypeGroup,a.F_TypeName,a.F_StyleName,a.F_BrandName, "
                    + "a.F_ColorName,a.F_UnitName,d.F_SizeName,b.F_SizeNum,a.F_BrandNum,a.F_TypeGroupNum, "
                    + "a.F_TypeNum,a.F_StyleNum,a.F_ColorNum,a.F_UnitNum,a.F_SizeGroupNum,e.F_Price, "
                    + "e.F_StockPrice,e.F_CostPrice ";
                myDs = myBase.GetDs(strSql);
                dtSource = ((System.Data.DataView)binSlaver.DataSource).Table;
                // Existing lines are discarded before the aggregated rows are added.
                dtSource.Clear();
                foreach (System.Data.DataRow dr_s in myDs.Tables[0].Rows)
                {
                    dr = dtSource.NewRow();
                    dr["F_GoodsNum"] = dr_s["F_GoodsNum"];
                    dr["F_GoodsName"] = dr_s["F_GoodsName"];
                    dr["F_TypeGroup"] = dr_s["F_TypeGroup"];
                    dr["F_TypeName"] = dr_s["F_TypeName"];
                    dr["F_StyleName"] = dr_s["F_StyleName"];
                    dr["F_BrandName"] = dr_s["F_BrandName"];
                    dr["F_ColorName"] = dr_s["F_ColorName"];
                    dr["F_UnitName"] = dr_s["F_UnitName"];
                    dr["F_SizeName"] = dr_s["F_SizeName"];
                    dr["F_SizeNum"] = dr_s["F_SizeNum"];
                    dr["F_Qty"] = dr_s["F_Qty"];
                    dr["F_Price"] = dr_s["F_Price"];
                    dr["F_CostPrice"] = dr_s["F_CostPrice"];
                    dr["F_StockPrice"] = dr_s["F_StockPrice"];
                    dtSource.Rows.Add(dr);
                }
                objSr.Close();
                objSr.Dispose();
            }
            finally
            {
                if (objSr != null)
                    objSr.Dispose();
                ShowCheckBarNo();
                myWait.Dispose();
            }

        }


        /// <summary>
        /// 显示无的盘点条码
        /// </summary>
        private void ShowCheckBarNo()
        {
            // Lists scanned codes from t_CheckTmp, with quantities summed per code, that match no
            // goods detail priced for the current shop. Matching follows the import rule:
            // unchecked cuts 13-character codes to 12 on both sides, checked compares exactly. A
            // null entry on the goods side is turned into '' because a NULL inside NOT IN makes
            // the test unknown for every row, which would hide all codes.
            string strShopID = SqlValue(lupShop.EditValue.ToString());
            string strSql;
            if (!checkBox1.Checked)
                strSql = " SELECT b.F_Entry, b.F_Num "
                + " FROM (select F_Entry, sum(F_Num) as F_Num from t_CheckTmp group by F_Entry) b "
                + " Where (case len(b.F_Entry) when 13 then left(b.F_Entry,12) else b.F_Entry end)"
                + " not in (select (case len(a.F_Entry) when 13 then left(a.F_Entry,12) else isnull(a.F_Entry,'') end) F_Entry from t_GoodsDetail a"
                + " inner join t_GoodsPrice c on a.F_GoodsNum = c.F_GoodsNum and c.F_ShopNum='" + strShopID + "')";
            else
                strSql = " SELECT b.F_Entry, b.F_Num "
                + " FROM (select F_Entry, sum(F_Num) as F_Num from t_CheckTmp group by F_Entry) b "
                + " Where b.F_Entry not in (select isnull(a.F_Entry,'') F_Entry from t_GoodsDetail a"
                + " inner join t_GoodsPrice c on a.F_GoodsNum = c.F_GoodsNum and c.F_ShopNum='" + strShopID + "') ";
            POS.Class.Base myBase = new Base();
            System.Data.DataSet myDs = myBase.GetDs(strSql);
            // The frmLostData dialog opens only when at least one unmatched code exists.
            if (myDs.Tables[0].Rows.Count > 0)
            {
                frmLostData myfrm;
                myfrm = new POS.frmLostData();
                myfrm.gcMain.DataSource = myDs.Tables[0].DefaultView;
                myfrm.ShowDialog();
                myfrm.Dispose();
            }
        }


        /// <summary>
        /// Opens the import menu at the mouse position. The same menu is also the button's context
        /// menu.
        /// </summary>
        private void sbImport_Click(object sender, EventArgs e)
        {
            Menu1.Show(Cursor.Position);
        }

        /// <summary>
        /// Runs the one-barcode-per-line import.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ImportDataA();
        }

        /// <summary>
        /// Runs the barcode and quantity import.
        /// </summary>
        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            ImportDataD();
        }

        /// <summary>
        /// Runs the code, barcode, quantity and optional date import.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            ImportDataB();
        }

        /// <summary>
        /// Runs the same comma-format import as the second menu item.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            ImportDataB();
        }

        /// <summary>
        /// Reloads the caller's count list through BindCheck when a caller was set.
        /// </summary>
        private void frmCheckInput_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (myComCheck != null)
                myComCheck.BindCheck();
        }

        #endregion

        /// <summary>
        /// After a Yes confirmation, sets F_Qty to 0 on every detail line while keeping the goods
        /// and sizes. AcceptChanges runs first, which removes lines already marked deleted so that
        /// only remaining rows are zeroed.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            if (POS.Class.BaseClass.YcMsgBox("你是否要把数量设定为零？") == DialogResult.No)
                return;
            System.Data.DataTable dtSource;
            dtSource = ((System.Data.DataView)binSlaver.DataSource).Table;
            dtSource.AcceptChanges();
            foreach (System.Data.DataRow dr in dtSource.Rows)
            {
                dr["F_Qty"] = 0;
            }

        }

        /// <summary>
        /// F1 opens the help form for this form's Name and disposes it after the modal dialog
        /// closes.
        /// </summary>
        private void frmCheckInput_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                POS.frmHelpMe myFrm;
                myFrm = new POS.frmHelpMe();
                myFrm.strName = this.Name;
                myFrm.ShowDialog();
                myFrm.Dispose();
            }
        }

        private void ToolStripMenuItem5_Click(object sender, EventArgs e)
        {
            ImportDataE();
        }

        #region "Dispose"
        /// <summary>
        /// Releases the components container when disposing, then lets the base form release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region  "设计器生成的代码"
        /// <summary>
        /// Builds the extra controls and places them inside the base panels, then wires the event
        /// handlers. lupShop is disabled, txtBillID is read-only, cbFlag only allows picking 1 to
        /// 4, and the file dialog lists only TXT files. Five menu items route to the import
        /// methods.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label3 = new System.Windows.Forms.Label();
            this.lupShop = new DevExpress.XtraEditors.LookUpEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.lupStorage = new DevExpress.XtraEditors.LookUpEdit();
            this.sbImport = new DevExpress.XtraEditors.SimpleButton();
            this.Menu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenDialog = new System.Windows.Forms.OpenFileDialog();
            this.label5 = new System.Windows.Forms.Label();
            this.cbFlag = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtRemark = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBillID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binSlaver)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBarCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupShop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupStorage.Properties)).BeginInit();
            this.Menu1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbFlag.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.txtRemark);
            this.panelControl1.Controls.Add(this.label1);
            this.panelControl1.Controls.Add(this.label6);
            this.panelControl1.Controls.Add(this.cbFlag);
            this.panelControl1.Controls.Add(this.label5);
            this.panelControl1.Controls.Add(this.lupStorage);
            this.panelControl1.Controls.Add(this.label4);
            this.panelControl1.Controls.Add(this.lupShop);
            this.panelControl1.Controls.Add(this.label3);
            this.panelControl1.Location = new System.Drawing.Point(0, 30);
            this.panelControl1.Size = new System.Drawing.Size(742, 111);
            this.panelControl1.Controls.SetChildIndex(this.lab2, 0);
            this.panelControl1.Controls.SetChildIndex(this.lab99, 0);
            this.panelControl1.Controls.SetChildIndex(this.label3, 0);
            this.panelControl1.Controls.SetChildIndex(this.lupShop, 0);
            this.panelControl1.Controls.SetChildIndex(this.txtBillID, 0);
            this.panelControl1.Controls.SetChildIndex(this.deDate, 0);
            this.panelControl1.Controls.SetChildIndex(this.label4, 0);
            this.panelControl1.Controls.SetChildIndex(this.lupStorage, 0);
            this.panelControl1.Controls.SetChildIndex(this.label5, 0);
            this.panelControl1.Controls.SetChildIndex(this.cbFlag, 0);
            this.panelControl1.Controls.SetChildIndex(this.label6, 0);
            this.panelControl1.Controls.SetChildIndex(this.label1, 0);
            this.panelControl1.Controls.SetChildIndex(this.txtRemark, 0);
            // 
            // deDate
            // 
            this.deDate.EditValue = null;
            // 
            // txtBillID
            // 
            this.txtBillID.Properties.ReadOnly = true;
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.simpleButton1);
            this.panelControl2.Controls.Add(this.sbImport);
            this.panelControl2.Controls.Add(this.checkBox1);
            this.panelControl2.Size = new System.Drawing.Size(742, 29);
            this.panelControl2.Controls.SetChildIndex(this.lbBarCode, 0);
            this.panelControl2.Controls.SetChildIndex(this.checkBox1, 0);
            this.panelControl2.Controls.SetChildIndex(this.sbImport, 0);
            this.panelControl2.Controls.SetChildIndex(this.txtBarCode, 0);
            this.panelControl2.Controls.SetChildIndex(this.spGoods, 0);
            this.panelControl2.Controls.SetChildIndex(this.simpleButton1, 0);
            // 
            // spGoods
            // 
            this.spGoods.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spGoods.Appearance.Options.UseFont = true;
            this.spGoods.Click += new System.EventHandler(this.spGoods_Click);
            // 
            // txtBarCode
            // 
            this.txtBarCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarCode_KeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "店铺:";
            // 
            // lupShop
            // 
            this.lupShop.Enabled = false;
            this.lupShop.EnterMoveNextControl = true;
            this.lupShop.Location = new System.Drawing.Point(53, 44);
            this.lupShop.Name = "lupShop";
            this.lupShop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lupShop.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("F_ShopName", "", 40, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None)});
            this.lupShop.Properties.NullText = "";
            this.lupShop.Properties.ShowFooter = false;
            this.lupShop.Properties.ShowHeader = false;
            this.lupShop.Properties.ShowLines = false;
            this.lupShop.Size = new System.Drawing.Size(124, 21);
            this.lupShop.TabIndex = 6;
            this.lupShop.EditValueChanged += new System.EventHandler(this.lupShop_EditValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(196, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "仓库:";
            // 
            // lupStorage
            // 
            this.lupStorage.EnterMoveNextControl = true;
            this.lupStorage.Location = new System.Drawing.Point(237, 43);
            this.lupStorage.Name = "lupStorage";
            this.lupStorage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lupStorage.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("F_StorageName")});
            this.lupStorage.Properties.NullText = "";
            this.lupStorage.Properties.PopupWidth = 200;
            this.lupStorage.Properties.ShowFooter = false;
            this.lupStorage.Properties.ShowHeader = false;
            this.lupStorage.Properties.ShowLines = false;
            this.lupStorage.Size = new System.Drawing.Size(124, 21);
            this.lupStorage.TabIndex = 8;
            // 
            // sbImport
            // 
            this.sbImport.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sbImport.Appearance.Options.UseFont = true;
            this.sbImport.ContextMenuStrip = this.Menu1;
            this.sbImport.Location = new System.Drawing.Point(306, 3);
            this.sbImport.Name = "sbImport";
            this.sbImport.Size = new System.Drawing.Size(97, 23);
            this.sbImport.TabIndex = 3;
            this.sbImport.Text = "导入盘点机数据";
            this.sbImport.Click += new System.EventHandler(this.sbImport_Click);
            // 
            // Menu1
            // 
            this.Menu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.ToolStripMenuItem5});
            this.Menu1.Name = "Menu1";
            this.Menu1.Size = new System.Drawing.Size(161, 114);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItem1.Text = "导入盘点机A数据";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItem2.Text = "导入盘点机B数据";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItem3.Text = "导入盘点机C数据";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItem4.Text = "导入盘点机D数据";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // ToolStripMenuItem5
            // 
            this.ToolStripMenuItem5.Name = "ToolStripMenuItem5";
            this.ToolStripMenuItem5.Size = new System.Drawing.Size(160, 22);
            this.ToolStripMenuItem5.Text = "导入盘点机E数据";
            this.ToolStripMenuItem5.Click += new System.EventHandler(this.ToolStripMenuItem5_Click);
            // 
            // OpenDialog
            // 
            this.OpenDialog.DefaultExt = "TXT";
            this.OpenDialog.FileName = "openFileDialog1";
            this.OpenDialog.Filter = "TXT 文件|*.TXT";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(378, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "第";
            // 
            // cbFlag
            // 
            this.cbFlag.Location = new System.Drawing.Point(402, 44);
            this.cbFlag.Name = "cbFlag";
            this.cbFlag.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbFlag.Properties.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.cbFlag.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cbFlag.Size = new System.Drawing.Size(49, 21);
            this.cbFlag.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(457, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "次盘点";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.ForeColor = System.Drawing.Color.Blue;
            this.checkBox1.Location = new System.Drawing.Point(409, 8);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(84, 16);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = "没有校验位";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButton1.Appearance.Options.UseFont = true;
            this.simpleButton1.Location = new System.Drawing.Point(543, 3);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(97, 23);
            this.simpleButton1.TabIndex = 5;
            this.simpleButton1.Text = "数量设定为零";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "备注:";
            // 
            // txtRemark
            // 
            this.txtRemark.Location = new System.Drawing.Point(53, 77);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(398, 21);
            this.txtRemark.TabIndex = 13;
            // 
            // frmCheckInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(742, 489);
            this.Name = "frmCheckInput";
            this.Text = "盘点数据录入";
            this.Load += new System.EventHandler(this.frmCheck_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmCheckInput_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmCheckInput_KeyDown);
            this.Controls.SetChildIndex(this.panelControl2, 0);
            this.Controls.SetChildIndex(this.panelControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBillID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binSlaver)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBarCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupShop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupStorage.Properties)).EndInit();
            this.Menu1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbFlag.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }

}
