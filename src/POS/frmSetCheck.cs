/*
 * Sets up and ends a stocktake lock for one shop's storage. Loading binds the shop list, and a
 * shop change reloads its storages. Choosing a storage reads t_LockCheck to restore the saved
 * check state and kind, reloads the four lock lists, and labels the main button as start or end.
 * Starting checks for unapproved bills, for month closing of the check month and of the month
 * before it, and for a non-empty lock list on a partial count; it then runs sp_AdjustCheckStorage
 * and inserts a t_LockCheck row. Ending deletes the t_StorageGoodsLock and t_LockCheck rows for
 * that shop and storage.
 */
using System;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using POS.Class;

namespace POS
{
	/// <summary>
	/// Summary description for frmSetCheck.
	/// </summary>
	public class frmSetCheck : BaseClass.frmDialog
	{
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Shop lookup whose value is F_ShopNum; BindData enables it only for the main shop, so
		/// other shops stay on SysVar.sShopID.
		/// </summary>
		private DevExpress.XtraEditors.LookUpEdit lupShop;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.DateEdit dtDate;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Storage lookup whose value is F_StorageNum; together with the shop it keys every query
		/// and insert in this form.
		/// </summary>
		private DevExpress.XtraEditors.LookUpEdit lupStorage;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Main action button; its Text ("开始盘点" or "结束盘点") is the mode flag that
		/// simpleButton1_Click branches on.
		/// </summary>
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Check scope: 0 is a full count and 1 a partial count; the selected index is stored as
		/// F_CheckState.
		/// </summary>
		private DevExpress.XtraEditors.RadioGroup rgCheckState;
		/// <summary>
		/// Lock kind 0 to 3 (brand, region, major class, minor class); the index is also the tab
		/// page index, the F_CheckType value and the intFlag passed to the selection dialog.
		/// </summary>
		private DevExpress.XtraEditors.RadioGroup rgKind;
		private DevExpress.XtraEditors.SimpleButton sbSelect;
		/// <summary>
		/// Tab headers are hidden, so rgKind_SelectedIndexChanged is the only thing that switches
		/// the visible grid.
		/// </summary>
		private DevExpress.XtraTab.XtraTabControl TabPage;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.XtraGrid.GridControl gcBrand;
		private DevExpress.XtraGrid.Views.Grid.GridView gvBrand;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
		private DevExpress.XtraGrid.GridControl gcTypeParent;
		private DevExpress.XtraGrid.GridControl gcTypeGroup;
		private DevExpress.XtraGrid.GridControl gcType;
		private DevExpress.XtraGrid.Views.Grid.GridView gvTypeParent;
		private DevExpress.XtraGrid.Views.Grid.GridView gvTypeGroup;
		private DevExpress.XtraGrid.Views.Grid.GridView gvType;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
		private System.ComponentModel.IContainer components = null;

