/*
 * Partial WPF control whose code only loads its markup through InitializeComponent; no other
 * logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    /// <summary>
    /// RightMask.xaml 的交互逻辑
    /// </summary>
    public partial class RightMask 
    {
        public RightMask()
        {
            InitializeComponent();
        }
    }
}
