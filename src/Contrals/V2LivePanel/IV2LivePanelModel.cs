/*
 * Model for the live panel that holds the connection status, info and hint text.
 */
using log4net;
using calvaLio.ChildFrm.V2Live;
using System.Windows.Forms;

namespace calvaLio.Contrals.V2LivePanel
{
    public interface IV2LivePanelModel
    {
        string ConnectStatus { get; set; }
        string ConnectInfo { get; set; }
        string ConnectHint { get; set; }
    }
}
