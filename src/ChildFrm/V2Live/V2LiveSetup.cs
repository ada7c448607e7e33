/*
 * Settings dialog for the live parameters. Each time it becomes visible it reloads values from
 * LiveSetting.ini through V2LiveParameters, falling back to defaults when the file is absent. OK
 * writes the edited values back and closes with DialogResult.OK, after which UseUserStreamer holds
 * the checkbox state. AddRow lays the controls out in fixed rows 30 pixels apart.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace calvaLio.ChildFrm.V2Live
{
    /// <summary>
    /// 直播参数设置：分辨率、帧率、码率与自定义推流地址，确定后保存到本地文件
    /// </summary>
    public class V2LiveSetup : CSFunction.UControl.C_Form
    {
        /// <summary>
        /// 使用自定义推流地址
        /// </summary>
        public bool UseUserStreamer { get; set; }

        private ComboBox comboBoxResolution = new ComboBox();
        private ComboBox comboBoxFrameRate = new ComboBox();
        private TextBox textBoxBitRate = new TextBox();
        private CheckBox checkBoxUserStreamer = new CheckBox();
        private TextBox textBoxAddress = new TextBox();
        private TextBox textBoxKeygen = new TextBox();

        public V2LiveSetup()
        {
            Button buttonOK = new Button();
            Button buttonCancel = new Button();
            comboBoxResolution.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxResolution.Items.AddRange(new object[] { "3840*1920", "2880*1440", "1920*960" });
            comboBoxFrameRate.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxFrameRate.Items.AddRange(new object[] { "30", "25", "15" });
            checkBoxUserStreamer.Text = "自定义推流";
            // Each row puts its label at x=20, three pixels lower than the control, and the
            // control at x=115 with width 285, so rows end at x=400 inside the 420-wide client
            // area.
            AddRow("分辨率：", comboBoxResolution, 20);
            AddRow("帧率：", comboBoxFrameRate, 50);
            AddRow("码率(kbps)：", textBoxBitRate, 80);
            AddRow("", checkBoxUserStreamer, 110);
            AddRow("推流地址：", textBoxAddress, 140);
            AddRow("推流密钥：", textBoxKeygen, 170);
            buttonOK.Location = new Point(220, 210);
            buttonOK.Size = new Size(85, 28);
            buttonOK.Text = "确定";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.Location = new Point(315, 210);
            buttonCancel.Size = new Size(85, 28);
            buttonCancel.Text = "取消";
            buttonCancel.DialogResult = DialogResult.Cancel;
            // Only CancelButton is assigned, so Esc cancels while Enter does not press OK.
            this.CancelButton = buttonCancel;
            this.ClientSize = new Size(420, 255);
            this.Controls.Add(buttonOK);
            this.Controls.Add(buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "直播设置";
        }

        private void AddRow(string text, Control control, int top)
        {
            Label label = new Label();
            label.Location = new Point(20, top + 3);
            label.Size = new Size(90, 20);
            label.Text = text;
            control.Location = new Point(115, top);
            control.Size = new Size(285, 21);
            this.Controls.Add(label);
            this.Controls.Add(control);
        }

        /// <summary>
        /// 每次显示时载入已保存的参数
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // This override runs on hide as well as show; values are refreshed only when the form
            // becomes visible, so reopening the same instance replaces unsaved edits with what is
            // on disk.
            if (!this.Visible)
                return;
            V2LiveParameters p = LoadParameters();
            comboBoxResolution.SelectedItem = p.resolution;
            comboBoxFrameRate.SelectedItem = p.frame_rate;
            textBoxBitRate.Text = p.bit_rate;
            checkBoxUserStreamer.Checked = p.user_streamer_check == "true";
            textBoxAddress.Text = p.stream_address;
            textBoxKeygen.Text = p.stream_keygen;
        }

        private V2LiveParameters LoadParameters()
        {
            V2LiveParameters p = new V2LiveParameters();
            if (!p.GetAllParametersFromLocalFile())
                p.SetDefaultParameters();
            return p;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Starting from the stored values means fields this form does not edit, the audio
            // settings, keep what the file holds, or the defaults when there is no file.
            V2LiveParameters p = LoadParameters();
            // With no selection the previous resolution or frame rate is kept instead of being
            // overwritten with null.
            if (comboBoxResolution.SelectedItem != null)
                p.resolution = (string)comboBoxResolution.SelectedItem;
            if (comboBoxFrameRate.SelectedItem != null)
                p.frame_rate = (string)comboBoxFrameRate.SelectedItem;
            // Bit rate, address and key are saved as trimmed text with no numeric check, so an
            // empty box stores an empty bit rate.
            p.bit_rate = textBoxBitRate.Text.Trim();
            // Stored as the strings "true" and "false" to match the comparison used when loading.
            p.user_streamer_check = checkBoxUserStreamer.Checked ? "true" : "false";
            p.stream_address = textBoxAddress.Text.Trim();
            p.stream_keygen = textBoxKeygen.Text.Trim();
            p.SaveToLocalFile();
            UseUserStreamer = checkBoxUserStreamer.Checked;
            this.DialogResult = DialogResult.OK;
        }
    }
}
