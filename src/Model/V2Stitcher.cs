/*
 * Stitches scenes made of four pictures by driving external tools. Picture scenes are queued and
 * handled one at a time on a background task; video scenes are checked and handed at once, on the
 * caller's thread, to an editing tool or dialog. add appends to list under monitor and starts run
 * when no worker is live. run copies list[0] into the v2Scene field and dispatches to
 * stitcherPicV2 or stitcherPic, which write the tool's input files, start the process, poll it
 * once a second against a limit, update the scene's view and take the scene off the queue. The
 * file writers and process launchers read the shared v2Scene field instead of taking a scene, so
 * they act on whatever scene run or setSingleV2Scene set last.
 */
using ExifLib;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using calvaLio.VR;
using calvaLio.DAL;
using calvaLio.Tools;
using calvaLio.ChildFrm.V2BaseFrm;

namespace calvaLio.Model
{
    /// <summary>
    /// One shared instance, reached through getInstance. It holds the queue of picture scenes and
    /// the worker task that drains it.
    /// </summary>
    class V2Stitcher
    {
        private static V2Stitcher v2Stitcher;
        /// <summary>
        /// Scene being stitched now. run sets it from list[0], and the pts, swv, config and process
        /// helpers all read it instead of taking a parameter.
        /// </summary>
        private V2Scene v2Scene;
        /// <summary>
        /// Worker task running run. Null or completed means there is no worker, so add starts a new
        /// one.
        /// </summary>
        private Task runTask;
        private CancellationTokenSource tokenSource;

        /// <summary>
        /// Queue of picture scenes. list[0] is the scene in progress and stays in the list until
        /// its stitch method removes it. In the shown code every Add, Insert and RemoveAt happens
        /// under monitor.
        /// </summary>
        public List<V2Scene> list = new List<V2Scene>();
        private volatile bool isRun = false;

