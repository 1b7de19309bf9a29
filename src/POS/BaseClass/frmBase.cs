/*
 * Base form for the POS windows. It turns on KeyPreview so the form sees key presses before its
 * controls, and it centers itself on screen. It also builds one DevExpress toolbar lazily, the
 * first time a subclass calls NewItem, and then appends one button per call.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace BaseClass
{
    /// <summary>
    /// 窗体基类：窗体先收到按键（F1 帮助、Esc 关闭由子类处理）；单据窗体的工具栏按钮由 NewItem 加入。
    /// </summary>
    public class frmBase : Form
    {
        private IContainer components;
        private Bar bar1;

        public frmBase()
        {
            this.KeyPreview = true;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        //工具栏按钮，第一次加按钮时建工具栏
        internal BarButtonItem NewItem(string sCaption, ItemClickEventHandler handler)
        {
            // The bar manager and toolbar are created only on the first call, under components so
            // Dispose releases them; later calls reuse bar1, so buttons appear in call order.
            if (bar1 == null)
            {
                components = new Container();
                BarManager barManager1 = new BarManager(components);
                bar1 = new Bar(barManager1, "工具栏");
                barManager1.Form = this;
            }
            BarButtonItem item = new BarButtonItem();
            item.Caption = sCaption;
            item.ItemClick += handler;
            bar1.AddItem(item);
            return item;
        }
    }
}
