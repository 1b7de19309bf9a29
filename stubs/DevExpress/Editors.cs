// Stand-in for DevExpress XtraEditors on plain Windows Forms: editors with EditValue/EditValueChanged, repository items, buttons, panels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Only three of DevExpress's predefined button kinds exist in this stub. The real enum also
    /// has others, such as Close, OK, Plus, Minus, Delete and Search.
    /// </summary>
    public enum ButtonPredefines { Ellipsis, Combo, Glyph }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum BorderStyles { Default, NoBorder, Simple, Style3D }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
        internal string Glyph { get { return Kind == ButtonPredefines.Combo ? "▼" : "…"; } }
    }

    public class EditorButtonCollection : ChangeCollection<EditorButton> { }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName)
            : this(fieldName, fieldName, 20, FormatType.None, "", true, HorzAlignment.Default, ColumnSortOrder.None) { }
        /// <summary>
        /// This stub drops the format type, format string, alignment and sort order arguments,
        /// whereas DevExpress's LookUpColumnInfo keeps each of them as a property.
        /// </summary>
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString,
            bool visible, HorzAlignment alignment, ColumnSortOrder sortOrder)
        {
            FieldName = fieldName; Caption = caption; Width = width; Visible = visible;
        }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
    }

    public class LookUpColumnInfoCollection : ChangeCollection<LookUpColumnInfo> { }

    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
    }

    public class RadioGroupItemCollection : ChangeCollection<RadioGroupItem> { }
    public class ComboBoxItemCollection : ChangeCollection<object> { }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : ISupportInitialize
    {
        int init;
        bool readOnly;
        public RepositoryItem() { Appearance.Changed += (s, e) => OnChanged(); }
        public event EventHandler PropertiesChanged;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnChanged(); } }
        public void BeginInit() { init++; }
        public void EndInit() { if (init > 0) init--; OnChanged(); }
        protected internal void OnChanged() { if (init == 0) PropertiesChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class RepositoryItemTextEdit : RepositoryItem { }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles style;
        public RepositoryItemButtonEdit() { Buttons.Changed += (s, e) => OnChanged(); }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get { return style; } set { style = value; OnChanged(); } }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox() { Items.Changed += (s, e) => OnChanged(); }
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
    }

    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        object dataSource;
        string valueMember = "", displayMember = "", nullText = "";
        public RepositoryItemLookUpEdit() { Columns.Changed += (s, e) => OnChanged(); }
        public object DataSource { get { return dataSource; } set { dataSource = value; OnChanged(); } }
        public string ValueMember { get { return valueMember; } set { valueMember = value ?? ""; OnChanged(); } }
        public string DisplayMember { get { return displayMember; } set { displayMember = value ?? ""; OnChanged(); } }
        public string NullText { get { return nullText; } set { nullText = value ?? ""; OnChanged(); } }
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        /// <summary>
        /// ShowFooter is stored here but never read, so this stub's popup has no footer however it
        /// is set, unlike DevExpress, whose lookup popup shows a footer when it is true.
        /// </summary>
        public bool ShowFooter { get; set; } = true;
        public bool ShowHeader { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public int PopupWidth { get; set; }

        internal string GetDisplayText(object value)
        {
            IList list = DataAccess.List(dataSource);
            if (value != null && !(value is DBNull) && list != null)
            {
                PropertyDescriptorCollection fields = DataAccess.Fields(list);
                PropertyDescriptor vf = fields.Find(valueMember, true), df = fields.Find(displayMember, true) ?? vf;
                if (vf != null)
                    foreach (object row in list)
                        if (DataAccess.Same(vf.GetValue(row), value)) return Convert.ToString(df.GetValue(row));
            }
            return nullText;
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption = "";
        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup() { Items.Changed += (s, e) => OnChanged(); }
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
    }
}

namespace DevExpress.XtraEditors
{
    public class BaseEdit : Control
    {
        readonly RepositoryItem properties;
        object editValue;
        protected bool Pushing;

        public BaseEdit()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            properties = CreateRepositoryItem();
            properties.PropertiesChanged += (s, e) => OnPropertiesChanged();
            DataBindings.CollectionChanged += (s, e) => ReadOnItemChanged(e.Element as Binding);
        }

