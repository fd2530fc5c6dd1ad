using System.Windows;


namespace SoltaRix.Views
{
    public partial class MainView : Window
    {
        public MainView()
        {
            this.InitializeComponent();
        }

    }
}
