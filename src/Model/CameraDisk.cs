/*
 * Finds camera drives among the letters A–Z, or else reaches four cameras over Wi-Fi, collects
 * their photo and video files and groups them into V2Scene objects. scanResult drives the whole
 * pass: it resets the shared lists, fills diskList and the parallel diskIP list through isV2Cam,
 * getDiskIP and getMac, falls back to GetWifiDisk when fewer than four drives appear, and walks
 * each drive's folder into fileList. It then calls GroupByName and groups the remaining files by
 * timestamp into sceneList. GroupByName has to run before the time grouping because it replaces
 * fileList with only the files it did not group. scanLocal instead loads scenes already cached on
 * disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using calvaLio.VR;
using System.Net;
using System.Text.RegularExpressions;
using System.Text;
using System.Globalization;

namespace calvaLio.Model
{
    /// <summary>
    /// Callers read the scan results from these public lists after scanResult or scanLocal returns.
    /// scanResult clears them first, while scanLocal and scanCompleteDisk add to whatever the lists
    /// already hold.
    /// </summary>
    class CameraDisk
    {
        /// <summary>
        /// Holds the drive letters of cameras found locally, or the four camera base URLs after a
        /// Wi-Fi scan; once scanResult gets past its count checks, there are at most four entries.
        /// </summary>
        public List<String> diskList = new List<string>();
        /// <summary>
        /// Holds a camera index 0–3 for each entry of diskList, at the same position; V2FileInfo
        /// and V2Scene.setPath receive this number rather than the drive letter.
        /// </summary>
        public List<int> diskIP = new List<int>();
        /// <summary>
        /// Only the local folder walk fills this list, with the full path of each subfolder it
        /// visits.
        /// </summary>
        public List<String> pathList = new List<string>();
        /// <summary>
        /// Holds media files waiting to be grouped; after GroupByName it holds only the files that
        /// were not grouped by name.
        /// </summary>
        public List<V2FileInfo> fileList = new List<V2FileInfo>();
        /// <summary>
        /// Holds the final scenes, newest creatDateTime first once scanResult or scanLocal
        /// finishes.
        /// </summary>
        public List<V2Scene> sceneList = new List<V2Scene>();
        /// <summary>
        /// These are the drive letters probed, in alphabetical order. That order fixes the order of
        /// diskList and so decides which four drives survive a trim.
        /// </summary>
        string[] disks = new string[26] { "A", "B", "C", "D", "E", "F", "G", "H", "I",
            "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"};

        /// <summary>
        /// Holds the last non-empty value getMac read during a scan, so a later drive overwrites an
        /// earlier one; it becomes the default mac of the scenes built here. clean does not reset
        /// it, so a scan that finds no value keeps the previous one.
        /// </summary>
        private string mac = "";
        /// <summary>
        /// Set true only by a successful GetWifiDisk and cleared at the start of each scan. When
        /// true, the local folder walk is skipped because fileList already holds the web files.
        /// </summary>
        public bool IsWifi = false;

        public CameraDisk()
        {

        }

        /// <summary>
        /// Empties the five lists but leaves mac and IsWifi as they are.
        /// </summary>
        public void clean()
        {

            diskList.Clear();
            diskIP.Clear();
            pathList.Clear();
            fileList.Clear();
            sceneList.Clear();

        }

        /// <summary>
        /// Runs the same scan as scan, but over the BAK folder; the name serves both as the folder
        /// under each drive root and as the middle path segment of the Wi-Fi URLs.
        /// </summary>
        public void scanBak()
        {
            scanResult("BAK");
        }

        public void scan()
        {

            scanResult("AMBA");

        }

        /// <summary>
        /// Repeats the detection half of scanResult with no clearing, no Wi-Fi fallback and no
        /// per-drive try, so an exception from getDiskIP leaves the method. It returns true only
        /// with exactly four drives, or when the user accepts keeping the last four.
        /// </summary>
        public bool scanCompleteDisk()
        {
            // 循环检查各个磁盘获取所有4目录完整的磁盘，得到到磁盘列表
            foreach (string disk in disks)
            {

                if (isV2Cam(disk))
                {

                    diskList.Add(disk);
                    diskIP.Add(getDiskIP(disk));

                    // 获取mac
                    string m = getMac(disk);
                    if (m != null && !m.Equals(""))
                    {
                        mac = m;
                    }

                }
            }

            if (diskList.Count < 4)
            {
                System.Windows.MessageBox.Show("当前只检测到 " + diskList.Count + " 个相机磁盘,请检查相机连接是否正常.");
                return false;
            }
            else if (diskList.Count > 4)
            {
                if (System.Windows.MessageBox.Show("当前检测到 " + diskList.Count + " 个相机磁盘(" +
                    String.Join(",", diskList) + "),本地磁盘中可能有跟相机内文件一致的情况.\r\n" +
                    "系统将取磁盘(" + String.Join(",", diskList.Skip(diskList.Count() - 4).Take(4)) + ")作为相机.\r\n是否打开?",
                    "错误", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                {
                    diskList = diskList.Skip(diskList.Count()-4).Take(4).ToList();
                }
                else
                {
                    return false;
                }
            }
            else if (diskList.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// path names the folder read under each drive root, or under the SD path of each camera
        /// over Wi-Fi. A failed check on one drive is logged and the loop moves on, but a dialog
        /// that ends the scan returns with sceneList still empty from clean.
        /// </summary>
        public void scanResult( String path )
        {


            clean();
            IsWifi = false;


            // 循环检查各个磁盘获取所有4目录完整的磁盘，得到到磁盘列表
            foreach ( String disk in disks )
            {
                try
                {
                    if (isV2Cam(disk))
                    {

                        // diskList and diskIP are appended together so that position i in each
                        // refers to the same camera.
                        diskList.Add(disk);
                        diskIP.Add(getDiskIP(disk));

                        // 获取mac
                        string m = getMac(disk);
                        if( m != null && !m.Equals(""))
                        {
                            mac = m;
                        }
                        
                    }
                }
                catch (Exception e)
                {
                    
                    FileHelper.logE("scanResult0 : " + disk + "\r\n" + e.Message + "\r\n\r\n");
                }

            }

            if( diskList.Count < 4 )
            {
                
                // GetWifiDisk empties diskList and diskIP before it tries the network, so drives
                // found locally are dropped whether or not the Wi-Fi attempt succeeds.
                if ( !GetWifiDisk(path) )
                {
                    System.Windows.MessageBox.Show("当前只检测到 " + diskList.Count + " 个相机磁盘,请检查相机连接是否正常.");
                    return;
                }
            }
            else if (diskList.Count > 4)
            {
                // The dialog lists every detected drive and the four that would be kept; answering
                // No ends the scan with nothing grouped.
                if (System.Windows.MessageBox.Show("当前检测到 " + diskList.Count + " 个相机磁盘(" +
                    String.Join(",", diskList) + "),本地磁盘中可能有跟相机内文件一致的情况.\r\n" +
                    "系统将取磁盘(" + String.Join(",", diskList.Skip(diskList.Count() - 4).Take(4)) + ")作为相机.\r\n是否打开?",
                    "错误", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                {
                    // Both parallel lists are cut to their last four entries, keeping the drives
                    // latest in A–Z order; for example C,D,E,F,G becomes D,E,F,G.
                    diskIP = diskIP.Skip(diskIP.Count() - 4).Take(4).ToList();
                    diskList = diskList.Skip(diskList.Count() - 4).Take(4).ToList();
                }
                else
                {
                    return;
                }
            }

            if ( !IsWifi)
            {
                //磁盘跟IP为一一对应关系
                for (int dli = 0; dli < diskList.Count; dli++)
                {

                    // dir.GetDirectories below sits outside any try, so a camera drive without
                    // this folder makes scanResult throw. Only the immediate subfolders are read:
                    // files lying directly in the folder and deeper levels are not.
                    DirectoryInfo dir = new DirectoryInfo(diskList[dli] + ":\\" + path + "\\");

                    foreach ( DirectoryInfo di in dir.GetDirectories() )
                    {
                        pathList.Add(di.FullName);

                        DirectoryInfo childDir = new DirectoryInfo(di.FullName);

                        // A subfolder that cannot be listed is logged and skipped, and one failing
                        // file is logged without stopping the rest.
                        try
                        {
                            foreach (FileInfo fi in childDir.GetFiles())
                            {
                                try
                                {
                                    Console.WriteLine(fi.Name);
                                    // Videos whose second underscore-separated part contains AB
                                    // are skipped; photos matching the same pattern still pass.
                                    if (fi.Name.Contains("_"))
                                    {
                                        String[] arr = fi.Name.Split('_');
                                        if (arr != null && arr.Length >= 2)
                                        {
                                            if (arr[1].Contains("AB"))
                                            {
                                                if (fi.Name.EndsWith(".MP4") || fi.Name.EndsWith(".mp4"))
                                                {
                                                    continue;
                                                }

                                            }

                                        }
                                    }

                                    // The extension match is case-sensitive and accepts only the
                                    // all-lower or all-upper forms, so a name ending in .Mp4 is
                                    // ignored.
                                    if (fi.Name.EndsWith(".MP4") || fi.Name.EndsWith(".mp4") || fi.Name.EndsWith(".jpg") || fi.Name.EndsWith(".JPG"))
                                    {
                                        // Each file is tagged with the camera index of its drive,
                                        // not with the drive letter.
                                        fileList.Add(new V2FileInfo(diskIP[dli], fi.FullName));
                                    }
                                }
                                catch (Exception e)
                                {

                                    FileHelper.logE("scanResult1 : " + path + " : " + fi.FullName + "\r\n" + e.Message + "\r\n\r\n");

                                }

                            }
                        }
                        catch (Exception e)
                        {
                            FileHelper.logE("scanResult2 : " + di.FullName + "\r\n" + e.Message + "\r\n\r\n");
                        }

                    }

                }

            }

            // This call moves the name-grouped files into sceneList and leaves only the rest in
            // fileList. When IsWifi is set it drops the ungrouped files as well, so the loop below
            // then finds nothing.
            GroupByName();

            int tempCount = 0;
            int tempTimetamp = 0;
            V2Scene tempScene = null;
            // Files are walked newest creatTime first, while the split between scenes is decided
            // on timetamp. tempTimetamp starts at 0, so the first file joins the first scene
            // whenever its timetamp is above -3.
            foreach (V2FileInfo fi in fileList.OrderByDescending(s => s.creatTime))
            {
                try
                {
                    if (tempScene == null)
                    {
                        tempScene = new V2Scene();
                        tempScene.mac = mac;
                        tempScene.Model = IsWifi ? V2Scene.SceneModel.WIFI : V2Scene.SceneModel.NOWIFI;
                        tempCount = 0;
                    }
                    // A file joins the open scene while its timetamp is less than 3 below the
                    // previous file's. Example with 100, 99, 97, 90: the first three join one
                    // scene (gaps 1 and 2), and 90, with a gap of 7, closes that scene and starts
                    // the next.
                    if ((tempTimetamp - fi.timetamp) < 3)
                    {
                        tempScene.setPath(fi.diskIP, fi.path);
                        // This value is overwritten for each file that joins, so given the
                        // descending order a scene ends with the creatTime of its oldest joined
                        // file.
                        tempScene.creatDateTime = fi.creatTime;
                        tempCount++;
                    }
                    else
                    {
                        // index is 1-based and equals the scene's position in sceneList when it is
                        // added. A scene left empty by the close at four below is not added.
                        if (tempCount > 0)
                        {
                            // The count includes scenes GroupByName already added with its own
                            // 0-based numbers, so after two name-grouped scenes the first
                            // time-grouped scene gets index 3.
                            tempScene.index = (sceneList.Count+1);
                            sceneList.Add(tempScene);
                        }
                        tempScene = new V2Scene();
                        tempScene.mac = mac;
                        tempScene.Model = IsWifi ? V2Scene.SceneModel.WIFI : V2Scene.SceneModel.NOWIFI;
                        tempScene.setPath(fi.diskIP, fi.path);
                        tempScene.creatDateTime = fi.creatTime;
                        tempCount = 1;
                    }
                    // A scene is closed after four files. The next file then starts a new scene
                    // either way: within 3 it fills the fresh empty scene, and otherwise the empty
                    // one is discarded.
                    if (tempCount == 4)
                    {
                        tempScene.index = (sceneList.Count + 1);
                        sceneList.Add(tempScene);
                        tempScene = new V2Scene();
                        tempScene.mac = mac;
                        tempScene.Model = IsWifi ? V2Scene.SceneModel.WIFI : V2Scene.SceneModel.NOWIFI;
                        tempCount = 0;
                    }
                    // This runs only after a successful step, so if setPath throws for a file, the
                    // next gap is measured from the file before it.
                    tempTimetamp = fi.timetamp;
                }
                catch (Exception e)
                {
                    FileHelper.logE("scanResult2 : " + path + " : " + fi.fileName + "\r\n" + e.Message + "\r\n\r\n");
                }
            }

            // The last scene is still open after the loop.
            if (tempCount > 0)
            {
                tempScene.index = (sceneList.Count + 1);
                sceneList.Add(tempScene);
            }

            // The final sort reorders all scenes by creatDateTime, newest first, so index no
            // longer matches the position in the list.
            sceneList = sceneList.OrderByDescending(s => s.creatDateTime).ToList();
        }

        /// <summary>
        /// 根据AA相机的文件夹重命名和8520文件夹名相关
        /// </summary>
        private String getMacByFileName( String name,String mac )
        {
            // Names under 9 characters keep the fallback mac. After "Brasato" is removed, a
            // 6-character rest gets the prefix "600871" and a 12-character rest is used as is,
            // both lowercased. For example, "BrasatoA1B2C3" gives "600871a1b2c3". Any other
            // length keeps the fallback.
            if( name.Length < 9)
            {
                return mac;
            }

            name = name.Replace("Brasato", "");

            if (name.Length == 6)
            {
                return "600871" + name.ToLower();
            }
            else if (name.Length == 12)
            {
                return name.ToLower();
            }

            return mac;
        }


        /// <summary>
        /// Groups the files whose isGroupByName is set into scenes keyed on the second
        /// underscore-separated part of the file name. Each new key creates one V2Scene, numbered
        /// from 0 in order of first appearance, stamped with that first file's creatTime and given
        /// a mac from getMacByFileName on the first name part.
        /// </summary>
        private void GroupByName()
        {
            List<V2FileInfo> other = new List<V2FileInfo>();
            Dictionary<String, V2Scene> tempDic = new Dictionary<string, V2Scene>();
            int tempCount = 0;

            foreach (V2FileInfo fi in fileList)
            {
                try
                {
                    if (!fi.isGroupByName)
                    {
                        if( !IsWifi )
                            other.Add(fi);

                        continue;
                    }
                    // A name without an underscore throws on nameParts[1]; the error is logged and
                    // that file ends up in neither list.
                    String[] nameParts = fi.fileName.Split('_');

                    V2Scene scene = null;

                    // The last character is cut before keying, so parts such as 0012HDR1 and
                    // 0012HDR2 both land in the scene keyed 0012HDR, and each file goes to
                    // setPath.
                    if (nameParts[1].Contains("HDR"))
                    {
                        nameParts[1] = nameParts[1].Substring(0, nameParts[1].Length - 1);
                        if (!tempDic.ContainsKey(nameParts[1]))
                        {

                            scene = new V2Scene();
                            scene.index = (tempCount);
                            scene.mac = getMacByFileName(nameParts[0], mac);
                            scene.Model = IsWifi ? V2Scene.SceneModel.WIFI : V2Scene.SceneModel.NOWIFI;
                            scene.creatDateTime = fi.creatTime;
                            scene.setPath(fi.diskIP, fi.path);
                            tempCount++;

                            tempDic.Add(nameParts[1], scene);
                        }
                        else
                        {
                            tempDic[nameParts[1]].setPath(fi.diskIP, fi.path);
                        }
                    }
                    else if (nameParts[1].Contains("AA"))
                    {
                        // The key is the part up to and including AA, and what follows is parsed
                        // as a number. For example, 0005AA1 gives key 0005AA and number 1 and goes
                        // to setPath, while 0005AA2 gives number 2 and goes to addVideo in the
                        // same scene.
                        string key = nameParts[1].Substring(0, (nameParts[1].IndexOf("AA") + 2));
                        string rest = "";
                        int number = 0;
                        try
                        {
                            rest = nameParts[1].Replace(key, "");
                            number = Int32.Parse(rest);
                        }
                        catch
                        {
                            // A failed parse also leaves number at 0, so the check below picks the
                            // whole part as the key as well.
                            key = nameParts[1];
                        }
                        // With number 0 the file is keyed on its full part and later goes to
                        // addVideo.
                        if (number == 0) key = nameParts[1];

                        nameParts[1] = nameParts[1].Substring(0, nameParts[1].Length - 1);

                        if (!tempDic.ContainsKey(key))
                        {

                            scene = new V2Scene();
                            scene.index = tempCount;
                            scene.mac = getMacByFileName(nameParts[0], mac);
                            scene.Model = IsWifi ? V2Scene.SceneModel.WIFI : V2Scene.SceneModel.NOWIFI;
                            scene.creatDateTime = fi.creatTime;
                            if (number == 1)
                            {
                                scene.setPath(fi.diskIP, fi.path);
                            }
                            else
                            {
                                scene.addVideo(fi.diskIP, fi.path);
                            }

                            tempCount++;

                            tempDic.Add(key, scene);
                        }
                        else
                        {
                            if (number == 1)
                            {
                                tempDic[key].setPath(fi.diskIP, fi.path);
                            }
                            else
                            {
                                tempDic[key].addVideo(fi.diskIP, fi.path);
                            }
                        }
                    }
                    else if (!tempDic.ContainsKey(nameParts[1]))
                    {


                        scene = new V2Scene();
                        scene.index = tempCount;
                        scene.mac = getMacByFileName(nameParts[0], mac);
                        scene.Model = IsWifi ? V2Scene.SceneModel.WIFI : V2Scene.SceneModel.NOWIFI;
                        scene.creatDateTime = fi.creatTime;
                        scene.setPath(fi.diskIP, fi.path);
                        tempCount++;

                        tempDic.Add(nameParts[1], scene);
                    }
                    else
                    {
                        tempDic[nameParts[1]].setPath(fi.diskIP, fi.path);
                    }
                }
                catch (Exception e)
                {

                    FileHelper.logE("GroupByName : " + fi.fileName + "\r\n" + e.Message + "\r\n\r\n");

                }

            }

            // Scenes are appended after any already in sceneList, and the final sort in scanResult
            // decides the order shown.
            foreach (KeyValuePair<String, V2Scene> kvp in tempDic)
            {
                sceneList.Add(kvp.Value);
            }

            fileList = other;
        }

        /// <summary>
        /// 获取本地已缓存日期
        /// </summary>
        /// <returns></returns>
        public void scanLocal()
        {
            // Each subfolder of the cached scene folder becomes a V2Scene built from its path, and
            // a folder whose V2Scene constructor throws is skipped without logging. sceneList is
            // not cleared first.
            DirectoryInfo dir = new DirectoryInfo(AppConfig.PHTH_APP_SCENE_V2);

            foreach (DirectoryInfo d in dir.GetDirectories())
            {
                try
                {
                    sceneList.Add(new V2Scene(d.FullName));
                }
                catch (Exception e)
                {
                }
            }

            sceneList = sceneList.OrderByDescending(m => m.creatDateTime).ToList();

        }

        /// <summary>
        /// 判断磁盘是否为V2相机磁盘.
        /// </summary>
        /// <param name="disk"></param>
        /// <returns></returns>
        public bool isV2Cam(string disk)
        {
            // A drive counts as a camera when FileHelper.empty is false for both its AMBA and
            // EVENT folders, or failing that for its AppConfig.MAC_2 file. Before that check, a
            // file under the AppConfig.MAC name is moved to AppConfig.MAC_2, so probing a drive
            // can write to it. Any exception is logged and the drive is treated as not a camera.
            try
            {
                // 兼容：把前代文件名转化为目前版本的文件名
                if (!FileHelper.empty(disk + ":\\" + AppConfig.MAC))
                {

                    FileHelper.cut(disk + ":\\" + AppConfig.MAC, disk + ":\\" + AppConfig.MAC_2);
                    FileHelper.del(disk + ":\\" + AppConfig.MAC);
                }

                if (!FileHelper.empty(disk + ":\\AMBA\\") && !FileHelper.empty(disk + ":\\EVENT\\"))
                {
                    return true;
                }

                if (FileHelper.empty(disk + ":\\" + AppConfig.MAC_2))
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                FileHelper.logE("isV2Cam : " + disk + " : " + disk + ":\\" + AppConfig.MAC + "\r\n" + disk + ":\\" + AppConfig.MAC_2 + "\r\n" + e.Message + "\r\n\r\n");
                return false;
            }

        }

        public string getMac(string disk)
        {
            // Returns the first 12 characters of the AppConfig.MAC_2 file. When FileHelper.empty
            // reports that file empty the result is null, and shorter content throws inside the
            // try, is logged, and also gives null.
            try
            {
                string path = disk + ":\\" + AppConfig.MAC_2;
                if (FileHelper.empty(path))
                {
                    return null;
                }

                string line = FileHelper.fileGetContent(path);

                return line.Substring(0, 12);
            }
            catch
            {
                FileHelper.logE("getMac : " + disk + " : " + disk + ":\\" + AppConfig.MAC_2 + "\r\n\r\n");
                return null;
            }

        }

        /// <summary>
        /// 获取磁盘IP,用于连接WIFI相机.
        /// </summary>
        /// <param name="disk"></param>
        /// <returns></returns>
        private int getDiskIP(string disk)
        {
            // Maps the marker AppConfig.SPLITV2 followed by 2, 3, 4 or 5 to camera index 0–3, the
            // same indices GetWifiDisk gives its four hosts in order. The checks run in that
            // order, so the first match wins, and content with none of the markers also gives 0.
            // The read has no try, so a read failure reaches the caller.
            string line = FileHelper.fileGetContent(disk + ":\\" + AppConfig.MAC_2);

            if ( line.Contains(AppConfig.SPLITV2 + "2"))
            {
                return 0;
            }
            else if ( line.Contains(AppConfig.SPLITV2 + "3"))
            {
                return 1;
            }
            else if (line.Contains(AppConfig.SPLITV2 + "4"))
            {
                return 2;
            }
            else if (line.Contains(AppConfig.SPLITV2 + "5"))
            {
                return 3;
            }

            return 0;

        }


        public Boolean cheakIsAlready()
        {
            // Returns true only when exactly four drives are listed.
            if (diskList.Count != 4)
            {
                return false;
            }

            return true;
        }




        /// <summary>
        /// 通过WIFI获取相机文件列表,任一相机请求失败直接判定失败
        /// </summary>
        /// <returns></returns>
        private bool GetWifiDisk( String MiddlePath )
        {
            // Fetches the listing of the same folder from each of four cameras, and if any listing
            // comes back empty returns false with diskList and diskIP left empty. On success,
            // diskList holds the four base URLs, diskIP holds 0–3, and files are added to
            // fileList. Any exception clears all lists and returns false.
            try
            {
                diskList.Clear();
                diskIP.Clear();

                string[] urls = new string[4];
                urls[0] = "http://192.168.16.2/SD/"+ MiddlePath + "/";
                urls[1] = "http://192.168.16.3/SD/" + MiddlePath + "/";
                urls[2] = "http://192.168.16.4/SD/" + MiddlePath + "/";
                urls[3] = "http://192.168.16.5/SD/" + MiddlePath + "/";

                string[] listings = new string[4];
                for (int i = 0; i < 4; i++)
                {
                    listings[i] = getWebresourceFile(urls[i]);

                    if (string.IsNullOrEmpty(listings[i]))
                    { 
                        return false; 
                    }
                }

                diskList.Add("http://192.168.16.2");
                diskList.Add("http://192.168.16.3");
                diskList.Add("http://192.168.16.4");
                diskList.Add("http://192.168.16.5");

                diskIP.Add(0);
                diskIP.Add(1);
                diskIP.Add(2);
                diskIP.Add(3);

                for (int i = 0; i < 4; i++)
                {

                    //<a href="http://192.168.16.2/SD/AMBA/180102/">180102</a>
                    string pattern = "(?<=href=\")[^?].+(?=\")";

                    // The pattern takes each href value whose first character is not ?; every such
                    // link on the top listing is treated as a folder.
                    Regex hrefRegex = new Regex(pattern);
                    List<string> folders = new List<string>();
                    foreach (Match m in hrefRegex.Matches(listings[i]))
                    {
                        folders.Add(m.Value);
                    }

                    // fileTime starts at the current time and carries over between folders.
                    DateTime fileTime = DateTime.Now;
                    foreach ( String sub in  folders.OrderByDescending(m => m) )
                    {

                        String folderListing = getWebresourceFile(urls[i]+sub);

                        List<string> fileNames = new List<string>();

                        try
                        {
                            // The first six characters of the folder name are read as yyMMdd at
                            // 23:59, so a name starting 180102 gives 2018-01-02 23:59. A shorter
                            // name, or one that is not a valid date, leaves fileTime at its
                            // previous value.
                            fileTime = Convert.ToDateTime("20" + sub[0] + sub[1] + "-" + sub[2] + sub[3] + "-" + sub[4] + sub[5] + " 23:59");
                        }
                        catch
                        { }
                        
                        foreach (Match m in hrefRegex.Matches(folderListing))
                        {
                            fileNames.Add(m.Value);
                        }

                        foreach (String fileName in fileNames.OrderByDescending(m => m))
                        {

                            // Files are walked in descending name order, and each one, media or
                            // not, takes a time one minute earlier than the last. In 180102 the
                            // first listed file gets 23:58 and the next 23:57; this is the time
                            // passed to V2FileInfo.
                            fileTime = fileTime.AddMinutes( -1);


                            string p = urls[i] + sub + fileName;
                            if (p.EndsWith(".jpg", true, CultureInfo.CurrentCulture))
                            {
                                fileList.Add(new V2FileInfo(diskIP[i], p, fileTime));
                            }
                            else if (p.EndsWith(".mp4", true, CultureInfo.CurrentCulture))
                            {
                                // Unlike the local walk, this check ignores case and skips any
                                // video without an underscore.
                                String[] arrayName = fileName.Split('_');
                                if (arrayName.Length > 1)
                                {
                                    if (!arrayName[1].Contains("AB"))
                                        fileList.Add(new V2FileInfo(diskIP[i], p, fileTime));
                                }
                            }
                        }
                    }
                }

                IsWifi = true;

                return true;
            }
            catch (Exception e)
            {
                clean();
                return false;
            }
        }


        private string getWebresourceFile(string url)
        {
            // Reads the whole response body as text in Encoding.Default. Any failure, including a
            // timeout or an HTTP error status, returns an empty string, which GetWifiDisk treats
            // as a failed camera for its top-level listing.
            try
            {
                WebRequest wr = WebRequest.Create(url);

                wr.Timeout = 1000;//请求超时为1000毫秒1秒钟

                HttpWebResponse rsp = (HttpWebResponse)wr.GetResponse();

                Stream sm = rsp.GetResponseStream();

                StreamReader sr = new StreamReader(sm, Encoding.Default);

                string s = sr.ReadToEnd();

                rsp.Close();
                sr.Close();

                return s;
            }
            catch (Exception e)
            {

                return String.Empty;
            }
        }
    }

    
}
