/*
 * Drives MainFrm's VR camera screen by calling its private handlers and reading its private fields
 * by name through UI.Call and UI.Field, against real folders under AppConfig's project, scene and
 * template paths. The constructor empties those folders, writes one local template, sets a user
 * and shows MainFrm with its camera form, so each test starts with no projects. Helpers build
 * project and scene folders in the layout the screen reads; each test then clicks through one
 * feature and checks files and grid cells. Dialogs that block a handler are answered ahead of the
 * call, by Answer's timer or by UI.Answer. Dispose closes every form and clears the static upload
 * window so nothing carries into the next test.
 */
using calvaLio;
using calvaLio.VR;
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
    /// The VR camera screen FormMain, as MainFrm shows it.
    /// </summary>
    public class FormMainTests : IDisposable
    {
        private readonly MainFrm main;
        private readonly FormMain fm;
        /// <summary>
        /// Scene cells are read by column name ("template", "status", "ScenceID") or by index: 0 is
        /// the tick box and 1 the scene name.
        /// </summary>
        private readonly DataGridView projects, scenes;

        public FormMainTests()
        {
            Site.Start();
            string bin = Path.Combine(Site.Root, "stubs", "bin");
            // xUnit builds a new instance for each test, so the prefix check keeps PATH from
            // growing by one copy of the bin folder per test.
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(bin))
                Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            // Only its construction is wanted: the form is disposed at once and never shown.
            new LoginFrm().Dispose();
            // the program's plugins (the stitcher stand-ins) are in its output folder
            AppConfig.PHTH_APP_FILE = Path.Combine(Site.Root, "src", "bin", "Debug", "net48") + "\\";
            AppConfig.initializationPath();
            // Directory.Delete throws when the folder is missing, so these three paths must
            // already exist once initializationPath has run.
            foreach (string dir in new[] { AppConfig.PHTH_APP_PROJECT, AppConfig.PHTH_APP_SCENE, AppConfig.PATH_TEMPLATES })
            {
                Directory.Delete(dir, true);
                Directory.CreateDirectory(dir);
            }
            // The file name without .pts is what the template column lists; its one "i" line names
            // str_resplace_1.jpg, which the batch test expects to find as SV1.jpg in the scene's
            // PICTMP.pts.
            File.WriteAllText(AppConfig.PATH_TEMPLATES + "我的模板.pts", "p w400 h200 f2 v360\r\ni w400 h300 f3 v120 y0 n\"str_resplace_1.jpg\"\r\n");
            // The user is set directly on Loginer rather than through the login form.
            Loginer.user = new calvaLio.Model.User { userid = "1001", username = "demo" };
            main = new MainFrm();
            main.Show();
            // FormMain is read from MainFrm's formMain field only after this call.
            main.showOrHideCameraForm(true);
            fm = UI.Field<FormMain>(main, "formMain");
            projects = UI.Field<DataGridView>(fm, "dataGridViewProject");
            scenes = UI.Field<DataGridView>(fm, "dataGridViewScene");
        }

        public void Dispose()
        {
            // ToArray copies the list first, because disposing a form changes
            // Application.OpenForms during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
            // formUpload is static, so one test's upload window would otherwise still be set in
            // the next.
            FormMain.formUpload = null;
        }

        private static void Jpeg(string path, int w = 400, int h = 300)
        {
            // Slashes replace backslashes so Windows-style paths built from AppConfig resolve as
            // folders here.
            using (Bitmap bmp = new Bitmap(w, h)) bmp.Save(path.Replace('\\', '/'), ImageFormat.Jpeg);
        }

        /// <summary>
        /// A project folder with complete scenes (SV1-6.jpg, mac.txt, img.log); returns its id.
        /// </summary>
        private static string Project(string name, params string[] sceneNames)
        {
            // The id is the count of project folders plus one: with folders 1 and 2 present the
            // new one is 3, which holds while the folders are numbered 1..n.
            string id = (Directory.GetDirectories(AppConfig.PHTH_APP_PROJECT).Length + 1).ToString();
            string dir = AppConfig.PHTH_APP_PROJECT + id + "\\";
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + AppConfig.NAME_PROJECT, name);
            foreach (string scene in sceneNames)
            {
                // Scene ids are counted across all scenes in the same way, so a test's first
                // project gets scenes 1, 2, 3 in order; the scene tests rely on this when they
                // reach "2\\" or "3\\" directly.
                string sid = (Directory.GetDirectories(AppConfig.PHTH_APP_SCENE).Length + 1).ToString();
                string sdir = AppConfig.PHTH_APP_SCENE + sid + "\\";
                Directory.CreateDirectory(sdir);
                File.WriteAllText(sdir + AppConfig.NAME_PROJECT, scene);
                // Creation time, mac.txt, img.log and SV1 to SV6 make a complete scene; tests
                // delete SV6 or mac.txt to get the other statuses.
                File.WriteAllText(sdir + AppConfig.CREAT_TIME, "2020-01-01 12:00:00");
                File.WriteAllText(sdir + "mac.txt", "0011223344AA");
                File.WriteAllText(sdir + "img.log", "1111111111\n" + scene + "\n");
                for (int i = 1; i <= 6; i++) Jpeg(sdir + "SV" + i + ".jpg");
                // One line per scene, name, SPLIT, id and a newline; the delete test expects
                // exactly this form for the line that remains.
                File.AppendAllText(dir + AppConfig.SCENE_IDINFO, scene + AppConfig.SPLIT + sid + "\n");
            }
            return id;
        }

        /// <summary>
        /// Refreshes the list, selects the project's row and raises the double-click handler as a
        /// user would; the tests then read the scene grid.
        /// </summary>
        private void Open(string id)
        {
            fm.refProject();
            // First throws when the id is not listed, so a missing project fails here rather than
            // later.
            DataGridViewRow row = projects.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["id"].Value == id);
            projects.CurrentCell = row.Cells["name"];
            row.Selected = true;
            UI.Call(fm, "dataGridViewProject_DoubleClick", projects, EventArgs.Empty);
        }

        private DataGridViewRow Scene(string name)
        {
            // First returns the first match, so scene names within one project must differ.
            return scenes.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == name);
        }

        private static string SceneDir(DataGridViewRow row)
        {
            return AppConfig.PHTH_APP_SCENE + row.Cells["ScenceID"].Value + "\\";
        }

        /// <summary>
        /// Answers the next modal form of type T from a timer.
        /// </summary>
        private static void Answer<T>(Action<T> answer) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread's message loop, which keeps running
            // while a modal dialog is up, so it can reach the dialog the handler opened; it must
            // be armed before that call. It stops at the first form found, so one Answer answers
            // one form.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (f == null) return;
                timer.Stop();
                answer(f);
            };
            timer.Start();
        }

        [Fact]
        public void StartUpListsEachProjectFolderByItsNameFile()
        {
            string id = Project("样板项目");
            fm.refProject();
            // Single also checks that exactly one row is listed.
            DataGridViewRow row = projects.Rows.Cast<DataGridViewRow>().Single();
            Assert.Equal("样板项目", row.Cells["name"].Value);
            Assert.Equal(id, row.Cells["id"].Value);
            Assert.True(projects.Visible);
        }

        [Fact]
        public void TemplateColumnHasTheSitesAndTheLocalTemplatesAndTheAddEntry()
        {
            var column = (DataGridViewComboBoxColumn)scenes.Columns["template"];
            // The site's template, then the local file written by the constructor, then the entry
            // that adds a template.
            Assert.Equal(new object[] { "标准拼接", "我的模板", "添加模版..." }, column.Items.Cast<object>().ToArray());
            Assert.Equal(4, column.Index);
        }

        [Fact]
        public void ProjectsAreCreatedRenamedAndDeleted()
        {
            // With the counter at 5 the new project goes into folder 6 and the counter becomes 6.
            NoSql.putInt(AppConfig.NoSQL_KEY_NAME_PROJECT_NUM, 5);
            Answer<calvaLio.AlertFrm.FolderFrm>(f => { UI.Field<TextBox>(f, "txtName").Text = "新项目/1"; f.DialogResult = DialogResult.OK; });
            UI.Call(fm, "btnCreatProject_Click", null, EventArgs.Empty);
            // The slash typed into the name is dropped from the saved name.
            Assert.Equal("新项目1", File.ReadAllText(AppConfig.PHTH_APP_PROJECT + "6\\" + AppConfig.NAME_PROJECT));
            Assert.Equal(6, NoSql.getInt(AppConfig.NoSQL_KEY_NAME_PROJECT_NUM, 0));

            DataGridViewRow row = projects.Rows.Cast<DataGridViewRow>().Single();
            projects.CurrentCell = row.Cells["name"];
            UI.Call(fm, "dataGridViewProject_CellMouseClick", projects, new DataGridViewCellMouseEventArgs(row.Cells["name"].ColumnIndex, row.Index, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            // The name cell is only edited once the click has set isChangeValue; the trailing
            // newline is trimmed when the new name is saved.
            Assert.True(UI.WaitFor(() => UI.Field<bool>(fm, "isChangeValue")));
            row.Cells["name"].Value = "改名\n";
            Assert.Equal("改名", File.ReadAllText(AppConfig.PHTH_APP_PROJECT + "6\\" + AppConfig.NAME_PROJECT));

            row.Selected = true;
            // UI.Answer is set before the click so the delete confirmation gets OK.
            UI.Answer(DialogResult.OK);
            UI.Call(fm, "btnDelect_Click", null, EventArgs.Empty);
            Assert.False(Directory.Exists(AppConfig.PHTH_APP_PROJECT + "6"));
        }

        [Fact]
        public void ScenesAreListedWithStatusRenamedSelectedAndDeleted()
        {
            string id = Project("场景项目", "客厅", "卧室", "厨房");
            // Kitchen is scene folder 3 because it is the third scene made after the reset.
            string kitchen = AppConfig.PHTH_APP_SCENE + "3\\";
            File.Delete(kitchen + "SV6.jpg");
            File.Delete(AppConfig.PHTH_APP_SCENE + "2\\mac.txt");
            Open(id);
            Assert.Equal("等待拼接", Scene("客厅").Cells["status"].Value);
            Assert.Equal("mac丢失", Scene("卧室").Cells["status"].Value);
            Assert.Equal("场景不完整", Scene("厨房").Cells["status"].Value);
            Assert.Equal("标准拼接", Scene("客厅").Cells["template"].Value);

            DataGridViewRow row = Scene("客厅");
            scenes.CurrentCell = row.Cells[1];
            UI.Call(fm, "dataGridViewScene_CellMouseClick", scenes, new DataGridViewCellMouseEventArgs(1, row.Index, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            // The trailing space is trimmed when the name is saved.
            row.Cells[1].Value = "大厅 ";
            Assert.Equal("大厅", File.ReadAllText(SceneDir(row) + AppConfig.NAME_PROJECT));

            UI.Field<CheckBox>(fm, "checkBoxSelectAll").Checked = true;
            Assert.All(scenes.Rows.Cast<DataGridViewRow>(), r => Assert.Equal(true, r.Cells[0].Value));
            // Of the three ticked rows only 卧室 is unticked, so the renamed scene and the kitchen
            // are deleted.
            Scene("卧室").Cells[0].Value = false;
            UI.Answer(DialogResult.OK);
            UI.Call(fm, "btnDelect_Click", null, EventArgs.Empty);
            Assert.False(Directory.Exists(kitchen));
            Assert.Equal(new[] { "卧室" }, scenes.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray());
            // the renamed scene's line goes too
            Assert.Equal("卧室" + AppConfig.SPLIT + "2\n", File.ReadAllText(AppConfig.PHTH_APP_PROJECT + id + "\\" + AppConfig.SCENE_IDINFO));
        }

        [Fact]
        public void ImportFromABakFolderCopiesEachSceneFromTheCardLog()
        {
            // The folder name ends in _bak; LOG/image.log lists, per scene, a line of ones, the
            // scene name, then one line per lens with file name, time, lens number and sensor
            // bytes.
            string card = Path.Combine(Path.GetTempPath(), "card", "2020-01-01_12-00-00_bak");
            if (Directory.Exists(card)) Directory.Delete(card, true);
            Directory.CreateDirectory(Path.Combine(card, "LOG"));
            Directory.CreateDirectory(Path.Combine(card, "DCIM"));
            string log = "";
            int n = 0;
            foreach (string scene in new[] { "门口", "阳台" })
            {
                log += "1111111111\n" + scene + "\n";
                for (int lens = 1; lens <= 6; lens++)
                {
                    // Files are numbered across both scenes, so the second scene's lens 1 is
                    // SW0007.
                    string file = "SW" + (++n).ToString("0000") + ".JPG";
                    Jpeg(Path.Combine(card, "DCIM", file));
                    log += file + " 2020-01-01 12:00:0" + lens + " " + lens + " GSENSOR:00 FF C4 00 0A 00 00 00\n";
                }
            }
            File.WriteAllText(Path.Combine(card, "LOG", "image.log"), log);
            string id = Project("导入项目");
            Open(id);

            Answer<ChooseDiskFrm>(f =>
            {
                ListBox disks = (ListBox)f.Controls["lbDisk"];
                // The card folder is added to the dialog's disk list and selected before OK is
                // clicked.
                disks.SelectedIndex = disks.Items.Add(card);
                ((Button)f.Controls["btnOK"]).PerformClick();
            });
            UI.Call(fm, "btnMoveFromCamera_Click", null, EventArgs.Empty);
            // The import finishes after the handler returns, so the test waits for both rows.
            Assert.True(UI.WaitFor(() => scenes.Rows.Count == 2, 20));
            DataGridViewRow row = Scene("阳台");
            // The scene's time column shows the time on its lens 1 line; the status is mac丢失
            // because the card holds no mac.txt.
            Assert.Equal("2020-01-01 12:00:01", row.Cells[2].Value);
            Assert.Equal("mac丢失", row.Cells["status"].Value);
            for (int i = 1; i <= 6; i++) Assert.True(File.Exists(SceneDir(row) + "SV" + i + ".jpg"));
            Assert.StartsWith("1111111111\n阳台\nSW0007.JPG", File.ReadAllText(SceneDir(row) + "img.log"));
            // The whole card log is copied into the project's IMAGE_INFO file.
            Assert.Equal(log, File.ReadAllText(AppConfig.PHTH_APP_PROJECT + id + "\\" + AppConfig.IMAGE_INFO));
            // a backup folder is left as it was
            Assert.Equal(log, File.ReadAllText(Path.Combine(card, "LOG", "image.log")));
        }

        [Fact]
        public void BatchStitchWritesTheProjectFromTheTemplateAndRunsTheStitcher()
        {
            Open(Project("拼接项目", "客厅", "书房"));
            Scene("客厅").Cells[0].Value = true;
            Scene("书房").Cells[0].Value = true;
            Scene("书房").Cells["template"].Value = "我的模板";
            UI.Call(fm, "btnStart_Click", null, EventArgs.Empty);
            // On timeout the message lists every row's status.
            Assert.True(UI.WaitFor(() => scenes.Rows.Cast<DataGridViewRow>().All(r => (string)r.Cells["status"].Value == "处理完毕."), 60),
                string.Join(",", scenes.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["status"].Value)));
            string pts = File.ReadAllText(SceneDir(Scene("客厅")) + "PICTMP.pts");
            Assert.Contains("n\"SV6.jpg\"", pts);
            Assert.Contains("客厅", pts);
            // 我的模板 is not on the site: the local template is used
            Assert.Contains("n\"SV1.jpg\"", File.ReadAllText(SceneDir(Scene("书房")) + "PICTMP.pts"));
            // Reading the bytes first keeps the picture file from being held open by Image.
            using (Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(SceneDir(Scene("客厅")) + "PICTMP.jpg"))))
                Assert.Equal(new Size(4000, 2000), img.Size);
            Assert.True(UI.WaitFor(() => UI.Field<Control>(fm, "btnStart").Visible));
        }

        [Fact]
        public void CancelStopsTheBatchAndMarksTheWaitingRows()
        {
            // the engine waits on an input that comes only when the test writes it (a FIFO)
            string hold = Path.Combine(Path.GetTempPath(), "hold" + Guid.NewGuid().ToString("N") + ".jpg");
            // Opening a FIFO for reading blocks until a writer opens it, so the engine started on
            // this template hangs on its first input.
            System.Diagnostics.Process.Start("mkfifo", hold).WaitForExit();
            File.WriteAllText(AppConfig.PATH_TEMPLATES + "我的模板.pts", "p w400 h200 f2 v360\r\ni w400 h300 f3 v120 y0 n\"" + hold + "\"\r\ni w400 h300 f3 v120 y0 n\"str_resplace_1.jpg\"\r\n");
            Open(Project("取消项目", "甲", "乙"));
            UI.Field<CheckBox>(fm, "checkBoxSelectAll").Checked = true;
            // on a 32-bit system the batch also runs the thread that hides PTGui's windows
            AppConfig.is64Bit = false;
            try
            {
                UI.Call(fm, "btnStart_Click", null, EventArgs.Empty);
            }
            finally { AppConfig.is64Bit = Environment.Is64BitOperatingSystem; }
            var hide = UI.Field<System.Threading.Thread>(fm, "threadHidePtgui");
            Assert.True(UI.Field<Control>(fm, "btnCancelCreatPic").Visible);
            Assert.True(UI.WaitFor(() => System.Diagnostics.Process.GetProcessesByName(AppConfig.getPTName()).Length > 0));
            UI.Call(fm, "btnCancelCreatPic_Click", null, EventArgs.Empty);
            // The hiding thread must have ended by the time cancel returns; it is aborted before
            // the assert so a failure leaves no thread running.
            bool hiding = hide.IsAlive;
            hide.Abort();
            Assert.False(hiding);
            Assert.All(scenes.Rows.Cast<DataGridViewRow>(), r => Assert.Equal("已取消.", r.Cells["status"].Value));
            Assert.False(UI.Field<Control>(fm, "btnCancelCreatPic").Visible);
            Assert.True(UI.WaitFor(() => System.Diagnostics.Process.GetProcessesByName(AppConfig.getPTName()).Length == 0));
            // a running engine would now read the input and write the panorama
            var feed = new System.Threading.Thread(() => { try { Jpeg(hold); } catch (Exception) { } }) { IsBackground = true };
            feed.Start();
            Assert.False(UI.WaitFor(() => File.Exists(SceneDir(Scene("甲")) + "PICTMP.jpg"), 3));
            // If the writer is still blocked, opening the FIFO for reading releases it before the
            // file is deleted.
            if (feed.IsAlive) File.OpenRead(hold).Dispose();
            File.Delete(hold);
        }

        [Fact]
        public void RowActionsPreviewOpenInPtguiAndDelete()
        {
            string id = Project("操作项目", "客厅", "阳台");
            Open(id);
            DataGridViewRow row = Scene("客厅");
            string dir = SceneDir(row);
            // the project an earlier stitch left is the one PTGui opens
            File.WriteAllText(dir + "PICTMP.pts", "p w800 h400 f2 v360\r\ni w400 h300 f3 v120 y0 n\"SV1.jpg\"\r\ni w400 h300 f3 v120 y180 n\"SV4.jpg\"\r\n");

            UI.Call(fm, "dataGridViewScene_CellClick", scenes, new DataGridViewCellEventArgs(scenes.Columns["btnPtgui"].Index, row.Index));
            Assert.True(UI.WaitFor(() => File.Exists(dir + "PICTMP.jpg"), 30));

            UI.Call(fm, "dataGridViewScene_CellClick", scenes, new DataGridViewCellEventArgs(scenes.Columns["action1"].Index, row.Index));
            // The action1 cell opens a preview titled with the picture's file name.
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Text == "预览 - PICTMP.jpg");

            UI.Answer(DialogResult.OK);
            // The action2 cell deletes the scene once its confirmation gets OK.
            UI.Call(fm, "dataGridViewScene_CellClick", scenes, new DataGridViewCellEventArgs(scenes.Columns["action2"].Index, row.Index));
            Assert.False(Directory.Exists(dir));
            Assert.Equal("阳台", scenes.Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);
            Assert.DoesNotContain("客厅", File.ReadAllText(AppConfig.PHTH_APP_PROJECT + id + "\\" + AppConfig.SCENE_IDINFO));
        }

        [Fact]
        public void UploadHandsTheTickedStitchedScenesToTheSharedUploadWindow()
        {
            // The logged-in, unexpired, online state is set directly instead of through a login.
            AppConfig.USER = "demo";
            AppConfig.PASS = CSFunction.Encrypt.Get32MD5("demo123");
            AppConfig.ExpiredTime = DateTime.Now.AddDays(1);
            Loginer.isOnLine = true;
            Open(Project("上传项目", "客厅", "阳台"));
            // Only 客厅 has a stitched picture and is ticked, so the upload window lists just its
            // name with .jpg and its PICTMP.jpg path.
            Jpeg(SceneDir(Scene("客厅")) + "PICTMP.jpg", 2000, 1000);
            Scene("客厅").Cells[0].Value = true;
            UI.Call(fm, "btnUpload_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "客厅.jpg" }, FormMain.formUpload.listForName);
            Assert.Equal(new[] { SceneDir(Scene("客厅")) + "PICTMP.jpg" }, FormMain.formUpload.listForPath);
            Assert.True(FormMain.formUpload.Visible);
            Assert.True(UI.Field<DataGridView>(FormMain.formUpload, "dataGridViewList").Visible);
        }

        [Fact]
        public void HelpOpensTheStitcherHelp()
        {
            UI.Call(fm, "c_ButtonHelp_Click", null, EventArgs.Empty);
            Form help = Application.OpenForms.OfType<FormHelpGif>().Single();
            help.Close();
            // Closing the help form hides it without disposing it, and the second click shows the
            // same instance again.
            Assert.False(help.IsDisposed);
            UI.Call(fm, "c_ButtonHelp_Click", null, EventArgs.Empty);
            Assert.True(help.Visible);
        }

        [Fact]
        public void BackButtonReturnsToTheLibrary()
        {
            UI.Call(fm, "c_Button1_Click", null, EventArgs.Empty);
            Assert.False(AppConfig.isOpenCamearForm);
            // The back button clears isOpenCamearForm and makes MainFrm's indexFrm its current
            // form.
            Assert.Same(UI.Field<IndexFrm>(main, "indexFrm"), UI.Field<Form>(main, "current"));
        }
    }
}
