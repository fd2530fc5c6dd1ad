/*
 * Holds the visualizer model for the preview view and raises PropertyChanged whenever
 * CurVisualModel is assigned; its three base overrides are empty, so it creates no commands,
 * subscribes to no events and sets no initial state.
 */
using SoltaRix.Enums.VP;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Models.Visualizer;
using MToolKit.MVVM.Framework;

namespace SoltaRix.ViewModels.Visualizer
{
    public class VisualPreviewViewModel : BaseViewModel
    {
        /// <summary>
        /// 文档驱动实体
        /// </summary>
        private VisualizerModel curVisualModel;
        public VisualizerModel CurVisualModel
        {
            get { return curVisualModel; }
            set
            {
                curVisualModel = value;
                RaisePropertyChanged(nameof(CurVisualModel));
            }
        }
        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
        }

        protected override void RegisterLanguageHandle()
        {
        }       
    }
}
