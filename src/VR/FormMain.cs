/*
 * Manages photo projects and their panorama scenes in a borderless WinForms form. The form has two
 * views, switched by isMain: a project list, and the scene list of the project held in
 * nowProjectID. Importing starts when a card or backup folder is chosen. The camera log is split
 * into per-scene blocks kept in four lists, and a background thread then copies each ticked
 * block's images into a new numbered scene folder and adds a line to the project's scene index
 * file. Stitching works in two steps. btnStart_Click fills three row-indexed command arrays, using
 * "un" for rows to skip. creatPic then feeds those commands, one at a time, to a hidden cmd.exe on
 * a background thread and writes progress into the status cells through Invoke. The constructor
 * must run refCmb before any scene row is added, because the template column it inserts shifts the
 * later column indexes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using calvaLio.Model;
using System.Threading;
using Process = System.Diagnostics.Process;
using calvaLio.Contrals;
using calvaLio.Properties;
using calvaLio.AlertFrm;
using MessageBox = System.Windows.Forms.MessageBox;


namespace calvaLio.VR
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Full directory paths under AppConfig.PHTH_APP_PROJECT, refilled by refProject;
        /// projectTimeList holds the creation time of the path at the same index.
        /// </summary>
        string[] projectList;
        string[] projectTimeList;

        /// <summary>
        /// Both are set to the same project folder id when a project is opened by double-click;
        /// import code builds paths from nowProjectName, while the scene index lookups use
        /// nowProjectID.
        /// </summary>
        string nowProjectName;
        string nowProjectID;

        /// <summary>
        /// Raw camera log text read in startCopyFromSD; a copy is also saved into the project
        /// folder as AppConfig.IMAGE_INFO before it is parsed.
        /// </summary>
        string logStr;

        /// <summary>
        /// Background thread running creatPic; btnCancelCreatPic_Click aborts it, and the delete
        /// button in a scene row also goes through that cancel path first.
        /// </summary>
        Thread creatPicThread;
        /// <summary>
        /// Shared .pts writer used for the temporary and tilt-correction template files of every
        /// scene.
        /// </summary>
        FilePts pts;
        /// <summary>
        /// Only started on 32-bit runs (see btnStart_Click); it loops forever hiding the stitcher
        /// windows and is stopped only by Abort at the end of creatPic or on cancel.
        /// </summary>
        Thread threadHidePtgui;
        /// <summary>
        /// True while the project list is shown; refFrom, btnDelect_Click, btnStart_Click and the
        /// double-click handler all branch on it.
        /// </summary>
        bool isMain = true;

        /// <summary>
        /// Three arrays indexed by scene grid row: the stitch command, the scene folder path, and
        /// the tilt-correction command. "un" in a slot tells creatPic to skip that step for the
        /// row, so every slot must hold a string before creatPic starts.
        /// </summary>
        string[] cmd_str;
        string[] cmd_str_path;
        string[] cmd_Gxyz_str_path;
        /// <summary>
        /// Hidden cmd.exe process shared by creatCmd and creatPic; every batch command is sent with
        /// "&amp;exit", so the shell ends after one command and a new one must be created before
        /// the next write.
        /// </summary>
        Process p;
 
        /// <summary>
        /// Static, so one upload window is shared by every FormMain; its isUploading flag blocks
        /// closing this form and starting a second upload.
        /// </summary>
        public static FormUpload formUpload;
      
        ComboBox cmb_Temp = new ComboBox();
        /// <summary>
        /// Filled by startCopyFromSD and read by showImportList, startImportScence and
        /// btnImportClean_Click through the index stored in the import grid's hidden column 5.
        /// </summary>
        List<string> listLog = new List<string>();
        List<string> listName = new List<string>();
        List<string> listTime = new List<string>();
        List<string> listInfo = new List<string>();

        /// <summary>
        /// user32 imports used by hidePtgui and showPtgui to walk top-level windows with
        /// FindWindowEx, match each window to a process id with GetWindowThreadProcessId, and call
        /// ShowWindow, where command 0 hides a window and 1 shows it.
        /// </summary>
        [DllImport("user32.dll",EntryPoint = "GetWindowText", CharSet = CharSet.Ansi)]public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);[DllImport("user32.dll",EntryPoint = "GetWindowThreadProcessId", CharSet = CharSet.Ansi)]public static extern long GetWindowThreadProcessId(IntPtr hWnd,ref long lpdwProcessId);[DllImport("user32.dll", EntryPoint = "ShowWindow", CharSet = CharSet.Ansi)]
		public static extern int ShowWindow(IntPtr hwnd, int nShowCmd);[DllImport("user32.dll",EntryPoint = "FindWindowEx",CharSet = CharSet.Ansi)]public static extern IntPtr FindWindowEx(IntPtr hwndParent,IntPtr hwndChildAfter,string lpszClass,string lpszWindow);
        /// <summary>
        /// Owning main window; the camera button calls its showOrHideCameraForm, and the upload
        /// form is created with it.
        /// </summary>
        MainFrm mainfrm;
        /// <summary>
        /// Command line built by the scene grid's "open in editor" button and read by the viewPic
        /// thread; it is set just before that thread starts.
        /// </summary>
        string tmpCmd = "";
        /// <summary>
        /// AppConfig.initializationPath runs before InitializeComponent so path settings exist
        /// before any control handler can use them. refCmb then inserts the "template" combo column
        /// at scene grid index 4. This moves status from index 4 to 5, which is why later code
        /// reads Cells[4] as the template and Cells[5] as the status.
        /// </summary>
        public FormMain(MainFrm mainfrm) 
        {
            this.mainfrm = mainfrm;
            AppConfig.initializationPath();
            InitializeComponent();
        
            pts = new FilePts();
            refCmb();
        }

        /// <summary>
        /// Starts in project view: the import grid and its three buttons are hidden, and refProject
        /// loads the projects and calls refFrom to set the rest of the visibility.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            dataGridViewImport.Hide();
            hideBtnImport();
            refProject();
        }


        /// <summary>
        /// Swaps the owner reference; only later camera-button clicks and a newly created upload
        /// form see the new value.
        /// </summary>
        public void setMainFrm(MainFrm frm) 
        {
            mainfrm =frm;
        }

        /// <summary>
        /// Sets control visibility for the current view. Both views first hide the tilt check box,
        /// the cancel button and the progress bar. Scene view also reloads the grid from disk
        /// through refScence.
        /// </summary>
        void refFrom() 
        {
            checkBoxGxyz.Hide();
            btnCancelCreatPic.Hide();
            progressBar1.Hide();
            if (isMain)
            {
                c_Button1.Show();
                btnBack.Hide();
                btnMoveFromCamera.Hide();

                dataGridViewScene.Hide();

                btnStart.Hide();
                checkBoxSelectAll.Hide();
                txtActionHeader.Hide();
                btnUpload.Hide();

                
               
                dataGridViewProject.Show();
                btnCreatProject.Show();

                // A project list with no rows is hidden, so the first page shows only the create
                // button.
                if (dataGridViewProject.Rows.Count == 0)
                {
                    dataGridViewProject.Hide();
                }

                checkBoxIsUseGPU.Hide();
            }
            else 
            {
                c_Button1.Hide();
                btnBack.Show();
                btnMoveFromCamera.Show();

                dataGridViewScene.Show();

                btnStart.Show();
                checkBoxSelectAll.Show();
                txtActionHeader.Show();
                btnUpload.Show();


                dataGridViewProject.Hide();
                btnCreatProject.Hide();

                refScence();

                try
                {
                    string gpuInfo = AppConfig.getGPUinfo();
                    // The GPU box is shown only when the GPU description starts with "N" and
                    // isUsePtgui is false; in that case it starts ticked and its label names the
                    // GPU. Any exception while querying the GPU falls into the empty catch and
                    // leaves the box as it was.
                    if (gpuInfo.StartsWith("N") && (!AppConfig.isUsePtgui()))
                    {

                        checkBoxIsUseGPU.Text = "使用 " + gpuInfo + " 加速";
                        checkBoxIsUseGPU.Show();
                        if (gpuInfo.StartsWith("N"))
                        {
                            checkBoxIsUseGPU.Checked = true;
                        }
                    }
                    else 
                    {
                        checkBoxIsUseGPU.Hide();
                    }
                }
                catch { }
            }
        }

        #region 项目首页部分

        /// <summary>
        /// Rebuilds the project grid from disk. Each subdirectory of the project root is one
        /// project: the text file AppConfig.NAME_PROJECT inside it holds the display name, and the
        /// folder name is the hidden id. Rows are sorted on the time column's cell values in
        /// descending order.
        /// </summary>
        public void refProject() 
        {
            AppConfig.initializationPath();
            // The id column is hidden but still read by double-click, delete and rename to find
            // the project folder.
            dataGridViewProject.Columns["id"].Visible = false;
            projectList = FileHelper.getDirList(AppConfig.PHTH_APP_PROJECT);

            projectTimeList = new string[projectList.Length];
            dataGridViewProject.Rows.Clear();

            int index = 0;
            foreach (string path in projectList)
            {
                projectTimeList[index] = FileHelper.getDirCreatTime(path);
                string tmpPath = path + "\\" + AppConfig.NAME_PROJECT;
                // The id is the directory path with the root text removed; for a path equal to the
                // root plus "3", the id is "3" and the name comes from root + "3\" + NAME_PROJECT.
                addProject(FileHelper.fileGetContent(tmpPath), projectTimeList[index], path.Replace(AppConfig.PHTH_APP_PROJECT,""));
                index++;
            }
            dataGridViewProject.Sort(dataGridViewProject.Columns["time"], ListSortDirection.Descending);
            

            dataGridViewProject.ClearSelection();
            // Striping runs after Sort because it colours rows by position, not by content.
            changeDataGrideViewLineBack(dataGridViewProject);
            refFrom();
        }

        void addProject(string name, string time, string id) 
        {
            int index = dataGridViewProject.Rows.Add();
            dataGridViewProject.Rows[index].Cells["name"].Value = name;
            dataGridViewProject.Rows[index].Cells["time"].Value = time;
            dataGridViewProject.Rows[index].Cells["id"].Value = id;
        }


        #endregion

        #region 场景管理部分

        /// <summary>
        /// Reloads the scene grid for nowProjectID from its index file. Each line of that file is
        /// "name SPLIT id". SPLIT is changed to "|" before splitting, so a line without an id part
        /// throws on pInfo[1] and is skipped. The body runs through Invoke so it can be called from
        /// the import thread as well as from the UI thread.
        /// </summary>
        void refScence() 
        {
            this.Invoke(new InvokeHandler(() =>
            {
                try
                {
                    dataGridViewScene.Columns["ScenceID"].Visible = false;

                }
                catch { }
                checkBoxSelectAll.Checked = false;

                // The "view original images" button column stays hidden unless the stored setting
                // "isSeePic" is nonzero.
                if (NoSql.getInt("isSeePic", 0) == 0)
                {
                    dataGridViewScene.Columns["action3"].Visible = false;
                }



                try
                {
                    dataGridViewScene.DataSource = null;
                    dataGridViewScene.Rows.Clear();
                    // With no project opened, the grid is left empty; the read error sentinel
                    // "ERROR:读取失败" returned by fileGetContent also leaves it empty.
                    if (nowProjectID == null) { return; }
                    string projectIDs = FileHelper.fileGetContent(AppConfig.PHTH_APP_PROJECT + nowProjectID + "\\" + AppConfig.SCENE_IDINFO);
                    if (projectIDs.Equals("ERROR:读取失败"))
                    {
                        return;
                    }

                    projectIDs = projectIDs.Replace(AppConfig.SPLIT, "|");
                    string[] projectId = projectIDs.Split('\n');
                    foreach (string pId in projectId)
                    {

                        if (pId.Length < 1) { continue; }
                        string[] pInfo = pId.Split('|');
                        try
                        {
                            addScence(pInfo[0], pInfo[1]);
                        }
                        catch { continue; }

                        Thread.Sleep(1);
                    }
                    dataGridViewScene.ClearSelection();

                    changeDataGrideViewLineBack(dataGridViewScene);
                }
                catch (Exception ex)
                {
                    FileHelper.logE(ex.Message.ToString()??"");
                }
            }));
        }

        /// <summary>
        /// Adds one row for a scene folder under AppConfig.PHTH_APP_SCENE. Name and time come from
        /// files in that folder, and the HDR cell depends on whether the HDR marker file exists.
        /// The template cell gets template_str. The status takes the first matching case: final jpg
        /// present, temporary jpg present, source images incomplete, mac.txt missing, otherwise
        /// waiting to stitch.
        /// </summary>
        void addScence(string ScenceName, string ScenceID)
        {
            this.Invoke(new InvokeHandler(() =>
            {
                int index = dataGridViewScene.Rows.Add();

            string pathScence = AppConfig.PHTH_APP_SCENE + ScenceID + "\\";
            dataGridViewScene.Rows[index].Cells[2].Value = FileHelper.read(pathScence + AppConfig.CREAT_TIME);
            dataGridViewScene.Rows[index].Cells[1].Value = FileHelper.read(pathScence + AppConfig.NAME_PROJECT);
                if(   FileHelper.empty(pathScence+AppConfig.HDR))
                {
                    dataGridViewScene.Rows[index].Cells["HDR"].Value = "关";
                    try
                    {
                        // Cells[4] is the template combo column inserted by refCmb, not the status
                        // column.
                        dataGridViewScene.Rows[index].Cells[4].Value = template_str;
                    }catch{
                    
                    }
                }
                else
                {
                    dataGridViewScene.Rows[index].Cells["HDR"].Value = "HDR";
                   dataGridViewScene.Rows[index].Cells[4].Value = template_str;
                }

                if (!FileHelper.empty(pathScence + AppConfig.PIC+".jpg"))
                {

                    // A jpg whose getFileLength result is shorter than five characters is shown as
                    // "生成错误" (generation error); a longer one as "拼接完成" (stitched).
                    if (FileHelper.getFileLength(pathScence + AppConfig.PIC+".jpg").Length < 5)
                    {
                        dataGridViewScene.Rows[index].Cells["status"].Value = "生成错误";
                    }
                    else
                    {
                        dataGridViewScene.Rows[index].Cells["status"].Value = "拼接完成";
                    }  
                }
                else if(!FileHelper.empty(pathScence + AppConfig.PICTMP+".jpg"))
                {
                    if (FileHelper.getFileLength(pathScence + AppConfig.PICTMP + ".jpg").Length < 5)
                    {
                        dataGridViewScene.Rows[index].Cells["status"].Value = "生成错误";
                    }
                    else
                    {
                        dataGridViewScene.Rows[index].Cells["status"].Value = "拼接完成";
                    }  
                }     
                else if(    !checkIsExits(pathScence,dataGridViewScene.Rows[index].Cells[3].Value.ToString()) )
                {
                      dataGridViewScene.Rows[index].Cells["status"].Value = "场景不完整";
                }
                else if(FileHelper.empty( pathScence+"mac.txt")){
                     
                    dataGridViewScene.Rows[index].Cells["status"].Value = "mac丢失";
                }else {
                   dataGridViewScene.Rows[index].Cells["status"].Value = "等待拼接";
                      //必须mac文件存在，才能生成
                }

                dataGridViewScene.Rows[index].Cells["action1"].Value = "预览";

            // The action2 column width is reset to 50 each time a row is added.
            DataGridViewButtonColumn dbc = dataGridViewScene.Columns["action2"] as DataGridViewButtonColumn;
            dbc.Width = 50;
	        dataGridViewScene.Rows[index].Cells["action2"].Value = "删除";

             dataGridViewScene.Rows[index].Cells["action3"].Value = "查看原图像";
                dataGridViewScene.Rows[index].Cells["btnPtgui"].Value = "使用PTGUI打开";

            dataGridViewScene.Rows[index].Cells["ScenceID"].Value = ScenceID;



            }));
        }

        /// <summary>
        /// Returns whether every source image of a scene folder exists. In HDR mode it needs 18
        /// files, SV1_0_HDR.jpg through SV6_2_HDR.jpg, which is six lenses times three brackets,
        /// and it returns false at the first one missing. Otherwise it needs SV1.jpg to SV6.jpg.
        /// The HDR branch is taken only when the passed text equals AppConfig.HDR.
        /// </summary>
        bool checkIsExits(string ScencePath, string HDR)
        {
            if(HDR.Equals(AppConfig.HDR))
            {
                for (int i = 1; i <= 6;i++ ) {
                    for (int j = 0; j < 3; j++ ) {
                        if (     FileHelper.empty(ScencePath + "SV"+i+"_"+j+"_HDR.jpg"  )   ) { return false; }
                    }
                }

            }
            else{
                if (     FileHelper.empty(ScencePath + "SV1.jpg"   )   ||
                FileHelper.empty(ScencePath + "SV2.jpg")  ||
                FileHelper.empty(ScencePath + "SV3.jpg")  ||
                FileHelper.empty(ScencePath + "SV4.jpg")  ||
                FileHelper.empty(ScencePath + "SV5.jpg")  ||
                FileHelper.empty(ScencePath + "SV6.jpg")
                ) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Default template for new scene rows, set by refCmb's branches: the first non-"_HDR" name
        /// from AppConfig.ScenceTemplate, the first local .pts file name, or the first non-empty
        /// name from the downloaded list.
        /// </summary>
        string template_str;

        /// <summary>
        /// Chooses where template names come from, based on AppConfig.PTS_READ_MODE: "WEB", "FILE",
        /// or the built-in list for any other value. Every branch inserts a combo column named
        /// "template" at index 4, which btnStart_Click and EditingControlShowing look up by that
        /// name.
        /// </summary>
        public void refCmb() 
        {
            if (AppConfig.PTS_READ_MODE == "WEB")
            {
                refCmbFromWeb();
            }
            else if(AppConfig.PTS_READ_MODE == "FILE")
            {
                refCmbFromFile();
            }
            else
            {
                DataGridViewComboBoxColumn dgvcbc = new DataGridViewComboBoxColumn();
                dgvcbc.HeaderText = "拼接模板";
                dgvcbc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgvcbc.Width = 100;
                // The plugin template folder is created if absent, but in this branch the items
                // come from AppConfig.ScenceTemplate. Names ending in "_HDR" are left out;
                // btnStart_Click later passes the row's HDR value to getPtsStr along with the
                // chosen name.
                string ptsPath = AppConfig.PHTH_APP_FILE + "Plugins\\PTGui\\template\\";
                if (FileHelper.empty(ptsPath))
                {
                    FileHelper.creat(ptsPath);
                }

                foreach (string templateName in AppConfig.ScenceTemplate)
                {
                    if (templateName.EndsWith("_HDR")) { continue; }
                    if (template_str == null) { template_str = templateName; }
                    dgvcbc.Items.Add(templateName);

                }
                dgvcbc.DisplayIndex = 4;
                dgvcbc.Name = "template";
                dataGridViewScene.Columns.Insert(4, dgvcbc);
            }
        }

        /// <summary>
        /// Builds the combo column in three parts: names from the remote semicolon-separated list,
        /// then local .pts files from AppConfig.PATH_TEMPLATES without their extension, then the
        /// entry "添加模版..." ("add template"). ComboBox_SelectedIndexChanged treats that last entry
        /// as a command, not a value. If the download fails, the list is just the fallback name.
        /// </summary>
        void refPtsC() 
        {
            DataGridViewComboBoxColumn dgvcbc = new DataGridViewComboBoxColumn();
            dgvcbc.HeaderText = "拼接模板";
            dgvcbc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvcbc.Width = 100;
           

            string strs = PtsNameHttpGet("http://www.vendor.example/iclient/ptsName.txt");
            string []strsNew = strs.Split(';');
            foreach (string name in strsNew)
            {
                // An empty name does not count as a default: for the list ";A", template_str is
                // first set to "" and then replaced by "A".
                if (template_str == null || template_str.Length < 1) { template_str = name; }
                 dgvcbc.Items.Add(name);
            }
            DirectoryInfo pts_folder = new DirectoryInfo(AppConfig.PATH_TEMPLATES);
            FileInfo[] fileInfos = pts_folder.GetFiles();
            foreach (FileInfo f in fileInfos)
            {
                // Only files whose extension ends in ".pts" are listed.
                if(f.Extension.EndsWith(".pts"))
                dgvcbc.Items.Add(f.Name.ToString().Replace(".pts", ""));

            }
             dgvcbc.Items.Add("添加模版...");
            dgvcbc.Name = "template";
            dataGridViewScene.Columns.Insert(4, dgvcbc);
        }

        /// <summary>
        /// PTS_OBJ_LIST is emptied before the column is built from the web list.
        /// </summary>
        void refCmbFromWeb() 
        {
            AppConfig.PTS_OBJ_LIST= new Dictionary<string, string>();
            refPtsC();
        }

        /// <summary>
        /// Lists only *.pts files from the plugin template folder. The folder is created first,
        /// because DirectoryInfo.GetFiles throws on a missing directory. With no files, the column
        /// has no items and template_str stays null.
        /// </summary>
        void refCmbFromFile() 
        {
            DataGridViewComboBoxColumn dgvcbc = new DataGridViewComboBoxColumn();
            dgvcbc.Name = "template";
            dgvcbc.HeaderText = "拼接模板";
            dgvcbc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvcbc.Width = 100;

           
            string ptsPath = AppConfig.PHTH_APP_FILE + "Plugins\\PTGui\\template\\";
            if (FileHelper.empty(ptsPath))
            {
                FileHelper.creat(ptsPath);
            }
            DirectoryInfo pts_folder = new DirectoryInfo(ptsPath);
            foreach (FileInfo f in pts_folder.GetFiles("*.pts"))
            {
                if (template_str == null) { template_str = f.Name.ToString().Replace(".pts", "");}
                dgvcbc.Items.Add(f.Name.ToString().Replace(".pts", ""));

            }

            dgvcbc.DisplayIndex = 4;
            dataGridViewScene.Columns.Insert(4, dgvcbc);
        }


        /// <summary>
        /// Plain GET whose body is read as UTF-8 text. Any exception, including the WebException
        /// that GetResponse throws for an error status, makes it return the single fallback name
        /// "标准拼接".
        /// </summary>
        public string PtsNameHttpGet(string Url)
        {
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(Url);
                req.Method = "GET";
                req.ContentType = "text/html;charset=UTF-8";

                HttpWebResponse res = (HttpWebResponse)req.GetResponse();
                //在这里对接收到的页面内容进行处理
                Stream resStream = res.GetResponseStream();


                StreamReader srNew = new StreamReader(resStream, Encoding.GetEncoding("utf-8"));

                string strNew = srNew.ReadToEnd();
                srNew.Close();
                resStream.Close();

                return strNew;
            }
            catch
            {
                return "标准拼接";
            }
        }

        #endregion

        #region 导出到电脑部分

        /// <summary>
        /// Asks for a project name and cleans it with AppConfig.strReplace; an empty result
        /// cancels. A new numbered folder is allocated after the stored counter, the name file is
        /// written into it, and the counter is updated before the list reloads. For a counter of 4
        /// with folder 5 absent, folder 5 is created and 5 is stored.
        /// </summary>
        private void btnCreatProject_Click(object sender, EventArgs e)
        {
            Point p = MousePosition;
            string projectName = "test";

            projectName = FolderFrm.show("项目名称","输入项目名称");

            projectName=AppConfig.strReplace(projectName);
            if (projectName.Length == 0) 
            {
                return;
            }
            int ppNum = creatPathAddone(AppConfig.PHTH_APP_PROJECT, NoSql.getInt(AppConfig.NoSQL_KEY_NAME_PROJECT_NUM, 0));

            // Checking that the folder exists after creating it is how a failed creation is
            // detected; nothing is written in that case.
            if (FileHelper.empty(AppConfig.PHTH_APP_PROJECT + ppNum + "\\"))
            {
                MessageBox.Show("项目创建失败,软件可能没有权限操作您的文件或项目名包含特殊字符");
                return;
            }

            FileHelper.filePutContet(AppConfig.PHTH_APP_PROJECT + ppNum + "\\" + AppConfig.NAME_PROJECT, projectName);

            NoSql.putInt(AppConfig.NoSQL_KEY_NAME_PROJECT_NUM, ppNum);
            refProject();
        }

        /// <summary>
        /// Increments i and creates that numbered folder when it is free; when it exists, it
        /// recurses with a larger number. For i = 0 under an empty root, it creates "1\" and
        /// returns 1.
        /// </summary>
        int creatPathAddone(string path, int i) 
        {
            i++;
            if (!FileHelper.empty(path + i + "\\"))
            {
               
                return creatPathAddone(path, i + 1); ;
            }
            else 
            {
                FileHelper.creat(path + i + "\\");
               
                return i;
            }
        }

        private void btnMoveFromCamera_Click(object sender, EventArgs e)
        {
            ChooseDiskFrm chooseDiskFrm=new ChooseDiskFrm();
            chooseDiskFrm.ShowDialog();
            if (chooseDiskFrm.DialogResult == DialogResult.OK)
            {
                // The chosen path is either a drive or a folder whose path contains "_bak". A
                // backup path ending in DCIM or LOG is cut back to the backup root, and any other
                // backup path gets a trailing backslash. A live card is reduced to its drive
                // letter, so later code tells the two apart by foldPath.Length == 1.
                foldPath = ChooseDiskFrm.ChoosePath;
                // SDcardDisk keeps only the first character of the chosen path, the drive letter,
                // even for a backup folder; the import later reads the camera mac address from
                // that drive.
                SDcardDisk = foldPath.Substring(0,1);
                if (foldPath.Contains("_bak"))
                {
                    if (foldPath.EndsWith("DCIM"))
                    {
                        foldPath = foldPath.Replace("DCIM", "");
                    }
                    else if (foldPath.EndsWith("LOG"))
                    {
                        foldPath = foldPath.Replace("LOG", "");
                    }
                    else
                    {
                        foldPath = foldPath + "\\";
                    }
                }
                else
                {
                    foldPath = foldPath.Substring(0, 1); 
                }

                startBak();

            }
        }

        //图片备份
        void startBak() 
        {
            // For a live card (one letter), a backup folder X:\BAK\<yyyy-MM-dd_HH-mm-ss>_bak\ is
            // made on the card itself and the card's LOG folder is copied into it. Its name ends
            // in "_bak", so choosing it later takes the backup branch of btnMoveFromCamera_Click.
            // DCIM is moved there only at the end of startImportScence. A copy failure shows the
            // message and stops the import.
            if (foldPath.Length == 1)
            {
                
                pathBak = foldPath + ":\\BAK\\" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + "_bak\\";
                FileHelper.creat(pathBak);
                FileHelper.creat(pathBak + "LOG\\");
                try
                {
                    FileHelper.CopyFolder(foldPath + ":\\LOG\\", pathBak + "LOG\\");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                    return;
                }

            }
            // This static switch turns off WinForms cross-thread checks for the whole process; the
            // import thread later sets progressBar1 directly.
            Control.CheckForIllegalCrossThreadCalls = false;
            startCopyFromSD();

        }

        /// <summary>
        /// Runs on the UI thread through Invoke. It points AppConfig.PHTH_CAMERA_DISK at the backup
        /// folder, which already ends in a backslash, or at "X:\" for a card. It reads the camera
        /// log, saves a copy in the project, and splits the log into scene blocks.
        /// </summary>
        void startCopyFromSD() 
        {
            this.Invoke(new InvokeHandler(() =>
            {
                if (foldPath.Length > 1)
                {
                    AppConfig.PHTH_CAMERA_DISK = foldPath;
                }
                else
                {
                    AppConfig.PHTH_CAMERA_DISK = foldPath + ":\\";
                }
                logStr = AppConfig.getCameraLog();
                
                string ok=FileHelper.filePutContet(AppConfig.PHTH_APP_PROJECT + nowProjectName + "\\" + AppConfig.IMAGE_INFO, logStr);
                // A failed save stops the import before any parsing, with the error text shown.
                if (ok.StartsWith("ERROR:"))
                {
                    MessageBox.Show(ok);
                    return;
                }

                // Log format as parsed here. A line starting "1111111111" opens a new scene block.
                // A line starting "AMBA" or "SW" is an image entry whose second and third
                // space-separated fields give the time. Any other non-empty line becomes the scene
                // name in strPath. A block is closed at the next marker line or at the last array
                // element.
                string[] dataArray = logStr.Split('\n');

                int tmp_count = 0;
                int tmp_scene_num = 0;
                string[] coordinate;
                string strPath = "";
                progressBar1.Value = 0;
                progressBar1.Minimum = 0;
                progressBar1.Maximum = dataArray.Length;
                progressBar1.Show();
                // listLog, listName, listTime and listInfo are parallel: index n in each belongs to
                // the same scene. showImportList stores n in the hidden column 5.
                listLog = new List<string>();
                // The block's info text is set when the next marker arrives, from tmp_count, the
                // number of image lines in the finished block. A count of 3, or 6 and more, leaves
                // it "完整" (complete); any other count, for example 4, marks it "场景不完整"
                // (incomplete).
                listName = new List<string>();
                listTime = new List<string>();
                listInfo = new List<string>();
                string tmpListItem = "";
                string tmpListTime = "";
                string tmpListInfo = "";

                for (int i = 0; i < dataArray.Length; i++)
                {
                    // A log ending in a newline has an empty last element, so the final block is
                    // closed here without losing a line.
                    if ((i == dataArray.Length - 1))
                    {
                        if (tmpListItem.Length > 1)
                        {
                            if (tmpListInfo.Length == 0) { tmpListInfo = "完整"; }
                            listInfo.Add(tmpListInfo);
                            listName.Add(strPath);
                            listTime.Add(tmpListTime);

                            tmpListInfo = "";
                            listLog.Add(tmpListItem);
                        }
                    }
                    if (dataArray[i].Length < 1) { continue; }
                    if (dataArray[i].StartsWith("1111111111"))
                    {
                        if (tmp_count < 6)
                        {
                            if (tmp_count == 3) { }
                            else
                            {
                                tmpListInfo = "场景不完整";
                            }
                        }



                        tmp_count = 0;
                        tmp_scene_num++;
                        if (i != 0)
                        {
                            if(tmpListItem.Length>1)
                            {
                                listLog.Add(tmpListItem);
                            }

                            if (tmpListInfo.Length == 0) { tmpListInfo = "完整"; }
                            listInfo.Add(tmpListInfo);
                            listName.Add(strPath);
                            listTime.Add(tmpListTime);
                        }
                        tmpListInfo = "";
                        tmpListItem = "1111111111\n";
                    }
                    else
                    {
                        tmpListItem = tmpListItem + dataArray[i] + "\n";
                        if (dataArray[i].StartsWith("AMBA") || dataArray[i].StartsWith("SW"))
                        {
                            coordinate = dataArray[i].Split(' ');

                            if (tmp_count == 0)
                            {
                                // The scene time is taken from the first image line only: for
                                // "SW_x 12:00:01 A 3" style fields, coordinate[1] + " " +
                                // coordinate[2].
                                tmpListTime = coordinate[1] + " " + coordinate[2];
                            }
                            tmp_count++;
                            progressBar1.Value = i;
                        }
                        else
                        {
                            strPath = dataArray[i];
                        }


                    }

                }
                progressBar1.Hide();



                // tmp_scene_num counts marker lines; with none, the import buttons stay hidden,
                // the main buttons return, and a message says there is no un-imported scene on the
                // card.
                if (tmp_scene_num < 1)
                {
                    hideBtnImport();
                    showAllBtn();
                    MessageBox.Show("SD卡内没有未导入的场景");
                }
                else
                {
                    showImportList();
                }
            }));
        }

        /// <summary>
        /// Fills the import grid with one ticked row per log block, storing the block's list index
        /// in hidden column 5. Only rows whose info text is longer than 2 characters turn red: "完整"
        /// has 2 characters and "场景不完整" has 5. The import then starts right away through
        /// btnImportStart_Click, with every row still ticked.
        /// </summary>
        void showImportList() 
        {
            this.Invoke(new InvokeHandler(() =>
            {
                //指定下标列不显示，Visible=false
                this.dataGridViewImport.Columns[5].Visible = false;
                dataGridViewImport.Rows.Clear();
                for (int i = 0; i < listLog.Count; i++)
                {
                    int index = dataGridViewImport.Rows.Add();
                    dataGridViewImport.Rows[index].Cells[0].Value = true;
                    dataGridViewImport.Rows[index].Cells[1].Value = listName[i];
                    dataGridViewImport.Rows[index].Cells[2].Value = listTime[i];
                    dataGridViewImport.Rows[index].Cells[3].Value = "HDR";
                    dataGridViewImport.Rows[index].Cells[4].Value = listInfo[i];
                    if (listInfo[i].Length > 2)
                    {
                        dataGridViewImport.Rows[index].DefaultCellStyle.BackColor = System.Drawing.Color.Red;
                    }
                    dataGridViewImport.Rows[index].Cells[5].Value = i;
                }
            }));
            btnImportStart_Click(null,null);
        }

        /// <summary>
        /// Creates a scene folder under the current project and returns its final name. Spaces
        /// become underscores, and a taken name gets a numeric suffix. "Hall" becomes "Hall_1" and
        /// then "Hall_2". "My_Room" cannot parse "Room" as a number, so it becomes "My_Room_1".
        /// Creation failure returns "ERROR:创建文件夹失败".
        /// </summary>
        string CreatScenceFile(string tmp_changjingName) 
        {
           
            tmp_changjingName = tmp_changjingName.Replace(" ", "_");
            tmp_changjingName = AppConfig.strReplace(tmp_changjingName);
            if (FileHelper.empty(AppConfig.PHTH_APP_PROJECT + nowProjectName + "\\" + tmp_changjingName + "\\"))
            {
                if (FileHelper.creat(AppConfig.PHTH_APP_PROJECT + nowProjectName + "\\" + tmp_changjingName + "\\"))
                {
                    return tmp_changjingName;
                }
                else
                {
                    return "ERROR:创建文件夹失败";
                }
            }
            else 
            {
                if (tmp_changjingName.Contains("_")) 
                {
                    try{
                        string[] ch=tmp_changjingName.Split('_');
                        int cr = int.Parse(ch[1]);
                        cr++;
                      return  CreatScenceFile(ch[0] + "_" + cr);
                    }catch{
                        return CreatScenceFile(tmp_changjingName + "_1");
                    }
                }
                return CreatScenceFile(tmp_changjingName + "_1");
            }
        }
        
        /// <summary>
        /// HDR overload: the lens code gets the bracket suffix, so lens "3" with bracket 1 is
        /// copied as SV3_1_HDR.jpg, the names checkIsExits expects.
        /// </summary>
        string MoveScenceToFile(string FileName,string ScenceName,int ScenceID,string jintou,int hdrCount) 
        {
            return MoveScenceToFile(FileName, ScenceName, ScenceID, jintou + "_" + hdrCount + "_HDR");
        }

        /// <summary>
        /// Copies the camera file from the DCIM folder of AppConfig.PHTH_CAMERA_DISK to
        /// SV&lt;jintou&gt;.jpg in the scene folder, overwriting any existing file. A missing
        /// source is skipped, and copy exceptions are swallowed, so one bad image does not stop the
        /// scene.
        /// </summary>
        string MoveScenceToFile(string FileName, string ScenceName, int ScenceID, string jintou)
        {
            try
            {
                if (!FileHelper.empty(AppConfig.PHTH_CAMERA_DISK + AppConfig.PHTH_CAMERA_DCIM + FileName))
                {
                    System.IO.File.Copy(AppConfig.PHTH_CAMERA_DISK + AppConfig.PHTH_CAMERA_DCIM + FileName, AppConfig.PHTH_APP_SCENE + ScenceID + "\\SV" + jintou + ".jpg",true);
                }
            }catch{}
            return "ERROR:源文件不存在," + FileName;
        }

        #endregion

        #region 预览项目场景部分

        /// <summary>
        /// In project view it deletes the selected project: every scene folder listed in its index,
        /// then the project folder, then the grid row. If removing the row fails, the whole list is
        /// reloaded. In scene view it deletes every ticked scene's folder, removes its index line,
        /// and reloads the grid.
        /// </summary>
        private void btnDelect_Click(object sender, EventArgs e)
        {

            if (isMain)
            {
                string selectId = null;
                try
                {
                    // With no selected row, SelectedRows[0] throws, selectId stays null, and
                    // nothing is deleted.
                    selectId = dataGridViewProject.SelectedRows[0].Cells["id"].Value.ToString();
                }
                catch { }
                if (selectId != null)
                {
                    if (MessageBox.Show("确认删除吗？删除不可恢复。", "提示", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {

                        string projectId = FileHelper.fileGetContent(AppConfig.PHTH_APP_PROJECT + selectId + "\\" + AppConfig.SCENE_IDINFO);
                        if (!projectId.Equals("ERROR:读取失败"))
                        {
                            projectId = projectId.Replace(AppConfig.SPLIT, "|");
                            string[] projectIdArray = projectId.Split('\n');

                            foreach (string pId in projectIdArray)
                            {

                                if (pId.Length < 1) { continue; }
                                string[] pInfo = pId.Split('|');
                                try
                                {
                                    FileHelper.delectDir(AppConfig.PHTH_APP_SCENE + pInfo[1] + "\\");
                                }
                                catch { continue; }
                            }
                        }
                        FileHelper.delectDir(AppConfig.PHTH_APP_PROJECT + selectId + "\\");
                        try
                        {
                            dataGridViewProject.Rows.RemoveAt(dataGridViewProject.SelectedRows[0].Index);
                        }
                        catch {
                            refProject();
                        }
                    }
                }
            }
            else
            {
                if (MessageBox.Show("确认删除吗？删除不可恢复。", "提示", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    for (int i = 0; i < dataGridViewScene.Rows.Count; i++)
                    {
                        // A null checkbox cell means the row was never ticked; cells get a value
                        // only through clicks or the select-all box.
                        if (dataGridViewScene.Rows[i].Cells[0].Value != null)
                        {
                            string pathScence = AppConfig.PHTH_APP_SCENE + dataGridViewScene.Rows[i].Cells["ScenceID"].Value + "\\";
                            if ((bool)dataGridViewScene.Rows[i].Cells[0].Value)
                            {
                                FileHelper.delectDir(pathScence);

                                string projectIdPath = AppConfig.PHTH_APP_PROJECT + nowProjectID + "\\" + AppConfig.SCENE_IDINFO;
                                string projectId = FileHelper.fileGetContent(projectIdPath);
                                if (projectId.Equals("ERROR:读取失败"))
                                {
                                    return;
                                }
                                // The line ending in "SPLIT id" is removed, whatever name it
                                // still holds after a rename.
                                projectId = System.Text.RegularExpressions.Regex.Replace(projectId, "^.*" + System.Text.RegularExpressions.Regex.Escape(AppConfig.SPLIT + dataGridViewScene.Rows[i].Cells["ScenceID"].Value) + "\n", "", System.Text.RegularExpressions.RegexOptions.Multiline);
                                // The index is deleted and then written with the filtered text;
                                // the import code adds one scene line per filePutContet call on
                                // this same file.
                                FileHelper.del(projectIdPath);
                                FileHelper.filePutContet(projectIdPath, projectId);


                            }
                        }
                    }
                    refScence();

                }

            }
        }

        /// <summary>
        /// Returns to the project list and clears select-all so that no tick state carries into the
        /// next project.
        /// </summary>
        public void btnBack_Click(object sender, EventArgs e)
        {
            isMain = true;
            checkBoxSelectAll.Checked = false;
            refFrom();
        }

        /// <summary>
        /// Closing is refused while the shared upload form reports an upload in progress.
        /// </summary>
        private void metroButtonCloseLight1_Click(object sender, EventArgs e)
        {
            if (formUpload != null)
            {
                if (formUpload.isUploading)
                {
                    return;
                }
            }
            this.Close();
        }


        /// <summary>
        /// Toggles between minimized and normal window state.
        /// </summary>
        private void metroMinLight1_Click(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
                this.WindowState = FormWindowState.Normal;
            else
            {
                this.FormBorderStyle = FormBorderStyle.None;
                this.WindowState = FormWindowState.Minimized;
            }
        }

        #endregion

        #region 项目处理部分

        /// <summary>
        /// Drive letter of the chosen source, set in btnMoveFromCamera_Click and used for reading
        /// the mac address.
        /// </summary>
        string SDcardDisk;

        /// <summary>
        /// Backup folder on the card, created by startBak; DCIM is moved into it after a live-card
        /// import.
        /// </summary>
        string pathBak;

        /// <summary>
        /// Import source: a single drive letter for a live card, or a backup folder path ending in
        /// a backslash. Its length and whether it contains "_bak" decide the backup, log-deletion
        /// and DCIM-move steps.
        /// </summary>
        string foldPath;

        /// <summary>
        /// Opens the selected project in scene view. lastTextbox is cleared first, so the rename
        /// that the first click scheduled through isDobuleClick does not begin. The import grid
        /// shares this handler, but it is shown only in scene view, where the handler does nothing.
        /// </summary>
        private void dataGridViewProject_DoubleClick(object sender, EventArgs e)
        {
            if (isMain)
            {
                lastTextbox = null;
                string selectId = null;
                try
                {
                    selectId = dataGridViewProject.SelectedRows[0].Cells["id"].Value.ToString();
                }
                catch { }
                if (selectId != null)
                {
                    isMain = false;
                    nowProjectName = selectId;
                    nowProjectID = selectId;
                    refFrom();
                }
            }
            else
            {
               
            }
        }

        /// <summary>
        /// Prepares commands for every scene row, then starts creatPic. For each ticked row it
        /// builds a temporary .pts from the row's template, mac and HDR state, checks the source
        /// images and img.log, and writes a tilt-correction .pts. Rows that are not ticked, or that
        /// fail a step, get "un" in all three arrays. A template exception shows a message and
        /// leaves the method, so nothing starts.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (isMain)
            {
            }
            else
            {
                creatCmd();

                int checkCount = 0;

                cmd_str = new string[dataGridViewScene.Rows.Count];
                cmd_str_path = new string[dataGridViewScene.Rows.Count];
                cmd_Gxyz_str_path = new string[dataGridViewScene.Rows.Count];

                for (int i = 0; i < dataGridViewScene.Rows.Count; i++)
                {
                    if (dataGridViewScene.Rows[i].Cells[0].Value != null)
                    {
                        string pathScence = AppConfig.PHTH_APP_SCENE + dataGridViewScene.Rows[i].Cells["ScenceID"].Value + "\\";
                        string isHDR = dataGridViewScene.Rows[i].Cells["HDR"].Value.ToString();
                        if ((bool)dataGridViewScene.Rows[i].Cells[0].Value)
                        {
                            checkCount++;
                            string ptsStr = null;
                            try
                            {
                                
                                try
                                {
                                    string mac = FileHelper.fileGetContent(pathScence + "mac.txt");
                                    // Scenes without mac.txt use the template key "default".
                                    if (mac.StartsWith("ERROR")) { mac = "default"; }


                                    string templateName = dataGridViewScene.Rows[i].Cells["template"].Value.ToString();

                                    mac = mac.Replace("\n", "");
                                    ptsStr = AppConfig.getPtsStr(templateName,isHDR, mac);
                                    // When getPtsStr returns "ERROR", the template is read instead
                                    // from a local file AppConfig.PATH_TEMPLATES + name + ".pts".
                                    if (ptsStr.Equals("ERROR")) {
                                        FilePts templateFile = new FilePts();
                                       ptsStr= templateFile.Read(AppConfig.PATH_TEMPLATES + templateName+".pts");
                                       dataGridViewScene.Rows[i].Cells["status"].Value = "等待拼接";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message.ToString());
                                    dataGridViewScene.Rows[i].Cells["status"].Value = dataGridViewScene.Rows[i].Cells[4].Value + "模板不存在.";
                                    return;
                                }

                            }
                            catch
                            {
                                dataGridViewScene.Rows[i].Cells["status"].Value = "创建失败#1";
                                cmd_str[i] = "un";
                                cmd_str_path[i] = "un";
                                cmd_Gxyz_str_path[i] = "un";
                                continue;
                            }

                            // Template placeholders: image references become SV-prefixed names
                            // matching the copied files, and the output name becomes the scene
                            // name from Cells[1].
                            ptsStr = ptsStr.Replace("str_resplace_", "SV");
                            ptsStr = ptsStr.Replace("SAVE_FILE_NAME_STR", dataGridViewScene.Rows[i].Cells[1].Value + "");

                            
                            
                            try
                            {
                                // Earlier final outputs and the temporary .pts are removed before
                                // the new temporary .pts is written.
                                FileHelper.del(pathScence + AppConfig.PIC+".pts");
                                FileHelper.del(pathScence + AppConfig.PIC+".jpg");
                                FileHelper.del(pathScence + AppConfig.PICTMP+ ".pts");
                                pts.Write(pathScence + AppConfig.PICTMP+ ".pts", ptsStr);
                            }
                            catch
                            {
                                dataGridViewScene.Rows[i].Cells["status"].Value = "创建失败#2";
                                cmd_str[i] = "un";
                                cmd_str_path[i] = "un";
                                cmd_Gxyz_str_path[i] = "un";
                                continue;
                            }

                            if (!checkIsExits(pathScence, dataGridViewScene.Rows[i].Cells["HDR"].Value.ToString()))
                            {
                                dataGridViewScene.Rows[i].Cells["status"].Value = "场景不完整";
                                cmd_str[i] = "un";
                                cmd_str_path[i] = "un";
                                cmd_Gxyz_str_path[i] = "un";
                                continue;
                            }

                            // Scenes without img.log are marked "日志文件丢失" (log missing) and
                            // skipped, because the tilt angles come from that log.
                            if (!FileHelper.empty(pathScence + "img.log"))
                            {
                                string imgLog = FileHelper.fileGetContent(pathScence + "img.log");

                                string[] imgLogLines = imgLog.Split('\n');
                                

                                float cRGYangle = 0, cYangle = 0, cXangle = 0;
                                // Angles come from "SW" lines carrying "GSENSOR:" data, and the
                                // last line that parses wins. A line that throws, for example one
                                // with more than eight fields for the data array, leaves the
                                // angles from earlier lines.
                                foreach (string logLine in imgLogLines)
                                {
                                    if (logLine.StartsWith("111")) { continue; }
                                    if (!logLine.StartsWith("SW")) { continue; }
                                    // The tag is swapped for one character so the char overload of
                                    // Split can cut the line in two. parts[1] is then the
                                    // space-separated list of hex bytes that follows the tag.
                                    string markedLine = logLine.Replace("GSENSOR:", "云");
                                    string[] parts = markedLine.Split('云');
                                    try
                                    {
                                        string str;
                                        short[] xyz = new short[3];
                                        short[] data = new short[8];
                                        str = parts[1];
                                        string[] s_data = str.Split(' ');
                                        for (int i1 = 0; i1 < s_data.Length; i1++)
                                        {
                                            data[i1] = Convert.ToInt16(s_data[i1], 16);
                                        }
                                        // Each axis is a big-endian 16-bit value from two hex
                                        // fields: data[3] = 0xFF and data[4] = 0x38 give
                                        // (short)0xFF00 | 0x38 = -200.
                                        xyz[0] = (short)((short)(data[1] << 8) | data[2]);
                                        xyz[1] = (short)((short)(data[3] << 8) | data[4]);
                                        xyz[2] = (short)((short)(data[5] << 8) | data[6]);
                                        cYangle = float.Parse(AppConfig.printNum(xyz[1]));
                                        cXangle = float.Parse(AppConfig.printNum(xyz[2]));

                                        //中立矫正值已经在apk做了校正为-60
                                        //微调矫正处理

                                        cYangle = cYangle + 60;
                                        cXangle = cXangle - 25;   //25 是针对一台设备检测后得到的值。其他设备的值不一样。需要计算测试。

                                        // Worked example: printNum values Y = -50 and X = -5 give
                                        // cY = 10 and cX = -30. X is not below -180, so the 180
                                        // shift makes cX = 150. Both are positive, so both are
                                        // negated and swapped: cY = -150, cX = -10. For two
                                        // negative values, only cX changes sign.
                                        if (cXangle < -180)
                                        {
                                            cXangle = cXangle + 360;
                                        }
                                        if (cXangle < 0)
                                        {
                                            cXangle = cXangle + 180;
                                        }
                                        else
                                        {
                                            cXangle = cXangle - 180;
                                        }

                                        //X、Y取反。
                                        if (cYangle > 0 && cXangle > 0)
                                        {
                                            cYangle = cYangle * -1;
                                            cXangle = cXangle * -1;
                                            float tmpf = cYangle;
                                            cYangle = cXangle;
                                            cXangle = tmpf;
                                        }
                                        else if (cYangle < 0 && cXangle < 0)
                                        {
                                            cXangle = cXangle * -1;
                                        }
                                    }
                                    catch { }
                                }
                                // The tilt template resource has placeholders {$_Y} and {$_Z} for
                                // the two angles. It is written to AppConfig.PIC + ".pts", whose
                                // output PIC.jpg is the file preview and upload look for first.
                                string str_pts = Resources.倾斜校正;
                                str_pts=str_pts.Replace("{$_Y}", cYangle+"");
                                str_pts=str_pts.Replace("{$_Z}", cXangle+"");
                                pts.Write(pathScence + AppConfig.PIC+".pts", str_pts);

                                // With both angles zero no correction command is made, so creatPic
                                // skips the second stage for the row.
                                if (cYangle == 0 && cXangle == 0)
                                {
                                    cmd_Gxyz_str_path[i] = "un";
                                }
                                else
                                {
                                    // AppConfig.getGPUExe picks the executable name suffix from
                                    // the GPU check box.
                                    cmd_Gxyz_str_path[i] = AppConfig.PHTH_APP_FILE + "Plugins\\PTStitcherNG\\PTStitcherNG"+AppConfig.getGPUExe(this.checkBoxIsUseGPU.Checked)+".exe -f " + pathScence + AppConfig.PIC + ".pts -o " + pathScence + AppConfig.PIC + ".jpg -c";

                                }
                            }
                            else
                            {
                                dataGridViewScene.Rows[i].Cells["status"].Value = "日志文件丢失";
                                cmd_str[i] = "un";
                                cmd_str_path[i] = "un";
                                cmd_Gxyz_str_path[i] = "un";
                                continue;
                            }


                            // When isUsePtgui is true, the batch tool runs on the temporary .pts.
                            // On 64-bit runs it is wrapped in an mshta VBScript Run call with
                            // window style 0, so it starts hidden. On 32-bit runs it starts
                            // directly, and the hidePtgui thread started below hides its windows.
                            // Otherwise the stitcher plugin writes PICTMP.jpg itself.
                            if (AppConfig.isUsePtgui())
                            {
                                if (AppConfig.is64Bit)
                                {
                                    cmd_str[i] = "mshta vbscript:CreateObject(\"WScript.Shell\").Run(\"" + AppConfig.PHTH_APP_FILE + "Plugins\\PTGui\\ptguiSVR_MAIN.exe -batch -x " + pathScence + AppConfig.PICTMP + ".pts" + "\",0)(window.close)";
                                }
                                else
                                {
                                    cmd_str[i] = AppConfig.PHTH_APP_FILE + "Plugins\\PTGui\\ptguiSVR_MAIN.exe -batch -x " + pathScence + AppConfig.PICTMP + ".pts";
                                }
                            }
                            else
                            {
                                cmd_str[i] = AppConfig.PHTH_APP_FILE + "Plugins\\PTStitcherNG\\PTStitcherNG"+AppConfig.getGPUExe(this.checkBoxIsUseGPU.Checked)+".exe -f " + pathScence + AppConfig.PICTMP + ".pts -o " + pathScence + AppConfig.PICTMP + ".jpg -c";
                            }
                            cmd_str_path[i] = pathScence;
                            dataGridViewScene.Rows[i].Cells["status"].Value = "等待处理.";
                        }
                        else
                        {
                            cmd_str[i] = "un";
                            cmd_str_path[i] = "un";
                            cmd_Gxyz_str_path[i] = "un";
                        }
                    }
                    else
                    {
                        cmd_str[i] = "un";
                        cmd_str_path[i] = "un";
                        cmd_Gxyz_str_path[i] = "un";
                    }
                }
                // With no ticked row, nothing is started and the buttons stay as they were.
                if (checkCount == 0)
                {
                    MessageBox.Show("尚未选择需要拼接的场景");
                    return;
                }

                hideAllBtn();
                btnCancelCreatPic.Show();

                if (!AppConfig.is64Bit)
                {
                    threadHidePtgui = new Thread(hidePtgui);
                    threadHidePtgui.Start();
                }
                // The stitching thread reads checkBoxGxyz and writes the grid through Invoke, and
                // it is a background thread, so closing the app does not wait for it.
                Control.CheckForIllegalCrossThreadCalls = false;

                creatPicThread = new Thread(creatPic);
                creatPicThread.IsBackground = true;
                creatPicThread.Start();
            }
        }


        /// <summary>
        /// Hides every action button during a batch or import; showAllBtn brings them back and also
        /// hides the cancel button.
        /// </summary>
        void hideAllBtn() 
        {
            btnBack.Hide();
            btnMoveFromCamera.Hide();
            btnDelect.Hide();
            btnStart.Hide();
            btnCreatProject.Hide();
            btnUpload.Hide();
        }


        void showAllBtn() 
        {
            btnBack.Show();
            btnMoveFromCamera.Show();
            btnDelect.Show();
            btnStart.Show();
            btnCreatProject.Show();
            btnUpload.Show();
            btnCancelCreatPic.Hide();
        }

        /// <summary>
        /// Ticks or unticks every row of whichever grid is active: the import grid when it is
        /// visible, otherwise the scene grid's "checkBox" column.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked=true;
            if(!checkBoxSelectAll.Checked)
            {
                isChecked=false;
            }

            if (dataGridViewImport.Visible)
            {
                foreach (DataGridViewRow s in dataGridViewImport.Rows)
                {
                    s.Cells[0].Value = isChecked;
                }

            }
            else {
                foreach (DataGridViewRow s in dataGridViewScene.Rows)
                {
                    s.Cells["checkBox"].Value = isChecked;
                }
            }

           
            
        }

        /// <summary>
        /// Handles clicks on scene grid cells, including the buttons, which are told apart by their
        /// cell text: "预览" previews, "删除" deletes, "查看原图像" opens the folder, and "使用PTGUI打开" opens
        /// the temporary .pts in the editor. A header click, or a cell with a null value, throws in
        /// the first try and returns. Combo cells open their dropdown, and text cells enter edit
        /// mode.
        /// </summary>
        private void dataGridViewScene_CellClick(object sender, DataGridViewCellEventArgs e)
        {
             string statusStr = null;
            try {
                statusStr = dataGridViewScene.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

            }catch{
                return;
            }

            try
            {
               

                

                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    if (dataGridViewScene.Columns[e.ColumnIndex] as DataGridViewComboBoxColumn != null)
                    {
                        dataGridViewScene.BeginEdit(false);

                        DataGridViewComboBoxEditingControl comboBox = dataGridViewScene.EditingControl as DataGridViewComboBoxEditingControl;//在这里重新定义出combobox控件，并对该控件做下拉操作
                        if (comboBox != null)
                        {
                            comboBox.DroppedDown = true;
                        }
                    }

                    if (dataGridViewScene.Columns[e.ColumnIndex] as DataGridViewTextBoxColumn != null)
                    {
                        dataGridViewScene.BeginEdit(true);
                    }
                }
            }
            catch {
                return;
            }

           

            string scencename = dataGridViewScene.Rows[e.RowIndex].Cells[1].Value.ToString();
            string pathScence = AppConfig.PHTH_APP_SCENE + dataGridViewScene.Rows[e.RowIndex].Cells["ScenceID"].Value.ToString() + "\\";
            // Preview prefers the tilt-corrected PIC.jpg over the plain stitch PICTMP.jpg.
            if (statusStr == "预览")
            {
                if (!FileHelper.empty(pathScence + AppConfig.PIC+".jpg"))
                {

                    AppConfig.viewPanoV2(pathScence + AppConfig.PIC + ".jpg");
                    return;
                }
                else if(!FileHelper.empty(pathScence + AppConfig.PICTMP + ".jpg"))
                {
                    AppConfig.viewPanoV2(pathScence + AppConfig.PICTMP + ".jpg");
                    return;
                }
                else
                {
                    MessageBox.Show("尚未拼接");
                }
            }
            if (statusStr == "删除")
            {
                if (!(MessageBox.Show("确认删除吗？删除不可恢复。","提示",MessageBoxButtons.OKCancel)==DialogResult.OK))
                {
                    return;
                }

                // Any running batch is cancelled first; the cancel handler returns at once if no
                // batch thread is alive.
                btnCancelCreatPic_Click(null, null);
                FileHelper.del(pathScence + scencename + ".jpg");

                string pathScences = AppConfig.PHTH_APP_SCENE + dataGridViewScene.Rows[e.RowIndex].Cells["ScenceID"].Value + "\\";
                FileHelper.delectDir(pathScences);

                string projectIdPath = AppConfig.PHTH_APP_PROJECT + nowProjectID + "\\" + AppConfig.SCENE_IDINFO;
                string projectId = FileHelper.fileGetContent(projectIdPath);
                if (projectId.Equals("ERROR:读取失败"))
                {
                    MessageBox.Show("删除失败.");
                    return;
                }
                // Only the line ending in SPLIT plus this id is dropped. For id 3, a line ending
                // in SPLIT + "13" is kept, because the character before "3" there is "1", not
                // SPLIT. Lines are rejoined with "\n", and refScence skips any empty ones.
                string[] scenceIdArray = projectId.Split('\n');
                projectId = "";
                foreach (string sId in scenceIdArray)
                {
                    if (!sId.EndsWith(AppConfig.SPLIT + dataGridViewScene.Rows[e.RowIndex].Cells["ScenceID"].Value))
                    {
                        projectId = projectId + sId + "\n";
                    }
                }
                FileHelper.del(projectIdPath);

                FileHelper.filePutContet(projectIdPath, projectId);

                refScence();

            }
            if (statusStr == "查看原图像")
            {
                // Opens Explorer at the scene folder, which holds the copied SV images.
                System.Diagnostics.Process.Start("explorer.exe", pathScence);
            }


            if (statusStr == "使用PTGUI打开")
            {
                string vpath = pathScence + AppConfig.PICTMP + ".pts";
                // If the temporary .pts is missing, it is built here from the row's template in
                // Cells[4], the same way as in btnStart_Click but without the local-file fallback.
                // A missing template stops with "<name>模板不存在" in the status.
                if (FileHelper.empty(vpath))
                {
                    int index = e.RowIndex;
                    string ptsStr = "";
                    string mac = FileHelper.fileGetContent(pathScence + "mac.txt");
                    string isHDR = dataGridViewScene.Rows[index].Cells["HDR"].Value.ToString();
                    if (mac.StartsWith("ERROR")) { mac = "default"; }


                    string templateName = dataGridViewScene.Rows[index].Cells[4].Value.ToString();

                    mac = mac.Replace("\n", "");
                    ptsStr = AppConfig.getPtsStr(templateName,isHDR, mac);
                    if (ptsStr.Equals("ERROR")) {
                        dataGridViewScene.Rows[index].Cells["status"].Value = dataGridViewScene.Rows[index].Cells[4].Value + "模板不存在";
                        return;
                    }

                    pts.Write(pathScence + AppConfig.PICTMP+ ".pts", ptsStr);
                }

                
                // Both the executable and the .pts path are quoted so folders with spaces survive
                // cmd parsing.
                tmpCmd = "\""+AppConfig.PHTH_APP_FILE + "Plugins\\PTGui\\ptguiSVR_MAIN.exe\""+" \""+pathScence + AppConfig.PICTMP + ".pts\"" + "";
                Thread oThread = new Thread(viewPic);
                oThread.IsBackground=true;
                oThread.Start();
            }
        }

        /// <summary>
        /// Runs the editor command in a hidden cmd.exe on a background thread. ReadToEnd blocks
        /// that thread, not the UI, until the shell's output ends.
        /// </summary>
        void viewPic() 
        {
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            p.StandardInput.WriteLine(tmpCmd);
            p.StandardInput.AutoFlush = true;

            p.StandardOutput.ReadToEnd();

            p.Close();
        }

        /// <summary>
        /// Starts a new hidden cmd.exe with all three streams redirected and stores it in p,
        /// replacing the previous one. Every command sent by creatPic ends in "&amp;exit", so each
        /// command needs its own call here.
        /// </summary>
        void creatCmd() 
        {
            p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
        }

        private void creatPic()
        {
            //杀死进程
            Process[] PtguiProcessList = Process.GetProcessesByName("ptguiSVR_MAIN");
            // One running batch process left from before is killed before the batch starts.
            if (PtguiProcessList != null && PtguiProcessList.Length > 0)
            {
                PtguiProcessList[0].Kill();
                Thread.Sleep(100);
            }
creatCmd();
            // Row i of the command arrays matches row i of the scene grid; the Invoke calls are
            // synchronous, so their lambdas read the current value of i.
            for (int i = 0; i < cmd_str.Length; i++)
            {

                string logPath = AppConfig.PHTH_APP_TMP + "cmd.txt";

                DateTime now_t =DateTime.Now;
                now_t = now_t.ToLocalTime();
                // The time and the command of each row, including "un" rows, are written to
                // cmd.txt in the app temp folder.
                FileHelper.filePutContet(logPath, now_t.ToString() + "\r\n" + cmd_str[i] + "\r\n\r\n");

                if (cmd_str[i].Equals("un")) { continue; }
                this.Invoke(new InvokeHandler(() =>
                {


                    dataGridViewScene.Rows[i].Cells["status"].Value = "加载资源.";
                    dataGridViewScene.Rows[i].Cells["status"].Value = "正在处理.";

                }));

                // "&exit" makes the shell end after the command, so reading output to its end and
                // WaitForExit both return once the stitch command finishes.
                p.StandardInput.WriteLine(cmd_str[i] + "&exit");
                p.StandardInput.AutoFlush = true;

                if (!AppConfig.isUsePtgui())
                {
                    int lineCount = 0;
                    StreamReader reader = p.StandardOutput;
                    string line = reader.ReadLine();
                    while (!reader.EndOfStream)
                    {
                        lineCount++;
                        line = reader.ReadLine();

                    }
                }
                else
                {
                    p.StandardOutput.ReadToEnd();
                }

                p.WaitForExit();
                p.Close();

              
              

                // When isUsePtgui is true, the stitch may keep running in a separate batch process
                // after the shell exits. The loop polls once a second: when that process is gone,
                // the row counts as a success. Total CPU under 10% counts as an idle second, and
                // more than 40 in a row, over about 41 seconds, kills it and marks failure. The
                // first NextValue call of a PerformanceCounter returns 0, so the first sample
                // always counts as idle.
                bool isExit = false;
              
                bool isSuccess = false;
                PerformanceCounter CpuWatch = new PerformanceCounter();
                CpuWatch.CategoryName = "Processor";
                CpuWatch.CounterName = "% Processor Time";
                CpuWatch.InstanceName = "_Total";
                

                int idleCount = 0;
                if (!AppConfig.isUsePtgui())
                {
                    isExit = true;
                    isSuccess = true;
                }

                //监测Ptgui子进程
                try
                {
                    while (!isExit)
                    {

                        Process[] PtguiProcessList2 = Process.GetProcessesByName("ptguiSVR_MAIN");
                        if (PtguiProcessList2 == null || PtguiProcessList2.Length == 0)
                        {
                            isSuccess = true; break;
                        }
                        this.Invoke(new InvokeHandler(() =>
                        {
                            dataGridViewScene.Rows[i].Cells["status"].Value = "处理中..";
                        }));

                        try
                        {
                            if (Math.Round(CpuWatch.NextValue(), 2) < 10)//由于当前机子还存在其他进程在运行，所以这个值设置为10，在硬件环境较好的机子上，该值应该设置为30。
                            {
                                idleCount++;
                            }
                            else
                            {
                                idleCount = 0;
                            }
                        }
                        catch (Exception ex)
                        {
                            FileHelper.logE("CpuWatch.NextValue"+ex.ToString() + ".");
                            this.Invoke(new InvokeHandler(() =>
                            {
                                MessageBox.Show("建立性能检测失败,请用管理员方式打开命令提示符\r\n输入lodctr /r 修复系统.");
                            }));
                        }


                        try
                        {
                            Thread.Sleep(1000);
                        }
                        catch { }

                        //兼容小型图片拼接
                        if (idleCount > 40)
                        {
                            PtguiProcessList = Process.GetProcessesByName("ptguiSVR_MAIN");
                            if (PtguiProcessList != null && PtguiProcessList.Length > 0)
                            {
                                PtguiProcessList[0].Kill();
                                Thread.Sleep(100);
                            }
                            isSuccess = false;
                            break;
                        }
                    }
                    // A success with no PICTMP.jpg shows "拼接失败." (stitch failed), a success with
                    // the file shows "处理完毕." (done), and an idle timeout shows "处理失败." (failed).
                    this.Invoke(new InvokeHandler(() =>
                    {
                        if (isSuccess)
                        {
                            if (FileHelper.empty(cmd_str_path[i] + AppConfig.PICTMP + ".jpg"))
                            {
                                dataGridViewScene.Rows[i].Cells["status"].Value = "拼接失败.";
                            }
                            else
                            {
                                dataGridViewScene.Rows[i].Cells["status"].Value = "处理完毕.";
                            }
                        }
                        else
                        {
                            dataGridViewScene.Rows[i].Cells["status"].Value = "处理失败.";
                        }
                    }));
                }
                catch(Exception ex)
                {
                    FileHelper.logE(ex.ToString() + ".");
                  
                }

                creatCmd();

                // The tilt-correction stage runs only when the row has a correction command and
                // checkBoxGxyz is ticked.
                if (cmd_Gxyz_str_path[i].Equals("un")) { continue; }
                if (!checkBoxGxyz.Checked) { continue; }
                this.Invoke(new InvokeHandler(() =>
                {


                    dataGridViewScene.Rows[i].Cells["status"].Value = "加载资源.";
                    dataGridViewScene.Rows[i].Cells["status"].Value = "正在校正.";

                }));

                p.StandardInput.WriteLine(cmd_Gxyz_str_path[i] + "&exit");
                p.StandardInput.AutoFlush = true;
                p.StandardOutput.ReadToEnd();

                p.WaitForExit();
                p.Close();


                isExit = false;

                isSuccess = false;
                CpuWatch = new PerformanceCounter();
                CpuWatch.CategoryName = "Processor";
                CpuWatch.CounterName = "% Processor Time";
                CpuWatch.InstanceName = "_Total";
                idleCount = 0;

                if (!AppConfig.isUsePtgui())
                {
                    isExit = true;
                    isSuccess = true;
                }

                // The same watch as the stitch stage, with looser limits: idle means CPU under
                // 30%, samples come every 500 ms, and more than 30 idle samples, about 15 seconds,
                // mark "校正失败." (correction failed).
                while (!isExit)
                {
                    Process[] PtguiProcessList2 = Process.GetProcessesByName("ptguiSVR_MAIN");
                    if (PtguiProcessList2 == null || PtguiProcessList2.Length == 0)
                    {
                        isSuccess = true; break;
                    }
                    this.Invoke(new InvokeHandler(() =>
                    {
                        dataGridViewScene.Rows[i].Cells["status"].Value = "校正中..";
                    }));

                    if (Math.Round(CpuWatch.NextValue(), 2) < 30)
                    {
                        idleCount++;
                    }
                    else
                    {
                        idleCount = 0;
                    }

                    System.Threading.Thread.Sleep(500);
                    if (idleCount > 30)
                    {
                        PtguiProcessList = Process.GetProcessesByName("ptguiSVR_MAIN");
                        if (PtguiProcessList != null && PtguiProcessList.Length > 0)
                        {
                            PtguiProcessList[0].Kill();
                            Thread.Sleep(100);
                        }
                        isSuccess = false;
                        break;
                    }
                }

                this.Invoke(new InvokeHandler(() =>
                {
                    if (isSuccess)
                    {
                        dataGridViewScene.Rows[i].Cells["status"].Value = "处理完毕.";
                    }
                    else
                    {
                        dataGridViewScene.Rows[i].Cells["status"].Value = "校正失败.";
                    }
                }));
                creatCmd();
            }
            // After the last row, the window-hiding thread is stopped and the buttons are restored
            // on the UI thread.
            if (threadHidePtgui != null)
            {
                threadHidePtgui.Abort();
                threadHidePtgui = null;
            }
            this.Invoke(new InvokeHandler(() =>
            {

                showAllBtn();



            }));
        }

        /// <summary>
        /// Endless loop, every 50 ms: it walks all top-level windows with FindWindowEx and hides
        /// each one owned by the first process named "ptgui". Exceptions are swallowed so the loop
        /// keeps going; only Thread.Abort ends it.
        /// </summary>
        void hidePtgui() 
        {
            while (true)
            {
                try
                {
                    Process[] PtguiProcessList = Process.GetProcessesByName("ptgui");
                    if (PtguiProcessList != null && PtguiProcessList.Length > 0)
                    {
                        ShowWindow(PtguiProcessList[0].Handle, 0);
                        IntPtr hWnd = FindWindowEx(IntPtr.Zero, IntPtr.Zero, null, null);
                        while (hWnd.ToInt32() != 0)
                        {
                            long processId = 0;
                            GetWindowThreadProcessId(hWnd, ref processId);
                            if (processId == PtguiProcessList[0].Id)
                            {

                                ShowWindow(hWnd, 0);   //1 显示窗体 0 隐藏窗体
                            }
                            hWnd = FindWindowEx(IntPtr.Zero, hWnd, null, null);
                        }
                    }
                    System.Threading.Thread.Sleep(50);
                }
                catch { }
                
            }

        }


         /// <summary>
         /// Walks the top-level windows with the same FindWindowEx loop as hidePtgui, for the first
         /// process named "ptgui".
         /// </summary>
         void showPtgui() 
        {
            Process[] PtguiProcessList = Process.GetProcessesByName("ptgui");
            if (PtguiProcessList != null && PtguiProcessList.Length > 0)
            {
                ShowWindow(PtguiProcessList[0].Handle, 1);
                IntPtr hWnd = FindWindowEx(IntPtr.Zero, IntPtr.Zero, null, null);
                while (hWnd.ToInt32() != 0)
                {
                    long processId = 0;
                    GetWindowThreadProcessId(hWnd, ref processId);
                    if (processId == PtguiProcessList[0].Id)
                    {

                        ShowWindow(hWnd, 0);   //1 显示窗体 0 隐藏窗体
                    }
                    hWnd = FindWindowEx(IntPtr.Zero, hWnd, null, null);
                }
            }
        }


        //视景上传:
        private void btnUpload_Click(object sender, EventArgs e)
        {
            // V2Upload.Check gates the whole upload. A first pass counts the ticked rows to size
            // the arrays, and a second pass fills them. Each scene uploads PIC.jpg if present,
            // otherwise PICTMP.jpg; if any ticked scene has neither, the upload is abandoned with
            // a message naming it.
            if ( !V2Upload.Check()) { return; }
            int upNum = 0;
            for (int i = 0; i < dataGridViewScene.Rows.Count; i++)
            {
                if (dataGridViewScene.Rows[i].Cells[0].Value != null)
                {
                    if ((bool)dataGridViewScene.Rows[i].Cells[0].Value)
                    {
                        upNum++;
                    }
                }
            }
            if (upNum < 1)
            {
                MessageBox.Show("请选择需要上传的场景");
                return;
            }
            string[] upFileList = new string[upNum];
            string[] upNameList = new string[upNum];
            upNum = 0;
            for (int i = 0; i < dataGridViewScene.Rows.Count; i++)
            {
                if (dataGridViewScene.Rows[i].Cells[0].Value != null)
                {
                    string pathScence = AppConfig.PHTH_APP_SCENE + dataGridViewScene.Rows[i].Cells["ScenceID"].Value + "\\";
                    if ((bool)dataGridViewScene.Rows[i].Cells[0].Value)
                    {
                        upFileList[upNum] = pathScence + AppConfig.PIC + ".jpg";
                        if (FileHelper.empty(upFileList[upNum]))
                        {
                            upFileList[upNum] = pathScence + AppConfig.PICTMP + ".jpg";
                        if (FileHelper.empty(upFileList[upNum]))
                            {
                                MessageBox.Show("场景[" + dataGridViewScene.Rows[i].Cells[1].Value + "]尚未拼接");
                                return;
                            }
                        }

                        // The uploaded file name is the scene's display name plus ".jpg", not the
                        // file name on disk.
                        upNameList[upNum] = dataGridViewScene.Rows[i].Cells[1].Value + ".jpg";
                        upNum++;
                    }
                }
            }


            // The static upload form is created once and shown again on later clicks. When it is
            // busy, the new list is refused and the running job keeps its lists.
            if (formUpload == null)
            {
                formUpload = new FormUpload(mainfrm);
            }
            formUpload.Hide();
            formUpload.Show();


            if (formUpload.isUploading)
            {
                MessageBox.Show("任务正在上传中.");
                return;
            }
                formUpload.nowIndex = 0;
                formUpload.listForName = upNameList;
                formUpload.listForPath = upFileList;

                formUpload.refForm();
                formUpload.refList();
        }
 

        private void FromMain_Activated(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Shows every action button and hides the cancel button.
        /// </summary>
        void dnew() {
            showAllBtn();
       }
        /// <summary>
        /// An empty DataError handler stops the grid from showing its default error dialog, for
        /// example when a template cell value is not among the combo items.
        /// </summary>
        private void dataGridViewScene_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        #endregion

        #region 摄像机传卡导出部分

        /// <summary>
        /// The import runs on a background thread so the UI stays responsive while files are
        /// copied.
        /// </summary>
        private void btnImportStart_Click(object sender, EventArgs e)
        {
            Thread.Sleep(10);
            Control.CheckForIllegalCrossThreadCalls = false;

            Thread oThread = new Thread(startImportScence);
            oThread.IsBackground = true;
            oThread.Start();
            

        }
        /// <summary>
        /// Imports each ticked row of the import grid. Column 5 gives the index into listName,
        /// listTime and listLog. Every non-HDR row gets a new numbered scene folder with a name
        /// file, time, mac.txt, copied images and img.log, plus one line in the project's index.
        /// After each scene its block is removed from the card log, and at the end the card data is
        /// moved to the backup.
        /// </summary>
        void startImportScence()
        {
            bool noneTicked = false;
            this.Invoke(new InvokeHandler(() =>
            {
                int checkCount = 0;
                for (int i = 0; i < dataGridViewImport.Rows.Count; i++)
                {
                    if (dataGridViewImport.Rows[i].Cells[0].Value != null)
                    {
                        if ((bool)dataGridViewImport.Rows[i].Cells[0].Value)
                        {
                            checkCount++;
                        }
                    }
                }
                if (checkCount < 1)
                {
                    MessageBox.Show("请选择需要导入的场景");
                    noneTicked = true;
                    return;
                }
                hideBtnImport();
            }));
            // The return above leaves only the delegate: nothing ticked, nothing to import
            if (noneTicked) return;

            int ScenceID = 0;
            // progressBar1 is set from this background thread; that works because
            // CheckForIllegalCrossThreadCalls was switched off earlier.
            progressBar1.Value = 0;
            progressBar1.Minimum = 0;
            progressBar1.Maximum = dataGridViewImport.Rows.Count;
            progressBar1.Show();




            bool isHDRScene = false;
            bool isFirstBracket=false;
            int HDRNum = 0;
            int HDRScence = 0;
            for (int i = 0; i < progressBar1.Maximum; i++)
            {
                if (dataGridViewImport.Rows[i].Cells[0].Value != null)
                {
                    if ((bool)dataGridViewImport.Rows[i].Cells[0].Value)
                    {
                        //获取索引信息
                        int viewIndex=0;
                        try
                        {viewIndex=int.Parse(dataGridViewImport.Rows[i].Cells[5].Value.ToString());
                        }catch{continue;}
                        string firestSceneName = listName[viewIndex];
                        // HDR brackets are recognised by the name's ending. "Hall_0_HDR",
                        // "Hall_1_HDR" and "Hall_2_HDR" form one scene named "Hall", and their
                        // images are copied as SV<lens>_0_HDR.jpg, _1_ and _2_. Only bracket 0
                        // creates the folder. Brackets 1 and 2 copy into the folder from the
                        // latest bracket 0, so bracket 0 must come first among the rows.
                        if (firestSceneName.EndsWith("0_HDR") || firestSceneName.EndsWith("1_HDR") || firestSceneName.EndsWith("2_HDR"))//HDR拍摄
                        {
                            isHDRScene = true;
                            if (firestSceneName.EndsWith("0_HDR"))
                            {
                                HDRNum = 0;
                                isFirstBracket = true;
                            }
                            else if (firestSceneName.EndsWith("1_HDR"))
                            {
                                HDRNum = 1;
                                isFirstBracket = false;
                            }
                            else if (firestSceneName.EndsWith("2_HDR"))
                            {
                                HDRNum = 2;
                                isFirstBracket = false;
                            }

                        }
                        else
                        {
                            isFirstBracket=false;
                            isHDRScene = false;
                            HDRNum = 0;
                            HDRScence=0;
                        }

                        if (isHDRScene)
                        {
                            firestSceneName = firestSceneName.Replace("_0_HDR", "");
                            firestSceneName = firestSceneName.Replace("_1_HDR", "");
                            firestSceneName = firestSceneName.Replace("_2_HDR", "");

                            if (HDRNum == 0)
                            {
                                int scenceNum = NoSql.getInt(AppConfig.NoSQL_KEY_NAME_SCENE_NUM, 0);
                                HDRScence = creatPathAddone(AppConfig.PHTH_APP_SCENE, scenceNum);
                                // A zero id, or a folder that does not exist after creation, ends
                                // the import with a message.
                                if (FileHelper.empty(AppConfig.PHTH_APP_SCENE + HDRScence + "\\") || HDRScence == 0)
                                {
                                    MessageBox.Show("项目创建失败,软件可能没有权限操作您的文件");
                                    return;
                                }

                                FileHelper.filePutContet(AppConfig.PHTH_APP_PROJECT + nowProjectName + "\\" + AppConfig.SCENE_IDINFO, firestSceneName + AppConfig.SPLIT + HDRScence + "\n");
                                FileHelper.filePutContet(AppConfig.PHTH_APP_SCENE + HDRScence + "\\" + AppConfig.NAME_PROJECT, firestSceneName);//场景名称

                                // The stored counter is one less than the new id; the next
                                // creatPathAddone call starts by adding one to it.
                                NoSql.putInt(AppConfig.NoSQL_KEY_NAME_SCENE_NUM, HDRScence - 1);

                                //重组外部时间信息
                                FileHelper.filePutContet(AppConfig.PHTH_APP_SCENE + HDRScence + "\\" + AppConfig.CREAT_TIME, listTime[viewIndex]);
                                FileHelper.filePutContet(AppConfig.PHTH_APP_SCENE + HDRScence + "\\" + AppConfig.HDR, "HDR");
                            }

                            string logStrPath = listLog[viewIndex];
                            string[] dataArrayPath = logStrPath.Split('\n');
                            foreach (string item in dataArrayPath)
                            {
                                if (item.StartsWith("SW"))
                                {
                                    string[] coordinateTmp = item.Split(' ');
                                    MoveScenceToFile(coordinateTmp[0], firestSceneName, HDRScence, coordinateTmp[3],HDRNum);
                                }
                            }

                            //写原始日志文件img.log
                            FileHelper.filePutContet(AppConfig.PHTH_APP_SCENE + HDRScence + "\\img.log", listLog[viewIndex]);
                            delLogStr(listLog[viewIndex]);
                        }
                        else
                        {
                            int scenceNum = NoSql.getInt(AppConfig.NoSQL_KEY_NAME_SCENE_NUM, 0);
                            ScenceID = creatPathAddone(AppConfig.PHTH_APP_SCENE, scenceNum);
                            if (FileHelper.empty(AppConfig.PHTH_APP_SCENE + ScenceID + "\\"))
                            {
                                MessageBox.Show("项目创建失败,软件可能没有权限操作您的文件");
                                return;
                            }
                            FileHelper.filePutContet(AppConfig.PHTH_APP_PROJECT + nowProjectName + "\\" + AppConfig.SCENE_IDINFO, firestSceneName + AppConfig.SPLIT + ScenceID + "\n");
                            FileHelper.filePutContet(AppConfig.PHTH_APP_SCENE + ScenceID + "\\" + AppConfig.NAME_PROJECT, firestSceneName);
                            NoSql.putInt(AppConfig.NoSQL_KEY_NAME_SCENE_NUM, ScenceID - 1);
                            //保存mac文件
                          
                                if (SDcardDisk != null)
                                {
                                    // The mac address is read from the source drive and is saved
                                    // only when the result does not contain "ERROR:".
                                    string mac = AppConfig.getMacFromDisk(SDcardDisk);
                                    if (!mac.Contains("ERROR:"))
                                    {
                                        FileHelper.filePutContet(AppConfig.PHTH_APP_SCENE + ScenceID + "\\" + "mac.txt", mac);
                                    }
                                }
                          

                            //重组外部时间信息
                            FileHelper.filePutContet(AppConfig.PHTH_APP_SCENE + ScenceID + "\\" + AppConfig.CREAT_TIME, listTime[viewIndex]);

                            string logStr = listLog[viewIndex];
                            string[] dataArray = logStr.Split('\n');

                            foreach (string item in dataArray)
                            {
                                if (item.StartsWith("SW"))
                                {
                                    string[] coordinate = item.Split(' ');
                                    MoveScenceToFile(coordinate[0], firestSceneName, ScenceID, coordinate[3]);
                                }
                            }

                            //写原始日志文件img.log
                            FileHelper.filePutContet(AppConfig.PHTH_APP_SCENE + ScenceID + "\\img.log", listLog[viewIndex]);
                            delLogStr(listLog[viewIndex]);

                        }
                    }

                    

                    this.Invoke(new InvokeHandler(() =>
                    {
                        progressBar1.Value = i;

                    }));
                }
            }
            // For a live card, the camera info file is deleted once all rows are done; backup
            // sources are left untouched.
            if (!foldPath.Contains("_bak"))
            {
                try
                {
                    string cameliInfo = AppConfig.PHTH_CAMERA_DISK + AppConfig.PHTH_CAMERA_INFO;
                    FileHelper.del(cameliInfo);
                }
                catch { }
            }

            // For a live card, DCIM is moved into the backup folder made by startBak. On failure,
            // the message gives both paths so the copy can be done by hand.
            if (foldPath.Length == 1)
            {
                try
                {
                    System.IO.Directory.Move(foldPath + ":\\DCIM\\", pathBak + "DCIM\\");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString() + "\r\n\r\n创建备份点失败,请手动复制\r\n" + foldPath + ":\\DCIM\\\r\n到\r\n" + pathBak + "\r\n 创建备份点");
                }
            }

            // Hides the progress bar and the import grid, reloads the scene grid, and restores the
            // buttons.
            this.Invoke(new InvokeHandler(() =>
            {
                progressBar1.Hide();

                dataGridViewImport.Hide();
                refScence();
                showAllBtn();
            }));
    
        }


        /// <summary>
        /// Removes one imported block from the card's camera log so it is not offered again. Backup
        /// sources return untouched. The log is re-read, the block text is cut out, and the file is
        /// deleted. It is rewritten only when more than 30 characters remain, so a leftover such as
        /// a bare "1111111111\n" (11 characters) is not written back.
        /// </summary>
        void delLogStr(String str) 
        {
            if (foldPath.Contains("_bak"))
            {
                return;
            }


            string cameliInfo = AppConfig.PHTH_CAMERA_DISK + AppConfig.PHTH_CAMERA_INFO;
            String logLineStr = AppConfig.getCameraLog();
            logLineStr = logLineStr.Replace(str, "");
            FileHelper.del(cameliInfo);
            if (logLineStr.Length > 30)
            {
                FileHelper.filePutContet(cameliInfo, logLineStr);
            }
        }


        /// <summary>
        /// Drops rows whose info text is longer than 3 characters, which is what "场景不完整" (5) is and
        /// "完整" (2) is not. Each dropped scene's block is also removed from the card log.
        /// Exceptions for single rows are swallowed.
        /// </summary>
        private void btnImportClean_Click(object sender, EventArgs e)
        {
            int jian = 0;
            for (int i = 0; i < dataGridViewImport.Rows.Count; i++)
            {
                if (dataGridViewImport.Rows[i].Cells[4].Value.ToString().Length > 3)
                {
                    try
                    {
                        int viewIndex = int.Parse(dataGridViewImport.Rows[i].Cells[5].Value.ToString());
                        delLogStr(listLog[viewIndex]);
                        dataGridViewImport.Rows.RemoveAt(viewIndex-jian);
                        jian++;
                    }
                    catch { }
                }
            }
            listInfo.Remove("场景不完整");
        }

        /// <summary>
        /// Leaves the import without copying anything: the import grid and its buttons are hidden
        /// and the main buttons come back.
        /// </summary>
        private void btnImportCancel_Click(object sender, EventArgs e)
        {
            hideBtnImport();
            showAllBtn();
            dataGridViewImport.Hide();
        }


        void hideBtnImport() 
        {
            btnImportCancel.Hide();
            btnImportClean.Hide();
            btnImportStart.Hide();


        }
        void showBtnImport() 
        {
            btnImportCancel.Show();
            btnImportClean.Show();
            btnImportStart.Show();
        }


        #endregion

        /// <summary>
        /// Clears AppConfig.isOpenCamearForm and passes that value to the main form's
        /// showOrHideCameraForm.
        /// </summary>
        private void c_Button1_Click(object sender, EventArgs e)
        {
            AppConfig.isOpenCamearForm = false;
            mainfrm.showOrHideCameraForm(AppConfig.isOpenCamearForm);
        }

        /// <summary>
        /// Does nothing unless the batch thread is alive. It aborts the thread, stops the
        /// window-hiding thread, and kills the first process named by AppConfig.getPTName, looking
        /// it up twice. Rows whose status cell, Cells[5], shows running, waiting or a percentage
        /// are marked "已取消." (cancelled).
        /// </summary>
        private void btnCancelCreatPic_Click(object sender, EventArgs e)
        {
            if (creatPicThread == null || (!creatPicThread.IsAlive)) { return; }
            creatPicThread.Abort();
            // The batch no longer reaches its own end, where hidePtgui is stopped
            if (threadHidePtgui != null)
            {
                threadHidePtgui.Abort();
                threadHidePtgui = null;
            }



            Process[] PtguiProcessList = Process.GetProcessesByName(AppConfig.getPTName());
            if (PtguiProcessList != null || PtguiProcessList.Length > 0)
            {
                try
                {
                    PtguiProcessList[0].Kill();
                }
                catch { }
            }

            Process[] PtguiProcessList2 = Process.GetProcessesByName(AppConfig.getPTName());
            if (PtguiProcessList2 != null || PtguiProcessList2.Length > 0)
            {
                try
                {
                    PtguiProcessList2[0].Kill();
                }
                catch { }
            }
              
            for (int i = 0; i < dataGridViewScene.RowCount; i++)
            {
                    if (!(dataGridViewScene.Rows[i].Cells[5].Value.ToString() == "处理中.."
                        || dataGridViewScene.Rows[i].Cells[5].Value.ToString() == "正在处理."
                        || dataGridViewScene.Rows[i].Cells[5].Value.ToString() == "等待处理."
                        ||dataGridViewScene.Rows[i].Cells[5].Value.ToString().Contains("%")
                        ))
                    continue; 
                    dataGridViewScene.Rows[i].Cells[5].Value = "已取消.";
               
            }
            showAllBtn();
        }

        /// <summary>
        /// Colours odd-index rows (1, 3, 5, ...) WhiteSmoke; even rows keep their default colour.
        /// </summary>
        void changeDataGrideViewLineBack(DataGridView dv) {
            for (int i = 0; i < dv.Rows.Count; i++)
            {
                if (i % 2 == 1)
                {
                    dv.Rows[i].DefaultCellStyle.BackColor = Color.WhiteSmoke;
                }
            }

        }

        #region 项目列表，场景列表 编辑状态

        /// <summary>
        /// Column of the last single click on the project grid when it is a text column;
        /// isDobuleClick reads it after 300 ms, and a double-click clears it first.
        /// </summary>
        DataGridViewTextBoxColumn lastTextbox;

        /// <summary>
        /// A single click is treated as a rename request only if no double-click follows within the
        /// delay run by isDobuleClick.
        /// </summary>
        private void dataGridViewProject_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            lastTextbox = dataGridViewProject.Columns[e.ColumnIndex] as DataGridViewTextBoxColumn;
            Control.CheckForIllegalCrossThreadCalls = false;
            Thread oThread = new Thread(isDobuleClick);
            oThread.IsBackground = true;
            oThread.Start();
            
        }

        /// <summary>
        /// After 300 ms, on the UI thread, editing starts only if the double-click handler has not
        /// cleared lastTextbox. isChangeValue is then set so the next value change is saved as a
        /// rename.
        /// </summary>
        void isDobuleClick() 
        {
            System.Threading.Thread.Sleep(300);
            this.Invoke(new MethodInvoker(() =>
            {
                if(lastTextbox != null)
                {
                    try {
                        dataGridViewProject.BeginEdit(true);  

                    }catch{
                        return;
                    }
                    lastTextbox = null;
                    isChangeValue = true;
                    
                }
            }));

            
        }

        /// <summary>
        /// One-shot flag: it is cleared before the handler writes the cleaned name back into the
        /// cell. That write raises CellValueChanged again, and the cleared flag stops a second
        /// save.
        /// </summary>
        private bool isChangeValue = false;

        /// <summary>
        /// Saves a project rename: the text is trimmed, line breaks are removed, the cleaned text
        /// is put back in the cell, and the project's name file is rewritten.
        /// </summary>
        private void dataGridViewProject_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

            if (isChangeValue)
            {
                try
                {
                    isChangeValue = false;
                    string projectName = dataGridViewProject.Rows[e.RowIndex].Cells["name"].Value.ToString().Trim();
                    projectName = projectName.Replace("\r\n", "");
                    projectName = projectName.Replace("\n", "");
                    
                    dataGridViewProject.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = projectName;
                    string projectId = dataGridViewProject.Rows[e.RowIndex].Cells["id"].Value.ToString();
                    string nameItem = AppConfig.PHTH_APP_PROJECT + projectId + "\\" + AppConfig.NAME_PROJECT;
                    FileHelper.del(nameItem);
                    FileHelper.filePutContet(nameItem, projectName);
                }
                catch
                {
                    isChangeValue = false;
                }
            }

        }

        /// <summary>
        /// Set by any click in a text column of the scene grid; the next CellValueChanged saves the
        /// row's name.
        /// </summary>
        private bool isChangeScenceValue = false;

        /// <summary>
        /// Text columns enter edit mode on the first click; combo columns begin editing and open
        /// their dropdown at once.
        /// </summary>
        private void dataGridViewScene_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewTextBoxColumn dgvtbc = dataGridViewScene.Columns[e.ColumnIndex] as DataGridViewTextBoxColumn;
            if (dgvtbc != null)
            {
                dataGridViewScene.BeginEdit(true);
                isChangeScenceValue = true;
            }


            DataGridViewComboBoxColumn dgvcbc = dataGridViewScene.Columns[e.ColumnIndex] as DataGridViewComboBoxColumn;
            if (dgvcbc != null)
            {
                dataGridViewScene.BeginEdit(false);

                DataGridViewComboBoxEditingControl comboBox = dataGridViewScene.EditingControl as DataGridViewComboBoxEditingControl;//在这里重新定义出combobox控件，并对该控件做下拉操作
                if (comboBox != null)
                {
                    comboBox.DroppedDown = true;
                }
            }
        }

        /// <summary>
        /// Whatever cell changed, it is the row's project_filename cell that is cleaned and written
        /// to the scene's name file. A write failure shows a message suggesting antivirus
        /// interference.
        /// </summary>
        private void dataGridViewScene_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

            if (isChangeScenceValue)
            {
                try
                {
                    isChangeScenceValue = false;
                    if (    e.RowIndex < 0) { 
                        return;
                    }

                    string scenceName="";
                    try
                    {
                        scenceName = dataGridViewScene.Rows[e.RowIndex].Cells["project_filename"].Value.ToString().Trim();
                    }catch{
                        return;
                    }
                    scenceName = scenceName.Replace("\r\n", "");
                    scenceName = scenceName.Replace("\n", "");
                    dataGridViewScene.Rows[e.RowIndex].Cells["project_filename"].Value = scenceName;
                    string scenceId = dataGridViewScene.Rows[e.RowIndex].Cells["ScenceID"].Value.ToString();
                    string nameItem = AppConfig.PHTH_APP_SCENE + scenceId + "\\" + AppConfig.NAME_PROJECT;
                    FileHelper.del(nameItem);
                    FileHelper.filePutContet(nameItem, scenceName);
                    isChangeScenceValue = false;

                }
                catch
                {
                    MessageBox.Show("修改失败,可能修改操作被杀毒软件拦截,请添加信任.");
                }

            }
        }
        FormHelp helpFrm;

        /// <summary>
        /// When isUsePtgui is true, the FormHelp window is shown; otherwise the GIF help window is.
        /// Each window is created on first use and reused afterwards.
        /// </summary>
        private void c_ButtonHelp_Click(object sender, EventArgs e)
        {

            if (AppConfig.isUsePtgui())
            {
                if (helpFrm == null)
                {
                    helpFrm = new FormHelp();
                }
                helpFrm.Show();
            }
            else
            {
                if (helpGifFrm == null) { helpGifFrm = new FormHelpGif(helpFrm); }
                helpGifFrm.Show();
            }
           
        }
        FormHelpGif helpGifFrm;
        /// <summary>
        /// The grid reuses its editing combo box, so the handler is removed before it is added
        /// again; this keeps it attached exactly once.
        /// </summary>
        private void dataGridViewScene_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {

            if (dataGridViewScene.CurrentCell.OwningColumn.Name == "template")
            {
                
                ((ComboBox)e.Control).SelectedIndexChanged -= new EventHandler(ComboBox_SelectedIndexChanged);//首先去掉事件，在重新绑定  
                ((ComboBox)e.Control).SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Choosing "添加模版..." keeps the cell's previous template, puts that text back in the box,
        /// and opens the template help window; any other choice is stored in the current row's
        /// template cell.
        /// </summary>
        void ComboBox_SelectedIndexChanged(object send, EventArgs e)
        {
            string str = ((ComboBox)send).Text.ToString();

            if (str != "添加模版...")
            {
                dataGridViewScene.CurrentRow.Cells["template"].Value = ((ComboBox)send).Text;
            }
            else 
            {
                dataGridViewScene.CurrentRow.Cells["template"].Value = dataGridViewScene.CurrentRow.Cells["template"].Value;
                ((ComboBox)send).Text = dataGridViewScene.CurrentRow.Cells["template"].Value.ToString();
                addTemplates();
            }
        }

        /// <summary>
        /// A new template help window is opened, non-modal, on every request.
        /// </summary>
        void addTemplates() 
        {
            FormHelpGifTemplates fFrm = new FormHelpGifTemplates();
            fFrm.Show();
        }


        #endregion

        /// <summary>
        /// Parameterless delegate used to wrap the lambdas passed to Control.Invoke.
        /// </summary>
        delegate void InvokeHandler();

    }

    
}
