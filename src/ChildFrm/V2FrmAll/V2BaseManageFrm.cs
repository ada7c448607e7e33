/*
 * Manages folders of panorama scenes of one media type, picture or video, in two views: a root
 * list of folders in listViewFile, and a paged grid of svUserControl cards in
 * flowLayoutPanel_fileView for the opened folder. Opening a folder stores it in Current, switches
 * the view and starts a background loader. The loader counts and pages scenes from V2List or from
 * a CameraDisk scan, adds cards on the UI thread through Invoke and queues them in listShowThumb
 * for threadShowThumb to draw. isShowDataing is the flag the loader and that consumer share.
 * stopShowDataThread must run before a new loader starts. Batch actions on checked cards stitch,
 * upload, delete, move or import scenes, and most of them reload the page through OnPageClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using calvaLio.AlertFrm;
using calvaLio.Contrals;
using calvaLio.Model;
using calvaLio.Model.SocketLib;
using System.Diagnostics;
using calvaLio.Properties;
using log4net;
using calvaLio.VR;
using calvaLio.ChildFrm.V2FrmAll;
using calvaLio.ChildFrm.V2BaseFrm;

namespace calvaLio.ChildFrm.V2FrmAll
{
    /// <summary>
    /// Form for one media type. Through IV2ExtraMethod, ModifySuccessMethod lets other code ask the
    /// form to redraw one scene's thumbnail.
    /// </summary>
    public class V2BaseManageFrm : Form, SocketServer.Handler, calvaLio.ChildFrm.V2BaseFrm.V2CommParameter.IV2ExtraMethod
    {
        private string template_str = "标准拼接";

        /// <summary>
        /// Parameterless delegate types wrapped around anonymous methods and passed to Invoke, so
        /// worker threads can run UI code on the form's thread.
        /// </summary>
        private delegate void InvokeHandler();
        private delegate void InvokeHandlerDisplayPreview();
        private delegate void InvokeHandlerReflashUserUI();

        public V2CommParameter.IV2ExtraMethod v2ExtraMethod;

        #region init

        /// <summary>
        /// Current page loader: ThreadShow, ThreadShowBackup or ShowSceneUnderFolder. Batch actions
        /// check IsAlive and refuse to run while it is loading.
        /// </summary>
        private Thread threadShowData { get; set; }
        /// <summary>
        /// Thumbnail consumer running threadShowThumb, started by each loader and aborted by
        /// stopShowDataThread.
        /// </summary>
        private Thread threadThumb { get; set; }
        private Thread cleanThrad { get; set; }
        /// <summary>
        /// Used only in stopShowDataThread, where it is aborted and cleared when alive.
        /// </summary>
        private Thread threadDetectUnclassFile { get; set; }
        /// <summary>
        /// Aborted in clean when it is still alive.
        /// </summary>
        public Thread Commt { get; set; }
        /// <summary>
        /// Holds the page of scenes fetched by ShowSceneUnderFolder, limited to the current page
        /// index and page size.
        /// </summary>
        public List<V2Scene> DicSence { get; set; }
        /// <summary>
        /// Folder item opened by double-click. Text is compared with the default folder names and
        /// Name with folder IDs. OnPageClick, LeaveRootDirUpdate and the batch actions read it, so
        /// a folder must have been opened before they run.
        /// </summary>
        private ListViewItem Current { get; set; }
        /// <summary>
        /// Built in the typed constructor and later used in c_Button2_Click to hold a scene's view
        /// while V2List is called.
        /// </summary>
        private svUserControl GlobalTempSvUserCtrl { get; set; }
        /// <summary>
        /// Socket client. Its Client list is read in OnStartToSend.
        /// </summary>
        public V2DialogCommSocket editCommt { get; set; }        //socket client
        private SocketServer editCommtServer { get; set; }
        private SocketServer.Handler editCommtServerHandler { get; set; }

        /// <summary>
        /// Camera scenes. cam.scan() fills sceneList when a default camera folder is opened, and
        /// ThreadShow pages through it.
        /// </summary>
        private CameraDisk cam = new CameraDisk();
        /// <summary>
        /// Never scanned here. clean disposes its scene views like the other disks.
        /// </summary>
        private CameraDisk localCameraFile = new CameraDisk();
        /// <summary>
        /// Backup camera scenes, filled by scanBak() and paged by ThreadShowBackup. add2Progressbar
        /// also reads its IsWifi.
        /// </summary>
        private CameraDisk backupCameraFile = new CameraDisk();
        /// <summary>
        /// Queue of cards waiting for showThumb. Loaders append on the UI thread and
        /// threadShowThumb removes from the head, both under lock on the list.
        /// </summary>
        private List<svUserControl> listShowThumb = new List<svUserControl>();
        /// <summary>
        /// Cards whose thumbnail has been drawn. clean detaches their scene and disposes image and
        /// control, then empties the list.
        /// </summary>
        private List<svUserControl> listShowThumbGC = new List<svUserControl>();
        /// <summary>
        /// True while a loader is still producing cards. It keeps threadShowThumb waiting on an
        /// empty queue instead of exiting.
        /// </summary>
        private bool isShowDataing { get; set; }
        /// <summary>
        /// Gates root-only actions: the new folder prompt, folder delete and opening a folder by
        /// double-click. loadData sets it true.
        /// </summary>
        private bool isRoot { get; set; }
        /// <summary>
        /// picture is 1, so video takes the next value, 2.
        /// </summary>
        public enum FileType { picture = 1, video };
        /// <summary>
        /// Defaults to picture, so the parameterless constructor gives a picture manager.
        /// </summary>
        private FileType InputFileType = FileType.picture;
        private int pageSize { get; set; }
        #endregion

        #region ui object


        private Panel panelManage;
        private V2ButtonControl btnV2Delete;
        private V2ButtonControl btnV2NewFolder;
        private DoubleBufferListView listViewFile;
        private Panel panelManyOpt;
        private CheckBox checkBoxCheckALL;
        private V2ButtonControl btnStitchMany;
        private V2ButtonControl btnUploadMany;
        private V2ButtonControl btnDelMany;
        private FlowLayoutPanel flowLayoutPanel_fileView;
        private V2ButtonControl BtnMovePano;
        private ImageList imageListPhoto;
        private V2ButtonControl BtnReturnBack;
        private V2ButtonControl c_Button1;
        private CheckBox checkBoxOld;
        private V2ButtonControl c_ButtonImport;
        private ToolTip toolTipUsage;
        private Panel panelPageContainer;
        private Panel panel2;
        private Panel panel1;
        private Panel panel3;
        private Panel panel4;
        private Panel panel5;
        private CheckBox checkBoxGyroscope;
        private PagerControl pagerControlMain;
        private Button button1;
        #endregion

        /// <summary>
        /// Runs only the designer setup. It leaves GlobalTempSvUserCtrl null and does not hook the
        /// pager's page change event.
        /// </summary>
        public V2BaseManageFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Maps InputFileType to the type string used as the key for V2List queries and compared
        /// with V2Scene.type: picture gives "图片", anything else "视频".
        /// </summary>
        public string getInputFileType()
        {
            if (InputFileType == FileType.picture)
                return "图片";
            else
                return "视频";
        }


        #region construct function

        /// <summary>
        /// InitializeComponent must run first, because the svUserControl needs
        /// flowLayoutPanel_fileView and regEvent needs pagerControlMain to exist.
        /// </summary>
        public V2BaseManageFrm(FileType InputFileType)
        {
            InitializeComponent();
            this.InputFileType = InputFileType;
            GlobalTempSvUserCtrl = new svUserControl(flowLayoutPanel_fileView, getInputFileType(), new EventHandler(OnSenceDelete));
            regEvent(new EventHandler(OnPageClick));
        }

        /// <summary>
        /// Passed to every card as its delete callback. Any deletion reloads the current page so
        /// the count and paging stay correct.
        /// </summary>
        private void OnSenceDelete(object sender, EventArgs e)
        {
            OnPageClick(null, null);

        }

        #endregion

        #region forminit

        /// <summary>
        /// The optical flow checkbox starts from AppConfig.IsSelectCpu, and the folder import
        /// button1 is shown only in beta builds.
        /// </summary>
        private void V2BaseManageFrm_Load(object sender, EventArgs e)
        {
            checkBoxOld.Checked = AppConfig.IsSelectCpu;

            button1.Visible = AppConfig.IsBeta;

            // Without a window handle Invoke cannot run, so the root view and folder list are only
            // built once the handle exists.
            if (IsHandleCreated)
            {
                Invoke(new InvokeHandlerReflashUserUI(delegate ()
                {
                    ReturnRootDirUpdate();
                    loadData();
                }));
            }

        }

        #endregion

        #region data thread

        //----------------------------------------------------
        // func:clean
        //----------------------------------------------------
        //note:
        //  clean scene objects, thumbnails and socket thread
        //
        //----------------------------------------------------
        private void clean()
        {
            // Each disk's scene views are disposed before the disk is cleared, so no card keeps
            // image memory after leaving a folder.
            cleanObj(cam);
            cleanObj(backupCameraFile);
            cleanObj(localCameraFile);

            // The socket thread is stopped as part of leaving a folder.
            if (Commt != null && Commt.IsAlive)
            {
                Commt.Abort();
            }

            // Cards are detached from their scenes before being disposed, so a scene that outlives
            // this page holds no disposed control.
            foreach (svUserControl item in listShowThumbGC)
            {
                item.v2Scene = null;
                item.disposeImage();
                item.Dispose();
            }
            listShowThumbGC.Clear();
            GC.Collect();
        }

        /// <summary>
        /// A null disk is ignored. Scenes without a view are skipped, and views are set to null
        /// after disposal so they cannot be disposed twice.
        /// </summary>
        private void cleanObj(CameraDisk diskObj)
        {
            if (diskObj == null) return;
            foreach (var item in diskObj.sceneList)
            {
                if (item.view == null) continue;
                item.view.disposeImage();
                item.view.Dispose();
                item.view = null;
            }
            // diskObj.clean() runs after the views are released, so the scene list is emptied only
            // once its controls are gone.
            diskObj.clean();
            GC.Collect();
        }

        #endregion

        #region user ui function

        //----------------------------------------------------
        // func:btnV2NewFolder_Click
        //----------------------------------------------------
        //note:
        //  create item folder
        //
        //----------------------------------------------------
        private void btnV2NewFolder_Click(object sender, EventArgs e)
        {
            // The prompt repeats until the name is usable. An empty answer cancels, and a name
            // over 50 characters or a duplicate shows an error and asks again.
            if (isRoot)
            {
                string folderName;
                while (true)
                {
                    folderName = FolderFrm.show("请输入新建文件夹名称", "提示");
                    // FolderFrm returning an empty string is taken as cancel and leaves without
                    // creating anything.
                    if (folderName.Length == 0) return;
                    // Length counts UTF-16 chars, so 50 Chinese characters pass and 51 are
                    // rejected.
                    if (folderName.Length > 50)
                    {
                        if (DialogResult.OK == MessageBox.Show("名称长度请不要超过50个字符", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error)) continue;

                    }
                    // Duplicates are found by exact, case-sensitive name comparison within this
                    // media type's folders. For example "Trip" and "trip" both count as new.
                    List<V2ListObj> folders = V2List.getInstance().getList(getInputFileType());
                    bool exists = false;
                    foreach (var item in folders)
                    {
                        if (item.name.Equals(folderName))
                        {
                            // OK marks the name as taken and asks again. Any other result leaves
                            // the handler without creating a folder.
                            if (DialogResult.OK == MessageBox.Show("该文件夹已存在,请重新输入", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error))
                            {
                                exists = true;
                                break;
                            }
                            return;
                        }
                    }
                    if (exists) continue;
                    break;
                }
                V2List.getInstance().addFolder(folderName, getInputFileType());
            }
            // Reloads the folder list even when isRoot is false, so the root view reflects V2List.
            loadData();
        }

        #endregion

        #region event

        //----------------------------------------------------
        // func:regEvent
        //----------------------------------------------------
        //note:
        //  regEvent ComponentUI
        //
        //----------------------------------------------------
        private void regEvent(EventHandler OnUserEvent)
        {
            // Every page change in the pager calls the handler passed in, which is OnPageClick in
            // the typed constructor.
            pagerControlMain.OnPageChanged += OnUserEvent;
        }
        //
        ////刷新文件列表
        private void OnPageClick(object sender, EventArgs e)
        {
            // The old loader and consumer are stopped before the panel is cleared, so no old card
            // is added after the clear.
            stopShowDataThread();

            flowLayoutPanel_fileView.Controls.Clear();

            // Camera folders are matched by display Text and unclassified folders by ID in Name. A
            // custom folder named like a default one would take the camera branch.
            if (Current.Text == V2List.DefaultPictureFolder.Name || Current.Text == V2List.DefaultVideoFolder.Name)
            {
                threadShowData = new Thread(new ParameterizedThreadStart(ThreadShow));
                threadShowData.IsBackground = true;
                threadShowData.Start(getInputFileType());
            }
            else if (Current.Text == V2List.DefaultBackupCameraFolder.Name || Current.Text == V2List.DefaultVideoBackupCameraFolder.Name)
            {
                threadShowData = new Thread(new ParameterizedThreadStart(ThreadShowBackup));
                threadShowData.IsBackground = true;
                threadShowData.Start(getInputFileType());
            }

            else if (Current.Name == V2List.DefaultPictureUnclassFolder.ID)
            {
                threadShowData = new Thread(new ParameterizedThreadStart(ShowSceneUnderFolder));
                threadShowData.IsBackground = true;
                threadShowData.Start(V2List.DefaultPictureUnclassFolder.ID);
            }
            else if (Current.Name == V2List.DefaultVideoUnclassFolder.ID)
            {
                threadShowData = new Thread(new ParameterizedThreadStart(ShowSceneUnderFolder));
                threadShowData.IsBackground = true;
                threadShowData.Start(V2List.DefaultVideoUnclassFolder.ID);
            }
            else
            {
                threadShowData = new Thread(new ParameterizedThreadStart(ShowSceneUnderFolder));
                threadShowData.IsBackground = true;
                threadShowData.Start(Current.Name);
            }

            // Select-all is reset on each page, since the new cards start unchecked.
            checkBoxCheckALL.Checked = false;
        }

        //刷新分页数据
        private int getPageSize()
        {
            return pagerControlMain.PageSize;
        }

        /// <summary>
        /// The pager counts pages from 1 and the loaders count from 0. Example: PageIndex 3 with
        /// PageSize 20 gives index 2, so Skip(40).Take(20) returns scenes 41 to 60.
        /// </summary>
        private int getPageIndex()
        {
            return pagerControlMain.PageIndex - 1;
        }

        /// <summary>
        /// Does nothing before the window handle exists. The loaders call this from their worker
        /// threads, so the pager is changed on the UI thread.
        /// </summary>
        private void setRecordCount(int count)
        {
            if (IsHandleCreated)
            {
                this.Invoke(new InvokeHandler(delegate ()
                {
                pagerControlMain.RecordCount = count;
                pagerControlMain.lblTotalCount.TabIndex = count;
                pagerControlMain.DrawControl(count);
                }));
            }
        }
        #endregion

        #region base function
        //----------------------------------------------------
        // func:loadData
        //----------------------------------------------------
        //note:
        //  load folder
        //
        //----------------------------------------------------
        private void loadData()
        {
            // Rebuilds the root folder list and marks the form as being at root.
            List<V2ListObj> list = new List<V2ListObj>();
            isRoot = true;
            listViewFile.Items.Clear();
            imageListPhoto.Images.Clear();
            // Order matters: image index 0 is the closed folder and 1 the open folder.
            // Double-click only opens items with index 0, and folder delete ignores index 1.
            imageListPhoto.Images.Add(Resources.Folder);
            imageListPhoto.Images.Add(Resources.OpenFolder);
            list = V2List.getInstance().getList(getInputFileType());
            for (int i = 0; i < list.Count; i++)
            {
                ListViewItem lvi = new ListViewItem();
                // Name carries the folder ID and Text its display name. Later code compares both.
                lvi.Name = list[i].id;
                lvi.Text = list[i].name;
                lvi.ImageIndex = 0;
                // Only folders whose type matches this form's media type are listed.
                if (list[i].type == getInputFileType())
                {
                    listViewFile.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Opens the focused folder from the root list. It picks the loader by folder kind and sets
        /// which batch buttons are shown.
        /// </summary>
        private void listViewFile_DoubleClick(object sender, EventArgs e)
        {
            Current = listViewFile.FocusedItem;
            checkBoxCheckALL.CheckState = CheckState.Unchecked;
            // A loader still running from an earlier folder is aborted before the new one starts.
            stopShowDataThread();

            if (isRoot)
            {
                LeaveRootDirUpdate();
                // Every opened folder starts on page 1.
                pagerControlMain.PageIndex = 1;
                btnV2NewFolder.Visible = true;
                if (Current == null || Current.Name == null)
                {
                    MessageBox.Show("无法获取当前文件夹ID");
                }
                else if (Current.ImageIndex == 0)
                {
                    if (Current.Text == V2List.DefaultPictureFolder.Name || Current.Text == V2List.DefaultVideoFolder.Name)
                    {
                        BtnMovePano.Visible = false;
                        c_ButtonImport.Visible = true;
                        try
                        {
                            // Rescans the camera each time its folder is opened. A failure is
                            // logged and the loader still starts with whatever sceneList holds.
                            cam.scan();
                        }
                        catch (Exception ex)
                        {
                            FileHelper.logE("cam.scan : " + ex);
                        }
                        threadShowData = new Thread(new ParameterizedThreadStart(ThreadShow));
                        threadShowData.IsBackground = true;
                        threadShowData.Start(getInputFileType());
                    }
                    else if (Current.Text == V2List.DefaultBackupCameraFolder.Name || Current.Text == V2List.DefaultVideoBackupCameraFolder.Name)
                    {
                        BtnMovePano.Visible = false;
                        c_ButtonImport.Visible = true;
                        try
                        {
                            // The backup scan is tried, and its exceptions are discarded before
                            // loading starts.
                            backupCameraFile.scanBak();
                        }
                        catch
                        {

                        }

                        threadShowData = new Thread(new ParameterizedThreadStart(ThreadShowBackup));
                        threadShowData.IsBackground = true;
                        threadShowData.Start(getInputFileType());
                    }
                    else if (Current.Name == V2List.DefaultPictureUnclassFolder.ID)
                    {
                        // Local folders offer move and hide import. The camera folders above do
                        // the reverse.
                        BtnMovePano.Visible = true;
                        c_ButtonImport.Visible = false;
                        threadShowData = new Thread(new ParameterizedThreadStart(ShowSceneUnderFolder));
                        threadShowData.IsBackground = true;
                        threadShowData.Start(V2List.DefaultPictureUnclassFolder.ID);
                    }
                    else if (Current.Name == V2List.DefaultVideoUnclassFolder.ID)
                    {
                        BtnMovePano.Visible = true;
                        c_ButtonImport.Visible = false;
                        threadShowData = new Thread(new ParameterizedThreadStart(ShowSceneUnderFolder));
                        threadShowData.IsBackground = true;
                        threadShowData.Start(V2List.DefaultVideoUnclassFolder.ID);
                    }
                    else
                    {
                        BtnMovePano.Visible = true;
                        c_ButtonImport.Visible = false;
                        threadShowData = new Thread(new ParameterizedThreadStart(ShowSceneUnderFolder));
                        threadShowData.IsBackground = true;
                        threadShowData.Start(Current.Name);
                    }

                    // Camera folders never show stitch or upload, and video folders don't either,
                    // so both appear only for local picture folders.
                    if (CheckDefaultPicOrVideoFolder())
                    {
                        btnUploadMany.Visible = false;
                        btnStitchMany.Visible = false;
                    }
                    else
                    {
                        if (getInputFileType() == "视频")
                        {
                            btnUploadMany.Visible = false;
                            btnStitchMany.Visible = false;
                        }
                        else
                        {
                            btnUploadMany.Visible = true;
                            btnStitchMany.Visible = true;
                        }
                    }
                }
            }
            else
            {
                // Outside root the double-click only switches back to the batch panel visibility.
                panelManyOpt.Visible = false;
                panelManage.Visible = true;
            }
        }

        private void StartTask(Task handle, Action callback)
        {
            if (handle == null || handle.IsCompleted)
            {
                handle = new Task(callback);
                handle.Start();
            }
        }
        //----------------------------------------------------
        // func:ShowSceneUnderFolder
        //----------------------------------------------------
        //note:
        //  Show scene at custom folder
        //
        //----------------------------------------------------
        private void ShowSceneUnderFolder(object idObj)
        {
            // This loader runs on a worker thread, so a null id stops it before isShowDataing is
            // set.
            if (idObj == null)
            {
                MessageBox.Show("无法获取文件ID", "异常", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            string id = (string)idObj;
            // Set before the consumer starts, so threadShowThumb finds it true and waits on an
            // empty queue instead of exiting at once.
            isShowDataing = true;
            // A consumer still running is reused. A new one starts only when none is alive.
            if (threadThumb == null || !threadThumb.IsAlive)
            {
                threadThumb = new Thread(new ThreadStart(threadShowThumb));
                threadThumb.Start();
            }
            // The total count sets up the pager first. Then only the current page is fetched, with
            // the 0-based index from getPageIndex.
            int count = V2List.getInstance().getV2SceneCount(id, getInputFileType());
            setRecordCount(count);
            if (count > 0)
            {
                DicSence = V2List.getInstance().getV2SceneList(id, getInputFileType(), this.getPageIndex(), getPageSize());
                // A null page clears the loading flag, so the consumer can drain and stop.
                if (DicSence == null) { isShowDataing = false; return; }
                //loading
                foreach (V2Scene item in DicSence)
                {
                    svUserControl tempSvUserCotrl = new svUserControl(flowLayoutPanel_fileView, getInputFileType(), new EventHandler(OnSenceDelete));



                    // When the stitcher already holds this scene, its queued instance is bound, so
                    // the card shows that object's stitch state.
                    V2Scene queuedScene = V2Stitcher.getInstance().list.FirstOrDefault(m => m.ID == item.ID);
                    if (queuedScene == null)
                        tempSvUserCotrl.setV2Scene(item);
                    else
                        tempSvUserCotrl.setV2Scene(queuedScene);

                    // Invoke blocks this worker until the UI thread has added the card, so cards
                    // enter the panel and listShowThumb in page order.
                    if (IsHandleCreated)
                    {
                        this.Invoke(new InvokeHandlerReflashUserUI(delegate ()
                        {
                            flowLayoutPanel_fileView.Controls.Add(tempSvUserCotrl);
                            lock (listShowThumb) listShowThumb.Add(tempSvUserCotrl);
                            tempSvUserCotrl.v2Scene = item;
                            tempSvUserCotrl.v2Scene.ID = item.ID;
                            // Local folder cards show their buttons and also get the rename
                            // handler. Camera cards built in reflashControlToPanel hide them.
                            tempSvUserCotrl.HideButtons(false);
                            tempSvUserCotrl.ButtonCombineClicked += new svUserControl.BtnClickHandle(OnCombineClick);
                            tempSvUserCotrl.SenceNameChanged += new svUserControl.BtnClickHandle(OnSenseNameChanged);
                            tempSvUserCotrl.ButtonEditClicked += new svUserControl.BtnClickHandle(OnEditClick);
                            tempSvUserCotrl.Margin = new Padding(26, 6, 26, 6);

                            // Label from the queued state: None or not queued gives an empty
                            // label, Waiting gives "等待", Doing gives "正在拼接". Any other state
                            // leaves the label as set by setV2Scene.
                            if (queuedScene == null || queuedScene.StitcherStateFlag == V2Scene.StitcherState.None)
                                tempSvUserCotrl.reflable(string.Empty);
                            else if (queuedScene.StitcherStateFlag == V2Scene.StitcherState.Waiting)
                                tempSvUserCotrl.reflable("等待");
                            else if (queuedScene.StitcherStateFlag == V2Scene.StitcherState.Doing)
                                tempSvUserCotrl.reflable("正在拼接");

                            // Repaints and pumps messages after each card, so cards appear one by
                            // one while the page loads.
                            Refresh();
                            Application.DoEvents();
                        }));
                    }
                }
            }
            // Cleared at the end so threadShowThumb finishes the queue and exits.
            isShowDataing = false;
        }

        #endregion


        /////base function
        private void stopShowDataThread()
        {
            // Stops the detect thread, the loader and the thumbnail consumer, in that order, and
            // nulls each reference so IsAlive checks elsewhere see them as stopped.
            if (threadDetectUnclassFile != null && threadDetectUnclassFile.IsAlive)
            {
                threadDetectUnclassFile.Abort();
                threadDetectUnclassFile = null;
            }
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

        /// <summary>
        /// Select-all is refused while the loader runs. Cards added later would not be checked, so
        /// the box is unchecked again and a message is shown.
        /// </summary>
        private void checkBoxCheckALL_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCheckALL.Checked && (threadShowData != null && threadShowData.IsAlive))
            {
                checkBoxCheckALL.Checked = false;
                MessageBox.Show("请等待显示完成后再进行全选操作");
            }
            else
            {
                // Both the visible cards and the folder's scenes from the two-argument
                // getV2SceneList get the same checked state.
                svUserControl[] objs = flowLayoutPanel_fileView.Controls.OfType<svUserControl>().ToArray();
                var scenes = V2List.getInstance().getV2SceneList(this.Current.Name, getInputFileType());
                if (checkBoxCheckALL.CheckState == CheckState.Checked)
                {
                    foreach (var UC in objs)
                    {
                        UC.IsChecked = true;
                    }
                    foreach (var item in scenes)
                    {
                        item.isChecked = true;
                    }
                }
                else
                {
                    foreach (var UC in objs)
                    {
                        UC.IsChecked = false;
                    }
                    foreach (var item in scenes)
                    {
                        item.isChecked = false;
                    }
                }
            }
        }

        #region  v2SceneButton Event
        //----------------------------------------------------
        // 
        //----------------------------------------------------
        //note:
        //  Scence UI Event for edit button,combine button, view control button
        //
        //----------------------------------------------------

        private void CheckStitchVersion(V2Scene v2Scene)
        {
            // Copies the two stitching checkboxes onto the scene. It must run before the scene is
            // queued so the stitcher sees the chosen mode.
            v2Scene.useNewVersionStitch = checkBoxOld.Checked;
            v2Scene.useGyroscopeCorrect = checkBoxGyroscope.Checked;
        }

        /// <summary>
        /// Raised by a card's combine button with the scene as sender. A scene without a view is
        /// refused. Otherwise the scene gets the mode flags, then its template path, and is then
        /// queued on the stitcher with this form.
        /// </summary>
        private void OnCombineClick(object sender, EventArgs e)
        {
            V2Scene v2Scene = (V2Scene)sender;
            if (v2Scene.view == null)
            {
                MessageBox.Show("未知错误,null");
                return;
            }

            CheckStitchVersion(v2Scene);
            V2Template.getInstance().getTemplatePath(v2Scene);
            V2Stitcher.getInstance().add(this, v2Scene);
        }

        /// <summary>
        /// Copies the name typed in the card into fileName and saves it. The view reference is set
        /// to null while updateName runs and restored afterward, so updateName sees the scene with
        /// no control attached.
        /// </summary>
        private void OnSenseNameChanged(object sender, EventArgs e)
        {
            V2Scene v2Scene = (V2Scene)sender;
            if (v2Scene.view == null)
            {
                MessageBox.Show("V2Scene view is null");
                return;
            }
            svUserControl savedView = new svUserControl();
            Console.WriteLine("old value is:" + v2Scene.fileName);
            v2Scene.fileName = v2Scene.view.ControlSceneName;
            Console.WriteLine("new value is:" + v2Scene.fileName);
            savedView = v2Scene.view;
            v2Scene.view = null;
            V2List.getInstance().updateName(v2Scene);
            v2Scene.view = savedView;
        }

        /// <summary>
        /// Stitched scenes open in the external editor on 64-bit Windows only. Unstitched scenes
        /// can be queued for stitching after a Yes/No prompt, using the same steps as
        /// OnCombineClick.
        /// </summary>
        private void OnEditClick(object sender, EventArgs e)
        {
            V2Scene v2Scene = (V2Scene)sender;
            if (v2Scene.view == null)
            {
                MessageBox.Show("未知错误，场景为空");
                return;
            }
            if (v2Scene.isStitched())
            {
                if (Environment.Is64BitOperatingSystem)
                {
                    Process process = new Process();
                    process.StartInfo.FileName = AppConfig.BrasatoTool64_PATH + AppConfig.NAME_PIC_MODIFY_EXE;
                    // Arguments are 0 and the quoted stitched file path. Example: for a stitched
                    // file x.jpg the line is 0 "x.jpg", which keeps paths with spaces intact.
                    process.StartInfo.Arguments = "0 \"" + v2Scene.getStitcherName() + "\"";
                    process.Start();
                    // WaitForExit blocks the UI thread until the editor closes. Only then is the
                    // old thumbnail deleted and redrawn from the edited file.
                    process.WaitForExit();
                    process.Close();

                    FileHelper.del(v2Scene.getStitcherNameThumb());

                    v2Scene.view.showThumb();
                }
                else
                    MessageBox.Show("32位系统暂不支持图片编辑，请使用64位操作系统");
            }
            else
            {
                if (MessageBox.Show("拼接后才能编辑,是否立即拼接?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    CheckStitchVersion(v2Scene);
                    V2Template.getInstance().getTemplatePath(v2Scene);
                    V2Stitcher.getInstance().add(this, v2Scene);
                }
            }
        }
        #endregion

        ////////////////////////////////SockerCommunication-Event////////////////////////////////

        #region base function


        private void OnStartToSend(object sender)//UI界面反应发送程序开始
        {
            string str = (string)sender;
            if (editCommt.Client.Count > 0)
            {
            }
        }
        private void OnReadCompleted(object sender)
        {
        }

        #endregion

        #region playnow

        /// <summary>
        /// Loader for backup camera folders. It pages scenes of the requested type that are not yet
        /// stitched and whose model is not Wifi. Its caller always stops the previous consumer
        /// first, so a new one starts without a check.
        /// </summary>
        public void ThreadShowBackup(object str)
        {
            isShowDataing = true;
            string type = str.ToString();
            // The query is deferred, so Count and the page slice each walk sceneList again with
            // the same filter.
            var scenes = backupCameraFile.sceneList
                    .Where(m => !m.isStitched()
                        && m.Model != V2Scene.SceneModel.Wifi
                        && m.type == type);

            setRecordCount(scenes.Count());

            threadThumb = new Thread(new ThreadStart(threadShowThumb));
            threadThumb.Start();

            // Example: 45 matching scenes with PageSize 20 on page 3 give Skip(40).Take(20), so
            // five cards.
            reflashControlToPanel(scenes.Skip(getPageIndex() * getPageSize()).Take(getPageSize()).ToList(), type);

            isShowDataing = false;
        }

        /// <summary>
        /// Same paging as ThreadShowBackup, applied to the scenes from cam.scan().
        /// </summary>
        public void ThreadShow(object str)
        {
            isShowDataing = true;
            string type = str.ToString();

            var scenes = cam.sceneList
                    .Where(m => !m.isStitched()
                        && m.Model != V2Scene.SceneModel.Wifi
                        && m.type == type);

            setRecordCount(scenes.Count());

            threadThumb = new Thread(new ThreadStart(threadShowThumb));
            threadThumb.Start();

            reflashControlToPanel(scenes.Skip(getPageIndex() * getPageSize()).Take(getPageSize()).ToList(), type);

            isShowDataing = false;
        }


        /// <summary>
        /// Builds one card per scene whose type matches and adds it through Invoke. Camera cards
        /// hide their buttons and get combine and edit handlers but no rename handler.
        /// </summary>
        private void reflashControlToPanel(List<V2Scene> camList, String type)
        {

            for (int i = 0; i < camList.Count; i++)
            {
                if (camList[i].type == type)
                {
                    svUserControl sceneControl = new svUserControl(flowLayoutPanel_fileView, type, new EventHandler(OnSenceDelete));
                    V2Scene queuedScene = V2Stitcher.getInstance().list.FirstOrDefault(m => m.ID == camList[i].ID);
                    if (queuedScene == null)
                        sceneControl.setV2Scene(camList[i]);
                    else
                        sceneControl.setV2Scene(queuedScene);
                    sceneControl.HideButtons(true);
                    sceneControl.ButtonCombineClicked += new svUserControl.BtnClickHandle(OnCombineClick);
                    sceneControl.ButtonEditClicked += new svUserControl.BtnClickHandle(OnEditClick);

                    if (IsHandleCreated)
                    {
                        this.Invoke(new InvokeHandlerReflashUserUI(delegate ()
                        {
                            // The panel lock and the listShowThumb lock are taken in that order
                            // while the card is added and queued.
                            lock (flowLayoutPanel_fileView)
                            {
                                flowLayoutPanel_fileView.Controls.Add(sceneControl);
                                sceneControl.Margin = new Padding(26, 6, 26, 6);
                                lock (listShowThumb) listShowThumb.Add(sceneControl);

                                if (queuedScene == null || queuedScene.StitcherStateFlag == V2Scene.StitcherState.None)
                                    sceneControl.reflable(String.Empty);
                                else if (queuedScene.StitcherStateFlag == V2Scene.StitcherState.Waiting)
                                    sceneControl.reflable("等待");
                                else if (queuedScene.StitcherStateFlag == V2Scene.StitcherState.Doing)
                                    sceneControl.reflable("正在拼接");

                                Refresh();
                                Application.DoEvents();
                            }
                        }));
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The pager is hidden whenever no folder has been opened. Otherwise it follows flag.
        /// </summary>
        private void ShowPageContainer(Boolean flag)
        {
            if (Current == null)
            {
                panelPageContainer.Visible = false;
            }
            else
            {
                panelPageContainer.Visible = flag;
            }
        }

        /// <summary>
        /// Shows the folder list and hides the card grid and pager. The same switch is reversed in
        /// LeaveRootDirUpdate.
        /// </summary>
        private void ReturnRootDirUpdate()
        {
            ShowPageContainer(false);
            panelManyOpt.Visible = false;
            panelManage.BringToFront();
            panelManage.Visible = true;
            flowLayoutPanel_fileView.Visible = false;
            listViewFile.Visible = true;
            // The last argument packs 131 into the high 16 bits and 192 into the low: 131 << 16 is
            // 8585216, OR 192 gives 8585408.
            WinAPI.SendMessage(listViewFile.Handle, 4149, 0, 131 << 16 | 192);
        }

        /// <summary>
        /// Shows the card grid and batch panel. It reads Current.Text, so Current must already be
        /// set.
        /// </summary>
        private void LeaveRootDirUpdate()
        {
            panelManage.Visible = false;
            panelManyOpt.BringToFront();
            panelManyOpt.Visible = true;
            listViewFile.Visible = false;
            flowLayoutPanel_fileView.Visible = true;
            // Same packing as in ReturnRootDirUpdate but with 1192 in the low bits: 8585216 OR
            // 1192 gives 8586408.
            WinAPI.SendMessage(flowLayoutPanel_fileView.Handle, 4149, 0, 131 << 16 | 1192);
            ShowPageContainer(true);
            if (getInputFileType() == "图片")
            {
                btnStitchMany.Visible = true;
                // Picture camera folders, normal or backup, hide stitching, upload and the mode
                // checkboxes.
                if (Current.Text == V2List.DefaultPictureFolder.Name || Current.Text == V2List.DefaultBackupCameraFolder.Name)
                {
                    btnStitchMany.Visible = false;
                    btnUploadMany.Visible = false;
                    checkBoxOld.Visible = false;
                    checkBoxGyroscope.Visible = false;
                    button1.Visible = false;
                }
                else
                {
                    btnStitchMany.Visible = true;
                    btnUploadMany.Visible = true;
                    checkBoxOld.Visible = true;
                    // The gyroscope option is shown only when optical flow stitching is off,
                    // matching checkBoxOld_CheckedChanged.
                    checkBoxGyroscope.Visible = !checkBoxOld.Checked;
                    button1.Visible = AppConfig.IsBeta;
                }
            }
            else if (getInputFileType() == "视频")
            {
                btnStitchMany.Visible = false;
                btnUploadMany.Visible = false;
                checkBoxOld.Visible = false;
                checkBoxGyroscope.Visible = false;
                // Video folders never show stitch or upload. Only the beta import button depends
                // on whether the folder is a camera folder.
                if (Current.Text == V2List.DefaultVideoFolder.Name || Current.Text == V2List.DefaultVideoBackupCameraFolder.Name)
                {
                    button1.Visible = false;
                }
                else
                {
                    button1.Visible = AppConfig.IsBeta;
                }
            }
        }
        //------------------------------------
        //Button Event

        public void BtnReturnBack_Click(object sender, EventArgs e)
        {
            try
            {
                // Stops the loaders before the cards are cleared and disposed, so nothing adds
                // cards to a panel being torn down. Exceptions during this sequence are discarded.
                stopShowDataThread();
                Thread.Sleep(20);
                flowLayoutPanel_fileView.Controls.Clear();
                clean();
                ReturnRootDirUpdate();
                loadData();
            }
            catch
            {

            }

        }
        #region deletebutton
        //----------------------------------------------------
        // func:btnV2Delete_Click
        //----------------------------------------------------
        //note:
        //  delete item folder
        //
        //----------------------------------------------------
        private void btnV2Delete_Click(object sender, EventArgs e)
        {
            // Deletes a folder only from the root view. It needs a focused, selected closed folder
            // that is not a default folder and has no scenes, and the user must confirm.
            if (isRoot)
            {
                ListViewItem selectedFile = listViewFile.FocusedItem;
                if (selectedFile == null) return;
                // Fetched before the checks below and used only for the empty-folder rule.
                var scenes = V2List.getInstance().getV2SceneList(selectedFile.Name, getInputFileType());
                if (listViewFile.SelectedItems.Count < 1 || selectedFile.ImageIndex == 1) return;
                if (CheckIsDefaultFolder(selectedFile.Text))
                {
                    MessageBox.Show("相机文件夹为默认文件，无法删除。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (selectedFile.ImageIndex == 0)
                {

                    if (scenes.Count > 0)
                    {
                        MessageBox.Show("该目录包含全景，不能直接删除！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (MessageBox.Show("确认删除" + selectedFile.Text + "？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                        return;
                    // The folder is removed from V2List first and from the list view second.
                    V2List.getInstance().delInList(selectedFile.Name);
                    listViewFile.Items.Remove(selectedFile);
                }
            }
        }
        #endregion
        #region move panorama
        //----------------------------------------------------
        // func:CheckIsDefaultFolder
        //----------------------------------------------------
        //note:
        //  check default folder
        //
        //----------------------------------------------------

        private bool CheckIsDefaultFolder(string name)
        {
            // The picture default is protected only in picture mode and the video default only in
            // video mode. The unclassified picture and backup camera folders are protected in
            // both. Example: in picture mode a name equal to DefaultVideoFolder.Name returns
            // false.
            if (InputFileType == FileType.picture && name == V2List.DefaultPictureFolder.Name)
            {
                return true;
            }
            else if (InputFileType == FileType.video && name == V2List.DefaultVideoFolder.Name)
            {
                return true;
            }
            else if (name == V2List.DefaultPictureUnclassFolder.Name)
            {
                return true;
            }
            else if (name == V2List.DefaultBackupCameraFolder.Name)
            {
                return true;
            }
            return false;
        }


        #endregion
        #region  ManyButton
        /// <summary>
        /// Imports every card on the page, one modal progress dialog per scene. It stops and
        /// returns false at the first dialog that does not end with OK.
        /// </summary>
        private bool ManySceneImport()
        {
            svUserControl[] uArry = flowLayoutPanel_fileView.Controls.OfType<svUserControl>().ToArray();
            foreach (svUserControl s in uArry)
            {
                DialogImportProgress progressFrm = new DialogImportProgress(false);
                List<V2Scene> list = new List<V2Scene>();
                list.Add(s.v2Scene);
                progressFrm.setSceneList(list);
                progressFrm.startThread();
                if (progressFrm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// True for the four camera folders, normal or backup, picture or video, matched by folder
        /// ID.
        /// </summary>
        private bool CheckDefaultPicOrVideoFolder()
        {
            if (Current.Name == V2List.DefaultPictureFolder.ID || Current.Name == V2List.DefaultVideoFolder.ID || Current.Name == V2List.DefaultVideoBackupCameraFolder.ID || Current.Name == V2List.DefaultBackupCameraFolder.ID)
            {
                return true;
            }
            return false;
        }

        //----------------------------------------------------
        // func:btnStitchMany_Click
        //----------------------------------------------------
        //note:
        //  start stitch
        //
        //----------------------------------------------------
        private void btnStitchMany_Click(object sender, EventArgs e)
        {
            // Camera folders are refused. Otherwise each checked card on the page is prepared like
            // OnCombineClick and queued in panel order.
            if (CheckDefaultPicOrVideoFolder())
            {
                MessageBox.Show("请先将相机内的场景移动到本地的文件夹中,再进行拼接操作.");
                return;
            }
            svUserControl[] uArry = flowLayoutPanel_fileView.Controls.OfType<svUserControl>().ToArray();
            foreach (svUserControl s in uArry)
            {
                if (s.IsChecked)
                {
                    CheckStitchVersion(s.v2Scene);
                    V2Template.getInstance().getTemplatePath(s.v2Scene);
                    V2Stitcher.getInstance().add(this, s.v2Scene);
                }
            }
        }

        /// <summary>
        /// Deletes the checked cards' scenes after three checks in order: no checked Wifi scene, no
        /// loader or consumer alive, and user confirmation with OK.
        /// </summary>
        private void btnDelMany_Click(object sender, EventArgs e)
        {
            // Only checked cards count. An unchecked Wifi scene does not block the delete.
            if (flowLayoutPanel_fileView.Controls.OfType<svUserControl>().ToArray<svUserControl>().Any(m => m.IsChecked && m.v2Scene.Model == V2Scene.SceneModel.Wifi))
            {
                MessageBox.Show("当前WIFI连接相机，无法进行删除操作");
            }
            else if (threadShowData != null && threadShowData.IsAlive || threadThumb != null && threadThumb.IsAlive)
            {
                MessageBox.Show("请等待显示完成后再进行删除操作");

            }
            else if (MessageBox.Show("确认删除？删除后不可恢复。", "确认", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                svUserControl[] uArry = flowLayoutPanel_fileView.Controls.OfType<svUserControl>().ToArray();
                foreach (svUserControl u in uArry)
                {
                    if (u.IsChecked)
                    {
                        // Each scene is removed from V2List by ID before its card removes itself.
                        // The page is reloaded once at the end.
                        V2List.getInstance().delV2Scene(u.v2Scene.ID);
                        u.DeleteItself();
                    }
                }
                OnPageClick(null, null);
            }
        }

        /// <summary>
        /// Appends the checked cards' scenes to list and returns how many were added. It does not
        /// clear list, so count equals list.Count only when list starts empty.
        /// </summary>
        private int getSelectSceneCount(List<V2Scene> list)
        {
            int count = 0;
            svUserControl[] uArry = flowLayoutPanel_fileView.Controls.OfType<svUserControl>().ToArray();
            foreach (svUserControl u in uArry)
            {
                if (u.IsChecked)
                {
                    list.Add(u.v2Scene);
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Opens a modal import dialog for the scenes into the chosen folder, then reloads the
        /// page.
        /// </summary>
        private void add2Progressbar(V2ListObj SelectItem, List<V2Scene> list)
        {
            // The Wifi flag comes from the backup disk when the current folder's text is the
            // backup camera name, otherwise from cam.
            DialogImportProgress progressFrm = new DialogImportProgress((Current.Text == V2List.DefaultBackupCameraFolder.Name ? backupCameraFile : cam).IsWifi);
            if (Current.Name == V2List.DefaultBackupCameraFolder.ID)
            {
                // For the backup camera folder the dialog gets no panel. Other folders pass the
                // card grid.
                progressFrm.setViewAndID(SelectItem.id, null);
            }
            else
            {
                progressFrm.setViewAndID(SelectItem.id, flowLayoutPanel_fileView);
            }

            progressFrm.setSceneList(list);
            progressFrm.startThread();
            progressFrm.ShowDialog();
            OnPageClick(null, null);
        }
        #endregion
        #region move button
        //----------------------------------------------------
        // func:move
        //----------------------------------------------------
        //note:
        //  move
        //
        //----------------------------------------------------    
        public void c_Button2_Click(object sender, EventArgs e)
        {
            // Moves the checked scenes to the folder chosen in V2SortFrm. It is refused while
            // loading, and a null or empty target cancels.
            if (threadShowData != null && threadShowData.IsAlive || threadThumb != null && threadThumb.IsAlive)
            {
                MessageBox.Show("请等待显示完成后再进行移动操作");
            }
            else
            {
                V2ListObj target = new V2ListObj();
                List<V2ListObj> dic1 = V2List.getInstance().getList(getInputFileType());
                target.id = V2SortFrm.show(getInputFileType());
                if (target.id == null || target.id == "")
                {
                    return;
                }
                svUserControl[] objs = flowLayoutPanel_fileView.Controls.OfType<svUserControl>().ToArray();
                if (objs.Count() > 0)
                {
                    foreach (svUserControl u in objs)
                    {
                        if (u.IsChecked)
                        {
                            // Local folders move the scene within V2List and remove its card.
                            // Backup camera folders import the scene and add it to the target. The
                            // move button is hidden in the default camera folders, so those two
                            // cases are the reachable ones.
                            if (Current.Name != V2List.DefaultVideoBackupCameraFolder.ID && Current.Name != V2List.DefaultBackupCameraFolder.ID)
                            {
                                if (u.v2Scene.view != null)
                                {
                                    // The view is detached while V2List handles the scene and put
                                    // back afterwards, the same pattern as OnSenseNameChanged.
                                    GlobalTempSvUserCtrl = u.v2Scene.view;
                                    u.v2Scene.view = null;
                                }
                                V2List.getInstance().moveV2Scene(u.v2Scene.ID, target.id);
                                flowLayoutPanel_fileView.Controls.Remove(u);
                                u.v2Scene.view = GlobalTempSvUserCtrl;
                            }
                            else
                            {
                                u.v2Scene.import();
                                if (u.v2Scene.view != null)
                                {
                                    GlobalTempSvUserCtrl = u.v2Scene.view;
                                    u.v2Scene.view = null;
                                }
                                V2List.getInstance().addV2Scene(target.id, u.v2Scene);
                                u.v2Scene.view = GlobalTempSvUserCtrl;
                            }
                        }
                    }
                    // A single reload after all moves refreshes the count and the page.
                    OnPageClick(null, null);
                }
                else
                    MessageBox.Show("请先选中一个或多个场景.");
            }
        }

        private void btnV2MoveFile_Click(object sender, EventArgs e)
        {

            string str = V2SortFrm.show(getInputFileType());
        }
        #endregion
        #region upload
        //----------------------------------------------------
        // func:btnUploadMany_Click
        //----------------------------------------------------
        //note:
        //  upload select scene
        //
        //----------------------------------------------------
        private void btnUploadMany_Click(object sender, EventArgs e)
        {
            // Camera folders are refused. Only checked scenes that are already stitched are
            // uploaded. Example: three checked with one stitched uploads one, and none stitched
            // shows the select message.
            if (CheckDefaultPicOrVideoFolder())
            {
                MessageBox.Show("请先将相机内的场景移动到本地的文件夹中,再进行拼接操作.");
                return;
            }
            V2Scene[] objs = flowLayoutPanel_fileView.Controls.OfType<svUserControl>().Where(m => m.IsChecked && m.v2Scene.isStitched()).Select(m => m.v2Scene).ToArray();
            if (objs.Count() > 0)
            {
                V2Upload.Upload(objs);
            }
            else
                MessageBox.Show("请先选中一个或多个场景.");
        }
        #endregion
        #region ImportButton
        /// <summary>
        /// Asks the main form to show the camera form.
        /// </summary>
        private void c_Button1_Click(object sender, EventArgs e)
        {
            MainFrm.getInstance().showOrHideCameraV2Form(true);
        }

        //----------------------------------------------------
        // func:c_ButtonImport_Click
        //----------------------------------------------------
        //note:
        //  import select scene
        //
        //----------------------------------------------------
        public void c_ButtonImport_Click(object sender, EventArgs e)
        {
            // Imports into the folder chosen in V2SortFrm. A V2Scene sender imports that one
            // scene, and any other sender imports the checked cards. It is refused while loading,
            // and cancels when nothing is selected.
            if (threadShowData != null && threadShowData.IsAlive || threadThumb != null && threadThumb.IsAlive)
            {
                MessageBox.Show("请等待显示完成后再进行导入操作");
            }
            else
            {
                V2ListObj target = new V2ListObj();
                target.id = V2SortFrm.show(getInputFileType());
                if (target.id == null || target.id == "")
                {
                    return;
                }
                List<V2Scene> list = new List<V2Scene>();
                if (sender is V2Scene)
                {
                    list.Add(sender as V2Scene);
                }
                else
                {
                    int selected = getSelectSceneCount(list);
                    if (selected == 0)
                    {
                        MessageBox.Show("未选中任何场景");
                        return;
                    }
                }
                add2Progressbar(target, list);
            }
        }
        #endregion

        /// <summary>
        /// Thumbnail consumer for the current page. The loaders add controls to listShowThumb and
        /// this loop takes them from the head, one at a time. It keeps running while isShowDataing
        /// is true or entries remain, and sleeps 100 ms when the queue is empty but loading is
        /// still going on. A failed showThumb is ignored. The entry is removed in finally so one
        /// bad item can't stall the queue. Adding and removing lock the list.
        /// </summary>
        private void threadShowThumb()
        {
            while (isShowDataing || listShowThumb.Count > 0)
            {
                if (listShowThumb.Count > 0)
                {
                    try
                    {
                        listShowThumb[0].showThumb();
                        // Recorded so clean can dispose the card's image and control when the
                        // folder is left.
                        listShowThumbGC.Add(listShowThumb[0]);
                    }
                    catch (Exception)
                    {

                    }
                    finally
                    {
                        try
                        {
                            lock (listShowThumb) listShowThumb.RemoveAt(0);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                else
                    Thread.Sleep(100);
            }
            // Clears any remaining entries once loading has ended and the loop exits.
            lock (listShowThumb) listShowThumb.Clear();
        }

        private void V2BaseManageFrm_Click(object sender, EventArgs e)
        {
            this.Focus();
        }

        private void flowLayoutPanel_fileView_Click(object sender, EventArgs e)
        {
            flowLayoutPanel_fileView.Focus();
        }

        public void onMsg(String msg)
        {
        }

        /// <summary>
        /// Finds the first card on the page whose scene ID matches, deletes its thumbnail, waits
        /// 500 ms and draws it again. Scenes not on the current page are ignored.
        /// </summary>
        void V2CommParameter.IV2ExtraMethod.ModifySuccessMethod(V2Scene Sence)
        {
            svUserControl[] objs = flowLayoutPanel_fileView.Controls.OfType<svUserControl>().ToArray();
            foreach (svUserControl u in objs)
            {
                if (u.v2Scene.ID.Equals(Sence.ID))
                {
                    u.delThumbnail();
                    Thread.Sleep(500);
                    u.showThumb();
                    break;
                }
            }
        }

        /// <summary>
        /// Keeps the gyroscope option visible only while optical flow stitching is off.
        /// </summary>
        private void checkBoxOld_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxGyroscope.Visible = !checkBoxOld.Checked;
        }

        /// <summary>
        /// Builds a V2Scene from a chosen directory and adds it to the folder picked in V2SortFrm.
        /// Only scenes typed "图片" or "视频" are accepted, whatever this form's type, and exceptions
        /// are written to the console.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog mFolderBrowserDialog = new FolderBrowserDialog();//实例化新对象

            if (mFolderBrowserDialog.ShowDialog() == DialogResult.OK)//弹出并判断用户的输入是否为确认信息
            {
                DirectoryInfo folder = new DirectoryInfo(mFolderBrowserDialog.SelectedPath);
                try
                {
                    V2Scene scene = new V2Scene(folder.FullName);

                    if (scene.type == "图片" || scene.type == "视频")
                    {
                        V2List.getInstance().addV2Scene(V2SortFrm.show(getInputFileType()), scene);
                    }
                    else
                        MessageBox.Show("无效文件数据");

                }
                catch (Exception ex)
                {
                    Console.WriteLine("导入工具：" + ex.ToString());
                }

            }
        }


        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container owns the components created with it, among them the image
            // list, tooltip and buttons.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(V2BaseManageFrm));
            this.panelManage = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.c_Button1 = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnV2Delete = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnV2NewFolder = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.imageListPhoto = new System.Windows.Forms.ImageList(this.components);
            this.panelManyOpt = new System.Windows.Forms.Panel();
            this.checkBoxGyroscope = new System.Windows.Forms.CheckBox();
            this.checkBoxOld = new System.Windows.Forms.CheckBox();
            this.checkBoxCheckALL = new System.Windows.Forms.CheckBox();
            this.btnStitchMany = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnUploadMany = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.btnDelMany = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.c_ButtonImport = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.BtnMovePano = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.BtnReturnBack = new calvaLio.Contrals.V2ButtonControl(this.components);
            this.flowLayoutPanel_fileView = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.listViewFile = new calvaLio.Contrals.DoubleBufferListView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.toolTipUsage = new System.Windows.Forms.ToolTip(this.components);
            this.panelPageContainer = new System.Windows.Forms.Panel();
            this.pagerControlMain = new calvaLio.Contrals.PagerControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelManage.SuspendLayout();
            this.panelManyOpt.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelPageContainer.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelManage
            // 
            this.panelManage.Controls.Add(this.button1);
            this.panelManage.Controls.Add(this.c_Button1);
            this.panelManage.Controls.Add(this.btnV2Delete);
            this.panelManage.Controls.Add(this.btnV2NewFolder);
            this.panelManage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelManage.Location = new System.Drawing.Point(0, 0);
            this.panelManage.Name = "panelManage";
            this.panelManage.Size = new System.Drawing.Size(1017, 77);
            this.panelManage.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(620, 29);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 10;
            this.button1.Text = "导入场景";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // c_Button1
            // 
            this.c_Button1.canSelect = false;
            this.c_Button1.dPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button1.dPic")));
            this.c_Button1.Location = new System.Drawing.Point(29, 12);
            this.c_Button1.mPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button1.mPic")));
            this.c_Button1.Name = "c_Button1";
            this.c_Button1.selected = false;
            this.c_Button1.Size = new System.Drawing.Size(108, 40);
            this.c_Button1.sPic = ((System.Drawing.Bitmap)(resources.GetObject("c_Button1.sPic")));
            this.c_Button1.TabIndex = 7;
            this.c_Button1.Text = "c_Button1";
            this.c_Button1.UseVisualStyleBackColor = true;
            this.c_Button1.Click += new System.EventHandler(this.c_Button1_Click);
            // 
            // btnV2Delete
            // 
            this.btnV2Delete.canSelect = false;
            this.btnV2Delete.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnV2Delete.dPic")));
            this.btnV2Delete.Location = new System.Drawing.Point(277, 12);
            this.btnV2Delete.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnV2Delete.mPic")));
            this.btnV2Delete.Name = "btnV2Delete";
            this.btnV2Delete.selected = false;
            this.btnV2Delete.Size = new System.Drawing.Size(82, 40);
            this.btnV2Delete.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnV2Delete.sPic")));
            this.btnV2Delete.TabIndex = 3;
            this.btnV2Delete.Text = "c_Button3";
            this.btnV2Delete.UseVisualStyleBackColor = true;
            this.btnV2Delete.Click += new System.EventHandler(this.btnV2Delete_Click);
            // 
            // btnV2NewFolder
            // 
            this.btnV2NewFolder.canSelect = false;
            this.btnV2NewFolder.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnV2NewFolder.dPic")));
            this.btnV2NewFolder.Location = new System.Drawing.Point(146, 12);
            this.btnV2NewFolder.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnV2NewFolder.mPic")));
            this.btnV2NewFolder.Name = "btnV2NewFolder";
            this.btnV2NewFolder.selected = false;
            this.btnV2NewFolder.Size = new System.Drawing.Size(122, 40);
            this.btnV2NewFolder.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnV2NewFolder.sPic")));
            this.btnV2NewFolder.TabIndex = 1;
            this.btnV2NewFolder.Text = "c_Button1";
            this.btnV2NewFolder.UseVisualStyleBackColor = true;
            this.btnV2NewFolder.Click += new System.EventHandler(this.btnV2NewFolder_Click);
            // 
            // imageListPhoto
            // 
            this.imageListPhoto.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListPhoto.ImageSize = new System.Drawing.Size(174, 91);
            this.imageListPhoto.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panelManyOpt
            // 
            this.panelManyOpt.Controls.Add(this.checkBoxGyroscope);
            this.panelManyOpt.Controls.Add(this.checkBoxOld);
            this.panelManyOpt.Controls.Add(this.checkBoxCheckALL);
            this.panelManyOpt.Controls.Add(this.btnStitchMany);
            this.panelManyOpt.Controls.Add(this.btnUploadMany);
            this.panelManyOpt.Controls.Add(this.btnDelMany);
            this.panelManyOpt.Controls.Add(this.c_ButtonImport);
            this.panelManyOpt.Controls.Add(this.BtnMovePano);
            this.panelManyOpt.Controls.Add(this.BtnReturnBack);
            this.panelManyOpt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelManyOpt.Location = new System.Drawing.Point(0, 0);
            this.panelManyOpt.Name = "panelManyOpt";
            this.panelManyOpt.Size = new System.Drawing.Size(1017, 77);
            this.panelManyOpt.TabIndex = 3;
            // 
            // checkBoxGyroscope
            // 
            this.checkBoxGyroscope.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxGyroscope.AutoSize = true;
            this.checkBoxGyroscope.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBoxGyroscope.Location = new System.Drawing.Point(750, 36);
            this.checkBoxGyroscope.Name = "checkBoxGyroscope";
            this.checkBoxGyroscope.Size = new System.Drawing.Size(87, 21);
            this.checkBoxGyroscope.TabIndex = 7;
            this.checkBoxGyroscope.Text = "陀螺仪矫正";
            this.checkBoxGyroscope.UseVisualStyleBackColor = true;
            // 
            // checkBoxOld
            // 
            this.checkBoxOld.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxOld.AutoSize = true;
            this.checkBoxOld.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBoxOld.Location = new System.Drawing.Point(853, 36);
            this.checkBoxOld.Name = "checkBoxOld";
            this.checkBoxOld.Size = new System.Drawing.Size(75, 21);
            this.checkBoxOld.TabIndex = 7;
            this.checkBoxOld.Text = "光流拼接";
            this.checkBoxOld.UseVisualStyleBackColor = true;
            this.checkBoxOld.CheckedChanged += new System.EventHandler(this.checkBoxOld_CheckedChanged);
            // 
            // checkBoxCheckALL
            // 
            this.checkBoxCheckALL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxCheckALL.AutoSize = true;
            this.checkBoxCheckALL.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBoxCheckALL.Location = new System.Drawing.Point(943, 36);
            this.checkBoxCheckALL.Name = "checkBoxCheckALL";
            this.checkBoxCheckALL.Size = new System.Drawing.Size(51, 21);
            this.checkBoxCheckALL.TabIndex = 4;
            this.checkBoxCheckALL.Text = "全选";
            this.checkBoxCheckALL.UseVisualStyleBackColor = true;
            this.checkBoxCheckALL.CheckedChanged += new System.EventHandler(this.checkBoxCheckALL_CheckedChanged);
            // 
            // btnStitchMany
            // 
            this.btnStitchMany.canSelect = false;
            this.btnStitchMany.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnStitchMany.dPic")));
            this.btnStitchMany.Location = new System.Drawing.Point(496, 12);
            this.btnStitchMany.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnStitchMany.mPic")));
            this.btnStitchMany.Name = "btnStitchMany";
            this.btnStitchMany.selected = false;
            this.btnStitchMany.Size = new System.Drawing.Size(108, 40);
            this.btnStitchMany.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnStitchMany.sPic")));
            this.btnStitchMany.TabIndex = 3;
            this.btnStitchMany.Text = "c_Button1";
            this.btnStitchMany.UseVisualStyleBackColor = true;
            this.btnStitchMany.Click += new System.EventHandler(this.btnStitchMany_Click);
            // 
            // btnUploadMany
            // 
            this.btnUploadMany.canSelect = false;
            this.btnUploadMany.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnUploadMany.dPic")));
            this.btnUploadMany.Location = new System.Drawing.Point(379, 12);
            this.btnUploadMany.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnUploadMany.mPic")));
            this.btnUploadMany.Name = "btnUploadMany";
            this.btnUploadMany.selected = false;
            this.btnUploadMany.Size = new System.Drawing.Size(108, 40);
            this.btnUploadMany.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnUploadMany.sPic")));
            this.btnUploadMany.TabIndex = 2;
            this.btnUploadMany.Text = "c_Button1";
            this.btnUploadMany.UseVisualStyleBackColor = true;
            this.btnUploadMany.Click += new System.EventHandler(this.btnUploadMany_Click);
            // 
            // btnDelMany
            // 
            this.btnDelMany.canSelect = false;
            this.btnDelMany.dPic = ((System.Drawing.Bitmap)(resources.GetObject("btnDelMany.dPic")));
            this.btnDelMany.Location = new System.Drawing.Point(146, 12);
            this.btnDelMany.mPic = ((System.Drawing.Bitmap)(resources.GetObject("btnDelMany.mPic")));
            this.btnDelMany.Name = "btnDelMany";
            this.btnDelMany.selected = false;
            this.btnDelMany.Size = new System.Drawing.Size(108, 40);
            this.btnDelMany.sPic = ((System.Drawing.Bitmap)(resources.GetObject("btnDelMany.sPic")));
            this.btnDelMany.TabIndex = 1;
            this.btnDelMany.Text = "c_Button1";
            this.btnDelMany.UseVisualStyleBackColor = true;
            this.btnDelMany.Click += new System.EventHandler(this.btnDelMany_Click);
            // 
            // c_ButtonImport
            // 
            this.c_ButtonImport.canSelect = false;
            this.c_ButtonImport.dPic = ((System.Drawing.Bitmap)(resources.GetObject("c_ButtonImport.dPic")));
            this.c_ButtonImport.Location = new System.Drawing.Point(263, 12);
            this.c_ButtonImport.mPic = ((System.Drawing.Bitmap)(resources.GetObject("c_ButtonImport.mPic")));
            this.c_ButtonImport.Name = "c_ButtonImport";
            this.c_ButtonImport.selected = false;
            this.c_ButtonImport.Size = new System.Drawing.Size(107, 40);
            this.c_ButtonImport.sPic = ((System.Drawing.Bitmap)(resources.GetObject("c_ButtonImport.sPic")));
            this.c_ButtonImport.TabIndex = 8;
            this.c_ButtonImport.Text = "c_Button2";
            this.c_ButtonImport.UseVisualStyleBackColor = true;
            this.c_ButtonImport.Click += new System.EventHandler(this.c_ButtonImport_Click);
            // 
            // BtnMovePano
            // 
            this.BtnMovePano.canSelect = false;
            this.BtnMovePano.dPic = ((System.Drawing.Bitmap)(resources.GetObject("BtnMovePano.dPic")));
            this.BtnMovePano.Location = new System.Drawing.Point(263, 12);
            this.BtnMovePano.mPic = ((System.Drawing.Bitmap)(resources.GetObject("BtnMovePano.mPic")));
            this.BtnMovePano.Name = "BtnMovePano";
            this.BtnMovePano.selected = false;
            this.BtnMovePano.Size = new System.Drawing.Size(107, 40);
            this.BtnMovePano.sPic = ((System.Drawing.Bitmap)(resources.GetObject("BtnMovePano.sPic")));
            this.BtnMovePano.TabIndex = 5;
            this.BtnMovePano.Text = "c_Button2";
            this.BtnMovePano.UseVisualStyleBackColor = true;
            this.BtnMovePano.Visible = false;
            this.BtnMovePano.Click += new System.EventHandler(this.c_Button2_Click);
            // 
            // BtnReturnBack
            // 
            this.BtnReturnBack.canSelect = false;
            this.BtnReturnBack.dPic = ((System.Drawing.Bitmap)(resources.GetObject("BtnReturnBack.dPic")));
            this.BtnReturnBack.Location = new System.Drawing.Point(29, 12);
            this.BtnReturnBack.mPic = ((System.Drawing.Bitmap)(resources.GetObject("BtnReturnBack.mPic")));
            this.BtnReturnBack.Name = "BtnReturnBack";
            this.BtnReturnBack.selected = false;
            this.BtnReturnBack.Size = new System.Drawing.Size(108, 40);
            this.BtnReturnBack.sPic = ((System.Drawing.Bitmap)(resources.GetObject("BtnReturnBack.sPic")));
            this.BtnReturnBack.TabIndex = 6;
            this.BtnReturnBack.Text = "c_Button1";
            this.BtnReturnBack.UseVisualStyleBackColor = true;
            this.BtnReturnBack.Click += new System.EventHandler(this.BtnReturnBack_Click);
            // 
            // flowLayoutPanel_fileView
            // 
            this.flowLayoutPanel_fileView.AutoScroll = true;
            this.flowLayoutPanel_fileView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel_fileView.Location = new System.Drawing.Point(19, 0);
            this.flowLayoutPanel_fileView.Margin = new System.Windows.Forms.Padding(1);
            this.flowLayoutPanel_fileView.Name = "flowLayoutPanel_fileView";
            this.flowLayoutPanel_fileView.Size = new System.Drawing.Size(998, 427);
            this.flowLayoutPanel_fileView.TabIndex = 76;
            this.flowLayoutPanel_fileView.Click += new System.EventHandler(this.flowLayoutPanel_fileView_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.listViewFile);
            this.panel1.Controls.Add(this.flowLayoutPanel_fileView);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 77);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1017, 427);
            this.panel1.TabIndex = 3;
            // 
            // listViewFile
            // 
            this.listViewFile.BackColor = System.Drawing.Color.White;
            this.listViewFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewFile.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listViewFile.LargeImageList = this.imageListPhoto;
            this.listViewFile.Location = new System.Drawing.Point(19, 0);
            this.listViewFile.Margin = new System.Windows.Forms.Padding(0);
            this.listViewFile.Name = "listViewFile";
            this.listViewFile.Size = new System.Drawing.Size(998, 427);
            this.listViewFile.TabIndex = 2;
            this.listViewFile.UseCompatibleStateImageBehavior = false;
            this.listViewFile.DoubleClick += new System.EventHandler(this.listViewFile_DoubleClick);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.White;
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(19, 427);
            this.panel5.TabIndex = 77;
            // 
            // panelPageContainer
            // 
            this.panelPageContainer.Controls.Add(this.pagerControlMain);
            this.panelPageContainer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelPageContainer.Location = new System.Drawing.Point(0, 504);
            this.panelPageContainer.Name = "panelPageContainer";
            this.panelPageContainer.Size = new System.Drawing.Size(1017, 33);
            this.panelPageContainer.TabIndex = 77;
            // 
            // pagerControlMain
            // 
            this.pagerControlMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pagerControlMain.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pagerControlMain.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(78)))), ((int)(((byte)(151)))));
            this.pagerControlMain.JumpText = "跳转";
            this.pagerControlMain.Location = new System.Drawing.Point(19, 0);
            this.pagerControlMain.Name = "pagerControlMain";
            this.pagerControlMain.PageIndex = 1;
            this.pagerControlMain.PageSize = 20;
            this.pagerControlMain.RecordCount = 0;
            this.pagerControlMain.Size = new System.Drawing.Size(579, 33);
            this.pagerControlMain.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.panelManyOpt);
            this.panel2.Controls.Add(this.panelManage);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1017, 77);
            this.panel2.TabIndex = 78;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 66);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1017, 1);
            this.panel4.TabIndex = 4;
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 67);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1017, 10);
            this.panel3.TabIndex = 4;
            // 
            // V2BaseManageFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(1017, 537);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelPageContainer);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "V2BaseManageFrm";
            this.Text = "V2PicOrVideoManage";
            this.Load += new System.EventHandler(this.V2BaseManageFrm_Load);
            this.Click += new System.EventHandler(this.V2BaseManageFrm_Click);
            this.panelManage.ResumeLayout(false);
            this.panelManyOpt.ResumeLayout(false);
            this.panelManyOpt.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panelPageContainer.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion
    }
}
