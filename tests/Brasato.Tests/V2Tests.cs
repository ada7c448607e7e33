/*
 * Drives the V2 camera screen of MainFrm through xUnit, calling private handlers and reading
 * private controls through the UI reflection helpers instead of real clicks. The abstract base
 * resets the scene tables and scene directory, writes a hardware report, signs in a user and opens
 * the V2 form. It also builds scene folders on disk and launches a Python camera process that
 * serves SD card trees. Each test pushes the picture or video manager through folders, paging,
 * camera listing, import, cancel, rename, move, delete or beta import, then checks the lists,
 * files on disk and NoSql counters. Any dialog helper such as OnForm, PickFolder or UI.Answer must
 * be armed before the call that shows the dialog, because that call blocks in the modal loop.
 */
using calvaLio;
using calvaLio.ChildFrm;
using calvaLio.ChildFrm.V2FrmAll;
using calvaLio.Contrals;
using calvaLio.Model;
using calvaLio.VR;
using CSFunction;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Brasato.Tests
{
    /// <summary>
    /// The V2 camera screen V2Frm and its picture and video managers, as MainFrm shows them; the
    /// camera's SD cards come from the camera stand-in over its Wi-Fi addresses.
    /// </summary>
    public abstract class V2Screen : IDisposable
    {
        /// <summary>
        /// Built by the constructor; each test starts from this freshly shown main form.
        /// </summary>
        protected readonly MainFrm main;
        /// <summary>
        /// Read from MainFrm's private field after showOrHideCameraV2Form(true) has shown it, so it
        /// is the same instance the main form displays.
        /// </summary>
        protected readonly V2Frm v2;
        /// <summary>
        /// Stays null unless Camera() ran; Dispose kills it only then.
        /// </summary>
        private Process camera;

        protected V2Screen()
        {
            // Order matters: the config paths must be initialised before the report is written to
            // AppConfig.SYSTEM_INFO and before the database is touched.
            Site.Start();
            AppConfig.initializationPath();
            // the login's hardware report (dxdiag): enough memory, so no question
            Report(8192, 2048);
            new LoginFrm().Dispose();
            // Every scene row is removed, and only list rows with ids '1' to '6' survive. Each
            // test therefore starts with just those rows, which the tests expect to include the
            // default folders listed on screen.
            ASSQL.ExecuteSql("delete from v2scene");
            ASSQL.ExecuteSql("delete from v2list where id not in ('1','2','3','4','5','6')");
            // Directory.Delete throws when the folder is absent, so this relies on the scene root
            // already existing here; recreating it leaves it empty for Scene() and imports.
            Directory.Delete(AppConfig.PHTH_APP_SCENE_V2, true);
            Directory.CreateDirectory(AppConfig.PHTH_APP_SCENE_V2);
            // A signed-in user is set before MainFrm is built.
            Loginer.user = new User { userid = "1001", username = "demo" };
            main = new MainFrm();
            main.Show();
            main.showOrHideCameraV2Form(true);
            // Uses the private field rather than a new V2Frm, so handlers called on v2 act on what
            // MainFrm shows.
            v2 = UI.Field<V2Frm>(main, "v2Frm");
        }

        public virtual void Dispose()
        {
            // The open forms are copied to an array first, because disposing a form removes it
            // from Application.OpenForms and would break an enumeration over the live collection.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
            if (camera != null) camera.Kill();
        }

        protected static void Report(int memory, int display)
        {
            // Writes the report text the app parses for the GPU name and memory. Report(4096,
            // 512), for example, yields "Display Memory: 512 MB" and "Memory: 4096MB RAM", which
            // the home test uses to make the check ask a question.
            File.WriteAllText(AppConfig.SYSTEM_INFO, "Card name: Test GPU\r\nDisplay Memory: " + display + " MB\r\nMemory: " + memory + "MB RAM\r\n");
        }

        /// <summary>
        /// Answers the next modal form of type T (or, by name, a message box) from a timer.
        /// </summary>
        protected static void OnForm<T>(Action<T> answer, string name = null) where T : Form
        {
            // A WinForms timer ticks on the UI thread and keeps firing while ShowDialog pumps
            // messages, so the answer runs even though the calling line is blocked in the modal
            // loop.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // With a name given, the runtime type name must match. This lets a caller pass
                // Form as T and still reach framework-internal types such as MessageBoxForm or
                // DialogForm.
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => name == null || x.GetType().Name == name);
                // Ticks before the dialog becomes visible are ignored rather than stopping the
                // timer.
                if (f == null || !f.Visible) return;
                // Stopped before answering so the answer runs once, even if the next tick would
                // still find the form open.
                timer.Stop();
                answer(f);
            };
            timer.Start();
        }

        /// <summary>
        /// Picks the folder named name in the next V2SortFrm.
        /// </summary>
        protected static void PickFolder(string name)
        {
            OnForm<calvaLio.AlertFrm.V2SortFrm>(f =>
            {
                ListBox list = UI.Field<ListBox>(f, "listFolder");
                // First throws when no folder carries that name, which fails the test instead of
                // importing into the wrong folder.
                list.SelectedItem = list.Items.Cast<V2ListObj>().First(o => o.name == name);
                // Setting DialogResult closes the modal sort dialog and returns OK to the handler
                // that opened it.
                f.DialogResult = DialogResult.OK;
            });
        }

        protected V2BaseManageFrm Pictures()
        {
            // Runs the same handler as the picture button, including the hardware check, so a
            // report left with low memory would raise a question here.
            UI.Call(v2, "v2Button_picture_UserControlButtonClicked", null, EventArgs.Empty);
            return v2.ChildPicturefrm;
        }

        protected static ListView Folders(V2BaseManageFrm m)
        {
            return UI.Field<ListView>(m, "listViewFile");
        }

        protected static svUserControl[] Tiles(V2BaseManageFrm m)
        {
            return UI.Field<FlowLayoutPanel>(m, "flowLayoutPanel_fileView").Controls.OfType<svUserControl>().ToArray();
        }

        protected static bool Loaded(V2BaseManageFrm m)
        {
            // Polls until both loader threads have finished or were never started. The result is
            // returned, not asserted, so callers wrap it in Assert.True.
            return UI.WaitFor(() => new[] { "threadShowData", "threadThumb" }.All(name =>
            {
                // The threads are non-public instance properties read by reflection; a renamed
                // property would return null from GetProperty and throw here.
                var t = (System.Threading.Thread)m.GetType().GetProperty(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(m);
                return t == null || !t.IsAlive;
            }), 20);
        }

        /// <summary>
        /// Opens the folder named name, as a double click on it does, and waits for its scenes.
        /// </summary>
        protected static void Open(V2BaseManageFrm m, string name)
        {
            ListView list = Folders(m);
            // The double-click handler is called directly, so the focused item stands in for the
            // item under the pointer.
            list.FocusedItem = list.Items.Cast<ListViewItem>().First(i => i.Text == name);
            UI.Call(m, "listViewFile_DoubleClick", list, EventArgs.Empty);
            Assert.True(Loaded(m));
        }

        protected static string FolderId(string name)
        {
            // Looks the folder up in the picture list; First throws when the name is unknown.
            return V2List.getInstance().getList("图片").First(o => o.name == name).id;
        }

        protected static void Jpeg(string path, int w = 40, int h = 30)
        {
            // Saves a blank w×h bitmap (40×30 by default) as JPEG, turning backslashes into
            // forward slashes first.
            using (Bitmap bmp = new Bitmap(w, h)) bmp.Save(path.Replace('\\', '/'), ImageFormat.Jpeg);
        }

        /// <summary>
        /// A local scene folder as an import leaves it (lens pictures, CREAT_TIME, NAME_PROJECT,
        /// MAC), recorded in the folder with the given id.
        /// </summary>
        protected static V2Scene Scene(string folderId, string name, string key = "0001", string ext = ".jpg")
        {
            // Each call gets a fresh folder named by the first eight hex digits of a new Guid,
            // ending in a backslash so file names can be appended directly.
            string dir = AppConfig.PHTH_APP_SCENE_V2 + Guid.NewGuid().ToString("N").Substring(0, 8) + "\\";
            Directory.CreateDirectory(dir);
            for (int i = 0; i < 4; i++)
            {
                // Names follow prefix_key_lens_index, with lens = i + 2. With the default key, i =
                // 0 gives "Brasato1A2B3C_0001_2_0.jpg" and i = 3 gives "_5_3.jpg".
                string file = dir + "Brasato1A2B3C_" + key + "_" + (i + 2) + "_" + i + ext;
                // Any other extension gets a 1 MiB file of zero bytes instead of a picture.
                if (ext == ".jpg") Jpeg(file);
                else File.WriteAllBytes(file, new byte[1024 * 1024]);
            }
            File.WriteAllText(dir + AppConfig.CREAT_TIME, "2018/01/02 23:58:00");
            File.WriteAllText(dir + AppConfig.NAME_PROJECT, name);
            File.WriteAllText(dir + AppConfig.MAC, "6008711a2b3c");
            // The scene is built from the folder without its trailing backslash and then recorded
            // in the folder with the given id.
            V2Scene scene = new V2Scene(dir.TrimEnd('\\'));
            V2List.getInstance().addV2Scene(folderId, scene);
            return scene;
        }

        /// <summary>
        /// The four lenses' SD cards served by the camera stand-in: one picture scene in AMBA and
        /// one in BAK, each lens's file Brasato&lt;mac&gt;_&lt;key&gt;_&lt;lens 2..5&gt;.jpg. Returns its port.
        /// </summary>
        protected int Camera()
        {
            // The tree is rebuilt from scratch, so cards left by an earlier test cannot add extra
            // scenes.
            string sd = Path.Combine(Path.GetTempPath(), "v2-sd");
            if (Directory.Exists(sd)) Directory.Delete(sd, true);
            for (int lens = 2; lens <= 5; lens++)
            {
                foreach (string[] scene in new[] { new[] { "AMBA/180102", "0001" }, new[] { "BAK/2018_01_01", "0000" } })
                {
                    // For lens 3 the AMBA entry yields
                    // <temp>/v2-sd/3/AMBA/180102/Brasato1A2B3C_0001_3.jpg, and the BAK entry
                    // yields the matching file with key 0000 under BAK/2018_01_01.
                    string dir = Path.Combine(sd, lens.ToString(), scene[0]);
                    Directory.CreateDirectory(dir);
                    Jpeg(Path.Combine(dir, "Brasato1A2B3C_" + scene[1] + "_" + lens + ".jpg"));
                }
            }
            // Binding to port 0 lets the OS pick a free port; the listener is stopped straight
            // away so the Python process can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Needs python3 on PATH. Standard output is redirected so the script does not write
            // into the test console.
            camera = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Site.Root, "stubs", "camera", "link.py") + "\" --port " + port + " --sd \"" + sd + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // Tells the site where the camera now listens; the tests below re-point this address
            // to their own listeners.
            Site.TestCall("/__test/camera", "{\"address\":\"127.0.0.1:" + port + "\"}");
            // Waits until the script accepts TCP connections, so the first folder listing does not
            // race its start-up.
            Assert.True(UI.WaitFor(() => { try { using (new TcpClient("127.0.0.1", port)) return true; } catch (SocketException) { return false; } }));
            return port;
        }

    }

    /// <summary>
    /// Home, folders, camera scan, import, scenes in a folder, beta import.
    /// </summary>
    public class V2Tests : V2Screen
    {
        [Fact]
        public void HomeLoadsTheTemplatesChecksTheHardwareAndReturnsToTheButtons()
        {
            // The scene grid's template column must already hold the template list when the form
            // opens.
            var column = (DataGridViewComboBoxColumn)UI.Field<DataGridView>(v2, "dataGridViewScene").Columns["template"];
            Assert.Contains("标准拼接", column.Items.Cast<object>());

            // Lowered memory makes the hardware check ask before opening; answering Cancel must
            // leave the picture manager hidden.
            Report(4096, 512);
            var asked = UI.Answer(DialogResult.Cancel);
            UI.Call(v2, "v2Button_picture_UserControlButtonClicked", null, EventArgs.Empty);
            Assert.Contains(asked, t => t.Contains("显卡：Test GPU"));
            Assert.False(v2.ChildPicturefrm.Visible);

            // Without a report the check cannot read the system, asks whether to continue, and OK
            // opens the video manager while hiding the home buttons.
            File.Delete(AppConfig.SYSTEM_INFO);
            asked = UI.Answer(DialogResult.OK);
            UI.Call(v2, "v2Button_video_UserControlButtonClicked", null, EventArgs.Empty);
            Assert.Contains("暂时无法获取系统参数，是否继续?", asked);
            Assert.True(v2.ChildVideofrm.Visible);
            Assert.False(UI.Field<Control>(v2, "v2Button_picture").Visible);
            Assert.Equal(new[] { "相机", "相机备份", "未分类" }, Folders(v2.ChildVideofrm).Items.Cast<ListViewItem>().Select(i => i.Text));

            // Showing the V2 form again returns it to its buttons and hides the manager.
            main.showOrHideCameraV2Form(true);
            Assert.True(UI.Field<Control>(v2, "v2Button_picture").Visible);
            Assert.False(v2.ChildVideofrm.Visible);
        }

        [Fact]
        public void NewFolderIsCheckedForLengthAndDuplicatesAndDeleteRefusesDefaultAndFullFolders()
        {
            V2BaseManageFrm m = Pictures();
            // One name per showing of the dialog: 51 characters, one over the 50-character limit;
            // then the name of a default folder; then a new name. The test expects the dialog to
            // reappear after each rejected name.
            var names = new System.Collections.Generic.Queue<string>(new[] { new string('长', 51), "未分类", "客厅" });
            var boxes = new System.Collections.Generic.List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f is calvaLio.AlertFrm.FolderFrm && f.Visible)
                    {
                        UI.Field<TextBox>(f, "txtName").Text = names.Dequeue();
                        f.DialogResult = DialogResult.OK;
                    }
                    else if (f.GetType().Name == "MessageBoxForm")
                    {
                        // The message box text is read from the box's private field before the box
                        // is closed.
                        boxes.Add(UI.Field<string>(f, "msgbox_text"));
                        f.DialogResult = DialogResult.OK;
                    }
                }
            };
            timer.Start();
            UI.Call(m, "btnV2NewFolder_Click", null, EventArgs.Empty);
            // Stopped once the handler returns, so later dialogs in this test are answered only by
            // UI.Answer.
            timer.Stop();
            Assert.Equal(new[] { "名称长度请不要超过50个字符", "该文件夹已存在,请重新输入" }, boxes);
            Assert.Equal(new[] { "相机", "相机备份", "未分类", "客厅" }, Folders(m).Items.Cast<ListViewItem>().Select(i => i.Text));

            ListView list = Folders(m);
            // The delete handler is given both a focused and a selected item, covering whichever
            // one it reads.
            Func<string, ListViewItem> select = name =>
            {
                ListViewItem item = list.Items.Cast<ListViewItem>().First(i => i.Text == name);
                list.FocusedItem = item;
                item.Selected = true;
                return item;
            };
            // A default folder is refused with a message and no confirmation.
            select("未分类");
            var shown = UI.Answer(DialogResult.OK);
            UI.Call(m, "btnV2Delete_Click", null, EventArgs.Empty);
            Assert.Contains("相机文件夹为默认文件，无法删除。", shown);

            // A folder holding a recorded scene is refused; removing the record alone is enough
            // for the next attempt to be accepted.
            V2Scene scene = Scene(FolderId("客厅"), "书房");
            select("客厅");
            shown = UI.Answer(DialogResult.OK);
            UI.Call(m, "btnV2Delete_Click", null, EventArgs.Empty);
            Assert.Contains("该目录包含全景，不能直接删除！", shown);

            V2List.getInstance().delV2Scene(scene.ID);
            select("客厅");
            // Yes answers the confirmation, after which the folder leaves both the picture list
            // and the screen, leaving the three default folders.
            UI.Answer(DialogResult.Yes);
            UI.Call(m, "btnV2Delete_Click", null, EventArgs.Empty);
            Assert.DoesNotContain(V2List.getInstance().getList("图片"), o => o.name == "客厅");
            Assert.Equal(3, list.Items.Count);
        }

        [Fact]
        public void AFolderPagesItsScenes()
        {
            // 21 scenes against a page of 20: the first page shows 20 tiles, newest first, so the
            // last scene created leads.
            for (int i = 1; i <= 21; i++) Scene(V2List.DefaultPictureUnclassFolder.ID, "场景" + i);
            V2BaseManageFrm m = Pictures();
            Open(m, "未分类");
            PagerControl pager = UI.Field<PagerControl>(m, "pagerControlMain");
            Assert.Equal("共21条", pager.lblTotalCount.Text);
            Assert.Equal(20, Tiles(m).Length);
            Assert.Equal("场景21", Tiles(m)[0].ControlSceneName);

            // Only page 2 is requested and reloaded; it holds the single scene left over.
            pager.PageIndex = 2;
            UI.Call(m, "OnPageClick", null, EventArgs.Empty);
            Assert.True(Loaded(m));
            Assert.Equal(new[] { "场景1" }, Tiles(m).Select(t => t.ControlSceneName));
        }
    

        [Fact]
        public void CameraAndBackupFoldersShowTheScenesOnTheCardsOverWifi()
        {
            // Only the AMBA scene is listed in the camera folder. Its path array is indexed by
            // lens minus 2, so path[2] is the lens 4 file, addressed by the camera's Wi-Fi address
            // rather than the loopback port.
            Camera();
            V2BaseManageFrm m = Pictures();
            Open(m, "相机");
            svUserControl tile = Tiles(m).Single();
            Assert.Equal(V2Scene.SceneModel.WIFI, tile.v2Scene.Model);
            Assert.Equal("http://192.168.16.4/SD/AMBA/180102/Brasato1A2B3C_0001_4.jpg", tile.v2Scene.path[2]);
            Assert.Equal("6008711a2b3c", tile.v2Scene.mac);
            // Wi-Fi scenes hide the combine button.
            Assert.False(UI.Field<Control>(tile, "v2Button_Combine").Visible);

            UI.Call(m, "BtnReturnBack_Click", null, EventArgs.Empty);
            // The backup folder lists the BAK scene instead; path[0] is its lens 2 file.
            Open(m, "相机备份");
            Assert.EndsWith("/SD/BAK/2018_01_01/Brasato1A2B3C_0000_2.jpg", Tiles(m).Single().v2Scene.path[0]);
        }
    

        [Fact]
        public void ImportDownloadsTheTickedSceneIntoANumberedFolderAndRecordsIt()
        {
            Camera();
            // With the counter at 1 and folder "1" already present, the import takes the next
            // number and writes into folder "2", raising the counter to 2.
            NoSql.putInt("PHTH_APP_SCENE_V2_INDEX", 1);
            Directory.CreateDirectory(AppConfig.PHTH_APP_SCENE_V2 + "1");
            V2BaseManageFrm m = Pictures();
            Open(m, "相机");
            UI.Field<CheckBox>(Tiles(m).Single(), "chk").Checked = true;
            PickFolder("未分类");
            UI.Call(m, "c_ButtonImport_Click", null, EventArgs.Empty);
            Assert.True(Loaded(m));

            string dir = AppConfig.PHTH_APP_SCENE_V2 + "2\\";
            Assert.Equal(2, NoSql.getInt("PHTH_APP_SCENE_V2_INDEX", 0));
            // Downloaded files get the local lens_index naming, so lens 5 becomes "_5_3".
            Assert.True(File.Exists(dir + "Brasato1A2B3C_0001_5_3.jpg"));
            Assert.Equal("6008711a2b3c", File.ReadAllText(dir + AppConfig.MAC));
            Assert.Equal("2018/01/02 23:58:00", File.ReadAllText(dir + AppConfig.CREAT_TIME));
            // The project name file holds the creation-time text, because nothing on the card
            // gives the scene a name.
            Assert.Equal("2018/01/02 23:58:00", File.ReadAllText(dir + AppConfig.NAME_PROJECT));

            UI.Call(m, "BtnReturnBack_Click", null, EventArgs.Empty);
            Open(m, "未分类");
            V2Scene scene = Tiles(m).Single().v2Scene;
            Assert.Equal(dir, scene.getPATH_LOCAL());
            // After the import the scene points at local files in folder "2"; path[1] is the lens
            // 3 file.
            Assert.EndsWith("/2/Brasato1A2B3C_0001_3_1.jpg", scene.path[1]);
        }
    

        [Fact]
        public void ImportFromTheBackupFolderFirstDownloadsItsLensFilesOverWifi()
        {
            Camera();
            // Here folder "1" does not exist, so the import uses number 1 itself.
            NoSql.putInt("PHTH_APP_SCENE_V2_INDEX", 1);
            V2BaseManageFrm m = Pictures();
            Open(m, "相机备份");
            Tiles(m).Single().IsChecked = true;
            PickFolder("未分类");
            UI.Call(m, "c_ButtonImport_Click", null, EventArgs.Empty);
            Assert.True(Loaded(m));
            string dir = AppConfig.PHTH_APP_SCENE_V2 + "1\\";
            // Each lens 2 to 5 must land as lens_(lens-2), for example lens 4 as "_4_2.jpg".
            Assert.All(new[] { 2, 3, 4, 5 }, lens => Assert.True(File.Exists(dir + "Brasato1A2B3C_0000_" + lens + "_" + (lens - 2) + ".jpg")));
        }
    

        [Fact]
        public void CancelStopsTheImportAndDropsTheSceneFolder()
        {
            Camera();
            V2BaseManageFrm m = Pictures();
            Open(m, "相机");
            V2Scene scene = Tiles(m).Single().v2Scene;
            scene.view.IsChecked = true;
            // the camera stops answering: the download waits
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            Site.TestCall("/__test/camera", "{\"address\":\"127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "\"}");
            string dir = null;
            OnForm<calvaLio.AlertFrm.DialogImportProgress>(f =>
            {
                // The scene folder is captured once the import has created it, then the dialog's
                // cancel button handler is called.
                UI.WaitFor(() => Directory.Exists(dir = UI.Field<string>(f, "ScencePath")));
                UI.Call(f, "c_Button7_Click", null, EventArgs.Empty);
            });
            PickFolder("未分类");
            UI.Call(m, "c_ButtonImport_Click", null, EventArgs.Empty);
            // Stopped after the import returns, which happens only once the cancel has ended it.
            silent.Stop();
            // the connection of the abandoned download would answer the next request
            ServicePointManager.FindServicePoint(new Uri("http://192.168.16.2/"), WebRequest.DefaultWebProxy).CloseConnectionGroup("");
            // The captured path ends in a backslash; the assertions then check it was removed, the
            // scene still points at the camera, and nothing was recorded.
            Assert.EndsWith("\\", dir);
            Assert.False(Directory.Exists(dir));
            Assert.StartsWith("http://192.168.16.2/", scene.path[0]);
            Assert.Equal(0, V2List.getInstance().getV2SceneCount(V2List.DefaultPictureUnclassFolder.ID, "图片"));
        }
    

        [Fact]
        public void ImportGoesOnWhenItsDialogIsClosed()
        {
            int port = Camera();
            V2BaseManageFrm m = Pictures();
            Open(m, "相机");
            Tiles(m).Single().IsChecked = true;
            // the camera holds the first download until the dialog is closed
            var slow = new TcpListener(IPAddress.Loopback, 0);
            slow.Start();
            Site.TestCall("/__test/camera", "{\"address\":\"127.0.0.1:" + ((IPEndPoint)slow.LocalEndpoint).Port + "\"}");
            OnForm<calvaLio.AlertFrm.DialogImportProgress>(f =>
            {
                // The dialog is closed first, then the camera address is restored so the remaining
                // downloads reach the Python script.
                f.Close();
                Site.TestCall("/__test/camera", "{\"address\":\"127.0.0.1:" + port + "\"}");
                // Accepts the held request, reads it, and answers with HTTP/1.0 and a three-byte
                // body, which lets the first download finish.
                using (TcpClient c = slow.AcceptTcpClient())
                {
                    NetworkStream s = c.GetStream();
                    s.Read(new byte[4096], 0, 4096);
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 3\r\n\r\njpg");
                    s.Write(head, 0, head.Length);
                }
            });
            PickFolder("未分类");
            UI.Call(m, "c_ButtonImport_Click", null, EventArgs.Empty);
            slow.Stop();
            // The import runs on after the dialog is gone, so the test waits for the scene to be
            // recorded rather than asserting at once.
            Assert.True(UI.WaitFor(() => V2List.getInstance().getV2SceneCount(V2List.DefaultPictureUnclassFolder.ID, "图片") == 1));
        }

        [Fact]
        public void ScenesInAFolderAreRenamedSelectedMovedAndDeleted()
        {
            V2List.getInstance().addFolder("客厅", "图片");
            V2Scene a = Scene(V2List.DefaultPictureUnclassFolder.ID, "甲");
            V2Scene b = Scene(V2List.DefaultPictureUnclassFolder.ID, "乙");
            V2Scene c = Scene(V2List.DefaultPictureUnclassFolder.ID, "丙");
            V2BaseManageFrm m = Pictures();
            Open(m, "未分类");
            svUserControl tile = Tiles(m).First(t => t.ControlSceneName == "乙");
            TextBox name = UI.Field<TextBox>(tile, "txtName");
            name.Text = "乙二";
            // Leaving the name box saves the new name into the scene's project name file.
            UI.Call(name, "OnLeave", EventArgs.Empty);
            Assert.Equal("乙二", File.ReadAllText(b.getPATH_LOCAL() + AppConfig.NAME_PROJECT));

            // Ticking the header box checks every tile; unticking one leaves two scenes to move.
            UI.Field<CheckBox>(m, "checkBoxCheckALL").Checked = true;
            Assert.All(Tiles(m), t => Assert.True(t.IsChecked));
            Tiles(m).First(t => t.ControlSceneName == "甲").IsChecked = false;
            PickFolder("客厅");
            // This move handler is public and is called directly; afterwards the source folder
            // shows only the unticked scene, and the target records two.
            m.c_Button2_Click(null, EventArgs.Empty);
            Assert.True(Loaded(m));
            Assert.Equal(new[] { "甲" }, Tiles(m).Select(t => t.ControlSceneName));
            Assert.Equal(2, V2List.getInstance().getV2SceneCount(FolderId("客厅"), "图片"));

            Tiles(m).Single().IsChecked = true;
            UI.Answer(DialogResult.OK);
            // Deleting removes the scene's folder from disk as well as its record.
            UI.Call(m, "btnDelMany_Click", null, EventArgs.Empty);
            Assert.True(Loaded(m));
            Assert.Empty(Tiles(m));
            Assert.False(Directory.Exists(a.getPATH_LOCAL()));
            Assert.Equal(0, V2List.getInstance().getV2SceneCount(V2List.DefaultPictureUnclassFolder.ID, "图片"));

            // emptying the last page goes back to the page that is left
            UI.Call(m, "BtnReturnBack_Click", null, EventArgs.Empty);
            PagerControl pager = UI.Field<PagerControl>(m, "pagerControlMain");
            // A page size of 1 with two scenes makes two pages, and the second page is opened.
            pager.PageSize = 1;
            Open(m, "客厅");
            pager.PageIndex = 2;
            UI.Call(m, "OnPageClick", null, EventArgs.Empty);
            Assert.True(Loaded(m));
            Tiles(m).Single().IsChecked = true;
            UI.Answer(DialogResult.OK);
            UI.Call(m, "btnDelMany_Click", null, EventArgs.Empty);
            Assert.True(Loaded(m));
            // After the last page is emptied the pager must fall back to 1/1 with one tile left;
            // the label text is passed as the failure message.
            Assert.True(UI.WaitFor(() => UI.Field<Label>(pager, "lblPage").Text == "1/1"), UI.Field<Label>(pager, "lblPage").Text);
            Assert.Single(Tiles(m));
        }
    

        [Fact]
        public void BetaImportAddsAChosenSceneFolder()
        {
            // Config.ini [Model] beta=1, as Program reads it at start
            AppConfig.IsBeta = true;
            try
            {
                V2List.getInstance().addFolder("客厅", "图片");
                string dir = Scene(V2List.DefaultPictureUnclassFolder.ID, "外来").getPATH_LOCAL();
                // The scene's files stay on disk but every scene row is removed, so the folder can
                // be imported as if it came from outside.
                ASSQL.ExecuteSql("delete from v2scene");
                V2BaseManageFrm m = Pictures();
                Assert.True(UI.Field<Button>(m, "button1").Visible);
                OnForm<Form>(f =>
                {
                    ((FolderBrowserDialog)UI.Field<CommonDialog>(f, "owner")).SelectedPath = dir.TrimEnd('\\');
                    f.DialogResult = DialogResult.OK;
                }, "DialogForm");
                PickFolder("客厅");
                UI.Call(m, "button1_Click", null, EventArgs.Empty);
                // The imported scene takes its file name from the folder's project name file and
                // is recorded in the folder picked next.
                Assert.Equal("外来", V2List.getInstance().getV2SceneList(FolderId("客厅"), "图片").Single().fileName);
            }
            finally
            {
                AppConfig.IsBeta = false;
            }
        }
    }
}
