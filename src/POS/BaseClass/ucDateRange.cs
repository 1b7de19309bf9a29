/*
 * Two short-format pickers hold only dates, and the properties add the times, so callers can use
 * both bounds directly as inclusive limits in a query.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BaseClass
{
    /// <summary>
    /// 单据列表的日期范围：起始日 0 点至终止日 23:59:59，默认本月。
    /// </summary>
    public class ucDateRange : UserControl
    {
        private Label lbStart;
        private DateTimePicker dtpStart;
        private Label lbEnd;
        private DateTimePicker dtpEnd;

        public ucDateRange()
        {
            // First day of the current month. The end picker gets the first of next month minus
            // one day, e.g. in April, 1 May minus a day gives 30 April.
            DateTime dtMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            this.lbStart = new Label();
            this.dtpStart = new DateTimePicker();
            this.lbEnd = new Label();
            this.dtpEnd = new DateTimePicker();
            this.lbStart.Text = "日期从:";
            this.lbStart.Location = new Point(0, 4);
            this.lbStart.Size = new Size(50, 16);
            this.dtpStart.Format = DateTimePickerFormat.Short;
            this.dtpStart.Location = new Point(52, 0);
            this.dtpStart.Size = new Size(110, 21);
            this.dtpStart.Value = dtMonth;
            this.lbEnd.Text = "至:";
            this.lbEnd.Location = new Point(170, 4);
            this.lbEnd.Size = new Size(24, 16);
            this.dtpEnd.Format = DateTimePickerFormat.Short;
            this.dtpEnd.Location = new Point(196, 0);
            this.dtpEnd.Size = new Size(110, 21);
            this.dtpEnd.Value = dtMonth.AddMonths(1).AddDays(-1);
            this.Controls.AddRange(new Control[] { this.lbStart, this.dtpStart, this.lbEnd, this.dtpEnd });
            this.Size = new Size(310, 22);
        }

        public DateTime dtStart
        {
            get { return dtpStart.Value.Date; }
            set { dtpStart.Value = value.Date; }
        }

        public DateTime dtEnd
        {
            // Adds a day and takes off one second, so an end date of 30 April yields 30 April
            // 23:59:59. The setter keeps only the date, so a round trip doesn't drift by that
            // second.
            get { return dtpEnd.Value.Date.AddDays(1).AddSeconds(-1); }
            set { dtpEnd.Value = value.Date; }
        }
    }
}
