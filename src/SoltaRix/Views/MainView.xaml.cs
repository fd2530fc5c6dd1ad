/*
 * Code-behind for MainView, which derives from Visualizer.VisualPreviewWin and only loads its
 * XAML.
 */
using System.Windows;


namespace SoltaRix.Views
{
    public partial class MainView : Visualizer.VisualPreviewWin
    {
        public MainView()
        {
            this.InitializeComponent();
        }

    }
}
