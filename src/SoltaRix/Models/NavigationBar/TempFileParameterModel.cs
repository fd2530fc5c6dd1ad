/*
 * Holds the view state of the temporary-file page: which panels and buttons are visible and what
 * they say, the page collections for the multi, merge and book modes with the page selected in
 * each, the select-all flags, progress counts and the NavigationParameterModel in force. It has no
 * logic of its own. Each setter stores its value and passes the property's name to
 * RaisePropertyChanged, and only the two merge-preview flags skip assignments that leave the value
 * unchanged. The collections start empty and the selected pages start null. NavigationParameter
 * also starts null and must be assigned before its members are read.
 */
using SoltaRix.Enums;
using SoltaRix.Models.Navigation;
using SoltaRix.Models.TempFile;
using MToolKit.MVVM.Framework;
using System.Collections.ObjectModel;
using System.Windows;

namespace SoltaRix.Models.NavigationBar
{
    public class TempFileParameterModel : ObservableObject
    {

        #region 全局变量


        /// <summary>
        /// ContactSheet，预览左侧图片，是否可见
        /// </summary>
        private bool mergePreviewLeftIsVisibility = true;

        /// <summary>
        /// ContactSheet，预览右侧图片，是否可见
        /// </summary>
        private bool mergePreviewRightIsVisibility = true;

        /// <summary>
        /// 预览左侧图片路径
        /// </summary>
        private string firstImagePath;

        /// <summary>
        /// 预览右侧图片路径
        /// </summary>
        private string lastImagePath;

        /// <summary>
        /// 不同类型模式下，设置参数的集合
        /// </summary>
        private NavigationParameterModel navigationParameter;

        /// <summary>
        /// 总界面界面的可见性
        /// </summary>
        private Visibility mainVisibility = Visibility.Collapsed;
        /// <summary>
        /// Normal模式下，正常文件列表可见性
        /// </summary>
        private Visibility normalMultiVisibility = Visibility.Hidden;

        /// <summary>
        /// Merge模式下，正常文件列表可见性
        /// </summary>
        private Visibility normalMergeVisibility = Visibility.Hidden;

        /// <summary>
        /// 清除按钮可见性
        /// </summary>
        private Visibility clearVisibility = Visibility.Collapsed;

        /// <summary>
        /// 插入按钮的文本
        /// </summary>
        private string insertButtonText = string.Empty;

        /// <summary>
        /// 插入按钮可见性
        /// </summary>
        private Visibility insertVisibility = Visibility.Collapsed;
        /// <summary>
        /// 新建导航页临时文件当前状态
        /// </summary>
        private TempFileStatusEnum tempFileStatus = TempFileStatusEnum.Normal;

        /// <summary>
        /// 新建导航页 清除功能按钮的文本
        /// </summary>
        private string clearButtonText = string.Empty;

        /// <summary>
        /// 临时Normal模式下，文件集合属性变量
        /// </summary>
        private ObservableCollection<MultiPageModel> multiFileCollection = new ObservableCollection<MultiPageModel>();

        /// <summary>
        /// 临时Contactsheet模式下，文件集合属性变量
        /// </summary>
        private ObservableCollection<MergePageModel> mergeFileCollection = new ObservableCollection<MergePageModel>();

        /// <summary>
        /// 临时的书实模式下，文件集合属性变量
        /// </summary>
        private ObservableCollection<BookPageModel> bookPageCollection = new ObservableCollection<BookPageModel>();

        /// <summary>
        /// 是否为横向
        /// </summary>
        private bool isHorizontal;

        /// <summary>
        /// Normal模式下当前选中的图片的变量
        /// </summary>
        private MultiPageModel multiCurrentFile;

        /// <summary>
        /// ContactSheet模式下，当前选中图片的变量
        /// </summary>
        private MergePageModel mergeCurrentFile;

        /// <summary>
        /// 当前选中的照片
        /// </summary>
        private BookPageModel currentBookPage;

        /// <summary>
        /// 大图预览界面可见性
        /// </summary>
        private Visibility previewVisibility = Visibility.Collapsed;

        /// <summary>
        /// 确认界面是否全选
        /// </summary>
        private bool selectAllCheck = false;

        /// <summary>
        /// 确认界面右侧全选部分可见性
        /// </summary>
        private Visibility selectAllCheckVisible = Visibility.Collapsed;

        /// <summary>
        /// 确认界面是否取消全选
        /// </summary>
        private bool unSelectAllCheck = false;

