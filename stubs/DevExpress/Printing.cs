// Stand-in for DevExpress XtraPrinting and XtraReports on plain Windows Forms: links and reports turn their data into
// DataTables, shown in a modal preview form (a DataGridView per table) or printed through System.Drawing.Printing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraPrinting
{
    public enum VerticalContentSplitting { Exact, Smart }

    public class LinkCollection : ChangeCollection<LinkBase>
    {
        public void AddRange(object[] links) { base.AddRange(links.Cast<LinkBase>().ToArray()); }
    }

    public class PrintingSystem : Component, ISupportInitialize
    {
        int initializing;
        public PrintingSystem() { }
        public PrintingSystem(IContainer container) { container.Add(this); }
        public LinkCollection Links { get; } = new LinkCollection();
        public void BeginInit() { initializing++; }
        public void EndInit() { if (initializing > 0) initializing--; foreach (LinkBase link in Links) link.PrintingSystem = this; }
    }

    public abstract class LinkBase : Component
    {
        PrintingSystem printingSystem;
        public Size CustomPaperSize { get; set; }

        public PrintingSystem PrintingSystem
        {
            get { return printingSystem; }
            set { printingSystem = value; if (value != null && !value.Links.Contains(this)) value.Links.Add(this); }
        }

        internal abstract List<DataTable> GetTables();
        internal virtual bool FitWidth { get { return true; } }

        /// <summary>
        /// The preview here is a modal form with one read-only grid per table, unlike DevExpress,
        /// which shows its own preview window of the rendered pages.
        /// </summary>
        public void ShowPreview() { PrintPreview.Show(GetTables(), "打印预览"); }

        public void PrintDlg()
        {
            List<DataTable> tables = GetTables();
            // With no printer installed, this stub opens the preview instead of a print dialog,
            // which DevExpress would show.
            if (PrinterSettings.InstalledPrinters.Count == 0) PrintPreview.Show(tables, "打印预览");
            else PrintPreview.Print(tables, FitWidth, CustomPaperSize);
        }
    }

    public class PrintableComponentLink : LinkBase
    {
        public PrintableComponentLink() { }
        public PrintableComponentLink(IContainer container) { container.Add(this); }
        public IComponent Component { get; set; }
        public ImageCollectionStreamer ImageStream { get; set; }
        public VerticalContentSplitting VerticalContentSplitting { get; set; }

        internal override bool FitWidth { get { return ((Component as GridControl)?.MainView as GridView)?.OptionsPrint.AutoWidth ?? true; } }

        // The grid's visible columns (by caption) and rows, as the grid shows them.
        internal override List<DataTable> GetTables()
        {
            var view = (Component as GridControl)?.MainView as GridView;
            var table = new DataTable(Component?.Site?.Name ?? "Grid");
            if (view == null) return new List<DataTable> { table };
            List<GridColumn> cols = view.VisibleColumns.ToList();
            foreach (GridColumn c in cols) table.Columns.Add(TableColumnName(table, c.Caption.Length > 0 ? c.Caption : c.FieldName));
            for (int i = 0; i < view.RowCount; i++)
                table.Rows.Add(cols.Select(c => (object)Convert.ToString(view.GetRowCellValue(i, c))).ToArray());
            if (view.OptionsView.ShowFooter && cols.Any(c => c.SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Sum))
                table.Rows.Add(cols.Select(c => (object)(c.SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Sum ? view.Sum(c).ToString("0.##") : "")).ToArray());
            return new List<DataTable> { table };
        }

        static string TableColumnName(DataTable table, string name)
        {
            string unique = name;
            for (int i = 2; table.Columns.Contains(unique); i++) unique = name + i;
            return unique;
        }
    }

    // The preview window and the printed page: every table as a caption row plus its rows, in columns.
    internal static class PrintPreview
    {
        public static void Show(List<DataTable> tables, string title)
        {
            using (var form = new Form { Name = "PrintPreview", Text = title, Size = new Size(800, 600), StartPosition = FormStartPosition.CenterScreen, KeyPreview = true })
            {
                var tabs = new TabControl { Dock = DockStyle.Fill, Name = "tabs" };
                foreach (DataTable table in tables)
                {
                    var page = new TabPage(table.TableName);
                    page.Controls.Add(new DataGridView
                    {
                        Name = "grid", Dock = DockStyle.Fill, DataSource = table, ReadOnly = true, AllowUserToAddRows = false,
                        AllowUserToDeleteRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
                    });
                    tabs.TabPages.Add(page);
                }
                var bar = new ToolStrip { Dock = DockStyle.Top };
                bar.Items.Add("打印", null, (s, e) =>
                {
                    if (PrinterSettings.InstalledPrinters.Count == 0) MessageBox.Show("没有安装打印机。");
                    else Print(tables, true, Size.Empty);
                });
                bar.Items.Add("关闭", null, (s, e) => form.Close());
                form.Controls.Add(tabs);
                form.Controls.Add(bar);
                form.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) form.Close(); };
                form.ShowDialog(Form.ActiveForm);
            }
        }

        public static void Print(List<DataTable> tables, bool fitWidth, Size paper)
        {
            using (PrintDocument doc = CreateDocument(tables, fitWidth, paper))
            using (var dialog = new PrintDialog { Document = doc, UseEXDialog = true })
                if (dialog.ShowDialog() == DialogResult.OK) doc.Print();
        }

        static PrintDocument CreateDocument(List<DataTable> tables, bool fitWidth, Size paper)
        {
            var lines = new List<string[]>();
            foreach (DataTable table in tables)
            {
                lines.Add(table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
                lines.AddRange(table.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(Convert.ToString).ToArray()));
                lines.Add(new string[0]);
            }
            var doc = new PrintDocument();
            if (paper.Width > 0 && paper.Height > 0) doc.DefaultPageSettings.PaperSize = new PaperSize("Custom", paper.Width, paper.Height);
            int next = 0;
            doc.BeginPrint += (s, e) => next = 0;
            doc.PrintPage += (s, e) =>
            {
                using (var font = new Font("宋体", 9f))
                {
                    Rectangle m = e.MarginBounds;
                    float h = font.GetHeight(e.Graphics) + 2, y = m.Top;
                    while (next < lines.Count && y + h <= m.Bottom)
                    {
                        string[] cells = lines[next++];
                        float w = fitWidth && cells.Length > 0 ? (float)m.Width / cells.Length : 90f;
                        for (int j = 0; j < cells.Length; j++)
                            e.Graphics.DrawString(cells[j], font, Brushes.Black, new RectangleF(m.Left + j * w, y, w, h));
                        y += h;
                    }
                    e.HasMorePages = next < lines.Count;
                }
            };
            return doc;
        }
    }
}

