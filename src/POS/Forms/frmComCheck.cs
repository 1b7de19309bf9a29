/*
 * Lets the user pick a shop and storage, tick count-entry bills, and either merge them into a new
 * count bill or open an entry form for stock no ticked bill covers. Picking a shop reloads the
 * storage list and selects its first storage, which rebinds the bill list. Ticks survive a rebind
 * because BindCheck reads them before querying. Bills() turns the ticks into a quoted SQL list
 * that both GenCheck and InputLost pass to NoCheck.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using POS.Class;

namespace POS
{
    /// <summary>
    /// 盘点单的“导入”：列出仓库的盘点数据录入单，把勾选的单据按货品尺码汇总、对照账面数生成一张新盘点单（frmCheck.GenCheck，显示前生成），
    /// 未盘到的库存另列；“漏盘录入”以未盘到的库存新开一张录入单，关闭后刷新列表。
    /// </summary>
    public class frmComCheck : Form
    {
        private LookUpEdit lupShop = new LookUpEdit();
        private LookUpEdit lupStorage = new LookUpEdit();
        private GridControl gcCheck = new GridControl();
        private GridView gvCheck;
        /// <summary>
        /// Result None keeps these two buttons from closing the form; their Click handlers decide
        /// what happens.
        /// </summary>
        private SimpleButton sbGen = DialogKit.Button("sbGen", "生成盘点单", DialogResult.None);
        private SimpleButton sbInput = DialogKit.Button("sbInput", "漏盘录入", DialogResult.None);

        public frmComCheck()
        {
            DialogKit.Init(this, "选择盘点数据", 720, 420);
            gvCheck = DialogKit.Grid(this, gcCheck);
            // Grid made the view read-only; re-enabling it lets F_Sel be ticked, and BindCheck
            // then locks every other column.
            gvCheck.OptionsBehavior.Editable = true;
            lupShop.Name = "lupShop";
            lupStorage.Name = "lupStorage";
            lupShop.Size = lupStorage.Size = new System.Drawing.Size(150, 21);
            DialogKit.Bar(this, DockStyle.Top, DialogKit.Label("店铺:"), lupShop, DialogKit.Label("仓库:"), lupStorage);
            sbGen.Click += delegate { GenCheck(); };
            sbInput.Click += delegate { InputLost(); };
            DialogKit.Bar(this, DockStyle.Bottom, DialogKit.Button("sbCancel", "取消", DialogResult.Cancel), sbGen, sbInput);
        }

        protected override void OnLoad(EventArgs e)
        {
            lupShop.Properties.DataSource = DialogKit.View("select F_ShopNum,F_ShopName from t_Shop");
            lupShop.Properties.ValueMember = "F_ShopNum";
            lupShop.Properties.DisplayMember = "F_ShopName";
            // On a shop change, the storage becomes the first listed storage, or null when the
            // shop has none.
            lupShop.EditValueChanged += delegate
            {
                DialogKit.Storages(lupStorage, lupShop.EditValue);
                DataView dv = (DataView)lupStorage.Properties.DataSource;
                lupStorage.EditValue = dv.Count > 0 ? dv[0]["F_StorageNum"] : null;
            };
            lupStorage.EditValueChanged += delegate { BindCheck(); };
            // Assigning the session shop fires the handler above, which loads storages and,
            // through the storage change, the bill list.
            lupShop.EditValue = SysVar.sShopID;
            // Only the main shop may switch shops; branch shops stay on their own.
            lupShop.Enabled = SysVar.IsMainShop();
            base.OnLoad(e);
        }

        //仓库的盘点数据录入单，保留已勾选的
        public void BindCheck()
        {
            // The ticks live in the current table, which the query below replaces, so they are
            // read first.
            string sBills = Bills();
            // d.F_Total sums entry quantities per bill; a bill with no detail rows has no match in
            // the left join and gets null.
            DataView dv = DialogKit.View("select a.F_BillNum,a.F_BillDate,a.F_CheckNum,d.F_Total,a.F_Remark from t_CheckInput a left join "
                + "(select F_BillNum,sum(isnull(F_Qty,0)) as F_Total from t_CheckInputDetail group by F_BillNum) d on d.F_BillNum = a.F_BillNum "
                + "where a.F_StorageNum = '" + DialogKit.Sql(lupStorage.EditValue) + "' order by a.F_BillDate desc,a.F_BillNum desc");
            // F_Sel is a client-only column added at position 0, so each new query starts without
            // ticks until they are restored below.
            DataColumn col = dv.Table.Columns.Add("F_Sel", typeof(bool));
            col.SetOrdinal(0);
            foreach (DataRow row in dv.Table.Rows)
                row["F_Sel"] = sBills.Contains("'" + row["F_BillNum"] + "'");
            // AcceptChanges makes the restored ticks the table's unchanged baseline.
            dv.Table.AcceptChanges();
            DialogKit.Show(gcCheck, dv);
            foreach (GridColumn gc in gvCheck.Columns)
                gc.OptionsColumn.AllowEdit = gc.FieldName == "F_Sel";
        }

        //勾选的单号：'','单号1',…
        private string Bills()
        {
            // Starting with '' keeps IN (...) valid SQL even with nothing ticked, and gives
            // GenCheck a value to test for no selection.
            string sBills = "''";
            // Commits a tick still being edited in the focused cell so it is counted.
            gvCheck.UpdateCurrentRow();
            for (int i = 0; i < gvCheck.RowCount; i++)
                if (true.Equals(gvCheck.GetRowCellValue(i, "F_Sel")))
                    sBills += ",'" + DialogKit.Sql(gvCheck.GetRowCellValue(i, "F_BillNum")) + "'";
            return sBills;
        }

        //仓库有库存而所选录入单没有盘到的货品尺码
        private DataView NoCheck(string sBills)
        {
            // A goods size counts as counted if any listed bill has it; with only '' listed, every
            // stocked size is returned.
            return DialogKit.Uncounted(lupStorage.EditValue, "select 1 from t_CheckInputDetail d where d.F_BillNum in (" + sBills
                + ") and d.F_GoodsNum = a.F_GoodsNum and d.F_SizeNum = a.F_SizeNum");
        }

        private void GenCheck()
        {
            string sBills = Bills();
            if (sBills == "''")
            {
                POS.Class.BaseClass.YcMsg("请勾选盘点数据录入单！");
                return;
            }
            string sStorage = DialogKit.Sql(lupStorage.EditValue);
            // Sums the ticked bills' F_Qty per goods and size and adds this storage's book
            // quantity as F_Num, 0 without a stock row; prices come from the chosen shop. Example:
            // bills counting 3 and 2 of one size against book 4 give F_Qty 5, F_Num 4.
            DataView dvQty = DialogKit.View("select " + DialogKit.GoodsCols + ",isnull(t.F_Num,0) as F_Num,a.F_Qty from (select F_GoodsNum,F_SizeNum,"
                + "sum(isnull(F_Qty,0)) as F_Qty from t_CheckInputDetail where F_BillNum in (" + sBills + ") group by F_GoodsNum,F_SizeNum) a"
                + DialogKit.GoodsJoin("'" + DialogKit.Sql(lupShop.EditValue) + "'") + " left join t_StorageGoodsDetail t on t.F_StorageNum = '"
                + sStorage + "' and t.F_GoodsNum = a.F_GoodsNum and t.F_SizeNum = a.F_SizeNum order by a.F_GoodsNum,s.AID");
            // The new bill takes the highest F_CheckNum among ticked bills. Compute yields DBNull
            // when none has one, and Convert.ToString turns that into an empty string.
            object oCheckNum = ((DataView)gcCheck.DataSource).Table.Compute("max(F_CheckNum)", "F_Sel = true");
            frmCheck frm = new frmCheck();
            frm.strCheckNum = Convert.ToString(oCheckNum);
            // The uncounted stock is handed over as the DataSet that holds NoCheck's table.
            frm.GenCheck(dvQty.Table, NoCheck(sBills).Table.DataSet, lupStorage.EditValue.ToString());
            frm.ShowDialog(this);
            frm.Dispose();
            // Closes this picker with OK once the count-bill form is closed, whatever was done
            // there.
            DialogResult = DialogResult.OK;
        }

        private void InputLost()
        {
            // Convert.ToString treats a null storage as empty, so no storage stops here.
            if (Convert.ToString(lupStorage.EditValue).Length == 0)
            {
                POS.Class.BaseClass.YcMsg("仓库不能为空！");
                return;
            }
            frmCheckInput frm = new frmCheckInput();
            frm.strStorageNum = lupStorage.EditValue.ToString();
            // Uses the current ticks, so stock covered only by unticked bills is listed as
            // missing.
            frm.dtSource = NoCheck(Bills()).Table;
            frm.myComCheck = this;
            frm.ShowDialog(this);
            frm.Dispose();
        }
    }
}
