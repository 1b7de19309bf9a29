/*
 * Builds a stock-count preparation view: stock quantities are summed per shop and storage,
 * optionally split by brand, region, major class, minor class, style, color or size, and shown in
 * gcQuery. BindDrop fills the filter lookups and caches the size table, Query builds the grouped
 * SQL from the checkboxes and lookups, and DisColumn then sets captions, footer sums and widths on
 * whatever columns the result produced. A second mode, two-dimensional size, loads sp_TwoStore
 * results with size columns F1 to F30, and ChangeSize captions those columns from the focused
 * row's size group. The grid's current table feeds toolbar print, preview and Excel export, and
 * GetPrintDs feeds the report designer and report preview buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using POS.Class;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting.Localization;
 
namespace POS
{
    public partial class frmCheckPre : BaseClass.frmBase
    { 
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tbPreview;
        private System.Windows.Forms.ToolStripButton tbPrint;
        private System.Windows.Forms.ToolStripButton tbExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tbClose;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraGrid.GridControl gcQuery;
        private DevExpress.XtraGrid.Views.Grid.GridView gvQuery;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.LookUpEdit lupShop; 
        private DevExpress.XtraEditors.LookUpEdit lupTypeGroup;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.LookUpEdit lupBrand;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.LookUpEdit lupStyle;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.LookUpEdit lupTypeParent;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.LookUpEdit lupColor;
        private System.Windows.Forms.Label label7; 
        private DevExpress.XtraEditors.LookUpEdit lupType;
        private System.Windows.Forms.Label label6; 
        private DevExpress.XtraEditors.SimpleButton sbRefresh;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.CheckEdit ckStyle;
        private DevExpress.XtraEditors.CheckEdit ckType;
        private DevExpress.XtraEditors.CheckEdit ckTypeGroup;
        private DevExpress.XtraEditors.CheckEdit ckTypeParent;
        private DevExpress.XtraEditors.CheckEdit ckBrand;
        private DevExpress.XtraEditors.CheckEdit ckColor;
        private DevExpress.XtraEditors.CheckEdit ckSizeTwo;
        private DevExpress.XtraEditors.CheckEdit ckSize;
        private DevExpress.XtraPrinting.PrintingSystem printingSystem;
        private DevExpress.XtraPrinting.PrintableComponentLink printableComponentLink1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;

        public frmCheckPre()
        {
            InitializeComponent();

            // The toolbar is handed to BaseClass.DoToolStrip only after InitializeComponent,
            // because its items exist only once that call has run.
            if (SysVar.iMulti_Lan == 1) POS.Class.BaseClass.DoToolStrip(this.toolStrip1);
        } 

        /// <summary>
        /// Doubles every single quote so a value containing an apostrophe stays inside the quoted
        /// SQL literal it is pasted into; a null value becomes an empty string through
        /// Convert.ToString.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
        
        #region 绑定数据源
        /// <summary>
        /// Each filter lookup is bound to a DataView over the first table of an XML file in
        /// SysVar.sPath, with the code column as ValueMember and the name column as DisplayMember;
        /// Query later compares EditValue, the code, against the matching b.F_*Num column. A lookup
        /// whose XML yields no table is left unbound.
        /// </summary>
        private void BindDrop()
        {
            DataSet ds = new DataSet();
            ds.ReadXml(SysVar.sPath + "\\t_Style.xml");
            if (ds.Tables.Count > 0)
            {
                lupStyle.Properties.DataSource = ds.Tables[0].DefaultView;
                lupStyle.Properties.ValueMember = "F_StyleNum";
                lupStyle.Properties.DisplayMember = "F_StyleName";
            }

            ds = new DataSet();
            ds.ReadXml(SysVar.sPath + "\\t_Brand.xml");
            if (ds.Tables.Count > 0)
            {
                lupBrand.Properties.DataSource = ds.Tables[0].DefaultView;
                lupBrand.Properties.ValueMember = "F_BrandNum";
                lupBrand.Properties.DisplayMember = "F_BrandName";
            }

            ds = new DataSet();
            ds.ReadXml(SysVar.sPath + "\\t_TypeParent.xml");
            if (ds.Tables.Count > 0)
            {
                lupTypeParent.Properties.DataSource = ds.Tables[0].DefaultView;
                lupTypeParent.Properties.ValueMember = "F_TypeParentNum";
                lupTypeParent.Properties.DisplayMember = "F_TypeParent";
            }

            ds = new DataSet();
            ds.ReadXml(SysVar.sPath + "\\t_TypeGroup.xml");
            if (ds.Tables.Count > 0)
            {
                lupTypeGroup.Properties.DataSource = ds.Tables[0].DefaultView;
                lupTypeGroup.Properties.ValueMember = "F_TypeGroupNum";
                lupTypeGroup.Properties.DisplayMember = "F_TypeGroup";
            }
 
            ds = new DataSet();
            ds.ReadXml(SysVar.sPath + "\\t_Color.xml");
            if (ds.Tables.Count > 0)
            {
                lupColor.Properties.DataSource = ds.Tables[0].DefaultView;
                lupColor.Properties.ValueMember = "F_ColorNum";
                lupColor.Properties.DisplayMember = "F_ColorName";
            }

            ds = new DataSet();
            ds.ReadXml(SysVar.sPath + "\\t_Type.xml");
            if (ds.Tables.Count > 0)
            {
                lupType.Properties.DataSource = ds.Tables[0].DefaultView;
                lupType.Properties.ValueMember = "F_TypeNum";
                lupType.Properties.DisplayMember = "F_TypeName";
            }

            DataSet dsShop = new DataSet();
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();            
            // If the current shop is a setting shop in t_SetShopRight, the result is the current
            // shop itself followed by each other shop it holds rights to whose t_Shop.F_Use is 1;
            // otherwise the "where 1=2" branch returns no rows but the same two columns.
            strSql.Append("if exists(select F_ShopNum from t_SetShopRight where F_SetShopNum='" + SqlText(SysVar.sShopID) + "') ");
            strSql.Append("begin ");
            strSql.Append("select F_ShopNum,F_ShopName from t_Shop where F_ShopNum='" + SqlText(SysVar.sShopID) + "' ");
            strSql.Append("union all ");
            strSql.Append("select a.F_ShopNum,b.F_ShopName from t_SetShopRight a ");
            strSql.Append("inner join t_Shop b on a.F_ShopNum=b.F_ShopNum and b.F_Use=1 ");
            strSql.Append("where a.F_SetShopNum='" + SqlText(SysVar.sShopID) + "' and a.F_ShopNum != '" + SqlText(SysVar.sShopID) + "'");
            strSql.Append("end else begin ");
            strSql.Append("select F_ShopNum,cast('' as varchar(30)) as F_ShopName from t_SetShopRight where 1=2 ");
            strSql.Append("end");
            dsShop = PosData.GetPosDataSet(strSql.ToString());

            // An empty rights result means the shop list is read from t_Shop.xml into the same
            // DataSet instead.
            if (dsShop.Tables[0].Rows.Count <= 0)
            {
                dsShop.ReadXml(SysVar.sPath + "\\t_Shop.xml");                
            }

            if (dsShop.Tables.Count > 0)
            {
                lupShop.Properties.DataSource = dsShop.Tables[0].DefaultView;
                lupShop.Properties.ValueMember = "F_ShopNum";
                lupShop.Properties.DisplayMember = "F_ShopName";
            } 

            Base b = new Base();
            // dsSize is static, so this replaces the size table shared by every open instance of
            // this form; ChangeSize reads size names from it by size group.
            dsSize = b.GetDs("select F_SizeName,F_SizeGroupNum from t_Size");
        }
        #endregion

        #region Query
        /// <summary>
        /// Builds one grouped query whose select list and group by list both start with shop and
        /// storage and then add each checked dimension in the same order, so every selected name
        /// column is also grouped. Example: with only Brand and Size checked the select becomes
        /// c.F_ShopName, d.F_StorageName, b.F_BrandName, e.F_SizeName, sum(a.F_Num), grouped by
        /// those same four columns. With nothing checked, stock is summed per shop and storage
        /// only.
        /// </summary>
        private void Query()
        { 
            string strSql = "select c.F_ShopName,d.F_StorageName,";
            if (ckBrand.Checked) strSql += " b.F_BrandName,";
            if (ckTypeParent.Checked) strSql += " b.F_TypeParent,";
            if (ckTypeGroup.Checked) strSql += " b.F_TypeGroup,";
            if (ckType.Checked) strSql += " b.F_TypeName,";
            if (ckStyle.Checked) strSql += " b.F_StyleName,";
            if (ckColor.Checked) strSql += " b.F_ColorName,";
            if (ckSize.Checked) strSql += " e.F_SizeName,";
            strSql += "sum(a.F_Num) as F_Num ";
            strSql += "from t_StorageGoodsDetail a,v_tGoods b,t_Shop c,t_StorageName d,t_Size e ";
            strSql += "where a.F_GoodsNum = b.F_GoodsNum ";
            strSql += "and a.F_ShopNum = c.F_ShopNum ";
            strSql += "and a.F_StorageNum = d.F_StorageNum ";
            strSql += "and a.F_SizeNum = e.F_SizeNum ";           
            // The shop filter applies whenever lupShop shows text, while each other filter applies
            // only when its lookup shows text and its checkbox is checked, so an unchecked
            // dimension never filters even if a value remains selected. Size has no filter lookup.
            if (lupShop.Text.Length != 0) strSql = strSql + " and a.F_ShopNum = '" + SqlText(lupShop.EditValue) + "'";
            if (lupBrand.Text.Length != 0 && ckBrand.Checked) strSql = strSql + " and b.F_BrandNum = '" + SqlText(lupBrand.EditValue) + "'";
            if (lupTypeParent.Text.Length != 0 && ckTypeParent.Checked) strSql = strSql + " and b.F_TypeParentNum = '" + SqlText(lupTypeParent.EditValue) + "'";
            if (lupTypeGroup.Text.Length != 0 && ckTypeGroup.Checked) strSql = strSql + " and b.F_TypeGroupNum = '" + SqlText(lupTypeGroup.EditValue) + "'";
            if (lupType.Text.Length != 0 && ckType.Checked) strSql = strSql + " and b.F_TypeNum = '" + SqlText(lupType.EditValue) + "'";
            if (lupStyle.Text.Length != 0 && ckStyle.Checked) strSql = strSql + " and b.F_StyleNum = '" + SqlText(lupStyle.EditValue) + "'";
            if (lupColor.Text.Length != 0 && ckColor.Checked) strSql = strSql + " and b.F_ColorNum = '" + SqlText(lupColor.EditValue) + "'";
            strSql += " group by c.F_ShopName,d.F_StorageName"; 
            if (ckBrand.Checked) strSql += ",b.F_BrandName";
            if (ckTypeParent.Checked) strSql += ",b.F_TypeParent";
            if (ckTypeGroup.Checked) strSql += ",b.F_TypeGroup";
            if (ckType.Checked) strSql += ",b.F_TypeName";
            if (ckStyle.Checked) strSql += ",b.F_StyleName";
            if (ckColor.Checked) strSql += ",b.F_ColorName";
            if (ckSize.Checked) strSql += ",e.F_SizeName";
            Base b1 = new Base();
            DataSet ds = b1.GetDs(strSql);
            // Columns are cleared before rebinding so the view builds its columns from the new
            // result's fields rather than keeping the previous query's set; DisColumn depends on
            // those regenerated columns.
            this.gvQuery.Columns.Clear();
            gcQuery.DataSource = ds.Tables[0].DefaultView;                     
        }
        #endregion

        #region 表头
        /// <summary>
        /// Matches columns by FieldName, so captions and settings are applied only to fields that
        /// the current result actually contains and other names are ignored. F_Num and F_Total get
        /// a Sum summary, shown in the footer the designer enables, and the grouping key fields
        /// F_SizeGroupNum and F_StorageNum are hidden.
        /// </summary>
        private void DisColumn()
        {
            int iCount = this.gvQuery.Columns.Count;
            for (int i = 0; i < iCount; i++)
            {
                if (this.gvQuery.Columns[i].FieldName == "F_ShopName")
                {
                    this.gvQuery.Columns[i].Caption = "店铺";                   
                }
                if (this.gvQuery.Columns[i].FieldName == "F_StorageName")
                {
                    this.gvQuery.Columns[i].Caption = "仓库";                   
                }
                if (this.gvQuery.Columns[i].FieldName == "F_GoodsNum")
                {
                    this.gvQuery.Columns[i].Caption = "货品编码";                   
                }
                if (this.gvQuery.Columns[i].FieldName == "F_BrandName")
                {
                    this.gvQuery.Columns[i].Caption = "品牌";                   
                }
                if (this.gvQuery.Columns[i].FieldName == "F_TypeParent")
                {
                    this.gvQuery.Columns[i].Caption = "区域";                  
                }
                if (this.gvQuery.Columns[i].FieldName == "F_TypeGroup")
                {
                    this.gvQuery.Columns[i].Caption = "大类";                   
                }
                if (this.gvQuery.Columns[i].FieldName == "F_TypeName")
                {
                    this.gvQuery.Columns[i].Caption = "小类";                    
                }
                if (this.gvQuery.Columns[i].FieldName == "F_StyleName")
                {
                    this.gvQuery.Columns[i].Caption = "款式";                   
                }
                if (this.gvQuery.Columns[i].FieldName == "F_ColorName")
                {
                    this.gvQuery.Columns[i].Caption = "颜色";                    
                }
                if (this.gvQuery.Columns[i].FieldName == "F_UnitName")
                {
                    this.gvQuery.Columns[i].Caption = "单位";                    
                }
                if (this.gvQuery.Columns[i].FieldName == "F_SizeName")
                {
                    this.gvQuery.Columns[i].Caption = "尺码";                   
                }
                if (this.gvQuery.Columns[i].FieldName == "F_Year")
                {
                    this.gvQuery.Columns[i].Caption = "年度";                    
                }
                if (this.gvQuery.Columns[i].FieldName == "F_Season")
                {
                    this.gvQuery.Columns[i].Caption = "季节";                   
                }
                if (this.gvQuery.Columns[i].FieldName == "F_Month")
                {
                    this.gvQuery.Columns[i].Caption = "月份";                    
                }
                if (this.gvQuery.Columns[i].FieldName == "F_Num")
                {
                    this.gvQuery.Columns[i].Caption = "库存";
                    this.gvQuery.Columns[i].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                }
                if (this.gvQuery.Columns[i].FieldName == "F_Total")
                {
                    this.gvQuery.Columns[i].Caption = "合计";
                    this.gvQuery.Columns[i].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                }
                if (this.gvQuery.Columns[i].FieldName == "F_SizeGroupNum")
                {
                    this.gvQuery.Columns[i].Visible = false;
                }
                if (this.gvQuery.Columns[i].FieldName == "F_StorageNum")
                {
                    this.gvQuery.Columns[i].Visible = false;
                }
            }

            // The two-dimensional size result uses columns F1 to F30; each one present is narrowed
            // to 30 and summed in the footer, and missing ones are skipped because the indexer
            // returns null for them.
            for (int i = 1; i < 31; i++)
            {
                if (this.gvQuery.Columns["F" + i.ToString()] != null)
                {
                    this.gvQuery.Columns["F" + i.ToString()].Width = 30;
			        this.gvQuery.Columns["F" + i.ToString()].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                }
            }
        }
        #endregion

        #region 关闭
        private void tbClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 窗体Load
        /// <summary>
        /// BindDrop runs first so lupShop already has its shop list when its value is set to the
        /// current shop; a nonzero SysVar.iVersionFlag then locks the shop choice.
        /// </summary>
        private void frmCheckPre_Load(object sender, System.EventArgs e)
        {
            BindDrop();
            lupShop.EditValue = SysVar.sShopID;

            if (SysVar.iVersionFlag != 0)
            {
                lupShop.Enabled = false;
            }
        }
        #endregion

        #region 刷新
        private void sbRefresh_Click(object sender, System.EventArgs e)
        { 
            // In size mode the refresh reuses the checkbox handler with null arguments, which
            // takes its checked branch and reloads sp_TwoStore; DisColumn runs again afterwards in
            // both modes.
            if (!ckSizeTwo.Checked) Query();
            else ckSizeTwo_CheckedChanged(null, null);

            DisColumn();
        }
        #endregion

        #region 复位
        /// <summary>
        /// Clears every filter lookup except the shop and leaves the checkboxes as they are, so the
        /// next refresh still groups by the same dimensions.
        /// </summary>
        private void simpleButton1_Click(object sender, System.EventArgs e)
        {           
            lupBrand.EditValue = System.DBNull.Value;
            lupTypeParent.EditValue = System.DBNull.Value;
            lupTypeGroup.EditValue = System.DBNull.Value;
            lupType.EditValue = System.DBNull.Value;
            lupStyle.EditValue = System.DBNull.Value;
            lupColor.EditValue = System.DBNull.Value;
        }    
        #endregion

        #region 保存
        /// <summary>
        /// Returns the chosen path, or an empty string both when the user lacks the FExportFile
        /// right (after a message) and when the dialog is cancelled; callers treat the empty string
        /// as nothing to do.
        /// </summary>
        public string ShowSaveFileDialog(string title, string filter)
        {
            SysClass sysClass = new SysClass();
            if (sysClass.GetRight(SysVar.sUID, "FExportFile") == false)
            {
                POS.Class.BaseClass.YcMsg("你无此操作权限！");              
                return "";
            }
            else
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Title = "引出到 " + title;
                dialog.Filter = filter;
                if (dialog.ShowDialog() == DialogResult.OK)
                    return dialog.FileName;
                else
                    return "";
            }
        }
        #endregion

        #region 引出
        private void tbExport_Click(object sender, System.EventArgs e)
        {
            string fileName;
            // Exports what gvQuery currently shows, in either mode, to the chosen .xls file.
            fileName = ShowSaveFileDialog("Excel 文件", "Excel 文件|*.Xls");
            if (fileName != "")   
            this.gvQuery.ExportToXls(fileName);
        }
        #endregion

        #region 打印
        private void tbPrint_Click(object sender, System.EventArgs e)
        {
            // Links[0] is printableComponentLink1, whose component is gcQuery, so the print dialog
            // prints the grid as it is shown.
            printingSystem.Links[0].PrintDlg();
        }
        
        #endregion

        #region 预览
        private void tbPreview_Click(object sender, System.EventArgs e)
        { 
            // PreviewLocalizer.Active is a global setting, so the Chinese preview texts set here
            // stay in effect for later previews in the application as well.
            DevExpress.XtraPrinting.Localization.PreviewLocalizer.Active = new BaseClass.XtraChinese.DxperienceXtraPrintingLocalizationCHS();
            this.printingSystem.Links[0].ShowPreview();
        }
        #endregion 

        #region
        /// <summary>
        /// Checking switches to two-dimensional size mode: the dimension checkboxes are disabled
        /// because Query is not used in this mode, and sp_TwoStore is run for the selected shop.
        /// Their Checked states and lookups are kept, so unchecking re-enables them and Query runs
        /// again with the earlier choices.
        /// </summary>
        private void ckSizeTwo_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ckSizeTwo.Checked)
            {
                ckBrand.Enabled = false;
                ckTypeParent.Enabled = false;
                ckTypeGroup.Enabled = false;
                ckType.Enabled = false;
                ckStyle.Enabled = false;
                ckColor.Enabled = false;

                string sql = "sp_TwoStore '" + SqlText(lupShop.EditValue) + "'";
                Base b1 = new Base();
                DataSet ds = b1.GetDs(sql);
                this.gvQuery.Columns.Clear();
                gcQuery.DataSource = ds.Tables[0].DefaultView;
                // DisColumn must run before ChangeSize so the F1 to F30 columns already have their
                // widths and sums when their captions are set from the focused row.
                DisColumn();
                ChangeSize();
            }
            else
            {
                ckBrand.Enabled = true;
                ckTypeParent.Enabled = true;
                ckTypeGroup.Enabled = true;
                ckType.Enabled = true;
                ckStyle.Enabled = true;
                ckColor.Enabled = true;

                Query();
                DisColumn();
            }
        }
        #endregion

        #region 品牌
        /// <summary>
        /// Each dimension lookup is enabled only while its checkbox is checked, matching Query,
        /// which filters on a lookup only when its checkbox is checked.
        /// </summary>
        private void ckBrand_CheckedChanged(object sender, System.EventArgs e)
        {
            lupBrand.Enabled = ckBrand.Checked;
        }
        #endregion

        #region 区域
        private void ckTypeParent_CheckedChanged(object sender, System.EventArgs e)
        {
            lupTypeParent.Enabled = ckTypeParent.Checked;
        }
        #endregion

        #region 大类
        private void ckTypeGroup_CheckedChanged(object sender, System.EventArgs e)
        {
            lupTypeGroup.Enabled = ckTypeGroup.Checked;
        }
        #endregion

        #region 小类
        private void ckType_CheckedChanged(object sender, System.EventArgs e)
        {
            lupType.Enabled = ckType.Checked;
        }
        #endregion

        #region 款式
        private void ckStyle_CheckedChanged(object sender, System.EventArgs e)
        {
            lupStyle.Enabled = ckStyle.Checked;
        }
        #endregion

        #region 颜色
        private void ckColor_CheckedChanged(object sender, System.EventArgs e)
        {
            lupColor.Enabled = ckColor.Checked;
        }
        #endregion
        
        /// <summary>
        /// Shared by all instances of this form and filled by BindDrop with size names and their
        /// size groups.
        /// </summary>
        private static DataSet dsSize = new DataSet();
        /// <summary>
        /// Captions the F1 to F30 columns with the size names of the focused row's size group, so
        /// headers change as focus moves between rows of different groups. It returns without
        /// change outside size mode, on an empty grid, on a negative row handle, which is not a
        /// data row, or when the row has no size group.
        /// </summary>
        private void ChangeSize()
        {
            if (!ckSizeTwo.Checked) return;

            if (gvQuery.RowCount == 0) return;
            if (gvQuery.FocusedRowHandle < 0) return;
            DataRow row = gvQuery.GetDataRow(gvQuery.FocusedRowHandle);
            if (row["F_SizeGroupNum"] == System.DBNull.Value) return;
            string sSizeGroupNum = row["F_SizeGroupNum"].ToString();
            if (sSizeGroupNum.Length == 0) return;

            // The matching rows give the captions in the order Select returns them; column 0 is
            // F_SizeName because BindDrop selects it first.
            DataRow[] drSize = dsSize.Tables[0].Select("F_SizeGroupNum = '" + sSizeGroupNum + "'");

            // Every existing size column is blanked first so captions left from a previous group
            // with more sizes do not remain.
            for (int i = 1; i < 31; i++)
            {
                if (this.gvQuery.Columns["F" + i.ToString()] == null)
                {
                }
                else
                {
                    this.gvQuery.Columns["F" + i.ToString()].Caption = "";
                    this.gvQuery.Columns["F" + i.ToString()].Width = 30;
                }
            }

            // Example: a group with three sizes S, M and L captions F1 as S, F2 as M and F3 as L,
            // while F4 to F30 stay blank from the loop above. Sizes beyond the last existing Fn
            // column get no caption.
            if (drSize.Length > 0)
            {
                for (int i = 1; i <= drSize.Length; i++)
                {
                    if (this.gvQuery.Columns["F" + i.ToString()] == null)
                    {
                    }
                    else
                    {
                        if (drSize[i - 1][0].ToString().Length == 0)
                            this.gvQuery.Columns["F" + i.ToString()].Caption = "";
                        else
                            this.gvQuery.Columns["F" + i.ToString()].Caption = drSize[i - 1][0].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the size captions in step with the focused row; ChangeSize itself ignores this
        /// outside size mode.
        /// </summary>
        private void gvQuery_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            ChangeSize();
        }

        //注入打印数据
        #region 打印DataSet
        private DataSet GetPrintDs()
        {
            // Builds the report's data: a Head table with a single HID row of 1, a Storage table
            // holding the grid's current result, and a Size table from sp_Size. These table names
            // are what the report layout sees as data members.
            DataSet PrintDs = new DataSet();
            DataTable dtTable = new DataTable();
            // The grid's DataSource is always a DataView in this form, and the table is copied
            // because a DataTable that already belongs to one DataSet cannot be added to another.
            dtTable = ((DataView)this.gcQuery.DataSource).Table.Copy();
            dtTable.TableName = "Storage";

            DataTable dtSize = new DataTable();

           
            Base b1 = new Base();
            DataSet dsSize = b1.GetDs("sp_Size");

            // The Size table is a copy of the first result table of sp_Size, renamed so the report
            // can refer to it.
            dtSize = b1.GetDs("sp_Size").Tables[0].Copy();
            dtSize.TableName = "Size"; 

            DataTable dtHead = new DataTable();
           
            dtHead = b1.GetDs("Select Cast(1 as int) as HID ").Tables[0].Copy();
            dtHead.TableName = "Head";

            PrintDs.Tables.Add(dtHead);  
            PrintDs.Tables.Add(dtTable);
            PrintDs.Tables.Add(dtSize);             
            return PrintDs;
        }
        #endregion

        #region 设计    
        private void simpleButton2_Click(object sender, System.EventArgs e)
        {
            // Without a first query or size load there is no grid data to feed the report, so the
            // designer is not opened.
            if (this.gcQuery.DataSource == null) return;

            DevExpress.XtraReports.Localization.ReportLocalizer.Active = new BaseClass.DxperienceXtraReportsLocalizationCHS();//自定义
            Report.ReportModal xrTable = new Report.ReportModal();
            // The layout is loaded from the FZFormat folder under SysVar.sPath, then bound to
            // GetPrintDs and built with CreateDocument before the designer opens on it.
            xrTable.LoadLayout(SysVar.sPath + "FZFormat\\ReportDemo.repx");
            xrTable.DataSource = GetPrintDs();
            xrTable.CreateDocument();
            xrTable.ShowDesigner();    
        }
        #endregion

        #region 预览
        private void simpleButton3_Click(object sender, System.EventArgs e)
        {
            // Same steps as the design button but ending in a preview; the print preview localizer
            // is set here too because ShowPreview uses the preview window texts.
            if (this.gcQuery.DataSource == null) return;

            DevExpress.XtraReports.Localization.ReportLocalizer.Active = new BaseClass.DxperienceXtraReportsLocalizationCHS(); //自定义
            DevExpress.XtraPrinting.Localization.PreviewLocalizer.Active = new BaseClass.XtraChinese.DxperienceXtraPrintingLocalizationCHS();
            Report.ReportModal xrTable = new Report.ReportModal();
            xrTable.LoadLayout(SysVar.sPath + "FZFormat\\ReportDemo.repx");
            xrTable.DataSource = GetPrintDs();
            xrTable.CreateDocument();
            xrTable.ShowPreview();
        }
        #endregion

        private void frmCheckPre_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape closes the form, and F1 opens the help dialog for this form's Name modally,
            // disposing it once it is closed.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                this.Close();
            }

            if (e.KeyCode == Keys.F1)
            {
                frmHelpMe frm = new frmHelpMe();
                frm.strName = this.Name;
                frm.ShowDialog();
                frm.Dispose();
            }
        }
    }
}
