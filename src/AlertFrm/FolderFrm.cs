/*
 * Modal dialog that asks for one line of text. The static show builds the form, shows it modally
 * and returns the text box content only when the dialog ends with OK, otherwise an empty string.
 * The using block disposes the form after the text has been read.
 */
using System.Drawing;
using System.Windows.Forms;
using CSFunction.UControl;

namespace calvaLio.AlertFrm
{
    /// <summary>
    /// 输入名称（新建文件夹、项目名称）：确定返回输入的文字，取消返回空串
    /// </summary>
    public class FolderFrm : C_Form
    {
        private TextBox txtName;

        /// <summary>
        /// Private, so the dialog is only reached through show. Each button carries its own
        /// DialogResult, so no click handlers are needed. AcceptButton and CancelButton let Enter
        /// and Esc close the form with OK or Cancel.
        /// </summary>
        private FolderFrm(string text, string caption)
        {
            Text = caption;
            Font = new Font("微软雅黑", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 110);
            Label lbText = new Label { Text = text, Location = new Point(12, 12), AutoSize = true };
            txtName = new TextBox { Name = "txtName", Location = new Point(12, 38), Width = 296 };
            Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(152, 72), Size = new Size(75, 28) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(233, 72), Size = new Size(75, 28) };
            Controls.AddRange(new Control[] { lbText, txtName, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public static string show(string text, string caption)
        {
            using (FolderFrm frm = new FolderFrm(text, caption))
            {
                return frm.ShowDialog() == DialogResult.OK ? frm.txtName.Text : "";
            }
        }
    }
}
