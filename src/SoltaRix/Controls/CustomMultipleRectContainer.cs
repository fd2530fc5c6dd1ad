/*
 * Keeps this Canvas's children in step with a bound collection of CustomRectModel items, making
 * one CustomRectControl per item with that item as its DataContext. When RectList is replaced, the
 * property callback moves the CollectionChanged subscription from the old collection to the new
 * one and rebuilds the controls. After that, any add, remove, move or reset in the collection runs
 * the same full rebuild. Only CustomRectControl children are ever removed, so other elements
 * placed on the canvas stay.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using SoltaRix.Models;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 复合选区自定义容器类
    /// </summary>
    public class CustomMultipleRectContainer : Canvas
    {
        /// <summary>
        /// 绑定数据源
        /// </summary>
        public static readonly DependencyProperty RectListProperty =
            DependencyProperty.Register("RectList", typeof(ObservableCollection<CustomRectModel>)
            , typeof(CustomMultipleRectContainer), new PropertyMetadata(new ObservableCollection<CustomRectModel>(),
            new PropertyChangedCallback(RectListChanged)));
        public ObservableCollection<CustomRectModel> RectList
        {
            get { return (ObservableCollection<CustomRectModel>)this.GetValue(RectListProperty); }
            set { this.SetValue(RectListProperty, value); }
        }

        /// <summary>
        /// 数据源改变事件
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void RectListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is registered only for this class, so d is expected to be a
            // CustomMultipleRectContainer.
            CustomMultipleRectContainer sender = d as CustomMultipleRectContainer;
            // The old collection is unhooked first, so edits to a collection that is no longer
            // bound no longer rebuild this canvas.
            var oldList = e.OldValue as ObservableCollection<CustomRectModel>;
            if (oldList != null)
                oldList.CollectionChanged -= sender.RectList_CollectionChanged;
            var newList = e.NewValue as ObservableCollection<CustomRectModel>;
            if (newList != null)
                newList.CollectionChanged += sender.RectList_CollectionChanged;
            // Rebuild from scratch: all existing rectangle controls go before one is created for
            // each item now in RectList.
            sender.RemoveRectControls();
            // RectList now returns the new value, so this loop walks the collection that was just
            // subscribed.
            foreach (var item in sender.RectList)
            {
                CustomRectControl rect = new CustomRectControl();
                rect.DataContext = item;
                sender.Children.Add(rect);
            }
        }

        /// <summary>
        /// The change details in args are ignored and every rectangle control is recreated. For
        /// example, adding one item to a list of 3 removes 3 controls and creates 4.
        /// </summary>
        private void RectList_CollectionChanged(object s, NotifyCollectionChangedEventArgs args)
        {
            RemoveRectControls();
            foreach (var item in RectList)
            {
                CustomRectControl rect = new CustomRectControl();
                rect.DataContext = item;
                Children.Add(rect);
            }
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not shift the indices still to be visited. For example,
        /// with children [rect, other, rect], index 2 and then index 0 are removed, leaving
        /// [other].
        /// </summary>
        private void RemoveRectControls()
        {
            for (int i = Children.Count - 1; i >= 0; i--)
            {
                if (Children[i] is CustomRectControl)
                    Children.RemoveAt(i);
            }
        }
    }
}
