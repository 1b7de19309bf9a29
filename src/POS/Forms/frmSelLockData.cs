/*
 * Fills a multi-select grid dialog with rows from t_Brand, t_TypeParent, t_TypeGroup or t_Type,
 * chosen by intFlag. The caller sets intFlag after construction and before the form loads, then
 * reads the picked rows through gvCheckData.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace POS
{
    /// <summary>选择要锁定盘点的资料（可多选）：intFlag 0 品牌、1 区域、2 大类、3 小类</summary>
    public class frmSelLockData : Form
    {
        public int intFlag = 0;
        public GridView gvCheckData;
        private GridControl gcCheckData = new GridControl();

        public frmSelLockData()
        {
            gvCheckData = DialogKit.GridForm(this, "选取资料", 420, 360, gcCheckData, true);
            gvCheckData.OptionsSelection.MultiSelect = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            string[] sSql = { "select F_BrandNum,F_BrandName from t_Brand order by F_BrandNum",
                "select F_TypeParentNum,F_TypeParent from t_TypeParent order by F_TypeParentNum",
                "select a.F_TypeGroupNum,a.F_TypeGroup,b.F_TypeParent from t_TypeGroup a left join t_TypeParent b on a.F_TypeParentNum = b.F_TypeParentNum order by a.F_TypeGroupNum",
                "select a.F_TypeNum,a.F_TypeName,b.F_TypeGroup from t_Type a left join t_TypeGroup b on a.F_TypeGroupNum = b.F_TypeGroupNum order by a.F_TypeNum" };
            // intFlag indexes both this title array and sSql, so only 0 to 3 work. Any other value
            // throws IndexOutOfRangeException in OnLoad, before the grid is filled and before
            // base.OnLoad raises Load.
            Text = "选取" + new string[] { "品牌", "区域", "大类", "小类" }[intFlag];
            DialogKit.Show(gcCheckData, DialogKit.View(sSql[intFlag]));
            base.OnLoad(e);
        }
    }
}
