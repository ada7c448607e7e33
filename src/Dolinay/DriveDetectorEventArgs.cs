using System;

namespace Dolinay
{
    /// <summary>
    /// 驱动器变化事件参数
    /// </summary>
    public class DriveDetectorEventArgs : EventArgs
    {
    }
}