        /// <summary>
        /// Last progress value read from log.txt by threadProgressbarCallback; checkStitchOver
        /// treats exactly 100 as finished. It is volatile so a read on another thread sees the
        /// latest write.
        /// </summary>
        private volatile int Value;
        /// <summary>
        /// Lock object for list and for clearing runTask when the queue runs empty.
        /// </summary>
        private object monitor = new object();
        /// <summary>
        /// Creates the instance on the first call and returns that same instance afterwards.
        /// </summary>
        public static V2Stitcher getInstance()
        {
            if (v2Stitcher == null)
            {
                v2Stitcher = new V2Stitcher();
            }
            return v2Stitcher;
        }
        /// <summary>
        /// Finalizer: ends the named external stitching processes through kill when the instance is
        /// collected.
        /// </summary>
        ~V2Stitcher()
        {
            kill();
        }
        /// <summary>
        /// True while a worker task exists and has not completed. run sets runTask to null when the
        /// queue empties, and that also reads as not running.
        /// </summary>
        public bool isRunning()
        {
            if (runTask != null && !runTask.IsCompleted)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Sets the scene the helpers read. run overwrites it with list[0] for every queued scene
        /// it takes.
        /// </summary>
        public void setSingleV2Scene(V2Scene v2Scene)
        {
            this.v2Scene = v2Scene;
        }
        /// <summary>
        /// Video scenes go straight to stitcherVideo on the caller's thread and never enter the
        /// queue. Every other type is queued for the worker.
        /// </summary>
        public void add(calvaLio.ChildFrm.V2FrmAll.V2BaseManageFrm form, V2Scene v2Scene)
        {
            if (v2Scene.type == "视频")
            {
                stitcherVideo(form, v2Scene);
            }
            else
            {
                // The worker changes the queue too: both hold monitor while they use it.
                lock (monitor)
                {
                // The very same object is already queued, so there is nothing to do.
                if (list.Contains(v2Scene))
                {
                    return;
                }
                // A different object with the same ID counts as the same scene. Only its view is
                // swapped in, so progress appears on the newer view and the scene keeps its place
                // in the queue.
                V2Scene queued = list.FirstOrDefault(m => m.ID == v2Scene.ID);
                if (queued != null)
                {
                    queued.view = v2Scene.view;
                }
                else
                {
                    // A scene without a view is queued silently. With a view, it shows the waiting
                    // label and an empty bar.
                    if (v2Scene.view != null)
                    {
                        v2Scene.StitcherStateFlag = V2Scene.StitcherState.Waiting;
                        v2Scene.view.reflable("等待");
                        v2Scene.view.setValue(0);
                    }
                    list.Add(v2Scene);
                    // A worker is started only when none is live. run clears runTask under this
                    // same lock when it finds the queue empty, so a scene added here is either
                    // picked up by the running loop or gets a new worker.
                    if (runTask == null || runTask.IsCompleted)
                    {
                        runTask = new Task(run);
                        runTask.Start();
                    }
                }
                }
            }
        }
        private void run()
        {
            // Each stitch method must remove list[0] on every path (done, failed or timed out).
            // Any path that returns without removing it makes this loop retry the same scene
            // forever. The loop ends, and a later add starts a new one, under monitor.
            while (true)
            {
                lock (monitor) { if (list.Count == 0) { runTask = null; return; } }
                // The scene is read, not removed. It stays first while it is stitched, so the
                // duplicate checks in add still find it.
                v2Scene = list[0];
                // HDR combined with the new flow (HDR equal to "开" and useNewVersionStitch) is
                // refused: the scene is labelled and dropped, and the loop moves on to the next
                // one.
                if (v2Scene.HDR == "开" && v2Scene.useNewVersionStitch)
                {
                    v2Scene.StitcherStateFlag = V2Scene.StitcherState.None;
                    v2Scene.view.reflable("光流拼接暂不支持HDR");
                    lock (monitor) list.RemoveAt(0);
                }
                else
                {
                    // Runs only when there is a view and the scene will really be stitched (old
                    // flow, or new flow on a 64-bit OS). It deletes the previous output and
                    // thumbnail, refreshes the thumbnail display and disposes the preview image,
                    // ignoring the error when none is loaded.
                    if (v2Scene.view != null && (!v2Scene.useNewVersionStitch || Environment.Is64BitOperatingSystem))
                    {
                        v2Scene.view.reflable("正在拼接");
                        FileHelper.del(v2Scene.getStitcherName());
                        FileHelper.del(v2Scene.getStitcherNameThumb());
                        v2Scene.view.showThumb();
                        try
                        {
                            v2Scene.view.pic_box_combine.Image.Dispose();
                        }
                        catch { }
                    }

                    // Marked Doing here. The finally blocks of stitcherPicV2 and stitcherPic set
                    // it back to None.
                    v2Scene.StitcherStateFlag = V2Scene.StitcherState.Doing;

                    if (v2Scene.useNewVersionStitch)
                    {
                        // The new flow runs only on a 64-bit OS. On a 32-bit OS the scene is
                        // labelled and dropped without stitching.
                        if (Environment.Is64BitOperatingSystem)
                            stitcherPicV2();
                        else
                        {
                            v2Scene.StitcherStateFlag = V2Scene.StitcherState.None;
                            v2Scene.view.reflable("32位系统暂不支持光流拼接");
                            lock (monitor) list.RemoveAt(0);
                        }
                    }
                    else
                    {
                        stitcherPic();
                    }
                }
            }
        }
        /// <summary>
        /// True once the polled progress value is exactly 100.
        /// </summary>
        private bool checkStitchOver()
        {
            if (Value == 100)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Mirrors onto the view the progress number that an external tool writes to log.txt. It
        /// deletes the old log first, so a value from an earlier run is not shown.
        /// </summary>
        private void threadProgressbarCallback(object v2s)
        {
            V2Scene v2Scene = (V2Scene)v2s;
            int TimeOut = 0;
            int TimeOut_Log = 0;
            Value = 0;
            FileHelper.del(AppConfig.PHTH_CALLED_STITCH_EXE + "log.txt");
            // Waits for a new, non-empty log for at most 25 polls of 100 ms, about 2.5 s, and then
            // starts polling anyway.
            while (FileHelper.empty(AppConfig.PHTH_CALLED_STITCH_EXE + "log.txt") && TimeOut_Log < 25)
            {
                Thread.Sleep(100);
                TimeOut_Log++;
            }

            while (Value < 100)
            {
                Value = (int)getProgressValue();
                // Once the value passes 90, polls are counted. After 200 more polls, about 20 s,
                // the bar is forced to 100 and the thread ends, so a tool that never writes 100
                // does not keep this loop alive.
                if (Value > 90)
                {
                    TimeOut++;
                    if (TimeOut > 200)
                    {
                        v2Scene.view.setValue(100);
                        return;
                    }
                }
                // getProgressValue returns 0 on any failed read, so a zero is skipped rather than
                // resetting the bar.
                if (Value > 0)
                {
                    if (v2Scene.view != null)
                    {
                        v2Scene.view.setValue(Value);
                    }
                }
                Thread.Sleep(100);
            }
        }
        /// <summary>
        /// Reads the first line of log.txt as a number in the current culture; for example, "42.5"
        /// gives 42.5. FileShare.ReadWrite lets the file be opened while the tool still holds it
        /// for writing.
        /// </summary>
        private double getProgressValue()
        {
            try
            {
                using (FileStream fs = new FileStream(AppConfig.PHTH_CALLED_STITCH_EXE + "log.txt", FileMode.Open, FileAccess.Read,
                    FileShare.ReadWrite))
                {
                    StreamReader sr = new StreamReader(fs, Encoding.Default);
                    string strLine = "";
                    try
                    {
                        // On an empty file ReadLine returns null, so the Replace throws and the
                        // catch returns 0. A missing file fails in the outer try and also gives 0.
                        strLine = sr.ReadLine().Replace("\n", "");
                        double value = Convert.ToDouble(strLine);
                        sr.Close();
                        return value;

                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        sr.Close();
                        return 0;
                    }
                }
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Writes the scene's image list to the swv path. Without HDR it has four lines, one path
        /// each. With HDR it has twelve lines: path, path_2 and path_3 for camera 0, then for
        /// camera 1, and so on.
        /// </summary>
        public void setSwvFile()
        {
            try
            {
                string str = "";
                if (v2Scene.HDR == "开")
                {

                    for (int i = 0; i < 4; i++)
                    {
                        str += v2Scene.path[i] + "\r\n";
                        str += v2Scene.path_2[i] + "\r\n";
                        str += v2Scene.path_3[i] + "\r\n";
                    }

                }
                else
                {
                    for (int i = 0; i < 4; i++)
                    {
                        str += v2Scene.path[i] + "\r\n";
                    }
                }

                Console.WriteLine("需要写入路径:", str);
                // The \r\n endings become \n, and the file is written as UTF-8 with a byte-order
                // mark. Any failure, such as a null path array, shows a message box and returns
                // normally.
                File.WriteAllText(v2Scene.getSwvPath(), str.Replace("\r\n", "\n"), Encoding.UTF8);

            }
            catch (Exception)
            {
                MessageBox.Show("写入SWV文件错误");

            }
        }
        /// <summary>
        /// Builds the HDR project file from the scene's template. It cuts the template into
        /// per-camera blocks, copies each block once per exposure with that exposure's path and
        /// metadata, and writes the result to getPtsPath. On success it returns true and leaves
        /// list[0] for the caller to remove.
        /// </summary>
        public bool setHDRpts(bool flag)
        {
            try
            {
                string headString = "";
                string[] ptsStrs = new string[4];
                string tempStr = "";
                string tempStr_2 = "";
                string tempStr_3 = "";
                if (FileHelper.empty(v2Scene.getPTS()))
                {
                    v2Scene.StitcherStateFlag = V2Scene.StitcherState.None;
                    v2Scene.view.reflable("模板加载失败");
                    v2Scene.view.setValue(100);
                    lock (monitor) list.RemoveAt(0);
                    return false;
                }
                else
                {
                    FilePts filePts = new FilePts();
                    filePts.Read(v2Scene.getPTS());
                    string[] fileStrs = filePts.ReadAllLines(v2Scene.getPTS());
                    int line = 0;
                    int start_line = 0;
                    int end_line = 0;
                    int start_jpg = 0;
                    int state = 0;
                    int flag_ptsStrs = 0;
                    foreach (string fileStr in fileStrs)
                    {
                        line++;
                        if (fileStr.Contains("# 输入图像:"))
                        {
                            start_line = line;
                            // headString is the line four lines after the input-image header
                            // (index start_line + 3). It is only written to the console.
                            headString = fileStrs[start_line + 3];
                            Console.WriteLine("start line is:" + start_line);
                            Console.WriteLine("headString is:" + headString);
                        }
                        if (fileStr.Contains("#-imgfile"))
                        {
                            start_line = line;
                            state = 1;
                        }
                        if (fileStr.Contains("#-imgcrop"))
                        {
                            end_line = line + 1;
                            state = 2;
                        }
                        if (state == 2)
                        {
                            state = 0;
                            for (int k = start_line - 1; k < end_line; k++)
                            {
                                ptsStrs[flag_ptsStrs] += (fileStrs[k] + "\r\n");
                            }
                            // Blocks are dealt round-robin into ptsStrs[0..3], so a fifth block
                            // would be appended to ptsStrs[0]. With fewer than four blocks an
                            // entry stays null, the Replace below throws and the catch drops the
                            // scene.
                            flag_ptsStrs = (flag_ptsStrs + 1) % 4;

                        }
                    }


                    // iso is read from the first camera's normal exposure and written into all
                    // three exposures of every later camera. If GetISO finds nothing, iso stays
                    // null and the next camera is read instead.
                    string iso = null;
                    for (int i = 0; i < 4; i++)
                    {
                        if (v2Scene.path_3[i] == null || v2Scene.path_2[i] == null || v2Scene.path[i] == null)
                        {
                            v2Scene.StitcherStateFlag = V2Scene.StitcherState.None;
                            v2Scene.view.reflable("场景不完整");
                            v2Scene.view.setValue(100);
                            lock (monitor) list.RemoveAt(0);
                            return false;
                        }
                        // Everything is lower-cased to .jpg, so the one SVn.jpg replacement below
                        // also matches templates that use SVn.JPG.
                        ptsStrs[i] = ptsStrs[i].Replace(".JPG", ".jpg");


                        // The camera's block is copied three times, with the placeholder SVn.jpg
                        // (n = i + 1) replaced by the path, path_2 or path_3 entry for that
                        // camera.
                        tempStr = ptsStrs[i].Replace("SV" + (i + 1) + ".jpg", v2Scene.path[i]);
                        tempStr_2 = ptsStrs[i].Replace("SV" + (i + 1) + ".jpg", v2Scene.path_2[i]);
                        tempStr_3 = ptsStrs[i].Replace("SV" + (i + 1) + ".jpg", v2Scene.path_3[i]);

                        // ReplaceMetadata sets the second #-metadata field to "2" for path, "1"
                        // for path_2 and "3" for path_3. The three copies are then joined in the
                        // order path, path_2, path_3.
                        tempStr = ReplaceMetadata(tempStr, "2");
                        tempStr_2 = ReplaceMetadata(tempStr_2, "1");
                        tempStr_3 = ReplaceMetadata(tempStr_3, "3");

                        if (string.IsNullOrEmpty(iso))
                            iso = GetISO(tempStr);
                        else
                        {
                            tempStr = ReplaceISO(tempStr, iso);
                            tempStr_2 = ReplaceISO(tempStr_2, iso);
                            tempStr_3 = ReplaceISO(tempStr_3, iso);
                        }

                        ptsStrs[i] = tempStr + "\r\n" + tempStr_2 + "\r\n" + tempStr_3 + "\r\n";

                        filePts.ptsStr += ptsStrs[i];
                    }
                    filePts.ClearPrePath();
                    // In the old flow with gyroscope correction, the output goes to the temporary
                    // name, which picThread later uses as the input of its second pass. Otherwise
                    // the output goes to the final name.
                    if (!v2Scene.useNewVersionStitch && v2Scene.useGyroscopeCorrect == true)
                        filePts.OutputName(v2Scene.getStitcherTempName());
                    else
                        filePts.OutputName(v2Scene.getStitcherName());
                    // The #-hdrenabled marker is appended as the last text before the file is
                    // written.
                    filePts.ptsStr += "#-hdrenabled";

                    filePts.Write(v2Scene.getPtsPath());
                    return true;
                }
            }
            catch (Exception ex)
            {
                // The scene is still first in the queue on every path that throws
                lock (monitor) list.RemoveAt(0);
                return false;
            }
        }

        /// <summary>
        /// Replaces the second whitespace-separated field of the first #-metadata line. The field
        /// must be followed by whitespace. For example, "#-metadata 0.8 100 400 " with "2" gives
        /// "#-metadata 0.8 2 400 ". With no match, or on any exception, the text comes back
        /// unchanged.
        /// </summary>
        private string ReplaceMetadata(string text, string changeto)
        {
            try
            {
                Regex r = new Regex(@"(?<=#-metadata\s.+?\s).+?(?=\s)");
                Match m = r.Match(text);
                if (m.Success)
                    return text.Substring(0, m.Index) + changeto + text.Substring(m.Index + m.Length);
            }
            catch (Exception ex)
            {
            }
            return text;
        }

        private string GetISO(string text)
        {
            try
            {
                // Returns the third field, but only when the first field is literally 0.8 and the
                // second is all digits. For example, "#-metadata 0.8 2 400 " gives "400".
                // Otherwise it returns null.
                Regex r = new Regex(@"(?<=#-metadata\s0\.8\s\d+\s).+?(?=\s)");
                Match m = r.Match(text);
                if (m.Success)
                    return m.Value;
            }
            catch (Exception ex)
            {
            }
            return null;
        }

        private string ReplaceISO(string text, string changeto)
        {
            try
            {
                // Replaces the third field of the first #-metadata line. For example, "#-metadata
                // 0.8 2 400 " with "200" gives "#-metadata 0.8 2 200 ".
                Regex r = new Regex(@"(?<=#-metadata\s.+?\s.+?\s).+?(?=\s)");
                Match m = r.Match(text);
                if (m.Success)
                    return text.Substring(0, m.Index) + changeto + text.Substring(m.Index + m.Length);
            }
            catch (Exception ex)
            {
            }
            return text;
        }

        [Obsolete]
        private void setHDRpts()
        {
            string ptsStr_2 = "";
            string ptsStr_3 = "";
            if (FileHelper.empty(v2Scene.getPTS()))
            {
                MessageBox.Show("模板加载失败.");
                lock (monitor) list.RemoveAt(0);
            }
            else
            {
                FilePts filePts = new FilePts();
                filePts.Read(v2Scene.getPTS());
                string[] fileStrs = filePts.ReadAllLines(v2Scene.getPTS());
                int line = 0;
                int start_line = 0;
                int end_line = 0;
                foreach (string fileStr in fileStrs)
                {
                    line++;
                    if (fileStr.Contains("# 输入图像:"))
                    {
                        start_line = line;
                        Console.WriteLine("start line is:" + start_line);
                        continue;
                    }
                    if (fileStr.Contains("# 控制点:"))
                    {
                        end_line = line;
                        Console.WriteLine("end line is:" + end_line);
                        break;
                    }
                }
                for (int j = start_line + 3; j < end_line - 1; j++)
                {
                    ptsStr_2 += fileStrs[j] + "\r\n";
                    ptsStr_3 += fileStrs[j] + "\r\n";
                }
                for (int k = 0; k < 4; k++)
                {
                    if (v2Scene.path[k] == null)
                    {
                        lock (monitor) list.RemoveAt(0);
                        MessageBox.Show("场景不完整.");
                        return;
                    }
                    filePts.replace("SV" + (k + 1) + ".jpg", v2Scene.path[k]);
                    filePts.replace("SV" + (k + 1) + ".JPG", v2Scene.path[k]);
                }
                for (int l = 0; l < 4; l++)
                {
                    if (v2Scene.path_2[l] == null)
                    {
                        lock (monitor) list.RemoveAt(0);
                        MessageBox.Show("场景不完整.");
                        return;
                    }
                    ptsStr_2 = ptsStr_2.Replace("SV" + (l + 1) + ".jpg", v2Scene.path_2[l]);
                    ptsStr_2 = ptsStr_2.Replace("SV" + (l + 1) + ".JPG", v2Scene.path_2[l]);
                }
                filePts.ptsStr += ptsStr_2;
                for (int m = 0; m < 4; m++)
                {
                    if (v2Scene.path_3[m] == null)
                    {
                        lock (monitor) list.RemoveAt(0);
                        MessageBox.Show("场景不完整.");
                        return;
                    }
                    ptsStr_3 = ptsStr_3.Replace("SV" + (m + 1) + ".jpg", v2Scene.path_3[m]);
                    ptsStr_3 = ptsStr_3.Replace("SV" + (m + 1) + ".JPG", v2Scene.path_3[m]);
                }
                filePts.ptsStr += ptsStr_3;
                if (!v2Scene.useNewVersionStitch && v2Scene.useGyroscopeCorrect == true)
                    filePts.OutputName(v2Scene.getStitcherTempName());
                else
                    filePts.OutputName(v2Scene.getStitcherName());

                filePts.Write(v2Scene.getPtsPath());
                filePts.Insert(v2Scene.getPtsPath(), "#-hdrenabled");
            }
        }
        /// <summary>
        /// Fills the four placeholders SV1..SV4, in the four spellings shown, with the scene's
        /// paths and writes the project file. It has no catch, so a read or write exception reaches
        /// the catch in stitcherPic, which removes list[0].
        /// </summary>
        public bool setNoneHDRpts()
        {
            FilePts filePts = new FilePts();
            filePts.Read(v2Scene.getPTS());
            for (int k = 0; k < 4; k++)
            {
                // A missing path labels the view, drops list[0] and returns false. A template that
                // is empty is rejected by stitcherPic before this method is called.
                if (v2Scene.path[k] == null)
                {
                    v2Scene.StitcherStateFlag = V2Scene.StitcherState.None;
                    v2Scene.view.reflable("场景不完整");
                    v2Scene.view.setValue(100);
                    lock (monitor) list.RemoveAt(0);
                    return false;
                }
                filePts.replace("SV" + (k + 1) + ".jpg", v2Scene.path[k]);
                filePts.replace("SV" + (k + 1) + ".JPG", v2Scene.path[k]);
                filePts.replace("sv" + (k + 1) + ".jpg", v2Scene.path[k]);
                filePts.replace("sv" + (k + 1) + ".JPG", v2Scene.path[k]);
            }
            // In the old flow with gyroscope correction, the output goes to the temporary name for
            // picThread's second pass.
            if (!v2Scene.useNewVersionStitch && v2Scene.useGyroscopeCorrect == true)
                filePts.OutputName(v2Scene.getStitcherTempName());
            else
                filePts.OutputName(v2Scene.getStitcherName());

            filePts.Write(v2Scene.getPtsPath());
            return true;
        }
        /// <summary>
        /// New-flow stitch: after checking that all four paths are set, it launches the tool
        /// through picThreadV2 and polls isStitched2 once a second. The limit is 180 s, or 540 s
        /// for HDR; past it the scene is labelled and dropped, and the named processes are killed.
        /// </summary>
        private void stitcherPicV2()
        {
            try
            {
                v2Scene.view.setValue(5);
                Thread.Sleep(5);

                v2Scene.view.setValue(10);
                for (int i = 0; i < 4; i++)
                {
                    if (v2Scene.path[i] == null)
                    {
                        v2Scene.StitcherStateFlag = V2Scene.StitcherState.None;
                        v2Scene.view.reflable("场景不完整");
                        v2Scene.view.setValue(100);
                        lock (monitor) list.RemoveAt(0);
                        return;
                    }
                }
                Process stitcherProcess = picThreadV2();
                v2Scene.view.setValue(25);
                // The progress animation runs next to the poll and is not awaited. It stops on its
                // own after its steps, or once the bar passes 69.
                Task task = Task.Factory.StartNew(() => waitThread(v2Scene));

                int count2 = 0;
                int ti = 180;
                if (v2Scene.HDR == "开")
                    ti *= 3;
                Thread.Sleep(1000);
                while (!v2Scene.isStitched2(stitcherProcess))
                {
                    Thread.Sleep(1000);
                    count2++;
                    if (count2 > ti)
                    {
                        if (v2Scene.view != null)
                        {
                            v2Scene.view.reflable("光流拼接超时");
                            v2Scene.view.setValue(100);
                            lock (monitor) list.RemoveAt(0);
                            kill();
                        }
                        return;
                    }
                }
                // The .end file next to the output holds the tool's result. Content "1" shows the
                // thumbnail and the done label; any other content is shown as the label text.
                if (v2Scene.useNewVersionStitch && !FileHelper.empty(v2Scene.getStitcherName() + ".end"))
                {
                    string state = File.ReadAllText(v2Scene.getStitcherName() + ".end");
                    if (state == "1")
                    {
                        v2Scene.view.showThumb();
                        v2Scene.view.setValue(100);
                        v2Scene.view.reflable("拼接完毕");
                    }
                    else
                    {
                        v2Scene.view.setValue(100);
                        v2Scene.view.reflable(state);
                    }
                }
                else
                    Task.Factory.StartNew(() => showThumbThread(v2Scene)).Wait(15000);
                lock (monitor) list.RemoveAt(0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                v2Scene.StitcherStateFlag = V2Scene.StitcherState.None;
            }
        }
        /// <summary>
        /// Compares two EXIF tag values, read into oriWidth and oriHeight. The image counts as
        /// rotated unless the first value is larger, so equal values also count as rotated. Any
        /// exception while reading or parsing returns false, so an unreadable file is not reported
        /// as rotated.
        /// </summary>
        private bool isRotate(string path)
        {
            bool rotated = true;
            try
            {
                ExifReader exifReader = new ExifReader(path);
                object oriWidth;
                exifReader.GetTagValue<object>((ushort)40962, out oriWidth);

                object oriHeight;
                exifReader.GetTagValue<object>((ushort)40963, out oriHeight);

                if (long.Parse(oriWidth.ToString()) > long.Parse(oriHeight.ToString()))
                {
                    rotated = false;
                }
            }
            catch
            {
                return false;
            }
            return rotated;
        }

        /// <summary>
        /// 检查是否注册了PTGUI
        /// </summary>
        /// <returns></returns>

        private bool CheckPTGuiRegistered()
        {
            // Looks for Configuration.xml under the user's roaming application-data folder. It
            // counts as registered only if both the RegNamePro and RegKeyPro options exist. A
            // missing file gives false; a load or XPath error shows a message and gives false.
            try
            {
                string path = Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData) + @"\PTGui\Configuration.xml";
                if (File.Exists(path))
                {
                    System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                    xmlDocument.Load(path);
                    if (xmlDocument.SelectSingleNode("Config/Option[@Name ='RegNamePro']") != null &&
                        xmlDocument.SelectSingleNode("Config/Option[@Name ='RegKeyPro']") != null)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("检测PTGui注册异常错误\r\n" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Template-flow stitch of list[0]. It checks registration, stops on a rotated picture or
        /// an empty template, decides whether gyroscope correction can be used, writes the project
        /// file and starts the tool through picThread. It then polls the returned process once a
        /// second up to about 180 s (540 s for HDR), and on success runs the thumbnail stage and
        /// removes list[0].
        /// </summary>
        private void stitcherPic()
        {
            try
            {
                // The scene is removed from the queue before the prompt. "Yes" opens the
                // registration tool and "Cancel" stops, while "No" puts it back and continues
                // stitching it, so the removal at the end takes it and not the next one.
                if (!CheckPTGuiRegistered())
                {
                    v2Scene.view.setValue(100);
                    lock (monitor) list.RemoveAt(0);
                    v2Scene.view.reflable("");
                    MessageBoxResult result = MessageBox.Show("检测到PTGui工具没有注册,请先注册\r\n点“是”前去注册，点“否”尝试拼接，点“取消”退出", "提示", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);
                    if (result == MessageBoxResult.Yes)
                    {
                        Process.Start(AppConfig.PHTH_APP_FILE + "Plugins\\PTGui\\ptguiSVR_MAIN.exe");
                        return;
                    }
                    else if (result == MessageBoxResult.Cancel)
                        return;
                    lock (monitor) list.Insert(0, v2Scene);
                }

                v2Scene.view.setValue(5);

                // One rotated picture stops the whole scene. A null or unreadable path counts as
                // not rotated here and is caught later by the pts writers.
                foreach (string s in v2Scene.path)
                {
                    if (isRotate(s))
                    {
                        if (v2Scene.view != null)
                        {
                            v2Scene.view.reflable("未能拼接，图片已经被旋转");
                            v2Scene.view.setValue(100);
                        }
                        lock (monitor) list.RemoveAt(0);
                        return;
                    }
                }
                v2Scene.view.setValue(10);

                if (FileHelper.empty(v2Scene.getPTS()))
                {
                    if (v2Scene.view != null)
                    {
                        v2Scene.view.reflable("未能拼接，模板加载失败");
                        v2Scene.view.setValue(100);
                    }
                    lock (monitor) list.RemoveAt(0);
                    return;
                }

                v2Scene.view.setValue(15);
                string makerNote = null;
                // Gyroscope correction needs a maker note with exactly eight comma-separated
                // fields, taken from the first non-empty picture. Otherwise useGyroscopeCorrect is
                // cleared on the scene object itself, and stitching goes on without correction.
                if (v2Scene.useGyroscopeCorrect)
                {
                    string tempPath = v2Scene.path.FirstOrDefault(m => !string.IsNullOrEmpty(m));
                    if (!string.IsNullOrWhiteSpace(tempPath))
                    {
                        calvaLio.Tools.ExifManager exif = new Tools.ExifManager(tempPath);
                        makerNote = exif.GetPropertyString(37500);
                        if (string.IsNullOrEmpty(makerNote) || makerNote.Split(',').Length != 8)
                        {
                            v2Scene.useGyroscopeCorrect = false;
                            makerNote = null;
                            if (v2Scene.view != null)
                            {
                                v2Scene.view.reflable("正在拼接，陀螺仪参数缺失");
                            }
                        }
                        exif.Dispose();
                    }
                    else
                    {
                        v2Scene.useGyroscopeCorrect = false;
                        makerNote = null;
                        if (v2Scene.view != null)
                        {
                            v2Scene.view.reflable("正在拼接，陀螺仪参数缺失");
                        }
                    }
                }
                // The second pass also needs templatefiles\gyro.pts in the executable's folder.
                // Without it, correction is switched off for this scene.
                string pathTemplate = System.Windows.Forms.Application.StartupPath + @"\templatefiles\gyro.pts";
                if (!File.Exists(pathTemplate))
                {
                    v2Scene.useGyroscopeCorrect = false;
                    makerNote = null;
                    if (v2Scene.view != null)
                    {
                        v2Scene.view.reflable("正在拼接，陀螺仪模板缺失");
                    }
                }

                int ti = 180;//此函数仅针对非光流拼接的超时时间
                bool ptsWritten = false;
                // HDR triples the limit to 540 polls.
                if (v2Scene.HDR == "开")
                {
                    ti *= 3;//非光流HDR
                    ptsWritten = setHDRpts(true);
                }
                else
                {
                    ptsWritten = setNoneHDRpts();
                }
                // A pts writer that returns false has already labelled the view and removed
                // list[0], so nothing more is done here.
                if (ptsWritten)
                {
                    int processId = picThread(makerNote);
                    // -1 means picThread's first gyroscope pass timed out and has already dropped
                    // the scene.
                    if (processId != -1)
                    {
                        Task task = Task.Factory.StartNew(() => waitThread(v2Scene));

                        int count = 0;
                        Thread.Sleep(1000);//补充这句延时要不然进程没开就会判断为进程ID没运行

                        // With correction the polled process is the second-pass stitcher; without
                        // it, it is the batch run that picThread started. The timeout fires after
                        // about ti seconds of polling.
                        while (ProcessTool.Exist(processId))
                        {
                            Thread.Sleep(1000);
                            count++;
                            if (count > ti)
                            {
                                if (v2Scene.view != null)
                                {
                                    v2Scene.view.reflable("超时,拼接失败");
                                    v2Scene.view.setValue(100);
                                }
                                lock (monitor) list.RemoveAt(0);
                                kill();
                                return;
                            }
                        }
                        // The thumbnail stage gets at most 15 s before the scene is removed,
                        // whether or not the task has finished.
                        Task.Factory.StartNew(() => showThumbThread(v2Scene)).Wait(15000);
                        lock (monitor) list.RemoveAt(0);
                    }
                }
            }
            catch (Exception)
            {
                // A scene that failed is taken off the queue, unless a step had already done so
                lock (monitor) if (list.Count > 0 && list[0] == v2Scene) list.RemoveAt(0);
            }
            finally
            {
                v2Scene.StitcherStateFlag = V2Scene.StitcherState.None;
            }
        }

        /// <summary>
        /// Progress animation for the first gyroscope pass: it steps the bar from 30 to 49, one
        /// step every 500 ms (20 steps, about 10 s). It stops early once the bar is above 50.
        /// </summary>
        public void waitTempThread(object obj)
        {
            V2Scene v2Scene = (V2Scene)obj;
            int len = 20;
            int sleeptime = 500;
            int schedule = 30;
            for (int i = 0; i < len; i++)
            {
                if (v2Scene.view != null)
                {
                    if (v2Scene.view.getValue() > 50)
                        return;
                    v2Scene.view.setValue(schedule + i);
                }
                Thread.Sleep(sleeptime);
            }
        }
        /// <summary>
        /// Progress animation while a tool runs. The plain template flow gets 40 steps from 30 to
        /// 69 at 250 ms (10 s); the new flow gets the same steps at 500 ms (20 s); gyroscope
        /// correction gets 20 steps from 50 to 69 at 500 ms. It quits as soon as the bar is above
        /// 69, for example after showThumbThread has set 70.
        /// </summary>
        public void waitThread(object obj)
        {
            V2Scene v2Scene = (V2Scene)obj;
            int len = 40;
            int sleeptime = 250;
            int schedule = 30;
            int maxSchedule = 69;
            if (v2Scene.useNewVersionStitch)
            {
                sleeptime = 500;
            }
            else
            {
                if (v2Scene.useGyroscopeCorrect == true)
                {
                    len = 20;
                    sleeptime = 500;
                    schedule = 50;
                }
            }

            for (int i = 0; i < len; i++)
            {
                if (v2Scene.view != null)
                {
                    if (v2Scene.view.getValue() > maxSchedule)
                        return;
                    v2Scene.view.setValue(schedule + i);
                }
                Thread.Sleep(sleeptime);
            }
        }
        /// <summary>
        /// Final stage: sets the bar to 70, then climbs one step every 150 ms up to 99 (30 steps,
        /// about 4.5 s) unless something sets it above 99 first. After that it loads the thumbnail
        /// and sets 100.
        /// </summary>
        public void showThumbThread(object obj)
        {
            V2Scene v2Scene = (V2Scene)obj;


            if (v2Scene.view != null) v2Scene.view.setValue(70);

            for (int i = 0; i < 30; i++)
            {
                if (v2Scene.view != null)
                {
                    if (v2Scene.view.getValue() > 99)
                    {
                        break;
                    }
                    v2Scene.view.setValue(70 + i);
                }
                Thread.Sleep(150);
            }
            if (v2Scene.view != null)
            {
                v2Scene.view.showThumb();
                v2Scene.view.setValue(100);
                v2Scene.view.reflable("");//为了避免写入问题反馈上的文字为"拼接完毕"
            }
            else
            {
                Console.WriteLine("showThumbThread 未知错误");
            }
        }

        /// <summary>
        /// Waits 4 s, then shows the thumbnail and the done label. It does not touch the bar.
        /// </summary>
        public void showThumbThreadV2(object obj)
        {
            V2Scene v2Scene = (V2Scene)obj;
            Thread.Sleep(4000);
            if (v2Scene.view != null)
            {
                v2Scene.view.showThumb();
                v2Scene.view.reflable("拼接完成");
            }
            else
            {

            }
        }
        /// <summary>
        /// Prepares and starts the new-flow tool. V2Scene.setSwvFile(true) writes the image list,
        /// and the old .end file is deleted so stitcherPicV2 cannot read a result left over from an
        /// earlier run.
        /// </summary>
        public Process picThreadV2()
        {
            v2Scene.setSwvFile(true);
            FileHelper.del(v2Scene.getStitcherName() + ".end");
            // The arguments are "2", then the list, template and output paths, each wrapped in
            // quotes so a path containing spaces stays a single argument.
            string[] args = { "2", "\"" + v2Scene.getSwvPath() + "\"", "\"" + v2Scene.getNewTemplateOfMP4() + "\"", "\"" + v2Scene.getStitcherName() + "\"" };
            return FileHelper.CallProcessLocalEXE(AppConfig.BrasatoTool64_PATH, AppConfig.NAME_PIC_MODIFY_EXE, args, true);
        }
        /// <summary>
        /// Writes the four picture paths, the output path and the project path to config.ini in the
        /// tool folder, under section info, with backslashes turned into forward slashes. The old
        /// file is deleted first.
        /// </summary>
        private bool saveConfigFile()
        {
            string name = "config.ini";
            string session = "info";
            string fileName = AppConfig.PHTH_CALLED_STITCH_EXE + name;
            FileHelper.del(AppConfig.PHTH_CALLED_STITCH_EXE + name);
            try
            {
                V2iniFileOperation.INIWriteValue(fileName, session, "FilePath1", v2Scene.path[0].Replace("\\", "/"));
                V2iniFileOperation.INIWriteValue(fileName, session, "FilePath2", v2Scene.path[1].Replace("\\", "/"));
                V2iniFileOperation.INIWriteValue(fileName, session, "FilePath3", v2Scene.path[2].Replace("\\", "/"));
                V2iniFileOperation.INIWriteValue(fileName, session, "FilePath4", v2Scene.path[3].Replace("\\", "/"));

                V2iniFileOperation.INIWriteValue(fileName, session, "OutPath", v2Scene.getStitcherName().Replace("\\", "/"));

                V2iniFileOperation.INIWriteValue(fileName, session, "PTSPath", v2Scene.getPtsPath().Replace("\\", "/"));

                // FileMode.Open fails if the INI writes did not create the file. That error, or a
                // null path in the Replace calls above, is logged and returns false.
                using (FileStream fileStream = new FileStream(fileName, FileMode.Open))
                {
                    StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.GetEncoding("UTF-8"));
                    fileStream.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Turns the maker note into three angles in degrees. Fields 1 to 6 are hex bytes, paired
        /// high-then-low into signed 16-bit numbers and divided by 100. A parse error leaves all
        /// three values at 0.
        /// </summary>
        private double[] getExifMakerNote(string ExifMakerNote)
        {
            Console.WriteLine(ExifMakerNote);
            double[] val = new double[3];
            try
            {
                //这里需要转为有符号型
                ushort[] iin = new ushort[6];
                string[] ss = ExifMakerNote.Split(',');
                for (int i = 0; i < 6; i++)
                {
                    iin[i] = Convert.ToUInt16(ss[i + 1], 16);
                }
                // For example, fields "FF" and "38" give 0xFF38, which is -200 as a short, so the
                // angle is -2.00.
                val[0] = unchecked((short)((iin[0] << 8) | iin[1])) / 100.00;
                val[1] = unchecked((short)((iin[2] << 8) | iin[3])) / 100.00;
                val[2] = unchecked((short)((iin[4] << 8) | iin[5])) / 100.00;

                //现在pitch的范围是-180~180(分正负)，需要将其转换为-90~90
                if (val[1] < -90)
                {
                    // For example, 120 becomes -60 and -150 becomes 30; values from -90 to 90 are
                    // unchanged.
                    val[1] += 180;
                }
                else if (val[1] > 90)
                {
                    val[1] -= 180;
                }

                //yaw 正值是为北偏东，负值是北偏西，现在需要修正
                val[2] = (val[2] * -1) - 180;
                // For example, an input of 30 gives -210, which wraps to 150; an input of -30
                // gives -150 and stays.
                if (val[2] < -180)
                {
                    val[2] += 360;
                }
                else if (val[2] > 180)
                {
                    val[2] -= 360;
                }
            }
            catch (Exception)
            {
            }

            return val;
        }
        /// <summary>
        /// Starts the template-flow stitch and returns the id of the process stitcherPic waits for.
        /// Without gyroscope data it deletes the old outputs, starts ptguiSVR_MAIN.exe in batch
        /// mode on the project file and returns at once. With gyroscope data it runs two passes,
        /// and the id returned is the second one's.
        /// </summary>
        public int picThread(string ExifMakerNote)
        {

            if (v2Scene.useGyroscopeCorrect == true && !string.IsNullOrEmpty(ExifMakerNote))
            {
                Thread.Sleep(100);
                FileHelper.del(v2Scene.getStitcherTempName());
                FileHelper.del(v2Scene.getStitcherName());
                FileHelper.del(v2Scene.getStitcherNameThumb());

                #region 启动ptguiSVR_MAIN.exe
                Process process = new Process();
                process.StartInfo.FileName = "Plugins\\PTGui\\ptguiSVR_MAIN.exe";
                process.StartInfo.Arguments = "-batch -x \"" + v2Scene.getPtsPath() + "\"";
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Start();

                int ti = 100;//此函数仅针对非光流拼接的超时时间
                // The first pass writes the temporary image. The method waits up to about 100 s
                // for that image to be non-empty; on timeout it drops the scene, kills the named
                // processes and returns -1.
                Task task = Task.Factory.StartNew(() => waitTempThread(v2Scene));
                int count = 0;
                while (FileHelper.empty(v2Scene.getStitcherTempName()))
                {
                    Thread.Sleep(1000);
                    count++;
                    if (count > ti)
                    {
                        if (v2Scene.view != null)
                        {
                            v2Scene.view.reflable("超时,拼接失败");
                            v2Scene.view.setValue(100);
                        }
                        lock (monitor) list.RemoveAt(0);
                        kill();
                        return -1;
                    }
                }
                // There is no limit on this wait: it ends only when the first-pass process has
                // exited.
                while (ProcessTool.Exist(process.Id))//等待 ptguiSVR_MAIN.exe结束
                {
                    Thread.Sleep(1000);
                }
                #endregion

                #region 调整陀螺仪
                double[] val = getExifMakerNote(ExifMakerNote);
                string path = System.Windows.Forms.Application.StartupPath + @"\templatefiles\gyro.pts";
                string str = File.ReadAllText(path);
                str = str.Replace("<input>", v2Scene.getStitcherTempName()).Replace("<output>", v2Scene.getStitcherName());
                // The angles go in crosswise: val[0] to <x>, val[2] to <y> and val[1] to <z>.
                str = str.Replace("<x>", val[0].ToString()).Replace("<y>", val[2].ToString()).Replace("<z>", val[1].ToString());

                // These defaults apply when the temporary image's size cannot be read.
                string w = "8000";
                string h = "4000";
                try
                {

                    calvaLio.Tools.ExifManager manager = new Tools.ExifManager(v2Scene.getStitcherTempName());
                    w = manager.Width.ToString();
                    h = manager.Height.ToString();
                    manager.Dispose();
                }
                catch
                {
                }

                str = str.Replace("<w>", w).Replace("<h>", h);

                // The filled template is saved in the scene's local folder and passed to
                // PTStitcherNG.exe with -f, with -o set to the final output.
                string newPath = v2Scene.getPATH_LOCAL() + "gyro.pts";
                File.WriteAllText(newPath, str);
                #endregion

                #region 启动PTStitcherNG.exe
                process = new Process();
                process.StartInfo.FileName = "Plugins\\PTStitcherNG\\PTStitcherNG.exe";
                process.StartInfo.Arguments = "-f \"" + newPath + "\" -o \"" + v2Scene.getStitcherName() + "\" -c";
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                process.Start();

                return process.Id;
                #endregion
            }
            else
            {
                Thread.Sleep(100);
                #region 启动ptguiSVR_MAIN.exe
                // The thumbnail is deleted together with the output, so a later showThumb cannot
                // load an old image.
                FileHelper.del(v2Scene.getStitcherName());
                FileHelper.del(v2Scene.getStitcherNameThumb());
                if (v2Scene.view != null) v2Scene.view.setValue(20);
                Process process = new Process();
                process.StartInfo.FileName = "Plugins\\PTGui\\ptguiSVR_MAIN.exe";
                process.StartInfo.Arguments = "-batch -x \"" + v2Scene.getPtsPath() + "\"";
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Start();
                return process.Id;
                #endregion
            }
        }
        /// <summary>
        /// Kills the first running process named ptguiSVR_MAIN and the first named BRASATO_PICTURE,
        /// pausing 100 ms after each kill. Only the first match of each name is killed.
        /// </summary>
        private void kill()
        {
            Process[] ps = null;
            ps = Process.GetProcessesByName("ptguiSVR_MAIN");
            if (ps != null && ps.Length != 0)
            {
                ps[0].Kill();
                Thread.Sleep(100);
            }
            ps = null;
            ps = Process.GetProcessesByName("BRASATO_PICTURE");
            if (ps != null && ps.Length != 0)
            {
                ps[0].Kill();
                Thread.Sleep(100);
            }
        }


        /// <summary>
        /// 拼接视频
        /// </summary>
        private void stitcherVideo(calvaLio.ChildFrm.V2FrmAll.V2BaseManageFrm form, V2Scene v2Scene)
        {
            // The template must exist, be non-empty and be at least 300 bytes long. Otherwise a
            // message is shown and nothing starts.
            if (FileHelper.empty(v2Scene.getNewTemplateOfMP4()))
            {
                MessageBox.Show("模板加载失败", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            else
            {
                FileInfo fileInfo = new FileInfo(v2Scene.getNewTemplateOfMP4());
                if (fileInfo.Length < 300)// I 只是一个乱写的值
                {

                    MessageBox.Show("模板文件格式错误", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

            }

            FileInfo[] fileInfos = new FileInfo[4];
            try
            {
                fileInfos[0] = new FileInfo(v2Scene.path[0]);
                fileInfos[1] = new FileInfo(v2Scene.path[1]);
                fileInfos[2] = new FileInfo(v2Scene.path[2]);
                fileInfos[3] = new FileInfo(v2Scene.path[3]);
                foreach (FileInfo f in fileInfos)
                {
                    // Each video must be at least 1 MB by integer division. For example, 1,048,575
                    // bytes gives 1023 and is rejected, while 1,048,576 gives 1024 and passes.
                    if (f.Length / 1024 < 1024)// I 只是一个乱写的值
                    {

                        MessageBox.Show("请检查文件是否异常:" + f.DirectoryName + "\\" + f.Name, "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                // A null path, or a file that cannot be read, ends up here and is reported as an
                // incomplete scene.
                MessageBox.Show("请检查场景是否完整", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }


            if (Environment.Is64BitOperatingSystem)
            {
                try
                {

                    // A communication server for the scene is created on a new thread, stored in
                    // form.Commt, only when none is active. An active one is given the new scene
                    // and the form, then cleared.
                    if (form.editCommt == null || !form.editCommt.isServerActive())
                    {

                        form.Commt = new Thread(() =>
                        {
                            form.editCommt = new V2DialogCommSocket();
                            form.editCommt.InitData(v2Scene, form.DicSence, form.getInputFileType());
                            form.editCommt.setExtraHandle(form);
                            form.editCommt.InitCommServer("127.0.0.1", 16559);
                        });
                        form.Commt.Start();
                    }
                    else
                    {
                        form.editCommt.InitData(v2Scene, form.DicSence, form.getInputFileType());
                        form.editCommt.setExtraHandle(form);
                        form.editCommt.Clear();

                    }
                    // The tool is launched with the single argument "1" only when no process of
                    // that name is running. Otherwise the user is asked to close the old window.
                    if (!FileHelper.checkProcess(AppConfig.NAME_PIC_MODIFY_EXE))
                    {
                        string[] args = { "1" };
                        FileHelper.CallProcessLocalEXE(AppConfig.BrasatoTool64_PATH, AppConfig.NAME_PIC_MODIFY_EXE, args, false);
                    }
                    else
                        MessageBox.Show("图片编辑或视频拼接程序已经在运行，如有必要请先关闭旧的窗口");

                }
                catch (Exception ex)
                {
                    MessageBox.Show("未知错误 : \r\n" + ex.Message);
                    Console.WriteLine("try to call editCommt.Clear() :" + ex.Message);
                }

            }
            else
            {
                // On a 32-bit OS the video editor is shown as a modal dialog instead, which blocks
                // the caller until it closes.
                calvaLio.ChildFrm.V2VideoEdit.V2VideoEditAPI api = new calvaLio.ChildFrm.V2VideoEdit.V2VideoEditAPI(v2Scene);
                Thread.Sleep(100);
                api.ShowDialog();
            }
        }
    }
}
