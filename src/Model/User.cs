namespace calvaLio.Model
{
    /// <summary>
    /// Login record. time is kept as text, and nothing here ties isAuto to isSave.
    /// </summary>
    public class User
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public string userid { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string username { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string password { get; set; }

        /// <summary>
        /// 最后登陆时间
        /// </summary>
        public string time { get; set; }

        /// <summary>
        /// 是否保存密码
        /// </summary>
        public bool isSave { get; set; }

        /// <summary>
        /// 是否自动登陆
        /// </summary>
        public bool isAuto { get; set; }
    }
}
