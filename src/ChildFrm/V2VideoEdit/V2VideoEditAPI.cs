/*
 * Opens a fixed-size window centred on its parent, titled with the scene's file name, and lists
 * each entry of the scene's path array on its own line, with null entries shown as blank lines.
 */
using System.Drawing;
using System.Windows.Forms;
using calvaLio.Model;

namespace calvaLio.ChildFrm.V2VideoEdit
{
    /// <summary>
    /// 32位系统的视频拼接窗口：显示场景的四路视频
    /// </summary>
    public class V2VideoEditAPI : CSFunction.UControl.C_Form
    {
        public V2VideoEditAPI(V2Scene v2Scene)
        {
            Text = v2Scene.fileName;
            ClientSize = new Size(600, 120);
            StartPosition = FormStartPosition.CenterParent;
            ListBox list = new ListBox { Dock = DockStyle.Fill };
            foreach (string p in v2Scene.path) list.Items.Add(p ?? "");
            Controls.Add(list);
        }
    }
}
