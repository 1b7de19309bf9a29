// Stand-in for DevExpress XtraTab (over TabControl/TabPage) and XtraBars (BarManager hosting a ToolStrip per Bar) on plain Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage { }

    public class XtraTabPageCollection
    {
        readonly XtraTabControl owner;
        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
        public int Count { get { return owner.BaseTabPages.Count; } }
        public XtraTabPage this[int index] { get { return (XtraTabPage)owner.BaseTabPages[index]; } }
        public void Add(XtraTabPage page) { owner.BaseTabPages.Add(page); owner.ApplyPending(); }
        public void AddRange(XtraTabPage[] pages) { owner.BaseTabPages.AddRange(pages); owner.ApplyPending(); }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        DefaultBoolean showHeader = DefaultBoolean.Default;
        XtraTabPage pending;

        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }
        internal TabPageCollection BaseTabPages { get { return base.TabPages; } }
        public new XtraTabPageCollection TabPages { get; }
        public void BeginInit() { SuspendLayout(); }
        public void EndInit() { ResumeLayout(false); ApplyPending(); }

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage ?? pending; }
            set { pending = value; ApplyPending(); }
        }

        public int SelectedTabPageIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }

        public DefaultBoolean ShowTabHeader
        {
            get { return showHeader; }
            set
            {
                showHeader = value;
                bool hide = value == DefaultBoolean.False;
                Appearance = hide ? TabAppearance.FlatButtons : TabAppearance.Normal;
                SizeMode = hide ? TabSizeMode.Fixed : TabSizeMode.Normal;
                ItemSize = hide ? new Size(0, 1) : new Size(58, 18);
            }
        }

        internal void ApplyPending()
        {
            if (pending == null || !base.TabPages.Contains(pending)) return;
            SelectedTab = pending;
            pending = null;
        }
    }
}

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

    /// <summary>
    /// Carries no properties here, unlike DevExpress, where the arguments name the clicked item and
    /// its link, so a handler can get the item only from sender.
    /// </summary>
    public class ItemClickEventArgs : EventArgs
    {
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    // A command shown as one ToolStripButton on the bar it is added to.
    public class BarItem : Component
    {
        internal readonly ToolStripButton Button = new ToolStripButton();
        BarItemVisibility visibility;
        BarItemPaintStyle paintStyle;
        bool enabled = true;

        public BarItem() { Button.Click += (s, e) => PerformClick(); }
        public event ItemClickEventHandler ItemClick;
        public string Caption { get { return Button.Text; } set { Button.Text = value; } }
        public Image Glyph { get { return Button.Image; } set { Button.Image = value; ApplyPaintStyle(); } }
        public int Id { get; set; }
        public string Name { get { return Button.Name; } set { Button.Name = value; } }
        public bool Enabled { get { return enabled; } set { enabled = value; Button.Enabled = value; } }
        public BarItemPaintStyle PaintStyle { get { return paintStyle; } set { paintStyle = value; ApplyPaintStyle(); } }

        public BarItemVisibility Visibility
        {
            get { return visibility; }
            // Only Never hides the button here, so OnlyInCustomizing items still show at run time,
            // unlike DevExpress, where they show only while bars are customized.
            set { visibility = value; Button.Available = value != BarItemVisibility.Never; }
        }

        void ApplyPaintStyle()
        {
            Button.DisplayStyle = paintStyle == BarItemPaintStyle.Caption || Glyph == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            Button.TextImageRelation = TextImageRelation.ImageAboveText;
        }

        public void PerformClick()
        {
            if (!enabled || visibility == BarItemVisibility.Never) return;
            ItemClick?.Invoke(this, new ItemClickEventArgs());
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    // One toolbar of a BarManager, docked at the top of the manager's form.
    public class Bar
    {
        internal readonly ToolStrip Strip = new ToolStrip { Dock = DockStyle.Top };

        public Bar(BarManager manager, string barName)
        {
            Strip.Name = barName;
            manager.Bars.Add(this);
        }

        /// <summary>
        /// Returns nothing here, unlike DevExpress, which returns the new link; each item has one
        /// ToolStripButton, so adding it to a second bar moves it off the first.
        /// </summary>
        public void AddItem(BarItem item)
        {
            Strip.Items.Add(item.Button);
        }
    }

    public class Bars : ChangeCollection<Bar>
    {
        readonly BarManager manager;
        internal Bars(BarManager manager) { this.manager = manager; }

        protected override void InsertItem(int index, Bar bar)
        {
            base.InsertItem(index, bar);
            manager.Host(bar);
        }
    }

    public class BarManager : Component
    {
        Control form;

        public BarManager() { Bars = new Bars(this); }
        public BarManager(IContainer container) : this() { container.Add(this); }
        public Bars Bars { get; }

        public Control Form
        {
            get { return form; }
            set { form = value; foreach (Bar bar in Bars) Host(bar); }
        }

        internal void Host(Bar bar)
        {
            if (form == null || bar.Strip.Parent == form) return;
            form.Controls.Add(bar.Strip);
            bar.Strip.SendToBack();
        }
    }
}
