/*
 * Shows PictureClick while the mouse button is held and goes back to PictureDefault on release. It
 * can only be built with a component container, which it joins, and it shows a hand cursor.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace calvaLio.Contrals
{
    /// <summary>
    /// 图片按钮：平时显示PictureDefault，按下显示PictureClick
    /// </summary>
    public class V2PictureBox : PictureBox
    {
        private Image pictureDefault;

        public V2PictureBox(IContainer container)
        {
            container.Add(this);
            Cursor = Cursors.Hand;
        }

        public Image PictureClick { get; set; }

        public Image PictureDefault
        {
            get { return pictureDefault; }
            set { pictureDefault = value; Image = value; }
        }

        public ImageLayout PictureLayout
        {
            get { return BackgroundImageLayout; }
            // The image is shown through Image rather than BackgroundImage, so the layout is also
            // mapped to SizeMode: Zoom becomes Zoom and every other layout becomes Normal.
            set { BackgroundImageLayout = value; SizeMode = value == ImageLayout.Zoom ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (PictureClick != null) Image = PictureClick;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Restores the default even when no click image was set, which is a no-op in that
            // case.
            Image = pictureDefault;
            base.OnMouseUp(e);
        }
    }
}
