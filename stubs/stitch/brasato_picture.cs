// Stand-in for the vendor's 64-bit picture tool / video editor BRASATO_PICTURE.exe (not the
// real program). Modes, as the client starts it:
//   0 "<picture>"                      edit a stitched picture: saved back unchanged
//   1                                  video editor: connects to the port in port.txt beside
//                                      itself (waiting for the client's scene server to write it),
//                                      asks for the scene ({"num":10}), then the next ones (12)
//                                      and the earlier ones (11) until the answer's "state" is
//                                      false; writes each one's output from lens 1's video (no
//                                      video mixing here) and reports {"num":20,"data":<id>}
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
        string dir = Path.GetDirectoryName(Pano.Fix(typeof(BrasatoPictureStandIn).Assembly.Location));
        TcpClient client = null;
        for (int k = 0; client == null; k++)
        {
            try { client = new TcpClient("127.0.0.1", int.Parse(File.ReadAllText(Path.Combine(dir, "port.txt")).Trim())); }
            catch (Exception) { if (k == 100) throw; System.Threading.Thread.Sleep(100); }
        }
        using (client)
        {
            NetworkStream stream = client.GetStream();
            var done = new System.Collections.Generic.HashSet<string>();
            foreach (int num in new[] { 10, 12, 11 })
            {
                while (true)
                {
                    string reply = Ask(stream, "{\"num\":" + num + "}");
                    if (!Regex.IsMatch(reply, "\"state\"\\s*:\\s*true")) break;
                    string id = Field(reply, "id"), input = Field(reply, "path1"), output = Field(reply, "output");
                    if (done.Add(id))
                    {
                        File.Copy(Pano.Fix(input), Pano.Fix(output), true);
                        byte[] ok = Encoding.UTF8.GetBytes("{\"num\":20,\"data\":\"" + id + "\"}");
                        stream.Write(ok, 0, ok.Length);
                        System.Threading.Thread.Sleep(500);
                    }
                    if (num == 10) break;
                }
            }
        }
        return 0;
    }

    static string Ask(NetworkStream stream, string json)
    {
        byte[] ask = Encoding.UTF8.GetBytes(json);
        stream.Write(ask, 0, ask.Length);
        byte[] buf = new byte[65536];
        int n = stream.Read(buf, 0, buf.Length);
        return Encoding.UTF8.GetString(buf, 0, n);
    }
}
