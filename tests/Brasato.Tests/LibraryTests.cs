/*
 * Tests the local tour library through its real forms. Each test seeds tours and folders on disk
 * and in the database, builds MainFrm on the test thread, then clicks buttons, double-clicks list
 * items and answers the modal dialogs that follow. A dialog runs its own message loop and blocks
 * the click that opened it, so the answer has to be armed before that click: either a timer from
 * answer or menu, or UI.Answer. The constructor empties both tables and logs in as user 1001,
 * which tour and folder also use by default. Dispose closes any browser windows and the main form.
 */
using calvaLio;
using calvaLio.AlertFrm;
using calvaLio.VR;
using CSFunction;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Xunit;

namespace Brasato.Tests
{
    /// <summary>
    /// The local tour library: IndexFrm and TempFrm as MainFrm shows them, their dialogs and downloads.
    /// </summary>
    public class LibraryTests : IDisposable
    {
        /// <summary>
        /// Every seeded record stores this URL as its thumbnail. The library fetches it when a
        /// tour's index.png is missing.
        /// </summary>
        private const string THUMB = "http://i.brasato.example/upload/quanjing/20001/thumb.png";
        /// <summary>
        /// Set only by showLibrary. They stay null in tests that never open the library, which
        /// Dispose checks.
        /// </summary>
        private MainFrm main;
        private IndexFrm index;
        private ListView list;

