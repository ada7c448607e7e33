/*
 * View contract for the live panel: it shows connection error text and a status hint, exposes four
 * camera picture boxes, and hides buttons or toggles an error icon.
 */
using log4net;
using calvaLio.ChildFrm.V2Live;
using System.Windows.Forms;

namespace calvaLio.Contrals.V2LivePanel
{
    public interface IV2LivePanelView
    {
        string ConnectErrorStatus { get; set; }
        string ConnectErrorInfo { get; set; }
        string ConnectStatusHint { get; set; }
        PictureBox CameraS1 { get; set; }
        PictureBox CameraS2 { get; set; }
        PictureBox CameraS3 { get; set; }
        PictureBox CameraS4 { get; set; }
        void HideButton();
        void ShowErrorIcon(bool flag);
        /// <summary>
        /// This property is write-only, so callers cannot read the presenter back through this
        /// interface.
        /// </summary>
        V2LivePanelPresenter Presenter { set; }
    }
}