        /// <summary>
        /// 确认界面右侧取消全选部分可见性
        /// </summary>
        private Visibility unSelectAllCheckVisible = Visibility.Collapsed;

        /// <summary>
        /// 调整方向界面的可见性
        /// </summary>
        private Visibility adjustVisibility = Visibility.Collapsed;

        /// <summary>
        /// 是否正在处理文件
        /// </summary>
        private Visibility processVisibility;

        /// <summary>
        /// 正在处理文件总数
        /// </summary>
        private int processTotal;

        /// <summary>
        /// 正在处理文件的数量
        /// </summary>
        private int processValue;

        /// <summary>
        /// 插入按钮的使能状态
        /// </summary>
        private bool insertButtonIsEnabled = true;

        /// <summary>
        /// Starts false, so IsShowExportButton reports false until something sets it.
        /// </summary>
        private bool isShowExportButton = false;

        /// <summary>
        /// 导出按钮上显示的文本
        /// </summary>
        private string exportButtonText;

        /// <summary>
        /// ID证件是否开门
        /// </summary>
        private bool isScanIdCard;

        #endregion

        #region 属性

        /// <summary>
        /// ContactSheet，预览左侧图片，是否可见
        /// </summary>
        public bool MergePreviewLeftIsVisibility
        {
            // Starts true, as does the right-hand flag.
            get { return mergePreviewLeftIsVisibility; }
            set
            {
                // Returns without notifying when the value is unchanged, so assigning the same
                // bool again raises no event; most other setters here notify every time.
                if (mergePreviewLeftIsVisibility == value) return;

                mergePreviewLeftIsVisibility = value;
                RaisePropertyChanged("MergePreviewLeftIsVisibility");
            }
        }

        /// <summary>
        /// ContactSheet，预览右侧图片，是否可见
        /// </summary>
        public bool MergePreviewRightIsVisibility
        {
            get { return mergePreviewRightIsVisibility; }
            set
            {
                // The same early return as the left flag: an equal value raises no notification.
                if (mergePreviewRightIsVisibility == value) return;

                mergePreviewRightIsVisibility = value;
                RaisePropertyChanged("MergePreviewRightIsVisibility");
            }
        }

        /// <summary>
        /// 预览左侧图片路径
        /// </summary>
        public string FirstImagePath
        {
            // Starts null; the path is stored as given, with no check that the file exists.
            get { return firstImagePath; }
            set
            {
                firstImagePath = value;
                RaisePropertyChanged("FirstImagePath");
            }
        }

        /// <summary>
        /// 预览右侧图片路径
        /// </summary>
        public string LastImagePath
        {
            // Also starts null and is set separately from FirstImagePath; nothing here keeps the
            // two consistent.
            get { return lastImagePath; }
            set
            {
                lastImagePath = value;
                RaisePropertyChanged("LastImagePath");
            }
        }

        /// <summary>
        /// 总界面界面的可见性
        /// </summary>
        public Visibility MainVisibility
        {
            // Starts Collapsed, so it takes no layout space until it is set to Visible.
            get { return mainVisibility; }
            set
            {
                mainVisibility = value;
                RaisePropertyChanged("MainVisibility");
            }
        }
        /// <summary>
        /// Normal模式下，正常文件列表可见性
        /// </summary>
        public Visibility NormalMultiVisiBility
        {
            // Starts Hidden rather than Collapsed, and in WPF a Hidden element still keeps its
            // layout space; the notified name keeps the property's own spelling,
            // NormalMultiVisiBility.
            get { return normalMultiVisibility; }
            set
            {
                normalMultiVisibility = value;
                RaisePropertyChanged("NormalMultiVisiBility");
            }
        }


        /// <summary>
        /// Merge模式下，正常文件列表可见性
        /// </summary>
        public Visibility NoramlMergeVisibility
        {
            // Also starts Hidden; the notified name is NoramlMergeVisibility, matching the
            // property as it is spelled, not the field.
            get { return normalMergeVisibility; }
            set
            {
                normalMergeVisibility = value;
                RaisePropertyChanged("NoramlMergeVisibility");
            }
        }

        /// <summary>
        /// 不同类型模式下，设置参数的集合
        /// </summary>
        public NavigationParameterModel NavigationParameter
        {
            // Nothing here creates an instance, so it is null until assigned, and callers reading
            // its members must set it first.
            get { return navigationParameter; }
            set
            {
                navigationParameter = value;
                RaisePropertyChanged("NavigationParameter");
            }
        }

