/*
 * Draws a flat, borderless button whose background image is chosen at paint time from three
 * bitmaps. Mouse enter and leave set a flag and invalidate, and OnPaint picks the image for the
 * current state. When canSelect is set, a click latches the selected state.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace calvaLio.Contrals
{
    /// <summary>
    /// 图片按钮：dPic 默认，mPic 鼠标经过，sPic 选中
    /// </summary>
    public class V2ButtonControl : Button
    {
        private bool mouseIn;
        private bool _selected;

        public V2ButtonControl()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            BackgroundImageLayout = ImageLayout.Stretch;
        }

        public V2ButtonControl(IContainer container) : this()
        {
            container.Add(this);
        }

        public Bitmap dPic { get; set; }
        public Bitmap mPic { get; set; }
        public Bitmap sPic { get; set; }

        /// <summary>
        /// 点击后是否保持选中
        /// </summary>
        public bool canSelect { get; set; }

        public bool selected
        {
            get { return _selected; }
            set { _selected = value; Invalidate(); }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            mouseIn = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            mouseIn = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnClick(System.EventArgs e)
        {
            // Selection only latches here; it clears only when a caller sets selected to false.
            if (canSelect) selected = true;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // Selected takes priority over hover, e.g. a selected button under the mouse still
            // shows sPic; a null state bitmap falls back to dPic.
            Bitmap pic = selected ? sPic : mouseIn ? mPic : dPic;
            BackgroundImage = pic ?? dPic;
            base.OnPaint(pevent);
        }
    }
}
