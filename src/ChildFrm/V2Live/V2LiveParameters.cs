/*
 * Holds live streaming settings as strings and stores them as keys of the [live] section in
 * LiveSetting.ini under AppConfig.PHTH_APP_DATA. An instance either loads every key with
 * GetAllParametersFromLocalFile or fills defaults with SetDefaultParameters, then writes all keys
 * back with SaveToLocalFile. The static getters read single keys straight from the file. Reads go
 * through INITool and writes through V2iniFileOperation, both on the same file and section.
 */
using System.IO;
using calvaLio.VR;
using calvaLio.Tools;

namespace calvaLio.ChildFrm.V2Live
{
    /// <summary>
    /// 直播参数，保存在用户数据目录的 LiveSetting.ini [live]
    /// </summary>
    public class V2LiveParameters
    {
        public string aduio_format;
        public string aduio_samplesrate;
        public string aduio_bitrate;
        /// <summary>
        /// 宽*高，如 3840*1920
        /// </summary>
        public string resolution;
        public string frame_rate;
        public string bit_rate;
        /// <summary>
        /// "true" 时使用自定义推流地址
        /// </summary>
        public string user_streamer_check;
        public string stream_address;
        public string stream_keygen;

        private const string Section = "live";

        private static string LocalFile
        {
            get { return AppConfig.PHTH_APP_DATA + "LiveSetting.ini"; }
        }

        /// <summary>
        /// 从本地文件读取参数，文件不存在时返回 false
        /// </summary>
        public bool GetAllParametersFromLocalFile()
        {
            // Only the presence of the file is checked; a key missing from an existing file reads
            // with the empty fallback, not its default value.
            if (!File.Exists(LocalFile))
                return false;
            aduio_format = Read("aduio_format");
            aduio_samplesrate = Read("aduio_samplesrate");
            aduio_bitrate = Read("aduio_bitrate");
            resolution = Read("resolution");
            frame_rate = Read("frame_rate");
            bit_rate = Read("bit_rate");
            user_streamer_check = Read("user_streamer_check");
            stream_address = Read("stream_address");
            stream_keygen = Read("stream_keygen");
            return true;
        }

        public void SetDefaultParameters()
        {
            // Defaults: aac audio at 44100 with aduio_bitrate 128, and video at 3840*1920, 30
            // frames and 8000 kbps. user_streamer_check is "false" and the stream address and key
            // are empty.
            aduio_format = "aac";
            aduio_samplesrate = "44100";
            aduio_bitrate = "128";
            resolution = "3840*1920";
            frame_rate = "30";
            bit_rate = "8000";
            user_streamer_check = "false";
            stream_address = "";
            stream_keygen = "";
        }

        /// <summary>
        /// Fields are written as they stand, so fill them first with one of the two methods above.
        /// </summary>
        public void SaveToLocalFile()
        {
            Write("aduio_format", aduio_format);
            Write("aduio_samplesrate", aduio_samplesrate);
            Write("aduio_bitrate", aduio_bitrate);
            Write("resolution", resolution);
            Write("frame_rate", frame_rate);
            Write("bit_rate", bit_rate);
            Write("user_streamer_check", user_streamer_check);
            Write("stream_address", stream_address);
            Write("stream_keygen", stream_keygen);
        }

        /// <summary>
        /// 码率(kbps)
        /// </summary>
        public static string GetBitRate()
        {
            // These static getters read the file on every call rather than a loaded instance,
            // passing an empty string as the fallback value.
            return Read("bit_rate");
        }

        public static string GetFrameRate()
        {
            return Read("frame_rate");
        }

        public static string GetResolution()
        {
            return Read("resolution");
        }

        /// <summary>
        /// 直播录制目录（setting.ini 的 save_path）
        /// </summary>
        public static string GetLocalPathSave()
        {
            // The folder is created if it is missing before the path is returned.
            string path = AppConfig.PHTH_APP_DATA + AppConfig.PHTH_LOCAL_LIVE_SAVE;
            Directory.CreateDirectory(path);
            return path;
        }

        private static string Read(string key)
        {
            return INITool.ReadIniData(LocalFile, Section, key, "");
        }

        private static void Write(string key, string value)
        {
            V2iniFileOperation.INIWriteValue(LocalFile, Section, key, value);
        }
    }
}
