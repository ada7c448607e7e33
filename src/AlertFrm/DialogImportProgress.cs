/*
 * Imports the checked panorama scenes of a list into numbered local folders on a worker thread and
 * shows the progress in this dialog. The caller passes the scenes with setSceneList and the target
 * with setViewAndID, calls startThread and then shows the dialog. import counts the files, then
 * copyToLocal handles each scene: it copies its four main files, HDR images and videos (or fetches
 * them over HTTP when IsWifi is set), moves local originals into a dated BAK folder, removes the
 * scene's tile, writes metadata and adds the scene to the list. The now* fields share the scene in
 * progress with the cancel button, which rolls it back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using calvaLio.Model;
using calvaLio.VR;
using System.IO;

namespace calvaLio.AlertFrm
{
    public partial class DialogImportProgress : CSFunction.UControl.C_Form
    {
        /// <summary>
        /// Created by startThread and aborted by the cancel button while it is still alive.
        /// </summary>
        private Thread importThread;
        /// <summary>
        /// Only the scenes whose isChecked is set are imported, and each one is unchecked once it
        /// is handled.
        /// </summary>
        private List<V2Scene> sceneList;

        /// <summary>
        /// Folder of the scene in progress; cancel deletes it while nowCopied is false.
        /// </summary>
        private string ScencePath = "";

        /// <summary>
        /// The streams CopyFile has open are kept in fields so that cancel can close them after
        /// aborting the worker, releasing the files before the folder is deleted.
        /// </summary>
        private FileStream fsRead;
        private FileStream fsWrite;
        private V2Scene nowV2Scene;
        /// <summary>
        /// Snapshots of the scene's original paths, taken before copyToLocal overwrites the scene's
        /// arrays in place; moveToBak reads them and cancel restores path and pathThumb from them.
        /// </summary>
        private string[] nowPath;
        private string[] nowPathThumb;
        private string[] nowPathTxt;
        /// <summary>
        /// Set once the scene in progress is copied: from then on its originals may be in backup
        /// and the copy is the scene's, so cancel no longer deletes it or restores the paths.
        /// </summary>
        private bool nowCopied;

        /// <summary>
        /// Backup subfolder name, fixed at construction, so every file of one run lands in the same
        /// BAK folder.
        /// </summary>
        private string dir;

        /// <summary>
        /// When true, source paths are URLs fetched over HTTP and the originals are never moved to
        /// backup.
        /// </summary>
        private bool IsWifi = false;

        /// <summary>
        /// count is the total file count (4 per checked scene plus its videos), nowCount the main
        /// files finished so far, size the whole-percent step per file; size starts at 1 so it is
        /// never zero before import sets it.
        /// </summary>
        private int count = 0;
        private int nowCount = 0;
        private int size = 1;

        private delegate void InvokeHandler();

        #region 构画函数
        /// <summary>
        /// iswifi selects HTTP download instead of a local copy for the whole run.
        /// </summary>
        public DialogImportProgress(bool iswifi = false)
        {
            InitializeComponent();
            dir = getTime();
            IsWifi = iswifi;
        }
        private void DialogImportProgress_Load(object sender, EventArgs e)
        {
        }
        #endregion
        //开始一个线程
        public void startThread()
        {
            // The thread only starts on Shown, so calling this before the dialog is displayed is
            // required; calling it after Shown has fired never starts the import.
            importThread = new Thread(new ThreadStart(import));
            // The worker updates and closes this dialog, so it starts once the dialog is shown.
            Shown += (s, e) => importThread.Start();
        }
        FlowLayoutPanel view;
        string list_id;
        /// <summary>
        /// list_id names the project list that receives the imported scenes; view is the panel
        /// whose scene tiles are removed on import.
        /// </summary>
        public void setViewAndID(string list_id, FlowLayoutPanel view)
        {
            this.list_id = list_id;
            this.view = view;
        }
        //获取ID
        private int getID()
        {
            // Starts at the stored index (1 if none) and advances while the folder of that number
            // is not empty; stored 5 with folders 5 and 6 in use gives 7, and 7 is stored so the
            // next search starts there.
            int i = NoSql.getInt("PHTH_APP_SCENE_V2_INDEX", 1);
            while (!FileHelper.empty(AppConfig.PHTH_APP_SCENE_V2 + i + "\\"))
            {
                i++;
            }
            NoSql.putInt("PHTH_APP_SCENE_V2_INDEX", i);
            return i;
        }

        string getTime()
        {
            // Only the date part is used, so runs on the same day share one backup folder.
            return DateTime.Now.ToString("yyyy_MM_dd");
        }

        //移动到备份目录
        public void moveToBak()
        {
            // Needs nowPath, nowPathThumb, nowPathTxt and nowV2Scene set by copyToLocal for the
            // current scene.
            foreach (string str in nowPath)
            {
                moveSingleFileToBak(str);
                // Besides each main file it also moves the file in the same folder whose name has
                // "AA" replaced by "AB", if such a file exists.
                moveSingleFileToBak(Path.GetDirectoryName(str) + "\\" + Path.GetFileName(str).Replace("AA", "AB"));
            }

            foreach (string str in nowPathThumb)
            {
                moveSingleFileToBak(str);
            }

            foreach (string str in nowPathTxt)
            {
                moveSingleFileToBak(str);
            }

            // After the swap in optMulvideo, video_path_tmp holds the source video paths (none for a
            // scene without video lists).
            if (nowV2Scene.video_path_tmp != null)
            foreach (List<string> list in nowV2Scene.video_path_tmp)
            {
                if (list == null) continue;
                foreach (string str in list)
                {
                    moveSingleFileToBak(str);
                    moveSingleFileToBak(Path.GetDirectoryName(str) + "\\" + Path.GetFileName(str).Replace("AA", "AB"));
                }
            }

            // Drops the source video paths once they are moved, so the scene keeps only the copied
            // paths.
            nowV2Scene.video_path_tmp = null;
        }

        void moveSingleFileToBak(string filePath)
        {
            // Skips empty paths, paths already containing BAK and missing files; the backup goes
            // on the file's own drive, so D:\x\a.jpg moves to D:\BAK\<dir>\a.jpg.
            if (!string.IsNullOrEmpty(filePath) && !filePath.Contains("BAK") && File.Exists(filePath))
            {
                string bakDir = filePath.Substring(0, 1) + ":\\BAK\\" + dir + "\\";
                FileInfo fi = new FileInfo(filePath);
                FileHelper.creat(bakDir);
                FileHelper.cut(filePath, bakDir + fi.Name);
            }
        }

        void optMulvideo(List<string>[] srcPaths, string desPath)
        {
            // The fixed 4 is passed to CopyFile as its index, so video copies show as "4 (nn%)" in
            // the title.
            int type = 4;
            int index = -1;
            // A scene may have no video lists at all (see import)
            if (srcPaths != null)
            foreach (List<string> list in srcPaths)
            {
                // index advances for null lists too, so the copy is filed under the same list
                // position as its source.
                index++;
                if (list == null) continue;
                foreach (string file in list)
                {
                    FileInfo fi = new FileInfo(file);
                    string des = desPath + fi.Name;
                    CopyFile(type, file, des);
                    // A file that could not be copied keeps its source path, as the main files do.
                    nowV2Scene.addVideoToTemp(index, File.Exists(des) ? des : file);
                }
            }
            // Swaps the lists: video_path now holds the copies and video_path_tmp the sources,
            // which moveToBak then moves to backup.
            List<string>[] copies = nowV2Scene.video_path_tmp;
            nowV2Scene.video_path_tmp = nowV2Scene.video_path;
            nowV2Scene.video_path = copies;
        }

        /// <summary>
        /// Moves every file of each video list of the given scene to backup, reading each list
        /// through an array copy.
        /// </summary>
        void moveMuliVideo(V2Scene v2Scene)
        {
            foreach (List<string> list in v2Scene.video_path)
            {
                if (list.Count > 0)
                {
                    string[] fs = list.ToArray();
                    foreach (string f in fs)
                    {
                        moveSingleFileToBak(f);
                    }
                }
            }
        }

        //复制一个全景到本地
        private string copyToLocal(V2Scene v2Scene)
        {
            // Publishes the scene and resets nowCopied before any copying, so a cancel during this
            // call rolls back this scene.
            nowV2Scene = v2Scene;
            nowCopied = false;
            bool copyFailed = false;
            nowPath = new string[4];
            nowPathThumb = new string[4];
            nowPathTxt = new string[4];
            // Only the first four slots are snapshotted. The text path is the folder plus the
            // second '_'-separated part of the name, so IMG_0042_x.jpg gives 0042.txt; a name
            // without '_' throws and leaves that slot null, which moveSingleFileToBak skips.
            for (int i = 0; i < 4; i++)
            {
                nowPath[i] = v2Scene.path[i];
                nowPathThumb[i] = v2Scene.pathThumb[i];
                try
                {
                    nowPathTxt[i] = Path.GetDirectoryName(v2Scene.path[i]) + "\\" + Path.GetFileNameWithoutExtension(v2Scene.path[i]).Split('_')[1] + ".txt";
                }
                catch
                {
                }
            }

            // Each scene gets a fresh numbered folder from getID.
            ScencePath = AppConfig.PHTH_APP_SCENE_V2 + getID() + "\\";
            FileHelper.creat(ScencePath);
            for (int i = 0; i < v2Scene.path.Length; i++)
            {
                try
                {
                    //生成一个新的地址
                    string des = ScencePath + Path.GetFileName(v2Scene.path[i]);
                    // The extension is lower-cased and the slot number appended, so slot 2's
                    // pano.JPG becomes pano_2.jpg.
                    if (v2Scene.path[i].EndsWith(".jpg") || v2Scene.path[i].EndsWith(".JPG"))
                    {
                        des = des.Replace(".JPG", ".jpg");
                        des = des.Replace(".jpg", "_" + i + ".jpg");
                        // File.Copy overwrites a file of the same name in the target folder.
                        if (!IsWifi)
                        {
                            //复制文件
                            File.Copy(v2Scene.path[i], des, true);
                            // With HDR on, the path_2 and path_3 images of the slot are copied
                            // with the same renaming and their entries are repointed to the
                            // copies.
                            if (v2Scene.HDR == "开")
                            {
                                FileInfo fi2 = new FileInfo(v2Scene.path_2[i]);
                                string des2 = ScencePath + fi2.Name;
                                des2 = des2.Replace(".JPG", ".jpg");
                                des2 = des2.Replace(".jpg", "_" + i + ".jpg");
                                File.Copy(v2Scene.path_2[i], des2, true);
                                v2Scene.path_2[i] = des2;

                                FileInfo fi3 = new FileInfo(v2Scene.path_3[i]);
                                string des3 = ScencePath + fi3.Name;
                                des3 = des3.Replace(".JPG", ".jpg");
                                des3 = des3.Replace(".jpg", "_" + i + ".jpg");
                                File.Copy(v2Scene.path_3[i], des3, true);
                                v2Scene.path_3[i] = des3;
                            }
                        }
                        else
                        {
                            // A failed main download deletes the whole scene folder and returns
                            // before videos, backup, metadata or list update; nowCopied stays
                            // false and the scene stays checked.
                            if (!HttpDownload(v2Scene.path[i], des))
                            {
                                MessageBox.Show("wifi下载失败 ： " + v2Scene.path[i]);
                                if (System.IO.Directory.Exists(ScencePath)) System.IO.Directory.Delete(ScencePath, true);
                                return "xxxxxx";
                            }
                            if (v2Scene.HDR == "开")
                            {
                                string des2 = ScencePath + Path.GetFileName(v2Scene.path_2[i]);
                                des2 = des2.Replace(".JPG", ".jpg");
                                des2 = des2.Replace(".jpg", "_" + i + ".jpg");
                                // The HDR downloads' results are not checked; the entries point to
                                // the local name either way.
                                HttpDownload(v2Scene.path_2[i], des2);
                                v2Scene.path_2[i] = des2;

                                string des3 = ScencePath + Path.GetFileName(v2Scene.path_3[i]);
                                des3 = des3.Replace(".JPG", ".jpg");
                                des3 = des3.Replace(".jpg", "_" + i + ".jpg");
                                HttpDownload(v2Scene.path_3[i], des3);
                                v2Scene.path_3[i] = des3;
                            }
                        }
                    }
                    else
                    {
                        // Any non-jpg file is renamed as an mp4 and copied by CopyFile, which
                        // reports progress under the slot number; CopyFile does not throw for a
                        // missing local source.
                        des = des.Replace(".MP4", ".mp4");
                        des = des.Replace(".mp4", "_" + i + ".mp4");
                        CopyFile(i, v2Scene.path[i], des);
                    }

                    // The scene's own arrays are overwritten here, which is why cancel restores
                    // them from the snapshots; the thumbnail path is the new file name plus
                    // ".thumb".
                    v2Scene.path[i] = des;
                    v2Scene.pathThumb[i] = des + ".thumb";

                    nowCount++;
                    // Coarse per-file progress; import sets the exact value after each scene.
                    setValue(nowCount * size);
                }
                catch (Exception ex)
                {
                    // A failed file is logged and skipped, and its path entry keeps the source
                    // value; the scene's originals then stay where they are.
                    Console.WriteLine("import:" + ex);
                    copyFailed = true;
                }
            }

            // Videos are copied only after the main files; from then on cancel leaves the folder
            // and paths alone.
            optMulvideo(v2Scene.video_path, ScencePath);
            nowCopied = true;
            //移动图像和视频到backup目录
            if (!IsWifi && !copyFailed) moveToBak();
            //刷新一个图标
            if (v2Scene.view != null)
            {
                v2Scene.view.reflable("已导入");
            }
            //从view中把这个图标对象移除
            v2Scene.isChecked = false;
            // The tile belongs to the UI thread: it is removed and disposed there (not when the
            // dialog has been closed, as setTitle).
            try
            {
            // Invoke fails once the dialog is closed; the tile is then left as it is and the
            // import goes on.
            Invoke(new InvokeHandler(delegate
            {
            if (view != null)
            {
                view.Controls.Remove(v2Scene.view);
            }
            if (v2Scene.view != null)
            {
                v2Scene.view.disposeImage();
                v2Scene.view.Dispose();
                v2Scene.view = null;
            }
            }));
            }
            catch
            {
            }
            // Creation time, file name and mac are saved as separate files inside the scene
            // folder.
            FileHelper.filePutContet(ScencePath + AppConfig.CREAT_TIME, v2Scene.creatTime);
            FileHelper.filePutContet(ScencePath + AppConfig.NAME_PROJECT, v2Scene.fileName);
            FileHelper.filePutContet(ScencePath + AppConfig.MAC, v2Scene.mac);

            // The scene is repointed to its folder and only then added to the list and marked
            // local; the returned string is ignored by import.
            v2Scene.refPathLocal(ScencePath);
            //将这个全景增加到工程列表中
            V2List.getInstance().addV2Scene(list_id, v2Scene);
            v2Scene.Model = V2Scene.SceneModel.Local;
            return "xxxxxx";
        }

        /// <summary>  
        /// Http下载文件  
        /// </summary>  
        public bool HttpDownload(string url, string path)
        {
            // Downloads into path + ".temp" and renames it only after the whole body is read, so a
            // partial download never has the final name; a leftover temp file is deleted first
            // because Append mode would extend it.
            string tempPath = path + ".temp";
            if (File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }
            FileStream fs = null;
            Stream stream = null;
            try
            {
                fs = new FileStream(tempPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                HttpWebRequest Web_Request = WebRequest.Create(url) as HttpWebRequest;
                HttpWebResponse Web_Response = Web_Request.GetResponse() as HttpWebResponse;
                stream = Web_Response.GetResponseStream();

                byte[] bArr = new byte[1024];
                int bytesRead = stream.Read(bArr, 0, bArr.Length);
                while (bytesRead > 0)
                {
                    fs.Write(bArr, 0, bytesRead);
                    bytesRead = stream.Read(bArr, 0, bArr.Length);
                }
                fs.Close();
                stream.Close();

                // File.Move throws if path already exists, so the method then returns false.
                File.Move(tempPath, path);
                return true;
            }
            catch (Exception e)
            {
                if (fs != null) fs.Close();
                if (stream != null) stream.Close();
                Console.WriteLine("HttpDownload : " + e.ToString());
                return false;
            }
        }

        //开始导入
        private void import()
        {
            // Two checked scenes, one with video lists of 3 and 2 files, give 4 + 4 + 5 = 13.
            count = 0;
            foreach (V2Scene v2Scene in sceneList)
            {
                if (v2Scene.isChecked)
                {
                    count +=4;
                    if (v2Scene.video_path == null) continue;
                    foreach(List<string> list in v2Scene.video_path)
                    {
                        if(list!=null)
                        count += list.Count;
                    }
                }
            }
            // With nothing checked the dialog closes as Cancel without importing.
            if (count < 1)
            {
                Invoke(new InvokeHandler(delegate { this.DialogResult = DialogResult.Cancel; this.Close(); }));
                return;
            }
            // Integer division: a count of 13 gives a step of 7 percent.
            size = 100 / count;
            Console.WriteLine(size);
            foreach (V2Scene v2Scene in sceneList)
            {
                if (!v2Scene.isChecked) continue;
                copyToLocal(v2Scene);
                setTitle(nowCount.ToString());
                // Exact ratio after each scene: 4 of 13 gives (int)(4 × 7.69) = 30.
                int v = (int)(nowCount * (100d / count));
                setValue(v);
            }
            try
            {
                // On the UI thread; a dialog closed meanwhile is left as it is.
                Invoke(new InvokeHandler(delegate { this.DialogResult = DialogResult.OK; this.Close(); }));
            }
            catch
            {
            }
        }

        //设置进度条标题
        private void setTitle(string str)
        {
            // Called from the worker; the label is set on the UI thread and a failed Invoke is
            // ignored.
            try
            {
                Invoke(new InvokeHandler(delegate { lbTitle.Text = "正在导入 " + str + "/" + count; }));
            }
            catch
            {
            }
        }
        //调整进度条状态
        private void setValue(int v)
        {
            try
            {
                // The value must lie in the bar's default 0–100 range, otherwise the setter throws
                // inside Invoke.
                Invoke(new InvokeHandler(delegate { progressBar1.Value = v; }));
            }
            catch
            {
                // Retries once; a second failure, such as a closed form, is ignored.
                try
                {
                    Invoke(new InvokeHandler(delegate { progressBar1.Value = v; }));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Must be set before the thread starts; import reads it without a null check.
        /// </summary>
        internal void setSceneList(List<V2Scene> sceneList)
        {
            this.sceneList = sceneList;
        }
        #region 复制文件
        /// <summary>
        /// With IsWifi it downloads source to target + ".temp" in 10 MB reads and renames on
        /// success, logging failures without throwing. Locally it copies in 10 MB chunks through
        /// the shared stream fields and skips a missing source. Both show index and percentage in
        /// the title: a 25 MB file after its first chunk shows 40.00%.
        /// </summary>
        private void CopyFile(int index, string source, string target)
        {
            if (IsWifi)
            {
                string tempPath = target + ".temp";
                if (File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }
                try
                {
                    HttpWebRequest Web_Request = WebRequest.Create(source) as HttpWebRequest;
                    HttpWebResponse Web_Response = Web_Request.GetResponse() as HttpWebResponse;
                    Stream stream = Web_Response.GetResponseStream();

                    FileStream fs = new FileStream(tempPath, FileMode.Create);

                    byte[] bArr = new byte[1024 * 1024 * 10];
                    
                    // This is the length sent by the server and is the base of the shown
                    // percentage.
                    long length =Web_Response.ContentLength;
                    long position = 0;
                    int bytesRead = stream.Read(bArr, 0, bArr.Length);
                    while (bytesRead > 0)
                    {
                        fs.Write(bArr, 0, bytesRead);
                        position = fs.Position;
                        if (position > 0)
                        {
                            setTitle(index + " (" + DoubleToString((System.Convert.ToDouble(position) / length) * 100) + "%)");
                            System.Windows.Forms.Application.DoEvents();
                        }
                        bytesRead = stream.Read(bArr, 0, bArr.Length);
                    }
                    fs.Close();
                    stream.Close();

                    File.Move(tempPath, target);
                }
                catch (Exception e)
                {
                    Console.WriteLine("CopyFile Download : " + e.ToString());
                }
            }
            else
            {

                if (File.Exists(source))
                {
                    using (fsRead = new FileStream(source, FileMode.Open))
                    {

                        // 创建写入流
                        using (fsWrite = new FileStream(target, FileMode.Create))
                        {
                            byte[] bt = new byte[1024 * 1024 * 10];    // 创建桶
                            long length = fsRead.Length;      // 总长用于计算进度
                            long position = 0;// 设置当前流的位置为流的开始
                            while (true)    // 循环读取文件
                            {
                                int r = fsRead.Read(bt, 0, bt.Length);
                                if (r <= 0) break;    // 读取结束跳出循环
                                fsWrite.Write(bt, 0, r);  // 写入流 开始位置为刚读出的字节数，长度为返回的实际字节数
                                position = fsWrite.Position;  // 获取当前流的位置 为进度服务

                                if (position > 0)
                                {
                                    Console.WriteLine("已完成{0}%", DoubleToString((System.Convert.ToDouble(position) / length) * 100));
                                    setTitle(index + " (" + DoubleToString((System.Convert.ToDouble(position) / length) * 100) + "%)");
                                    // Pauses 100 ms after each 10 MB chunk written.
                                    System.Threading.Thread.Sleep(100);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// "F" gives two decimals in the current culture, so 40 becomes "40.00".
        /// </summary>
        public static string DoubleToString(double d)
        {
            //保留两位小数
            return string.Format("{0:F}", d);
        }
        #endregion 复制文件

        #region 窗体控件事件

        /// <summary>
        /// Cancel aborts the worker and deletes the folder of the scene in progress. It also
        /// restores that scene's original paths, because copyToLocal overwrote them in place.
        /// Scenes already finished stay imported, and a scene whose files are all copied keeps its
        /// folder.
        /// </summary>
        private void c_Button7_Click(object sender, EventArgs e)
        {
            // Does nothing once the worker has finished or was never started.
            if (importThread != null && importThread.IsAlive)
            {
                try
                {
                    importThread.Abort();
                    // Closing the copy streams releases the files so the scene folder can be
                    // deleted.
                    if (fsRead != null)
                    {
                        fsRead.Close();
                    }
                    if (fsWrite != null)
                    {
                        fsWrite.Close();
                    }
                    if (!nowCopied)
                    {
                        FileHelper.delectDir(ScencePath);
                        // Unchecking the scene keeps a later import from picking it up again.
                        nowV2Scene.isChecked = false;
                        nowV2Scene.path = nowPath;
                        nowV2Scene.pathThumb = nowPathThumb;
                        if (nowV2Scene.view != null)
                        {
                            // Clears the "已导入" label that copyToLocal may have set.
                            nowV2Scene.view.reflable("");
                        }
                    }
                    this.Close();
                }
                catch
                {
                }
            }
        }
        
   
        #endregion 窗体控件按钮
    }
}
