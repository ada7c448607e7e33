using System.Drawing;
using System.Windows.Forms;

namespace calvaLio.VR
{
    /// <summary>
    /// 拼接帮助（使用 PTGui 时）。关闭时只隐藏，以便再次打开
    /// </summary>
    public class FormHelp : Form
    {
        protected const string STEPS = "1. 新建项目，双击打开项目。\r\n"
            + "2. 插入相机存储卡，点击“从相机导入”，选择存储卡或 _bak 备份文件夹。\r\n"
            + "3. 为场景选择拼接模板，勾选场景，点击“开始拼接”。\r\n"
            + "4. 拼接完成后可预览；勾选场景，点击“上传”到云端项目。\r\n";

        public FormHelp() : this("帮助", STEPS + "\r\n拼接使用 PTGui（Plugins\\PTGui），可在场景的“使用PTGUI打开”中手动调整模板。")
        {
        }

        protected FormHelp(string caption, string text)
        {
            Text = caption;
            Font = new Font("微软雅黑", 9F);
            ClientSize = new Size(520, 240);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Dock = DockStyle.Fill, Padding = new Padding(16), Text = text });
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }

    /// <summary>
    /// 拼接帮助（使用 PTStitcherNG 时）
    /// </summary>
    public class FormHelpGif : FormHelp
    {
        public FormHelpGif(FormHelp helpFrm) : base("帮助", STEPS + "\r\n拼接使用 PTStitcherNG，显卡为 NVIDIA 时可勾选 GPU 加速。")
        {
        }
    }

    /// <summary>
    /// 添加拼接模板的说明
    /// </summary>
    public class FormHelpGifTemplates : FormHelp
    {
        public FormHelpGifTemplates() : base("添加模版", "将 PTGui 模板文件（*.pts）复制到以下文件夹，重新打开本页面后即可在“拼接模板”中选择：\r\n\r\n" + AppConfig.PATH_TEMPLATES)
        {
        }
    }
}