        /// <summary>
        /// 清除按钮可见性
        /// </summary>
        public Visibility ClearVisibility
        {
            // Starts Collapsed, like the insert button's visibility.
            get { return clearVisibility; }
            set
            {
                clearVisibility = value;
                RaisePropertyChanged("ClearVisibility");
            }
        }

        /// <summary>
        /// 插入按钮的文本
        /// </summary>
        public string InsertButtonText
        {
            // Starts as an empty string, as ClearButtonText does, whereas ExportButtonText starts
            // null.
            get { return insertButtonText; }
            set
            {
                insertButtonText = value;
                RaisePropertyChanged("InsertButtonText");
            }
        }

        /// <summary>
        /// 插入按钮可见性
        /// </summary>
        public Visibility InsertVisibility
        {
            get { return insertVisibility; }
            set
            {
                insertVisibility = value;
                RaisePropertyChanged("InsertVisibility");
            }
        }

        /// <summary>
        /// 新建导航页临时文件当前状态
        /// </summary>
        public TempFileStatusEnum TempFileStatus
        {
            // Starts at TempFileStatusEnum.Normal and can be set to any enum value with no
            // transition check.
            get { return tempFileStatus; }
            set
            {
                tempFileStatus = value;
                RaisePropertyChanged("TempFileStatus");
            }
        }

        /// <summary>
        /// 新建导航页 清除功能按钮的文本
        /// </summary>
        public string ClearButtonText
        {
            get { return clearButtonText; }
            set
            {
                clearButtonText = value;
                RaisePropertyChanged("ClearButtonText");
            }
        }

        /// <summary>
        /// Normal模式下，文件集合属性变量
        /// </summary>
        public ObservableCollection<MultiPageModel> MultiFileCollection
        {
            // Starts as an empty collection. Replacing it notifies for MultiFileCollection, while
            // items added to or removed from the current collection are reported by
            // ObservableCollection's own CollectionChanged event.
            get { return multiFileCollection; }
            set
            {
                multiFileCollection = value;
                RaisePropertyChanged("MultiFileCollection");
            }
        }

        /// <summary>
        /// ContactSheet模式下，文件集合属性变量
        /// </summary>
        public ObservableCollection<MergePageModel> MergeFileCollection
        {
            // Follows the same pattern as MultiFileCollection: empty at the start, then either
            // replaced through this setter or changed in place.
            get { return mergeFileCollection; }
            set
            {
                mergeFileCollection = value;
                RaisePropertyChanged("MergeFileCollection");
            }
        }

        /// <summary>
        /// 书本模式下，文件集合属性变量
        /// </summary>
        public ObservableCollection<BookPageModel> BookPageCollection
        {
            // The same pattern again, for book pages.
            get { return bookPageCollection; }
            set
            {
                bookPageCollection = value;
                RaisePropertyChanged("BookPageCollection");
            }
        }

        /// <summary>
        /// 是否为横向
        /// </summary>
        public bool IsHorizontal
        {
            // Starts false.
            get { return isHorizontal; }
            set
            {
                isHorizontal = value;
                RaisePropertyChanged("IsHorizontal");
            }
        }

        /// <summary>
        /// 证件扫描是否开门
        /// </summary>
        public bool IsScanIdCard
        {
            // Starts false and is independent of the other members here.
            get { return isScanIdCard; }
            set
            {
                isScanIdCard = value;
                RaisePropertyChanged("IsScanIdCard");
            }
        }

        /// <summary>
        /// Normal模式下，当前选中的图片的变量
        /// </summary>
        public MultiPageModel MultiCurrentFile
        {
            // Null until set; nothing here checks that the page belongs to MultiFileCollection or
            // clears it when that collection is replaced.
            get { return multiCurrentFile; }
            set
            {
                multiCurrentFile = value;
                RaisePropertyChanged("MultiCurrentFile");
            }
        }

        /// <summary>
        /// ContactSheet模式下，当前选中图片的变量
        /// </summary>
        public MergePageModel MergeCurrentFile
        {
            // Null until set, with the same lack of any link to MergeFileCollection.
            get { return mergeCurrentFile; }
            set
            {
                mergeCurrentFile = value;
                RaisePropertyChanged("MergeCurrentFile");
            }
        }

