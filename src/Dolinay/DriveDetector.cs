/*
 * Delegate signature for drive detector events, taking the sender and the event args.
 */
using log4net;
using System.Windows.Forms;

namespace Dolinay
{
    public delegate void DriveDetectorEventHandler(object sender, DriveDetectorEventArgs e);
}
