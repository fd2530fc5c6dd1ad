/*
 * Holds the UI state of one item in a folder preview list, adding a snapshot key, rename state,
 * selection and a busy flag to FileModel. Each setter stores its value and raises PropertyChanged
 * under the property's own name so bound views update. All setters except IsSelected skip both
 * steps when the new value equals the current one.
 */
using SoltaRix.Models.TempFile;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.FolderView
{
    public class FolderPreviewModel : FileModel
    {
        /// <summary>
        /// 当前所有快照其中的唯一key
        /// </summary>
        private string folderPreviewItemKey;

        /// <summary>
        /// 当前所有快照其中的唯一key
        /// </summary>
        public string FolderPreviewItemKey
        {
            get
            {
                return folderPreviewItemKey;
            }
            set
            {
                // Equal values return early, so assigning the same key again raises no
                // notification; string == compares by value, not by reference.
                if (folderPreviewItemKey == value)
                    return;
                folderPreviewItemKey = value;
                RaisePropertyChanged("FolderPreviewItemKey");
            }
        }

        /// <summary>
        /// 重命名，用于显示命名状态
        /// </summary>
        private bool isEditable;

        /// <summary>
        /// 重命名，用于显示命名状态
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return isEditable;
            }
            set
            {
                if (isEditable == value)
                    return;
                isEditable = value;
                RaisePropertyChanged("IsEditable");
            }
        }

        /// <summary>
        /// 是否选择
        /// </summary>
        private bool isSelected = false;

        /// <summary>
        /// 是否选择
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // There is no equality check here, so assigning the same value still raises
                // IsSelected and listeners see every write, not only changes.
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// 当前是否处于非活动状态 即当前占用资源不能进行编辑
        /// </summary>
        private bool isProcessing = false;

        /// <summary>
        /// 当前是否处于非活动状态 即当前占用资源不能进行编辑
        /// </summary>
        public bool IsProcessing
        {
            get
            {
                return isProcessing;
            }
            set
            {
                if (isProcessing == value)
                    return;
                // A view can bind to this flag to block editing while it is true; the setter only
                // stores it and notifies.
                isProcessing = value;
                RaisePropertyChanged("IsProcessing");
            }
        }

        /// <summary>
        /// 重命名时使用的保存当前图片新名字的属性
        /// </summary>
        private string newName;

        /// <summary>
        /// 重命名时使用的保存当前图片新名字的属性
        /// </summary>
        public string NewName
        {
            get
            {
                return newName;
            }
            set
            {
                if (newName == value)
                    return;
                // NewName keeps the pending name during a rename. This setter only stores and
                // notifies, so applying the name is left to the code that reads it.
                newName = value;
                RaisePropertyChanged("NewName");
            }
        }

    }
}
