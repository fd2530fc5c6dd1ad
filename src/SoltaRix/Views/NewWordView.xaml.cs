/*
 * Code-behind for the new word view, which only loads its XAML layout.
 */
using System.Windows.Controls;
namespace SoltaRix.Views
{
    public partial class NewWordView : UserControl
    {
        public NewWordView()
        {
            InitializeComponent();
        }
    }
}
