/*
 * Window with no code of its own beyond loading its markup in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    /// <summary>
    /// TuringPicWin.xaml 的交互逻辑
    /// </summary>
    public partial class TuringPicWin : Window
    {
        public TuringPicWin()
        {
            InitializeComponent();
        }
    }
}
