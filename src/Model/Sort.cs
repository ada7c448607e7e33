namespace calvaLio.Model
{
    /// <summary>
    /// Folder record. Its sortid is the same kind of id as Quanjing.sortid.
    /// </summary>
    public class Sort
    {
        /// <summary>
        /// 目录ID
        /// </summary>
        public string sortid { get; set; }
        /// <summary>
        /// 目录名称
        /// </summary>
        public string sname { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string userid { get; set; }
    }
    
}
