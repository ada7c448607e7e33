/*
 * Shows one scene as a tile: a thumbnail, an editable name, a status line, a progress bar, a check
 * box and combine and edit buttons. setV2Scene links the tile and the scene both ways through
 * scene.view, and the button and rename events pass that scene as sender. Calls that may come from
 * worker threads go through ui, which marshals to the UI thread when a handle exists. showThumb
 * loads images off the UI thread and swaps them in synchronously, and DeleteItself detaches,
 * releases and disposes the tile before notifying its owner.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using calvaLio.Model;
using calvaLio.VR;

namespace calvaLio.Contrals
{
    /// <summary>
    /// 场景图标：缩略图、名称、状态与进度，拼接、编辑按钮和选择框。
    /// 按钮事件的sender为场景（V2Scene）。拼接线程里调用的方法自行转到界面线程。
    /// </summary>
    public class svUserControl : UserControl
    {
        public delegate void BtnClickHandle(object sender, EventArgs e);
        public event BtnClickHandle ButtonCombineClicked;
        public event BtnClickHandle SenceNameChanged;
        public event BtnClickHandle ButtonEditClicked;

        public PictureBox pic_box_combine = new PictureBox();
        public Button v2Button_Combine = new Button();
        private Button btnEdit = new Button();
        private TextBox txtName = new TextBox();
        private Label lbState = new Label();
        private ProgressBar progress = new ProgressBar();
        private CheckBox chk = new CheckBox();
        private FlowLayoutPanel panel;
        private EventHandler onDeleted;
        private V2Scene scene;

        public svUserControl()
        {
            Size = new Size(220, 190);
            BackColor = Color.WhiteSmoke;
            pic_box_combine.SetBounds(10, 8, 200, 100);
            pic_box_combine.SizeMode = PictureBoxSizeMode.Zoom;
            pic_box_combine.BackColor = Color.Gainsboro;
            chk.SetBounds(12, 10, 16, 16);
            txtName.SetBounds(10, 112, 200, 20);
            lbState.SetBounds(10, 136, 200, 16);
            progress.SetBounds(10, 154, 200, 6);
            v2Button_Combine.SetBounds(10, 162, 96, 24);
            v2Button_Combine.Text = "拼接";
            btnEdit.SetBounds(114, 162, 96, 24);
            btnEdit.Text = "编辑";
            Controls.AddRange(new Control[] { chk, pic_box_combine, txtName, lbState, progress, v2Button_Combine, btnEdit });
            chk.BringToFront();
            // Writes the check state straight into the scene; before a scene is attached, the
            // change is ignored.
            chk.CheckedChanged += (s, e) => { if (scene != null) scene.isChecked = chk.Checked; };
            v2Button_Combine.Click += (s, e) => { if (ButtonCombineClicked != null) ButtonCombineClicked(scene, e); };
            btnEdit.Click += (s, e) => { if (ButtonEditClicked != null) ButtonEditClicked(scene, e); };
            // Rename fires only when focus leaves the box and the text differs from
            // scene.fileName; handlers read the new name through ControlSceneName.
            txtName.Leave += (s, e) =>
            {
                if (scene != null && txtName.Text != scene.fileName && SenceNameChanged != null) SenceNameChanged(scene, e);
            };
        }

        public svUserControl(FlowLayoutPanel panel, string type, EventHandler onDeleted) : this()
        {
            this.panel = panel;
            this.onDeleted = onDeleted;
            // The edit button is shown only when type is exactly "图片".
            btnEdit.Visible = type == "图片";
        }

        public V2Scene v2Scene
        {
            get { return scene; }
            // Unlike setV2Scene, this setter neither sets scene.view nor refreshes the name and
            // status labels.
            set { scene = value; }
        }

        public void setV2Scene(V2Scene v2Scene)
        {
            scene = v2Scene;
            scene.view = this;
            txtName.Text = scene.fileName;
            lbState.Text = scene.status;
        }

        public bool IsChecked
        {
            get { return chk.Checked; }
            set { chk.Checked = value; }
        }

        public string ControlSceneName
        {
            get { return txtName.Text; }
        }

        /// <summary>
        /// A disposed tile drops the action. With a handle and off the UI thread, wait selects a
        /// blocking Invoke over a queued BeginInvoke. In every other case, including before the
        /// handle exists, the action runs directly on the caller's thread.
        /// </summary>
        private void ui(Action a, bool wait = false)
        {
            if (IsDisposed) return;
            if (IsHandleCreated && InvokeRequired && wait) Invoke(a);
            else if (IsHandleCreated && InvokeRequired) BeginInvoke(a);
            else a();
        }

        public void reflable(string text)
        {
            ui(() => lbState.Text = text);
        }

        public void setValue(int value)
        {
            // Clamped because the progress bar's default range is 0–100 and it rejects values
            // outside it, e.g. 120 becomes 100 and -5 becomes 0.
            ui(() => progress.Value = Math.Max(0, Math.Min(100, value)));
        }

        public int getValue()
        {
            return progress.Value;
        }

        public void HideButtons(bool hide)
        {
            v2Button_Combine.Visible = !hide;
            // The edit button can only be hidden here: once hidden, calling with hide false leaves
            // it hidden, and a tile whose type hid it stays that way.
            btnEdit.Visible = !hide && btnEdit.Visible;
        }

        /// <summary>
        /// 已拼接的显示拼接结果的缩略图（sv.jpg.thumb，没有时生成），否则（不在拼接队列中时）显示第一个镜头的图像。
        /// 返回时已换上，拼接程序随后释放的是这张图
        /// </summary>
        public void showThumb()
        {
            // Image loading happens on the calling thread; the swap waits on the UI thread so the
            // old image is disposed before return. When neither branch applies, thumb stays null
            // and the picture is cleared.
            if (scene == null) return;
            Image thumb = null;
            if (scene.type == "图片" && scene.isStitched())
            {
                string file = scene.getStitcherNameThumb();
                // The thumbnail is generated from the stitched output when FileHelper.empty
                // reports the thumb file.
                if (FileHelper.empty(file)) saveThumb(scene.getStitcherName(), file);
                thumb = load(file);
            }
            else if (scene.type == "图片" && scene.StitcherStateFlag == V2Scene.StitcherState.None && scene.path[0] != null && File.Exists(scene.path[0]))
            {
                // Prefers the first lens's stored thumbnail and falls back to the full first-lens
                // image.
                thumb = load(File.Exists(scene.pathThumb[0]) ? scene.pathThumb[0] : scene.path[0]);
            }
            ui(() => { Image old = pic_box_combine.Image; pic_box_combine.Image = thumb; if (old != null) old.Dispose(); }, true);
        }

        private static Image load(string file)
        {
            // The file is copied into a new 200×100 bitmap and the source is disposed at once, so
            // the image file is not left locked while the tile shows it. Backslashes become the
            // platform separator, which changes nothing on Windows.
            using (Image img = Image.FromFile(file.Replace('\\', Path.DirectorySeparatorChar)))
                return new Bitmap(img, 200, 100);
        }

        private static void saveThumb(string src, string file)
        {
            // Writes the 200×100 copy made by load as a JPEG at the thumbnail path.
            using (Image img = load(src)) img.Save(file.Replace('\\', Path.DirectorySeparatorChar), ImageFormat.Jpeg);
        }

        public void delThumbnail()
        {
            disposeImage();
            // The displayed image is released first, then the thumbnail file is removed through
            // FileHelper.del.
            if (scene != null) FileHelper.del(scene.getStitcherNameThumb());
        }

        public void disposeImage()
        {
            ui(() => { if (pic_box_combine.Image != null) { pic_box_combine.Image.Dispose(); pic_box_combine.Image = null; } });
        }

        /// <summary>
        /// 从所在面板移除自己，并通知删除
        /// </summary>
        public void DeleteItself()
        {
            // Order matters: disposeImage must run before Dispose, because ui drops actions once
            // the tile is disposed. The owner is notified last, with the already-disposed tile as
            // sender.
            if (panel != null) panel.Controls.Remove(this);
            disposeImage();
            Dispose();
            if (onDeleted != null) onDeleted(this, EventArgs.Empty);
        }
    }
}
