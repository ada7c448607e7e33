// Stand-in for the stitching engines the client starts (PTGui batch ptguiSVR_MAIN.exe,
// PTStitcherNG.exe and the vendor's 64-bit picture tool BRASATO_PICTURE.exe). NOT the real
// engines: shared code that reads the script the client writes and renders a plain
// equirectangular picture from its input images, so the client finds the output it waits for.
// Each is built as <engine>.dll and started by a launcher named as the engine (launch.c).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

static class Pano
{
    public class Script
    {
        public int W = 4000, H = 2000;
        public List<string> Inputs = new List<string>();
        public List<double> Yaw = new List<double>();
        public string Output;
    }

    /// Windows-style paths from the client, on this machine.
    public static string Fix(string path)
    {
        return path.Trim().Trim('"').Replace('\\', '/');
    }

    static double Num(string line, char key, double def)
    {
        Match m = Regex.Match(line, @"\s" + key + @"(-?[0-9.]+)");
        return m.Success ? double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : def;
    }

    static string Resolve(string dir, string file)
    {
        file = Fix(file);
        return Path.IsPathRooted(file) ? file : Path.Combine(dir, file);
    }

    /// Reads a panotools-style script: "p w.. h.." is the output size, each "i .. y.. n"file"" an
    /// input image (yaw in degrees), "#-outputfile file" the output.
    public static Script Read(string file)
    {
        Script s = new Script();
        string dir = Path.GetDirectoryName(Path.GetFullPath(Fix(file)));
        foreach (string raw in File.ReadAllLines(Fix(file)))
        {
            string line = raw.Trim();
            if (line.StartsWith("p "))
            {
                s.W = (int)Num(line, 'w', s.W);
                s.H = (int)Num(line, 'h', s.H);
            }
            else if (line.StartsWith("i "))
            {
                Match m = Regex.Match(line, "n\"([^\"]*)\"");
                if (!m.Success) continue;
                s.Inputs.Add(Resolve(dir, m.Groups[1].Value));
                s.Yaw.Add(Num(line, 'y', 0));
            }
            else if (line.StartsWith("#-outputfile "))
                s.Output = Resolve(dir, line.Substring(13));
        }
        return s;
    }

    /// Places the inputs side by side, one vertical strip each, over the whole panorama.
    public static void Tile(IList<string> inputs, int w, int h, string output)
    {
        using (Bitmap bmp = new Bitmap(w, h))
        using (Graphics g = Graphics.FromImage(bmp))
        {
            g.Clear(Color.Black);
            int n = inputs.Count;
            for (int k = 0; k < n; k++)
                using (Image img = Image.FromFile(Fix(inputs[k])))
                    g.DrawImage(img, new Rectangle(k * w / n, 0, (k + 1) * w / n - k * w / n, h));
            Save(bmp, output);
        }
    }

    /// Turns an equirectangular picture by yaw degrees (a horizontal roll) at size w x h.
    public static void Roll(string input, double yaw, int w, int h, string output)
    {
        int dx = ((int)Math.Round(yaw / 360.0 * w) % w + w) % w;
        using (Bitmap bmp = new Bitmap(w, h))
        using (Graphics g = Graphics.FromImage(bmp))
        using (Image img = Image.FromFile(Fix(input)))
        {
            g.DrawImage(img, new Rectangle(-dx, 0, w, h));
            g.DrawImage(img, new Rectangle(w - dx, 0, w, h));
            Save(bmp, output);
        }
    }

    /// Written beside the target first, so the client never sees half a file.
    static void Save(Bitmap bmp, string output)
    {
        string file = Fix(output), part = file + ".part.jpg";
        bmp.Save(part, ImageFormat.Jpeg);
        if (File.Exists(file)) File.Delete(file);
        File.Move(part, file);
    }

    public static int Fail(string msg)
    {
        Console.Error.WriteLine(msg);
        return 1;
    }
}
