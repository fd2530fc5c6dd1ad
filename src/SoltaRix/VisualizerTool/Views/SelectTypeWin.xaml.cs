/*
 * Creates the window and sets its DataContext to a new SelectTypeViewModel, passing this window
 * in.
 */
using SoltaRix.VisualizerTool.ViewModels;
using System.Windows;

namespace SoltaRix.VisualizerTool.Views
{
    /// <summary>
    /// SelectTypeWin.xaml 的交互逻辑
    /// </summary>
    public partial class SelectTypeWin
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public SelectTypeWin()
        {
            this.InitializeComponent();
            this.DataContext = new SelectTypeViewModel(this);
        }

    }
}
