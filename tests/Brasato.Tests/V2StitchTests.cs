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
    /// Issue [stitch]: stitching, editing and batch upload from the picture and video managers,
    /// with the stitcher stand-ins in the program's Plugins folder.
    /// </summary>
    public class V2StitchTests : V2Screen
    {
        private static readonly string bin = Path.Combine(Site.Root, "src", "bin", "Debug", "net48") + "/";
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
            File.WriteAllText(ptgui, "<Config><Option Name=\"RegNamePro\" Value=\"tester\"/><Option Name=\"RegKeyPro\" Value=\"0000\"/></Config>");
        }

        public override void Dispose()
        {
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
            return UI.WaitFor(() => tile.v2Scene.isStitched() && tile.getValue() == 100 && tile.pic_box_combine.Image != null, 60);
        }

        [Fact]
        public void CombineStitchesOneSceneWithPtguiAndShowsTheThumbnail()
        {
            V2Scene scene = Scene(V2List.DefaultPictureUnclassFolder.ID, "客厅");
            V2BaseManageFrm m = Pictures();
            Open(m, "未分类");
            svUserControl tile = Tiles(m).Single();
            tile.v2Button_Combine.PerformClick();
            Assert.True(Stitched(tile), UI.Field<Label>(tile, "lbState").Text);
            string pts = File.ReadAllText(scene.getPtsPath());
            Assert.Contains(scene.path[3], pts);
            Assert.Contains("#-outputfile " + scene.getStitcherName(), pts);
            using (Image img = Image.FromFile(scene.getStitcherName().Replace('\\', '/'))) Assert.Equal(new Size(4000, 2000), img.Size);
            Assert.Equal("", UI.Field<Label>(tile, "lbState").Text);
        }
    }
}
