/*
 * Code-behind for a folder view that turns the tooltips on its path label and its open-path and
 * switch-path buttons on or off. At load it applies a saved setting, and later it follows any
 * ToolTipsChangeEventArg published through the event aggregator.
 */
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Controls;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.Helpers;

namespace SoltaRix.Views
{
    /// <summary>
    /// FolderView.xaml 的交互逻辑
    /// </summary>
    public partial class FolderView : UserControl
    {
        public FolderView()
        {
            InitializeComponent();
        }
 
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribing here lets the view react to tooltip toggles published by other parts of
            // the program after it is loaded.
            EventAggregator<ToolTipsChangeEventArg>.Instance.Event += ToolTipsChanged;

             var isEnabled = LastSettingHelper.ReadValue<bool>("Key_NavigationTooltipsEnabled");
             // The handler is also called once directly, with the stored value and a null sender,
             // so the initial state matches the setting before any change is published.
             ToolTipsChanged(null, new ToolTipsChangeEventArg() { IsEnabled = isEnabled });
        }
        

        private void ToolTipsChanged(object arg1, ToolTipsChangeEventArg arg2)
        {
            // ToolTipService.SetIsEnabled(false) stops the tooltips from showing but leaves their
            // content in place.
            ToolTipService.SetIsEnabled(lbPath, arg2.IsEnabled);
            ToolTipService.SetIsEnabled(btnOpenPath, arg2.IsEnabled);
            ToolTipService.SetIsEnabled(btnSwitchPath, arg2.IsEnabled);
        }
    }

    
}
