/*
 * Lets a signed-in user pick or create a project in a grid and then upload a batch of local
 * panorama JPEGs to it, showing per-file status, progress and speed. Callers fill the parallel
 * arrays listForPath and listForName before uploadClick runs; each file is checked for format and
 * size, then passed to Upload_Request, which fetches an upload key, streams a multipart POST and
 * reports 1 for success. refForm switches the visible controls between sign-in, project list and
 * upload views from the isLogin and isUploading flags. Afterwards openUrl opens the design page in
 * whichever host window was given to the form.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using CSFunction.UControl;
using Newtonsoft.Json.Linq;

#endregion

namespace calvaLio.VR
{
    public partial class FormUpload : C_Form
    {
        /// <summary>
        /// Host windows; openUrl prefers newBrowserFrm, then mainfrm, before falling back to
        /// starting a separate process.
        /// </summary>
        private MainFrm mainfrm;
        private WebBrowserFrm webFrm;
        private NewBrowserFrm newBrowserFrm;
        /// <summary>
        /// Drag state shared by the three mouse handlers: the negated click point inside the form,
        /// and whether the left button is held.
        /// </summary>
        private Point mouseOff;
        private bool leftFlag;

        /// <summary>
        /// These two flags pick one of the three layouts in refForm; isLogin starts true, so a new
        /// form shows the project list.
        /// </summary>
        public bool isLogin = true;
        public bool isUploading = false;
        public int nowIndex = 0;

        /// <summary>
        /// Parallel arrays filled by callers: index i gives a local file path and the name shown in
        /// the grid and sent as the remote file name; both are set to null after each batch.
        /// </summary>
        public string[] listForPath;
        public string[] listForName;

        public string[] listForProjectName;
        public string[] listForProjectId;

        /// <summary>
        /// ScenceId is set by a grid click or by uploadClick and is used in the key request and in
        /// the design URLs.
        /// </summary>
        private string ScenceName;
        private string ScenceId;
        /// <summary>
        /// Raw first line of the last upload response, reset to empty for each file and parsed for
        /// the error message when a file fails.
        /// </summary>
        private string lastResult = "";

        /// <summary>
        /// The constructor calls refForm before hiding the sign-in controls and the upload grid, so
        /// with the default flags the project list view is shown.
        /// </summary>
        public FormUpload(MainFrm frm)
        {
            mainfrm = frm;
            InitializeComponent();
            refForm();
            txtUser.Hide();
            txtPass.Hide();
            textBoxUser.Hide();
            textBoxPass.Hide();
            btnLogin.Hide();
            dataGridViewUploadList.Hide();
        }

        /// <summary>
        /// Sets up the form the same way as the first constructor; the scene id argument is not
        /// stored.
        /// </summary>
        public FormUpload(MainFrm frm, string SenceID)
        {
            mainfrm = frm;
            InitializeComponent();
            refForm();
            txtUser.Hide();
            txtPass.Hide();
            textBoxUser.Hide();
            textBoxPass.Hide();
            btnLogin.Hide();
            dataGridViewUploadList.Hide();
        }

        /// <summary>
        /// Same setup as the first constructor, but keeps a web browser window instead of the main
        /// window, so mainfrm stays null until setMainFrm is called.
        /// </summary>
        public FormUpload(WebBrowserFrm frm)
        {
            webFrm = frm;
            InitializeComponent();
            refForm();
            txtUser.Hide();
            txtPass.Hide();
            textBoxUser.Hide();
            textBoxPass.Hide();
            btnLogin.Hide();
            dataGridViewUploadList.Hide();
        }

        public void setBowerFrm(NewBrowserFrm newBrowserFrm)
        {
            this.newBrowserFrm = newBrowserFrm;
        }


        public void setMainFrm(MainFrm frm)
        {
            this.mainfrm = frm;
        }

        private void FormUpload_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stores the negated click point so later moves can place the form's corner that far from
        /// the cursor.
        /// </summary>
        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseOff = new Point(-e.X, -e.Y); //得到变量的值
                leftFlag = true; //点击左键按下时标注为true;
            }
        }

        /// <summary>
        /// Example: clicking at (30, 10) stores (-30, -10); with the cursor later at screen point
        /// (500, 300) the form is moved to (470, 290).
        /// </summary>
        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {
            if (leftFlag)
            {
                Point mouseSet = Control.MousePosition;
                mouseSet.Offset(mouseOff.X, mouseOff.Y); //设置移动后的位置
                Location = mouseSet;
            }
        }

        private void Form1_MouseUp(object sender, MouseEventArgs e)
        {
            if (leftFlag)
            {
                leftFlag = false; //释放鼠标后标注为false;
            }
        }

        private void metroButtonCloseLight1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the layout from the flags: not signed in shows the sign-in fields, uploading
        /// shows progress and the upload grid with blank labels, and otherwise shows the project
        /// list with the create box. It is called again around each file upload, so the labels are
        /// cleared at those points.
        /// </summary>
        public void refForm()
        {
            if (!isLogin) //未登录
            {
                txtUser.Show();
                txtPass.Show();
                textBoxUser.Show();
                textBoxPass.Show();
                btnLogin.Show();

                btnCreat.Hide();
                textBoxCreatName.Hide();
                dataGridViewList.Hide();

                txtTitle.Text = "请登录帐号";
                progressBar.Hide();
                txtSpeed.Hide();
                txtUploadProgress.Hide();
                dataGridViewUploadList.Hide();
            } //End:未登录
            else if (isUploading)
                //上传中
            {
                txtUser.Hide();
                txtPass.Hide();
                textBoxUser.Hide();
                textBoxPass.Hide();
                btnLogin.Hide();

                btnCreat.Hide();
                textBoxCreatName.Hide();
                dataGridViewList.Hide();

                txtTitle.Text = "上传";
                progressBar.Show();
                txtSpeed.Text = "";
                txtSpeed.Show();
                txtUploadProgress.Text = "";
                txtUploadProgress.Show();
                dataGridViewUploadList.Show();
            }
            else //未上传
            {
                txtUser.Hide();
                txtPass.Hide();
                textBoxUser.Hide();
                textBoxPass.Hide();
                btnLogin.Hide();

                btnCreat.Show();
                textBoxCreatName.Show();
                dataGridViewList.Show();

                txtTitle.Text = "请选择场景或创建";
                progressBar.Hide();
                txtSpeed.Hide();
                txtUploadProgress.Hide();
                dataGridViewUploadList.Hide();
            } //End:未上传
        }

        /// <summary>
        /// Creates a project from the text box; after AppConfig.strReplace an empty name stops with
        /// a prompt and no request is sent.
        /// </summary>
        private void btnCreat_Click(object sender, EventArgs e)
        {
            string projectName = AppConfig.strReplace(textBoxCreatName.Text);
            if (projectName.Length == 0)
            {
                MessageBox.Show("请输入项目名");
                return;
            }

            try
            {
                projectName = AppConfig.UrlEncode(projectName);
                // The user name goes through this form's UrlEncode, which percent-encodes every
                // byte, while the title uses AppConfig.UrlEncode.
                string url = AppConfig.API_URL + AppConfig.API_CREAT
                             + "&user=" + UrlEncode(AppConfig.USER)
                             + "&pass=" + AppConfig.PASS
                             + "&title=" + projectName;
                string result = HttpGet(url);
                JObject json = JObject.Parse(result);
                string result2 = (string) json["result"];
                // Only a "result" of "ok" clears the box and reloads the list; any other value
                // shows the server's "msg", and any exception, including a missing "result", shows
                // the network message.
                if (result2.Equals("ok"))
                {
                    textBoxCreatName.Text = "";
                    refList();
                }
                else
                {
                    MessageBox.Show((string) json["msg"]);
                }
            }
            catch
            {
                MessageBox.Show("网络异常#creat");
            }
        }

        /// <summary>
        /// Reloads the project grid by delegating to refList2.
        /// </summary>
        public void refList()
        {
            refList2();
        }

        public void refList2()
        {
            // Rows are cleared before the request, so a failed request leaves the grid empty
            // rather than showing stale projects.
            dataGridViewList.Rows.Clear();
            try
            {
                string r = HttpGet(AppConfig.API_URL + AppConfig.API_GET_PANOLIST
                                   + "&user=" + UrlEncode(AppConfig.USER)
                                   + "&pass=" + AppConfig.PASS);
                JObject json = JObject.Parse(r);
                string result = (string) json["result"];
                if (result.Equals("ok"))
                {
                    listForProjectName = new string[json["data"].Count()];
                    listForProjectId = new string[json["data"].Count()];

                    // Cells follow the designer column order: 0 id, 1 title, 2 creation time, 3
                    // scene count, 4 the text "上传" and 5 the text "设计"; the click handler
                    // dispatches on those two texts.
                    for (int i = 0; i < json["data"].Count(); i++)
                    {
                        int rowId = dataGridViewList.Rows.Add();
                        DateTime d1 = AppConfig.StampToDateTime((string) json["data"][i]["addtime"]);

                        dataGridViewList.Rows[rowId].Cells[0].Value = (string) json["data"][i]["id"];
                        dataGridViewList.Rows[rowId].Cells[1].Value = (string) json["data"][i]["title"];
                        dataGridViewList.Rows[rowId].Cells[2].Value = d1.Year + "-" + d1.Month +
                                                                      "-" + d1.Day + " " + d1.Hour +
                                                                      ":" + d1.Minute;
                        dataGridViewList.Rows[rowId].Cells[2].Value = d1.ToLocalTime().ToString();
                        dataGridViewList.Rows[rowId].Cells[3].Value = (string) json["data"][i]["cnt_scene"];
                        dataGridViewList.Rows[rowId].Cells[4].Value = "上传";
                        dataGridViewList.Rows[rowId].Cells[5].Value = "设计";
                    }
                    // The id column stays in the grid, hidden, because the click handler reads the
                    // project id from cell 0.
                    dataGridViewList.Columns[0].Visible = false;
                }
                else
                {
                    MessageBox.Show((string) json["msg"]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("网络异常#refList\r\n" + ex.Message + "\r\n" + ex.Source);
                // Returning here skips the sort and selection reset below.
                return;
            }

            // Orders rows by the hidden id column, descending, comparing the stored values;
            // clearing the selection leaves no row highlighted.
            dataGridViewList.Sort(dataGridViewList.Columns[0], ListSortDirection.Descending);
            dataGridViewList.ClearSelection();
        }

        #region "UrlEncode"

        /// <summary>
        /// Percent-encodes every UTF-8 byte, letters included, as lowercase hex. Example: "a"
        /// becomes "%61", and "中" (bytes E4 B8 AD) becomes "%e4%b8%ad".
        /// </summary>
        public string UrlEncode(string str)
        {
            StringBuilder builder = new StringBuilder();
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < bytes.Length; i++)
            {
                builder.Append("%" + Convert.ToString(bytes[i], 16));
            }

            return builder.ToString();
        }

        #endregion

        /// <summary>
        /// Sends a GET and returns the whole body decoded as UTF-8; network and HTTP errors from
        /// GetResponse propagate to the caller, which is why every caller wraps it in try/catch.
        /// </summary>
        public string HttpGet(string Url)
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest) WebRequest.Create(Url);
            httpWebRequest.Method = "GET";
            httpWebRequest.ContentType = "text/html;charset=UTF-8";

            HttpWebResponse httpWebResponse = (HttpWebResponse) httpWebRequest.GetResponse();
            Stream responseStream = httpWebResponse.GetResponseStream();

            StreamReader streamReader = new StreamReader(responseStream, Encoding.GetEncoding("utf-8"));
            string content = streamReader.ReadToEnd();

            streamReader.Close();
            responseStream.Close();

            return content;
        }

        /// <summary>
        /// Appends "?" only for a non-empty query. Example: ("u", "a=1") requests "u?a=1", while
        /// ("u", "") requests "u" unchanged.
        /// </summary>
        public string HttpGet(string Url, string postDataStr)
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest) WebRequest.Create(Url +
                                                                               (postDataStr == ""
                                                                                   ? ""
                                                                                   : "?") + postDataStr);
            httpWebRequest.Method = "GET";
            httpWebRequest.ContentType = "text/html;charset=UTF-8";

            HttpWebResponse httpWebResponse = (HttpWebResponse) httpWebRequest.GetResponse();
            Stream responseStream = httpWebResponse.GetResponseStream();

            StreamReader streamReader = new StreamReader(responseStream, Encoding.GetEncoding("utf-8"));
            string content = streamReader.ReadToEnd();

            streamReader.Close();
            responseStream.Close();

            return content;
        }

        /// <summary>
        /// POST请求
        /// </summary>
        /// <param name="Url"></param>
        /// <param name="postDataStr"></param>
        /// <returns></returns>
        private string HttpPost(string Url, string postDataStr)
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest) WebRequest.Create(Url);
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
            // The length is taken from the UTF-8 byte count of the body rather than its character
            // count, so multi-byte text is counted correctly.
            httpWebRequest.ContentLength = Encoding.UTF8.GetByteCount(postDataStr);
            Stream requestStream = httpWebRequest.GetRequestStream();

            StreamWriter streamWriter = new StreamWriter(requestStream, Encoding.GetEncoding("utf-8"));
            streamWriter.Write(postDataStr);
            streamWriter.Close();

            HttpWebResponse httpWebResponse = (HttpWebResponse) httpWebRequest.GetResponse();
            Stream responseStream = httpWebResponse.GetResponseStream();

            StreamReader streamReader = new StreamReader(responseStream, Encoding.GetEncoding("utf-8"));
            string content = streamReader.ReadToEnd();

            streamReader.Close();
            responseStream.Close();

            return content;
        }

        /// <summary>
        /// Button handler overload: panoid is sent as "0" and the end-of-batch prompt is enabled.
        /// </summary>
        private void uploadClick(string buttonId)
        {
            uploadClick(buttonId, "0", true);
        }

        /// <summary>
        /// Uploads every queued file into the project buttonId. Each file's grid row moves from
        /// waiting to checking, then to an error, success or failure message. isHadError keeps the
        /// form open at the end; isOpenUrlLocal records that at least one file succeeded.
        /// </summary>
        public void uploadClick(string buttonId, string panoId, bool isShowTip)
        {
            bool isOpenUrlLocal = false;
            bool isHadError = false;

            try
            {
                this.ScenceId = buttonId;

                string uploadUrl = AppConfig.API_URL + AppConfig.API_UPLOAD
                                   + "&user=" + AppConfig.USER
                                   + "&pass=" + AppConfig.PASS
                                   + "&panoid=" + panoId
                                   + "&quanjingid=" + buttonId;

                // With nothing queued the method returns here, before isUploading is set or the
                // lists are touched.
                if (listForName == null)
                {
                    txtTitle.Text = "无上传任务";
                    return;
                }

                isUploading = true;
                refForm();


                // All rows are added first so every queued file is listed as waiting before the
                // first upload starts; row i matches file i throughout.
                dataGridViewUploadList.Rows.Clear();
                for (int i = 0; i < listForName.Length; i++)
                {
                    int rowId = dataGridViewUploadList.Rows.Add();
                    dataGridViewUploadList.Rows[rowId].Cells[0].Value = listForName[i];
                    dataGridViewUploadList.Rows[rowId].Cells[1].Value = "等待上传";
                }
                for (int i = 0; i < listForName.Length; i++)
                {
                    nowIndex = i;
                    lastResult = "";
                    dataGridViewUploadList.Rows[i].Cells[1].Value = "压缩中.";
                    Control.CheckForIllegalCrossThreadCalls = false;

                    // listForPath is read with the same index as listForName, so it must be at
                    // least as long; a shorter array throws into the outer catch, which ends the
                    // batch.
                    string nowPath = listForPath[nowIndex];

                    string checkErrorResult = null;
                    // The path must end in ".jpg" or "jpeg", compared in lower case; other files
                    // are marked with a message and skipped without being sent.
                    if (!nowPath.ToLower().EndsWith(".jpg") && !nowPath.ToLower().EndsWith("jpeg"))
                    {
                        checkErrorResult = "只允许上传JPG或JPEG格式的全景图";
                    }
                    else
                    {
                        Image img = null;
                        try
                        {
                            img = Image.FromFile(nowPath);
                            // Requires width exactly twice the height and width at least 2000.
                            // Example: 4000×2000 passes, 4000×1999 fails the ratio and 1800×900
                            // fails the size.
                            if (img.Height*2 != img.Width)
                            {
                                checkErrorResult = "全景图的长宽比必须为2:1";
                            }
                            else if (img.Width < 2000)
                            {
                                checkErrorResult = "全景图的分辨率必须为2000*1000以上";
                            }
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            // Disposing releases the file handle taken by Image.FromFile before
                            // the same file is opened for upload.
                            if (img != null)
                            {
                                img.Dispose();
                            }
                        }
                    }

                    if (!String.IsNullOrEmpty(checkErrorResult))
                    {
                        isHadError = true;
                        dataGridViewUploadList.Rows[i].Cells[1].Value = checkErrorResult;
                    }
                    else
                    {
                        dataGridViewUploadList.Rows[i].Cells[1].Value = "上传中.";

                        string toName = listForName[nowIndex];

                        // Only a return of 1 counts as success; on any other value the last server
                        // line is parsed for a "message" field, and if that parse fails the
                        // exception text is shown instead.
                        if (Upload_Request(uploadUrl, nowPath, toName) == 1)
                        {
                            isOpenUrlLocal = true;
                            dataGridViewUploadList.Rows[i].Cells[1].Value = "上传成功";
                        }
                        else
                        {
                            isHadError = true;
                            try
                            {
                                JObject json = JObject.Parse(lastResult);
                                String message = (string) json["message"];
                                dataGridViewUploadList.Rows[i].Cells[1].Value = "上传失败:error1:" + message;
                                FileHelper.logE("上传失败#1\r\n" + lastResult);
                            }
                            catch (Exception ex)
                            {
                                dataGridViewUploadList.Rows[i].Cells[1].Value = "上传失败:error2:" + ex.Message;
                                FileHelper.logE("上传失败#2\r\n" + lastResult);
                            }
                        }
                    }
                }

                // Both lists are cleared and the flag reset on the normal path and in the catch
                // below, so the next batch needs newly assigned arrays.
                listForPath = null;
                listForName = null;
                isUploading = false;
            }
            catch
            {
                isHadError = true;
                listForPath = null;
                listForName = null;
                isUploading = false;
            }

            progressBar.Hide();
            // With a host browser and the prompt enabled, the user is asked about opening the
            // design page only when some file succeeded.
            if (isShowTip && newBrowserFrm!=null)
            {
                if (isOpenUrlLocal)
                {
                    DialogResult dialogresult = MessageBox.Show("所有场景已上传完毕，立即前往设计？",
                                                                "提示",
                                                                MessageBoxButtons.YesNo);
                    if (dialogresult == DialogResult.Yes)
                    {
                        openUrl(AppConfig.API_LOGIN_URL + ScenceId);
                    }
                }
            }
            else
            {
                // Without the prompt and with a host browser, the design page is loaded there and
                // the method returns before the hide check, so the form stays visible.
                if(newBrowserFrm!=null)
                {

                    string designUrl = "http://i.panotour.example/customer.php?c=member&a=design&quanjingid=" + ScenceId + "&extend=show";
                    newBrowserFrm.LoadNewUrl(designUrl);
                    return;
                }
                else{
                    if (isOpenUrlLocal) openUrl(AppConfig.API_LOGIN_URL + ScenceId);
                }
            }
            // The form hides itself only when no file had an error; otherwise it stays open so the
            // failure messages in the grid can be read.
            if (!isHadError)
            {
                this.Hide();
            }
        }

        /// <summary>
        /// Shared input and result for both compress methods: callers set the two paths first, each
        /// method clears them afterwards, and the outcome is read from isSuccessCompress.
        /// </summary>
        private string sourcePath;
        private string targetPath;

        private bool isSuccessCompress = false;

        /// <summary>
        /// Delegates to FileHelper.CompressImage with the fixed arguments shown; any exception
        /// counts as failure, and the paths are cleared either way.
        /// </summary>
        private void ThreadCompressPicture()
        {
            try
            {
                isSuccessCompress = FileHelper.CompressImage(sourcePath, targetPath, 5000, 10000, 70);
            }
            catch
            {
                isSuccessCompress = false;
            }
            sourcePath = null;
            targetPath = null;
        }

        /// <summary>
        /// Scales the image to 80% and saves it as a JPEG at quality 80. Example: 5000×2500 is
        /// saved as 4000×2000. With a path missing it returns early with the flag false.
        /// </summary>
        private void CompressPicture()
        {
            try
            {
                this.isSuccessCompress = false;
                if (sourcePath == null || targetPath == null) return;

                double pictureZoom = Double.Parse("80")/100.0;
                int pictureQuality = Int32.Parse("80");

                Image img = Image.FromFile(sourcePath);
                Bitmap bitMap = new Bitmap(img, new Size((int) (img.Width*pictureZoom), (int) (img.Height*pictureZoom)));
                SaveAsJPEG(bitMap, targetPath, pictureQuality);
                // The forced collection follows creating a full-size image and a second bitmap in
                // quick succession.
                GC.Collect();
                sourcePath = null;
                targetPath = null;
                this.isSuccessCompress = true;
            }
            catch
            {
                sourcePath = null;
                targetPath = null;
                this.isSuccessCompress = false;
            }
        }

        /// <summary>
        /// Saves with a JPEG quality parameter; any exception, including one from a missing
        /// encoder, returns false instead of being thrown.
        /// </summary>
        public bool SaveAsJPEG(Bitmap bmp, string FileName, int Qty)
        {
            try
            {
                EncoderParameter p;
                EncoderParameters ps;
                ps = new EncoderParameters(1);
                p = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long) Qty);
                ps.Param[0] = p;
                bmp.Save(FileName, GetCodecInfo("image/jpeg"), ps);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Scans the installed encoders for an exact MIME type match and returns null when none
        /// matches.
        /// </summary>
        private static ImageCodecInfo GetCodecInfo(string mimeType)
        {
            ImageCodecInfo[] CodecInfo = ImageCodecInfo.GetImageEncoders();
            foreach (ImageCodecInfo ici in CodecInfo)
            {
                if (ici.MimeType == mimeType) return ici;
            }
            return null;
        }

        /// <summary>
        /// Appends one text form field and returns the same builder. Example: boundary "B", key
        /// "type" and value "image/jpeg" add "--B", the Content-Disposition line, a blank line, the
        /// value and a line break.
        /// </summary>
        private StringBuilder buildHeader(StringBuilder sb, string boundary, string key, string value)
        {
            sb.Append("--");
            sb.Append(boundary);
            sb.Append("\r\n");
            sb.Append("Content-Disposition: form-data; name=\"");
            sb.Append(key);
            sb.Append("\"");
            sb.Append("\r\n");
            sb.Append("\r\n");
            sb.Append(value);
            sb.Append("\r\n");

            return sb;
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="address">请求的Uri信息</param>
        /// <param name="fileNamePath">上传的文件路径，包含文件名(需要有上传权限，并且要存在)</param>
        /// <param name="saveName">保存到远程的文件名</param>
        private int Upload_Request(string address, string fileNamePath, string saveName)
        {
            int realResult = 0;

            // Normalizes the remote name and adds ".jpg" when there is no dot. Example: "a b:c/d"
            // becomes "a_b-c-d.jpg", while "x.png" keeps its name.
            saveName = saveName.Replace(":", "-");
            saveName = saveName.Replace("/", "-");
            saveName = saveName.Replace(" ", "_");
            if (!saveName.Contains("."))
            {
                saveName = saveName + ".jpg";
            }

            //获取IMG上传前的
            string getKeyUrl = string.Format(AppConfig.API_OSS_KEY, ScenceId, saveName, AppConfig.USER, AppConfig.PASS);
            string getKeyResult = AppConfig.HttpGet(getKeyUrl);

            JObject getKeyJson;

            // The boundary uses the current tick count in hex, so each upload gets its own
            // separator.
            string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
            byte[] startBoundary = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
            byte[] endBoundary = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--");

            StringBuilder sb = new StringBuilder();

            // The address passed in is replaced by the storage upload address, so the URL built by
            // uploadClick is not where the file goes.
            address = AppConfig.API_OSS_UPLOAD;

            // Any parse or field failure returns 0 before the file is opened or the layout
            // changes.
            try
            {
                getKeyJson = JObject.Parse(getKeyResult);

                buildHeader(sb, boundary, "key", (string) getKeyJson["dir"]);

                buildHeader(sb, boundary, "OSSAccessKeyId", (string) getKeyJson["accessid"]);
                buildHeader(sb, boundary, "policy", (string) getKeyJson["policy"]);
                buildHeader(sb, boundary, "success_action_status", "200");
                buildHeader(sb, boundary, "callback", (string) getKeyJson["callback"]);
                buildHeader(sb, boundary, "signature", (string) getKeyJson["signature"]);
                buildHeader(sb, boundary, "type", "image/jpeg");
            }
            catch
            {
                return 0;
            }

            isUploading = true;
            refForm();


            FileStream fileStream = new FileStream(fileNamePath, FileMode.Open, FileAccess.Read);
            BinaryReader binaryReader = new BinaryReader(fileStream);

            // The file part header ends in a blank line, so the raw file bytes follow it directly;
            // the end boundary then starts with its own line break.
            sb.Append("--");
            sb.Append(boundary);
            sb.Append("\r\n");
            sb.Append("Content-Disposition: form-data; name=\"");
            sb.Append("file");
            sb.Append("\"; filename=\"");
            sb.Append(saveName);
            sb.Append("\"\r\n");
            sb.Append("Content-Type: ");
            sb.Append("image/jpeg");
            sb.Append("\r\n");
            sb.Append("\r\n");
            string strPostHeader = sb.ToString();
            byte[] postHeaderBytes = Encoding.UTF8.GetBytes(strPostHeader);

            HttpWebRequest request = (HttpWebRequest) WebRequest.Create(new Uri(address));
            request.Method = "POST";
            // Without write buffering the declared length must match exactly the bytes written:
            // header, file and end boundary.
            request.AllowWriteStreamBuffering = false; //不允许缓存，会将整个文件缓存到内存 
            request.Timeout = 300000; //设置超时为5分钟 
            request.ContentType = "multipart/form-data; boundary=" + boundary;

            long length = fileStream.Length + postHeaderBytes.Length +
                          endBoundary.Length;
            long fileLength = fileStream.Length;
            request.ContentLength = length;

            try
            {
                // The bar runs from 0 to Int32.MaxValue, with bytes scaled by integer division.
                // Example: a body of 1,000,000 bytes gives a factor of 2147, so 500,000 bytes sent
                // sets the value to 1,073,500,000, about half.
                progressBar.Maximum = int.MaxValue;
                progressBar.Minimum = 0;
                progressBar.Value = 0;

                // The file is sent in 4096-byte reads; the first read happens before the request
                // stream is opened.
                int bufferLength = 4096;
                byte[] buffer = new byte[bufferLength];

                long offset = 0;
                DateTime startTime = DateTime.Now;
                int size = binaryReader.Read(buffer, 0, bufferLength);
                Stream postStream = request.GetRequestStream();

                //发送请求头部消息
                postStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);
                while (size > 0)
                {
                    postStream.Write(buffer, 0, size);
                    offset += size;
                    progressBar.Value = (int) (offset*(Int32.MaxValue/length));

                    TimeSpan span = DateTime.Now - startTime;
                    double second = span.TotalSeconds;
                    if (second > 0.001)
                    {
                        // Example: 204,800 bytes sent after 2 seconds gives 204800/1024 = 200,
                        // divided by 2, shown as "100.00KB/秒".
                        txtSpeed.Text = " 平均速度：" + (offset/1024/second).ToString("0.00") + "KB/秒";
                    }
                    else
                    {
                        txtSpeed.Text = " 正在连接…";
                    }

                    // Example: 500 of 1000 bytes shows "50.00%"; the header bytes are counted in
                    // the total but not in offset, so the figure stays below 100 at the end.
                    txtUploadProgress.Text = "已上传：" + ((offset*100.0)/length).ToString("F2") + "%    ";
                    // The upload runs on the UI thread; pumping messages here lets the labels and
                    // the bar repaint during each chunk.
                    Application.DoEvents();
                    size = binaryReader.Read(buffer, 0, bufferLength);
                }
                postStream.Write(endBoundary, 0, endBoundary.Length);
                postStream.Close();
                //读取服务器端返回的消息
                WebResponse response = request.GetResponse();
                Stream s = response.GetResponseStream();
                StreamReader sr = new StreamReader(s);
                // Only the first line of the response is read and kept for error reporting.
                string sReturnString = sr.ReadLine();
                s.Close();
                sr.Close();
                lastResult = sReturnString;
                JObject json = JObject.Parse(lastResult);

                FileHelper.logE("upload:json :" + sReturnString);

                // A "result" that is missing or the text "null" returns 1, which uploadClick
                // treats as success; any other value returns 0, as does any exception.
                string cSceneId = (string) json["result"];
                if (cSceneId != null && !cSceneId.Equals("null"))
                {
                    realResult = 0;
                }
                else
                {
                    realResult = 1;
                }
            }
            catch
            {
                realResult = 0;
            }
            finally
            {
                // The file is closed before the delete check below, so a ".lite.jpg" copy is no
                // longer held open when it is removed.
                fileStream.Close();
                binaryReader.Close();
            }

            if (fileNamePath.EndsWith(".lite.jpg")) //删除产生的副本，酌情
            {
                FileHelper.del(fileNamePath);
            }
            refForm();

            return realResult;
        }

        /// <summary>
        /// Cancels the close and clears the shared FormMain.formUpload reference.
        /// </summary>
        private void FormUpload_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            FormMain.formUpload = null;
        }

        /// <summary>
        /// A header click has row index -1, so the lookup throws and the handler returns; an empty
        /// cell has a null value, and its ToString also throws, ending the handler.
        /// </summary>
        private void dataGridViewList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            string opName = null;
            try
            {
                opName = dataGridViewList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            }
            catch
            {
                return;
            }

            // The project title and id are read from cells 1 and 0 of the clicked row before
            // dispatching on the clicked cell's text.
            this.ScenceName = dataGridViewList.Rows[e.RowIndex].Cells[1].Value.ToString();
            this.ScenceId = dataGridViewList.Rows[e.RowIndex].Cells[0].Value.ToString();

            if (opName.Equals("上传"))
            {
                uploadClick(this.ScenceId);
            }
            else if (opName.Equals("设计"))
            {
                openUrl(AppConfig.API_LOGIN_URL + this.ScenceId);
                this.Hide();
            }
        }

        /// <summary>
        /// Prefers the new browser window, then the main window, and otherwise starts iexplore.exe
        /// with the URL.
        /// </summary>
        private void openUrl(string url)
        {
            if (newBrowserFrm != null)
            {
                newBrowserFrm.LoadNewUrl(url);
            }
            else if (mainfrm != null)
            {
                mainfrm.openUrl(url);
            }
            else
            {
                System.Diagnostics.Process.Start("iexplore.exe", url);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// The designer wires the close button to this handler, which only forwards to
        /// btnClose_Click, so closing hides the form.
        /// </summary>
        private void btnClose_Click_1(object sender, EventArgs e)
        {
            btnClose_Click(sender, e);
        }
    }
}
