/*
 * Modal picker listing the folders that V2List returns for a given type, minus the four default
 * folders compared in the constructor. The list shows each V2ListObj through its Name property.
 * show returns the id of the selected item on OK; Cancel, or OK with nothing selected, yields an
 * empty string.
 */
using System.Drawing;
using System.Windows.Forms;
using calvaLio.Model;
using CSFunction.UControl;

namespace calvaLio.AlertFrm
{
    /// <summary>
    /// 选择目标文件夹（本地文件夹，不含相机与相机备份）：确定返回文件夹ID，取消返回空串
    /// </summary>
    public class V2SortFrm : C_Form
    {
        private ListBox listFolder;

        private V2SortFrm(string type)
        {
            Text = "选择文件夹";
            Font = new Font("微软雅黑", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 260);
            listFolder = new ListBox { Name = "listFolder", Location = new Point(12, 12), Size = new Size(276, 200), DisplayMember = "Name" };
            foreach (V2ListObj o in V2List.getInstance().getList(type))
            {
                // Skips the default picture folder, the default video folder and both camera
                // backup folders, so none of them can be chosen as a target.
                if (o.id == V2List.DefaultPictureFolder.ID || o.id == V2List.DefaultVideoFolder.ID
                    || o.id == V2List.DefaultBackupCameraFolder.ID || o.id == V2List.DefaultVideoBackupCameraFolder.ID) continue;
                listFolder.Items.Add(o);
            }
            Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(132, 222), Size = new Size(75, 28) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(213, 222), Size = new Size(75, 28) };
            Controls.AddRange(new Control[] { listFolder, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public static string show(string type)
        {
            using (V2SortFrm frm = new V2SortFrm(type))
            {
                // SelectedItem is null when OK is pressed with no row selected; the as-cast keeps
                // that null, so the next line returns an empty string.
                V2ListObj o = frm.ShowDialog() == DialogResult.OK ? frm.listFolder.SelectedItem as V2ListObj : null;
                return o == null ? "" : o.id;
            }
        }
    }
}