        // Mono's Binding does not show a change made to the current row's field in code: read it back.
        void ReadOnItemChanged(Binding b)
        {
            BindingSource bs = b?.DataSource as BindingSource;
            if (bs != null)
                bs.ListChanged += (s, e) => { if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex == bs.Position && b.Control == this) b.ReadValue(); };
        }

        protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }
        public RepositoryItem Properties { get { return properties; } }
        public event EventHandler EditValueChanged;
        public bool EnterMoveNextControl { get; set; }

        public virtual object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                OnEditValueChanged();
            }
        }

        protected virtual void OnEditValueChanged()
        {
            UpdateDisplay();
            WriteBindings();
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        // Writes a new EditValue into the row its "EditValue" binding shows, at once and with no window, as
        // Mono's Binding writes only on validation and only once the control is shown.
        void WriteBindings()
        {
            foreach (Binding b in DataBindings)
            {
                BindingManagerBase manager = b.BindingManagerBase;
                if (b.PropertyName != "EditValue" || manager == null || manager.Position < 0 || manager.Position >= manager.Count) continue;
                PropertyDescriptor field = manager.GetItemProperties().Find(b.BindingMemberInfo.BindingField, true);
                if (field != null) DataAccess.Write(field, manager.Current, editValue);
            }
        }

        protected virtual void UpdateDisplay() { }

        protected virtual void OnPropertiesChanged()
        {
            properties.Appearance.ApplyTo(this);
            UpdateDisplay();
        }

        // The editor itself takes no focus: Tab and Focus() go to the inner control that edits.
        protected void Host(Control inner)
        {
            inner.TabStop = !(inner is Button);
            inner.KeyDown += (s, e) => OnKeyDown(e);
            Controls.Add(inner);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || e.KeyCode != Keys.Enter || !EnterMoveNextControl) return;
            e.Handled = true;
            Control top = (Control)FindForm() ?? Parent;
            Control last = Controls.Cast<Control>().Where(c => c.TabStop).OrderBy(c => c.TabIndex).LastOrDefault() ?? this;
            if (top != null) top.SelectNextControl(last, true, true, true, true);
        }

        public new bool Focus() { return Controls.Count > 0 ? Controls[0].Focus() : base.Focus(); }
    }

    public class TextEdit : BaseEdit
    {
        internal readonly TextBox Box = new TextBox { Dock = DockStyle.Fill };
        ToolStripDropDown popup;
        bool typing;

        public TextEdit()
        {
            Host(Box);
            Box.TextChanged += (s, e) => { if (!Pushing) { typing = true; try { OnTextTyped(Box.Text); } finally { typing = false; } } };
            Box.MouseDown += (s, e) => { if (HasPopup && TextLocked) ShowPopup(); };
            if (HasPopup)
            {
                var drop = new SimpleButton { Dock = DockStyle.Right, Width = 20, FlatStyle = FlatStyle.Flat, Text = "▼" };
                drop.Click += (s, e) => ShowPopup();
                Host(drop);
            }
            Size = new Size(100, 21);
            UpdateDisplay();
        }

        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
        public override string Text { get { return Box.Text; } set { EditValue = value; } }
        protected virtual bool HasPopup { get { return false; } }
        protected virtual bool TextLocked { get { return false; } }
        protected virtual Control CreatePopup() { return null; }
        protected virtual void OnTextTyped(string text) { EditValue = text; }
        protected virtual string FormatEditValue(object value) { return value == null || value is DBNull ? "" : Convert.ToString(value); }

        protected override void UpdateDisplay()
        {
            var buttons = (base.Properties as RepositoryItemButtonEdit)?.Buttons;
            if (HasPopup && buttons != null && buttons.Count > 0) Controls[1].Text = buttons[0].Glyph;
            Box.ReadOnly = Properties.ReadOnly || TextLocked;
            Box.BackColor = Properties.ReadOnly ? SystemColors.Control : SystemColors.Window;
            if (typing) return;
            Pushing = true;
            try { Box.Text = FormatEditValue(EditValue); } finally { Pushing = false; }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (HasPopup && (e.KeyCode == Keys.F4 || e.Alt && e.KeyCode == Keys.Down)) { e.Handled = true; ShowPopup(); return; }
            base.OnKeyDown(e);
        }

        internal void ShowPopup()
        {
            if (!Enabled || Properties.ReadOnly) return;
            ClosePopup();
            Control content = CreatePopup();
            if (content == null) return;
            content.Font = Font;
            content.Width = Math.Max(content.Width, Width);
            popup = new ToolStripDropDown { AutoSize = false, Padding = Padding.Empty, Size = content.Size };
            popup.Items.Add(new ToolStripControlHost(content) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty, Size = content.Size });
            popup.Show(this, new Point(0, Height));
            content.Focus();
        }

        protected void Choose(object value)
        {
            ClosePopup();
            EditValue = value;
        }

        void ClosePopup()
        {
            if (popup == null) return;
            popup.Close();
            popup = null;
        }
    }

    public class DateEdit : TextEdit
    {
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }
        protected override bool HasPopup { get { return true; } }

        public override object EditValue
        {
            get { return base.EditValue; }
            set { DateTime d; base.EditValue = value is string s && DateTime.TryParse(s, out d) ? d : value; }
        }

        public DateTime DateTime
        {
            get { object v = EditValue; return v == null || v is DBNull ? DateTime.MinValue : Convert.ToDateTime(v); }
            set { EditValue = value; }
        }

        protected override string FormatEditValue(object value)
        {
            return value is DateTime ? ((DateTime)value).ToString("d") : base.FormatEditValue(value);
        }

        protected override void OnTextTyped(string text)
        {
            DateTime d;
            if (text.Length == 0) EditValue = null;
            else if (DateTime.TryParse(text, out d)) EditValue = d;
        }

        protected override Control CreatePopup()
        {
            var cal = new MonthCalendar { MaxSelectionCount = 1, Font = Font };
            cal.Size = cal.SingleMonthSize;
            object v = EditValue;
            if (v is DateTime) cal.SetDate((DateTime)v);
            cal.DateSelected += (s, e) => Choose(e.Start.Date + (v is DateTime ? ((DateTime)v).TimeOfDay : TimeSpan.Zero));
            return cal;
        }
    }

    public class ComboBoxEdit : TextEdit
    {
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }
        protected override bool HasPopup { get { return true; } }
        /// <summary>
        /// Both DisableTextEditor and HideTextEditor only make the text box read-only in this stub,
        /// whereas DevExpress hides the text box for HideTextEditor.
        /// </summary>
        protected override bool TextLocked { get { return Properties.TextEditStyle != TextEditStyles.Standard; } }

        protected override Control CreatePopup()
        {
            var list = new ListBox { IntegralHeight = false, Font = Font };
            list.Height = Math.Min(8, Math.Max(1, Properties.Items.Count)) * (Font.Height + 4) + 6;
            foreach (object item in Properties.Items) list.Items.Add(item);
            list.SelectedItem = EditValue;
            list.Click += (s, e) => { if (list.SelectedItem != null) Choose(list.SelectedItem); };
            list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && list.SelectedItem != null) Choose(list.SelectedItem); };
            return list;
        }
    }

    public class LookUpEdit : TextEdit
    {
        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEdit(); }
        protected override bool HasPopup { get { return true; } }
        /// <summary>
        /// Typing is always blocked in this stub's LookUpEdit. DevExpress's LookUpEdit with the
        /// Standard text style lets the user type to search the list.
        /// </summary>
        protected override bool TextLocked { get { return true; } }
        protected override string FormatEditValue(object value) { return Properties.GetDisplayText(value); }

        protected override Control CreatePopup()
        {
            RepositoryItemLookUpEdit p = Properties;
            IList rows = DataAccess.List(p.DataSource);
            if (rows == null) return null;
            PropertyDescriptorCollection fields = DataAccess.Fields(rows);
            PropertyDescriptor vf = fields.Find(p.ValueMember, true);
            List<LookUpColumnInfo> cols = p.Columns.Where(c => c.Visible && fields.Find(c.FieldName, true) != null).ToList();
            if (cols.Count == 0 && fields.Find(p.DisplayMember, true) != null) cols.Add(new LookUpColumnInfo(p.DisplayMember));
            if (vf == null || cols.Count == 0) return null;
            int width = Math.Max(Width, p.PopupWidth), total = Math.Max(1, cols.Sum(c => c.Width)), rowHeight = Font.Height + 8;
            var lv = new ListView
            {
                View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, GridLines = p.ShowLines,
                HeaderStyle = p.ShowHeader ? ColumnHeaderStyle.Nonclickable : ColumnHeaderStyle.None,
                Size = new Size(width, (Math.Min(10, Math.Max(1, rows.Count)) + (p.ShowHeader ? 1 : 0)) * rowHeight + 8)
            };
            foreach (LookUpColumnInfo c in cols) lv.Columns.Add(c.Caption, (width - SystemInformation.VerticalScrollBarWidth - 6) * c.Width / total);
            foreach (object row in rows)
            {
                var item = new ListViewItem(cols.Select(c => Convert.ToString(fields.Find(c.FieldName, true).GetValue(row))).ToArray());
                item.Tag = vf.GetValue(row);
                lv.Items.Add(item);
                if (DataAccess.Same(item.Tag, EditValue)) item.Selected = true;
            }
            lv.ItemActivate += (s, e) => Choose(lv.SelectedItems[0].Tag);
            lv.Click += (s, e) => { if (lv.SelectedItems.Count > 0) Choose(lv.SelectedItems[0].Tag); };
            return lv;
        }
    }

    public class CheckEdit : BaseEdit
    {
        readonly CheckBox box = new CheckBox { Dock = DockStyle.Fill };

        public CheckEdit()
        {
            Host(box);
            box.CheckedChanged += (s, e) => { if (!Pushing) EditValue = box.Checked; };
            Size = new Size(75, 19);
            EditValue = false;
        }

        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }
        public event EventHandler CheckedChanged;
        public bool Checked { get { object v = EditValue; return v != null && !(v is DBNull) && Convert.ToBoolean(v); } set { EditValue = value; } }
        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void UpdateDisplay()
        {
            Pushing = true;
            try { box.Checked = Checked; box.Text = Properties.Caption; } finally { Pushing = false; }
        }
    }

    public class RadioGroup : BaseEdit
    {
        readonly List<RadioButton> buttons = new List<RadioButton>();
        int shownIndex = -1;

        public RadioGroup()
        {
            Properties.Items.Changed += (s, e) => BuildButtons();
            Size = new Size(100, 60);
        }

        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemRadioGroup(); }
        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get
            {
                for (int i = 0; i < Properties.Items.Count; i++)
                    if (DataAccess.Same(Properties.Items[i].Value, EditValue)) return i;
                return -1;
            }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int now = SelectedIndex;
            if (now == shownIndex) return;
            shownIndex = now;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        void BuildButtons()
        {
            foreach (RadioButton b in buttons) { Controls.Remove(b); b.Dispose(); }
            buttons.Clear();
            foreach (RadioGroupItem item in Properties.Items)
            {
                var b = new RadioButton { Text = item.Description, BackColor = Color.Transparent };
                int index = buttons.Count;
                b.CheckedChanged += (s, e) => { if (!Pushing && b.Checked) SelectedIndex = index; };
                buttons.Add(b);
                Host(b);
            }
            shownIndex = SelectedIndex;
            PerformLayout();
            UpdateDisplay();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int w = buttons.Count == 0 ? 0 : ClientSize.Width / buttons.Count;
            for (int i = 0; i < buttons.Count; i++) buttons[i].SetBounds(i * w + 4, 0, w - 4, ClientSize.Height);
        }

        protected override void UpdateDisplay()
        {
            Pushing = true;
            try { int sel = SelectedIndex; for (int i = 0; i < buttons.Count; i++) buttons[i].Checked = i == sel; }
            finally { Pushing = false; }
        }
    }

    public class SimpleButton : Button
    {
        bool painting;
        public SimpleButton() { Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        // Mono's Button draws no caption on a button lower than its text line (frmCheck's 49x20 漏盘/复盘):
        // the button is painted without it, and the caption is drawn here however small the button is.
        public override string Text { get { return painting ? "" : base.Text; } set { base.Text = value; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            painting = true;
            try { base.OnPaint(e); }
            finally { painting = false; }
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    public class LabelControl : Label { public LabelControl() { AutoSize = true; } }

    public class PanelControl : Panel, ISupportInitialize
    {
        BorderStyles border;
        bool initializing;

        public PanelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Appearance.Changed += (s, e) => ApplyLook();
            LookAndFeel.Changed += (s, e) => ApplyLook();
            ApplyLook();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public new BorderStyles BorderStyle { get { return border; } set { border = value; ApplyLook(); } }
        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; ApplyLook(); }

        void ApplyLook()
        {
            if (initializing) return;
            Appearance.ApplyTo(this);
            bool raised = border == BorderStyles.Style3D || !LookAndFeel.UseDefaultLookAndFeel && LookAndFeel.UseWindowsXPTheme;
            base.BorderStyle = border == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                : raised ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle;
        }
    }
}
