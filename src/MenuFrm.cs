/*
 * Small modal menu titled with the row's q_title. Each of the three buttons stores its action
 * string in result and closes the dialog with OK. show builds the form, runs it and disposes it,
 * then returns result.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CSFunction.UControl;

namespace calvaLio
{
    /// <summary>
    /// 全景操作菜单：返回 "Show"（查看）、"Design"（设计）、"Share"（分享打包），取消返回空串
    /// </summary>
    public class MenuFrm : C_Form
    {
        /// <summary>
        /// Starts empty, so closing the dialog without pressing a button returns an empty string.
        /// </summary>
        private string result = "";

        private MenuFrm(DataRow dr)
        {
            Text = dr["q_title"].ToString();
            Font = new Font("微软雅黑", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(276, 56);
            addButton("btnShow", "查看", "Show", 12);
            addButton("btnDesign", "设计", "Design", 99);
            addButton("btnShare", "分享", "Share", 186);
        }

        private void addButton(string name, string text, string type, int x)
        {
            Button btn = new Button { Name = name, Text = text, Location = new Point(x, 14), Size = new Size(78, 28) };
            btn.Click += (s, e) =>
            {
                result = type;
                DialogResult = DialogResult.OK;
            };
            Controls.Add(btn);
        }

        public static string show(DataRow dr)
        {
            using (MenuFrm frm = new MenuFrm(dr))
            {
                frm.ShowDialog();
                // result is read inside the using block, before the form is disposed.
                return frm.result;
            }
        }
    }
}
