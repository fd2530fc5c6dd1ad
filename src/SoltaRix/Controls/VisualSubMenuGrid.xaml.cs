/*
 * Code-behind for a Grid subclass whose constructor only loads its XAML-defined content through
 * InitializeComponent and which adds no members of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using MToolkit.Log;


namespace SoltaRix.Controls
{
    /// <summary>
    /// VisualSubMenuGrid.xaml 的交互逻辑
    /// </summary>
    public partial class VisualSubMenuGrid : Grid
    {
        public VisualSubMenuGrid()
        {
            InitializeComponent();
        }
                
        
    }
}
