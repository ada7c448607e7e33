/*
 * Modal folder picker. The list is bound to DAL.Sort rows for the current user and to rows with an
 * empty u_id; it shows s_name and yields s_id. show returns the selected s_id after OK, or an
 * empty string when the dialog is cancelled or nothing is selected.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CSFunction.UControl;

namespace calvaLio
{
    /// <summary>
    /// 选择全景要移入的文件夹：返回文件夹 id，取消返回空串
    /// </summary>
    public class SortFrm : C_Form
    {
        private ListBox lbSort;

        private SortFrm()
        {
            Text = "移动到文件夹";
            Font = new Font("微软雅黑", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 250);
            lbSort = new ListBox { Name = "lbSort", Location = new Point(12, 12), Size = new Size(236, 190) };
            lbSort.DisplayMember = "s_name";
            lbSort.ValueMember = "s_id";
            // Loginer.user has to be set before this form opens. A null userid becomes "", and
            // then only the rows with an empty u_id match.
            lbSort.DataSource = new DAL.Sort().GetList("u_id=@p0 or u_id=''", Loginer.user.userid ?? "");
            Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(92, 210), Size = new Size(75, 28) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(173, 210), Size = new Size(75, 28) };
            Controls.AddRange(new Control[] { lbSort, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public static string show()
        {
            using (SortFrm frm = new SortFrm())
            {
                // SelectedValue is read inside the using block, before the form is disposed.
                if (frm.ShowDialog() != DialogResult.OK || frm.lbSort.SelectedValue == null) return "";
                return frm.lbSort.SelectedValue.ToString();
            }
        }
    }
}
