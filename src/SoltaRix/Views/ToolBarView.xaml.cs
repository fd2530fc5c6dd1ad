using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Views
{
    /// <summary>
    /// ToolBarView.xaml 的交互逻辑
    /// </summary>
    public partial class ToolBarView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ToolBarView()
        {
            // Builds the toolbar from XAML; add any setup after this call.
            InitializeComponent();
            
        }
    }
}
