/*
 * Hosts a single placeholder text block as its WPF content.
 */
using System.Windows.Controls;

namespace calvaLio.Contrals.WPF
{
    /// <summary>
    /// 相机存储状态（WPF）：相机与相机备份中的场景数
    /// </summary>
    public class V2CameraDiskStatus : UserControl
    {
        public V2CameraDiskStatus()
        {
            Content = new TextBlock { Text = "相机存储" };
        }
    }
}
