/*
 * Read-only dialog that shows the room name and the qrcode value from a V2LiveWebAPI and copies
 * that value to the clipboard on request. Both values are read once in the constructor, so
 * CheckUserRegister needs to have succeeded beforehand; otherwise the link shows "ERROR".
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace calvaLio.ChildFrm.V2Live
{
    /// <summary>
    /// 分享直播：显示直播间名与观看链接（二维码链接），可复制
    /// </summary>
    public class V2Share : CSFunction.UControl.C_Form
    {
        private TextBox textBoxShareLink = new TextBox();

        public V2Share(V2LiveWebAPI api)
        {
            Label labelRoom = new Label();
            Button buttonCopy = new Button();
            labelRoom.Location = new Point(20, 20);
            labelRoom.Size = new Size(400, 20);
            labelRoom.Text = "直播间：" + api.room_name;
            textBoxShareLink.Location = new Point(20, 50);
            textBoxShareLink.Size = new Size(400, 21);
            // ReadOnly still lets the user select and copy the link by hand.
            textBoxShareLink.ReadOnly = true;
            textBoxShareLink.Text = api.GetQrcode();
            buttonCopy.Location = new Point(335, 85);
            buttonCopy.Size = new Size(85, 28);
            buttonCopy.Text = "复制链接";
            buttonCopy.Click += new EventHandler(buttonCopy_Click);
            this.ClientSize = new Size(440, 130);
            this.Controls.Add(labelRoom);
            this.Controls.Add(textBoxShareLink);
            this.Controls.Add(buttonCopy);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "分享直播";
        }

        private void buttonCopy_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText needs an STA thread, which the WinForms UI thread running this
            // handler is.
            Clipboard.SetText(textBoxShareLink.Text);
        }
    }
}
