/*
 * Asks which scenes to upload. Each button shows how many scene names it got and lists them in its
 * tooltip, and clicking it closes the form with DialogResult Yes for button1, No for button2, or
 * Cancel for the close button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CSFunction.UControl;

namespace calvaLio.ChildFrm.V2BaseFrm
{
    public partial class UploadChoice : C_Form
    {
        public UploadChoice(IEnumerable<string> nostitch, IEnumerable<string> stitched)
        {
            this.InitializeComponent();

            // Count() enumerates nostitch once and string.Join enumerates it again on the next
            // line, so a lazy sequence is walked twice.
            button1.Text = "上传未拼接的" + nostitch.Count() + "个场景";
            toolTip1.SetToolTip(button1, string.Join("\r\n", nostitch));

            button2.Text = "上传已拼接的" + stitched.Count() + "个场景";
            toolTip1.SetToolTip(button2, string.Join("\r\n", stitched));
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.No;
            this.Close();
        }
    }
}
