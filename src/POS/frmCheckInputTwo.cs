/*
 * Lets the user enter stock-count (check) bills in a two-dimensional grid, where each row is one
 * goods item and the columns F1 to F30 hold counted quantities per size. BindData loads the master
 * row into binMaster and calls EditBill, which pivots the stored per-size detail into one grid row
 * per item with CrossTable. ColumnChanged then keeps F_Total and F_SellMoney in step as cells
 * change, and SetSize relabels the size columns from the size cache loaded at form Load. SaveBill
 * reverses the pivot, turning each non-zero size cell back into a t_CheckInputDetail row, and
 * saves master and detail together.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using POS.Class;
using BaseClass;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;

namespace POS
{
	/// <summary>
	/// The base bill form provides the grid (gvBill), the master and detail binding sources
	/// (binMaster, binSlaver) and the bill number psBill; this class fills in loading, editing,
	/// saving and printing for count bills.
	/// </summary>
	public class frmCheckInputTwo : BaseClass.frmBill
	{
		private System.ComponentModel.IContainer components = null;
        public bool pbFlag = false;
		/// <summary>
		/// Set once BindData has added the control bindings and the shop list, so later reloads
		/// only refresh the data sources; WinForms rejects a second binding to the same control
		/// property.
		/// </summary>
		private bool bBind	   = false;
		private bool bInsert   = false;
        /// <summary>
        /// Cache of every size (name, group, number, AID) read once at Load, so SetSize can caption
        /// the columns on each row change without querying the database.
        /// </summary>
        private DataSet dsSize = null;
        public DataTable dtSource = null;
        public string strStorageNum = "";
        private System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.ComboBoxEdit cbFlag;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.LookUpEdit lupStorage;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.LookUpEdit lupShop;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DataSet Master;
        private DataSet Detail;
        /// <summary>
        /// Size group of the row whose captions SetSize set last.
        /// </summary>
        string strSizeGroup = "";
        /// <summary>
        /// Static and reset before each goods search in SetGoods; it is copied back from the goods
        /// finder to decide whether the size cells get cleared.
        /// </summary>
        public static bool bLookGoods = false;

		public frmCheckInputTwo()
		{
            Init();
        }

        /// <summary>
        /// Table names given here name the tables in the dataset SetPrintData builds.
        /// </summary>
        private void Init()
        {
            InitializeComponent();
            // The base form's check button is hidden for this bill type.
            this.btCheck.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            sMaster = "t_CheckInput";
            sSlaver = "t_CheckInputDetail";
        }

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cbFlag = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.lupStorage = new DevExpress.XtraEditors.LookUpEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.lupShop = new DevExpress.XtraEditors.LookUpEdit();
            this.label3 = new System.Windows.Forms.Label();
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
            ((System.ComponentModel.ISupportInitialize)(this.cbFlag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupStorage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupShop.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(((byte)(238)), ((byte)(243)), ((byte)(249)));
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.Controls.Add(this.txtRemark);
            this.panelControl1.Controls.Add(this.label1);
            this.panelControl1.Controls.Add(this.label6);
            this.panelControl1.Controls.Add(this.cbFlag);
            this.panelControl1.Controls.Add(this.label5);
            this.panelControl1.Controls.Add(this.lupStorage);
            this.panelControl1.Controls.Add(this.label4);
            this.panelControl1.Controls.Add(this.lupShop);
            this.panelControl1.Controls.Add(this.label3);
            this.panelControl1.Location = new System.Drawing.Point(0, 31);
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.LookAndFeel.UseWindowsXPTheme = true;
            this.panelControl1.Size = new System.Drawing.Size(760, 107);
            this.panelControl1.Controls.SetChildIndex(this.LbTitle, 0);
            this.panelControl1.Controls.SetChildIndex(this.txtBillID, 0);
            this.panelControl1.Controls.SetChildIndex(this.lab2, 0);
            this.panelControl1.Controls.SetChildIndex(this.deDate, 0);
            this.panelControl1.Controls.SetChildIndex(this.lab99, 0);
            this.panelControl1.Controls.SetChildIndex(this.label3, 0);
            this.panelControl1.Controls.SetChildIndex(this.lupShop, 0);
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
          
            this.deDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.Controls.Add(this.simpleButton1);
            this.panelControl2.Location = new System.Drawing.Point(0, 419);
            this.panelControl2.Size = new System.Drawing.Size(760, 29);
            this.panelControl2.Controls.SetChildIndex(this.lbBarCode, 0);
            this.panelControl2.Controls.SetChildIndex(this.txtBarCode, 0);
            this.panelControl2.Controls.SetChildIndex(this.spGoods, 0);
            this.panelControl2.Controls.SetChildIndex(this.simpleButton1, 0);
            this.spGoods.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spGoods.Appearance.Options.UseFont = true;
            this.spGoods.Visible = false;
            this.spGoods.Click += new System.EventHandler(this.spGoods_Click);
            this.txtBarCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarCode_KeyDown);
            // 
            // LbTitle
            // 
            this.LbTitle.Size = new System.Drawing.Size(101, 24);
            this.LbTitle.Text = "frmBill";
            // 
            // txtRemark
            // 
            this.txtRemark.Location = new System.Drawing.Point(58, 78);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(398, 21);
            this.txtRemark.TabIndex = 22;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 21;
            this.label1.Text = "备注:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(462, 49);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 20;
            this.label6.Text = "次盘点";
            // 
            // cbFlag
            // 
            this.cbFlag.Location = new System.Drawing.Point(407, 45);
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
            this.cbFlag.TabIndex = 19;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(383, 49);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 18;
            this.label5.Text = "第";
            // 
            // lupStorage
            // 
            this.lupStorage.EnterMoveNextControl = true;
            this.lupStorage.Location = new System.Drawing.Point(242, 44);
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
            this.lupStorage.TabIndex = 17;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(201, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 12);
            this.label4.TabIndex = 16;
            this.label4.Text = "仓库:";
            // 
            // lupShop
            // 
            this.lupShop.Enabled = false;
            this.lupShop.EnterMoveNextControl = true;
            this.lupShop.Location = new System.Drawing.Point(58, 45);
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
            this.lupShop.TabIndex = 15;
            this.lupShop.EditValueChanged += new System.EventHandler(this.lupShop_EditValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 12);
            this.label3.TabIndex = 14;
            this.label3.Text = "店铺:";
            // 
            // simpleButton1
            // 
            this.simpleButton1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButton1.Appearance.Options.UseFont = true;
            this.simpleButton1.Location = new System.Drawing.Point(270, 3);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 23);
            this.simpleButton1.TabIndex = 4;
            this.simpleButton1.Text = "货品条码";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // frmCheckInputTwo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(760, 470);
            this.Name = "frmCheckInputTwo";
            this.Text = "盘点数据录入(二维)";
            this.Load += new System.EventHandler(this.frmCheckInputTwo_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmCheckInputTwo_KeyDown);
            this.Controls.SetChildIndex(this.panelControl2, 0);
            this.Controls.SetChildIndex(this.panelControl1, 0);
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
            ((System.ComponentModel.ISupportInitialize)(this.cbFlag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupStorage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupShop.Properties)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Fixes the grid's navigation, makes the order, bill number, price, total and money
        /// columns read-only and unfocusable, and fills the size cache that SetSize relies on;
        /// SetSize fails if it runs before this.
        /// </summary>
        private void frmCheckInputTwo_Load(object sender, System.EventArgs e)
        {
            gvBill.OptionsSelection.EnableAppearanceFocusedRow  = false;
            gvBill.OptionsNavigation.EnterMoveNextColumn = true;
            gvBill.OptionsNavigation.AutoFocusNewRow     = false;
            
            SetColumnState("F_Order",false,false);
            SetColumnState("F_BillNum",false,false);
            SetColumnState("F_SellPrice",false,false);
            SetColumnState("F_Total",false,false);
            SetColumnState("F_SellMoney",false,false);
            SetCostPrice();
            
            sCon    = POS.Class.SysVar.sCon;

            POS.Class.Base a = new POS.Class.Base();
            dsSize = a.GetDs("select F_SizeName,F_SizeGroupNum,F_SizeNum,AID from t_Size order by AID");
        }

        /// <summary>
        /// Applies the column permissions stored for "frmCheckInput" to this grid as well.
        /// </summary>
        protected override void SetCostPrice()
        {
            Base.SetGridRight(gvBill,"frmCheckInput");
        }

        /// <summary>
        /// Loads the master row for psBill and then the pivoted detail through EditBill. Bindings
        /// and the shop list are set up only on the first call, guarded by bBind.
        /// </summary>
        protected override void BindData()
        {
            base.BindData();
            string strSql;

            Base a = new Base();
            strSql = "select * from t_CheckInput where F_BillNum = '"+ SqlText(psBill) +"'";
            DataSet t = a.GetDs(strSql);
            binMaster.DataSource = t.Tables[0].DefaultView;
            EditBill();

            if(!bBind)
            {
                txtBillID.DataBindings.Add("EditValue",binMaster,"F_BillNum");
		        deDate.DataBindings.Add("EditValue",binMaster,"F_BillDate");
		        lupShop.DataBindings.Add("EditValue", binMaster,"F_ShopNum");
		        lupStorage.DataBindings.Add("EditValue",binMaster,"F_StorageNum");
                cbFlag.DataBindings.Add("EditValue",binMaster,"F_CheckNum");
                txtRemark.DataBindings.Add("Text",binMaster,"F_Remark");

                DataSet ds = a.GetDs("select F_ShopNum,F_ShopName from t_Shop");
                lupShop.Properties.DataSource     = ds.Tables[0].DefaultView;
		        lupShop.Properties.ValueMember    = "F_ShopNum";
		        lupShop.Properties.DisplayMember  = "F_ShopName";

                bBind = true;
            }
        }

        /// <summary>
        /// Starts a blank bill: an empty bill number (a new one is issued by SaveBill), today's
        /// date from SysVar, the current shop and count number 1. One empty detail row is added so
        /// entry can begin at once. A -1 from the base class cancels the whole step.
        /// </summary>
        protected override int NewBill()
        {
            pbFlag = false;
            if(base.NewBill() == -1) return -1;
            POS.Class.SysClass sys = new POS.Class.SysClass();

            binMaster.AddNew();
            DataRow curRow = ((DataRowView)binMaster.Current).Row;
            curRow["F_BillNum"] = "";
            curRow["F_BillDate"] = SysVar.GetDateTime();
            curRow["F_ShopNum"] = SysVar.sShopID;
            curRow["F_CheckNum"] = 1;
            binMaster.EndEdit();

            binSlaver.AddNew();
       
            return 1;
        }

        /// <summary>
        /// Reads the per-size detail view and pivots it so that each F_Order/F_GoodsNum pair
        /// becomes one row and each F_Num value lands in a size column, with price and money
        /// columns carried across. Nothing is bound if the pivot returns null.
        /// </summary>
        protected override void EditBill()
        {
            Base a = new Base();
            string strSql = "select * from v_CheckInputOne where F_BillNum = '" + SqlText(psBill) + "'";
            DataSet ds = a.GetDs(strSql);
            CrossTable ct = new CrossTable();

            ct.PriceList = new string[]{"F_SellPrice"};
            ct.MoneyList = new string[]{"F_SellMoney"};

            DataSet t = ct.BuildCrossTable(ds,"F_Num","F_Order,F_GoodsNum");
            if (t == null) return;

            // Hooked to the pivoted table, so every cell edit, including edits this handler makes
            // itself, passes through ColumnChanged.
            t.Tables[0].ColumnChanged +=new DataColumnChangeEventHandler(ColumnChanged);
            binSlaver.DataSource = t.Tables[0].DefaultView;
            base.EditBill();
        }

        /// <summary>
        /// Keeps a row's derived values in step. Writing F_Total here raises this handler again for
        /// F_Total, so a size edit flows through the whole chain: F1=2 and F2=3 give F_Total 5, and
        /// at price 10 that gives F_SellMoney 50.
        /// </summary>
        private void ColumnChanged(object Sender, DataColumnChangeEventArgs e)
        {
            // A price change uses the proposed value, because the row does not yet hold it when
            // the product is taken.
            if(e.Column.ColumnName=="F_SellPrice")
            {
                decimal   uc = 0;
			    if(gvBill.GetRowCellValue(gvBill.FocusedRowHandle,"F_SellPrice")==System.DBNull.Value) uc=0;
			    else uc = System.Convert.ToDecimal(gvBill.GetRowCellValue(gvBill.FocusedRowHandle,"F_SellPrice"));
			    
                object ua = e.Row["F_Total"];
                object ub = e.ProposedValue;

			    if(ua == System.DBNull.Value) ua = 0;
                if(ub == System.DBNull.Value) ub = 0;

			    decimal i = System.Convert.ToDecimal(ua) * System.Convert.ToDecimal(ub);
			    e.Row.BeginEdit();
			    e.Row["F_SellMoney"] = i;
			    e.Row.EndEdit();
            }

		    if(e.Column.ColumnName == "F_Total")
            {
			    object ua = e.ProposedValue;
			    if(ua == System.DBNull.Value) ua = 0;

			    object ub = e.Row["F_SellPrice"];
			    if(ub == System.DBNull.Value) ub = 0;

			    e.Row.BeginEdit();
			    e.Row["F_SellMoney"]= System.Convert.ToDecimal(ub) * System.Convert.ToDecimal(ua);
			    e.Row.EndEdit();
            }

            // A row that gets a new size group needs new column captions and editable cells.
            if(e.Column.ColumnName == "F_SizeGroupNum")
            {
                SetSize(e.Row);
            }
            // 修改需注意索引

            if(e.Column.ColumnName.Substring(0,2) != "F_")
            {
                // Size columns are named F plus a digit and so do not start with "F_"; all thirty
                // are summed, and empty cells count as zero.
                decimal c = 0;
                for(int i = 1;i<31;i++)
                {
                    object u = e.Row["F" +i.ToString()];
                    if(u == System.DBNull.Value) u = 0;
                    c = c + System.Convert.ToDecimal(u);
                }

                e.Row.BeginEdit();
                e.Row["F_Total"] = c;
			    e.Row.EndEdit();
            }

            // Choosing another item zeroes every size cell, which through the branch above also
            // resets F_Total to 0.
            if(e.Column.ColumnName == "F_GoodsNum")
            {
                if(e.Column.Table.Columns.Contains("F1"))
                {
                    for(int i = 1;i<31;i++)
                    {
                        e.Row["F" + i.ToString()] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Validates, issues a bill number if needed, replaces the stored detail rows with ones
        /// rebuilt from the grid, then saves master and detail in one call. Returns 0 on success
        /// and -1 if any check or the save fails.
        /// </summary>
        protected override int SaveBill(){
            if(this.lupStorage.EditValue.ToString().Length==0){
                POS.Class.BaseClass.YcMsg("仓库不能为空！");
                lupStorage.Focus();
                return -1;
            }

			// Pushes the open cell editor and current row into the data so the checks below see
			// the latest values.
			gvBill.PostEditor();
			gvBill.UpdateCurrentRow();
            gvBill.UpdateSummary();

			binMaster.EndEdit();
			binSlaver.EndEdit();

            // Each row needs a style and a non-zero total; the first failing row is focused and
            // the save stops.
            int i    = gvBill.RowCount;
            for(int j = 0;j<i;j++)
            {
                DataRow dr = gvBill.GetDataRow(j);
                if(dr["F_StyleName"] == System.DBNull.Value)
                {
                    POS.Class.BaseClass.YcMsg("款式不能为空！");
                    gcBill.Focus();
                    gvBill.FocusedRowHandle = j;
                    gvBill.FocusedColumn    = gvBill.Columns["F_StyleName"];
                    return -1;
                }

                if(dr["F_Total"] == System.DBNull.Value || System.Convert.ToDecimal(dr["F_Total"]) == 0)
                {
                    POS.Class.BaseClass.YcMsg("请录入盘点数！");
                    gcBill.Focus();
                    gvBill.FocusedRowHandle = j;
                    gvBill.FocusedColumn    = gvBill.Columns["F_StyleName"];
                    return -1;
                }
            }

            if(this.txtBillID.Text.Length == 0){
                POS.Class.SysClass sys = new POS.Class.SysClass();
                this.txtBillID.Text = sys.GetMaxBill("PI");
                binMaster.EndEdit();
            }

            Base a = new Base();
            DataSet t = a.GetDs("select * from t_CheckInputDetail where F_BillNum = '"+SqlText(this.txtBillID.Text)+"'");
            if(t == null) return -1;
            // Every existing detail row for this bill is marked deleted, so the save replaces the
            // old detail with the rows added below.
            foreach(DataRow dd in t.Tables[0].Rows) dd.Delete();

            DataTable dt = ((DataView)binSlaver.DataSource).Table;
            // Commits grid edits so rows deleted in the grid are dropped before the count and the
            // loop below.
            dt.AcceptChanges();

            if(dt.Rows.Count==0){
                POS.Class.BaseClass.YcMsg("单据必须存在一条以上分录！");
                return -1;
            }

			DataSet ds = null;
			int     ua = 0;
			int k  = 0;
			// ua numbers the grid rows from 1 and becomes each detail row's aid, so all sizes of
			// one row share it. k counts the sizes of the row's group in AID order, so Fk maps to
			// the k-th size: with a group S, M, L and F2 = 4, one detail row for M with quantity 4
			// is written. Empty or zero cells are skipped.
			foreach(DataRow dr in dt.Rows)
			{
				ua = ua + 1;
				string US = dr["F_SizeGroupNum"].ToString();

				ds = a.GetDs("select F_SizeNum from t_Size where F_SizeGroupNum = '"+ SqlText(US) +"' order by AID");
				if(ds==null) return -1;

				foreach(DataRow td in ds.Tables[0].Rows)
				{
					k = k + 1;
					if(dr["F"+k.ToString()] == System.DBNull.Value) continue;
					if(System.Convert.ToDecimal(dr["F"+k.ToString()].ToString()) == 0) continue;
					
					DataRow dn = t.Tables[0].NewRow();
					dn["aid"]          = ua;
					dn["F_BillNum"]    = this.txtBillID.Text;
					dn["F_GoodsNum"]   = dr["F_GoodsNum"];
					dn["F_SizeNum"]    = td["F_SizeNum"];
					dn["F_Qty"]        = dr["F"+k.ToString()];
					t.Tables[0].Rows.Add(dn);
				}
                k =0;
                ds.Clear();
			}

            DataSet[] myData = new DataSet[2];
			myData[0] = ((DataView)binMaster.DataSource).Table.DataSet;
			myData[1] = t;

			string[] strTable = new string[2];
			strTable[0] = "select * from t_CheckInput where F_BillNum = '" + SqlText(txtBillID.Text) + "'";
			strTable[1] = "select * from t_CheckInputDetail where F_BillNum = '" + SqlText(txtBillID.Text) + "'";

			// The select statements tell SaveMuteData which rows each dataset writes back to;
			// base.SaveBill runs only after a successful write.
			if(a.SaveMuteData(myData,strTable) != -1)
			{
				POS.Class.BaseClass.YcMsg("数据保存成功！");
                base.SaveBill();
				return 0;
			}
			else
			{
				return -1;
			}
        }

        /// <summary>
        /// Opens the goods finder for a typed style and writes the chosen goods into the current
        /// detail row through binSlaver. With no storage chosen the style is cleared and -1 is
        /// returned. When exactly one goods matches, it is applied without a dialog.
        /// </summary>
        protected override int SetGoods(string sStyle)
        {
            if(this.lupStorage.EditValue.ToString().Length==0)
            {
                POS.Class.BaseClass.YcMsg("请先选择仓库！");
                DataRow dr = ((DataRowView)binSlaver.Current).Row;
                dr["F_StyleName"] = System.DBNull.Value;
                dr.EndEdit();
                lupStorage.Focus();
                return -1;
            }

            POS.Class.SysClass sys = new POS.Class.SysClass();
            bLookGoods = false;
            frmFindGoods t = new frmFindGoods();
            t.bLookGoods = bLookGoods;
            t.binSlaver	 = binSlaver;
            t.intFlag    = 4;
            t.bTwoFlag   = true;
            t.sShopID    = this.lupShop.EditValue.ToString();
            t.sStorageID = this.lupStorage.EditValue.ToString();
            t.BindData(sStyle,this.lupShop.EditValue.ToString() == POS.Class.SysVar.GetMainShupNum());
            if(t.binSource.Count == 1)
            {
                t.SetRow();
                bLookGoods = t.bLookGoods;
                if(!bLookGoods)
                {
                    // Clears all thirty size cells of the focused row when the finder returns
                    // bLookGoods false.
                    for(int i = 1; i< 31; i ++)
                    {
                        this.gvBill.SetFocusedRowCellValue(this.gvBill.Columns.ColumnByFieldName("F"+i.ToString()),System.DBNull.Value);
                    }
                }
            }
            else
            {
                if(t.ShowDialog() == DialogResult.OK)
                {
                    bLookGoods = t.bLookGoods;
                    if(!bLookGoods)
                    {
                        for(int i = 1; i< 31; i ++)
                        {
                            this.gvBill.SetFocusedRowCellValue(this.gvBill.Columns.ColumnByFieldName("F"+i.ToString()),System.DBNull.Value);
                        }
                    }
                }
            }
            t.Dispose();

            // Called with nulls to reuse the captioning for the row just filled.
            FocusedRowChanged(null,null);
            return 1;
        }

        /// <summary>
        /// Relabels the size columns for the newly focused row; negative handles are not data rows
        /// and are skipped.
        /// </summary>
        protected override void FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            base.FocusedRowChanged (sender, e);
            if(gvBill.FocusedRowHandle < 0) return;
            SetSize(gvBill.GetDataRow(this.gvBill.FocusedRowHandle));
        }

        /// <summary>
        /// Clears and locks all thirty size columns, then captions and unlocks the first n columns
        /// for the n sizes of the row's group. A row with no size group leaves the columns as they
        /// were. The captions are only right when the order of these matches agrees with the AID
        /// order SaveBill uses to map Fk to sizes.
        /// </summary>
        private void SetSize(DataRow dr)
        {
            if(dr==null) return;

             strSizeGroup = dr["F_SizeGroupNum"].ToString();
            if(strSizeGroup.Length==0) return;

            DataRow[] drs = dsSize.Tables[0].Select("F_SizeGroupNum = '" + SqlText(strSizeGroup) + "'");

            for(int i=1;i<31;i++)
            {
                gvBill.Columns["F"+i.ToString()].Caption = "";
                gvBill.Columns["F"+i.ToString()].OptionsColumn.AllowEdit = false;
            }

            if(drs.Length > 0)
            {
                for(int i=1;i<=drs.Length;i++)
                {
                    if(drs[i-1][0].ToString().Length == 0) gvBill.Columns["F"+i.ToString()].Caption = "";
                    else
                    {
                        gvBill.Columns["F"+i.ToString()].Caption = drs[i-1][0].ToString();
                        gvBill.Columns["F"+i.ToString()].OptionsColumn.AllowEdit = true;
                    }
                }
            }
        }

        /// <summary>
        /// F1 opens the help form for this form's Name.
        /// </summary>
        private void frmCheckInputTwo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(e.KeyCode == System.Windows.Forms.Keys.F1)
            {
                frmHelpMe a = new frmHelpMe();
                a.strName = this.Name;
                a.ShowDialog();
                a.Dispose();
            }
        }

        /// <summary>
        /// Fills the storage lookup with the active storages (F_Use=1) of the shop now selected.
        /// The shop editor is disabled, so this normally runs when binding or NewBill sets
        /// F_ShopNum.
        /// </summary>
        private void lupShop_EditValueChanged(object sender, System.EventArgs e)
        {
            if(this.lupShop.EditValue.ToString().Length == 0) return;
            POS.Class.Base a = new POS.Class.Base();
            DataSet t =a.GetDs("select F_StorageNum,F_StorageName from t_StorageName where F_ShopNum = '"+SqlText(this.lupShop.EditValue.ToString())+"' and F_Use=1");
            if(t == null) return;
            this.lupStorage.Properties.DataSource    = t.Tables[0].DefaultView;
			this.lupStorage.Properties.ValueMember   = "F_StorageNum";
			this.lupStorage.Properties.DisplayMember = "F_StorageName";
        }
        
        /// <summary>
        /// Gives a column its look and rights: white when editable, the system info color when not.
        /// Editing is allowed only while the save button is enabled. Names not in the grid are
        /// ignored.
        /// </summary>
        private void SetColumnState(string columnName,bool editable,bool focusable)
        {
            Color c;
            if (gvBill.Columns.ColumnByFieldName(columnName) != null)
            {
                if (editable)
                {
                    c = Color.FromArgb(255,255,255);
                }
                else
                {
                    c = System.Drawing.SystemColors.Info;
                }
                this.gvBill.Columns.ColumnByFieldName(columnName).AppearanceCell.BackColor = c;
                gvBill.Columns.ColumnByFieldName(columnName).OptionsColumn.AllowFocus = focusable;
			
                if(this.btSave.Enabled)
                {
                    gvBill.Columns.ColumnByFieldName(columnName).OptionsColumn.AllowEdit = editable;
                }
                else
                {
                    gvBill.Columns.ColumnByFieldName(columnName).OptionsColumn.AllowEdit = false;
                }
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal: O'Neil becomes
        /// O''Neil. Null gives an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            if(value == null) return "";
            return value.Replace("'", "''");
        }

        protected override void CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            base.CellValueChanged (sender, e);
        }

        /// <summary>
        /// Builds the print dataset from a copy of the master table and the saved detail joined to
        /// goods and size names, leaving out zero quantities. The tables are named after sMaster
        /// and sSlaver. It prints what is stored, so unsaved grid edits are not included.
        /// </summary>
        protected override void SetPrintData()
        {
            string strSql = "";
            binMaster.EndEdit();
            binSlaver.EndEdit();

            DataSet myDs  = new DataSet();
            DataTable dtForm = ((DataView)binMaster.DataSource).Table.Copy();

            strSql = "select a.*,b.F_GoodsName,b.F_StyleName,b.F_BrandName,b.F_TypeName,b.F_TypeGroup,b.F_TypeParent,";
            strSql += "b.F_ColorName,c.F_SizeName,b.F_UnitName ";
            strSql += "from t_CheckInputDetail a,v_tGoods b,t_Size c ";
            strSql += "where a.F_GoodsNum = b.F_GoodsNum ";
            strSql += "and a.F_SizeNum = c.F_SizeNum ";
            strSql += "and isnull(a.F_Qty,0) <> 0 ";
            strSql = strSql + "and a.F_BillNum = '" + SqlText(this.txtBillID.Text)+"'";

            Base b = new Base();
            DataTable dtDetail = b.GetDs(strSql).Tables[0].Copy();

            dtForm.TableName    = sMaster;
            dtDetail.TableName   = sSlaver;

            myDs.Tables.Add(dtForm);
            myDs.Tables.Add(dtDetail);

            sysPrint sysPrint = new sysPrint();
            sysPrint.SetPrintData(myDs);
        }

        /// <summary>
        /// Enter adds the scanned goods to the detail dataset for the chosen storage, clears the
        /// box for the next scan and captions the size columns for the returned row; an empty box
        /// does nothing.
        /// </summary>
        private void txtBarCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Enter)
            {
                if(this.txtBarCode.Text.Length == 0) return;
                // Commits the master edit so the storage picked is current before it is checked.
                binMaster.EndEdit();
                if(this.lupStorage.EditValue.ToString().Length==0)
                {
                    POS.Class.BaseClass.YcMsg("仓库不能为空！");
                    lupStorage.Focus();
                    return;
                }

                BillClass bill = new BillClass();
                DataRow dr = bill.GetGoodsEntry1(((DataView)this.binSlaver.DataSource).Table.DataSet,this.txtBarCode.EditValue.ToString(), this.lupStorage.EditValue.ToString(), 1);
                this.txtBarCode.Text = "";
                if(dr != null) SetSize(dr);
            }
        }

        private void spGoods_Click(object sender, System.EventArgs e)
        {
        
        }

        /// <summary>
        /// Opens the goods form as a modal dialog and disposes it afterwards.
        /// </summary>
        private void simpleButton1_Click(object sender, System.EventArgs e)
        {
            frmGoods t = new frmGoods();
            t.ShowDialog();
            t.Dispose();
        }
    }
}