		public frmSetCheck()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#region 窗体Dispose
		/// <summary> 
		/// Clean up any resources being used.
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
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Besides layout, this wires every event handler below and sets the starting states:
		/// rgCheckState at 0, and rgKind, TabPage, sbSelect and lupShop disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rgCheckState = new DevExpress.XtraEditors.RadioGroup();
			this.dtDate = new DevExpress.XtraEditors.DateEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.lupStorage = new DevExpress.XtraEditors.LookUpEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.lupShop = new DevExpress.XtraEditors.LookUpEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.label6 = new System.Windows.Forms.Label();
			this.rgKind = new DevExpress.XtraEditors.RadioGroup();
			this.sbSelect = new DevExpress.XtraEditors.SimpleButton();
			this.TabPage = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.gcBrand = new DevExpress.XtraGrid.GridControl();
			this.gvBrand = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.gcTypeParent = new DevExpress.XtraGrid.GridControl();
			this.gvTypeParent = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
			this.gcTypeGroup = new DevExpress.XtraGrid.GridControl();
			this.gvTypeGroup = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
			this.gcType = new DevExpress.XtraGrid.GridControl();
			this.gvType = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rgCheckState.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lupStorage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lupShop.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgKind.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TabPage)).BeginInit();
			this.TabPage.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcBrand)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvBrand)).BeginInit();
			this.xtraTabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcTypeParent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvTypeParent)).BeginInit();
			this.xtraTabPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcTypeGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvTypeGroup)).BeginInit();
			this.xtraTabPage4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvType)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rgCheckState);
			this.groupBox1.Controls.Add(this.dtDate);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.lupStorage);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.lupShop);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(13, 24);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(469, 88);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// rgCheckState
			// 
			this.rgCheckState.EditValue = 0;
			this.rgCheckState.Location = new System.Drawing.Point(271, 47);
			this.rgCheckState.Name = "rgCheckState";
			this.rgCheckState.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgCheckState.Properties.Appearance.Options.UseBackColor = true;
			this.rgCheckState.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "全部盘点"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "部分盘点")});
			this.rgCheckState.Size = new System.Drawing.Size(189, 35);
			this.rgCheckState.TabIndex = 7;
			this.rgCheckState.SelectedIndexChanged += new System.EventHandler(this.rgCheckState_SelectedIndexChanged);
			// 
			// dtDate
			// 
			this.dtDate.EditValue = "2009-02-28";
			this.dtDate.Location = new System.Drawing.Point(76, 51);
			this.dtDate.Name = "dtDate";
			this.dtDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dtDate.Size = new System.Drawing.Size(166, 21);
			this.dtDate.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ForeColor = System.Drawing.Color.Blue;
			this.label3.Location = new System.Drawing.Point(15, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(59, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "开盘日期:";
			// 
			// lupStorage
			// 
			this.lupStorage.Location = new System.Drawing.Point(322, 19);
			this.lupStorage.Name = "lupStorage";
			this.lupStorage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.lupStorage.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
				new DevExpress.XtraEditors.Controls.LookUpColumnInfo("F_StorageName")});
			this.lupStorage.Properties.NullText = "";
			this.lupStorage.Properties.ShowFooter = false;
			this.lupStorage.Properties.ShowHeader = false;
			this.lupStorage.Size = new System.Drawing.Size(137, 21);
			this.lupStorage.TabIndex = 3;
			this.lupStorage.EditValueChanged += new System.EventHandler(this.lupStorage_EditValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.Color.Blue;
			this.label2.Location = new System.Drawing.Point(269, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(47, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "仓\u3000库:";
			// 
			// lupShop
			// 
			this.lupShop.Enabled = false;
			this.lupShop.Location = new System.Drawing.Point(76, 19);
			this.lupShop.Name = "lupShop";
			this.lupShop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.lupShop.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
				new DevExpress.XtraEditors.Controls.LookUpColumnInfo("F_ShopName")});
			this.lupShop.Properties.NullText = "";
			this.lupShop.Properties.ShowFooter = false;
			this.lupShop.Properties.ShowHeader = false;
			this.lupShop.Size = new System.Drawing.Size(166, 21);
			this.lupShop.TabIndex = 1;
			this.lupShop.EditValueChanged += new System.EventHandler(this.lupShop_EditValueChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.Color.Blue;
			this.label1.Location = new System.Drawing.Point(15, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "店 铺:";
			// 
			// simpleButton1
			// 
			this.simpleButton1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.simpleButton1.Appearance.Options.UseFont = true;
			this.simpleButton1.Location = new System.Drawing.Point(317, 376);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(75, 23);
			this.simpleButton1.TabIndex = 1;
			this.simpleButton1.Text = "开始盘点";
			this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
			// 
			// simpleButton2
			// 
			this.simpleButton2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.simpleButton2.Appearance.Options.UseFont = true;
			this.simpleButton2.Location = new System.Drawing.Point(398, 376);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(75, 23);
			this.simpleButton2.TabIndex = 2;
			this.simpleButton2.Text = "关闭";
			this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(12, 9);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(269, 12);
			this.label6.TabIndex = 7;
			this.label6.Text = "盘点设定将记录本次盘点时间，直到盘点结束！！";
			// 
			// rgKind
			// 
			this.rgKind.EditValue = 0;
			this.rgKind.Enabled = false;
			this.rgKind.Location = new System.Drawing.Point(13, 118);
			this.rgKind.Name = "rgKind";
			this.rgKind.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgKind.Properties.Appearance.Options.UseBackColor = true;
			this.rgKind.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "品牌"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "区域"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "大类"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "小类")});
			this.rgKind.Size = new System.Drawing.Size(469, 29);
			this.rgKind.TabIndex = 8;
			this.rgKind.SelectedIndexChanged += new System.EventHandler(this.rgKind_SelectedIndexChanged);
			// 
			// sbSelect
			// 
			this.sbSelect.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.sbSelect.Appearance.Options.UseFont = true;
			this.sbSelect.Enabled = false;
			this.sbSelect.Location = new System.Drawing.Point(16, 376);
			this.sbSelect.Name = "sbSelect";
			this.sbSelect.Size = new System.Drawing.Size(93, 23);
			this.sbSelect.TabIndex = 10;
			this.sbSelect.Text = "选取资料(F3)";
			this.sbSelect.Click += new System.EventHandler(this.sbSelect_Click);
			// 
			// TabPage
			// 
			this.TabPage.Enabled = false;
			this.TabPage.Location = new System.Drawing.Point(14, 148);
			this.TabPage.Name = "TabPage";
			this.TabPage.SelectedTabPage = this.xtraTabPage1;
			this.TabPage.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
			this.TabPage.Size = new System.Drawing.Size(468, 222);
			this.TabPage.TabIndex = 11;
			this.TabPage.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
				this.xtraTabPage1,
				this.xtraTabPage2,
				this.xtraTabPage3,
				this.xtraTabPage4});
			this.TabPage.Text = "xtraTabControl1";
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Controls.Add(this.gcBrand);
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Size = new System.Drawing.Size(462, 216);
			this.xtraTabPage1.Text = "xtraTabPage1";
			// 
			// gcBrand
			// 
			this.gcBrand.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcBrand.EmbeddedNavigator.Name = "";
			this.gcBrand.Location = new System.Drawing.Point(0, 0);
			this.gcBrand.MainView = this.gvBrand;
			this.gcBrand.Name = "gcBrand";
			this.gcBrand.Size = new System.Drawing.Size(462, 216);
			this.gcBrand.TabIndex = 0;
			this.gcBrand.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.gvBrand});
			this.gcBrand.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gcBrand_KeyDown);
			// 
			// gvBrand
			// 
			this.gvBrand.Appearance.HeaderPanel.Options.UseTextOptions = true;
			this.gvBrand.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvBrand.Appearance.HeaderPanel.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.gvBrand.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.gridColumn1,
				this.gridColumn2});
			this.gvBrand.GridControl = this.gcBrand;
			this.gvBrand.Name = "gvBrand";
			this.gvBrand.OptionsBehavior.Editable = false;
			this.gvBrand.OptionsCustomization.AllowFilter = false;
			this.gvBrand.OptionsView.ColumnAutoWidth = false;
			this.gvBrand.OptionsView.ShowGroupPanel = false;
			// 
			// gridColumn1
			// 
			this.gridColumn1.Caption = "品牌编号";
			this.gridColumn1.FieldName = "F_BrandNum";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 0;
			this.gridColumn1.Width = 116;
			// 
			// gridColumn2
			// 
			this.gridColumn2.Caption = "品牌名称";
			this.gridColumn2.FieldName = "F_BrandName";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.Visible = true;
			this.gridColumn2.VisibleIndex = 1;
			this.gridColumn2.Width = 188;
			// 
			// xtraTabPage2
			// 
			this.xtraTabPage2.Controls.Add(this.gcTypeParent);
			this.xtraTabPage2.Name = "xtraTabPage2";
			this.xtraTabPage2.Size = new System.Drawing.Size(485, 216);
			this.xtraTabPage2.Text = "xtraTabPage2";
			// 
			// gcTypeParent
			// 
			this.gcTypeParent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcTypeParent.EmbeddedNavigator.Name = "";
			this.gcTypeParent.Location = new System.Drawing.Point(0, 0);
			this.gcTypeParent.MainView = this.gvTypeParent;
			this.gcTypeParent.Name = "gcTypeParent";
			this.gcTypeParent.Size = new System.Drawing.Size(485, 216);
			this.gcTypeParent.TabIndex = 1;
			this.gcTypeParent.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.gvTypeParent});
			// 
			// gvTypeParent
			// 
			this.gvTypeParent.Appearance.HeaderPanel.Options.UseTextOptions = true;
			this.gvTypeParent.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvTypeParent.Appearance.HeaderPanel.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.gvTypeParent.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.gridColumn3,
				this.gridColumn4});
			this.gvTypeParent.GridControl = this.gcTypeParent;
			this.gvTypeParent.Name = "gvTypeParent";
			this.gvTypeParent.OptionsBehavior.Editable = false;
			this.gvTypeParent.OptionsCustomization.AllowFilter = false;
			this.gvTypeParent.OptionsView.ColumnAutoWidth = false;
			this.gvTypeParent.OptionsView.ShowGroupPanel = false;
			this.gvTypeParent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvTypeParent_KeyDown);
			// 
			// gridColumn3
			// 
			this.gridColumn3.Caption = "区域编码";
			this.gridColumn3.FieldName = "F_TypeParentNum";
			this.gridColumn3.Name = "gridColumn3";
			this.gridColumn3.Visible = true;
			this.gridColumn3.VisibleIndex = 0;
			this.gridColumn3.Width = 101;
			// 
			// gridColumn4
			// 
			this.gridColumn4.Caption = "区域名称";
			this.gridColumn4.FieldName = "F_TypeParent";
			this.gridColumn4.Name = "gridColumn4";
			this.gridColumn4.Visible = true;
			this.gridColumn4.VisibleIndex = 1;
			this.gridColumn4.Width = 197;
			// 
			// xtraTabPage3
			// 
			this.xtraTabPage3.Controls.Add(this.gcTypeGroup);
			this.xtraTabPage3.Name = "xtraTabPage3";
			this.xtraTabPage3.Size = new System.Drawing.Size(485, 216);
			this.xtraTabPage3.Text = "xtraTabPage3";
			// 
			// gcTypeGroup
			// 
			this.gcTypeGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcTypeGroup.EmbeddedNavigator.Name = "";
			this.gcTypeGroup.Location = new System.Drawing.Point(0, 0);
			this.gcTypeGroup.MainView = this.gvTypeGroup;
			this.gcTypeGroup.Name = "gcTypeGroup";
			this.gcTypeGroup.Size = new System.Drawing.Size(485, 216);
			this.gcTypeGroup.TabIndex = 2;
			this.gcTypeGroup.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.gvTypeGroup});
			// 
			// gvTypeGroup
			// 
			this.gvTypeGroup.Appearance.HeaderPanel.Options.UseTextOptions = true;
			this.gvTypeGroup.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvTypeGroup.Appearance.HeaderPanel.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.gvTypeGroup.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.gridColumn5,
				this.gridColumn6,
				this.gridColumn7});
			this.gvTypeGroup.GridControl = this.gcTypeGroup;
			this.gvTypeGroup.Name = "gvTypeGroup";
			this.gvTypeGroup.OptionsBehavior.Editable = false;
			this.gvTypeGroup.OptionsCustomization.AllowFilter = false;
			this.gvTypeGroup.OptionsView.ColumnAutoWidth = false;
			this.gvTypeGroup.OptionsView.ShowGroupPanel = false;
			this.gvTypeGroup.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvTypeGroup_KeyDown);
			// 
			// gridColumn5
			// 
			this.gridColumn5.Caption = "区域";
			this.gridColumn5.FieldName = "F_TypeParent";
			this.gridColumn5.Name = "gridColumn5";
			this.gridColumn5.Visible = true;
			this.gridColumn5.VisibleIndex = 0;
			this.gridColumn5.Width = 95;
			// 
			// gridColumn6
			// 
			this.gridColumn6.Caption = "大类编号";
			this.gridColumn6.FieldName = "F_TypeGroupNum";
			this.gridColumn6.Name = "gridColumn6";
			this.gridColumn6.Visible = true;
			this.gridColumn6.VisibleIndex = 1;
			this.gridColumn6.Width = 117;
			// 
			// gridColumn7
			// 
			this.gridColumn7.Caption = "大类名称";
			this.gridColumn7.FieldName = "F_TypeGroup";
			this.gridColumn7.Name = "gridColumn7";
			this.gridColumn7.Visible = true;
			this.gridColumn7.VisibleIndex = 2;
			this.gridColumn7.Width = 125;
			// 
			// xtraTabPage4
			// 
			this.xtraTabPage4.Controls.Add(this.gcType);
			this.xtraTabPage4.Name = "xtraTabPage4";
			this.xtraTabPage4.Size = new System.Drawing.Size(485, 216);
			this.xtraTabPage4.Text = "xtraTabPage4";
			// 
			// gcType
			// 
			this.gcType.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcType.EmbeddedNavigator.Name = "";
			this.gcType.Location = new System.Drawing.Point(0, 0);
			this.gcType.MainView = this.gvType;
			this.gcType.Name = "gcType";
			this.gcType.Size = new System.Drawing.Size(485, 216);
			this.gcType.TabIndex = 3;
			this.gcType.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.gvType});
			// 
			// gvType
			// 
			this.gvType.Appearance.HeaderPanel.Options.UseTextOptions = true;
			this.gvType.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvType.Appearance.HeaderPanel.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.gvType.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.gridColumn8,
				this.gridColumn9,
				this.gridColumn10,
				this.gridColumn11});
			this.gvType.GridControl = this.gcType;
			this.gvType.Name = "gvType";
			this.gvType.OptionsBehavior.Editable = false;
			this.gvType.OptionsCustomization.AllowFilter = false;
			this.gvType.OptionsView.ColumnAutoWidth = false;
			this.gvType.OptionsView.ShowGroupPanel = false;
			this.gvType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvType_KeyDown);
			// 
			// gridColumn8
			// 
			this.gridColumn8.Caption = "区域";
			this.gridColumn8.FieldName = "F_TypeParent";
			this.gridColumn8.Name = "gridColumn8";
			this.gridColumn8.Visible = true;
			this.gridColumn8.VisibleIndex = 0;
			// 
			// gridColumn9
			// 
			this.gridColumn9.Caption = "大类";
			this.gridColumn9.FieldName = "F_TypeGroup";
			this.gridColumn9.Name = "gridColumn9";
			this.gridColumn9.Visible = true;
			this.gridColumn9.VisibleIndex = 1;
			// 
			// gridColumn10
			// 
			this.gridColumn10.Caption = "小类编号";
			this.gridColumn10.FieldName = "F_TypeNum";
			this.gridColumn10.Name = "gridColumn10";
			this.gridColumn10.Visible = true;
			this.gridColumn10.VisibleIndex = 2;
			// 
			// gridColumn11
			// 
			this.gridColumn11.Caption = "小类名称";
			this.gridColumn11.FieldName = "F_TypeName";
			this.gridColumn11.Name = "gridColumn11";
			this.gridColumn11.Visible = true;
			this.gridColumn11.VisibleIndex = 3;
			// 
			// frmSetCheck
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(493, 407);
			this.Controls.Add(this.TabPage);
			this.Controls.Add(this.sbSelect);
			this.Controls.Add(this.rgKind);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.simpleButton2);
			this.Controls.Add(this.simpleButton1);
			this.Controls.Add(this.groupBox1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSetCheck";
			this.Text = "盘点设定";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSetCheck_KeyDown);
			this.Load += new System.EventHandler(this.frmSetCheck_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.rgCheckState.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lupStorage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lupShop.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgKind.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TabPage)).EndInit();
			this.TabPage.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcBrand)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvBrand)).EndInit();
			this.xtraTabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcTypeParent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvTypeParent)).EndInit();
			this.xtraTabPage3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcTypeGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvTypeGroup)).EndInit();
			this.xtraTabPage4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvType)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region SQL取值
		/// <summary>
		/// Turns a value into text for a quoted SQL literal: Convert.ToString gives an empty string
		/// for null, and each single quote is doubled, so O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlValue(object value)
		{
			return Convert.ToString(value).Replace("'", "''");
		}
		#endregion

		#region 绑定数据
		/// <summary>
		/// Fills the shop lookup from t_Shop, selects the current shop and sets the date to now.
		/// When the assignment changes EditValue, lupShop_EditValueChanged runs and loads that
		/// shop's storages.
		/// </summary>
		private void BindData()
		{
			POS.Class.Base Base = new POS.Class.Base();
			DataSet MyDataSet = Base.GetDs("select F_ShopNum,F_ShopName from t_Shop");
			lupShop.Properties.DataSource = MyDataSet.Tables[0].DefaultView;
			lupShop.Properties.DisplayMember = "F_ShopName";
			lupShop.Properties.ValueMember  = "F_ShopNum";
			lupShop.EditValue = SysVar.sShopID;
			dtDate.EditValue = System.DateTime.Now;
			if(SysVar.IsMainShop())
				lupShop.Enabled = true;
			else
				lupShop.Enabled = false;
		}
		#endregion
 
		#region 加载数据
		/// <summary>
		/// Rebinds all four lock grids for the current shop and storage, each joining a lock table
		/// to its name tables. The region, major-class and minor-class queries join up the class
		/// chain, so a lock row only appears if every parent level exists.
		/// </summary>
		private void LoadData()
		{
			string sSQL="";
			POS.Class.Base Base = new POS.Class.Base();
			sSQL = "select a.*,b.F_BrandName from t_LockBrand a,t_Brand b ";
			sSQL += "where a.F_BrandNum = b.F_BrandNum and F_ShopNum = '"+SqlValue(lupShop.EditValue)+"' and F_StorageNum = '"+SqlValue(this.lupStorage.EditValue)+"'";
			DataSet MyDataBrand=Base.GetDs(sSQL);
			this.gcBrand.DataSource = MyDataBrand.Tables[0].DefaultView;
			sSQL = "select a.*,b.F_TypeParent from t_LockTypeParent a,t_TypeParent b ";
			sSQL += "where a.F_TypeParentNum = b.F_TypeParentNum and a.F_ShopNum = '"+SqlValue(lupShop.EditValue)+"' and F_StorageNum = '"+SqlValue(this.lupStorage.EditValue)+"'";
			DataSet MyDataTypeParent=Base.GetDs(sSQL);
			this.gcTypeParent.DataSource = MyDataTypeParent.Tables[0].DefaultView;
			sSQL = "select a.*,b.F_TypeGroup,c.F_TypeParent from t_LockTypeGroup a,t_TypeGroup b,t_TypeParent c ";
			sSQL += "where a.F_TypeGroupNum = b.F_TypeGroupNum and b.F_TypeParentNum = c.F_TypeParentNum and a.F_ShopNum = '"+SqlValue(lupShop.EditValue)+"' and F_StorageNum = '"+SqlValue(this.lupStorage.EditValue)+"'";
			DataSet MyDataTypeGroup=Base.GetDs(sSQL);
			this.gcTypeGroup.DataSource = MyDataTypeGroup.Tables[0].DefaultView;
			sSQL = "select a.*,b.F_TypeName,c.F_TypeGroup,d.F_TypeParent from t_LockType a,t_Type b,t_TypeGroup c,t_TypeParent d ";
			sSQL += "where a.F_TypeNum = b.F_TypeNum and b.F_TypeGroupNum = c.F_TypeGroupNum and c.F_TypeParentNum = d.F_TypeParentNum and a.F_ShopNum = '"+SqlValue(lupShop.EditValue)+"' and F_StorageNum = '"+SqlValue(this.lupStorage.EditValue)+"'";
			DataSet MyDataType=Base.GetDs(sSQL);
			this.gcType.DataSource = MyDataType.Tables[0].DefaultView;
		}
		#endregion 

		#region 关闭窗体
		private void simpleButton2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		#region 窗体Load
		private void frmSetCheck_Load(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion

		#region 加载仓库
		/// <summary>
		/// Reloads the storage list for the selected shop. simpleButton1_Click also calls it with
		/// null arguments to refresh the list after a start or an end.
		/// </summary>
		private void lupShop_EditValueChanged(object sender, System.EventArgs e)
		{
			POS.Class.Base Base = new POS.Class.Base();
			DataSet MyDataStorage=Base.GetDs("select F_StorageNum,F_StorageName from t_StorageName where F_ShopNum = '"+SqlValue(this.lupShop.EditValue)+"'");
			this.lupStorage.Properties.DataSource = MyDataStorage.Tables[0].DefaultView;
			lupStorage.Properties.DisplayMember = "F_StorageName";
			lupStorage.Properties.ValueMember = "F_StorageNum";
			MyDataStorage.Dispose();
		}
		#endregion

		#region 开始盘点
		/// <summary>
		/// One handler for both modes, chosen by the button text. A successful start switches the
		/// text to end, and a successful end switches it back.
		/// </summary>
		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
			POS.Class.Base Base = new POS.Class.Base();
			DateTime dtCheckDate = this.dtDate.DateTime;
			// _yearMonth is the year and month before the check date, with the month padded to two
			// digits: a March date gives the year plus "02", and a January date gives the previous
			// year plus "12".
			DateTime dtCurDate = dtCheckDate.AddMonths(-1);
			string _years = dtCurDate.Year.ToString();
			string _month = dtCurDate.Month.ToString().PadLeft(2,'0');
			string _yearMonth = _years + _month;
			if(this.simpleButton1.Text=="开始盘点")
			{
				if(this.lupStorage.Text.Length==0)
				{
					POS.Class.BaseClass.YcMsg("请选择仓库！");
					this.lupStorage.Focus();
					return;
				}
				else
				{
					if(POS.Class.BaseClass.YcMsgBox("真的对此店设定盘点状态吗？")==System.Windows.Forms.DialogResult.Yes)
					{
						// sp_NotCheckOne returns unapproved bills up to the check date; if there
						// is any row, they are listed in frmNotCheckOne and the start is
						// abandoned.
						DataSet ds = Base.GetDs("sp_NotCheckOne '" + this.dtDate.DateTime.ToString() + "','" + SqlValue(this.lupShop.EditValue) + "','" + SqlValue(this.lupStorage.EditValue) + "'");
						if (ds.Tables[0].Rows.Count > 0)
						{
							POS.Class.BaseClass.YcMsg("本店在盘点前还有单据未审核，请检查！");
							frmNotCheckOne frmT = new frmNotCheckOne(ds);
							frmT.ShowDialog();
							frmT.Dispose();
							return;
						}
						// The check date's own month must not be closed yet.
						if (SysVar.IsMonthCheck(this.dtDate.DateTime))
						{
							POS.Class.BaseClass.YcErrMsg("本月已月结,不能开始盘点！");
							return;
						}
						// Computes the previous month by hand; month 1 rolls to 12 of the prior
						// year. specDate is day 1 of that month.
						int year = this.dtDate.DateTime.Year;
						int month = this.dtDate.DateTime.Month;
						if (month == 1)
						{
							month = 12;
							year--;
						}
						else
						{
							month--;
						}
						DateTime specDate = Convert.ToDateTime(year.ToString() + "-" + month.ToString().PadLeft(2, '0') + "-1");
						// When the previous month is not closed, the earliest t_StockIn bill date
						// decides. If it falls before day 1 of the check month, there was earlier
						// stock movement and the start is refused. If t_StockIn has no bills, the
						// start is refused as needing no count. Otherwise the start goes ahead.
						if (!SysVar.IsMonthCheck(specDate))
						{
							DataSet ds2 = POS.Class.BaseClass.GetDataSet("SELECT MIN(F_BillDate) AS F_BillDate FROM t_StockIn");
							if (ds2.Tables[0].Rows.Count > 0 && ds2.Tables[0].Rows[0][0] != DBNull.Value)
							{
								DateTime beginDate = DateTime.Parse(ds2.Tables[0].Rows[0][0].ToString());
								if (beginDate < specDate.AddMonths(1))
								{
									POS.Class.BaseClass.YcErrMsg("上月还没月结,不能开始盘点！");
									return;
								}
							}
							else
							{
								POS.Class.BaseClass.YcErrMsg("本月没有进货,不需要盘点！");
								return;
							}
						}
						// A partial count needs at least one lock row of the chosen kind. With
						// none, the handler returns without a message and nothing is written.
						if (this.rgCheckState.SelectedIndex == 1)
						{
							switch (this.rgKind.SelectedIndex)
							{
								case 0:
									if (((DataView)this.gcBrand.DataSource).Table.Rows.Count == 0)
									{
										return;
									}
									break;

								case 1:
									if (((DataView)this.gcTypeParent.DataSource).Table.Rows.Count == 0)
									{
										return;
									}
									break;

								case 2:
									if (((DataView)this.gcTypeGroup.DataSource).Table.Rows.Count == 0)
									{
										return;
									}
									break;

								case 3:
									if (((DataView)this.gcType.DataSource).Table.Rows.Count == 0)
									{
										return;
									}
									break;
							}
						}
						// The adjustment procedure runs before the t_LockCheck insert. The
						// inserted state and kind indexes are what lupStorage_EditValueChanged
						// reads back to restore this form.
						Base.ExecuteSQL("sp_AdjustCheckStorage '" + _yearMonth + "','" + this.dtDate.DateTime.ToString() + "','" + SqlValue(this.lupShop.EditValue) + "','" + SqlValue(this.lupStorage.EditValue) + "'");
						Base.ExecuteSQL("insert into t_LockCheck(F_ShopNum,F_StorageNum,F_CheckDate,F_CheckState,F_CheckType) values('"+SqlValue(this.lupShop.EditValue)+"','"+SqlValue(this.lupStorage.EditValue)+"','"+SqlValue(this.dtDate.EditValue)+"',"+this.rgCheckState.SelectedIndex.ToString()+","+this.rgKind.SelectedIndex+")");
						POS.Class.BaseClass.YcMsg("盘点状态设定成功！");
						this.lupShop_EditValueChanged(null,null);
						this.simpleButton1.Text = "结束盘点";
					}
				}
			}
			else
			{
				if(this.lupStorage.Text.Length==0)
				{
					POS.Class.BaseClass.YcMsg("请选择仓库！");
					this.lupStorage.Focus();
					return;
				}
				if(POS.Class.BaseClass.YcMsgBox("真的对此店结束盘点吗？")==System.Windows.Forms.DialogResult.Yes)
				{
					// Expects a t_LockCheck row for this shop and storage; with none, Rows[0]
					// throws before anything is deleted.
					DataSet MyDataSet=Base.GetDs("select F_CheckDate from t_LockCheck where F_ShopNum = '"+SqlValue(lupShop.EditValue)+"'and F_StorageNum='"+SqlValue(this.lupStorage.EditValue)+"'");
					DateTime LockDate = Convert.ToDateTime(MyDataSet.Tables[0].Rows[0]["F_CheckDate"]);
					DateTime ConfrimDate = this.dtDate.DateTime.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
					POS.Class.SysClass MySys = new POS.Class.SysClass();
					// Removing both rows takes the storage out of check mode, so the next storage
					// selection shows the start button and the current date again.
					Base.ExecuteSQL("delete from t_StorageGoodsLock where F_ShopNum = '"+SqlValue(this.lupShop.EditValue)+"' and F_StorageNum = '"+SqlValue(this.lupStorage.EditValue)+"'");
					Base.ExecuteSQL("delete from t_LockCheck where F_ShopNum = '"+SqlValue(this.lupShop.EditValue)+"' and F_StorageNum = '"+SqlValue(this.lupStorage.EditValue)+"'");
					POS.Class.BaseClass.YcMsg("盘点结束成功！");
					this.lupShop_EditValueChanged(null,null);
					this.simpleButton1.Text = "开始盘点";
				}
			}
		}
		#endregion
 
		#region 选择锁定商品
		/// <summary>
		/// Opens frmSelLockData filtered by the lock kind. On OK, it inserts one lock row per
		/// selected grid row into the table matching rgKind, using that kind's key column from the
		/// row.
		/// </summary>
		private void SelData()
		{
			string sSQL="";
			POS.Class.Base Base = new POS.Class.Base();
			frmSelLockData frmT = new frmSelLockData();
			frmT.intFlag = rgKind.SelectedIndex;
			if(frmT.ShowDialog()==System.Windows.Forms.DialogResult.OK)
			{
				int[] rows=frmT.gvCheckData.GetSelectedRows(); 
				for(int i=0;i<rows.Length;i++)
				{
					DataRow MyRow = frmT.gvCheckData.GetDataRow(rows[i]);
					switch(rgKind.SelectedIndex)
					{
						case 0:
							sSQL= "insert into t_LockBrand(F_ShopNum,F_StorageNum,F_BrandNum) values('"+SqlValue(this.lupShop.EditValue)+"','"+SqlValue(this.lupStorage.EditValue)+"','"+SqlValue(MyRow["F_BrandNum"])+"')";
							break;
						case 1:
							sSQL= "insert into t_LockTypeParent(F_ShopNum,F_StorageNum,F_TypeParentNum) values('"+SqlValue(this.lupShop.EditValue)+"','"+SqlValue(this.lupStorage.EditValue)+"','"+SqlValue(MyRow["F_TypeParentNum"])+"')";
							break;
						case 2:
							sSQL= "insert into t_LockTypeGroup(F_ShopNum,F_StorageNum,F_TypeGroupNum) values('"+SqlValue(this.lupShop.EditValue)+"','"+SqlValue(this.lupStorage.EditValue)+"','"+SqlValue(MyRow["F_TypeGroupNum"])+"')";
							break;
						case 3:
							sSQL= "insert into t_LockType(F_ShopNum,F_StorageNum,F_TypeNum) values('"+SqlValue(this.lupShop.EditValue)+"','"+SqlValue(this.lupStorage.EditValue)+"','"+SqlValue(MyRow["F_TypeNum"])+"')";
							break;
					}
					Base.ExecuteSQL(sSQL);
				}
			}
			frmT.Dispose();
 		}
		#endregion
 
		#region 切换标签
		/// <summary>
		/// Keeps the visible grid in step with the lock kind, because tab index and kind index line
		/// up 0 to 3.
		/// </summary>
		private void rgKind_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TabPage.SelectedTabPageIndex = rgKind.SelectedIndex;
 		}
		#endregion
 
		#region 选取资料
		/// <summary>
		/// A storage is required because every lock row is keyed by shop and storage. LoadData runs
		/// after SelData so newly inserted rows show.
		/// </summary>
		private void sbSelect_Click(object sender, System.EventArgs e)
		{
			if(lupStorage.Text.Length==0)
			{
				POS.Class.BaseClass.YcMsg("请选择仓库！");
				this.lupStorage.Focus();
				return;
			}
			SelData();
			LoadData();
		}
		#endregion
 
		#region 选择仓库
		/// <summary>
		/// Restores the saved state for the selected storage and refreshes the grids.
		/// </summary>
		private void lupStorage_EditValueChanged(object sender, System.EventArgs e)
		{
			POS.Class.Base Base = new POS.Class.Base();
			if(lupStorage.Text.Length==0)
			{
				POS.Class.BaseClass.YcMsg("请选择仓库");
				return;
			}
			DataSet MyDataSet=Base.GetDs("select F_CheckState,F_CheckType from t_LockCheck where F_ShopNum = '"+SqlValue(this.lupShop.EditValue)+"' and F_StorageNum = '"+SqlValue(this.lupStorage.EditValue)+"'");
			if(MyDataSet.Tables[0].Rows.Count>0)
			{
				// Setting rgCheckState here raises rgCheckState_SelectedIndexChanged, which
				// enables or disables rgKind, TabPage and sbSelect.
				rgCheckState.SelectedIndex = Convert.ToInt32(MyDataSet.Tables[0].Rows[0]["F_CheckState"]);
				rgKind.SelectedIndex = Convert.ToInt32(MyDataSet.Tables[0].Rows[0]["F_CheckType"]);
			}
			LoadData();
			// An existing t_LockCheck row means a count is in progress: the saved check date is
			// shown and selection is disabled. Without one, the form is ready to start, and
			// selection is enabled only for a partial count. These lines run after the handler
			// above and so override its sbSelect setting.
			MyDataSet=Base.GetDs("select * from t_LockCheck where F_ShopNum = '"+SqlValue(this.lupShop.EditValue)+"' and F_StorageNum='"+SqlValue(this.lupStorage.EditValue)+"'");
			if(MyDataSet.Tables[0].Rows.Count>0)
			{
				this.label3.Text = "盘点日期";
				this.simpleButton1.Text="结束盘点";
				this.dtDate.DateTime = Convert.ToDateTime(MyDataSet.Tables[0].Rows[0]["F_CheckDate"]);
				sbSelect.Enabled = false;
			}
			else
			{
				this.label3.Text = "盘点日期";
				this.simpleButton1.Text="开始盘点";
				this.dtDate.DateTime= System.DateTime.Now;
				sbSelect.Enabled = rgCheckState.SelectedIndex == 1;
			}
		}
		#endregion
 
		#region 删除品牌
		/// <summary>
		/// Delete on a focused row asks for confirmation and deletes the lock row, keyed by the
		/// row's own shop, storage and brand. A negative FocusedRowHandle means there is no data
		/// row, so the handler does nothing. The grid row is removed only when ExecuteSQL returns
		/// 0. This handler is attached to the GridControl; the other three are attached to their
		/// views.
		/// </summary>
		private void gcBrand_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
				if(this.gvBrand.FocusedRowHandle<0)
					return;
				if(POS.Class.BaseClass.YcMsgBox2("真的要移除选定品牌吗？")==DialogResult.No)
					return;
				DataRow MyRow=this.gvBrand.GetDataRow(this.gvBrand.FocusedRowHandle);
				POS.Class.Base Base = new POS.Class.Base();
				if(Base.ExecuteSQL("delete from t_LockBrand where F_ShopNum = '"+SqlValue(MyRow["F_ShopNum"])+"' and F_StorageNum = '"+SqlValue(MyRow["F_StorageNum"])+"' and F_BrandNum = '"+SqlValue(MyRow["F_BrandNum"])+"'")==0)
					this.gvBrand.DeleteRow(this.gvBrand.FocusedRowHandle);
			}
		}
		#endregion
 
		#region 删除区域
		/// <summary>
		/// Same flow as the brand delete, keyed by F_TypeParentNum in t_LockTypeParent.
		/// </summary>
		private void gvTypeParent_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
				if(this.gvTypeParent.FocusedRowHandle<0)
					return;
				if(POS.Class.BaseClass.YcMsgBox2("真的要移除选定区域吗？")==DialogResult.No)
					return;
				DataRow MyRow=this.gvTypeParent.GetDataRow(this.gvTypeParent.FocusedRowHandle);
				POS.Class.Base Base = new POS.Class.Base();
				if(Base.ExecuteSQL("delete from t_LockTypeParent where F_ShopNum = '"+SqlValue(MyRow["F_ShopNum"])+"' and F_StorageNum = '"+SqlValue(MyRow["F_StorageNum"])+"' and F_TypeParentNum = '"+SqlValue(MyRow["F_TypeParentNum"])+"'")==0)
					this.gvTypeParent.DeleteRow(this.gvTypeParent.FocusedRowHandle);
			}
		}
		#endregion
 
		#region 删除大类
		/// <summary>
		/// Same flow as the brand delete, keyed by F_TypeGroupNum in t_LockTypeGroup.
		/// </summary>
		private void gvTypeGroup_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
				if(this.gvTypeGroup.FocusedRowHandle<0)
					return;
				if(POS.Class.BaseClass.YcMsgBox2("真的要移除选定大类吗？")==DialogResult.No)
					return;
				DataRow MyRow=this.gvTypeGroup.GetDataRow(this.gvTypeGroup.FocusedRowHandle);
				POS.Class.Base Base = new POS.Class.Base();
				if(Base.ExecuteSQL("delete from t_LockTypeGroup where F_ShopNum = '"+SqlValue(MyRow["F_ShopNum"])+"' and F_StorageNum = '"+SqlValue(MyRow["F_StorageNum"])+"' and F_TypeGroupNum = '"+SqlValue(MyRow["F_TypeGroupNum"])+"'")==0)
					this.gvTypeGroup.DeleteRow(this.gvTypeGroup.FocusedRowHandle);
			}
		}
		#endregion
 
		#region 删除小类
		/// <summary>
		/// Same flow as the brand delete, keyed by F_TypeNum in t_LockType.
		/// </summary>
		private void gvType_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
				if(this.gvType.FocusedRowHandle<0)
					return;
				if(POS.Class.BaseClass.YcMsgBox2("真的要移除选定小类吗？")==DialogResult.No)
					return;
				DataRow MyRow=this.gvType.GetDataRow(this.gvType.FocusedRowHandle);
				POS.Class.Base Base = new POS.Class.Base();
				if(Base.ExecuteSQL("delete from t_LockType where F_ShopNum = '"+SqlValue(MyRow["F_ShopNum"])+"' and F_StorageNum = '"+SqlValue(MyRow["F_StorageNum"])+"' and F_TypeNum = '"+SqlValue(MyRow["F_TypeNum"])+"'")==0)
					this.gvType.DeleteRow(this.gvType.FocusedRowHandle);
			}
		}
		#endregion
 
		#region 窗体快捷键
		/// <summary>
		/// F1 opens frmHelpMe with this form's Name as the topic, and Escape closes the form.
		/// </summary>
		private void frmSetCheck_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			{
				frmHelpMe frmT = new frmHelpMe();
				frmT.strName = this.Name;
				frmT.ShowDialog();
				frmT.Dispose();
			}
			if (e.KeyCode == Keys.Escape)
			{
				this.Close();
			}
		}
		#endregion

		#region 选择盘点方式
		/// <summary>
		/// A full count (index 0) disables kind choice, lock grids and selection; a partial count
		/// enables all three.
		/// </summary>
		private void rgCheckState_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.rgCheckState.SelectedIndex==0)
			{
				this.rgKind.Enabled = false;
				this.TabPage.Enabled = false;
				this.sbSelect.Enabled = false;
			}
			else
			{
				this.rgKind.Enabled = true;
				this.TabPage.Enabled = true;
				this.sbSelect.Enabled = true;
			}
		}
		#endregion
	}
}
