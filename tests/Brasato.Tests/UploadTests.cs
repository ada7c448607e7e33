/*
 * Tests the web page window, the extra browser windows and the panorama upload window against the
 * local test site. The constructor signs in the demo account by writing AppConfig and Loginer
 * directly, with an end time thirty days ahead and UnPay false. It also builds a MainFrm that each
 * FormUpload is given. Projects are created through the upload window's own button, and the id
 * read back from its list builds the design-page address that the new windows are found by.
 * Dispose disposes every open form, so windows left by one test cannot be matched in the next.
 */
using calvaLio;
using calvaLio.VR;
using CBrowser;
using CSFunction;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Brasato.Tests
{
    /// <summary>
    /// The web page, browser windows and panorama upload.
    /// </summary>
    public class UploadTests : IDisposable
    {
        /// <summary>
        /// The owner passed to each FormUpload, and the form whose openUrl opens browser windows.
        /// These tests never show it.
        /// </summary>
        private readonly MainFrm main;

        public UploadTests()
        {
            Site.Start();
            AppConfig.USER = "demo";
            // The MD5 of the password, as the page addresses below put it in their query string.
            AppConfig.PASS = Encrypt.Get32MD5("demo123");
            AppConfig.UnPay = false;
            // Thirty days ahead keeps V2Upload.Check passing. One test moves the end time into the
            // past.
            AppConfig.ExpiredTime = DateTime.Now.AddDays(30);
            Loginer.isOnLine = true;
            Loginer.user = new calvaLio.Model.User { userid = "1001", username = "demo", password = AppConfig.PASS };
            main = new MainFrm();
        }

        public void Dispose()
        {
            // ToArray copies the list first, because disposing a form removes it from OpenForms
            // while the loop runs.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
        }

        private static CefWebBrowser View(Form f)
        {
            // The browser is expected as a direct child control. First throws if there is none.
            return f.Controls.OfType<CefWebBrowser>().First();
        }

        private static NewBrowserFrm WaitForWindow(string address)
        {
            NewBrowserFrm n = null;
            // Pumps messages until a NewBrowserFrm whose browser shows this exact address is open.
            // After ten seconds it returns null, and the caller then fails.
            UI.WaitFor(() => (n = Application.OpenForms.OfType<NewBrowserFrm>().FirstOrDefault(f => View(f).Address == address)) != null);
            return n;
        }

        private static DataGridView Grid(FormUpload frm, string name)
        {
            return UI.Field<DataGridView>(frm, name);
        }

        /// <summary>
        /// Creates a project through the upload window's own button and returns its id.
        /// </summary>
        private static string CreateProject(FormUpload frm, string title)
        {
            frm.Show();
            UI.Field<TextBox>(frm, "textBoxCreatName").Text = title;
            UI.Field<Button>(frm, "btnCreat").PerformClick();
            // The list shows the title after AppConfig.strReplace, so the row is matched on that.
            // First throws if the click made no row.
            DataGridViewRow row = Grid(frm, "dataGridViewList").Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == AppConfig.strReplace(title));
            // Column 0 holds the project id.
            return (string)row.Cells[0].Value;
        }

        private static string Jpeg(int w, int h, string ext = ".jpg")
        {
            // The name depends only on size and extension, so equal calls overwrite the same temp
            // file.
            string path = Path.Combine(Path.GetTempPath(), "upload-" + w + "x" + h + ext);
            // The bitmap is blank; only its size and format matter to the upload checks.
            using (Bitmap bmp = new Bitmap(w, h)) bmp.Save(path, ext == ".png" ? ImageFormat.Png : ImageFormat.Jpeg);
            return path;
        }

        [Fact]
        public void WebPageListsProjectsOpensNewWindowsAndSwitchesFullScreen()
        {
            var up = new FormUpload(main);
            // The project is created first, so the company page has it to list.
            string id = CreateProject(up, "网页项目");
            var web = new WebBrowserFrm("http://i.brasato.example/index.php?c=Index&a=jump&target=company&user=demo&pass=" + AppConfig.PASS);
            web.Show();
            Assert.True(UI.WaitFor(() => View(web).PageText.Contains("网页项目")), View(web).PageText);

            // Following with true is expected to open a new window, which is then found by its
            // address.
            View(web).Follow(AppConfig.API_LOGIN_URL + id, true);
            Assert.Contains("设计：网页项目", View(WaitForWindow(AppConfig.API_LOGIN_URL + id)).PageText);

            // F11 sets the full-screen flag and removes the border. Escape clears the flag and
            // restores a sizable border.
            UI.Call(web, "WebBrowserFrm_KeyDown", web, new KeyEventArgs(Keys.F11));
            Assert.True(UI.Field<bool>(web, "m_IsFullScreen"));
            Assert.Equal(FormBorderStyle.None, web.FormBorderStyle);
            UI.Call(web, "WebBrowserFrm_KeyDown", web, new KeyEventArgs(Keys.Escape));
            Assert.False(UI.Field<bool>(web, "m_IsFullScreen"));
            Assert.Equal(FormBorderStyle.Sizable, web.FormBorderStyle);
        }

        [Fact]
        public void NewBrowserFrmLoadsReloadsAndLoadsANewUrl()
        {
            var up = new FormUpload(main);
            string a = CreateProject(up, "窗口甲"), b = CreateProject(up, "窗口乙");
            main.openUrl(AppConfig.API_LOGIN_URL + a);
            NewBrowserFrm n = WaitForWindow(AppConfig.API_LOGIN_URL + a);
            Assert.Contains("窗口甲", View(n).PageText);
            // The window loads project b's address. reLoadUrl is then expected to show project a
            // again, the address the window was opened with.
            n.LoadNewUrl(AppConfig.API_LOGIN_URL + b);
            Assert.True(UI.WaitFor(() => View(n).PageText.Contains("窗口乙")));
            n.reLoadUrl();
            Assert.True(UI.WaitFor(() => View(n).PageText.Contains("窗口甲")));
        }

        [Fact]
        public void UploadLinkOnThePageOpensTheUploadWindow()
        {
            var web = new WebBrowserFrm("http://i.brasato.example/index.php?c=Index&a=jump&target=company&user=demo&pass=" + AppConfig.PASS);
            web.Show();
            Assert.True(UI.WaitFor(() => View(web).PageText.Length > 0));
            // the file dialog is cancelled: the upload window is there, with nothing to upload
            var timer = new Timer { Interval = 200 };
            // Cancels the first file dialog it finds and stops, so the upload window opens with no
            // files.
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "DialogForm") { f.DialogResult = DialogResult.Cancel; timer.Stop(); return; }
            };
            timer.Start();
            // Follows an upload link. The test expects it to open the upload window.
            View(web).Follow("upload://7", false);
            // The web window's formUpload field is set once the link has been handled.
            Assert.True(UI.WaitFor(() => UI.Field<FormUpload>(web, "formUpload") != null));
            // Stopped here too, in case no dialog ever appeared.
            timer.Stop();
        }

        [Fact]
        public void UploadChecksEachFileSendsTheGoodOneAndOpensTheDesignPage()
        {
            var up = new FormUpload(main, "0");
            string id = CreateProject(up, "上传项目");
            string good = Jpeg(2000, 1000);
            // Files in order: 2000x1000 JPEG (accepted), 1000x500 (too small), 2000x1200 (not
            // 2:1), and a 2000x1000 PNG (wrong format). The upload list rows follow this order.
            up.listForPath = new[] { good, Jpeg(1000, 500), Jpeg(2000, 1200), Jpeg(2000, 1000, ".png") };
            up.listForName = up.listForPath.Select(Path.GetFileName).ToArray();
            up.Show();
            up.refForm();
            // The result rows are read straight after this call with no waiting, so uploadClick
            // has finished by the time it returns.
            up.uploadClick(id, "0", false);

            DataGridView list = Grid(up, "dataGridViewUploadList");
            Assert.Equal("上传成功", list.Rows[0].Cells[1].Value);
            Assert.Equal("全景图的分辨率必须为2000*1000以上", list.Rows[1].Cells[1].Value);
            Assert.Equal("全景图的长宽比必须为2:1", list.Rows[2].Cells[1].Value);
            Assert.Equal("只允许上传JPG或JPEG格式的全景图", list.Rows[3].Cells[1].Value);
            // The project's design page, opened in a new window, lists the accepted file's name.
            Assert.Contains(Path.GetFileName(good), View(WaitForWindow(AppConfig.API_LOGIN_URL + id)).PageText);
            Assert.False(up.isUploading);
        }

        [Fact]
        public void UploadToAProjectOfAnotherAccountFails()
        {
            var up = new FormUpload(main);
            AppConfig.USER = "tester";
            AppConfig.PASS = Encrypt.Get32MD5("test456");
            // The project is created while AppConfig holds the tester account. It is then switched
            // back, so demo uploads to a project it does not own.
            string theirs = CreateProject(up, "别人的项目");
            AppConfig.USER = "demo";
            AppConfig.PASS = Encrypt.Get32MD5("demo123");
            up.listForPath = new[] { Jpeg(2000, 1000) };
            up.listForName = new[] { "a.jpg" };
            up.uploadClick(theirs, "0", false);
            // Only the prefix is checked; text after it may vary.
            Assert.StartsWith("上传失败", (string)Grid(up, "dataGridViewUploadList").Rows[0].Cells[1].Value);
        }

        [Fact]
        public void UploadThatStopsOnAFileItCannotOpenKeepsTheWindow()
        {
            var up = new FormUpload(main, "0");
            string id = CreateProject(up, "缺文件项目");
            // This file does not exist in the temp folder.
            up.listForPath = new[] { Path.Combine(Path.GetTempPath(), "no-such-scene.jpg") };
            up.listForName = new[] { "no-such-scene.jpg" };
            up.refForm();
            up.uploadClick(id, "0", false);
            // The window must still be visible after the upload stops on the missing file.
            Assert.True(up.Visible);
        }

        [Fact]
        public void UploadWindowCreatesAndListsProjectsWithTheirButtons()
        {
            var up = new FormUpload(main);
            // strReplace drops the angle brackets, so the list shows "新项目1".
            string id = CreateProject(up, "新项目<1>");
            DataGridViewRow row = Grid(up, "dataGridViewList").Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == id);
            Assert.Equal("新项目1", row.Cells[1].Value);
            // Column 3 reads "0"; columns 4 and 5 hold the upload and design buttons.
            Assert.Equal("0", row.Cells[3].Value);
            Assert.Equal("上传", row.Cells[4].Value);
            Assert.Equal("设计", row.Cells[5].Value);

            // A click on column 5, the design button, opens the design page in a new window and
            // hides the upload window.
            UI.Call(up, "dataGridViewList_CellClick", up, new DataGridViewCellEventArgs(5, row.Index));
            Assert.NotNull(WaitForWindow(AppConfig.API_LOGIN_URL + id));
            Assert.False(up.Visible);

            up.Show();
            var shown = UI.Answer(DialogResult.OK);
            UI.Field<TextBox>(up, "textBoxCreatName").Text = "  ";
            // A title of blanks is refused with a message box. Answer closes it with OK, and what
            // it showed must not be empty.
            UI.Field<Button>(up, "btnCreat").PerformClick();
            Assert.NotEmpty(shown);
        }

        [Fact]
        public void UploadCheckNeedsAnOnlineAccountThatHasNotExpired()
        {
            // The trace below: online and unexpired gives true. Expired with UnPay false gives
            // false and a message. UnPay true gives true though expired. Offline gives false and a
            // message.
            Assert.True(V2Upload.Check());
            AppConfig.ExpiredTime = DateTime.Now.AddDays(-1);
            var shown = UI.Answer(DialogResult.OK);
            Assert.False(V2Upload.Check());
            Assert.NotEmpty(shown);
            AppConfig.UnPay = true;
            Assert.True(V2Upload.Check());
            Loginer.isOnLine = false;
            shown = UI.Answer(DialogResult.OK);
            Assert.False(V2Upload.Check());
            Assert.NotEmpty(shown);
        }
    }
}
