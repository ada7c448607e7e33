/*
 * Fills the list view with rows from Quanjing.GetTempList, showing each row's title and a
 * thumbnail read from a local index.png or, when that file is missing, downloaded asynchronously
 * from the row's q_thumbnail address. The whole list is rebuilt whenever either static event
 * fires, and the reload is posted to the UI thread through the context captured in the
 * constructor. Double-clicking an item asks MenuFrm for an action, then hands a local page path or
 * a design address to the owning MainFrm, which must be a MainFrm for the cast to succeed.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Net;
using System.Threading;

using calvaLio.DAL;
using CSFunction;

namespace calvaLio
{
    public partial class TempFrm : Form
    {

        /// <summary>
        /// Captured at construction, so the form must be created on the UI thread;
        /// SynchronizationContext.Current is null on a thread without one, and Post would then
        /// fail.
        /// </summary>
        private readonly SynchronizationContext _pUIThread;

        public TempFrm()
        {
            InitializeComponent();
            _pUIThread = SynchronizationContext.Current;
            // Both static events share one handler, and they are removed on Disposed so the static
            // events stop holding and reloading a disposed form.
            DownQJ.DeleteQJHandler += Downloadlist_DownloadFileCompleted;
            Downloadlist.DownloadFileCompleted += Downloadlist_DownloadFileCompleted;
            Disposed += delegate
            {
                DownQJ.DeleteQJHandler -= Downloadlist_DownloadFileCompleted;
                Downloadlist.DownloadFileCompleted -= Downloadlist_DownloadFileCompleted;
            };
        }

        private void Downloadlist_DownloadFileCompleted(object sender, EventArgs e)
        {
            // The events may be raised off the UI thread, so loadData is queued on the captured
            // context instead of touching controls directly.
            _pUIThread.Post(delegate(object a)
            {
                loadData();
            }, null);
        }

        private void loadData()
        {
            // Both lists are emptied so earlier image keys are not added twice; image 0 is then
            // the placeholder that items without a thumbnail show.
            listView1.Items.Clear();
            imageList1.Images.Clear();
            imageList1.Images.Add(Properties.Resources.Load);
            Quanjing dao = new Quanjing();
            System.Data.DataTable dt = dao.GetTempList();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                System.Data.DataRow r = dt.Rows[i];
                ListViewItem item = new ListViewItem();
                item.Tag = r;
                String is_qjid = r["q_id"].ToString();
                item.Name = is_qjid;

                // For q_id 7 this gives qjDocPath\7\index.png.
                String is_PngPath = SysApi.qjDocPath + "\\" + r["q_id"].ToString() + "\\index.png";

                //判断缩略图是否加载出来
                if (!File.Exists(is_PngPath))
                {
                    item.ImageIndex = 0;
                    using (WebClient wc = new WebClient())
                    {
                        wc.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(wc_DownloadFileCompleted);
                        // The q_id is passed as user state so the completion handler can find the
                        // item and key the image.
                        wc.DownloadFileAsync(new Uri(r["q_thumbnail"].ToString()), is_PngPath, is_qjid);
                    }
                }
                else
                {
                    Image im;
                    using (FileStream fs = File.OpenRead(is_PngPath))
                    {
                        // Copying into a new Bitmap lets the stream and decoded image be disposed,
                        // so the file is not kept open while the copy stays in the image list.
                        using (Image file = Image.FromStream(fs)) im = new Bitmap(file);
                    }

                    imageList1.Images.Add(is_qjid, im);
                    item.ImageKey = is_qjid;
                }

                item.Text = r["q_title"].ToString();
                listView1.Items.Add(item);
            }
        }

        void wc_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // On error or cancellation the item keeps the placeholder image.
            if (e.Error == null && !e.Cancelled)
            {
                String is_qjid = e.UserState.ToString();
                Image im;
                using (FileStream fs = File.OpenRead(SysApi.qjDocPath + "\\" + is_qjid + "\\index.png"))
                {
                    using (Image file = Image.FromStream(fs)) im = new Bitmap(file);
                }

                imageList1.Images.Add(is_qjid, im);
                // The string indexer matches on Name, which loadData set to the q_id.
                ListViewItem item = listView1.Items[is_qjid];
                // The list may have been reloaded since the download started.
                if (item != null)
                    item.ImageKey = is_qjid;
            }
        }

        public void reLoadData()
        {
            loadData();
        }


        private void ImageDownloadCompleted(object sender, DownloadDataCompletedEventArgs e)
        {

            if (e.Error == null && !e.Cancelled)
            {
                this.imageList1.Images.Add(Image.FromStream(new System.IO.MemoryStream(e.Result)));
                foreach (ListViewItem item in listView1.Items)
                {
                    item.ImageIndex = 0;
                }
            }
        }


        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            ListViewItem cItem = listView1.FocusedItem;
            // Tag holds the DataRow that loadData attached.
            DataRow datarow = (DataRow)cItem.Tag;
            String openType = MenuFrm.show(datarow);
            if (openType == "Show")
            {
                String qjPath = SysApi.qjDocPath + "\\" + cItem.Name + "\\index.html";
                //欲查看的全景有密码
                if (datarow["q_k"].ToString().Length > 0)
                {
                    //用参数来控制窗体
                    String k = Encrypt.Get32MD5(datarow["q_k"].ToString());
                    // The 32-character MD5 hex of q_k is cut to the 16 characters starting at
                    // index 4 and appended as the k query parameter.
                    k = k.Substring(4, 16);
                    qjPath = qjPath + "?k=" + k;
                }

                Quanjing dao = new Quanjing();
                dao.UpdateTime(cItem.Name);

                ((MainFrm)this.Owner).doShow(qjPath);
                
            }
            else if (openType == "Design")
            {
                // The item's Name, the q_id, is sent as quanjingid.
                String qjDesignPath = "http://i.panorama-design.example/index.php?c=member&a=design&quanjingid=" + cItem.Name + "&extend=show";

                ((MainFrm)this.Owner).doDesign(qjDesignPath);


            }
        }

            
    }
}
