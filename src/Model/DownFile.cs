using System;

namespace calvaLio.Model
{
    /// <summary>
    /// One download entry. step, speed and TotalSize are kept as text, while CurrentSize holds a
    /// byte count.
    /// </summary>
    public class DownFile
    {
        public Quanjing quanjing { get; set; }

        public CSFunction.Download dl { get; set; }

        /// <summary>
        /// 全景id
        /// </summary>
        public string sid { get; set; }

        /// <summary>
        /// 全景名
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// 进度
        /// </summary>
        public string step { get; set; }
        /// <summary>
        /// 速度
        /// </summary>
        public string speed { get; set; }

        /// <summary>
        /// 大小
        /// </summary>
        public string TotalSize { get; set; }

        /// <summary>
        /// 字节大小
        /// </summary>
        public Int64 CurrentSize { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string status { get; set; }
    }
}
