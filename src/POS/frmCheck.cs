/*
 * Runs a stock-count bill: one master row in t_Check and its detail rows in t_CheckDetail, edited
 * through the binMaster and binSlaver binding sources. BindData loads the master for psBill and
 * then calls EditBill, which loads the detail rows and attaches ColumnChanged so the difference
 * and money columns follow the counted quantity. Detail rows come from manual entry, barcode scans
 * and goods pickers, or are built in bulk by GenCheck, LostCheck and ReCheck. The bGen flag tells
 * BindData and NewBill to leave a generated bill in place. SaveBill checks the rows and then
 * replaces every stored detail row for the bill number, while CheckBill and UnCheckBill set F_Flag
 * in the database before setting it in the bound row.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using POS.Class;

namespace POS
{
    /// <summary>
    /// Relies on members that are not declared here, such as binMaster, binSlaver, gvBill, gcBill,
    /// psBill, bSaving and the base NewBill, SaveBill, CheckBill and UnCheckBill, and overrides the
    /// base hooks to give them stock-count behaviour.
    /// </summary>
    public class frmCheck : BaseClass.frmBill
    {
        private IContainer components = null;
        public bool pbFlag = false;
        /// <summary>
        /// Set to true by GenCheck once its master row exists. While it is true, BindData only
        /// makes the grid editable and does no reload, and NewBill returns 1 without touching
        /// anything, so a generated bill survives both calls. LostCheck and ReCheck clear it before
        /// they call NewBill so that a fresh bill really is created.
        /// </summary>
        public bool bGen = false;

        private Label label3;
        /// <summary>
        /// Guards the one-time setup of the header DataBindings and the shop lookup source.
        /// BindData can run more than once, and WinForms rejects a second binding to the same
        /// control property with an ArgumentException.
        /// </summary>
        private bool bBind = false;
        private DevExpress.XtraEditors.LookUpEdit lupShop;
        private Label label4;
        private DevExpress.XtraEditors.LookUpEdit lupStorage;
        private Label label5;
        private DevExpress.XtraEditors.TextEdit txtBatch;
        private Label label6;
        private DevExpress.XtraEditors.TextEdit txtRemark;
        private DevExpress.XtraEditors.SimpleButton sbLostCheck;
        private DevExpress.XtraEditors.SimpleButton sbReCheck;
        private DevExpress.XtraEditors.SimpleButton sbBarCode;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        public string strStorage = "";
        /// <summary>
        /// Used only by GenCheck, which writes it into the master remark as the ordinal of the
        /// count; it defaults to "1".
        /// </summary>
        public string strCheckNum = "1";

        public frmCheck()
        {
            InitializeComponent();
            // These bar items come from the base form and are hidden unless a subclass shows them,
            // so this form turns on un-audit, check report and import.
            this.btUnCheck.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            this.btnCheckReport.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            this.btnImport.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            this.panelControl1.SendToBack();
            this.panelControl2.SendToBack();

            // Table names stored in base fields. The SQL in this class names t_Check and
            // t_CheckDetail directly, so renaming a table means changing both places.
            sMaster = "t_Check";
            sSlaver = "t_CheckDetail";
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                  components.Dispose();
            }
                base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCheck));
            this.label3 = new System.Windows.Forms.Label();
            this.lupShop = new DevExpress.XtraEditors.LookUpEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.lupStorage = new DevExpress.XtraEditors.LookUpEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.txtBatch = new DevExpress.XtraEditors.TextEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.txtRemark = new DevExpress.XtraEditors.TextEdit();
            this.sbLostCheck = new DevExpress.XtraEditors.SimpleButton();
            this.sbReCheck = new DevExpress.XtraEditors.SimpleButton();
            this.sbBarCode = new DevExpress.XtraEditors.SimpleButton();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBillID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binSlaver)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBarCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupShop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupStorage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBatch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemark.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(243)))), ((int)(((byte)(249)))));
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.Controls.Add(this.txtRemark);
            this.panelControl1.Controls.Add(this.label6);
            this.panelControl1.Controls.Add(this.txtBatch);
            this.panelControl1.Controls.Add(this.label5);
            this.panelControl1.Controls.Add(this.lupStorage);
            this.panelControl1.Controls.Add(this.label4);
            this.panelControl1.Controls.Add(this.lupShop);
            this.panelControl1.Controls.Add(this.label3);
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.LookAndFeel.UseWindowsXPTheme = true;
            this.panelControl1.Location = new System.Drawing.Point(10, 26);
            this.panelControl1.Size = new System.Drawing.Size(772, 107);
            this.panelControl1.Controls.SetChildIndex(this.LbTitle, 0);
            this.panelControl1.Controls.SetChildIndex(this.lab2, 0);
            this.panelControl1.Controls.SetChildIndex(this.lab99, 0);
            this.panelControl1.Controls.SetChildIndex(this.label3, 0);
            this.panelControl1.Controls.SetChildIndex(this.lupShop, 0);
            this.panelControl1.Controls.SetChildIndex(this.txtBillID, 0);
            this.panelControl1.Controls.SetChildIndex(this.deDate, 0);
            this.panelControl1.Controls.SetChildIndex(this.label4, 0);
            this.panelControl1.Controls.SetChildIndex(this.lupStorage, 0);
            this.panelControl1.Controls.SetChildIndex(this.label5, 0);
            this.panelControl1.Controls.SetChildIndex(this.txtBatch, 0);
            this.panelControl1.Controls.SetChildIndex(this.label6, 0);
            this.panelControl1.Controls.SetChildIndex(this.txtRemark, 0);
            // 
            // deDate
            // 
            this.deDate.EditValue = null;
            this.deDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // txtBillID
            // 
            this.txtBillID.Properties.ReadOnly = true;
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.simpleButton1);
            this.panelControl2.Controls.Add(this.sbBarCode);
            this.panelControl2.Location = new System.Drawing.Point(10, 438);
            this.panelControl2.Size = new System.Drawing.Size(772, 29);
            this.panelControl2.Controls.SetChildIndex(this.lbBarCode, 0);
            this.panelControl2.Controls.SetChildIndex(this.sbBarCode, 0);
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
            // lbBarCode
            // 
            this.lbBarCode.Location = new System.Drawing.Point(16, 7);
            // 
            // LbTitle
            // 
            this.LbTitle.Size = new System.Drawing.Size(101, 24);
            this.LbTitle.Text = "frmBill";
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
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("F_StorageName", "F_StorageName", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None)});
            this.lupStorage.Properties.NullText = "";
            this.lupStorage.Properties.PopupWidth = 200;
            this.lupStorage.Properties.ShowFooter = false;
            this.lupStorage.Properties.ShowHeader = false;
            this.lupStorage.Properties.ShowLines = false;
            this.lupStorage.Size = new System.Drawing.Size(124, 21);
            this.lupStorage.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(378, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "批次:";
            // 
            // txtBatch
            // 
            this.txtBatch.EnterMoveNextControl = true;
            this.txtBatch.Location = new System.Drawing.Point(420, 44);
            this.txtBatch.Name = "txtBatch";
            this.txtBatch.Size = new System.Drawing.Size(84, 21);
            this.txtBatch.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "备注:";
            // 
            // txtRemark
            // 
            this.txtRemark.EnterMoveNextControl = true;
            this.txtRemark.Location = new System.Drawing.Point(53, 75);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(451, 21);
            this.txtRemark.TabIndex = 12;
            // 
            // sbLostCheck
            // 
            this.sbLostCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sbLostCheck.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sbLostCheck.Appearance.Options.UseFont = true;
            this.sbLostCheck.Location = new System.Drawing.Point(668, 2);
            this.sbLostCheck.Name = "sbLostCheck";
            this.sbLostCheck.Size = new System.Drawing.Size(49, 20);
            this.sbLostCheck.TabIndex = 11;
            this.sbLostCheck.Text = "漏盘";
            this.sbLostCheck.Click += new System.EventHandler(this.sbLostCheck_Click);
            // 
            // sbReCheck
            // 
            this.sbReCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sbReCheck.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sbReCheck.Appearance.Options.UseFont = true;
            this.sbReCheck.Location = new System.Drawing.Point(724, 2);
            this.sbReCheck.Name = "sbReCheck";
            this.sbReCheck.Size = new System.Drawing.Size(49, 20);
            this.sbReCheck.TabIndex = 12;
            this.sbReCheck.Text = "复盘";
            this.sbReCheck.Click += new System.EventHandler(this.sbReCheck_Click);
            // 
            // sbBarCode
            // 
            this.sbBarCode.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sbBarCode.Appearance.Options.UseFont = true;
            this.sbBarCode.Location = new System.Drawing.Point(270, 3);
            this.sbBarCode.Name = "sbBarCode";
            this.sbBarCode.Size = new System.Drawing.Size(75, 23);
            this.sbBarCode.TabIndex = 3;
            this.sbBarCode.Text = "货品条码";
            this.sbBarCode.Click += new System.EventHandler(this.sbBarCode_Click);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "盈亏表";
            this.barButtonItem1.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem1.Glyph")));
            this.barButtonItem1.Id = 15;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "盈亏表";
            this.barButtonItem2.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem2.Glyph")));
            this.barButtonItem2.Id = 15;
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButton1.Appearance.Options.UseFont = true;
            this.simpleButton1.Location = new System.Drawing.Point(531, 3);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(97, 23);
            this.simpleButton1.TabIndex = 6;
            this.simpleButton1.Text = "实盘数设为零";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // frmCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(792, 489);
            this.Controls.Add(this.sbReCheck);
            this.Controls.Add(this.sbLostCheck);
            this.Name = "frmCheck";
            this.Text = "盘点单";
            this.Load += new System.EventHandler(this.frmCheck_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmCheck_KeyDown);
            this.Controls.SetChildIndex(this.panelControl2, 0);
            this.Controls.SetChildIndex(this.panelControl1, 0);
            this.Controls.SetChildIndex(this.sbLostCheck, 0);
            this.Controls.SetChildIndex(this.sbReCheck, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deDate.Properties.VistaTimeProperties)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.txtBatch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemark.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string. For example, A'B becomes A''B, and the query text stays
        /// balanced.
        /// </summary>
        private static string SqlText(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        /// <summary>
        /// Called at the end of frmCheck_Load. It first applies the grid rights for this form. The
        /// F11 and F12 right codes then decide whether the book-quantity and difference columns are
        /// shown. The money column is forced hidden whenever the difference column is hidden,
        /// because money is derived from the difference. It is never forced visible here. Each
        /// column is null-checked because the grid may not contain it.
        /// </summary>
        protected override void SetCostPrice()
        {
            Base.SetGridRight(gvBill, "frmCheck");
            SysClass SysC = new SysClass();

            if (gvBill.Columns.ColumnByFieldName("F_ComputerQty") != null)
                gvBill.Columns.ColumnByFieldName("F_ComputerQty").Visible = SysC.GetRight(SysVar.sUID, "F11");

            if (gvBill.Columns.ColumnByFieldName("F_OddQty") != null)
                gvBill.Columns.ColumnByFieldName("F_OddQty").Visible = SysC.GetRight(SysVar.sUID, "F12");

            if (gvBill.Columns.ColumnByFieldName("F_Money") != null && gvBill.Columns.ColumnByFieldName("F_OddQty") != null)
            {
                if (!gvBill.Columns.ColumnByFieldName("F_OddQty").Visible)
                    gvBill.Columns.ColumnByFieldName("F_Money").Visible = false;
            }
        }

        //显示利润表
        protected override void ProfitReport()
        {
            // Opens the profit report for the bill number in the header as a modal dialog and
            // disposes it when the dialog closes.
            POS.frmProfitReport frmReport = new POS.frmProfitReport();
            frmReport.strBill = txtBillID.Text;
            frmReport.ShowDialog();
            frmReport.Dispose();
        }

        //漏盘
        private void LostCheck()
        {
            // The dialog receives the shop, the storage and the bill number from the header
            // editors. Both lookups must hold a value, because ToString is called on their
            // EditValue.
            POS.frmLostCheck frmLostCheck = new POS.frmLostCheck();
            frmLostCheck.strShop = lupShop.EditValue.ToString();
            frmLostCheck.strStorageNum = lupStorage.EditValue.ToString();
            frmLostCheck.strBill = txtBillID.Text;
            // Must be cleared before NewBill, which does nothing while bGen is true.
            bGen = false;
            if (frmLostCheck.ShowDialog() == DialogResult.OK)
            {
                NewBill();
                // NewMaster does not set a storage on the new master row, so the storage chosen in
                // the dialog is written back to the bound lookup.
                lupStorage.EditValue = frmLostCheck.strStorageNum;

                DataTable dtSource = ((DataView)frmLostCheck.gcReport.DataSource).Table;
                // Drops the blank detail row that NewBill adds, so the new bill holds only the
                // copied rows.
                binSlaver.RemoveCurrent();

                // Walks the rows as the dialog's grid presents them, using grid row handles 0 to
                // RowCount-1, and adds one detail row per grid row.
                for (int i=0; i < frmLostCheck.gvReport.RowCount; i++)
                {
                    DataRow row1 = frmLostCheck.gvReport.GetDataRow(i);
                    
                    DataRow row = ((DataRowView)binSlaver.AddNew()).Row;
                    row["F_GoodsNum"] = row1["F_GoodsNum"];
                    row["F_GoodsName"] = row1["F_GoodsName"];
                    row["F_BrandName"] = row1["F_BrandName"];
                    row["F_TypeGroup"] = row1["F_TypeGroup"];
                    row["F_TypeName"] = row1["F_TypeName"];
                    row["F_StyleName"] = row1["F_StyleName"];
                    row["F_ColorName"] = row1["F_ColorName"];
                    row["F_UnitName"] = row1["F_UnitName"];
                    row["F_SizeName"] = row1["F_SizeName"];
                    row["F_SizeNum"] = row1["F_SizeNum"];
                    row["F_Price"] = row1["F_Price"];
                    row["F_CostPrice"] = row1["F_CostPrice"];
                    // A missing F_Num becomes 0 for both quantities. Otherwise both quantities
                    // take F_Num, so every copied row starts with a difference of zero. For
                    // example, F_Num 5 gives book 5, counted 5 and difference 0, and the user then
                    // edits the counted quantity.
                    if (row1["F_Num"] == System.DBNull.Value)
                    {
                        row["F_ComputerQty"] = 0;
                        row["F_CheckQty"] = 0;
                    }
                    else
                    {
                        row["F_ComputerQty"] = row1["F_Num"];
                        row["F_CheckQty"] = row1["F_Num"];
                    }
                    row["F_OddQty"] = System.Convert.ToDecimal(row["F_CheckQty"]) - System.Convert.ToDecimal(row["F_ComputerQty"]);
                }
            }
            frmLostCheck.Dispose();
        }
        
        //复盘
        private void ReCheck()
        {
            // Captured before NewBill, because NewBill replaces the master row that lupStorage is
            // bound to, and the value must be put back afterwards.
            string  strStorage = lupStorage.EditValue.ToString();
            POS.frmReCheck frmReCheck = new POS.frmReCheck();
            frmReCheck.strBill = txtBillID.Text;
            DataRow row1 = ((DataRowView)binMaster.Current).Row;
            // A recount is only allowed from an audited bill. On refusal the dialog is disposed
            // before returning, because it was created before this check.
            if (!System.Convert.ToBoolean(row1["F_Flag"]))
            {
                POS.Class.BaseClass.YcErrMsg("本单还未审核,请审核后再执行此操作！");
                frmReCheck.Dispose();
                return;
            }

            bGen = false;
            if (frmReCheck.ShowDialog() == DialogResult.OK)
            {
                NewBill();
                lupStorage.EditValue = strStorage;

                DataTable dtSource = ((DataView)frmReCheck.gcReport.DataSource).Table;
                binSlaver.RemoveCurrent();

                // Unlike LostCheck, this reads every row of the dialog's underlying table and not
                // the grid's view of it.
                foreach (DataRow row in dtSource.Rows)
                {
                    DataRow row2 = ((DataRowView)binSlaver.AddNew()).Row;
                    row2["F_GoodsNum"] = row["F_GoodsNum"];
                    row2["F_GoodsName"] = row["F_GoodsName"];
                    row2["F_BrandName"] = row["F_BrandName"];
                    row2["F_TypeGroup"] = row["F_TypeGroup"];
                    row2["F_TypeName"] = row["F_TypeName"];
                    row2["F_StyleName"] = row["F_StyleName"];
                    row2["F_ColorName"] = row["F_ColorName"];
                    row2["F_UnitName"] = row["F_UnitName"];
                    row2["F_SizeName"] = row["F_SizeName"];
                    row2["F_SizeNum"] = row["F_SizeNum"];
                    row2["F_Price"] = row["F_Price"];
                    row2["F_CostPrice"] = row["F_CostPrice"];

                    // A missing F_CheckQty gives zero for both quantities. Otherwise the book
                    // quantity comes from F_StorageNum and the counted quantity from F_CheckQty.
                    // For example, 10 and 8 give a difference of -2.
                    if (row["F_CheckQty"] == System.DBNull.Value)
                    {
                        row2["F_ComputerQty"] = 0;
                        row2["F_CheckQty"] = 0;
                    }
                    else
                    {
                        row2["F_ComputerQty"] = row["F_StorageNum"];
                        row2["F_CheckQty"] = row["F_CheckQty"];
                    }
                    row2["F_OddQty"] = System.Convert.ToDecimal(row2["F_CheckQty"]) - System.Convert.ToDecimal(row2["F_ComputerQty"]);
                }
            }
            frmReCheck.Dispose();
        }


        /// <summary>
        /// Builds a whole bill from outside data. BindData runs first, while bGen is still whatever
        /// it was, and then NewMaster appends a master row that takes the given storage and a
        /// remark built from strCheckNum. bGen is set only after that, so later BindData and
        /// NewBill calls keep this bill. dtSource rows carry F_Num as the book quantity and F_Qty
        /// as the counted quantity; both must be non-null, because Convert.ToDecimal throws
        /// InvalidCastException on DBNull.
        /// </summary>
        public void GenCheck(DataTable dtSource, DataSet dsNoCheck, string strStorageNum)
        {
            BindData();
            NewMaster();
            DataRow row = ((DataRowView)binMaster.Current).Row;
            row["F_StorageNum"] = strStorageNum;
            row["F_Remark"] = "第" + strCheckNum + "次盘点";
            
            bGen = true;

            foreach (DataRow row1 in dtSource.Rows)
            {
                DataRow row2 = ((DataRowView)binSlaver.AddNew()).Row;
                row2["F_GoodsNum"] = row1["F_GoodsNum"];
                row2["F_SizeNum"] = row1["F_SizeNum"];
                row2["F_SizeName"] = row1["F_SizeName"];
                row2["F_BrandName"] = row1["F_BrandName"];
                row2["F_TypeGroup"] = row1["F_TypeGroup"];
                row2["F_TypeName"] = row1["F_TypeName"];
                row2["F_StyleName"] = row1["F_StyleName"];
                row2["F_ColorName"] = row1["F_ColorName"];
                row2["F_UnitName"] = row1["F_UnitName"];
                row2["F_Price"] = row1["F_Price"];
                row2["F_CostPrice"] = row1["F_CostPrice"];
                row2["F_ComputerQty"] = row1["F_Num"];
                row2["F_CheckQty"] = row1["F_Qty"];
                // The difference is counted minus book. For example, F_Qty 10 and F_Num 12 give
                // -2.
                row2["F_OddQty"] = System.Convert.ToDecimal(row1["F_Qty"]) - System.Convert.ToDecimal(row1["F_Num"]);
            }

            // The second source is optional. With a null DataSet or one with no tables, the bill
            // holds only the counted rows.
            if (dsNoCheck == null) return;
            if (dsNoCheck.Tables.Count == 0) return;
            DataTable dt = dsNoCheck.Tables[0];

            // Rows from the first table of dsNoCheck were not counted, so each gets a counted
            // quantity of 0 and a difference equal to the negated book quantity. For example,
            // F_Num 3 gives -3.
            foreach (DataRow row1 in dt.Rows)
            {
                DataRow row2 = ((DataRowView)binSlaver.AddNew()).Row;
                row2["F_GoodsNum"] = row1["F_GoodsNum"];
                row2["F_SizeNum"] = row1["F_SizeNum"];
                row2["F_SizeName"] = row1["F_SizeName"];
                row2["F_BrandName"] = row1["F_BrandName"];
                row2["F_TypeGroup"] = row1["F_TypeGroup"];
                row2["F_TypeName"] = row1["F_TypeName"];
                row2["F_StyleName"] = row1["F_StyleName"];
                row2["F_ColorName"] = row1["F_ColorName"];
                row2["F_UnitName"] = row1["F_UnitName"];
                row2["F_Price"] = row1["F_Price"];
                row2["F_CostPrice"] = row1["F_CostPrice"];
                row2["F_ComputerQty"] = row1["F_Num"];
                row2["F_CheckQty"] = 0;
                row2["F_OddQty"] = 0-System.Convert.ToDecimal(row1["F_Num"]);
            }
        }

        /// <summary>
        /// Resolves a size for the current detail row. The size picker is loaded for the row's
        /// goods, the chosen storage and the row's size group. If the typed text matches a size
        /// name from the first row onward, that size and its stock quantity are taken without
        /// showing a dialog. Otherwise the picker is shown. OK with at least one row takes the
        /// focused size, and cancel clears the size to empty strings, which SaveBill rejects. It
        /// always returns 1.
        /// </summary>
        protected override int SetSize(string sSize)
        {
            POS.frmSelSize frmSize = new POS.frmSelSize();
            DataRow row = ((DataRowView)binSlaver.Current).Row;
            frmSize.sGoodsNum = row["F_GoodsNum"].ToString();
            frmSize.sStorageNum = lupStorage.EditValue.ToString();
            frmSize.sSizeGroup = row["F_SizeGroupNum"].ToString();
            frmSize.DataBind();

            int RowHandle = frmSize.gvSize.LocateByDisplayText(0, frmSize.gvSize.Columns.ColumnByFieldName("F_SizeName"), sSize);
            if (RowHandle >= 0)
            {
                DataRow row1 = frmSize.gvSize.GetDataRow(RowHandle);
                row.BeginEdit();
                row["F_SizeNum"] = row1["F_SizeNum"];
                row["F_SizeName"] = row1["F_SizeName"];
                row["F_ComputerQty"] = row1["F_Num"];
                row.EndEdit();
            }
            else
            {
                if (frmSize.ShowDialog() == DialogResult.OK)
                {
                    if (frmSize.gvSize.RowCount > 0)
                    {
                        row.BeginEdit();
                        row["F_SizeNum"] = frmSize.gvSize.GetRowCellValue(frmSize.gvSize.FocusedRowHandle, "F_SizeNum");
                        row["F_SizeName"] = frmSize.gvSize.GetRowCellValue(frmSize.gvSize.FocusedRowHandle, "F_SizeName");
                        row["F_ComputerQty"] = frmSize.gvSize.GetRowCellValue(frmSize.gvSize.FocusedRowHandle, "F_Num");
                        // This provisional difference assumes nothing has been counted yet. The
                        // self-assignment of F_CheckQty below recomputes it.
                        row["F_OddQty"] = -(System.Convert.ToDecimal(row["F_ComputerQty"].ToString()));
                        row.EndEdit();
                    }
                }
                else
                {
                    row.BeginEdit();
                    row["F_SizeNum"] = "";
                    row["F_SizeName"] = "";
                    row.EndEdit();
                }
            }
            // Assigning F_CheckQty to itself raises the detail table's ColumnChanged event.
            // ColumnChanged then recomputes F_OddQty and F_Money from the F_ComputerQty just set
            // for the new size.
            row["F_CheckQty"] = row["F_CheckQty"];
            frmSize.Dispose();
            return 1;
        }

        /// <summary>
        /// Goods lookup for a typed style, and a storage must be chosen first. Without one, the
        /// style on the current row is cleared, focus moves to the storage lookup and -1 is
        /// returned. Otherwise the finder works directly on binSlaver. A single match is applied
        /// through SetRow without a dialog, and several matches show the dialog so the user can
        /// pick.
        /// </summary>
        protected override int SetGoods(string sStyle)
        {
            if (lupStorage.EditValue.ToString().Length == 0)
            {
                POS.Class.BaseClass.YcMsg("请先选择盘点仓！！");
                DataRow row = ((DataRowView)binSlaver.Current).Row;
                row["F_StyleName"] = System.DBNull.Value;
                row.EndEdit();
                lupStorage.Focus();
                return -1;
            }
            POS.frmFindGoods frm = new POS.frmFindGoods();
            frm.binSlaver = binSlaver;
            frm.intFlag = 0;
            frm.BindData(sStyle);
            if (frm.binSource.Count == 1)
                frm.SetRow();
            else
                frm.ShowDialog();
            frm.Dispose();
            return 1;
        }

        /// <summary>
        /// On a generated bill, nothing is reloaded and the grid is only made editable. Otherwise
        /// the master is loaded for psBill, EditBill loads its details, and on the first call only
        /// the header editors are bound and the shop list is loaded.
        /// </summary>
        protected override void BindData()
        {
            if (bGen)
            {
                gvBill.OptionsBehavior.Editable = true;
                return;
            }
            
            string strSql;
            Base clsBase = new Base();

            strSql = "select * from t_Check where F_BillNum = '" + SqlText(psBill) + "'";
            DataSet ds = clsBase.GetDs(strSql);
            binMaster.DataSource = ds.Tables[0].DefaultView;
            // EditBill must come after binMaster gets its source, because the detail query uses
            // the same psBill.
            EditBill();

            if (!bBind)
            {
                txtBillID.DataBindings.Add("EditValue", binMaster, "F_BillNum");
                deDate.DataBindings.Add("EditValue", binMaster, "F_BillDate");
                lupShop.DataBindings.Add("EditValue", binMaster, "F_ShopNum");
                lupStorage.DataBindings.Add("EditValue", binMaster, "F_StorageNum");
                txtBatch.DataBindings.Add("EditValue", binMaster, "F_Batch");
                txtRemark.DataBindings.Add("EditValue", binMaster, "F_Remark"); 

                ds = clsBase.GetDs("select F_ShopNum,F_ShopName from t_Shop");
                lupShop.Properties.DataSource = ds.Tables[0].DefaultView;
                lupShop.Properties.ValueMember = "F_ShopNum";
                lupShop.Properties.DisplayMember = "F_ShopName";
                bBind = true;
            }
        }

        /// <summary>
        /// Loads the detail rows for psBill, limited to the current shop and joined to t_Goods for
        /// the goods name. Each call builds a new table and attaches the handlers to it, so a
        /// handler is attached once per table, and ColumnChanged only runs on tables loaded here.
        /// </summary>
        protected override void EditBill()
        {
            string strSql;
            Base clsBase = new Base();

            strSql = "select a.*,b.F_GoodsName from V_CheckDetailPrice a inner join t_Goods b on a.F_GoodsNum=b.F_GoodsNum "+
                "where a.F_BillNum = '" + SqlText(psBill) + "'" + " and F_ShopNum = '" + SqlText(SysVar.sShopID) + "'";

            DataSet ds = clsBase.GetDs(strSql);
            ds.Tables[0].TableNewRow += new DataTableNewRowEventHandler(SlaverNewRow);
            ds.Tables[0].ColumnChanged += new DataColumnChangeEventHandler(ColumnChanged);

            binSlaver.DataSource = ds.Tables[0].DefaultView;
            base.EditBill();
        }

        /// <summary>
        /// Returns 1 without doing anything while bGen is true. Otherwise it stops with -1 when the
        /// base refuses, and then appends a master row and one blank detail row.
        /// </summary>
        protected override int NewBill()
        {
            if (!bGen)
            {
                if (base.NewBill() == -1) return -1;
                NewMaster();
                binSlaver.AddNew();
            }
            return 1;
        }

        //新建主表
        private void NewMaster()
        {
            SysClass Sys = new SysClass();
            binMaster.AddNew();
            DataRow row = ((DataRowView)binMaster.Current).Row;
            row["F_BillNum"] = "";
            row["F_BillDate"] = SysVar.GetDateTime();
            row["F_ShopNum"] = SysVar.sShopID;
            row["F_Opertor"] = SysVar.sUName;
            row["F_Flag"] = false;
            row["F_CheckDate"] = "1900-1-1";
            row["F_Type"] = "盘点单";
            binMaster.EndEdit();
            // SetBillStatus runs after EndEdit so that it sees the committed new master row.
            SetBillStatus();
        }

        //审核
        protected override void CheckBill()
        {
            SysClass SysC = new SysClass();
            if (!SysC.TestRight("FCheckFlag"))
                return;
             
            if (SysClass.IsMonthCheck(System.Convert.ToDateTime(deDate.EditValue)))
            {
                POS.Class.BaseClass.YcErrMsg("该月已结帐，单据不能执行此操作！");
                return;
            }

            Base clsBase = new Base();

            // When the parameter is on, the stored procedure lists stock problems for this bill
            // and shop. Any row returned is shown in a dialog and the audit stops.
            if (SysC.GetBoolParm("FCheckNoStockInfo"))
            {
                string strSql;
                strSql = "GetCheckNoData '"+ SqlText(txtBillID.Text) + "','" + SqlText(SysVar.sShopID) + "'";
                DataSet ds = clsBase.GetDs(strSql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    POS.frmCheckNoData frm = new POS.frmCheckNoData();
                    frm.dsDataSoure = ds;
                    frm.ShowDialog();
                    frm.Dispose();
                    return;
                }
            }

            DataRow row1 = ((DataRowView)binMaster.Current).Row;
            if (System.Convert.ToBoolean(row1["F_Flag"]))
            {
                POS.Class.BaseClass.YcMsg("本单已审核过，不能重复审核！");
                return;
            }

            if (POS.Class.BaseClass.YcMsgBox("真的要审核本单吗？") == DialogResult.No)
                return;

            String strSql1;
            strSql1 = "update t_Check set F_Flag = 1,F_Checker = '" + SqlText(SysVar.sUName)
                + "',F_CheckDate = '" + SysVar.GetDateTime().ToString() + "' where F_BillNum = '" + SqlText(txtBillID.Text) + "'";
           
            // ExecuteSQL returning 0 is treated as success here. Any other result leaves the bound
            // row untouched and shows no message.
            if (clsBase.ExecuteSQL(strSql1) == 0)
            {
                POS.Class.BaseClass.YcMsg("单据审核成功！");
                binMaster.EndEdit();
                row1.BeginEdit();
                row1["F_Flag"] = true;
                row1.EndEdit();
                binMaster.EndEdit();
                ((DataView)binMaster.DataSource).Table.AcceptChanges();
                base.CheckBill();
                // A t_LockCheck row for this shop and storage means a count is still open. The
                // user is then offered the chance to end it through frmSetCheck.
                DataSet ds = clsBase.GetDs("select * from t_LockCheck where F_ShopNum = '"
                    + SqlText(SysVar.sShopID) + "' and F_StorageNum='" + SqlText(lupStorage.EditValue.ToString()) + "'");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (POS.Class.BaseClass.YcMsgBox("是否结束盘点？") == DialogResult.No)
                        return;
                    frmSetCheck frm = new frmSetCheck();
                    frm.ShowDialog();
                    frm.Dispose();
                }
            }
        }

        //反审
        protected override void UnCheckBill()
        {
            SysClass SysC = new SysClass();
            if (!SysC.TestRight("FCheckUnChk"))
                return;

            if (SysClass.IsMonthCheck(System.Convert.ToDateTime(deDate.EditValue)))
            {
                POS.Class.BaseClass.YcMsg("该月已结帐，单据不能执行此操作！");
                return;
            }

            DataRow row1 = ((DataRowView)binMaster.Current).Row;
            if (!System.Convert.ToBoolean(row1["F_Flag"]))
            {
                POS.Class.BaseClass.YcMsg("本单还没被审核，不能进行反审！");
                return;
            }

            if (POS.Class.BaseClass.YcMsgBox("真的要反审核本单吗？") == DialogResult.No)
                return;

            String strSql;
            strSql = "update t_Check set F_Flag = 0,F_Checker = '',F_CheckDate = '1900-1-1' where F_BillNum = '" + SqlText(txtBillID.Text) + "'";

            Base clsBase = new Base();
            if (clsBase.ExecuteSQL(strSql) == 0)
            {
                POS.Class.BaseClass.YcMsg("单据反审核成功！");
                binMaster.EndEdit();
                row1.BeginEdit();
                row1["F_Flag"] = false;
                row1["F_Checker"] = "";
                row1["F_CheckDate"] = "1900-1-1";
                row1.EndEdit();
                binMaster.EndEdit();
                ((DataView)binMaster.DataSource).Table.AcceptChanges();
                base.UnCheckBill();
            }
        }

        /// <summary>
        /// Returns 0 on success and -1 on any refusal or failure. bSaving stays true for the whole
        /// call and is cleared in finally, on every return path.
        /// </summary>
        protected override int SaveBill()
        {
            bSaving = true;
            try
            {
                // Pending edits in both binding sources are committed first, so the checks below
                // see the values currently on screen.
                binMaster.EndEdit();
                binSlaver.EndEdit();
#region 校验数据
                if (lupStorage.EditValue.ToString().Length == 0)
                {
                    POS.Class.BaseClass.YcMsg("盘点仓不能为空！");
                    lupStorage.Focus();
                    return -1;
                }

                int RowCount = gvBill.RowCount;
                // Checks the rows the grid shows, in grid order. The first row with a missing
                // style, a missing or empty size, or an empty counted quantity gets focus on the
                // faulty column, and the save stops.
                for (int i = 0; i < RowCount; i++)
                {
                    DataRow row1 = gvBill.GetDataRow(i);
                    if (row1["F_StyleName"] == System.DBNull.Value)
                    {
                        POS.Class.BaseClass.YcMsg("款式不能为空！");
                        gcBill.Focus();
                        gvBill.FocusedRowHandle = i;
                        gvBill.FocusedColumn = gvBill.Columns["F_StyleName"];
                        return -1;                    	
                    }
                    if (row1["F_SizeName"] == System.DBNull.Value)
                    {
                        POS.Class.BaseClass.YcMsg("尺码不能为空！");
                        gcBill.Focus();
                        gvBill.FocusedRowHandle = i;
                        gvBill.FocusedColumn = gvBill.Columns["F_SizeName"];
                        return -1;
                    }
                    if (row1["F_SizeName"].ToString()=="")
                    {
                        POS.Class.BaseClass.YcMsg("尺码不能为空！");
                        gcBill.Focus();
                        gvBill.FocusedRowHandle = i;
                        gvBill.FocusedColumn = gvBill.Columns["F_SizeName"];
                        return -1;
                    }
                    if (row1["F_SizeNum"] == System.DBNull.Value)
                    {
                        POS.Class.BaseClass.YcMsg("尺码不能为空！");
                        gcBill.Focus();
                        gvBill.FocusedRowHandle = i;
                        gvBill.FocusedColumn = gvBill.Columns["F_SizeName"];
                        return -1;
                    }
                    if (row1["F_SizeNum"].ToString().Length == 0)
                    {
                        POS.Class.BaseClass.YcMsg("尺码不能为空！");
                        gcBill.Focus();
                        gvBill.FocusedRowHandle = i;
                        gvBill.FocusedColumn = gvBill.Columns["F_SizeName"];
                        return -1;
                    }
                    if (row1["F_CheckQty"].ToString() == "")
                    {
                        POS.Class.BaseClass.YcMsg("实盘数不能为空！");
                        gcBill.Focus();
                        gvBill.FocusedRowHandle = i;
                        gvBill.FocusedColumn = gvBill.Columns["F_CheckQty"];
                        return -1;
                    }
                }
                // Works on an accepted copy, so rows marked deleted are gone and Select sees only
                // current rows. Any goods number and size number pair that occurs more than once
                // stops the save. For example, two rows with the same goods and size report the
                // style and size of the first match.
                DataTable dt = ((DataView)binSlaver.DataSource).Table.Copy();
                dt.AcceptChanges();
                foreach (DataRow row in dt.Rows)
                {
                    DataRow[] rows = dt.Select("(F_GoodsNum = '" + SqlText(row["F_GoodsNum"].ToString()) + "') and F_SizeNum = '" + SqlText(row["F_SizeNum"].ToString()) + "'");
                    if (rows.Length > 1)
                    {
                        POS.Class.BaseClass.YcMsg("款号为" + rows[0]["F_StyleName"].ToString() + "，尺码为" + rows[0]["F_SizeName"].ToString() + "的货品重复，请检查！");
                        return -1;
                    }
                }  
              
                if (SysClass.IsMonthCheck(System.Convert.ToDateTime(deDate.EditValue)))
                {
                    POS.Class.BaseClass.YcMsg("该月已结帐，单据不能保存！");
                    return -1;
                }

                // A bill that has never been saved gets the next number with the "PD" prefix here.
                // EndEdit pushes that number into the bound master row.
                if (txtBillID.Text.Length == 0)
                {
                    SysClass clsSys = new SysClass();
                    txtBillID.Text = clsSys.GetMaxBill("PD");
                    binMaster.EndEdit();
                }
#endregion
                Base clsBase = new Base();
                // Existing detail rows are loaded and then all marked deleted, and every current
                // row is added back below. The save therefore replaces the bill's stored details
                // as a whole, and does not merge with them.
                DataSet dsSlaver = clsBase.GetDs("select * from t_CheckDetail where F_BillNum = '" + SqlText(txtBillID.Text) + "'");

                foreach (DataRow row in dsSlaver.Tables[0].Rows)
                {
                    row.Delete();
                }

                DataTable dtSlaver = ((DataView)binSlaver.DataSource).Table;
                // Accepting changes removes the rows the user deleted from the bound table, so the
                // count and the copy loop only see live rows.
                dtSlaver.AcceptChanges();

                if (dtSlaver.Rows.Count == 0)
                {
                    POS.Class.BaseClass.YcMsg("单据必须存在一条以上分录 ！");
                    return -1;
                }


                // Only the key, quantity and remark columns are copied. The other display columns
                // come from the view that EditBill reads.
                foreach (DataRow row in dtSlaver.Rows)
                {
                    DataRow row1 = dsSlaver.Tables[0].NewRow();
                    row1["F_BillNum"] = txtBillID.Text;
                    row1["F_GoodsNum"] = row["F_GoodsNum"];
                    row1["F_SizeNum"] = row["F_SizeNum"];
                    row1["F_ComputerQty"] = row["F_ComputerQty"];
                    row1["F_CheckQty"] = row["F_CheckQty"];
                    row1["F_OddQty"] = row["F_OddQty"];
                    row1["F_Remark"] = row["F_Remark"];
                    dsSlaver.Tables[0].Rows.Add(row1);
                }
             

                DataSet[] dsArr = new DataSet[2];
                dsArr[0] = ((DataView)binMaster.DataSource).Table.DataSet;
                dsArr[1] = dsSlaver;
                String[] sSql = new String[2];
                sSql[0] = "select * from t_Check where F_BillNum = '" + txtBillID + "'";
                sSql[1] = "select * from t_CheckDetail where F_BillNum = ''";

                // Master and details are written in one SaveMuteData call, with each DataSet
                // paired with the select text at the same index.
                if (clsBase.SaveMuteData(dsArr, sSql) == -1)
                    return -1;

                POS.Class.BaseClass.YcMsg("数据保存成功！");
                base.SaveBill();
                return 0;
            }
            finally
            {
                bSaving = false;
            }
        }

        /// <summary>
        /// Reloads the storage choices for the selected shop. The shop editor is disabled in the
        /// designer, so this runs when the binding changes the shop, for example when another
        /// master row becomes current. An empty shop leaves the storage list as it was.
        /// </summary>
        private void lupShop_EditValueChanged(object sender, EventArgs e)
        {
            if (lupShop.EditValue.ToString().Length == 0)
                return;
            Base clsBase = new Base();
            DataSet ds = clsBase.GetDs("select F_StorageNum,F_StorageName from t_StorageName where F_ShopNum = '" 
                + SqlText(lupShop.EditValue.ToString()) + "'");
            lupStorage.Properties.DataSource = ds.Tables[0].DefaultView;
            lupStorage.Properties.ValueMember = "F_StorageNum";
            lupStorage.Properties.DisplayMember = "F_StorageName";
        }

        /// <summary>
        /// Sets the connection string, then tints the derived and price columns and locks them
        /// against focus and edits, so only the counted quantity is typed in. Size is read-only in
        /// the grid. SetCostPrice runs last and reapplies the rights, including hiding money when
        /// the difference column is hidden.
        /// </summary>
        private void frmCheck_Load(object sender, EventArgs e)
        {
            sCon = SysVar.sCon;
            SysClass SysC = new SysClass();

            if (gvBill.Columns.ColumnByFieldName("F_ComputerQty") != null)
            {
                gvBill.Columns.ColumnByFieldName("F_ComputerQty").AppearanceCell.BackColor = SystemColors.Info;
                gvBill.Columns.ColumnByFieldName("F_ComputerQty").OptionsColumn.AllowFocus = false;
                gvBill.Columns.ColumnByFieldName("F_ComputerQty").OptionsColumn.AllowEdit = false;
                gvBill.Columns.ColumnByFieldName("F_ComputerQty").Visible = SysC.GetRight(SysVar.sUID, "F11");
            }

            if (gvBill.Columns.ColumnByFieldName("F_OddQty") != null)
            {
                gvBill.Columns.ColumnByFieldName("F_OddQty").AppearanceCell.BackColor = SystemColors.Info;
                gvBill.Columns.ColumnByFieldName("F_OddQty").OptionsColumn.AllowFocus = false;
                gvBill.Columns.ColumnByFieldName("F_OddQty").OptionsColumn.AllowEdit = false;
                gvBill.Columns.ColumnByFieldName("F_OddQty").Visible = SysC.GetRight(SysVar.sUID, "F12");
            }


            if (gvBill.Columns.ColumnByFieldName("F_Price") != null)
            {
                gvBill.Columns.ColumnByFieldName("F_Price").AppearanceCell.BackColor = SystemColors.Info;
                gvBill.Columns.ColumnByFieldName("F_Price").OptionsColumn.AllowFocus = false;
                gvBill.Columns.ColumnByFieldName("F_Price").OptionsColumn.AllowEdit = false;
            }

            if (gvBill.Columns.ColumnByFieldName("F_CostPrice") != null)
            {
                gvBill.Columns.ColumnByFieldName("F_CostPrice").AppearanceCell.BackColor = SystemColors.Info;
                gvBill.Columns.ColumnByFieldName("F_CostPrice").OptionsColumn.AllowFocus = false;
                gvBill.Columns.ColumnByFieldName("F_CostPrice").OptionsColumn.AllowEdit = false;
            }

            if (gvBill.Columns.ColumnByFieldName("F_Money") != null)
            {
                gvBill.Columns.ColumnByFieldName("F_Money").AppearanceCell.BackColor = SystemColors.Info;
                gvBill.Columns.ColumnByFieldName("F_Money").OptionsColumn.AllowFocus = false;
                gvBill.Columns.ColumnByFieldName("F_Money").OptionsColumn.AllowEdit = false;
            }

            if (gvBill.Columns.ColumnByFieldName("F_DifQty") != null)
            {
                gvBill.Columns.ColumnByFieldName("F_DifQty").AppearanceCell.BackColor = SystemColors.Info;
                gvBill.Columns.ColumnByFieldName("F_DifQty").OptionsColumn.AllowFocus = false;
                gvBill.Columns.ColumnByFieldName("F_DifQty").OptionsColumn.AllowEdit = false;
            }

            if (gvBill.Columns.ColumnByFieldName("F_SizeName") != null)
            {
                gvBill.Columns.ColumnByFieldName("F_SizeName").OptionsColumn.ReadOnly = true;
            }

            SetCostPrice();
        }

        private void spGoods_Click(object sender, EventArgs e)
        {
            // EndEdit commits a storage that was just picked, so the empty-storage check below
            // reads the real value.
            binMaster.EndEdit();
            if (lupStorage.EditValue.ToString().Length == 0)
            {
                POS.Class.BaseClass.YcMsg("盘点仓不能为空！");
                lupStorage.Focus();
                return;
            }

            BillClass clsBill = new BillClass();
            // GetGoods receives the DataSet behind the detail rows, so the goods it picks land in
            // the bill's detail table.
            clsBill.GetGoods(((DataView)binSlaver.DataSource).Table.DataSet, lupStorage.EditValue.ToString(),2);
        }

        /// <summary>
        /// Handles only the Enter key, and ignores an empty box. The storage must be set, because
        /// the entry lookup is made against it. The box is cleared afterwards so that the next scan
        /// starts empty.
        /// </summary>
        private void txtBarCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                if (txtBarCode.Text.Length == 0) return;
                
                binMaster.EndEdit();
                if (lupStorage.EditValue.ToString().Length == 0)
                {
                    POS.Class.BaseClass.YcMsg("盘点仓不能为空！");
                    lupStorage.Focus();
                    return;
                }

                BillClass clsBill = new BillClass();
                clsBill.GetGoodsEntry(((DataView)binSlaver.DataSource).Table.DataSet, txtBarCode.EditValue.ToString(),
                    lupStorage.EditValue.ToString(), 2);
                txtBarCode.Text = "";
            }
        }

        /// <summary>
        /// Attached to every detail table in EditBill, but it does nothing, so new rows get no
        /// defaults here.
        /// </summary>
        private void SlaverNewRow(object Sender, System.Data.DataTableNewRowEventArgs e)
        {
            
        }

        /// <summary>
        /// Keeps the derived columns in step. A new counted quantity, read from ProposedValue,
        /// gives difference = counted minus book and money = difference times price, with missing
        /// values taken as 0. For example, book 10, counted 7 and price 50 give -3 and -150.
        /// Writing F_OddQty or F_Money raises this event again, but neither branch matches those
        /// columns, so it does not recurse.
        /// </summary>
        private void ColumnChanged(object Sender, System.Data.DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName == "F_CheckQty")
            {
                object objComp = e.Row["F_ComputerQty"];
                object objCheckQty = e.ProposedValue;
                object objPrice = e.Row["F_Price"];
                if (objComp == System.DBNull.Value) objComp = 0;
                if (objCheckQty == System.DBNull.Value) objCheckQty = 0;
                if (objPrice == System.DBNull.Value) objPrice = 0;
                decimal d = System.Convert.ToDecimal(objCheckQty) - System.Convert.ToDecimal(objComp);
                decimal m = d * System.Convert.ToDecimal(objPrice);

                e.Row.BeginEdit();
                e.Row["F_OddQty"] = d;
                e.Row["F_Money"] = m;
                e.Row.EndEdit();
            }
            // A goods change clears the size and sets the counted quantity to 0. That write
            // re-enters the F_CheckQty branch, so the difference becomes the negated book
            // quantity.
            if (e.Column.ColumnName == "F_GoodsNum")
            {
                e.Row.BeginEdit();
                e.Row["F_SizeName"] = "";
                e.Row["F_CheckQty"] = 0;
                e.Row.EndEdit();
            }
        }

        private void sbLostCheck_Click(object sender, EventArgs e)
        {
            LostCheck();
        }

        private void sbReCheck_Click(object sender, EventArgs e)
        {
            ReCheck();
        }

        /// <summary>
        /// Opens the goods form modally and disposes it when it closes.
        /// </summary>
        private void sbBarCode_Click(object sender, EventArgs e)
        {
            POS.frmGoods frm = new POS.frmGoods();
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// F1 opens the help dialog, which is told the form's name.
        /// </summary>
        private void frmCheck_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.F1)
            {
                POS.frmHelpMe frmHelpMe = new frmHelpMe();
                frmHelpMe.strName = this.Name;
                frmHelpMe.ShowDialog();
                frmHelpMe.Dispose();
            }
        }

        /// <summary>
        /// Sets every counted quantity to zero after a confirmation. Each write raises
        /// ColumnChanged, so each difference becomes minus the book quantity. For example, book 4
        /// gives -4 and money -4 times the price.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            if (POS.Class.BaseClass.YcMsgBox("你是否要把数量设定为零？") == DialogResult.No) return;
            DataTable dt = ((DataView)binSlaver.DataSource).Table;
            // Accepting changes first detaches rows marked deleted. Writing to a deleted row
            // throws DeletedRowInaccessibleException.
            dt.AcceptChanges();
            foreach (DataRow row in dt.Rows)
            {
                row["F_CheckQty"] = 0;
            }
        }
    }
}