        public LibraryTests()
        {
            Site.Start();
            // the local server at AppConfig.LOCALHOST is reached directly, the site through the proxy
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Site.Port, true);
            // xUnit builds a new instance for each test, so the folder is put first on PATH only
            // if it is not there yet. Without this check PATH would grow with every test.
            string bin = Path.Combine(Site.Root, "stubs", "bin");
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(bin))
                Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            // Only the constructor is wanted here; the form is never shown.
            new LoginFrm().Dispose();
            // Runs before the SHARE_ZIP assignment below, so that assignment is the value left in
            // effect.
            AppConfig.initializationPath();
            // the program's own files sit next to the tests
            AppConfig.SHARE_ZIP = Path.Combine(Path.GetDirectoryName(typeof(LibraryTests).Assembly.Location), "share.zip");
            // Each test starts with both tables empty. Counts such as the single sort row in the
            // delete tests depend on this. Tour folders on disk are not cleared, so random ids
            // keep them from clashing.
            ASSQL.ExecuteSql("delete from sort");
            ASSQL.ExecuteSql("delete from quanjing");
            // Later tests may replace this user, as TestAccountsMayNotDownload does with 1002.
            Loginer.user = new calvaLio.Model.User { userid = "1001", username = "demo" };
            Loginer.isOnLine = true;
        }

        public void Dispose()
        {
            // Collected with ToList first, because closing a form changes Application.OpenForms
            // while it is being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is NewBrowserFrm).ToList()) f.Close();
            if (main == null) return;
            main.Close();
            main.Dispose();
        }

        /// <summary>
        /// A tour of the given account on disk and in the database; returns its id.
        /// </summary>
        private static string tour(string title, string k = "", string sortid = "", string userid = "1001", bool thumb = true)
        {
            // Ten hex characters of a GUID, for example "3f2a9c01b7". The same id names the
            // folder, the record and the ListView item key used as list.Items[id].
            string id = Guid.NewGuid().ToString("N").Substring(0, 10);
            string dir = SysApi.qjDocPath + "\\" + id;
            Directory.CreateDirectory(dir);
            // The title goes into the page body so browser tests can find it in PageText.
            File.WriteAllText(dir + "\\index.html", "<html><body>" + title + "</body></html>");
            // With thumb false no index.png exists, so the library must download THUMB itself.
            if (thumb)
                using (var bmp = new Bitmap(8, 4))
                using (var fs = File.Create(dir + "\\index.png"))
                    bmp.Save(fs, ImageFormat.Png);
            // An empty sortid puts the tour at the root of the list.
            new calvaLio.DAL.Quanjing().Add(new calvaLio.Model.Quanjing { sid = id, title = title, k = k, sortid = sortid, userid = userid, thumbnail = THUMB });
            return id;
        }

        private static string folder(string name)
        {
            var s = new calvaLio.Model.Sort { sname = name, userid = "1001" };
            new calvaLio.DAL.Sort().Add(s);
            // sortid is read back from the object after Add, so Add must fill it in.
            return s.sortid;
        }

        private static DataTable rows(string sql, params object[] values)
        {
            // Values bind in order to @p0, @p1 and so on, as the queries in the tests use them.
            return ASSQL.Query(sql, values).Tables[0];
        }

        /// <summary>
        /// Acts on the next open dialog of type T (from a timer, while the dialog runs modally).
        /// </summary>
        private static void answer<T>(Action<T> act) where T : Form
        {
            // A Windows Forms timer ticks through the message loop, and a modal dialog keeps
            // pumping that loop, so the tick still runs while ShowDialog blocks the test. It stops
            // before calling act, so act runs once. If no visible T ever appears, the timer keeps
            // polling every 100 ms.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f == null) return;
                timer.Stop();
                act(f);
            };
            timer.Start();
        }

        private static void menu(string button)
        {
            // The button is looked up by name among MenuFrm's direct children only. [0] throws if
            // there is no such name.
            answer<MenuFrm>(f => ((Button)f.Controls.Find(button, false)[0]).PerformClick());
        }

        /// <summary>
        /// MainFrm on this thread, as on the program's UI thread (events from other threads are
        /// posted back to it), with IndexFrm shown.
        /// </summary>
        private void showLibrary()
        {
            // Work that other threads post back through SynchronizationContext lands on this
            // thread's message loop.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            main = new MainFrm();
            index = UI.Field<IndexFrm>(main, "indexFrm");
            list = UI.Field<ListView>(index, "listView1");
            main.Show();
            // Waits for the index to be visible and the list to be loaded: either empty, or with a
            // first item whose text differs from that initial value.
            Assert.True(UI.WaitFor(() => index.Visible && (list.Items.Count == 0 || list.Items[0].Text != "wqdwqdwq")));
        }

        private void doubleClick(ListView lv, ListViewItem item)
        {
            // The private handler is called directly, with the item focused and selected as a real
            // double-click would leave it.
            lv.FocusedItem = item;
            item.Selected = true;
            UI.Call(lv.FindForm(), "listView1_DoubleClick", lv, EventArgs.Empty);
        }

        private void select(string name)
        {
            // Items are keyed by tour id or sortid, so name is one of the ids that tour or folder
            // returned.
            ListViewItem item = list.Items[name];
            list.FocusedItem = item;
            item.Selected = true;
        }

        private static NewBrowserFrm browser()
        {
            NewBrowserFrm b = null;
            // The assignment inside the lambda captures the first NewBrowserFrm that opens.
            Assert.True(UI.WaitFor(() => (b = Application.OpenForms.OfType<NewBrowserFrm>().FirstOrDefault()) != null));
            return b;
        }

        private static CBrowser.CefWebBrowser view(NewBrowserFrm b)
        {
            // The page is reached through two private fields: the form's bs control, then that
            // control's browser.
            return UI.Field<CBrowser.CefWebBrowser>(UI.Field<CSFunction.UBrowser.BsCtl>(b, "bs"), "browser");
        }

        [Fact]
        public void ListShowsFoldersAndRootToursFetchesMissingThumbnailsAndOpensAFolder()
        {
            // One folder, one root tour with no thumbnail, and one tour inside the folder whose
            // index.png is then overwritten with bytes that are not an image.
            string f1 = folder("相册");
            string a = tour("客厅", thumb: false);
            string b = tour("卧室", sortid: f1);
            // a broken thumbnail in the folder falls back as in the root view
            File.WriteAllBytes(SysApi.qjDocPath + "\\" + b + "\\index.png", new byte[] { 1, 2, 3 });
            showLibrary();
            // The folder comes before the root tour. The folder's own tour is not listed at the
            // root.
            Assert.Equal(new[] { "相册", "客厅" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal(0, list.Items[f1].ImageIndex);
            // the missing thumbnail comes from q_thumbnail and replaces the loading image
            Assert.True(UI.WaitFor(() => list.Items[a].ImageKey == a));
            Assert.True(File.Exists(SysApi.qjDocPath + "\\" + a + "\\index.png"));

            // Opening the folder lists a way back first, then its tours. Double-clicking that
            // first item returns to the root view.
            doubleClick(list, list.Items[f1]);
            Assert.Equal(new[] { "返回根目录", "卧室" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            doubleClick(list, list.Items[0]);
            Assert.Equal(new[] { "相册", "客厅" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void DataModelClearsItsColumnsAndConditionsAndPages()
        {
            // The table is recreated so rows from earlier runs cannot change the counts.
            ASSQL.ExecuteSql("drop table if exists dm");
            ASSQL.ExecuteSql("create table dm (a text, b text, c text)");
            calvaLio.Model.DataModel dm = calvaLio.Model.DataModel.newInstance("dm");
            // insert(column, value) collects columns and a bare insert() writes the row. Column b
            // is set only for the first row.
            dm.insert("a", "1").insert("b", "x").insert();
            dm.insert("a", "2").insert("c", "y").insert();
            // The second row's b comes back as "" and not "x", so columns from the earlier insert
            // were cleared. Empty columns read back as "".
            Assert.Equal("", dm.where("a", "2").find().Rows[0]["b"]);
            // find(0, 1) with no condition returns one row of the two, so the where from the line
            // above no longer applies.
            Assert.Single(dm.find(0, 1).Rows);
            dm.where("a", "1").del();
            // After deleting a=1, an unfiltered find sees only the row a=2.
            Assert.Single(dm.find().Rows);
        }

        [Fact]
        public void NewFolderIsSavedForTheUserAndListed()
        {
            tour("客厅");
            showLibrary();
            // Armed before the button click below, because that click blocks until FolderFrm
            // closes.
            answer<FolderFrm>(f =>
            {
                UI.Field<TextBox>(f, "txtName").Text = "新文件夹";
                ((Button)f.AcceptButton).PerformClick();
            });
            UI.Field<Button>(index, "btnNewFolder").PerformClick();
            // The folder is stored for user 1001, and its list item shows image 0, the folder icon
            // also seen in the first test.
            DataTable dt = rows("select s_id from sort where s_name=@p0 and u_id=@p1", "新文件夹", "1001");
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(0, list.Items[dt.Rows[0][0].ToString()].ImageIndex);
        }

        [Fact]
        public void MoveTourPutsItIntoTheChosenFolder()
        {
            string f1 = folder("相册");
            string a = tour("客厅");
            showLibrary();
            select(a);
            answer<SortFrm>(f =>
            {
                // SelectedValue is set to the sortid, so the list box values are folder ids.
                UI.Field<ListBox>(f, "lbSort").SelectedValue = f1;
                ((Button)f.AcceptButton).PerformClick();
            });
            UI.Field<Button>(index, "c_Button2").PerformClick();
            Assert.Equal(f1, rows("select s_id from quanjing where q_id=@p0", a).Rows[0][0]);
            // Once moved into a folder, the tour no longer appears in the root list.
            Assert.Null(list.Items[a]);
        }

        [Fact]
        public void DeleteRemovesATourWithItsFilesAndAnEmptyFolder()
        {
            string f1 = folder("空目录");
            string a = tour("客厅");
            showLibrary();
            select(a);
            // Answers the delete confirmation. It must be armed before the click that shows it.
            UI.Answer(DialogResult.Yes);
            UI.Field<Button>(index, "c_Button3").PerformClick();
            Assert.Equal(0, rows("select * from quanjing where q_id=@p0", a).Rows.Count);
            // Deleting removes both the database row and the tour's folder on disk.
            Assert.False(Directory.Exists(SysApi.qjDocPath + "\\" + a));

            select(f1);
            UI.Answer(DialogResult.Yes);
            UI.Field<Button>(index, "c_Button3").PerformClick();
            // An empty folder can be deleted; afterwards the sort table is empty.
            Assert.Equal(0, rows("select * from sort").Rows.Count);
            Assert.Null(list.Items[f1]);
        }

        [Fact]
        public void DeleteRefusesAFolderWithToursAndKeepsFilesAnotherAccountStillHas()
        {
            string f1 = folder("相册");
            tour("卧室", sortid: f1);
            string a = tour("客厅");
            // A second record with the same id for account 1002, so both accounts hold the same
            // files.
            new calvaLio.DAL.Quanjing().Add(new calvaLio.Model.Quanjing { sid = a, title = "客厅", userid = "1002", thumbnail = THUMB });
            showLibrary();
            select(f1);
            // The folder still holds a tour, so an OK-only message appears instead of a
            // confirmation. seen collects what the answered dialog showed.
            var seen = UI.Answer(DialogResult.OK);
            UI.Field<Button>(index, "c_Button3").PerformClick();
            Assert.Contains("提示", seen);
            Assert.Equal(1, rows("select * from sort").Rows.Count);

            select(a);
            UI.Answer(DialogResult.Yes);
            UI.Field<Button>(index, "c_Button3").PerformClick();
            // Only 1001's row is removed. The folder stays on disk because 1002 still has the
            // tour.
            Assert.Equal("1002", rows("select u_id from quanjing where q_id=@p0", a).Rows[0][0]);
            Assert.True(File.Exists(SysApi.qjDocPath + "\\" + a + "\\index.html"));
        }

        [Fact]
        public void ShowOpensTheTourFromTheLocalServerWithItsKey()
        {
            string a = tour("客厅", k: "secret");
            // An old q_time makes the update on opening visible at the last assertion.
            ASSQL.ExecuteSql("update quanjing set q_time='2000-01-01 00:00:00'");
            showLibrary();
            // The double-click opens MenuFrm, and the armed timer picks its Show button.
            menu("btnShow");
            doubleClick(list, list.Items[a]);
            var web = view(browser());
            // The key in the URL is 16 characters taken from index 4 of the MD5 hex of k. For a
            // 32-character digest, that is characters 5 through 20.
            string expected = AppConfig.LOCALHOST + "Data/SVRQJ/" + a + "/index.html?k=" + Encrypt.Get32MD5("secret").Substring(4, 16);
            Assert.True(UI.WaitFor(() => web.PageText.Contains("客厅")), web.PageText);
            Assert.Equal(expected, web.Address);
            Assert.NotEqual("2000-01-01 00:00:00", rows("select q_time from quanjing where q_id=@p0", a).Rows[0][0]);
        }

        [Fact]
        public void DesignOpensTheDesignPage()
        {
            string a = tour("客厅");
            showLibrary();
            menu("btnDesign");
            doubleClick(list, list.Items[a]);
            Assert.True(UI.WaitFor(() => view(browser()).Address != null));
            Assert.Equal("http://portal.example/index.php?c=member&a=design&quanjingid=" + a + "&extend=show", view(browser()).Address);
        }

        [Fact]
        public void ShareBuildsTheZipFromTheTemplateAndTheTour()
        {
            string a = tour("分享测试", k: "secret");
            // The zip is named after the tour title. It is deleted first, so its existence
            // afterwards proves it was built.
            string zip = AppConfig.PHTH_APP_DATA + "Share\\分享测试.zip";
            File.Delete(zip);
            showLibrary();
            menu("btnShare");
            doubleClick(list, list.Items[a]);
            Assert.True(File.Exists(zip));
            string listing = Path.Combine(Path.GetTempPath(), "library-share");
            if (Directory.Exists(listing)) Directory.Delete(listing, true);
            // Paths here are built with backslashes; they are turned into '/' before ZipFile opens
            // the file.
            System.IO.Compression.ZipFile.ExtractToDirectory(zip.Replace('\\', '/'), listing);
            // Inside the zip, the tour sits in a folder named by its id, under data. info.txt
            // holds the relative start URL with the same 16-character key as the Show test.
            Assert.True(File.Exists(Path.Combine(listing, a, "data", "index.html")));
            Assert.Equal("data/index.html?k=" + Encrypt.Get32MD5("secret").Substring(4, 16), File.ReadAllText(Path.Combine(listing, a, "info.txt")));
            // No working folder named after the id is left in Share after zipping.
            Assert.False(Directory.Exists(AppConfig.PHTH_APP_DATA + "Share\\" + a));
        }

        [Fact]
        public void TempListsOtherAccountsToursAndShowsThemFromDisk()
        {
            tour("我的全景");
            string other = tour("别人的全景", userid: "1002");
            string locked = tour("加密全景", k: "secret", userid: "1002");
            showLibrary();
            ((Button)UI.Field<FlowLayoutPanel>(main, "plNav").Controls.Cast<Control>().First(c => c.Text == "临时全景")).PerformClick();
            TempFrm temp = UI.Field<TempFrm>(main, "tempFrm");
            ListView tl = UI.Field<ListView>(temp, "listView1");
            Assert.True(temp.Visible);
            // Only other accounts' tours are listed. They are sorted here, so the list's own order
            // does not matter.
            Assert.Equal(new[] { "别人的全景", "加密全景" }, tl.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
            menu("btnShow");
            doubleClick(tl, tl.Items[other]);
            NewBrowserFrm shown = browser();
            // Temp tours open from their files on disk, not through the local server.
            Assert.Equal(SysApi.qjDocPath + "\\" + other + "\\index.html", UI.Field<string>(shown, "url"));
            Assert.True(UI.WaitFor(() => view(shown).PageText == "别人的全景"), view(shown).PageText);
            shown.Dispose();
            menu("btnShow");
            doubleClick(tl, tl.Items[locked]);
            shown = browser();
            // A locked tour adds the same k query as the library's Show does.
            Assert.Equal(SysApi.qjDocPath + "\\" + locked + "\\index.html?k=" + Encrypt.Get32MD5("secret").Substring(4, 16), UI.Field<string>(shown, "url"));
            Assert.True(UI.WaitFor(() => view(shown).PageText == "加密全景"), view(shown).PageText);
        }

        /// <summary>
        /// The company page's download message, as WebBrowserFrm gets it from its browser.
        /// </summary>
        private static void pageDownload(string msg)
        {
            // Builds a page form and calls its private download handler directly with the page's
            // message. DoEvents lets posted work run before the form is disposed.
            using (var web = new WebBrowserFrm("http://i.brasato.example/index.php?c=Index&a=jump&target=company"))
            {
                UI.Call(web, "bs_OnDownQJ", msg, EventArgs.Empty);
                Application.DoEvents();
            }
        }

        [Fact]
        public void DownloadFetchesTheRecordAndArchiveAndReloadsTheLibrary()
        {
            // The folder is removed first, so the files checked below must come from this
            // download.
            string dir = SysApi.qjDocPath + "\\20001";
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            showLibrary();
            bool done = false;
            EventHandler completed = (s, e) => done = true;
            // The event is static, so the handler is removed in finally to keep it from outliving
            // this test.
            Downloadlist.DownloadFileCompleted += completed;
            try
            {
                pageDownload("downqj://20001");
                Assert.True(UI.WaitFor(() => done, 30));
            }
            finally { Downloadlist.DownloadFileCompleted -= completed; }
            DataTable dt = rows("select q_title,q_k,u_id,q_archive from quanjing where q_id='20001'");
            // All four fields come from the site's record, and the tour is stored for the
            // logged-in user 1001.
            Assert.Equal(new object[] { "样板间", "demo-key-20001", "1001", "http://i.brasato.example/upload/quanjing/20001.zip" }, dt.Rows[0].ItemArray);
            Assert.True(File.Exists(dir + "\\index.html"));
            // The archive is not left in the tour folder after extraction.
            Assert.False(File.Exists(dir + "\\20001.zip"));
            // The event posts the reload through the form's UI context; under Mono that context
            // marshals to the thread that first used it, which need not be this test's thread.
            UI.Call(index, "reLoadData");
            Assert.NotNull(list.Items["20001"]);
        }

        [Fact]
        public void TestAccountsMayNotDownload()
        {
            // Replaces the user set by the constructor for this test only.
            Loginer.user = new calvaLio.Model.User { userid = "1002", username = "tester" };
            showLibrary();
            var seen = UI.Answer(DialogResult.OK);
            pageDownload("downqj://20001");
            Assert.True(UI.WaitFor(() => seen.Contains("OK")));
            // A plain pause that always times out, so a late insert would still be caught by the
            // next line.
            UI.WaitFor(() => false, 1);
            Assert.Equal(0, rows("select * from quanjing").Rows.Count);
        }

        [Fact]
        public void DownloadOfAnUnknownTourShowsTheSitesMessageAndAddsNothing()
        {
            showLibrary();
            var seen = UI.Answer(DialogResult.OK);
            // Calls the downloader directly, without a page.
            DownQJ.Down("downqj://99999");
            Assert.True(UI.WaitFor(() => seen.Contains("提示")));
            Assert.Equal(0, rows("select * from quanjing where q_id='99999'").Rows.Count);
        }
    }
}
