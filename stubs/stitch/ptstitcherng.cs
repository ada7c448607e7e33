// Stand-in for PTStitcherNG.exe (not the real program):
//   PTStitcherNG.exe -f <script.pts> -o <output.jpg> [-c]
// With one full-sphere input it turns it by the script's yaw; with several it places them side
// by side. See pano.cs.
using System;

static class PTStitcherNGStandIn
{
    static int Main(string[] args)
    {
        string script = null, output = null;
        for (int k = 0; k + 1 < args.Length; k++)
        {
            if (args[k] == "-f") script = args[k + 1];
            if (args[k] == "-o") output = args[k + 1];
        }
        if (script == null || output == null) return Pano.Fail("usage: PTStitcherNG.exe -f <script> -o <output> [-c]");
        try
        {
            Pano.Script s = Pano.Read(script);
            if (s.Inputs.Count == 0) return Pano.Fail("no input images in " + script);
            if (s.Inputs.Count == 1) Pano.Roll(s.Inputs[0], s.Yaw[0], s.W, s.H, output);
            else Pano.Tile(s.Inputs, s.W, s.H, output);
            return 0;
        }
        catch (Exception e)
        {
            return Pano.Fail(e.Message);
        }
    }
}
