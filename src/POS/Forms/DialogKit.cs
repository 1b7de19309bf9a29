/*
 * Builds the shared parts of the count dialogs in code: form setup, a fill-docked read-only
 * DevExpress grid, docked button bars, labels, a storage picker, and SQL fragments for goods
 * details. Dialogs call Init, then Grid or GridForm, then Bar for each extra strip, and finally
 * Show to bind data. Show relabels columns from the captions map, filled once by the static
 * constructor. The SQL helpers expect the detail table aliased a, with F_GoodsNum and F_SizeNum,
 * and join goods as g, sizes as s and prices as p.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace POS
{
    /// <summary>对话框公用：窗体、只读表格（中文列名）、按钮栏、仓库选择、货品资料的查询片段</summary>
    internal static class DialogKit
    {
        //明细 a（F_GoodsNum、F_SizeNum）的货品资料列；GoodsJoin 的 shop 是取价店铺的 SQL 表达式
        public const string GoodsCols = "a.F_GoodsNum,g.F_GoodsName,g.F_BrandName,g.F_TypeGroup,g.F_TypeName,g.F_StyleName,"
            + "g.F_ColorName,g.F_UnitName,s.F_SizeName,a.F_SizeNum,p.F_Price,p.F_CostPrice";

        /// <summary>
        /// Maps field name to display caption; fields not listed keep the grid's default caption.
        /// </summary>
        private static readonly Dictionary<string, string> captions = new Dictionary<string, string>();

        static DialogKit()
        {
            // Each item is a field name and its caption separated by one space; Split(' ')[1]
            // keeps only the word after the first space.
            string[] names = ("F_Entry 条码,F_GoodsNum 货号,F_GoodsName 品名,F_BrandNum 品牌编号,F_BrandName 品牌,F_TypeParentNum 区域编号,"
                + "F_TypeParent 区域,F_TypeGroupNum 大类编号,F_TypeGroup 大类,F_TypeNum 小类编号,F_TypeName 小类,F_StyleName 款号,"
                + "F_ColorName 颜色,F_UnitName 单位,F_SizeGroupNum 尺码组,F_SizeNum 尺码编号,F_SizeName 尺码,F_Price 零售价,"
                + "F_CostPrice 成本价,F_StockPrice 进货价,F_SellPrice 单价,F_Num 数量,F_Qty 数量,F_ComputerQty 账面数,F_CheckQty 实盘数,"
                + "F_OddQty 盈亏数,F_Money 盈亏金额,F_Stock 库存,F_Sel 选择,F_BillNum 单号,F_BillDate 日期,F_Type 单据类型,"
                + "F_CheckNum 盘点次数,F_Total 合计,F_Remark 备注").Split(',');
            foreach (string s in names)
                captions[s.Split(' ')[0]] = s.Split(' ')[1];
        }

        public static string GoodsJoin(string shop)
        {
            // v_tGoods is inner-joined, so detail rows without goods data drop out. Size and price
            // are left joins, so a missing size or an unpriced shop leaves nulls. shop is spliced
            // in as written, so pass a column reference or an already quoted literal.
            return " inner join v_tGoods g on g.F_GoodsNum = a.F_GoodsNum left join t_Size s on s.F_SizeNum = a.F_SizeNum"
                + " left join t_GoodsPrice p on p.F_GoodsNum = a.F_GoodsNum and p.F_ShopNum = " + shop;
        }

        public static string Sql(object value)
        {
            // Convert.ToString turns null into an empty string, so null lookup values become an
            // empty SQL literal.
            return POS.Class.Base.Sql(System.Convert.ToString(value));
        }

        public static DataView View(string sql)
        {
            DataSet ds = new POS.Class.Base().GetDs(sql);
            // Null when GetDs returns null; otherwise callers bind the view or cast the grid
            // source back to DataView.
            return ds == null ? null : ds.Tables[0].DefaultView;
        }

        //仓库 storage 有库存而 counted（引用 a.F_GoodsNum、a.F_SizeNum 的子查询）没有盘到的货品尺码，F_Num 为账面数
        public static DataView Uncounted(object storage, string counted)
        {
            // Rows with F_Num 0 are left out, and prices come from the stock row's own F_ShopNum.
            // Example: if counted finds one size of a goods, only that size drops; its other
            // stocked sizes stay listed.
            return View("select " + GoodsCols + ",a.F_Num from t_StorageGoodsDetail a" + GoodsJoin("a.F_ShopNum") + " where a.F_StorageNum = '"
                + Sql(storage) + "' and a.F_Num <> 0 and not exists(" + counted + ") order by a.F_GoodsNum,s.AID");
        }

        public static void Init(Form frm, string text, int width, int height)
        {
            frm.Text = text;
            frm.ClientSize = new Size(width, height);
            // CenterParent takes effect when the form is shown modally with an owner.
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.MinimizeBox = false;
            frm.ShowInTaskbar = false;
        }

        //铺满窗体的只读表格，须在各停靠栏之前加入
        public static GridView Grid(Form frm, GridControl gc)
        {
            GridView gv = new GridView();
            gc.Name = "gcMain";
            gc.MainView = gv;
            gc.Dock = DockStyle.Fill;
            gv.GridControl = gc;
            gv.OptionsBehavior.Editable = false;
            gv.OptionsView.ShowGroupPanel = false;
            // WinForms docks the last-added controls first, so bars added after this Fill grid
            // claim their edge and the grid takes what remains.
            frm.Controls.Add(gc);
            return gv;
        }

        //绑定数据并换上中文列名
        public static void Show(GridControl gc, object source)
        {
            // ForceInitialize creates the columns from the new source now, so the caption loop
            // below can find them.
            gc.DataSource = source;
            gc.ForceInitialize();
            string text;
            foreach (GridColumn col in ((GridView)gc.MainView).Columns)
                if (captions.TryGetValue(col.FieldName, out text))
                    col.Caption = text;
        }

        //列表对话框：标题、铺满的表格、底部按钮（bOK：确定/取消，双击行即确定；否则关闭）；上方栏在其后加入
        public static GridView GridForm(Form frm, string text, int width, int height, GridControl gc, bool bOK)
        {
            Init(frm, text, width, height);
            GridView gv = Grid(frm, gc);
            if (bOK)
            {
                // Cancel is passed first, so in the right-to-left bottom bar it sits rightmost
                // with OK to its left.
                Bar(frm, DockStyle.Bottom, Button("sbCancel", "取消", DialogResult.Cancel), Button("sbOK", "确定", DialogResult.OK));
                // Setting DialogResult on a modal form closes it; an empty grid ignores the
                // double-click.
                gv.DoubleClick += delegate { if (gv.RowCount > 0) frm.DialogResult = DialogResult.OK; };
            }
            else
                Bar(frm, DockStyle.Bottom, Button("sbClose", "关闭", DialogResult.Cancel));
            return gv;
        }

        //停靠在上或下的一栏控件
        public static FlowLayoutPanel Bar(Form frm, DockStyle dock, params Control[] controls)
        {
            FlowLayoutPanel bar = new FlowLayoutPanel();
            bar.Dock = dock;
            bar.Height = 34;
            bar.Padding = new Padding(4);
            // Bottom bars flow right to left, so the first control passed ends up at the right
            // edge.
            bar.FlowDirection = dock == DockStyle.Bottom ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            bar.Controls.AddRange(controls);
            frm.Controls.Add(bar);
            return bar;
        }

        public static SimpleButton Button(string name, string text, DialogResult result)
        {
            SimpleButton bt = new SimpleButton();
            bt.Name = name;
            bt.Text = text;
            // A result other than None makes a click close a modal form with that result; None
            // leaves the click to the caller's handler.
            bt.DialogResult = result;
            return bt;
        }

        public static Label Label(string text)
        {
            Label lab = new Label();
            lab.Text = text;
            lab.AutoSize = true;
            lab.Margin = new Padding(3, 7, 0, 0);
            return lab;
        }

        //店铺 shop 的仓库（F_Use=1）
        public static void Storages(LookUpEdit lupStorage, object shop)
        {
            // Lists only storages with F_Use=1 for the given shop; a null shop becomes an empty
            // literal and matches no normal shop.
            lupStorage.Properties.DataSource = View("select F_StorageNum,F_StorageName from t_StorageName where F_ShopNum = '"
                + Sql(shop) + "' and F_Use=1");
            lupStorage.Properties.ValueMember = "F_StorageNum";
            lupStorage.Properties.DisplayMember = "F_StorageName";
        }
    }
}
