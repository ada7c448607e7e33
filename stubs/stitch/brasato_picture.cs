// Stand-in for the vendor's 64-bit picture tool / video editor BRASATO_PICTURE.exe (not the
// real program). Modes, as the client starts it:
//   0 "<picture>"                      edit a stitched picture: saved back unchanged
//   1                                  video editor: reads port.txt beside itself, asks the
//                                      client's scene server for the scene ({"num":10}), writes
//                                      its output from lens 1's video (no video mixing here) and
//                                      reports {"num":20,"data":<id>}
//   2 "<sv.swv>" "<template.mp4>" "<out.jpg>"
//                                      optical-flow stitch of the ';'-separated pictures in the
//                                      swv file; writes "<out.jpg>.end": "1", or the error text
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

static class BrasatoPictureStandIn
{
    static int Main(string[] args)
    {
        if (args.Length == 0) return Pano.Fail("usage: BRASATO_PICTURE.exe 0|1|2 ...");
        try
        {
            if (args[0] == "0" && args.Length > 1) return Edit(Pano.Fix(args[1]));
            if (args[0] == "1") return VideoEditor();
            if (args[0] == "2" && args.Length > 3) return Stitch(Pano.Fix(args[1]), Pano.Fix(args[2]), Pano.Fix(args[3]));
            return Pano.Fail("unknown mode " + args[0]);
        }
        catch (Exception e)
        {
            return Pano.Fail(e.Message);
        }
    }

    static int Edit(string picture)
    {
        byte[] data = File.ReadAllBytes(picture);
        using (Image img = Image.FromStream(new MemoryStream(data)))
            img.Save(picture, ImageFormat.Jpeg);
        return 0;
    }

    static int Stitch(string swv, string template, string output)
    {
        string end = output + ".end";
        if (!File.Exists(template) || new FileInfo(template).Length == 0)
        {
            File.WriteAllText(end, "拼接失败，模板缺失");
            return 1;
        }
        string[] inputs = File.ReadAllText(swv, Encoding.UTF8).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        Pano.Tile(inputs, 4000, 2000, output);
        File.WriteAllText(end, "1");
        return 0;
    }

    static string Field(string json, string name)
    {
        Match m = Regex.Match(json, "\"" + name + "\"\\s*:\\s*\"((?:[^\"\\\\]|\\\\.)*)\"");
        return m.Success ? Regex.Unescape(m.Groups[1].Value) : null;
    }

    static int VideoEditor()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        int port = int.Parse(File.ReadAllText(Path.Combine(dir, "port.txt")).Trim());
        using (TcpClient client = new TcpClient("127.0.0.1", port))
        {
            NetworkStream stream = client.GetStream();
            byte[] ask = Encoding.UTF8.GetBytes("{\"num\":10}");
            stream.Write(ask, 0, ask.Length);
            byte[] buf = new byte[65536];
            int n = stream.Read(buf, 0, buf.Length);
            string reply = Encoding.UTF8.GetString(buf, 0, n);
            string id = Field(reply, "id"), input = Field(reply, "path1"), output = Field(reply, "output");
            if (input == null || output == null) return Pano.Fail("no scene: " + reply);
            File.Copy(Pano.Fix(input), Pano.Fix(output), true);
            byte[] done = Encoding.UTF8.GetBytes("{\"num\":20,\"data\":\"" + id + "\"}");
            stream.Write(done, 0, done.Length);
            System.Threading.Thread.Sleep(500);
        }
        return 0;
    }
}
