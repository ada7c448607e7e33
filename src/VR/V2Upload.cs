using System.Windows.Forms;

namespace calvaLio.VR
{
    /// <summary>
    /// 上传全景到云端
    /// </summary>
    public static partial class V2Upload
    {
        /// <summary>
        /// 上传前检查：需在线登录，且账号未过期（付费功能）
        /// </summary>
        public static bool Check()
        {
            if (!Loginer.isOnLine)
            {
                MessageBox.Show("离线登录无法上传，请联网后重新登录。");
                return false;
            }
            if (!AppConfig.UnPay && AppConfig.isExpired)
            {
                MessageBox.Show("您的账号已过期，无法上传，请续费后使用。");
                return false;
            }
            return true;
        }
    }
}
