/*
 * Delegate types for custom drawing onto a Graphics, for mouse-position callbacks, and for telling
 * listeners that parameters have changed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace calvaLio.Contrals
{
    public delegate void DrawMeHandler(System.Drawing.Graphics g);
    public delegate void MouseMoveHandler(System.Drawing.Point p);

    //需要外部接口修改参数，修改完成之后之后再告知改变值
    public delegate void DataChange();
}
