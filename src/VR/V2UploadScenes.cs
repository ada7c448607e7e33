using System.Linq;
using calvaLio.Model;

namespace calvaLio.VR
{
    public static partial class V2Upload
    {
        /// <summary>
        /// 上传已拼接的V2场景：拼接图交给上传窗口，在其项目列表中选择上传到的项目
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
            formUpload.refList();
        }
    }
}
