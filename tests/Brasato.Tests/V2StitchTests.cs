/*
 * Tests the picture and video scene managers from V2Screen: single and batch stitching, HDR
 * brackets, a failing stitch, the prompt when the stitching tool is unregistered, the optical-flow
 * tool, the video editor's scene socket, editing, batch upload and stitch config files. The
 * constructor moves the working directory and the AppConfig plugin paths to the program's build
 * output, so the stitcher programs in its Plugins folder are the ones started. It also writes a
 * registered configuration for the stitching tool. Dispose waits for the shared V2Stitcher queue
 * to stop, runs the base cleanup, restores every path and deletes that configuration.
 */
using calvaLio.ChildFrm.V2FrmAll;
using calvaLio.Contrals;
using calvaLio.Model;
using calvaLio.VR;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Brasato.Tests
{
    /// <summary>
    /// Stitching, editing and batch upload from the picture and video managers,
    /// with the stitcher stand-ins in the program's Plugins folder.
    /// </summary>
    public class V2StitchTests : V2Screen
    {
        /// <summary>
        /// Site.Root is the first ancestor folder of the test assembly that holds a stubs folder.
        /// The trailing '/' lets the plugin paths below be appended.
        /// </summary>
        private static readonly string bin = Path.Combine(Site.Root, "src", "bin", "Debug", "net48") + "/";
        /// <summary>
        /// Values captured at construction so Dispose can put them back after each test.
        /// </summary>
        private readonly string cwd = Environment.CurrentDirectory, appFile = AppConfig.PHTH_APP_FILE, tool = AppConfig.BrasatoTool64_PATH, stitchExe = AppConfig.PHTH_CALLED_STITCH_EXE;
        private readonly string ptgui = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/PTGui/Configuration.xml";

        public V2StitchTests()
        {
            // the program's folder, where it starts its plugins
            Environment.CurrentDirectory = bin;
            AppConfig.PHTH_APP_FILE = bin;
            AppConfig.BrasatoTool64_PATH = bin + "Plugins\\BrasatoTool64\\";
            AppConfig.PHTH_CALLED_STITCH_EXE = bin + "Plugins\\Stitch\\";
            // a registered PTGui keeps its licence in its configuration
            Directory.CreateDirectory(Path.GetDirectoryName(ptgui));
            // Both registration options are present, so the tool counts as registered. The
            // unregistered-prompt test deletes this file.
            File.WriteAllText(ptgui, "<Config><Option Name=\"RegNamePro\" Value=\"tester\"/><Option Name=\"RegKeyPro\" Value=\"0000\"/></Config>");
        }

        public override void Dispose()
        {
            // V2Stitcher is a singleton shared by all tests. Waiting up to sixty seconds keeps one
            // test's stitch from running into the next, and the wait fails the test if the
            // stitcher is still busy.
            Assert.True(UI.WaitFor(() => !V2Stitcher.getInstance().isRunning(), 60));
            base.Dispose();
            Environment.CurrentDirectory = cwd;
            AppConfig.PHTH_APP_FILE = appFile;
            AppConfig.BrasatoTool64_PATH = tool;
            AppConfig.PHTH_CALLED_STITCH_EXE = stitchExe;
            File.Delete(ptgui);
        }

        private static bool Stitched(svUserControl tile)
        {
            // A tile counts as done only when its scene is stitched, its progress reads 100 and
            // its thumbnail image is set, all within sixty seconds.
            return UI.WaitFor(() => tile.v2Scene.isStitched() && tile.getValue() == 100 && tile.pic_box_combine.Image != null, 60);
        }

        [Fact]
        public void CombineStitchesOneSceneWithPtguiAndShowsTheThumbnail()
        {
            V2Scene scene = Scene(V2List.DefaultPictureUnclassFolder.ID, "客厅");
            V2BaseManageFrm m = Pictures();
            Open(m, "未分类");
            // Single also asserts that the folder shows exactly one tile.
            svUserControl tile = Tiles(m).Single();
            tile.v2Button_Combine.PerformClick();
            Assert.True(Stitched(tile), UI.Field<Label>(tile, "lbState").Text);
            // The project file written for the stitcher names the scene's fourth picture and its
            // output file.
            string pts = File.ReadAllText(scene.getPtsPath());
            Assert.Contains(scene.path[3], pts);
            Assert.Contains("#-outputfile " + scene.getStitcherName(), pts);
            // Backslashes are turned into '/' before the path is opened directly, as these tests
            // do elsewhere. The stitched result must be 4000x2000.
            using (Image img = Image.FromFile(scene.getStitcherName().Replace('\\', '/'))) Assert.Equal(new Size(4000, 2000), img.Size);
            // After a successful stitch the state label is empty.
            Assert.Equal("", UI.Field<Label>(tile, "lbState").Text);
        }
    

        private static svUserControl Tile(V2BaseManageFrm m, string name)
        {
            // First throws if no tile carries this scene name.
            return Tiles(m).First(t => t.ControlSceneName == name);
        }

        [Fact]
        public void BatchStitchesTheTickedScenesWithTheirHdrBrackets()
        {
            Scene(V2List.DefaultPictureUnclassFolder.ID, "客厅");
            // The third argument makes this an HDR scene. The loop adds two more brackets of four
            // files each, and these eight plus the scene's own pictures give the twelve image
            // lines asserted below.
            string hdr = Scene(V2List.DefaultPictureUnclassFolder.ID, "阳台", "0005HDR1").getPATH_LOCAL();
            for (int i = 0; i < 4; i++)
            {
                // For i = 3 the second name is "Brasato1A2B3C_0005HDR3_5_3.jpg", the file asserted
                // below.
                Jpeg(hdr + "Brasato1A2B3C_0005HDR2_" + (i + 2) + "_" + i + ".jpg");
                Jpeg(hdr + "Brasato1A2B3C_0005HDR3_" + (i + 2) + "_" + i + ".jpg");
            }
            Scene(V2List.DefaultPictureUnclassFolder.ID, "书房");
            V2BaseManageFrm m = Pictures();
            Open(m, "未分类");
            // 书房 stays unticked and must not be stitched.
            Tile(m, "客厅").IsChecked = Tile(m, "阳台").IsChecked = true;
            UI.Call(m, "btnStitchMany_Click", null, EventArgs.Empty);
            Assert.True(Stitched(Tile(m, "客厅")));
            Assert.True(Stitched(Tile(m, "阳台")));
            Assert.False(Tile(m, "书房").v2Scene.isStitched());
            // The batch writes sv.pts into the HDR scene's folder; its last line turns HDR on.
            string[] pts = File.ReadAllLines(hdr + "sv.pts");
            Assert.Equal(12, pts.Count(l => l.StartsWith("i ")));
            Assert.Contains(pts, l => l.Contains("Brasato1A2B3C_0005HDR3_5_3.jpg"));
            Assert.Equal("#-hdrenabled", pts.Last());
        }

        [Fact]
        public void AStitchThatFailsLeavesTheQueue()
        {
            // a scene without a tile fails at its first progress report
            V2Stitcher.getInstance().add(null, Scene(V2List.DefaultPictureUnclassFolder.ID, "客厅"));
            Assert.True(UI.WaitFor(() => !V2Stitcher.getInstance().isRunning(), 20));
            // an HDR scene whose camera template holds three lenses
            string hdr = Scene(V2List.DefaultPictureUnclassFolder.ID, "阳台", "0005HDR1").getPATH_LOCAL();
            for (int i = 0; i < 4; i++)
            {
                Jpeg(hdr + "Brasato1A2B3C_0005HDR2_" + (i + 2) + "_" + i + ".jpg");
                Jpeg(hdr + "Brasato1A2B3C_0005HDR3_" + (i + 2) + "_" + i + ".jpg");
            }
            string pts = AppConfig.PATH_TEMPLATES_V2 + "6008711a2b3c\\6008711a2b3c.pts";
            Directory.CreateDirectory(Path.GetDirectoryName(pts.Replace('\\', '/')));
            // The first seventeen lines of the shipped default template form the short template.
            // The test expects a stitch that uses it to fail.
            File.WriteAllLines(pts, File.ReadAllLines(Path.Combine(Site.Root, "stubs", "site", "data", "templatesV2", "default.pts")).Take(17));
            try
            {
                V2BaseManageFrm m = Pictures();
                Open(m, "未分类");
                Tile(m, "阳台").IsChecked = true;
                UI.Call(m, "btnStitchMany_Click", null, EventArgs.Empty);
                Assert.True(UI.WaitFor(() => !V2Stitcher.getInstance().isRunning(), 20));
            }
            finally { File.Delete(pts); }
            // Both failed stitches must have left the queue.
            Assert.Empty(V2Stitcher.getInstance().list);
        }

        [Fact]
        public void WithoutPtguiRegistrationEachSceneAsksAndOnlyATriedOneIsStitched()
        {
            File.Delete(ptgui);
            Scene(V2List.DefaultPictureUnclassFolder.ID, "客厅");
            Scene(V2List.DefaultPictureUnclassFolder.ID, "阳台");
            V2BaseManageFrm m = Pictures();
            Open(m, "未分类");
            // "No" tries the first scene anyway, "Cancel" leaves the second
            var answers = new System.Collections.Generic.Queue<DialogResult>(new[] { DialogResult.No, DialogResult.Cancel });
            var asked = new System.Collections.Generic.List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only a box still at None is taken, so a box answered but not yet closed is not
                // answered twice.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None);
                // Once both answers are used, later boxes are left open.
                if (box == null || answers.Count == 0) return;
                asked.Add(UI.Field<string>(box, "msgbox_text"));
                box.DialogResult = answers.Dequeue();
            };
            timer.Start();
            Tile(m, "阳台").IsChecked = Tile(m, "客厅").IsChecked = true;
            UI.Call(m, "btnStitchMany_Click", null, EventArgs.Empty);
            // 阳台, which the assertions expect to be asked first and answered No, is stitched
            // anyway.
            Assert.True(Stitched(Tile(m, "阳台")));
            Assert.True(UI.WaitFor(() => !V2Stitcher.getInstance().isRunning()));
            timer.Stop();
            // One prompt per ticked scene.
            Assert.Equal(2, asked.Count(t => t == "检测到PTGui工具没有注册,请先注册\r\n点“是”前去注册，点“否”尝试拼接，点“取消”退出"));
            // 客厅 was answered Cancel and stays unstitched.
            Assert.False(Tile(m, "客厅").v2Scene.isStitched());
            Assert.Empty(V2Stitcher.getInstance().list);
        }

        [Fact]
        public void OpticalFlowStitchRunsThePictureToolAndWaitsForItsEndFile()
        {
            V2Scene scene = Scene(V2List.DefaultPictureUnclassFolder.ID, "客厅");
            V2BaseManageFrm m = Pictures();
            Open(m, "未分类");
            // Ticking checkBoxOld is what makes this stitch take the picture-tool path the test
            // checks.
            UI.Field<CheckBox>(m, "checkBoxOld").Checked = true;
            svUserControl tile = Tiles(m).Single();
            tile.v2Button_Combine.PerformClick();
            Assert.True(Stitched(tile));
            Assert.True(UI.WaitFor(() => UI.Field<Label>(tile, "lbState").Text == "拼接完毕"));
            // The tool's end file holds "1", and the swv file lists the scene's pictures joined
            // with ';'.
            Assert.Equal("1", File.ReadAllText(scene.getStitcherName() + ".end"));
            Assert.Equal(string.Join(";", scene.path), File.ReadAllText(scene.getSwvPath()));
            // while the tool runs, its output without the end file is not done
            scene.useNewVersionStitch = true;
            File.Delete(scene.getStitcherName() + ".end");
            // sleep is a process that stays running. With useNewVersionStitch set and no end file,
            // isStitched2 must report not done while it runs.
            using (var tool = System.Diagnostics.Process.Start("sleep", "30"))
            {
                Assert.False(scene.isStitched2(tool));
                tool.Kill();
            }
        }

        [Fact]
        public void VideoSceneIsStitchedByTheEditorOverTheSceneSocket()
        {
            V2Scene scene = Scene(V2List.DefaultVideoUnclassFolder.ID, "视频", "12AA1", ".mp4");
            // A second scene, so the editor has others to ask for.
            Scene(V2List.DefaultVideoUnclassFolder.ID, "视频二", "13AA1", ".mp4");
            // An empty thumbnail file, which the editor is expected to remove.
            File.WriteAllText(scene.getStitcherNameThumb(), "");
            // Opens the video manager through its button handler.
            UI.Call(v2, "v2Button_video_UserControlButtonClicked", null, EventArgs.Empty);
            V2BaseManageFrm m = v2.ChildVideofrm;
            Open(m, "未分类");
            Tile(m, "视频").v2Button_Combine.PerformClick();
            // the editor asks for the scene, then the others, and reports each one done
            Assert.True(UI.WaitFor(() => Tiles(m).All(t => t.v2Scene.isStitched()), 30));
            Assert.True(UI.WaitFor(() => !File.Exists(scene.getStitcherNameThumb())));
            // The stitched output must equal the first source file byte for byte.
            Assert.Equal(File.ReadAllBytes(scene.path[0]), File.ReadAllBytes(scene.getStitcherName()));
            Assert.True(File.Exists(AppConfig.BrasatoTool64_PATH + "port.txt"));
            // a request that comes in two reads is answered once it is whole
            using (var client = new System.Net.Sockets.TcpClient("127.0.0.1", int.Parse(File.ReadAllText(AppConfig.BrasatoTool64_PATH + "port.txt"))))
            {
                var stream = client.GetStream();
                // The first 7 bytes are sent, then after 300 ms the last 3, making {"num":10}.
                stream.Write(System.Text.Encoding.UTF8.GetBytes("{\"num\":"), 0, 7);
                System.Threading.Thread.Sleep(300);
                stream.Write(System.Text.Encoding.UTF8.GetBytes("10}"), 0, 3);
                // With a five-second timeout, a missing reply fails the test instead of hanging
                // it.
                stream.ReadTimeout = 5000;
                byte[] reply = new byte[4096];
                Assert.Contains("\"GET_SCENE\"", System.Text.Encoding.UTF8.GetString(reply, 0, stream.Read(reply, 0, reply.Length)));
            }
            // leaving the folder stops the scene server
            m.BtnReturnBack_Click(null, EventArgs.Empty);
        }

        [Fact]
        public void SceneRequestsForASceneOutsideTheListOrAnEmptyListAreAnswered()
        {
            var video = new calvaLio.ChildFrm.V2BaseFrm.V2CommParameter();
            V2Scene scene = Scene(V2List.DefaultVideoUnclassFolder.ID, "视频", "12AA1", ".mp4");
            // The current scene is a new V2Scene that is not in the list, so num 10 is answered
            // with state false.
            video.InitData(new V2Scene(), new System.Collections.Generic.List<V2Scene> { scene }, "视频");
            Assert.Contains("\"state\": false", video.ProcessString("{\"num\":10}", null));
            var picture = new calvaLio.ChildFrm.V2BaseFrm.V2CommParameter();
            picture.InitData(new V2Scene(), new System.Collections.Generic.List<V2Scene>(), "图片");
            // With an empty picture list, each of 10, 11 and 12 gets an answer that echoes its
            // num.
            foreach (int num in new[] { 10, 11, 12 })
                Assert.Contains("\"num\": " + num, picture.ProcessString("{\"num\":" + num + "}", null));
        }

        [Fact]
        public void EditRewritesTheStitchedPictureAndRefreshesItsThumbnailAndAnUnstitchedOneAsks()
        {
            V2Scene done = Scene(V2List.DefaultPictureUnclassFolder.ID, "客厅");
            Jpeg(done.getStitcherName(), 2000, 1000);
            // Dated an hour back, so a write time within the last minute after the edit proves the
            // edit rewrote the file.
            File.SetLastWriteTime(done.getStitcherName(), DateTime.Now.AddHours(-1));
            Scene(V2List.DefaultPictureUnclassFolder.ID, "阳台");
            V2BaseManageFrm m = Pictures();
            Open(m, "未分类");
            // An empty thumbnail; the wait below needs it to gain content.
            File.WriteAllText(done.getStitcherNameThumb(), "");
            UI.Field<Button>(Tile(m, "客厅"), "btnEdit").PerformClick();
            Assert.True(File.GetLastWriteTime(done.getStitcherName()) > DateTime.Now.AddMinutes(-1));
            Assert.True(UI.WaitFor(() => new FileInfo(done.getStitcherNameThumb()).Length > 0));

            var shown = UI.Answer(DialogResult.No);
            UI.Field<Button>(Tile(m, "阳台"), "btnEdit").PerformClick();
            Assert.Contains("拼接后才能编辑,是否立即拼接?", shown);
            // The stitch offer is answered No, so nothing is queued.
            Assert.Empty(V2Stitcher.getInstance().list);
        }

        [Fact]
        public void BatchUploadSendsTheTickedStitchedScenesToTheChosenProject()
        {
            Site.TestCall("/__test/account", "{\"username\":\"tester\",\"endtime\":1924992000,\"groupid\":\"1\"}");
            var login = new calvaLio.LoginFrm();
            login.Show();
            UI.Field<ComboBox>(login, "cbbUser").Text = "tester";
            UI.Field<TextBox>(login, "txtPwd").Text = "test456";
            // A real sign-in through LoginFrm, so the upload runs as the tester account.
            UI.Call(login, "c_Button2_Click", null, EventArgs.Empty);
            Assert.True(UI.WaitFor(() => login.DialogResult == DialogResult.OK));
            V2Scene done = Scene(V2List.DefaultPictureUnclassFolder.ID, "客厅");
            // Only 客厅 gets a stitched picture. 阳台 is ticked too, but the design page must not list
            // it.
            Jpeg(done.getStitcherName(), 2000, 1000);
            Scene(V2List.DefaultPictureUnclassFolder.ID, "阳台");
            V2BaseManageFrm m = Pictures();
            Open(m, "未分类");
            Tiles(m).ToList().ForEach(t => t.IsChecked = true);
            UI.Call(m, "btnUploadMany_Click", null, EventArgs.Empty);

            // Single asserts that exactly one upload window opened.
            FormUpload up = Application.OpenForms.OfType<FormUpload>().Single();
            UI.Field<TextBox>(up, "textBoxCreatName").Text = "V2项目";
            UI.Field<Button>(up, "btnCreat").PerformClick();
            DataGridView projects = UI.Field<DataGridView>(up, "dataGridViewList");
            DataGridViewRow row = projects.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "V2项目");
            // Column 4 is the upload button of the new project.
            UI.Call(up, "dataGridViewList_CellClick", projects, new DataGridViewCellEventArgs(4, row.Index));
            Assert.Equal("上传成功", UI.Field<DataGridView>(up, "dataGridViewUploadList").Rows[0].Cells[1].Value);
            using (var wc = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 })
            {
                // Fetched through the default proxy, which points at the test site.
                string design = wc.DownloadString("http://i.brasato.example/index.php?c=member&a=design&quanjingid=" + row.Cells[0].Value);
                Assert.Contains("<li>客厅.jpg</li>", design);
                Assert.DoesNotContain("阳台", design);
            }
        }

        [Fact]
        public void StitchConfigIsEncodedAndDownloadedThroughTheTemplateServer()
        {
            V2Scene scene = Scene(V2List.DefaultPictureUnclassFolder.ID, "客厅");
            scene.setVideoOutputSize(3840, 1920);
            scene.saveConfigV2();
            string config = File.ReadAllText(AppConfig.PHTH_CALLED_STITCH_EXE + "config.dat");
            Assert.StartsWith("path=?" + scene.path[0].Replace('\\', '/') + "?;", config);
            // Each value is wrapped in '?' and fields end with ';'. Although 3840x1920 was set,
            // the file is expected to hold 3200x1600.
            Assert.Contains(";template=?" + scene.getPtsPath().Replace('\\', '/') + "?;output=?" + scene.getStitcherName().Replace('\\', '/') + "?;videowidth=3200;videoheight=1600;", config);
            scene.saveConfig();
            // saveConfig writes the scene's own config file, with the MP4 template.
            Assert.Contains(";template=?" + scene.getNewTemplateOfMP4().Replace('\\', '/') + "?;", File.ReadAllText(scene.getConfigPath()));
            // a download that writes no file is tried again, not thrown
            AppConfig.PHTH_CALLED_STITCH_EXE = bin + "no-such-folder\\";
            // There is no assertion: the test passes if this returns without throwing.
            scene.saveConfigV2();
        }
    }
}
