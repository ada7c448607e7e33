/*
 * Its WPF content is a single fixed text block.
 */
using System.Windows.Controls;

namespace calvaLio.Contrals.WPF
{
    /// <summary>
    /// 我的作品列表（WPF）
    /// </summary>
    public class V2ProductionList : UserControl
    {
        public V2ProductionList()
        {
            Content = new TextBlock { Text = "我的作品" };
        }
    }
}
