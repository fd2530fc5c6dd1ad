/*
 * Grid subclass whose content comes entirely from its markup; the constructor only loads it.
 */
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    /// <summary>
    /// LeftMask.xaml 的交互逻辑
    /// </summary>
    public partial class LeftMask : Grid
    {
        public LeftMask()
        {
            InitializeComponent();
        }
    }
}
