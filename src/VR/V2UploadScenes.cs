using System.Linq;
using calvaLio.Model;

namespace calvaLio.VR
{
    public static partial class V2Upload
    {
        /// <summary>
        /// 上传已拼接的V2场景：拼接图交给上传窗口，作为新全景上传
        /// </summary>
        public static void Upload(V2Scene[] scenes)
        {
            if (!Check()) return;
            FormUpload formUpload = new FormUpload(MainFrm.getInstance());
            formUpload.listForName = scenes.Select(s => s.fileName + ".jpg").ToArray();
            formUpload.listForPath = scenes.Select(s => s.getStitcherName()).ToArray();
            formUpload.Show();
            formUpload.nowIndex = 0;
            formUpload.refForm();
            formUpload.uploadClick("0", "0", false);
        }
    }
}
