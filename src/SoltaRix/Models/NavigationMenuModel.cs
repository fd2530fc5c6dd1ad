/*
 * Option models for data binding: a base class holds a display name, a display key and an enabled
 * flag, and each setter stores the value and then raises a property-change notification named
 * after the property. Two subclasses add a navigation group type or a scale mode, and a static
 * factory builds the fixed list of scale options.
 */
using SoltaRix.Enums;
using MToolKit.MVVM.Framework;
using System.Collections.ObjectModel;

namespace SoltaRix.Models
{
    /// <summary>
    /// Setters raise the notification even when the value is unchanged, and the string they pass
    /// must match the property name, or bound views will not refresh.
    /// </summary>
    public class BaseOptionModel : ObservableObject
    {
        private string displayName = string.Empty;

        public string DisplayName
        {
            get { return displayName; }
            set
            {
                displayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }

        private string displayKey = string.Empty;

        public string DisplayKey
        {
            get { return displayKey; }
            set
            {
                displayKey = value;
                RaisePropertyChanged("DisplayKey");
            }
        }

        /// <summary>
        /// Starts true, so a new option is enabled unless a caller turns it off.
        /// </summary>
        private bool itemIsEnable = true;
        public bool ItemIsEnable
        {
            get { return itemIsEnable; }
            set
            {
                itemIsEnable = value;
                RaisePropertyChanged("ItemIsEnable");
            }
        }

    }

    /// <summary>
    /// 分组model
    /// </summary>
    public class NavigationGroupModel : BaseOptionModel
    {
        private NavigationGroupType groupType;

        public NavigationGroupType GroupType
        {
            get { return groupType; }
            set
            {
                groupType = value;
                RaisePropertyChanged("GroupType");
            }
        }

    }



    /// <summary>
    /// 缩放option
    /// </summary>
    public class ScaleOptionModel : BaseOptionModel
    {
        private ScaleEnum _scaleMode;

        public ScaleEnum ScaleMode
        {
            get { return _scaleMode; }
            set
            {
                _scaleMode = value;
                RaisePropertyChanged("ScaleMode");
            }
        }

        /// <summary>
        /// Builds a new collection on each call, holding four options in ascending order from 100%
        /// to 300%; DisplayKey stays empty and every option stays enabled.
        /// </summary>
        public static ObservableCollection<ScaleOptionModel> CreateScaleOptionModels()
        {
            ObservableCollection<ScaleOptionModel> scaleOptionModels = new ObservableCollection<ScaleOptionModel>();
            scaleOptionModels.Add(new ScaleOptionModel() { ScaleMode = ScaleEnum.ScaleOneHundred, DisplayName = "100%" });
            scaleOptionModels.Add(new ScaleOptionModel() { ScaleMode = ScaleEnum.ScaleFifteenHundred, DisplayName = "150%" });
            scaleOptionModels.Add(new ScaleOptionModel() { ScaleMode = ScaleEnum.ScaleTwoHundred, DisplayName = "200%" });
            scaleOptionModels.Add(new ScaleOptionModel() { ScaleMode = ScaleEnum.ScaleThreeHundred, DisplayName = "300%" });

            return scaleOptionModels;
        }
    }
}
