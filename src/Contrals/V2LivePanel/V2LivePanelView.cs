/*
 * Lays out the live panel at a fixed 1025×579 size with absolute positions: a centred hint line,
 * an error icon with status and detail labels, four lens status boxes and four action buttons.
 * Everything except the hint starts hidden, and the presenter later sets texts, colours and
 * visibility through the IV2LivePanelView members. ShowErrorIcon controls the error widgets
 * together, and hiding them also hides the lens boxes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace calvaLio.Contrals.V2LivePanel
{
    /// <summary>
    /// 直播面板：连接提示、错误信息与四个镜头状态；底部为推流、停止、设置按钮
    /// </summary>
    public class V2LivePanelView : UserControl, IV2LivePanelView
    {
        private Label labelHint = new Label();
        private Label labelErrorStatus = new Label();
        private Label labelErrorInfo = new Label();
        private PictureBox pictureBoxErrorIcon = new PictureBox();
        public Button buttonReinit = new Button();
        public Button buttonStream = new Button();
        public Button buttonStop = new Button();
        public Button buttonSetup = new Button();

        public V2LivePanelView()
        {
            this.BackColor = Color.FromArgb(32, 64, 89);
            this.ForeColor = Color.White;
            this.Size = new Size(1025, 579);
            labelHint.Location = new Point(0, 230);
            labelHint.Size = new Size(1025, 30);
            labelHint.TextAlign = ContentAlignment.MiddleCenter;
            pictureBoxErrorIcon.Location = new Point(300, 150);
            pictureBoxErrorIcon.Size = new Size(24, 24);
            pictureBoxErrorIcon.BackColor = Color.Red;
            labelErrorStatus.Location = new Point(330, 150);
            labelErrorStatus.Size = new Size(400, 24);
            labelErrorInfo.Location = new Point(300, 185);
            labelErrorInfo.Size = new Size(430, 80);
            // The lens boxes must exist before the ShowErrorIcon(false) call at the end of the
            // constructor, because hiding touches CameraS1 to CameraS4 and would throw on nulls.
            CameraS1 = Lens(0);
            CameraS2 = Lens(1);
            CameraS3 = Lens(2);
            CameraS4 = Lens(3);
            Place(buttonReinit, "重新初始化", 462, 330);
            // The stream and stop buttons share the same spot, so callers are expected to show
            // only one of them at a time.
            Place(buttonStream, "开始推流", 380, 530);
            Place(buttonStop, "停止推流", 380, 530);
            Place(buttonSetup, "设置", 545, 530);
            this.Controls.AddRange(new Control[] { labelHint, pictureBoxErrorIcon, labelErrorStatus, labelErrorInfo });
            ShowErrorIcon(false);
        }

        private PictureBox Lens(int i)
        {
            PictureBox p = new PictureBox();
            // Boxes sit in a row 110 pixels apart: x = 300, 410, 520, 630 for indexes 0 to 3, each
            // 100 wide, leaving a 10-pixel gap.
            p.Location = new Point(300 + i * 110, 280);
            p.Size = new Size(100, 30);
            p.Visible = false;
            this.Controls.Add(p);
            return p;
        }

        private void Place(Button b, string text, int x, int y)
        {
            b.Text = text;
            b.Location = new Point(x, y);
            b.Size = new Size(100, 36);
            b.ForeColor = Color.Black;
            b.BackColor = Color.White;
            // Buttons are hidden until the presenter's ShowButton or a caller makes them visible.
            b.Visible = false;
            this.Controls.Add(b);
        }

        public string ConnectErrorStatus
        {
            get { return labelErrorStatus.Text; }
            set { labelErrorStatus.Text = value; }
        }

        public string ConnectErrorInfo
        {
            get { return labelErrorInfo.Text; }
            set { labelErrorInfo.Text = value; }
        }

        public string ConnectStatusHint
        {
            get { return labelHint.Text; }
            set { labelHint.Text = value; }
        }

        public PictureBox CameraS1 { get; set; }
        public PictureBox CameraS2 { get; set; }
        public PictureBox CameraS3 { get; set; }
        public PictureBox CameraS4 { get; set; }

        public void HideButton()
        {
            // Chained assignment sets all four buttons to hidden in one statement.
            buttonReinit.Visible = buttonStream.Visible = buttonStop.Visible = buttonSetup.Visible = false;
        }

        public void ShowErrorIcon(bool flag)
        {
            pictureBoxErrorIcon.Visible = labelErrorStatus.Visible = labelErrorInfo.Visible = flag;
            // Showing the error widgets leaves the lens boxes as they are, because each is made
            // visible only by setErrorCameraSx.
            if (!flag)
                CameraS1.Visible = CameraS2.Visible = CameraS3.Visible = CameraS4.Visible = false;
        }

        /// <summary>
        /// Only the presenter's constructor sets this, and the getter is private.
        /// </summary>
        public V2LivePanelPresenter Presenter { private get; set; }
    }
}
