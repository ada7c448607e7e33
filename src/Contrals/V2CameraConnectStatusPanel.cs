using System.Windows.Forms;

namespace calvaLio.Contrals
{
    /// <summary>
    /// 相机连接状态面板
    /// </summary>
    public class V2CameraConnectStatusPanel : UserControl
    {
    }
}
