// Stand-in for DevExpress (DevExpress.Utils, DevExpress.Data, DevExpress.LookAndFeel) on plain Windows Forms.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }

    // Image list of a printing link; the resources never carry one, so it only types the designer's cast.
    [Serializable]
    public class ImageCollectionStreamer
    {
    }

    // A collection that tells its owner when it changes.
    public class ChangeCollection<T> : Collection<T>
    {
        bool adding;
        public event EventHandler Changed;

        public void AddRange(T[] items)
        {
            adding = true;
            try { foreach (T item in items) Add(item); } finally { adding = false; }
            OnChanged();
        }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
        protected void OnChanged() { if (!adding) Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class AppearanceOptions
    {
        readonly AppearanceObject owner;
        bool useFont, useBackColor, useTextOptions;
        internal AppearanceOptions(AppearanceObject owner) { this.owner = owner; }
        public bool UseFont { get { return useFont; } set { useFont = value; owner.OnChanged(); } }
        public bool UseBackColor { get { return useBackColor; } set { useBackColor = value; owner.OnChanged(); } }
        public bool UseTextOptions { get { return useTextOptions; } set { useTextOptions = value; owner.OnChanged(); } }
    }

    public class TextOptions
    {
        readonly AppearanceObject owner;
        HorzAlignment h;
        VertAlignment v;
        internal TextOptions(AppearanceObject owner) { this.owner = owner; }
        public HorzAlignment HAlignment { get { return h; } set { h = value; owner.OnChanged(); } }
        public VertAlignment VAlignment { get { return v; } set { v = value; owner.OnChanged(); } }

        internal DataGridViewContentAlignment GridAlignment
        {
            get
            {
                int col = h == HorzAlignment.Center ? 1 : h == HorzAlignment.Far ? 2 : 0;
                int row = v == VertAlignment.Top ? 0 : v == VertAlignment.Bottom ? 2 : 1;
                return (DataGridViewContentAlignment)(1 << (row * 4 + col));
            }
        }
    }

    public class AppearanceObject
    {
        Font font;
        Color backColor = Color.Empty;
        public AppearanceObject() { Options = new AppearanceOptions(this); TextOptions = new TextOptions(this); }
        public event EventHandler Changed;
        /// <summary>
        /// Setting Font or BackColor leaves Options.UseFont and UseBackColor unchanged here, unlike
        /// DevExpress, which turns them on; ApplyTo uses a value only when its flag is set.
        /// </summary>
        public Font Font { get { return font; } set { font = value; OnChanged(); } }
        public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }
        public AppearanceOptions Options { get; }
        public TextOptions TextOptions { get; }
        internal void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        internal void ApplyTo(Control c)
        {
            if (Options.UseFont && font != null) c.Font = font;
            if (Options.UseBackColor && !backColor.IsEmpty) c.BackColor = backColor;
        }
    }

    // List access shared by the grid, the look-up editor and the printing stand-ins.
    internal static class DataAccess
    {
        public static IList List(object source)
        {
            if (source is IListSource ls) return ls.GetList();
            return source as IList;
        }

        public static PropertyDescriptorCollection Fields(IList list)
        {
            if (list is ITypedList tl) return tl.GetItemProperties(null);
            if (list != null && list.Count > 0) return TypeDescriptor.GetProperties(list[0]);
            return PropertyDescriptorCollection.Empty;
        }

        // Writes a value typed or bound in a control into a row's field; "" means DBNull in a non-text field, and a
        // value the field can't take is left out, as a bound control leaves it.
        public static void Write(PropertyDescriptor field, object row, object value)
        {
            if (value == null || value is string && ((string)value).Length == 0 && field.PropertyType != typeof(string)) value = DBNull.Value;
            if (field.IsReadOnly || Same(field.GetValue(row), value)) return;
            try { field.SetValue(row, value); }
            catch (FormatException) { }
            catch (ArgumentException) { }
            catch (InvalidCastException) { }
        }

        public static bool Same(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a == null || b == null || a is DBNull || b is DBNull) return false;
            return a.ToString() == b.ToString();
        }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        bool useDefault = true, useXp;
        public event EventHandler Changed;
        public bool UseDefaultLookAndFeel { get { return useDefault; } set { useDefault = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool UseWindowsXPTheme { get { return useXp; } set { useXp = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }
}
