/*
 * Shows a two-level browser of panoramas in one list view: the root level lists the user's and
 * shared folders (sort rows) followed by root panoramas, and opening a folder lists only its
 * panoramas behind a "back to root" item. Image slot 0 marks folders, 1 the back item and 2 a
 * thumbnail still downloading, while loaded thumbnails are bound by key and so report ImageIndex
 * -1; the click handlers rely on this to tell item kinds apart. The isRoot flag records which
 * level is shown, so reLoadData can rebuild that same level after edits or download events.
 * Missing thumbnails are fetched asynchronously and attached when each download completes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using CSFunction;
using CSFunction.UControl;
using calvaLio.AlertFrm;
using calvaLio.Contrals;
using calvaLio.DAL;
using calvaLio.Model;
using calvaLio.VR;
using Sort = calvaLio.DAL.Sort;
using Quanjing = calvaLio.DAL.Quanjing;

namespace calvaLio
{
    public partial class IndexFrm : Form
    {
        /// <summary>
        /// Captured on the constructing thread so that download events raised elsewhere can be
        /// marshalled back to it before the list is touched.
        /// </summary>
        private readonly SynchronizationContext _pUIThread;
        private bool isRoot;
        private MainFrm mainFrm;

        public IndexFrm(MainFrm mainFrm)
        {
            this.mainFrm = mainFrm;
            InitializeComponent();
            _pUIThread = SynchronizationContext.Current;
            // The same handler serves both download-list completion and panorama deletion events,
            // and both are unsubscribed on Disposed so these static events stop calling into a
            // closed form.
            DownQJ.DeleteQJHandler += Downloadlist_DownloadFileCompleted;
            Downloadlist.DownloadFileCompleted += Downloadlist_DownloadFileCompleted;
            Disposed += delegate
            {
                DownQJ.DeleteQJHandler -= Downloadlist_DownloadFileCompleted;
                Downloadlist.DownloadFileCompleted -= Downloadlist_DownloadFileCompleted;
            };
            WinAPI.SendMessage(this.listView1.Handle, 4149, 0, 8585408);
        }

        /// <summary>
        /// Posts the refresh rather than running it directly, since the list view and image list
        /// must only be changed on the thread that owns them.
        /// </summary>
        private void Downloadlist_DownloadFileCompleted(object sender, EventArgs e)
        {
            _pUIThread.Post(delegate(object a)
            {
                reLoadData();
            }, null);
        }

        private void IndexFrm_Load(object sender, EventArgs e)
        {
            loadData();
        }

        /// <summary>
        /// At folder level, item 0 is always the back item, whose Name holds the open folder's
        /// s_id, so passing it to loadData(lvi) rebuilds that same folder.
        /// </summary>
        private void reLoadData()
        {
            if (isRoot)
                loadData();
            else
                loadData(listView1.Items[0]);
        }

        private void loadData()
        {
            // Clearing the image list and re-adding the three built-in images in this order keeps
            // indices 0, 1 and 2 fixed for folder, back item and loading placeholder.
            isRoot = true;
            plBtn.Visible = true;
            listView1.Items.Clear();
            imageList1.Images.Clear();
            imageList1.Images.Add(Properties.Resources.Folder);
            imageList1.Images.Add(Properties.Resources.OpenFolder);
            imageList1.Images.Add(Properties.Resources.Load);

            var s = new Sort();
            // Matches folders owned by the current user or with an empty u_id; a null user id
            // becomes empty, and single quotes are doubled so a name like O'Neil stays inside the
            // SQL literal.
            var itemsSort = s.GetList("u_id='" + (Loginer.user.userid ?? "").Replace("'", "''") + "' or u_id=''");
            for (var i = 0; i < itemsSort.Rows.Count; i++)
            {
                var dr = itemsSort.Rows[i];
                var lvi = new ListViewItem();
                lvi.Name = dr["s_id"].ToString();
                lvi.Text = dr["s_name"].ToString();
                lvi.ImageIndex = 0;
                listView1.Items.Add(lvi);
            }

            var d = new Quanjing();
            var items = d.GetRootList();

            for (var i = 0; i < items.Rows.Count; i++)
            {
                var dr = items.Rows[i];
                var lvi = new ListViewItem();
                // The DataRow is kept in Tag so the move, delete and menu actions can read its
                // columns later.
                lvi.Tag = dr;
                var lvName = dr["q_id"].ToString();
                lvi.Name = lvName;
                var imgUrl = SysApi.qjDocPath + "\\" + dr["q_id"] + "\\index.png";
                // The thumbnail is cached at <qjDocPath>\<q_id>\index.png; when absent the item
                // shows the placeholder and the q_id is passed as user state so the completion
                // handler can find it.
                if (!File.Exists(imgUrl))
                {
                    lvi.ImageIndex = 2;

                    using (var webClient = new WebClient())
                    {
                        webClient.DownloadFileCompleted += wc_DownloadFileCompleted;
                        webClient.DownloadFileAsync(new Uri(dr["q_thumbnail"].ToString()), imgUrl, lvName);
                    }
                }
                else
                {
                    Image img;
                    using (FileStream fs = File.OpenRead(imgUrl))
                    {
                        try
                        {
                            // Copying into a new Bitmap detaches the image from the stream, so the
                            // file is closed at the end of the using block; an undecodable file
                            // falls back to AppConfig.IMG_HEADER.
                            using (Image file = Image.FromStream(fs)) img = new Bitmap(file);
                        }
                        catch
                        {
                            img = AppConfig.IMG_HEADER;
                        }
                    }
                    // Keyed by q_id, which is also the item's Name, so image and item can be
                    // matched by the same string.
                    imageList1.Images.Add(lvName, img);
                    lvi.ImageKey = lvName;
                }
                lvi.Text = dr["q_title"].ToString();
                listView1.Items.Add(lvi);
            }
        }

        /// <summary>
        /// On error or cancellation nothing changes and the item keeps the loading placeholder.
        /// </summary>
        private void wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error == null && !e.Cancelled)
            {
                var lvName = e.UserState.ToString();
                Image img;
                using (FileStream fs = File.OpenRead(SysApi.qjDocPath + "\\" + e.UserState + "\\index.png"))
                {
                    try
                    {
                        using (Image file = Image.FromStream(fs)) img = new Bitmap(file);
                    }
                    catch
                    {
                        img = AppConfig.IMG_HEADER;
                    }
                }
                imageList1.Images.Add(lvName, img);
                // The list may have been rebuilt since the download began, so the item is looked
                // up by key and skipped when it is no longer shown.
                ListViewItem lvi = listView1.Items[lvName];
                if (lvi != null)
                    lvi.ImageKey = lvName;
            }
        }

        private void loadData(ListViewItem lvi)
        {
            isRoot = false;
            plBtn.Visible = false;
            // The chosen item's Name is the folder's s_id, whether it came from a folder item or
            // from the back item.
            var folderName = lvi.Name.ToString();
            listView1.Items.Clear();
            imageList1.Images.Clear();
            imageList1.Images.Add(Properties.Resources.Folder);
            imageList1.Images.Add(Properties.Resources.OpenFolder);
            imageList1.Images.Add(Properties.Resources.Load);
            var item = new ListViewItem();
            // Back item with image 1; double-clicking it returns to the root, and its Name keeps
            // the folder id for reLoadData.
            item.Text = "返回根目录";
            item.Name = folderName;
            item.ImageIndex = 1;
            listView1.Items.Add(item);
            var p = new Quanjing();
            var items = p.GetListBySort(folderName);

            for (var k = 0; k < items.Rows.Count; k++)
            {
                var dr = items.Rows[k];
                // Rows belonging to another folder are skipped, so only exact s_id matches are
                // listed.
                if (dr["s_id"].ToString() != folderName)
                {
                    continue;
                }
                var qjItem = new ListViewItem();
                qjItem.Tag = dr;
                var lvName = dr["q_id"].ToString();
                qjItem.Name = lvName;
                var imgUrl = SysApi.qjDocPath + "\\" + dr["q_id"] + "\\index.png";
                if (!File.Exists(imgUrl))
                {
                    qjItem.ImageIndex = 2;

                    using (var webClient = new WebClient())
                    {
                        webClient.DownloadFileCompleted += wc_DownloadFileCompleted;
                        webClient.DownloadFileAsync(new Uri(dr["q_thumbnail"].ToString()), imgUrl, lvName);
                    }
                }
                else
                {
                    Image img;
                    using (FileStream fs = File.OpenRead(imgUrl))
                    {
                        try
                        {
                            using (Image file = Image.FromStream(fs)) img = new Bitmap(file);
                        }
                        catch
                        {
                            img = AppConfig.IMG_HEADER;
                        }
                    }
                    imageList1.Images.Add(lvName, img);
                    qjItem.ImageKey = lvName;
                }
                qjItem.Text = dr["q_title"].ToString();
                listView1.Items.Add(qjItem);
            }
        }


        /// <summary>
        /// Creates a folder only at root level; an empty name cancels, and otherwise the root view
        /// is reloaded, which from inside a folder means returning to the root.
        /// </summary>
        private void btnNewFolder_Click(object sender, EventArgs e)
        {
            if (isRoot)
            {
                var folderName = FolderFrm.show("请输入新建文件夹名称", "提示");
                if (folderName.Length == 0)
                    return;
                var sortD = new Sort();
                var sortM = new Model.Sort();
                sortM.sname = folderName;
                sortM.userid = Loginer.user.userid;
                sortD.Add(sortM);
            }
            loadData();
        }


        private void c_Button2_Click(object sender, EventArgs e)
        {
            // Accepts only panorama items: index -1 (thumbnail loaded) or 2 (still loading);
            // folders (0) and the back item (1) are ignored.
            if (listView1.SelectedItems.Count < 1 || (listView1.FocusedItem.ImageIndex < 2 && listView1.FocusedItem.ImageIndex != -1))
                return;
            var sortid = SortFrm.show();
            if (sortid.Length == 0)
                return;

            // Every column of the stored row is copied into the model unchanged except sortid, so
            // Update moves the panorama to the chosen folder.
            DataRow dr = (DataRow)listView1.FocusedItem.Tag;
            var qj = new Model.Quanjing();
            qj.archive = dr["q_archive"].ToString();
            qj.icon = dr["q_icon"].ToString();
            qj.intro = dr["q_intro"].ToString();
            qj.mob = dr["q_mob"].ToString();
            qj.pc = dr["q_pc"].ToString();
            qj.qrcode = dr["q_qrcode"].ToString();
            qj.sharetitle = dr["q_sharetitle"].ToString();
            qj.sid = dr["q_id"].ToString();
            qj.sortid = sortid;
            qj.thumbnail = dr["q_thumbnail"].ToString();
            qj.title = dr["q_title"].ToString();
            qj.userid = dr["u_id"].ToString();
            qj.version = dr["q_version"].ToString();
            qj.k = dr["q_k"].ToString();
            var qjy = new Quanjing();
            qjy.Update(qj);
            reLoadData();
        }

        private void c_Button3_Click(object sender, EventArgs e)
        {
            var lv = listView1.FocusedItem;
            // The back item cannot be deleted; a panorama still showing the placeholder (index 2)
            // matches neither branch below and is left as is.
            if (listView1.SelectedItems.Count < 1 || lv.ImageIndex == 1)
                return;
            var qjy = new Quanjing();
            if (lv.ImageIndex == 0)
            {

                // A folder that still holds panoramas is refused, so entries are never left
                // pointing at a deleted sort.
                if (qjy.GetListBySort(lv.Name).Rows.Count > 0)
                {
                    MessageBox.Show("该目录包含全景，不能直接删除！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (MessageBox.Show("确认删除" + lv.Text + "？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                    return;
                var s = new Sort();
                s.Delete(lv.Name);
                reLoadData();
            }
            else if (lv.ImageIndex < 0)
            {
                if (MessageBox.Show("确认删除" + lv.Text + "？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                    return;
                // The record is deleted for the current user; the local files are removed only
                // when no record with this q_id remains, so content still listed elsewhere keeps
                // its files.
                qjy.Delete(lv.Name, Loginer.user.userid);
                reLoadData();
                if (!qjy.Exists(lv.Name))
                {
                    DeleteFolder(SysApi.qjDocPath + "\\" + lv.Name);
                }
            }
        }

        /// <summary>
        /// Deletes files directly and recurses into subfolders before removing the directory
        /// itself; a missing directory is ignored.
        /// </summary>
        public void DeleteFolder(string dir)
        {
            if (Directory.Exists(dir)) //如果存在这个文件夹删除之 
            {
                foreach (string d in Directory.GetFileSystemEntries(dir))
                {
                    if (File.Exists(d))
                        File.Delete(d);//直接删除其中的文件  
                    else
                        DeleteFolder(d);//递归删除子文件夹 
                }
                Directory.Delete(dir, true);
            }
        }


        /// <summary>
        /// Resizes the form, both panels and the list view to the same size.
        /// </summary>
        internal void setPanelSize(Size size)
        {
            Width = size.Width;
            Size = size;
            panel1.Size = size;
            c_Panel1.Size = size;
            listView1.Size = size;
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            var fItem = listView1.FocusedItem;
            // A double-click with no focused item does nothing.
            if (fItem == null)
            {
            }
            else if (fItem.ImageIndex == 0)
            {
                this.loadData(fItem);
            }
            else if (fItem.ImageIndex == 1)
            {
                loadData();
            }
            else
            {
                DataRow dr = (DataRow)fItem.Tag;
                string dotype = MenuFrm.show(dr);
                if (dotype == "Show")
                {
                    var path = "";
                    // On XP the page is opened from the local file path, otherwise through the
                    // local host URL under Data/SVRQJ.
                    if (AppConfig.isXP)
                    {
                        path = SysApi.qjDocPath + "/" + fItem.Name + "/index.html";
                    }
                    else
                    {
                        path = AppConfig.LOCALHOST + "Data/SVRQJ/" + fItem.Name + "/index.html";
                    }

                    if (dr["q_k"].ToString().Length > 0)
                    {
                        // When the row has a q_k value, its 32-character MD5 hex string is cut to
                        // the 16 characters starting at index 4 (characters 5 to 20) and appended
                        // as the k query parameter.
                        string k = CSFunction.Encrypt.Get32MD5(dr["q_k"].ToString());
                        k = k.Substring(4, 16);
                        path = (path + "?k=" + k);
                    }
                    var upd = new Quanjing();
                    // Records the opening time before the page is shown; the cast requires the
                    // form's Owner to be a MainFrm.
                    upd.UpdateTime(fItem.Name);
                    ((MainFrm)this.Owner).doShow(path);
                }
                else if (dotype == "Design")
                {
                    ((MainFrm)this.Owner).doDesign(
                        "http://portal.example/index.php?c=member&a=design&quanjingid=" + fItem.Name + "&extend=show");
                }
                else if (dotype == "Share") {//分享打包
                    // Sharing needs the packaging component at AppConfig.SHARE_ZIP; without it
                    // only a message is shown.
                    if (FileHelper.empty(AppConfig.SHARE_ZIP))
                    {
                        MessageBox.Show("打包分享组件不存在,请更新。");
                    }
                    else {
                        //组装满景 及 目的路径
                        string qjPath = SysApi.qjDocPath + "\\" + fItem.Name + "\\";
                        string sharePath = AppConfig.PHTH_APP_DATA + "Share\\";
                        // The archive is named after the item's display title and written to the
                        // Share folder under the app data path.
                        string shareZip = sharePath + fItem.Text + ".zip";

                        DialogShareProgress dsp = new DialogShareProgress();
                        dsp.qjPath = qjPath;
                        dsp.sharePath = sharePath;
                        dsp.shareZip = shareZip;
                        dsp.dr = dr;
                        dsp.name = fItem.Name;
                        // The worker is set up before ShowDialog, which blocks until the dialog
                        // closes; it starts once the dialog is shown.
                        dsp.startThread();
                        dsp.ShowDialog();
                    }

                }
            }
        }

        private void c_Button1_Click(object sender, EventArgs e)
        {
            // The flag is set first so mainFrm receives and keeps the opened state.
            AppConfig.isOpenCamearForm = true;
            mainFrm.showOrHideCameraForm(AppConfig.isOpenCamearForm);
        }
    }
}
