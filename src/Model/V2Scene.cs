/*
 * Models one capture of up to four camera files, either video or images, and derives the paths
 * that the stitching step needs. The folder constructor and setPath fill the four-slot path
 * arrays. Each setPath call also recomputes HDR, fileName, status and type from the file name.
 * refPathLocal reads the creation time, project name and mac from sidecar files, and the mac then
 * selects the template, pts and encoded-config paths. saveConfig and saveConfigV2 format the
 * paths, template and output size as text, encode it through V2Template keyed by mac, and write or
 * fetch the stitcher config; isStitched and isStitched2 then check for the stitched output.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using calvaLio.VR;
using calvaLio.AlertFrm;
using calvaLio.Contrals;
using System.Runtime.Serialization;

namespace calvaLio.Model
{
    /// <summary>
    /// v2场景
    /// </summary>
    public class V2Scene : IV2Scene
    {
        //这两个宽，高是为了兼容PC上无法处理的4k视频情况下缩放视频的
        public const int MAX_WIDTH_OUTPUT = 3200;
        /// <summary>
        /// Together with MAX_WIDTH_OUTPUT this caps the size in setVideoOutputSize, and the pair
        /// keeps the 2:1 ratio that method enforces, so 3200x1600 is the largest output it will
        /// store.
        /// </summary>
        public const int MAX_HEIGHT_OUTPUT = 1600;
        /// <summary>
        /// 第一部分
        /// </summary>
        public string videoOutputWidth { get; set; }
        public string videoOutputHeight { get; set; }
        /// <summary>
        /// setPath fills this from a .txt file named after the second underscore field of a camera
        /// file; if nothing is found, it falls back to creatTime.
        /// </summary>
        public string fileName { get; set; }
        /// <summary>
        /// Camera pts template under PATH_TEMPLATES_V2, rebuilt from mac by refPathLocal and by
        /// getPTS.
        /// </summary>
        private string pts;

        /// <summary>
        /// Typed view over creatTime. The setter stores yyyy/MM/dd HH:mm:ss, where "/" and ":" are
        /// the current culture's separators, and the getter parses with the same culture.
        /// IgnoreDataMember keeps this out of data-contract serialization, so only the creatTime
        /// string is stored.
        /// </summary>
        [IgnoreDataMember]
        public DateTime creatDateTime
        {
            set
            {
                try
                {
                    creatTime = value.ToString("yyyy/MM/dd HH:mm:ss");
                }
                catch
                {
                    Console.WriteLine("creatDateTime error:" + value);
                }
            }
            get
            {
                try
                {
                    return Convert.ToDateTime(creatTime);
                }
                catch
                {
                    // Text that cannot be parsed yields the current time instead of an exception,
                    // so reading this property does not throw.
                    return DateTime.Now;
                }
            }
        }
        /// <summary>
        /// Also the last-resort value for fileName in setPath, and through it for status.
        /// </summary>
        public string creatTime {set;get;}
        /// <summary>
        /// Camera slots 0..3. For HDR captures this holds the HDR1 files, while path_2 and path_3
        /// hold HDR2 and HDR3. getCount, status and the config writers look only at this array.
        /// </summary>
        public string[] path { set; get; }

        //HDR未合成
        public string[] path_2 { set; get; }
        public string[] path_3 { set; get; }
        //SD卡中本地路径
        public string PATH_LOCALS {set;get;}

        /// <summary>
        /// setPath sets each entry to the file path plus ".thumb", even for names that fill no path
        /// slot.
        /// </summary>
        public string[] pathThumb { set; get; }
        public String size { set; get; }
        /// <summary>
        /// hdr --> 开 | 关
        /// </summary>
        public string HDR { set; get; }
        /// <summary>
        /// status --> 本|未
        /// </summary>
        public string status { set; get; }
        /// <summary>
        /// type --> 视频|图片
        /// </summary>
        public string type { set; get; }
        public int index { set; get; }

        /// <summary>
        /// Wifi | Usb | Local    来源
        /// </summary>
        [IgnoreDataMember]        
        public SceneModel Model { set; get; }

        /// <summary>
        /// 场景所属设备的mac
        /// </summary>
        public string mac { set; get; }

        /// <summary>
        /// Not serialized. It starts at None, and this class never changes it.
        /// </summary>
        [IgnoreDataMember]
        public StitcherState StitcherStateFlag = StitcherState.None;

        //为了支持视频中存在多段视频
        //如果存在多段视频，那么path数组里存储的前两段视频，第三段视频才有路径，否则第二段视频可能找不到路径
        //在程序中存在将多段视频分离，然后写入到swv信息的情况，比如应用路径时，如果一段视频1多个视频2，那么将
        //视频1和视频2zuo为两个scene加载，就会出现这种情况
        //另外在读取存在多段视频的mp4，会把所有mp4文件分离出来
        public List<string>[] video_path = new List<string>[4];
        /// <summary>
        /// Same per-camera layout as video_path and filled by addVideoToTemp. saveConfigV2 reads
        /// only video_path, not this array.
        /// </summary>
        public List<string>[] video_path_tmp = new List<string>[4];

        /// <summary>
        /// template and template_zip are set from mac in refPathLocal and getPTS. The public
        /// getters below rebuild these paths from mac instead of reading the fields.
        /// </summary>
        private string template { set; get; }
        private string template_zip{ set; get; }

        /// <summary>
        /// 是否已经上传.
        /// </summary>
        public bool isUpload=false;
        /// <summary>
        /// 是否被选中
        /// </summary>
        public bool isChecked=false;
        /// <summary>
        /// 是否已上传到数据库
        /// </summary>
        public bool isDatabase = false;

        /// <summary>
        /// 场景所属的UserControl.
        /// </summary>
        public svUserControl view { set; get; }
        /// <summary>
        /// 本场景在数据库中的ID，用来保证数据上传到数据库时更新而不是添加
        /// </summary>
        public string ID = "";

        /// <summary>
        /// For local video scenes on a 32-bit OS, isStitched returns this flag instead of checking
        /// the output file.
        /// </summary>
        public bool isVideoStitched = false;
        /// <summary>
        /// Chooses which completion test isStitched2 uses: process exit or end marker when true,
        /// output size when false.
        /// </summary>
        public bool useNewVersionStitch = false;
        public bool useGyroscopeCorrect = false;

        /// <summary>
        /// Allocates the four-slot arrays but sets no paths or type. Model stays at its default,
        /// Local, so the path helpers only give useful results after a caller fills the slots, for
        /// example through setPath.
        /// </summary>
        public V2Scene()
        {  
            //路径数组
            path = new string[4];
            path_2 = new string[4];
            path_3 = new string[4];

            pathThumb = new string[4];
        }
        
        /// <summary>
        /// 本地
        /// </summary>
        /// <param name="localPath">本地路径</param>
        public V2Scene(string localPath)
        {
            // A folder-built scene is Local, and isStitched and delect check this value.
            Model = SceneModel.Local;
            // Adds a trailing backslash so that file names below can be appended directly.
            localPath = localPath + @"\";
            
            path = new string[4];
            path_2 = new string[4];
            path_3 = new string[4];

            pathThumb = new string[4];
            
            //首先判断扩展名   图片优先
            string extention = ".jpg";
            //是否确定了图片、视频
            bool isDefine = false;
            //是否存在视频 JPG|MP4
            if (!FileHelper.empty(localPath + "SV1.mp4")
                || !FileHelper.empty(localPath + "SV1.MP4")
                || !FileHelper.empty(localPath + "SV2.mp4")
                || !FileHelper.empty(localPath + "SV2.MP4")
                || !FileHelper.empty(localPath + "SV3.mp4")
                || !FileHelper.empty(localPath + "SV3.MP4")
                || !FileHelper.empty(localPath + "SV4.mp4")
                || !FileHelper.empty(localPath + "SV4.MP4"))
            {
                // Any SV1..SV4 mp4, in either letter case, makes this a video scene. Video is
                // checked first, so it wins when both mp4 and jpg files exist.
                extention = ".mp4";
                type = "视频";
                isDefine = true;
            }
            else if (!FileHelper.empty(localPath + "SV1.jpg")
                     || !FileHelper.empty(localPath + "SV1.JPG")
                     || !FileHelper.empty(localPath + "SV2.jpg")
                     || !FileHelper.empty(localPath + "SV2.JPG")
                     || !FileHelper.empty(localPath + "SV3.jpg")
                     || !FileHelper.empty(localPath + "SV3.JPG")
                     || !FileHelper.empty(localPath + "SV4.jpg")
                     || !FileHelper.empty(localPath + "SV4.JPG"))
            {
                extention = ".jpg";
                type = "图片";
                isDefine = true;
            }
            
            if(isDefine)
            {
                //设置路径
                for (int i = 0; i < 4; i++)
                {
                    // The names are SV1..SV4 with the lowercase extension, whether or not each
                    // file exists. setPath records only the thumbnail for these names, because
                    // path slots are filled only for the camera-prefix names, so the type set
                    // above is kept: refType skips null slots.
                    setPath(i, localPath + "SV" + (i + 1) + extention);
                }
                refPathLocal(localPath);
            }
            else
            {
                // Scan used when no SVn file is found. Every file that is not a thumbnail sets
                // type from its extension, and then refType inside setPath recomputes type from
                // whichever slots were actually filled.
                DirectoryInfo folder = new DirectoryInfo(localPath);
                foreach (FileInfo NextFile in folder.GetFiles())
                {
                    // Thumbnails carry the camera file names plus a suffix, so they are skipped
                    // before the extension checks and never reach a slot.
                    if (NextFile.Name.Contains("thumb"))
                    {
                        continue;
                    }
                    if (NextFile.Name.EndsWith(".mp4") || NextFile.Name.EndsWith(".MP4"))
                    {
                        type = "视频";
                    }
                    else if (NextFile.Name.EndsWith(".jpg") || NextFile.Name.EndsWith(".JPG"))
                    {
                        type = "图片";
                    }

                    setLocalPath(NextFile);
                }

                refPathLocal(localPath);
            }
        }

        /// <summary>
        /// Maps a camera file name to a slot using the number in its last underscore field. With
        /// exactly three fields the slot is that number minus 2; for fields prefix, 1234 and 3.jpg,
        /// that gives slot 1. With any other field count the number is used as is; for prefix,
        /// 1234, HDR2 and 1.jpg, that gives slot 1.
        /// </summary>
        private void setLocalPath(FileInfo NextFile)
        {
            if(!NextFile.Name.StartsWith("Brasato"))
            {
                return;
            }

            if(!NextFile.Name.EndsWith(".JPG") && !NextFile.Name.EndsWith(".jpg") && !NextFile.Name.EndsWith(".MP4") && !NextFile.Name.EndsWith(".mp4"))
            {
                return;
            }

            try
            {
                string[] parts = NextFile.Name.Split(new char[] { '_' });
                int index = 0;
                if (parts.Length == 3)
                {
                    // Removes the four-character extension, for example ".jpg", so that only the
                    // digits are left to parse.
                    parts[2] = parts[2].Substring(0, parts[2].Length - 4);
                    // A result outside 0..3, such as the -1 that field value 1 gives, makes
                    // setPath throw IndexOutOfRangeException. The catch below logs it and skips
                    // the file.
                    index = int.Parse(parts[2]) - 2;
                }
                else
                {
                    int lastIndex = parts.Length - 1;
                    parts[lastIndex] = parts[lastIndex].Substring(0, parts[lastIndex].Length - 4);
                    index = int.Parse(parts[lastIndex]);
                }
                setPath(index, NextFile.FullName);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace, e.TargetSite, e.Data, e.InnerException, e.Source, e.Message);
                // A non-numeric field or a bad index only gets logged; the file is left out of the
                // scene and the scan goes on.
                FileHelper.logE("setLocalPath" + e.Message);
            }  
        }

        /// <summary>
        /// Reads the sidecar files in the scene folder. localPath must end with a separator,
        /// because names are appended to it directly. The mac, when not null, selects the
        /// per-camera template, zip and pts paths.
        /// </summary>
        public void refPathLocal(string localPath)
        {
            try
            {
                try
                {
                    // Errors here are swallowed, so a missing or unparsable time file leaves
                    // creatTime unchanged and does not stop the name and mac reads.
                    creatDateTime = Convert.ToDateTime(FileHelper.read(localPath + AppConfig.CREAT_TIME));
                }
                catch
                {
                }

                fileName = FileHelper.read(localPath + AppConfig.NAME_PROJECT);
                mac = FileHelper.read(localPath + AppConfig.MAC);
                if (mac != null)
                {
                    template = AppConfig.PATH_TEMPLATES_V2 + mac + @"/" + mac + ".mp4";
                    template_zip = AppConfig.PATH_TEMPLATES_V2 + mac + @"/" + mac + ".zip";
                    pts = AppConfig.PATH_TEMPLATES_V2 + mac + @"/" + mac + ".pts";
                }
                
                // This is set last, so an exception in the reads above leaves PATH_LOCALS unset,
                // and getPATH_LOCAL then works out the folder from path instead.
                PATH_LOCALS = localPath;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获得相机的PTS
        /// </summary>
        /// <returns></returns>
        public string getPTS()
        {
            // Rebuilds template and pts from the current mac on every call, so a mac re-read by
            // refMac is picked up. With a null mac, the mac parts of the path are empty.
            template = AppConfig.PATH_TEMPLATES_V2 + mac + @"\" + mac + ".mp4";
            pts = AppConfig.PATH_TEMPLATES_V2 + mac + @"\" + mac + ".pts";
            return pts;
        }

        /// <summary>
        /// 获得相机的模版MP4路径
        /// </summary>
        /// <returns></returns>
        public string getNewTemplateOfMP4()
        {
            // The template entry that both config writers use for video scenes.
            return AppConfig.PATH_TEMPLATES_V2 + mac + @"/" + mac + ".mp4";
        }
        /// <summary>
        /// 获得相机的模版DAT路径
        /// </summary>
        /// <returns></returns>
        public string getNewTemplateOfDAT()
        {
            return AppConfig.PATH_TEMPLATES_V2 + mac + @"\" + mac + ".dat";
        }

        /// <summary>
        /// Same location and naming as template_zip, built fresh from the current mac.
        /// </summary>
        public string getTemplateOfZIP()
        {
            return AppConfig.PATH_TEMPLATES_V2 + mac + @"\" + mac + ".zip";
        }

        /// <summary>
        /// Returns the scene folder with a trailing backslash. If PATH_LOCALS is unset, it works
        /// out the folder from the slots and caches it. A null slot stops the scan and returns what
        /// has been cached so far, so a null path[0] yields null and a null path[1] yields
        /// path[0]'s folder without a further check.
        /// </summary>
        public string getPATH_LOCAL()
        {
            if (PATH_LOCALS != null)
            {
                if (PATH_LOCALS.EndsWith("\\"))
                {
                    return PATH_LOCALS;
                }
                else
                {
                    return PATH_LOCALS + "\\";
                }
            }
            else
            {
                foreach(string p in path)
                {
                    if(p == null)
                    {
                        return PATH_LOCALS;
                    }

                    FileInfo fi = new FileInfo(p);
                    // Each filled slot overwrites the cache, so when all four are set, path[3]'s
                    // folder is the one kept.
                    PATH_LOCALS = fi.DirectoryName + "\\";
                }

                return PATH_LOCALS;
            }
        }

        /// <summary>
        /// 重新读取Mac
        /// </summary>
        public void refMac()
        {
            // Later calls that build paths from mac, such as getPTS and the template getters, use
            // the value re-read here.
            mac = FileHelper.read(getPATH_LOCAL() + AppConfig.MAC);
        }

        public string getPtsPath()
        {
            // The pts, swv and config names are fixed, so a scene folder holds at most one of
            // each.
            return getPATH_LOCAL() + "sv.pts";
        }

        public string getSwvPath()
        {
            return getPATH_LOCAL() + "sv.swv";
        }
        
        public string getConfigPath()
        {
            return getPATH_LOCAL() + "config.txt";
        }

        /// <summary>
        /// 获得文件名中的唯一ID.
        /// </summary>
        /// <returns></returns>
        public string getFileID()
        {
            try
            {
                // Slots are scanned in order and the first prefixed one supplies the ID; for
                // fields prefix, 1234 and 3.jpg this returns "1234". A prefixed name without an
                // underscore makes parts[1] throw, which lands in the catch.
                for (int i = 0; i < 4; i++)
                {
                    if (path[i] != null)
                    {
                        FileInfo fi = new FileInfo(path[i]);
                        if (fi.Name.StartsWith("Brasato"))
                        {
                            String[] parts = fi.Name.Split('_');
                            // The ID is the second '_' field of the first name starting with
                            // "Brasato". "sv" is returned when there is none or on any error.
                            return parts[1];
                        }
                    }
                }
            }
            catch
            {
                return "sv";
            }

            return "sv";
        }

        /// <summary>
        /// The stitched output file in the scene folder, named by getFileID. It uses .jpg only when
        /// type is the image value; any other type, null included, gives .mp4, for example
        /// 1234.mp4.
        /// </summary>
        public string getStitcherName()
        {
            if (type == "图片")
            {
                return getPATH_LOCAL() + getFileID() + ".jpg";
            }
            else
            {
                return getPATH_LOCAL() + getFileID() + ".mp4";
            }
        }

        /// <summary>
        /// Same name with ".temp" before the extension, for example 1234.temp.mp4, so the temporary
        /// file and the final output do not collide.
        /// </summary>
        public string getStitcherTempName()
        {
            if (type == "图片")
            {
                return getPATH_LOCAL() + getFileID() + ".temp" + ".jpg";
            }
            else
            {
                return getPATH_LOCAL() + getFileID() + ".temp" + ".mp4";
            }
        }

        /// <summary>
        /// Unlike the output name, the thumbnail name is fixed to sv.jpg.thumb or sv.mp4.thumb
        /// whatever the file ID is.
        /// </summary>
        public string getStitcherNameThumb()
        {
            if (type == "图片")
            {
                return getPATH_LOCAL() + "sv.jpg.thumb";
            }
            else
            {
                return getPATH_LOCAL() + "sv.mp4.thumb";
            }
        }

        /// <summary>
        /// 拼合之后的文件是否存在.
        /// </summary>
        /// <returns></returns>
        public bool isStitched()
        {
            // Only Local scenes can report as stitched. Local video on a 64-bit OS checks the
            // output file, and on a 32-bit OS it returns isVideoStitched. Images count as stitched
            // only when the output is larger than 3000 bytes, so a file of 3000 bytes or less
            // reads as not stitched. Any exception returns false.
            try
            {
                if (Model == SceneModel.Local)
                {
                    if (type == "视频")
                    {
                        if (Environment.Is64BitOperatingSystem)
                        {
                            return !FileHelper.empty(getStitcherName());
                        }

                        return isVideoStitched;
                    }

                    if (FileHelper.empty(getStitcherName()))
                    {
                        return false;
                    }

                    FileInfo fi = new FileInfo(getStitcherName());

                    if (fi.Length > 3000)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 拼合之后的文件是否存在.
        /// </summary>
        /// <returns></returns>
        public bool isStitched2(System.Diagnostics.Process pro)
        {
            try
            {
                if (useNewVersionStitch)
                {
                    // With the new stitcher, done means the process has exited or a ".end" marker
                    // file sits beside the output. An output file alone does not count as finished
                    // while the process still runs.
                    return pro.HasExited || !FileHelper.empty(getStitcherName() + ".end");
                }
                else
                {
                    // The old stitcher is judged by output size alone, with the same 3000-byte
                    // limit as isStitched. pro is not touched on this branch, while on the new
                    // branch a null pro throws and the catch returns false.
                    if (FileHelper.empty(getStitcherName()))
                    {
                        return false;
                    }

                    FileInfo fi = new FileInfo(getStitcherName());

                    if (fi.Length > 3000)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        } 

        /// <summary>
        /// 判断某场景是否存在多段视频，如果存在，那应返回true
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool checkMultiVideo(String path)
        {
            String[] t;
            // Reads the last character of the second underscore field as a digit, and a value
            // above 1 marks a later segment; a field ending in 2 returns true. The split runs over
            // the whole path, so underscores in folder names shift the fields. Fewer than three
            // fields or a non-digit returns false.
            if (path.EndsWith(".MP4", StringComparison.OrdinalIgnoreCase))
            {
                t = path.Split('_');
                if (t.Length >= 3)
                {
                    try
                    {
                        if (Convert.ToInt32(t[1].Substring(t[1].Length - 1, 1)) > 1)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Puts one file in slot index and recomputes the derived state on every call. Only
        /// camera-prefix names fill a slot: names containing HDR1, HDR2 or HDR3 go to path, path_2
        /// or path_3 and turn HDR on; other prefixed names go to path and turn HDR off. index must
        /// be 0..3, or the array writes throw.
        /// </summary>
        public void setPath(int index, String filePath)
        {
            // Written for every name, before the prefix test.
            pathThumb[index] = filePath + ".thumb";
            String dir = Path.GetDirectoryName(filePath);
            String name = Path.GetFileName(filePath);
            
            if (name.StartsWith("Brasato"))
            {
                // A name with HDR but none of HDR1..HDR3 still turns HDR on, yet fills no slot.
                if (name.Contains("HDR"))
                {
                    if(name.Contains("HDR1"))
                    {                        
                        path[index] = filePath;
                    }                    
                    else if (name.Contains("HDR2"))
                    {
                        path_2[index] = filePath;
                    }                    
                    else if (name.Contains("HDR3"))
                    {
                        path_3[index] = filePath;
                    }

                    HDR = "开";

                    //如果fileName不存在
                    if (string.IsNullOrEmpty(fileName))
                    {
                        try
                        {
                            // parts[1] is the same capture ID that getFileID returns, and its .txt
                            // sidecar supplies the project name. A name with no underscore throws
                            // here, and the empty catch leaves fileName unset.
                            string[] parts = name.Split('_');
                            //http以及相机本身的txt文件
                            if (dir.StartsWith("http"))
                            {
                                string txt = dir + "/" + parts[1] + ".txt";
                                string txtName = getWebresourceFile(txt);
                                // An empty reply, including the empty string returned on any fetch
                                // error, leaves fileName unset so that later calls can try again.
                                if (!string.IsNullOrEmpty(txtName)) fileName = txtName;
                            }
                            else
                            {
                                string txt = dir + "\\" + parts[1] + ".txt";
                                //如果txt存在
                                if (!FileHelper.empty(txt))
                                {
                                    fileName = FileHelper.readUtf8(txt);
                                }
                            }
                        }
                        catch
                        { }
                    }
                }
                else
                {
                    path[index] = filePath;
                    HDR = "关";

                    if (string.IsNullOrEmpty(fileName))
                    {
                        try
                        {
                            string[] parts = name.Split('_');

                            if (dir.StartsWith("http"))
                            {
                                string txt = dir + "/" + parts[1] + ".txt";
                                string txtName = getWebresourceFile(txt);
                                if (!string.IsNullOrEmpty(txtName)) fileName = txtName;
                            }
                            else
                            {
                                string txt = dir + "\\" + parts[1] + ".txt";
                                if (!FileHelper.empty(txt))
                                {
                                    fileName = FileHelper.readUtf8(txt);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            //都没有读取到
            if (string.IsNullOrEmpty(fileName))
            {
                // When no name was found, creatTime is used, and it may itself be null; status
                // then copies this name once all four main slots are filled.
                fileName = creatTime;
            }

            //路径不完整
            if (path[0] == null || path[1] == null || path[2] == null || path[3] == null)
            {
                this.status = "场景不完整";
            }
            //路径完整
            else
            {
                status = fileName;
            }

            // type follows the extension of the last non-null slot. If every slot is null, the
            // previous type is kept.
            refType();//根据path[],生成type类型
        }

        private string getWebresourceFile(string url)
        {
            try
            {
                // Returns the body as text, decoded with Encoding.Default, with a one-second
                // timeout. Timeouts, non-success statuses, which GetResponse raises as
                // WebException, and any other failure return an empty string.
                System.Net.HttpWebRequest wReq = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(url);
                wReq.Timeout = 1000;
                System.Net.HttpWebResponse wResp = (System.Net.HttpWebResponse)wReq.GetResponse();
                System.IO.Stream s = wResp.GetResponseStream();
                System.IO.StreamReader sr = new System.IO.StreamReader(s, Encoding.Default);
                string r = sr.ReadToEnd();
                wResp.Close();
                sr.Close();
                return r;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private void refType()
        {
            // Only mp4 in lower or upper case counts as video; any other extension is treated as
            // an image.
            foreach (string p in this.path)
            {
                if (p == null)
                {
                    continue;
                }

                if (p.EndsWith(".mp4") || p.EndsWith(".MP4"))
                {
                    this.type = "视频";
                }
                else
                {
                    this.type = "图片";
                }
            }
        }

        public void hideStitchBtn()
        {
            // Does nothing when no view is attached to this scene.
            if (view != null)
            {
                view.v2Button_Combine.Hide();
            }
        }

        public bool import()
        {
            // Local scenes are already on disk and return true at once. Other scenes are marked
            // checked and copied through a modal progress dialog given a list that holds only this
            // scene; the result is true only when the dialog closes with OK.
            if (Model != SceneModel.Local)
            {
                isChecked = true;
                DialogImportProgress form = new DialogImportProgress(false);
                List<V2Scene> scenes = new List<V2Scene>();
                scenes.Add(this);
                form.setSceneList(scenes);
                form.startThread();

                if (form.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
            }

            return true;
        }

        public void delect()
        {
            // Local scenes delete the whole folder from getPATH_LOCAL. Wifi scenes delete each
            // camera file and thumbnail by path, null entries included. All other models only show
            // a message.
            if (Model == SceneModel.Local)
            {
                FileHelper.delectDir(getPATH_LOCAL());
            }
            else if (Model == SceneModel.Wifi)
            {
                foreach (string p in this.path)
                {
                    FileHelper.del(p);
                }

                foreach (string p in this.pathThumb)
                {
                    FileHelper.del(p);
                }
            }
            else
            {
                MessageBox.Show("当前WIFI连接相机，无法进行删除操作");
            }
        }
        
        /// <summary>
        /// Local is the first member, so an unset Model reads as Local. Wifi and WIFI are separate
        /// values, and only Wifi takes the file-by-file delete branch in delect.
        /// </summary>
        public enum SceneModel
        {
            Local,Wifi,USB,WIFI,NOWIFI
        }

        public enum StitcherState
        {
            /// <summary>
            /// None is the default and the starting value of StitcherStateFlag.
            /// </summary>
            None,Waiting,Doing
        }

        /// <summary>
        /// 获得实拍场景中使用相机的个数.
        /// </summary>
        /// <returns></returns>
        public int getCount()
        {
            // Counts only the main path slots, so an HDR scene with four cameras returns 4, not
            // 12.
            int count = 0;

            foreach (string p in this.path)
            {
                if (p != null)
                {
                    count++;
                }
            }

            return count;
        }

        public void setVideoOutputSize(int width, int height)
        {
            //为了防止输出出现错误，设置输出大小的时候，如果输出比例不是2:1，那么自动调整为2：1
            if (width != height * 2)
            {
                // Height is kept and width is forced to twice its value. 1000x600 becomes
                // 1200x600, which is within the caps and stored as is, while 3840x1920 passes this
                // step and is then replaced by 3200x1600 below.
                width = height * 2;
            }
            //如果输出的文件大小超过了MAX_WIDTH_OUTPUT和MAX_HEIGHT_OUTPUT，那么强制调到比较小的值
            if (width > V2Scene.MAX_WIDTH_OUTPUT || height > V2Scene.MAX_HEIGHT_OUTPUT)
            {
                width = V2Scene.MAX_WIDTH_OUTPUT;
                height = V2Scene.MAX_HEIGHT_OUTPUT;
            }
            
            this.videoOutputWidth = width.ToString();
            this.videoOutputHeight = height.ToString();
        }

        public string GetWidth()
        {
            return this.videoOutputWidth;
        }

        public string GetHeight()
        {
            return this.videoOutputHeight;
        }


        /// <summary>
        /// Builds the plain config (four path lines, a template line, then output and size lines),
        /// turns backslashes into forward slashes, and encodes it with V2Template keyed by mac. The
        /// encoded text goes to download_encry to produce config.dat in the stitcher's folder, with
        /// up to five tries. The scene's config.txt is deleted here but not rewritten.
        /// </summary>
        public void saveConfigV2()
        {
            //此处的顺序为4个相机的顺序。
            //因为sceneView上，面板上的相机顺序已经排序正确了，这里不需要排序了
            String[] path_array = new String[4];

            string config = getConfigPath();
            string stitcherName = getStitcherName();
            string pathTamp;
            string outputtamp;
            string content = null;

            try
            {
                if (!FileHelper.empty(config))
                {
                    FileHelper.del(config);
                }
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }

            // Every value is wrapped in ? marks, for example path=?C:/scene/a.mp4?, so an empty
            // slot becomes path=??.
            pathTamp = "path={0}\r\npath={1}\r\npath={2}\r\npath={3}\r\ntemplate={4}\r\n";
            outputtamp = "output={0}\r\nvideowidth={1}\r\nvideoheight={2}\r\n";

            //多段视频，需要另外处理
            if (this.type == "视频")
            {
                //将path信息拷贝到新数组
                Array.Copy(path, path_array, 4);

                // Extra segments are added to that camera's main path after "::" in sorted order,
                // for example a.mp4::a2.mp4::a3.mp4. Only path supplies main entries, so path_2
                // and path_3 are not written for video.
                for (int i = 0; i < video_path.Length; i++)
                {
                    //如果该相机下对应的视频为多段视频，那么先计算顺序，然后拼合，之后写入视频文件
                    if (video_path[i] != null && video_path[i].Count != 0)
                    {
                        // Sorts video_path in place with the default string comparer, so segments
                        // are ordered by name and the stored list stays sorted after this call.
                        video_path[i].Sort();
                        String[] each_video = video_path[i].ToArray();

                        for (int j = 0; j < each_video.Length; j++)
                        {
                            path_array[i] += "::" + each_video[j];
                        }
                    }
                }

                //视频路径
                pathTamp = String.Format(pathTamp, "?" + path_array[0] + "?", "?" + path_array[1] + "?", "?" + path_array[2] + "?", "?" + path_array[3] + "?", "?" + getNewTemplateOfMP4() + "?");
            }
            else
            {

                //因为sceneView上，面板上的相机顺序已经排序正确了，这里不需要排序了
                try
                {
                    // Image scenes take the four slots unchanged and use the scene folder's sv.pts
                    // as the template, while video scenes use the camera's mp4 template.
                    Array.Copy(path, path_array, 4);
                }
                catch (Exception e)
                {
                    MessageBox.Show("in file v2scene.cs" + e.Message, "提示");
                }

                //图片路径
                pathTamp = String.Format(pathTamp, "?" + path_array[0] + "?", "?" + path_array[1] + "?", "?" + path_array[2] + "?", "?" + path_array[3] + "?", "?" + getPtsPath() + "?");
            }
            //输出路径
            outputtamp = String.Format(outputtamp, "?" + stitcherName + "?", GetWidth(), GetHeight());

            //内容组合
            content = pathTamp.Replace("\\", "/") + outputtamp.Replace("\\", "/");
            //加密用
            string txt = "";
            // Line breaks become semicolons before encoding, so the input is a single line. A null
            // result or the text noWeb stops before config.dat is touched.
            txt = V2Template.getInstance().enCodeV2(this.mac, content.Replace("\r\n", ";"));
            if (txt == null)
            {
                MessageBox.Show("载入配置文件出错.");
            }
            else if (txt.Equals("noWeb"))
            {
                //获取证书失败，提示
                MessageBox.Show("由于网络原因造成的连接服务器异常！\r\n请检查网络或重启客户端", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                int i;
                String configDat = AppConfig.PHTH_CALLED_STITCH_EXE + @"config.dat";

                // 尝试5次删除和下载文件，如果下载成功，就推出，读取失败5次后，
                // 客户端会显示网络问题，以通知用户检查网络和自动重启程序
                // 添加这段代码，是因为有的用户反应电脑网络正常，但是还是获取server的配置信息失败。
                // 增加一层重试机制之后就没有这个bug了
                for (i = 0; i < 5; i++)
                {
                    // Any old config.dat is removed before each try, so a file left after the loop
                    // comes from the last download.
                    if (!FileHelper.empty(configDat))
                    {
                        FileHelper.del(configDat);
                    }
                    
                    V2Template.getInstance().download_encry(txt, mac, configDat);
                    FileInfo fileInfo = new FileInfo(AppConfig.PHTH_CALLED_STITCH_EXE + @"config.dat");
                    // A missing file or one under 100 bytes counts as a failed try and starts
                    // another. After the fifth failure the loop ends with no further message from
                    // this method.
                    if (!fileInfo.Exists || fileInfo.Length < 100)
                    {
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        //检查拼合配置文件是否存在
        public bool checkConfigFileExits()
        {
            try
            {
                // The test here is greater than 100 bytes, while the download loop accepts 100 or
                // more. A missing file makes Length throw FileNotFoundException, which the catch
                // turns into false.
                FileInfo fileInfo = new FileInfo(AppConfig.PHTH_CALLED_STITCH_EXE + @"config.dat");
                if (fileInfo.Length > 100)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the encoded config straight into the scene's config.txt. It always uses
        /// path[0..3] and the mp4 template, with no segment joining and no pts for images, and it
        /// encodes with enCode rather than enCodeV2.
        /// </summary>
        public void saveConfig()
        {
            string config = getConfigPath();

            string stitchName = getStitcherName();

            string ptsTamp;
            string outputtamp;

            try
            {
                FileHelper.del(config);
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }

            ptsTamp = "path={0}\r\npath={1}\r\npath={2}\r\npath={3}\r\ntemplate={4}\r\n";
            outputtamp = "output={0}\r\nvideowidth={1}\r\nvideoheight={2}\r\n";
            //路径
            ptsTamp = String.Format(ptsTamp, "?" + this.path[0] + "?", "?" + this.path[1] + "?", "?" + this.path[2] + "?", "?" + this.path[3] + "?", "?" + getNewTemplateOfMP4() + "?");
            //输出路径
            outputtamp = String.Format(outputtamp, "?" + stitchName + "?", GetWidth().ToString(), GetHeight().ToString());

            using (FileStream fs = new FileStream(config, FileMode.Create))
            {
                StreamWriter sw = new StreamWriter(fs);
                fs.SetLength(0);

                //内容组合
                string content = ptsTamp.Replace("\\", "/") + outputtamp.Replace("\\", "/");
                
                string txt = "";

                txt = V2Template.getInstance().enCode(this.mac, content.Replace("\r\n", ";"));
                // A null result is reported and still written; StreamWriter.Write with a null
                // string writes nothing, so config.txt is left empty.
                if (txt == null)
                {
                    MessageBox.Show("载入配置文件出错.");
                }

                sw.Write(txt);
                // Closing the writer flushes the text into fs before the using block disposes the
                // stream.
                sw.Close();
            }
        }

        /// <summary>
        /// 存储SWV文件
        /// </summary>
        /// <param name="cover"></param>
        public void setSwvFile(bool cover = true)
        {
            // Writes the scene's file list to sv.swv as UTF-8, separated by semicolons. HDR scenes
            // write path, path_2 and path_3 for each camera in turn; other scenes write one entry
            // per camera. Null slots become empty entries, and Trim removes only leading and
            // trailing semicolons, so slots a, b, null, d give a;b;;d. With cover false, an
            // existing file is kept.
            try
            {
                if (FileHelper.empty(this.getSwvPath()) || cover)
                {
                    string txt = "";

                    if (this.HDR == "开")
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            txt = txt + path[i] + ";";
                            txt = txt + path_2[i] + ";";
                            txt = txt + path_3[i] + ";";
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            txt = txt + path[i] + ";";
                        }
                    }
                    
                    File.WriteAllText(this.getSwvPath(), txt.Trim(new char[] { ';' }), Encoding.UTF8);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("写入SWV文件错误");
            }
        }

        //为某个MP4文件添加多个视频段
        public void addVideo(int camera_index, string path)
        {
            // An index outside the four cameras is sent to camera 0 instead of throwing, so the
            // segment joins the first camera's list.
            if (camera_index < 0 || camera_index >= video_path.Length)
            {
                camera_index = 0;
            }

            if (this.video_path[camera_index] == null)
            {
                video_path[camera_index] = new List<string>();
            }


            // Duplicates are not filtered, and saveConfigV2 would then add the same segment twice
            // after "::".
            video_path[camera_index].Add(path);
        }

        
        //添加到临时路径，此接口只信器进行MP4 MP4 MP4 MP4 交叉循环的读取使用
        public void addVideoToTemp(int camera_index, string path)
        {
            // The array is recreated if it was cleared. Unlike addVideo, camera_index is not
            // range-checked, so values outside 0..3 throw IndexOutOfRangeException.
            if (this.video_path_tmp == null)
            {
                this.video_path_tmp = new List<string>[4];
            }


            if (this.video_path_tmp[camera_index] == null)
            {
                video_path_tmp[camera_index] = new List<string>();
            }

            video_path_tmp[camera_index].Add(path);
        }
    }
}