namespace DevExpress.XtraPrinting.Localization
{
    public class PreviewLocalizer
    {
        public static PreviewLocalizer Active { get; set; }
    }
}

namespace DevExpress.XtraReports.Localization
{
    public class ReportLocalizer
    {
        public static ReportLocalizer Active { get; set; }
    }
}

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : Component
    {
        List<DataTable> document;
        string layoutPath, layout;
        public object DataSource { get; set; }

        // Keeps the layout file's name and text; a missing file leaves the report to show its data as plain tables.
        public void LoadLayout(string fileName)
        {
            layoutPath = fileName;
            // Nothing in the layout text is applied to the report here, unlike DevExpress, where
            // loading a layout restores the report's bands and controls.
            layout = File.Exists(fileName) ? File.ReadAllText(fileName) : null;
        }

        public void CreateDocument()
        {
            object source = DataSource;
            var tables = new List<DataTable>();
            // A DataSource of any other type gives an empty document in this stub, while
            // DevExpress builds the document's pages from the report's bands.
            if (source is DataSet) tables.AddRange(((DataSet)source).Tables.Cast<DataTable>());
            else if (source is DataTable) tables.Add((DataTable)source);
            else if (source is DataView) tables.Add(((DataView)source).ToTable());
            document = tables;
        }

        public void ShowPreview()
        {
            if (document == null) CreateDocument();
            DevExpress.XtraPrinting.PrintPreview.Show(document, "报表预览");
        }

        /// <summary>
        /// Lists the fields and the raw layout text in the preview form, unlike DevExpress, which
        /// opens its report designer here.
        /// </summary>
        public void ShowDesigner()
        {
            if (document == null) CreateDocument();
            var fields = new DataTable("字段");
            fields.Columns.Add("表");
            fields.Columns.Add("字段");
            fields.Columns.Add("类型");
            foreach (DataTable t in document)
                foreach (DataColumn c in t.Columns) fields.Rows.Add(t.TableName, c.ColumnName, c.DataType.Name);
            var file = new DataTable("布局");
            file.Columns.Add("文件");
            file.Columns.Add("内容");
            file.Rows.Add(layoutPath, layout ?? "");
            DevExpress.XtraPrinting.PrintPreview.Show(new List<DataTable> { fields, file }, "报表设计");
        }
    }
}
