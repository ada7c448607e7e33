/*
 * Hosts the V2 start page, with three image buttons for live, picture and video work, two embedded
 * management forms and a scene grid. On load it adds the template combo column to the grid, builds
 * both child forms hidden, and starts the V2List instance off the UI thread. Choosing picture or
 * video first checks the combined system and display memory, then hides the buttons and shows the
 * matching child form; choosing live opens a confirmation dialog and then the live window. showBtn
 * and hideData return to the buttons, abort worker threads and release scene thumbnails on a
 * background thread that hands the work back to the UI thread. The grid is filled either from
 * scene folders on local disk or from the scene list held by the CameraDisk field, and rows are
 * written through Invoke.
 */
using CSFunction;
using calvaLio.ChildFrm.V2FrmAll;
using calvaLio.ChildFrm.V2Live;
using calvaLio.Contrals;
using calvaLio.Model;
using calvaLio.Model.DscardDetect;
using calvaLio.VR;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace calvaLio.ChildFrm
{
    public partial class V2Frm : Form
    {
        #region 变量
        /// <summary>
        /// threadShowData and threadThumb are read only by stopShowDataThread in this code, which
        /// checks IsAlive before acting on either.
        /// </summary>
        private Thread threadShowData;
        private Thread threadThumb;
        /// <summary>
        /// Background thread started by showBtn to run clean; the picture handler will not open its
        /// form while this thread is alive.
        /// </summary>
        private Thread cleanThrad;
        /// <summary>
        /// Both child forms are built once in V2Frm_Init and afterwards only shown or hidden, so
        /// they must exist before hideData or any button handler runs.
        /// </summary>
        public ChildFrm.V2FrmAll.V2BaseManageFrm ChildVideofrm;
        public ChildFrm.V2FrmAll.V2BaseManageFrm ChildPicturefrm;
        /// <summary>
        /// 当前项目模板标记
        /// </summary>
        string template_str = "标准拼接";
        /// <summary>
        /// 当前是本地还是相机
        /// </summary>
        bool isLocal = false;
        /// <summary>
        /// 是否正在刷新拼接项目列表
        /// </summary>
        bool isShowDataing = false;
        /// <summary>
        /// 是否是首页
        /// </summary>
        bool isRoot = false;
        /// <summary>
        /// 相机内文件系数
        /// </summary>
        CameraDisk cam = new CameraDisk();
        /// <summary>
        /// Holds thumbnail controls; in this file it is only emptied, by clean.
        /// </summary>
        List<svUserControl> listShowThumb = new List<svUserControl>();

        #endregion

        #region 供外部调用的获取状态标志
        /// <summary>
        /// Returns to the start page. showBtn runs first, so worker threads are stopped and cleanup
        /// is started before both child forms are hidden.
        /// </summary>
        public void hideData()
        {
            showBtn();
            ChildPicturefrm.Hide();
            ChildVideofrm.Hide();
        }
        /// <summary>
        /// Records the entry the user last chose; each of the three button handlers sets
        /// input_file, the live one only after confirmation and after the live window closes.
        /// </summary>
        public enum file_type
        {
            picture, video, live
        }
        public file_type input_file;

        #endregion

        #region 构造与初始化
        public V2Frm()
        {
            InitializeComponent();
        }
        private void V2Frm_Load(object sender, EventArgs e)
        {
            // refPtsC must run first because it inserts the "template" column that the row fills
            // write to.
            refPtsC();
            V2Frm_Init();
            // A delegate's BeginInvoke runs V2List.getInstance on a thread-pool thread, so loading
            // does not wait for it.
            new Action(() => V2List.getInstance()).BeginInvoke(null, null);

            // These styles turn on double buffering and full user painting to reduce flicker on
            // repaint.
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

        }

        /// <summary>
        /// Clears leftover thumbnails, shows the three entry buttons and builds both child forms,
        /// which stay hidden until a handler calls Show.
        /// </summary>
        private void V2Frm_Init()
        {
            flowLayoutPanel_fileView.Controls.Clear();

            v2Button_live.Visible = true;
            v2Button_picture.Visible = true;
            v2Button_video.Visible = true;
            ShowPictureChildFrm();
            ShowVideoChildFrm();
        }


        #endregion

        #region 界面显示
        public void showData(bool isLocal)
        {
        }

        /// <summary>
        /// Leaves the thumbnail panel visible in place of the buttons; the caller shows the child
        /// form separately.
        /// </summary>
        public void hideBtn()
        {
            v2Button_live.Hide();
            v2Button_picture.Hide();
            v2Button_video.Hide();
            flowLayoutPanel_fileView.Visible = true;
        }

        public void showBtn()
        {
            v2Button_live.Visible = true;
            v2Button_picture.Visible = true;
            v2Button_video.Visible = true;
            // Worker threads are aborted before the panel is cleared. clean runs on its own thread
            // but hands its work to Invoke, so it executes once the UI thread is free again.
            stopShowDataThread();
            flowLayoutPanel_fileView.Controls.Clear();
            cleanThrad = new Thread(clean);
            cleanThrad.Start();
        }

        /// <summary>
        /// Each view's image is released, then the view itself is disposed and the reference set to
        /// null, so a later pass skips it. listShowThumb is cleared even when sceneList is null.
        /// The views and the scene list belong to the UI thread, so the work is done there.
        /// </summary>
        private void clean()
        {
            this.Invoke(new InvokeHandler(delegate ()
            {
            if (cam.sceneList != null)
            {
                foreach (V2Scene v2Scene in cam.sceneList)
                {
                    if (v2Scene.view == null) { continue; }
                    v2Scene.view.disposeImage();
                    v2Scene.view.Dispose();
                    v2Scene.view = null;
                }
                // cam.clean and GC.Collect run only when a scene list existed and its views were
                // disposed.
                cam.clean();
                GC.Collect();
            }
            listShowThumb.Clear();
            }));
        }

        private void stopShowDataThread()
        {
            if (threadShowData != null && threadShowData.IsAlive)
            {
                threadShowData.Abort();
                threadShowData = null;
            }
            if (threadThumb != null && threadThumb.IsAlive)
            {
                threadThumb.Abort();
                threadThumb = null;
            }
        }
        #endregion

        #region 事件监听
        //显示场景列表
        private void refSence(bool isLocal)
        {
            // isLocal is stored before the UI work, so the field holds the last requested source
            // even if filling fails.
            this.isLocal = isLocal;
            this.Invoke(new InvokeHandler(delegate ()
            {
                // The ID, original-image and PTGUI columns are hidden, and all rows are removed
                // before refilling.
                dataGridViewScene.Columns["ScenceID"].Visible = false;
                dataGridViewScene.Columns["action3"].Visible = false;
                dataGridViewScene.Columns["btnPtgui"].Visible = false;
                dataGridViewScene.DataSource = null;
                dataGridViewScene.Rows.Clear();

                if (isLocal)
                {
                    // Local mode turns each direct subfolder of the scene root into a V2Scene, in
                    // the order GetDirectories returns them.
                    DirectoryInfo folder = new DirectoryInfo(AppConfig.PHTH_APP_SCENE_V2);
                    DirectoryInfo[] dir = folder.GetDirectories(); //文件夹
                    foreach (DirectoryInfo f in dir)
                    {
                        // addScenceInCamera calls Invoke again; because this code already runs on
                        // the UI thread, that nested call executes at once instead of queuing.
                        addScenceInCamera(new V2Scene(f.FullName));
                    }
                }
                else
                {
                    // Camera mode reads cam.sceneList, which btn_camera_v2_Click fills with
                    // cam.scan before calling here.
                    foreach (V2Scene v2Scene in cam.sceneList)
                    {
                        addScenceInCamera(v2Scene);
                    }
                }

            }));

        }
        /// <summary>
        /// Builds a row from files in the scene folder named by ScenceID, not from a V2Scene
        /// object.
        /// </summary>
        private void addScence(string ScenceID)
        {
            this.Invoke(new InvokeHandler(delegate ()
            {
                int index = dataGridViewScene.Rows.Add();

                string path = AppConfig.PHTH_APP_SCENE_V2 + ScenceID + "\\";
                // The row is marked 图片 when any of SV1.jpg to SV4.jpg is non-empty according to
                // FileHelper.empty, and 视频 only when all four are empty. For example, a folder
                // holding only SV3.jpg gives 图片.
                if (!(FileHelper.empty(path + "SV1.jpg") && FileHelper.empty(path + "SV2.jpg") && FileHelper.empty(path + "SV3.jpg")) || !FileHelper.empty(path + "SV4.jpg"))
                {
                    dataGridViewScene.Rows[index].Cells["type"].Value = "图片";
                }
                else
                {
                    dataGridViewScene.Rows[index].Cells["type"].Value = "视频";
                }
                // The creation time and project name are the text of files named by AppConfig
                // constants inside the scene folder.
                dataGridViewScene.Rows[index].Cells["creatTime"].Value = FileHelper.read(path + AppConfig.CREAT_TIME);
                dataGridViewScene.Rows[index].Cells["project_filename"].Value = FileHelper.read(path + AppConfig.NAME_PROJECT);
                // HDR shows 关 when the HDR marker file is empty and HDR otherwise. In this branch
                // a failure to set the template cell is ignored; the other branch has no guard, so
                // there the template column must exist.
                if (FileHelper.empty(path + AppConfig.HDR))
                {
                    dataGridViewScene.Rows[index].Cells["HDR"].Value = "关";
                    try
                    {
                        dataGridViewScene.Rows[index].Cells["template"].Value = template_str;
                    }
                    catch
                    {
                    }
                }
                else
                {
                    dataGridViewScene.Rows[index].Cells["HDR"].Value = "HDR";
                    dataGridViewScene.Rows[index].Cells["template"].Value = template_str;
                }

                dataGridViewScene.Rows[index].Cells["status"].Value = "等待拼接";
                dataGridViewScene.Rows[index].Cells["status"].Value = "等待拼接";
                dataGridViewScene.Rows[index].Cells["action1"].Value = "预览";

                DataGridViewCell cell = dataGridViewScene.Rows[index].Cells[1];

                //放长度合适，保证其不超过宽度
                DataGridViewButtonColumn btn = this.dataGridViewScene.Columns["action2"] as DataGridViewButtonColumn;
                btn.Width = 50;//放长度合适，保证其不超过宽度
                dataGridViewScene.Rows[index].Cells["action2"].Value = "删除";
                dataGridViewScene.Rows[index].Cells["action3"].Value = "查看原图像";
                dataGridViewScene.Rows[index].Cells["btnPtgui"].Value = "使用PTGUI打开";
                // The ScenceID cell, hidden by refSence, keeps the folder id that built this row.
                dataGridViewScene.Rows[index].Cells["ScenceID"].Value = ScenceID;

            }));
        }
        /// <summary>
        /// Fills a row directly from a V2Scene's properties. The ScenceID cell takes its index, and
        /// the template cell takes template_str without a try guard.
        /// </summary>
        private void addScenceInCamera(V2Scene v2Scene)
        {
            this.Invoke(new InvokeHandler(delegate ()
            {
                int index = dataGridViewScene.Rows.Add();
                dataGridViewScene.Rows[index].Cells["type"].Value = v2Scene.type;
                dataGridViewScene.Rows[index].Cells["creatTime"].Value = v2Scene.creatDateTime;
                dataGridViewScene.Rows[index].Cells["project_filename"].Value = v2Scene.fileName;
                dataGridViewScene.Rows[index].Cells["HDR"].Value = v2Scene.HDR;
                dataGridViewScene.Rows[index].Cells["template"].Value = template_str;

                dataGridViewScene.Rows[index].Cells["status"].Value = v2Scene.status;
                dataGridViewScene.Rows[index].Cells["action1"].Value = "预览";

                DataGridViewCell cell = dataGridViewScene.Rows[index].Cells[1];

                //放长度合适，保证其不超过宽度
                DataGridViewButtonColumn btn = this.dataGridViewScene.Columns["action2"] as DataGridViewButtonColumn;
                btn.Width = 50;//放长度合适，保证其不超过宽度
                dataGridViewScene.Rows[index].Cells["action2"].Value = "删除";

                dataGridViewScene.Rows[index].Cells["action3"].Value = "查看原图像";
                dataGridViewScene.Rows[index].Cells["btnPtgui"].Value = "使用PTGUI打开";
                dataGridViewScene.Rows[index].Cells["ScenceID"].Value = v2Scene.index;

            }));
        }
        //刷新模板列表
        private void refPtsC()
        {
            // Names come first from a semicolon-separated list fetched by AppConfig.HttpGet, then
            // from .pts files in AppConfig.PATH_TEMPLATES.
            DataGridViewComboBoxColumn dgvPTSCClumn = new DataGridViewComboBoxColumn();
            dgvPTSCClumn.HeaderText = "拼接模板";  //表头
            dgvPTSCClumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvPTSCClumn.Width = 100;//放长度合适，保证其不超过宽度
            string templates = AppConfig.HttpGet("http://www.vendor.example/iclient/ptsName.txt");
            // Split keeps empty pieces, so a trailing semicolon adds an empty item. template_str
            // takes a name from this list only when it is null or empty.
            string[] ts = templates.Split(';');
            foreach (string s in ts)
            {
                if (template_str == null || template_str.Length < 1)
                {
                    template_str = s;
                }
                dgvPTSCClumn.Items.Add(s);
            }
            DirectoryInfo folder = new DirectoryInfo(AppConfig.PATH_TEMPLATES);
            FileInfo[] filesInfo = folder.GetFiles();
            foreach (FileInfo fileInfo in filesInfo)
            {
                // Replace removes ".pts" from the file name, so wide.pts becomes the item wide.
                if (fileInfo.Extension.EndsWith(".pts"))
                    dgvPTSCClumn.Items.Add(fileInfo.Name.ToString().Replace(".pts", ""));

            }
            dgvPTSCClumn.Name = "template";
            // Index 4 places the column after creatTime and before HDR in the designer order
            // checkBox, type, project_filename, creatTime, HDR.
            dataGridViewScene.Columns.Insert(4, dgvPTSCClumn);
        }

        #endregion

        #region 拼接
        /// <summary>
        /// Builds the scene folder path and shows it in a message box; for example, id 7 gives the
        /// scene root followed by 7\\.
        /// </summary>
        private void startStitcher(string ScenceID)
        {
            string path = AppConfig.PHTH_APP_SCENE_V2 + ScenceID + "\\";
            MessageBox.Show(path);
        }
        #endregion

        #region  基础操作

        /// <summary>
        /// Starts from the index stored under PHTH_APP_SCENE_V2_INDEX, or 1 if none is stored, and
        /// steps up while FileHelper.empty reports that folder as not empty. For example, a stored
        /// 3 with folders 3 and 4 in use returns 5. The returned index itself is stored, so the
        /// next call starts from it and scans again.
        /// </summary>
        private int getID()
        {
            int index = NoSql.getInt("PHTH_APP_SCENE_V2_INDEX", 1);
                while (!FileHelper.empty(AppConfig.PHTH_APP_SCENE_V2 + index + "\\"))
                {
                    index++;
                }
            NoSql.putInt("PHTH_APP_SCENE_V2_INDEX", index);
            return index;
        }

        #endregion

        private void btn_camera_v2_Click(object sender, EventArgs e)
        {
            // cam.scan fills the scene list that refSence(false) then reads.
            cam.scan();
            showData(false);
            refSence(false);

        }

        private void btn_local_Click(object sender, EventArgs e)
        {

            showData(true);
            refSence(true);
        }

        private void btn_live_Click(object sender, EventArgs e)
        {
        }

        private void v2Button_live_UserControlButtonClicked(object sender, EventArgs e)
        {
            V2LiveMsg v2liveMsg = new V2LiveMsg();
            // Summed system and display memory in MB is checked. A total of 4608 or less, e.g.
            // 4096 plus 512, asks whether to continue, while 4096 plus 1024 passes silently. If
            // either figure is 0, a different prompt asks instead, and Cancel in either prompt
            // returns.
            if (Dscardinfo.DisplayMemory != 0 && Dscardinfo.OsMemory != 0)
            {
                if (Dscardinfo.OsMemory + Dscardinfo.DisplayMemory <= 4608)
                {
                    if (MessageBox.Show("显卡：" + Dscardinfo.CardName + "\r\n显存：" + Dscardinfo.DisplayMemory + "MB\r\n内存：" + Dscardinfo.OsMemory + "MB\r\n当前电脑配置下程序可能出现异常，是否继续运行?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                        return;
                }
            }
            else
            {
                if (MessageBox.Show("暂时无法获取系统参数，是否继续?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return;
            }

            v2liveMsg.ShowDialog();
            // The live window opens only when the confirmation dialog set V2EnsureLive. input_file
            // changes only after that modal window closes.
            if (v2liveMsg.V2EnsureLive == true)
            {
                V2PanoLive v2PanoLive = new V2PanoLive();
                v2PanoLive.ShowDialog();
                input_file = file_type.live;
            }

        }

        private void v2Button_picture_UserControlButtonClicked(object sender, EventArgs e)
        {
            // Uses the same memory gate as the live handler.
            if (Dscardinfo.DisplayMemory != 0 && Dscardinfo.OsMemory != 0)
            {
                if (Dscardinfo.OsMemory + Dscardinfo.DisplayMemory <= 4608)
                {
                    if (MessageBox.Show("显卡：" + Dscardinfo.CardName + "\r\n显存：" + Dscardinfo.DisplayMemory + "MB\r\n内存：" + Dscardinfo.OsMemory + "MB\r\n当前电脑配置下程序可能出现异常，是否继续运行?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                        return;
                }
            }
            else
            {
                if (MessageBox.Show("暂时无法获取系统参数，是否继续?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return;
            }
           
            // input_file is set before the cleanup check, so it records picture even when the
            // handler then stops.
            input_file = file_type.picture;

            // The child form is not opened while the cleanup thread started by showBtn is still
            // alive.
            if (cleanThrad != null&&cleanThrad.IsAlive)
            {
                MessageBox.Show("正在清理资源.");
                return;
            }

            hideBtn();
            // The child's BtnReturnBack_Click handler is called directly, with null sender and
            // arguments, every time before the form is shown.
            ChildPicturefrm.BtnReturnBack_Click(null, null);
            ChildPicturefrm.Show();
        }

        /// <summary>
        /// TopLevel must be false before a Form can be given a Parent control. Dock Fill makes it
        /// cover this form once shown.
        /// </summary>
        private void ShowPictureChildFrm()
        {
            ChildPicturefrm = new V2BaseManageFrm(V2BaseManageFrm.FileType.picture);
            ChildPicturefrm.TopLevel = false;
            ChildPicturefrm.Parent = this;
            ChildPicturefrm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            ChildPicturefrm.MinimizeBox = false;//窗体最小化按钮禁用掉   
            ChildPicturefrm.MinimizeBox = false;
            ChildPicturefrm.ShowIcon = false;
            ChildPicturefrm.BringToFront();
            ChildPicturefrm.Dock = DockStyle.Fill;
        }
      

        private void ShowVideoChildFrm()
        {
            ChildVideofrm = new V2BaseManageFrm(V2BaseManageFrm.FileType.video);
            ChildVideofrm.TopLevel = false;
            ChildVideofrm.Parent = this;
            ChildVideofrm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            ChildVideofrm.MinimizeBox = false;//窗体最小化按钮禁用掉   
            ChildVideofrm.MinimizeBox = false;
            ChildVideofrm.ShowIcon = false;
            ChildVideofrm.BringToFront();
            ChildVideofrm.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Video entry uses the same memory gate, then hides the buttons and shows the video child
        /// form after calling its return handler.
        /// </summary>
        private void v2Button_video_UserControlButtonClicked(object sender, EventArgs e)
        {
            if (Dscardinfo.DisplayMemory != 0 && Dscardinfo.OsMemory != 0)
            {
                if (Dscardinfo.OsMemory + Dscardinfo.DisplayMemory <= 4608)
                {
                    if (MessageBox.Show("显卡：" + Dscardinfo.CardName + "\r\n显存：" + Dscardinfo.DisplayMemory + "MB\r\n内存：" + Dscardinfo.OsMemory + "MB\r\n当前电脑配置下程序可能出现异常，是否继续运行?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                        return;
                }
            }
            else
            {
                if (MessageBox.Show("暂时无法获取系统参数，是否继续?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return;
            }
            
            input_file = file_type.video;
            hideBtn();
            ChildVideofrm.BtnReturnBack_Click(null, null);
            ChildVideofrm.Show();
        }

        /// <summary>
        /// Parameterless delegate used to pass anonymous methods to Control.Invoke.
        /// </summary>
        private delegate void InvokeHandler();
        private delegate void InvokeHandlerDisplayPreview();
        private delegate void InvokeHandlerReflashUserUI();
    }
}
