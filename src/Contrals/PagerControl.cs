/*
 * Builds a one-row pager from a total-count label, first, previous, next and last links, a page
 * label and a jump box. Every navigation path goes through go, which clamps the target to the
 * valid page range, ignores a target equal to the current page, redraws, and then raises
 * OnPageChanged. DrawControl is how callers report a new record total. The constructor calls
 * DrawControl(0), so the labels start as zero records on page 1/1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace calvaLio.Contrals
{
    /// <summary>
    /// 分页条：首页、上一页、下一页、末页与跳转；页码从1起，翻页时触发OnPageChanged
    /// </summary>
    public class PagerControl : UserControl
    {
        public event EventHandler OnPageChanged;
        public Label lblTotalCount = new Label();
        private Label lblPage = new Label();
        private TextBox txtJump = new TextBox();
        private Button btnJump = new Button();

        public int PageIndex { get; set; } = 1;
        public int PageSize { get; set; } = 20;
        public int RecordCount { get; set; }

        public string JumpText
        {
            get { return btnJump.Text; }
            set { btnJump.Text = value; }
        }

        private int PageCount
        {
            // Ceiling division with a floor of one page, e.g. RecordCount 45 and PageSize 20 gives
            // (45+19)/20 = 3, and RecordCount 0 gives 19/20 = 0, raised to 1.
            get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        public PagerControl()
        {
            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            lblTotalCount.AutoSize = true;
            lblPage.AutoSize = true;
            txtJump.Width = 40;
            flow.Controls.Add(lblTotalCount);
            flow.Controls.Add(link("首页", () => 1));
            flow.Controls.Add(link("上一页", () => PageIndex - 1));
            flow.Controls.Add(lblPage);
            flow.Controls.Add(link("下一页", () => PageIndex + 1));
            flow.Controls.Add(link("末页", () => PageCount));
            flow.Controls.Add(txtJump);
            flow.Controls.Add(btnJump);
            // Text that does not parse as an integer is ignored; a number outside 1..PageCount is
            // clamped by go, so typing 99 with 3 pages jumps to page 3.
            btnJump.Click += (s, e) => { int n; if (int.TryParse(txtJump.Text, out n)) go(n); };
            Controls.Add(flow);
            DrawControl(0);
        }

        private LinkLabel link(string text, Func<int> page)
        {
            LinkLabel l = new LinkLabel { Text = text, AutoSize = true };
            // The page function is evaluated at click time, so the previous and next links use
            // PageIndex as it is when clicked, not when the link was built.
            l.LinkClicked += (s, e) => go(page());
            return l;
        }

        private void go(int page)
        {
            page = Math.Max(1, Math.Min(PageCount, page));
            // Clicking first while already on page 1 (or previous on page 1, which clamps to 1)
            // returns here without redrawing or raising the event.
            if (page == PageIndex) return;
            PageIndex = page;
            DrawControl(RecordCount);
            if (OnPageChanged != null) OnPageChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 按记录总数刷新显示
        /// </summary>
        public void DrawControl(int count)
        {
            RecordCount = count;
            PageIndex = Math.Max(1, Math.Min(PageCount, PageIndex));
            // RecordCount and the clamped PageIndex are set on the calling thread before
            // marshalling, so callers see the new page state at once; the re-invoked call repeats
            // those assignments with the same values before it updates the labels on the UI
            // thread.
            if (InvokeRequired) { BeginInvoke(new Action(() => DrawControl(count))); return; }
            lblTotalCount.Text = "共" + count + "条";
            lblPage.Text = PageIndex + "/" + PageCount;
        }
    }
}