        /// <summary>
        /// 当前选中的图片的变量
        /// </summary>
        public BookPageModel CurrentBookPage
        {
            // Null until set, with no check that it is an item of BookPageCollection.
            get { return currentBookPage; }
            set
            {
                currentBookPage = value;
                RaisePropertyChanged("CurrentBookPage");
            }
        }

        /// <summary>
        /// 大图预览界面可见性
        /// </summary>
        public Visibility PreviewVisibility
        {
            // Starts Collapsed.
            get { return previewVisibility; }
            set
            {
                previewVisibility = value;
                RaisePropertyChanged("PreviewVisibility");
            }
        }

        /// <summary>
        /// 确认界面是否全选
        /// </summary>
        public bool SelectAllCheck
        {
            get { return selectAllCheck; }
            set
            {
                // SelectAllCheck and UnSelectAllCheck are separate flags; this class does not
                // clear one when the other is set, so both can be true at once.
                selectAllCheck = value;
                RaisePropertyChanged("SelectAllCheck");
            }
        }

        /// <summary>
        /// 确认界面右侧全选部分可见性
        /// </summary>
        public Visibility SelectAllCheckVisible
        {
            get { return selectAllCheckVisible; }
            set
            {
                // Starts Collapsed and is independent of the value of SelectAllCheck.
                selectAllCheckVisible = value;
                RaisePropertyChanged("SelectAllCheckVisible");
            }
        }

        /// <summary>
        /// 确认界面是否取消全选
        /// </summary>
        public bool UnSelectAllCheck
        {
            get { return unSelectAllCheck; }
            set
            {
                unSelectAllCheck = value;
                RaisePropertyChanged("UnSelectAllCheck");
            }
        }

        /// <summary>
        /// 确认界面右侧取消全选部分可见性
        /// </summary>
        public Visibility UnSelectAllCheckVisible
        {
            get { return unSelectAllCheckVisible; }
            set
            {
                // Starts Collapsed, as SelectAllCheckVisible does.
                unSelectAllCheckVisible = value;
                RaisePropertyChanged("UnSelectAllCheckVisible");
            }
        }

        /// <summary>
        /// 调整方向界面的可见性
        /// </summary>
        public Visibility AdjustVisibility
        {
            // Starts Collapsed.
            get { return adjustVisibility; }
            set
            {
                adjustVisibility = value;
                RaisePropertyChanged("AdjustVisibility");
            }
        }

        /// <summary>
        /// 是否正在处理文件
        /// </summary>
        public Visibility ProcessVisibility
        {
            // The field has no initialiser, so it starts at Visibility's default, Visible, unlike
            // the other visibility fields, which start Collapsed or Hidden.
            get { return processVisibility; }
            set
            {
                processVisibility = value;
                RaisePropertyChanged("ProcessVisibility");
            }
        }

        /// <summary>
        /// 正在处理文件总数
        /// </summary>
        public int ProcessTotal
        {
            get { return processTotal; }
            set
            {
                // ProcessTotal and ProcessValue both start at 0 and are stored as given. Nothing
                // keeps ProcessValue within 0..ProcessTotal, so any ratio computed from them must
                // handle a total of 0.
                processTotal = value;
                RaisePropertyChanged("ProcessTotal");
            }
        }

        /// <summary>
        /// 正在处理文件的数量
        /// </summary>
        public int ProcessValue
        {
            get { return processValue; }
            set
            {
                // Can be set above ProcessTotal or below 0 without any error.
                processValue = value;
                RaisePropertyChanged("ProcessValue");
            }
        }

        /// <summary>
        /// 插入按钮的使能状态
        /// </summary>
        public bool InsertButtonIsEnabled
        {
            get { return insertButtonIsEnabled; }
            set
            {
                // Starts true, unlike most flags in this class.
                insertButtonIsEnabled = value;
                RaisePropertyChanged("InsertButtonIsEnabled");
            }
        }
        /// <summary>
        /// 是否显示导出按钮
        /// </summary>
        public bool IsShowExportButton
        {
            get { return isShowExportButton; }
            set
            {
                isShowExportButton = value;
                RaisePropertyChanged("IsShowExportButton");
            }
        }

        /// <summary>
        /// 导出按钮上显示的文本
        /// </summary>
        public string ExportButtonText
        {
            get { return exportButtonText; }
            set
            {
                // Starts null, whereas InsertButtonText and ClearButtonText start as empty
                // strings.
                exportButtonText = value;
                RaisePropertyChanged("ExportButtonText");
            }
        }

        #endregion

    }
}
