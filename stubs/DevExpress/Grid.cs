// Stand-in for DevExpress XtraGrid on plain Windows Forms: GridControl hosts a DataGridView; GridView keeps its rows
// from the bound list itself (a BindingSource, or one wrapped around a DataView/DataTable), so it works with no window.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using NPOI.HSSF.UserModel;

namespace DevExpress.XtraGrid
{
    public class GridEmbeddedNavigator
    {
        public string Name { get; set; }
    }

    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        internal readonly GridGrid Grid;
        internal readonly Label Footer = new Label { Dock = DockStyle.Bottom, Height = 20, Visible = false, TextAlign = ContentAlignment.MiddleRight, BorderStyle = BorderStyle.FixedSingle };
        object dataSource;
        BaseView mainView;
        bool initializing;

        public GridControl()
        {
            Grid = new GridGrid(this);
            Controls.Add(Grid);
            Controls.Add(Footer);
            Grid.KeyDown += (s, e) => { OnKeyDown(e); (mainView as GridView)?.RaiseKeyDown(e); };
            Grid.DoubleClick += (s, e) => { OnDoubleClick(e); (mainView as GridView)?.RaiseDoubleClick(e); };
            Grid.CurrentCellChanged += (s, e) => (mainView as GridView)?.OnGridCurrentCellChanged();
            Grid.CellValueNeeded += (s, e) => e.Value = (mainView as GridView)?.GetRowCellValue(e.RowIndex, (GridColumn)Grid.Columns[e.ColumnIndex].Tag);
            Grid.CellValuePushed += (s, e) => (mainView as GridView)?.OnGridCellValuePushed(e.RowIndex, e.ColumnIndex, e.Value);
            Grid.ColumnHeaderMouseClick += (s, e) => (mainView as GridView)?.SortBy(e.ColumnIndex);
            Size = new Size(400, 200);
        }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; if (!initializing) mainView?.Bind(); }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                if (mainView == value) return;
                mainView = value;
                if (value == null) return;
                if (!ViewCollection.Contains(value)) ViewCollection.Add(value);
                value.GridControl = this;
            }
        }

        public ChangeCollection<BaseView> ViewCollection { get; } = new ChangeCollection<BaseView>();
        public GridEmbeddedNavigator EmbeddedNavigator { get; } = new GridEmbeddedNavigator();
        public void ForceInitialize() { mainView?.Bind(); }
        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; mainView?.Bind(); }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Grid.Focus();
        }
    }

    // Mono parses an emptied cell as a number and refuses the edit: it is null.
    internal class GridCell : DataGridViewTextBoxCell
    {
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            return "".Equals(formattedValue) ? cellStyle.DataSourceNullValue : base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }
    }

    // The DataGridView inside a GridControl, in virtual mode: its cells read and write the view's rows (Mono's bound
    // DataGridView neither writes edits back nor follows list changes). Enter moves to the next column when asked.
    internal class GridGrid : DataGridView
    {
        readonly GridControl owner;

        public GridGrid(GridControl owner)
        {
            this.owner = owner;
            Dock = DockStyle.Fill;
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            VirtualMode = true;
            RowHeadersWidth = 24;
            BackgroundColor = SystemColors.Window;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            var view = owner.MainView as GridView;
            if (keyData == Keys.Enter && view != null && view.OptionsNavigation.EnterMoveNextColumn && CurrentCell != null)
            {
                EndEdit();
                view.MoveNextColumn();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class CellValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries only the column and value in this stub, with no RowHandle as DevExpress's
        /// CellValueChangedEventArgs has, so handlers must take the row from FocusedRowHandle.
        /// </summary>
        public CellValueChangedEventArgs(GridColumn column, object value) { Column = column; Value = value; }
        public GridColumn Column { get; }
        public object Value { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>
    /// Empty in this stub, unlike DevExpress, whose args carry PrevFocusedRowHandle and
    /// FocusedRowHandle; handlers here have to read the view's FocusedRowHandle instead.
    /// </summary>
    public class FocusedRowChangedEventArgs : EventArgs
    {
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public abstract class BaseView : Component, ISupportInitialize
    {
        GridControl grid;
        public string Name { get; set; }

        public GridControl GridControl
        {
            get { return grid; }
            set
            {
                if (grid == value) return;
                grid = value;
                if (value == null) return;
                value.MainView = this;
                Bind();
            }
        }

        public abstract void BeginInit();
        public abstract void EndInit();
        internal abstract void Bind();
    }

    // Options objects call back their view when a value changes.
    public class ViewOptions
    {
        internal Action Changed;
        protected void Set<T>(ref T field, T value) { field = value; Changed?.Invoke(); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior : ViewOptions
    {
        bool editable = true;
        public bool Editable { get { return editable; } set { Set(ref editable, value); } }
    }

    public class GridOptionsCustomization : ViewOptions
    {
        bool allowFilter = true;
        public bool AllowFilter { get { return allowFilter; } set { Set(ref allowFilter, value); } }
    }

    public class GridOptionsView : ViewOptions
    {
        bool autoWidth = true, groupPanel = true, footer;
        public bool ColumnAutoWidth { get { return autoWidth; } set { Set(ref autoWidth, value); } }
        public bool ShowGroupPanel { get { return groupPanel; } set { Set(ref groupPanel, value); } }
        public bool ShowFooter { get { return footer; } set { Set(ref footer, value); } }
    }

    public class GridOptionsPrint : ViewOptions
    {
        bool autoWidth = true;
        public bool AutoWidth { get { return autoWidth; } set { Set(ref autoWidth, value); } }
    }

    public class GridOptionsSelection : ViewOptions
    {
        bool focusedRow = true, multi;
        public bool EnableAppearanceFocusedRow { get { return focusedRow; } set { Set(ref focusedRow, value); } }
        public bool MultiSelect { get { return multi; } set { Set(ref multi, value); } }
    }

    public class GridOptionsNavigation : ViewOptions
    {
        bool enterNext, autoFocusNew;
        public bool EnterMoveNextColumn { get { return enterNext; } set { Set(ref enterNext, value); } }
        public bool AutoFocusNewRow { get { return autoFocusNew; } set { Set(ref autoFocusNew, value); } }
    }

    public class GridViewAppearances
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    public class GridView : BaseView
    {
        BindingSource list;
        bool ownList, syncing;
        int focused = GridControl.InvalidRowHandle, initializing;
        GridColumn focusedColumn;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            foreach (ViewOptions o in new ViewOptions[] { OptionsBehavior, OptionsCustomization, OptionsView, OptionsPrint, OptionsSelection, OptionsNavigation })
                o.Changed = ApplyOptions;
            Appearance.HeaderPanel.Changed += (s, e) => ApplyOptions();
        }

        public GridColumnCollection Columns { get; }
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public event CellValueChangedEventHandler CellValueChanged;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event KeyEventHandler KeyDown;
        public event EventHandler DoubleClick;

        DataGridView Dgv { get { return GridControl?.Grid; } }
        public int RowCount { get { return list == null ? 0 : list.Count; } }

        public override void BeginInit() { initializing++; }
        public override void EndInit() { if (initializing > 0) initializing--; Bind(); }

        internal override void Bind()
        {
            if (initializing > 0 || GridControl == null) return;
            object source = GridControl.DataSource;
            if (list == null || source != (ownList ? list.DataSource : list))
            {
                if (list != null)
                {
                    list.ListChanged -= OnListChanged;
                    list.PositionChanged -= OnPositionChanged;
                    if (ownList) list.Dispose();
                }
                ownList = source != null && !(source is BindingSource);
                list = source as BindingSource ?? (source == null ? null : new BindingSource { DataSource = source });
                if (list != null)
                {
                    list.ListChanged += OnListChanged;
                    list.PositionChanged += OnPositionChanged;
                }
            }
            if (Columns.Count == 0) PopulateColumns();
            BuildGridColumns();
            CheckFocus();
            UpdateSummary();
        }

        PropertyDescriptorCollection Fields { get { return list == null ? PropertyDescriptorCollection.Empty : list.GetItemProperties(null); } }

        void PopulateColumns()
        {
            var cols = new List<GridColumn>();
            foreach (PropertyDescriptor pd in Fields)
                if (!typeof(IList).IsAssignableFrom(pd.PropertyType))
                    cols.Add(new GridColumn { FieldName = pd.Name, Caption = pd.Name, Name = "col" + pd.Name, Visible = true, VisibleIndex = cols.Count });
            if (cols.Count > 0) Columns.AddRange(cols.ToArray());
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.PropertyDescriptorChanged
                || e.ListChangedType == ListChangedType.PropertyDescriptorAdded)
            {
                if (Columns.Count == 0) PopulateColumns();
                BuildGridColumns();
            }
            RefreshRows();
            if (e.ListChangedType == ListChangedType.ItemAdded && (OptionsNavigation.AutoFocusNewRow || (list[e.NewIndex] as DataRowView)?.IsNew == true))
                FocusedRowHandle = e.NewIndex;
            CheckFocus();
            UpdateSummary();
        }

        void OnPositionChanged(object sender, EventArgs e) { CheckFocus(); }

        void CheckFocus()
        {
            int now = FocusedRowHandle;
            SyncCurrentCell();
            if (now == focused) return;
            focused = now;
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs());
        }

        internal void BuildGridColumns()
        {
            DataGridView dgv = Dgv;
            if (dgv == null || initializing > 0) return;
            syncing = true;
            try
            {
                dgv.Columns.Clear();
                PropertyDescriptorCollection fields = Fields;
                foreach (GridColumn c in Columns)
                {
                    PropertyDescriptor pd = fields.Find(c.FieldName, true);
                    DataGridViewColumn dc = pd != null && pd.PropertyType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn { CellTemplate = new GridCell() };
                    dc.Tag = c;
                    dc.ValueType = pd?.PropertyType;
                    dc.SortMode = DataGridViewColumnSortMode.Programmatic;
                    dc.Name = c.FieldName;
                    c.DgvColumn = dc;
                    dgv.Columns.Add(dc);
                }
                ApplyOptions();
            }
            finally { syncing = false; }
            RefreshRows();
        }

        internal void ApplyColumn(GridColumn c)
        {
            DataGridViewColumn dc = c.DgvColumn;
            if (dc == null || dc.DataGridView != Dgv) return;
            dc.HeaderText = c.Caption;
            dc.Visible = c.Visible;
            if (c.Width > 0) dc.Width = c.Width;
            dc.ReadOnly = !OptionsBehavior.Editable || !c.OptionsColumn.AllowEdit || !c.OptionsColumn.AllowFocus || c.OptionsColumn.ReadOnly;
            if (!c.AppearanceCell.BackColor.IsEmpty) dc.DefaultCellStyle.BackColor = c.AppearanceCell.BackColor;
            TextOptions t = c.AppearanceCell.TextOptions;
            if (t.HAlignment != HorzAlignment.Default || t.VAlignment != VertAlignment.Default) dc.DefaultCellStyle.Alignment = t.GridAlignment;
        }

        internal void OnColumnChanged(GridColumn c)
        {
            ApplyColumn(c);
            OrderColumns();
            UpdateSummary();
        }

        void OrderColumns()
        {
            DataGridView dgv = Dgv;
            if (dgv == null) return;
            int i = 0;
            foreach (GridColumn c in VisibleColumns.Concat(Columns.Where(c => !c.Visible)))
            {
                if (c.DgvColumn == null || c.DgvColumn.DataGridView != dgv) continue;
                if (c.DgvColumn.DisplayIndex != i) c.DgvColumn.DisplayIndex = i;
                i++;
            }
        }

        void ApplyOptions()
        {
            DataGridView dgv = Dgv;
            if (dgv == null) return;
            foreach (GridColumn c in Columns) ApplyColumn(c);
            OrderColumns();
            dgv.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            dgv.SelectionMode = OptionsBehavior.Editable ? DataGridViewSelectionMode.RowHeaderSelect : DataGridViewSelectionMode.FullRowSelect;
            dgv.MultiSelect = OptionsSelection.MultiSelect;
            DataGridViewCellStyle style = dgv.DefaultCellStyle;
            style.SelectionBackColor = OptionsSelection.EnableAppearanceFocusedRow ? SystemColors.Highlight : SystemColors.ControlLight;
            style.SelectionForeColor = OptionsSelection.EnableAppearanceFocusedRow ? SystemColors.HighlightText : style.ForeColor;
            AppearanceObject head = Appearance.HeaderPanel;
            if (head.Options.UseTextOptions) dgv.ColumnHeadersDefaultCellStyle.Alignment = head.TextOptions.GridAlignment;
            if (head.Options.UseFont && head.Font != null) dgv.ColumnHeadersDefaultCellStyle.Font = head.Font;
            UpdateSummary();
        }

        internal IEnumerable<GridColumn> VisibleColumns { get { return Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList(); } }

        public int FocusedRowHandle
        {
            get { return list == null || list.Position < 0 || list.Position >= list.Count ? GridControl.InvalidRowHandle : list.Position; }
            set
            {
                if (list == null || list.Count == 0) return;
                list.Position = Math.Max(0, Math.Min(value, list.Count - 1));
                CheckFocus();
            }
        }

        public GridColumn FocusedColumn
        {
            get { return focusedColumn; }
            set { focusedColumn = value; SyncCurrentCell(); }
        }

        void SyncCurrentCell()
        {
            DataGridView dgv = Dgv;
            int h = FocusedRowHandle;
            if (dgv == null || syncing || h < 0 || h >= dgv.Rows.Count) return;
            DataGridViewColumn dc = focusedColumn != null && focusedColumn.Visible && focusedColumn.DgvColumn?.DataGridView == dgv
                ? focusedColumn.DgvColumn : dgv.CurrentCell?.OwningColumn ?? dgv.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            if (dc == null || !dc.Visible || dgv.CurrentCell != null && dgv.CurrentCell.RowIndex == h && dgv.CurrentCell.OwningColumn == dc) return;
            syncing = true;
            try { dgv.CurrentCell = dgv.Rows[h].Cells[dc.Index]; }
            catch (InvalidOperationException) { }
            finally { syncing = false; }
        }

        internal void OnGridCurrentCellChanged()
        {
            DataGridView dgv = Dgv;
            if (syncing || dgv.CurrentCell == null || list == null) return;
            syncing = true;
            try
            {
                focusedColumn = dgv.CurrentCell.OwningColumn.Tag as GridColumn ?? focusedColumn;
                if (dgv.CurrentCell.RowIndex < list.Count) list.Position = dgv.CurrentCell.RowIndex;
            }
            finally { syncing = false; }
            CheckFocus();
        }

        bool pushing;

        internal void OnGridCellValuePushed(int row, int col, object value)
        {
            var c = Dgv.Columns[col].Tag as GridColumn;
            PropertyDescriptor field = c == null || row >= RowCount ? null : Fields.Find(c.FieldName, true);
            if (field == null || pushing) return; // Mono commits the same edit again when a handler moves the focus
            pushing = true;
            try
            {
                DataAccess.Write(field, list[row], value);
                CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(c, GetRowCellValue(row, c)));
            }
            finally { pushing = false; }
            UpdateSummary();
        }

        internal void SortBy(int col)
        {
            var c = Dgv.Columns[col].Tag as GridColumn;
            if (c == null || list == null || !list.SupportsSorting) return;
            list.Sort = c.FieldName + (list.Sort == c.FieldName ? " DESC" : "");
        }

        void RefreshRows()
        {
            DataGridView dgv = Dgv;
            if (dgv == null) return;
            int rows = dgv.Columns.Count == 0 ? 0 : RowCount;
            syncing = true;
            try { if (dgv.RowCount != rows) dgv.RowCount = rows; }
            finally { syncing = false; }
            dgv.Invalidate();
        }

        internal void RaiseKeyDown(KeyEventArgs e) { KeyDown?.Invoke(this, e); }
        internal void RaiseDoubleClick(EventArgs e) { DoubleClick?.Invoke(this, e); }

        internal void MoveNextColumn()
        {
            List<GridColumn> cols = VisibleColumns.Where(c => c.OptionsColumn.AllowFocus).ToList();
            if (cols.Count == 0) return;
            int i = cols.IndexOf(focusedColumn) + 1;
            if (i >= cols.Count) { i = 0; if (FocusedRowHandle < RowCount - 1) FocusedRowHandle++; }
            FocusedColumn = cols[i];
        }

        object RowObject(int rowHandle) { return list != null && rowHandle >= 0 && rowHandle < list.Count ? list[rowHandle] : null; }
        public DataRow GetDataRow(int rowHandle) { return (RowObject(rowHandle) as DataRowView)?.Row; }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            object row = RowObject(rowHandle);
            PropertyDescriptor pd = row == null ? null : Fields.Find(fieldName, true);
            return pd?.GetValue(row);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column) { return GetRowCellValue(rowHandle, column.FieldName); }
        public void SetRowCellValue(int rowHandle, string fieldName, object value) { SetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName), fieldName, value); }
        public void SetRowCellValue(int rowHandle, GridColumn column, object value) { SetRowCellValue(rowHandle, column, column.FieldName, value); }
        public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(FocusedRowHandle, column, value); }

        void SetRowCellValue(int rowHandle, GridColumn column, string fieldName, object value)
        {
            object row = RowObject(rowHandle);
            PropertyDescriptor pd = row == null ? null : Fields.Find(fieldName, true);
            if (pd == null) return;
            pd.SetValue(row, value ?? DBNull.Value);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(column, value));
            UpdateSummary();
        }

        public int LocateByValue(int startRowHandle, GridColumn column, object value)
        {
            for (int i = Math.Max(0, startRowHandle); i < RowCount; i++)
                if (DataAccess.Same(GetRowCellValue(i, column), value)) return i;
            return GridControl.InvalidRowHandle;
        }

        /// <summary>
        /// This stub compares the raw value's Convert.ToString form, so a column's display format
        /// or lookup editor text is not matched as it would be in DevExpress.
        /// </summary>
        public int LocateByDisplayText(int startRowHandle, GridColumn column, string text)
        {
            for (int i = Math.Max(0, startRowHandle); i < RowCount; i++)
                if (Convert.ToString(GetRowCellValue(i, column)) == text) return i;
            return GridControl.InvalidRowHandle;
        }

        public void MoveFirst() { FocusedRowHandle = 0; }
        public void MoveBy(int delta) { FocusedRowHandle = Math.Max(0, FocusedRowHandle) + delta; }

        public void DeleteRow(int rowHandle)
        {
            if (RowObject(rowHandle) != null) list.RemoveAt(rowHandle);
        }

        public int[] GetSelectedRows()
        {
            DataGridView dgv = Dgv;
            if (OptionsSelection.MultiSelect && dgv != null && dgv.Rows.Count == RowCount)
            {
                int[] rows = dgv.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex)
                    .Concat(dgv.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index)).Distinct().OrderBy(i => i).ToArray();
                if (rows.Length > 0) return rows;
            }
            return FocusedRowHandle >= 0 ? new[] { FocusedRowHandle } : new int[0];
        }

        public void PostEditor() { Dgv?.EndEdit(); }
        public void UpdateCurrentRow() { PostEditor(); list?.EndEdit(); }

        /// <summary>
        /// This stub shows only Sum totals, joined into one right-aligned line of "caption: total"
        /// text in a label under the grid. DevExpress draws each summary in a footer cell under its
        /// own column and also supports Count, Min, Max and Average.
        /// </summary>
        public void UpdateSummary()
        {
            Label footer = GridControl?.Footer;
            if (footer == null) return;
            string[] parts = VisibleColumns.Where(c => c.SummaryItem.SummaryType == SummaryItemType.Sum)
                .Select(c => c.Caption + ": " + Sum(c).ToString("0.##")).ToArray();
            footer.Text = string.Join("    ", parts);
            footer.Visible = OptionsView.ShowFooter && parts.Length > 0;
        }

        internal decimal Sum(GridColumn c)
        {
            decimal sum = 0;
            for (int i = 0; i < RowCount; i++)
            {
                object v = GetRowCellValue(i, c);
                decimal d;
                if (v != null && !(v is DBNull) && decimal.TryParse(Convert.ToString(v), out d)) sum += d;
            }
            return sum;
        }

        /// <summary>
        /// This stub writes plain NPOI cells, with dates turned into yyyy-MM-dd HH:mm:ss text and
        /// no cell formatting. DevExpress's ExportToXls writes dates as date values and carries the
        /// grid's formatting over.
        /// </summary>
        public void ExportToXls(string filePath)
        {
            var book = new HSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            List<GridColumn> cols = VisibleColumns.ToList();
            var head = sheet.CreateRow(0);
            for (int j = 0; j < cols.Count; j++) head.CreateCell(j).SetCellValue(cols[j].Caption);
            for (int i = 0; i < RowCount; i++)
            {
                var row = sheet.CreateRow(i + 1);
                for (int j = 0; j < cols.Count; j++)
                {
                    object v = GetRowCellValue(i, cols[j]);
                    if (v == null || v is DBNull) continue;
                    var cell = row.CreateCell(j);
                    if (v is IConvertible && !(v is string) && !(v is DateTime) && !(v is bool) && !(v is char)) cell.SetCellValue(Convert.ToDouble(v));
                    else cell.SetCellValue(v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss") : v.ToString());
                }
            }
            using (var file = File.Create(filePath)) book.Write(file);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        readonly GridColumn owner;
        bool allowEdit = true, allowFocus = true, readOnly;
        internal OptionsColumn(GridColumn owner) { this.owner = owner; }
        public bool AllowEdit { get { return allowEdit; } set { allowEdit = value; owner.OnChanged(); } }
        public bool AllowFocus { get { return allowFocus; } set { allowFocus = value; owner.OnChanged(); } }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; owner.OnChanged(); } }
    }

    public class GridColumnSummaryItem
    {
        readonly GridColumn owner;
        SummaryItemType type = SummaryItemType.None;
        internal GridColumnSummaryItem(GridColumn owner) { this.owner = owner; }
        public SummaryItemType SummaryType { get { return type; } set { type = value; owner.OnChanged(); } }
    }

    public class GridColumn
    {
        internal GridView View;
        internal DataGridViewColumn DgvColumn;
        string caption = "", fieldName = "";
        bool visible;
        int visibleIndex = -1, width = 75;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn(this);
            SummaryItem = new GridColumnSummaryItem(this);
            AppearanceCell.Changed += (s, e) => OnChanged();
        }

        public string Name { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? ""; OnChanged(); } }
        public int Width { get { return width; } set { width = value; OnChanged(); } }
        public OptionsColumn OptionsColumn { get; }
        public GridColumnSummaryItem SummaryItem { get; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (value && visibleIndex < 0) visibleIndex = View == null ? 0 : View.Columns.Count(c => c.visible && c != this);
                if (!value) visibleIndex = -1;
                visible = value;
                OnChanged();
            }
        }

        public int VisibleIndex
        {
            get { return visibleIndex; }
            set { visibleIndex = value; visible = value >= 0; OnChanged(); }
        }

        internal void OnChanged() { View?.OnColumnChanged(this); }
    }

    public class GridColumnCollection : ChangeCollection<GridColumn>
    {
        readonly GridView view;
        internal GridColumnCollection(GridView view) { this.view = view; Changed += (s, e) => view.BuildGridColumns(); }

        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            return this.FirstOrDefault(c => c.FieldName == fieldName) ?? this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        }

        protected override void InsertItem(int index, GridColumn item) { item.View = view; base.InsertItem(index, item); }
    }
}
