/*
 * Reports network state: the upload rate as a double, and the download rate and active adapters as
 * strings.
 */
namespace calvaLio.ChildFrm.V2Live
{
    public interface IV2NetworkStatus
    {
        double getUploadRate();
        string getDownloadRate();
        string getActiveAdapters();
    }
}
