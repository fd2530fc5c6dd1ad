using System.Windows;

namespace SoltaRix.Views
{

    public partial class FullScreenWindow : Window
    {
        public FullScreenWindow()
        {
            InitializeComponent();
        }

    }
}
