/*
 * Progress dialog driven from other threads: setTitle and setValue marshal to the UI thread
 * through Invoke and ignore any failure, such as a closed form or a value outside 0–100. The close
 * button only sets DialogResult to Abort; stopping the work is left to the caller.
 */
using System;
using System.Windows.Forms;

namespace calvaLio.AlertFrm
{
    public partial class DialogProgress : CSFunction.UControl.C_Form
    {
        #region 私有成员
        private delegate void InvokeHandler();
        #endregion

        #region 构画函数
        public DialogProgress()
        {
            InitializeComponent();
        }
        public DialogProgress(string title)
        {
            InitializeComponent();
            try
            {
                // The constructor runs on the thread that owns the label; there is no handle to invoke on yet
                lbTitle.Text = title; lbTitle.Show();
            }
            catch
            { }
        }
        #endregion

        public void setTitle(string title)
        {
            try
            {
                Invoke(new InvokeHandler(delegate { lbTitle.Text = title; }));
            }
            catch
            {
            }
        }

        public void setValue(int i)
        {
            
            try
            {
                Invoke(new InvokeHandler(delegate { progressBar1.Value = i; }));
            }
            catch
            {
            }
        }

        #region 窗体控件事件

        private void c_Button7_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
        }
        #endregion 窗体控件按钮
    }
}
