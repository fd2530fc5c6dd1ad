/*
 * A Grid that loads its XAML markup and carries two plain auto-properties, which raise no change
 * notice and cannot be binding targets.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// ImageGrid.xaml 的交互逻辑
    /// </summary>
    public partial class ImageGrid : Grid
    {
        #region Property
        public ImageSource OrignalSource { get; set; }
        public double CurAngle { get; set; }
        #endregion


        #region Init
        public ImageGrid()
        {
            InitializeComponent();
        }
        #endregion
    }
}
