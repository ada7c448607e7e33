/*
 * Holds the last connection status, detail and hint, so the presenter can repaint the view from
 * them.
 */
namespace calvaLio.Contrals.V2LivePanel
{
    /// <summary>
    /// 直播面板的连接状态
    /// </summary>
    public class V2LivePanelModel : IV2LivePanelModel
    {
        public string ConnectStatus { get; set; }
        public string ConnectInfo { get; set; }
        public string ConnectHint { get; set; }
    }
}
