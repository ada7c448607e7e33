/*
 * Adds two V2 navigation buttons and keeps a single V2Frm. It is created on first show or after it
 * has been disposed; otherwise hideData resets it before showChild brings it back over the content
 * area.
 */
namespace calvaLio
{
    /// <summary>
    /// 主窗体中的V2相机：导航“V2相机”“我的全景”，V2相机窗体的显示与隐藏
    /// </summary>
    public partial class MainFrm
    {
        private ChildFrm.V2Frm v2Frm;

        partial void addV2Nav()
        {
            addNav("V2相机", (s, e) => showOrHideCameraV2Form(true));
            addNav("我的全景", (s, e) => showChild(new ChildFrm.V2MyPanoFrm()));
        }

        /// <summary>
        /// 显示V2相机窗体（再次显示时回到其首页），false时隐藏
        /// </summary>
        public void showOrHideCameraV2Form(bool isOpen)
        {
            if (!isOpen)
            {
                if (v2Frm != null) v2Frm.Hide();
                return;
            }
            if (v2Frm == null || v2Frm.IsDisposed) v2Frm = new ChildFrm.V2Frm();
            else v2Frm.hideData();
            showChild(v2Frm);
        }
    }
}
