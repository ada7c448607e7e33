// Stand-in for PTGui's batch stitcher ptguiSVR_MAIN.exe (not the real program):
//   ptguiSVR_MAIN.exe [-batch] [-x] <project.pts>
// Renders the project's input images ("i" lines) into its output ("#-outputfile", else the
// project's name with .jpg) at the "p" line's size. See pano.cs.
using System;
using System.IO;

static class PtguiStandIn
{
    static int Main(string[] args)
    {
        if (args.Length == 0) return Pano.Fail("usage: ptguiSVR_MAIN.exe -batch -x <project.pts>");
        try
        {
            string pts = args[args.Length - 1];
            Pano.Script s = Pano.Read(pts);
            if (s.Inputs.Count == 0) return Pano.Fail("no input images in " + pts);
            string output = s.Output ?? Path.ChangeExtension(Pano.Fix(pts), ".jpg");
            Pano.Tile(s.Inputs, s.W, s.H, output);
            return 0;
        }
        catch (Exception e)
        {
            return Pano.Fail(e.Message);
        }
    }
}
