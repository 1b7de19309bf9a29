namespace POS
{
    partial class frmCheckPre
    {
        /// <summary>
        /// 设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCheckPre));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbPreview = new System.Windows.Forms.ToolStripButton();
            this.tbPrint = new System.Windows.Forms.ToolStripButton();
            this.tbExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbClose = new System.Windows.Forms.ToolStripButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.ckSizeTwo = new DevExpress.XtraEditors.CheckEdit();
            this.ckSize = new DevExpress.XtraEditors.CheckEdit();
            this.ckColor = new DevExpress.XtraEditors.CheckEdit();
            this.ckStyle = new DevExpress.XtraEditors.CheckEdit();
            this.ckType = new DevExpress.XtraEditors.CheckEdit();
            this.ckTypeGroup = new DevExpress.XtraEditors.CheckEdit();
            this.ckTypeParent = new DevExpress.XtraEditors.CheckEdit();
            this.ckBrand = new DevExpress.XtraEditors.CheckEdit();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.sbRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.lupColor = new DevExpress.XtraEditors.LookUpEdit();
            this.label7 = new System.Windows.Forms.Label();
            this.lupType = new DevExpress.XtraEditors.LookUpEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.lupTypeGroup = new DevExpress.XtraEditors.LookUpEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.lupBrand = new DevExpress.XtraEditors.LookUpEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.lupStyle = new DevExpress.XtraEditors.LookUpEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.lupTypeParent = new DevExpress.XtraEditors.LookUpEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.lupShop = new DevExpress.XtraEditors.LookUpEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.gcQuery = new DevExpress.XtraGrid.GridControl();
            this.gvQuery = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.printingSystem = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            this.printableComponentLink1 = new DevExpress.XtraPrinting.PrintableComponentLink(this.components);
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckSizeTwo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckTypeGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckTypeParent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckBrand.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupTypeGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupBrand.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupTypeParent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupShop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcQuery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvQuery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbPreview,
            this.tbPrint,
            this.tbExport,
            this.toolStripSeparator1,
            this.tbClose});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(725, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tbPreview
            // 
            this.tbPreview.Image = ((System.Drawing.Image)(resources.GetObject("tbPreview.Image")));
            this.tbPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbPreview.Name = "tbPreview";
            this.tbPreview.Size = new System.Drawing.Size(49, 22);
            this.tbPreview.Text = "预览";
            this.tbPreview.Click += new System.EventHandler(this.tbPreview_Click);
            // 
            // tbPrint
            // 
            this.tbPrint.Image = ((System.Drawing.Image)(resources.GetObject("tbPrint.Image")));
            this.tbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbPrint.Name = "tbPrint";
            this.tbPrint.Size = new System.Drawing.Size(49, 22);
            this.tbPrint.Text = "打印";
            this.tbPrint.Click += new System.EventHandler(this.tbPrint_Click);
            // 
            // tbExport
            // 
            this.tbExport.Image = ((System.Drawing.Image)(resources.GetObject("tbExport.Image")));
            this.tbExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbExport.Name = "tbExport";
            this.tbExport.Size = new System.Drawing.Size(49, 22);
            this.tbExport.Text = "引出";
            this.tbExport.Click += new System.EventHandler(this.tbExport_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tbClose
            // 
            this.tbClose.Image = ((System.Drawing.Image)(resources.GetObject("tbClose.Image")));
            this.tbClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbClose.Name = "tbClose";
            this.tbClose.Size = new System.Drawing.Size(49, 22);
            this.tbClose.Text = "关闭";
            this.tbClose.Click += new System.EventHandler(this.tbClose_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.simpleButton3);
            this.panelControl1.Controls.Add(this.simpleButton2);
            this.panelControl1.Controls.Add(this.ckSizeTwo);
            this.panelControl1.Controls.Add(this.ckSize);
            this.panelControl1.Controls.Add(this.ckColor);
            this.panelControl1.Controls.Add(this.ckStyle);
            this.panelControl1.Controls.Add(this.ckType);
            this.panelControl1.Controls.Add(this.ckTypeGroup);
            this.panelControl1.Controls.Add(this.ckTypeParent);
            this.panelControl1.Controls.Add(this.ckBrand);
            this.panelControl1.Controls.Add(this.simpleButton1);
            this.panelControl1.Controls.Add(this.sbRefresh);
            this.panelControl1.Controls.Add(this.lupColor);
            this.panelControl1.Controls.Add(this.label7);
            this.panelControl1.Controls.Add(this.lupType);
            this.panelControl1.Controls.Add(this.label6);
            this.panelControl1.Controls.Add(this.lupTypeGroup);
            this.panelControl1.Controls.Add(this.label5);
            this.panelControl1.Controls.Add(this.lupBrand);
            this.panelControl1.Controls.Add(this.label4);
            this.panelControl1.Controls.Add(this.lupStyle);
            this.panelControl1.Controls.Add(this.label3);
            this.panelControl1.Controls.Add(this.lupTypeParent);
            this.panelControl1.Controls.Add(this.label2);
            this.panelControl1.Controls.Add(this.lupShop);
            this.panelControl1.Controls.Add(this.label1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 25);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(725, 85);
            this.panelControl1.TabIndex = 1;
            // 
            // simpleButton3
            // 
            this.simpleButton3.Location = new System.Drawing.Point(667, 31);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(53, 23);
            this.simpleButton3.TabIndex = 25;
            this.simpleButton3.Text = "预览";
            this.simpleButton3.Click += new System.EventHandler(this.simpleButton3_Click);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Location = new System.Drawing.Point(667, 3);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(53, 23);
            this.simpleButton2.TabIndex = 24;
            this.simpleButton2.Text = "设计";
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // ckSizeTwo
            // 
            this.ckSizeTwo.Location = new System.Drawing.Point(627, 58);
            this.ckSizeTwo.Name = "ckSizeTwo";
            this.ckSizeTwo.Properties.Caption = "二维尺码";
            this.ckSizeTwo.Size = new System.Drawing.Size(72, 19);
            this.ckSizeTwo.TabIndex = 23;
            this.ckSizeTwo.CheckedChanged += new System.EventHandler(this.ckSizeTwo_CheckedChanged);
            // 
            // ckSize
            // 
            this.ckSize.Location = new System.Drawing.Point(568, 59);
            this.ckSize.Name = "ckSize";
            this.ckSize.Properties.Caption = "尺码";
            this.ckSize.Size = new System.Drawing.Size(53, 19);
            this.ckSize.TabIndex = 22;
            // 
            // ckColor
            // 
            this.ckColor.Location = new System.Drawing.Point(509, 59);
            this.ckColor.Name = "ckColor";
            this.ckColor.Properties.Caption = "颜色";
            this.ckColor.Size = new System.Drawing.Size(53, 19);
            this.ckColor.TabIndex = 21;
            this.ckColor.CheckedChanged += new System.EventHandler(this.ckColor_CheckedChanged);
            // 
            // ckStyle
            // 
            this.ckStyle.Location = new System.Drawing.Point(450, 59);
            this.ckStyle.Name = "ckStyle";
            this.ckStyle.Properties.Caption = "款式";
            this.ckStyle.Size = new System.Drawing.Size(53, 19);
            this.ckStyle.TabIndex = 20;
            this.ckStyle.CheckedChanged += new System.EventHandler(this.ckStyle_CheckedChanged);
            // 
            // ckType
            // 
            this.ckType.Location = new System.Drawing.Point(391, 59);
            this.ckType.Name = "ckType";
            this.ckType.Properties.Caption = "小类";
            this.ckType.Size = new System.Drawing.Size(53, 19);
            this.ckType.TabIndex = 19;
            this.ckType.CheckedChanged += new System.EventHandler(this.ckType_CheckedChanged);
            // 
            // ckTypeGroup
            // 
            this.ckTypeGroup.Location = new System.Drawing.Point(332, 59);
            this.ckTypeGroup.Name = "ckTypeGroup";
            this.ckTypeGroup.Properties.Caption = "大类";
            this.ckTypeGroup.Size = new System.Drawing.Size(53, 19);
            this.ckTypeGroup.TabIndex = 18;
            this.ckTypeGroup.CheckedChanged += new System.EventHandler(this.ckTypeGroup_CheckedChanged);
            // 
            // ckTypeParent
            // 
            this.ckTypeParent.Location = new System.Drawing.Point(273, 59);
            this.ckTypeParent.Name = "ckTypeParent";
            this.ckTypeParent.Properties.Caption = "区域";
            this.ckTypeParent.Size = new System.Drawing.Size(53, 19);
            this.ckTypeParent.TabIndex = 17;
            this.ckTypeParent.CheckedChanged += new System.EventHandler(this.ckTypeParent_CheckedChanged);
            // 
            // ckBrand
            // 
            this.ckBrand.Location = new System.Drawing.Point(214, 59);
            this.ckBrand.Name = "ckBrand";
            this.ckBrand.Properties.Caption = "品牌";
            this.ckBrand.Size = new System.Drawing.Size(53, 19);
            this.ckBrand.TabIndex = 16;
            this.ckBrand.CheckedChanged += new System.EventHandler(this.ckBrand_CheckedChanged);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButton1.Appearance.Options.UseFont = true;
            this.simpleButton1.Location = new System.Drawing.Point(568, 29);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(61, 23);
            this.simpleButton1.TabIndex = 15;
            this.simpleButton1.Text = "复位(&S)";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // sbRefresh
            // 
            this.sbRefresh.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sbRefresh.Appearance.Options.UseFont = true;
            this.sbRefresh.Location = new System.Drawing.Point(568, 3);
            this.sbRefresh.Name = "sbRefresh";
            this.sbRefresh.Size = new System.Drawing.Size(61, 23);
            this.sbRefresh.TabIndex = 14;
            this.sbRefresh.Text = "刷新(&R)";
            this.sbRefresh.Click += new System.EventHandler(this.sbRefresh_Click);
            // 
            // lupColor
            // 
            this.lupColor.Enabled = false;
            this.lupColor.Location = new System.Drawing.Point(54, 57);
            this.lupColor.Name = "lupColor";
            this.lupColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lupColor.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("F_ColorName", "F_ColorName", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None)});
            this.lupColor.Properties.NullText = "";
            this.lupColor.Properties.ShowFooter = false;
            this.lupColor.Properties.ShowHeader = false;
            this.lupColor.Size = new System.Drawing.Size(119, 21);
            this.lupColor.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(13, 59);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "颜色:";
            // 
            // lupType
            // 
            this.lupType.Enabled = false;
            this.lupType.Location = new System.Drawing.Point(439, 31);
            this.lupType.Name = "lupType";
            this.lupType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lupType.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("F_TypeName", "F_TypeName", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None)});
            this.lupType.Properties.NullText = "";
            this.lupType.Properties.ShowFooter = false;
            this.lupType.Properties.ShowHeader = false;
            this.lupType.Size = new System.Drawing.Size(119, 21);
            this.lupType.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(398, 36);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "小类:";
            // 
            // lupTypeGroup
            // 
            this.lupTypeGroup.Enabled = false;
            this.lupTypeGroup.Location = new System.Drawing.Point(253, 31);
            this.lupTypeGroup.Name = "lupTypeGroup";
            this.lupTypeGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lupTypeGroup.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("F_TypeGroup", "F_TypeGroup", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None)});
            this.lupTypeGroup.Properties.NullText = "";
            this.lupTypeGroup.Properties.ShowFooter = false;
            this.lupTypeGroup.Properties.ShowHeader = false;
            this.lupTypeGroup.Size = new System.Drawing.Size(119, 21);
            this.lupTypeGroup.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(212, 35);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "大类:";
            // 
            // lupBrand
            // 
            this.lupBrand.Enabled = false;
            this.lupBrand.Location = new System.Drawing.Point(55, 31);
            this.lupBrand.Name = "lupBrand";
            this.lupBrand.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lupBrand.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("F_BrandName", "F_BrandName", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None)});
            this.lupBrand.Properties.NullText = "";
            this.lupBrand.Properties.ShowFooter = false;
            this.lupBrand.Properties.ShowHeader = false;
            this.lupBrand.Size = new System.Drawing.Size(119, 21);
            this.lupBrand.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "品牌:";
            // 
            // lupStyle
            // 
            this.lupStyle.Enabled = false;
            this.lupStyle.Location = new System.Drawing.Point(439, 4);
            this.lupStyle.Name = "lupStyle";
            this.lupStyle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lupStyle.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("F_StyleName", "F_StyleName", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None)});
            this.lupStyle.Properties.NullText = "";
            this.lupStyle.Properties.ShowFooter = false;
            this.lupStyle.Properties.ShowHeader = false;
            this.lupStyle.Size = new System.Drawing.Size(119, 21);
            this.lupStyle.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(398, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "款式:";
            // 
            // lupTypeParent
            // 
            this.lupTypeParent.Enabled = false;
            this.lupTypeParent.Location = new System.Drawing.Point(253, 4);
            this.lupTypeParent.Name = "lupTypeParent";
            this.lupTypeParent.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lupTypeParent.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("F_TypeParent", "F_TypeParent", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None)});
            this.lupTypeParent.Properties.NullText = "";
            this.lupTypeParent.Properties.ShowFooter = false;
            this.lupTypeParent.Properties.ShowHeader = false;
            this.lupTypeParent.Size = new System.Drawing.Size(119, 21);
            this.lupTypeParent.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(212, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "区域:";
            // 
            // lupShop
            // 
            this.lupShop.Location = new System.Drawing.Point(55, 4);
            this.lupShop.Name = "lupShop";
            this.lupShop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lupShop.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("F_ShopName", "F_ShopName", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None)});
            this.lupShop.Properties.NullText = "";
            this.lupShop.Properties.ShowFooter = false;
            this.lupShop.Properties.ShowHeader = false;
            this.lupShop.Size = new System.Drawing.Size(119, 21);
            this.lupShop.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "店铺:";
            // 
            // gcQuery
            // 
            this.gcQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcQuery.EmbeddedNavigator.Name = "";
            this.gcQuery.Location = new System.Drawing.Point(0, 110);
            this.gcQuery.MainView = this.gvQuery;
            this.gcQuery.Name = "gcQuery";
            this.gcQuery.Size = new System.Drawing.Size(725, 327);
            this.gcQuery.TabIndex = 2;
            this.gcQuery.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvQuery});
            // 
            // gvQuery
            // 
            this.gvQuery.GridControl = this.gcQuery;
            this.gvQuery.Name = "gvQuery";
            this.gvQuery.OptionsBehavior.Editable = false;
            this.gvQuery.OptionsCustomization.AllowFilter = false;
            this.gvQuery.OptionsPrint.AutoWidth = false;
            this.gvQuery.OptionsView.ColumnAutoWidth = false;
            this.gvQuery.OptionsView.ShowFooter = true;
            this.gvQuery.OptionsView.ShowGroupPanel = false;
            this.gvQuery.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvQuery_FocusedRowChanged);
            // 
            // printingSystem
            // 
            this.printingSystem.Links.AddRange(new object[] {
            this.printableComponentLink1});
            // 
            // printableComponentLink1
            // 
            this.printableComponentLink1.Component = this.gcQuery;
            this.printableComponentLink1.CustomPaperSize = new System.Drawing.Size(0, 0);
            this.printableComponentLink1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("printableComponentLink1.ImageStream")));
            this.printableComponentLink1.PrintingSystem = this.printingSystem;
            this.printableComponentLink1.VerticalContentSplitting = DevExpress.XtraPrinting.VerticalContentSplitting.Smart;
            // 
            // frmCheckPre
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(725, 437);
            this.Controls.Add(this.gcQuery);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "frmCheckPre";
            this.Text = "盘点数准备";
            this.Load += new System.EventHandler(this.frmCheckPre_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmCheckPre_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckSizeTwo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckTypeGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckTypeParent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckBrand.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupTypeGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupBrand.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupTypeParent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lupShop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcQuery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvQuery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
