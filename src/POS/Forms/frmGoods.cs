/*
 * Searches barcodes with one text box across barcode, goods number, style and name, pricing from
 * the session shop. With bPick false it is a plain lookup with only Close. Set bPick before
 * showing to get OK, multi-select and double-click confirm; the caller then reads the selected
 * rows from gvGoods.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace POS
{
    /// <summary>货品条码：货品各尺码的条码，按条码、货号、款号、品名查找；bPick 时多选后确定（选货）</summary>
    public class frmGoods : Form
    {
        internal bool bPick = false;
        internal GridView gvGoods;
        private GridControl gcGoods = new GridControl();
        private TextEdit txtFind = new TextEdit();
        private SimpleButton sbFind = DialogKit.Button("sbFind", "查找", DialogResult.None);
        private SimpleButton sbOK = DialogKit.Button("sbOK", "确定", DialogResult.OK);

        public frmGoods()
        {
            DialogKit.Init(this, "货品条码", 720, 420);
            gvGoods = DialogKit.Grid(this, gcGoods);
            txtFind.Name = "txtFind";
            txtFind.Size = new System.Drawing.Size(160, 21);
            // Enter runs the same search as the button.
            txtFind.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) FindGoods(); };
            sbFind.Click += delegate { FindGoods(); };
            DialogKit.Bar(this, DockStyle.Top, DialogKit.Label("条码/货号/款号/品名:"), txtFind, sbFind);
            DialogKit.Bar(this, DockStyle.Bottom, DialogKit.Button("sbClose", "关闭", DialogResult.Cancel), sbOK);
            gvGoods.DoubleClick += delegate { if (bPick && gvGoods.RowCount > 0) DialogResult = DialogResult.OK; };
        }

        protected override void OnLoad(EventArgs e)
        {
            // Applied at load because bPick is set after construction.
            sbOK.Visible = bPick;
            gvGoods.OptionsSelection.MultiSelect = bPick;
            // The first search runs with empty text; the pattern is then '%%', which lists every
            // barcode with a non-null field.
            FindGoods();
            base.OnLoad(e);
        }

        private void FindGoods()
        {
            // Wrapping the text in % gives a contains match, tested against the four fields with
            // OR.
            string s = "'%" + DialogKit.Sql(txtFind.Text) + "%'";
            DialogKit.Show(gcGoods, DialogKit.View("select a.F_Entry,a.F_GoodsNum,g.F_GoodsName,g.F_StyleName,g.F_ColorName,s.F_SizeName,g.F_BrandName,p.F_Price "
                + "from t_GoodsDetail a" + DialogKit.GoodsJoin("'" + DialogKit.Sql(POS.Class.SysVar.sShopID) + "'")
                + " where a.F_Entry like " + s + " or a.F_GoodsNum like " + s + " or g.F_StyleName like " + s + " or g.F_GoodsName like " + s
                + " order by a.F_GoodsNum,s.AID"));
        }
    }
}
