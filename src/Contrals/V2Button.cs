/*
 * Makes a user control behave as an image button by swapping BackgroundImage as the mouse enters,
 * presses, releases and leaves, and when Enabled changes. Every swap goes through show, which
 * falls back to PictureDefault when the image for that state is null, so only PictureDefault has
 * to be set. An optional text label docked at the bottom forwards its clicks, so clicking the text
 * counts as a button click. OnClick raises the normal Click event and then
 * UserControlButtonClicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace calvaLio.Contrals
{
    /// <summary>
    /// 图片按钮：平时PictureDefault，鼠标经过PictureSelect，按下PictureClick，不可用PictureDisable
    /// </summary>
    public class V2Button : UserControl
    {
        public delegate void BtnClickHandle(object sender, EventArgs e);
        public event BtnClickHandle UserControlButtonClicked;

        private Image pictureDefault;
        private Label label = new Label { Dock = DockStyle.Bottom, TextAlign = ContentAlignment.MiddleCenter, BackColor = Color.Transparent };

        public Image PictureClick { get; set; }
        public Image PictureSelect { get; set; }
        public Image PictureDisable { get; set; }

        public Image PictureDefault
        {
            get { return pictureDefault; }
            // Setting the default image also shows it immediately, without waiting for a mouse
            // event.
            set { pictureDefault = value; BackgroundImage = value; }
        }

        public ImageLayout setPicLayout
        {
            get { return BackgroundImageLayout; }
            set { BackgroundImageLayout = value; }
        }

        public string setText
        {
            get { return label.Text; }
            // The label is hidden when the text is null or empty, so a button without text shows
            // only its image.
            set { label.Text = value; label.Visible = !string.IsNullOrEmpty(value); }
        }

        public V2Button()
        {
            Controls.Add(label);
            // Without this forwarding, clicks landing on the label would never reach the button's
            // Click or UserControlButtonClicked.
            label.Click += (s, e) => OnClick(e);
            // Disabling shows PictureDisable and enabling restores the default image; a missing
            // PictureDisable falls back to the default image in show.
            EnabledChanged += (s, e) => show(Enabled ? pictureDefault : PictureDisable);
        }

        private void show(Image img)
        {
            BackgroundImage = img ?? pictureDefault;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            show(PictureSelect);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            show(pictureDefault);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            show(PictureClick);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            show(PictureSelect);
            base.OnMouseUp(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Fires after base.OnClick, so handlers attached to Click run before handlers attached
            // to UserControlButtonClicked.
            if (UserControlButtonClicked != null) UserControlButtonClicked(this, e);
        }
    }
}
