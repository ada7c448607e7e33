/*
 * Confirmation dialog shown before going live. The OK handler sets V2EnsureLive and closes with
 * OK. Cancel closes through its DialogResult and leaves V2EnsureLive false, so a caller can check
 * either the dialog result or the property.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace calvaLio.ChildFrm.V2Live
{
    /// <summary>
    /// 进入直播前的确认提示，确定后 V2EnsureLive 为 true
    /// </summary>
    public class V2LiveMsg : CSFunction.UControl.C_Form
    {
        /// <summary>
        /// 用户已确认进入直播
        /// </summary>
        public bool V2EnsureLive { get; set; }

        public V2LiveMsg()
        {
            Label labelMsg = new Label();
            Button buttonOK = new Button();
            Button buttonCancel = new Button();
            labelMsg.Location = new Point(20, 20);
            labelMsg.Size = new Size(360, 80);
            labelMsg.Text = "直播前请确认：\r\n1. 相机已开机，并通过网线或Wi-Fi与电脑连接；\r\n2. 其他设备已断开与相机的Wi-Fi连接。\r\n是否进入直播？";
            buttonOK.Location = new Point(200, 110);
            buttonOK.Size = new Size(85, 28);
            buttonOK.Text = "确定";
            // OK uses a click handler instead of a DialogResult value so that V2EnsureLive is set
            // before the form closes; Enter triggers the same handler through AcceptButton.
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.Location = new Point(295, 110);
            buttonCancel.Size = new Size(85, 28);
            buttonCancel.Text = "取消";
            // Cancel and Esc close the form without touching V2EnsureLive, which keeps its default
            // of false on a new instance.
            buttonCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.ClientSize = new Size(400, 150);
            this.Controls.Add(labelMsg);
            this.Controls.Add(buttonOK);
            this.Controls.Add(buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "直播";
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            V2EnsureLive = true;
            this.DialogResult = DialogResult.OK;
        }
    }
}
