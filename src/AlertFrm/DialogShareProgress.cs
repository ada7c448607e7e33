/*
 * Packs a local scene folder into a zip archive for sharing. The caller fills qjPath, sharePath,
 * shareZip, name and dr, calls startThread and shows the dialog; chreatShare then runs on a
 * worker, reports progress through setValue and closes the dialog through Invoke, with OK only on
 * success. Errors are shown in message boxes raised from the worker thread.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using CSFunction;
using calvaLio.VR;

namespace calvaLio.AlertFrm
{
    public partial class DialogShareProgress : CSFunction.UControl.C_Form
    {
        /// <summary>
        /// qjPath is the scene folder to copy. sharePath is the working folder and must end with a
        /// separator, since "share\" and name are appended directly. shareZip is the archive path,
        /// name the folder name inside it, and dr must hold a q_k column.
        /// </summary>
        public string qjPath;
        public string sharePath;
        public string shareZip;
        public string name;
        public System.Data.DataRow dr;

        private delegate void InvokeHandler();

        #region 构画函数
        public DialogShareProgress()
        {
            InitializeComponent();
        }
        private void DialogShareProgress_Load(object sender, EventArgs e)
        {
        }
        #endregion
        //开始一个线程
        public void startThread()
        {
            Thread thread = new Thread(new ThreadStart(chreatShare));
            // The worker updates and closes this dialog, so it starts once the dialog is shown.
            Shown += (s, e) => thread.Start();
        }
        /// <summary>
        /// Runs on a worker thread (closing the dialog through Invoke) and builds the archive in this
        /// order: clear share\, unpack the viewer template, copy the scene into share\data\, write the
        /// key link, rename the folder to name, zip it, then delete the folder.
        /// </summary>
        public void chreatShare()
        {
            FileHelper.creat(sharePath);
            try
            {
                FileHelper.delectDir(sharePath + "share\\");
            }
            catch
            {
                MessageBox.Show("清理缓存目录失败,请手动删除 "+ sharePath + "share\\ 文件夹");
                Invoke(new InvokeHandler(Close));
                return;
            }
            
            setValue(10);
            //移动资源文件到半成品位置
            string cmdStr = "\"" + AppConfig.zipPath + "\" x -y \"" + AppConfig.SHARE_ZIP + "\" -o\"" + sharePath + "\\\"";
            AppConfig.doCmd(cmdStr);

            FileHelper.creat(sharePath + "share\\data\\");
            //将全景图拷贝到半成品位置
            FileHelper.CopyFolder(qjPath, sharePath + "share\\data\\");
            setValue(30);
            try
            {
                if (dr["q_k"].ToString().Length > 0)
                {
                    setValue(50);
                    // The key is the 16 characters starting at index 4 of the hash of q_k, written
                    // as a query to data/index.html; an empty q_k fails with a message instead.
                    string key = Encrypt.Get32MD5(dr["q_k"].ToString());
                    key = key.Substring(4,16);
                    key = "data/index.html?k=" + key;
                    FileHelper.filePutContet(sharePath + "share\\info.txt", key);
                    FileHelper.filePutContet(sharePath + "share\\请解压后运行浏览全景.txt", "请解压后运行浏览全景全景\r\n  http://www.brasato.com");
                    setValue(60);
                    //重命名（先删去上次中断留下的同名文件夹）
                    FileHelper.delectDir(sharePath + name + "\\");
                    // Directory.Move fails when the target exists, hence the delete just before
                    // it.
                    System.IO.Directory.Move(sharePath + "share\\", sharePath + name);

                    setValue(70);
                    //打包压缩
                    string cmdStr2 = "\"" + AppConfig.zipPath + "\" u -tzip \"" + shareZip + "\" \"" + sharePath + name + "\\\"";
                    AppConfig.doCmd(cmdStr2);

                    //删除重命名为shareName的文件夹
                    FileHelper.delectDir(sharePath + name + "\\");
                    setValue(80);
                    // The finished archive is opened in the file explorer before the dialog
                    // closes.
                    FileHelper.openFileInExplorer(shareZip);
                    setValue(100);
                    Invoke(new InvokeHandler(delegate { this.DialogResult = DialogResult.OK; this.Close(); }));
                }
                else
                {
                    MessageBox.Show("创建失败.#未知秘钥");
                    Invoke(new InvokeHandler(Close));
                }
            }
            catch (Exception e )
            {
                MessageBox.Show("创建失败.#"+ e.Message);
                Invoke(new InvokeHandler(Close));
            }
        }

        //调整进度条状态
        private void setValue(int v)
        {
            // Invoke needs a window handle, so updates made before one exists are dropped.
            if (IsHandleCreated) Invoke(new InvokeHandler(delegate { progressBar1.Value = v; }));
        }
    }
}
