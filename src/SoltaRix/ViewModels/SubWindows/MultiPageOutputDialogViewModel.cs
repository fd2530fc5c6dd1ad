    /*
     * View model for a dialog that asks how several pages should be output, offering an image PDF
     * or a searchable PDF. The language handler fills every label, rebuilds the format list and
     * selects its first entry. Save and cancel both close the Window passed as the command
     * parameter and publish a MultiPageDialogCloseEvent through EventAggregator. The two differ
     * only in IsSavedAction; the chosen format stays on CurrentOutputFormat.
     */
    using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using SoltaRix.EventHandlers;
using SoltaRix.Models.Navigation;
using MToolKit.MVVM.Framework;
using SoltaRix.Enums;
using System.Linq;

namespace SoltaRix.ViewModels.SubWindows
{
    /// <summary>
    /// 多界面输出界面
    /// </summary>
    public class MultiPageOutputDialogViewModel : BaseViewModel
    {
        #region Fields
        string tip;
        string outputText;
        string cancelText;
        string saveText;

        /// <summary>
        /// After RegisterLanguageHandle this points at the first item of ouputFormats; a bound
        /// selector may then replace it.
        /// </summary>
        OutputFormatOptionModel currentOutputFormat;
        ObservableCollection<OutputFormatOptionModel> ouputFormats;
        #endregion

        #region Proterty
        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// 保存命令
        /// </summary>
        public ICommand SaveCommand { get; set; }

        /// <summary>
        /// 提醒
        /// </summary>
        public string Tip
        {
            get { return tip; }
            set
            {
                tip = value;
                RaisePropertyChanged("Tip");
            }
        }

        /// <summary>
        /// 输出文本
        /// </summary>
        public string OutputText
        {
            get { return outputText; }
            set
            {
                outputText = value;
                RaisePropertyChanged("OutputText");
            }
        }

        /// <summary>
        /// 取消文本
        /// </summary>
        public string CancelText
        {
            get { return cancelText; }
            set
            {
                cancelText = value;
                RaisePropertyChanged("CancelText");
            }
        }

        /// <summary>
        /// 保存文本
        /// </summary>
        public string SaveText
        {
            get { return saveText; }
            set
            {
                saveText = value;
                RaisePropertyChanged("SaveText");
            }
        }

        /// <summary>
        /// 当前输出格式
        /// </summary>
        public OutputFormatOptionModel CurrentOutputFormat
        {
            get { return currentOutputFormat; }
            set
            {
                currentOutputFormat = value;
                RaisePropertyChanged("CurrentOutputFormat");
            }
        }

        /// <summary>
        /// 输出格式
        /// </summary>
        public ObservableCollection<OutputFormatOptionModel> OuputFormats
        {
            get { return ouputFormats; }
            set
            {
                ouputFormats = value;
                RaisePropertyChanged("OuputFormats");
            }
        }
        #endregion

        protected override void InitializedAttribute()
        {

        }

        protected override void InitializedCommand()
        {
            // Both commands take a plain object parameter, which CloseWindow expects to be the
            // dialog's Window.
            CancelCommand = new DelegateCommand<object>(CancelMethod);
            SaveCommand = new DelegateCommand<object>(SaveMethod);
        }

        protected override void RegisterLanguageHandle()
        {
            // Every text comes from LanguageHelper.CurrentPackage; a missing key throws
            // KeyNotFoundException.
            Title = LanguageHelper.CurrentPackage["Key_MultiPage_Title"];
            Tip = LanguageHelper.CurrentPackage["Key_MultiPage_Content"];
            OutputText = LanguageHelper.CurrentPackage["Key_OCRSettings_Output"];
            CancelText = LanguageHelper.CurrentPackage["Key_Common_Cancel"];
            SaveText = LanguageHelper.CurrentPackage["SAVEKEY"];

            // The list is recreated on every call. A language switch therefore replaces the
            // collection instance and resets the selection to the image PDF option, even if
            // another was picked.
            OuputFormats = new ObservableCollection<OutputFormatOptionModel>
            {
                 new OutputFormatOptionModel{ DisplayName=LanguageHelper.CurrentPackage["Key_OCRSettings_PDF_Image"], OutputFormatMode = OutputFormatEnum.PDF},
                 new OutputFormatOptionModel{ DisplayName=LanguageHelper.CurrentPackage["Key_OCRSettings_PDF_Searchable"], OutputFormatMode = OutputFormatEnum.PDF_Searchable},
            };
            // First() cannot throw here because the collection was just built with two items.
            CurrentOutputFormat = OuputFormats.First();

        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="obj"></param>
        void SaveMethod(object obj)
        {
            // true marks the close as a save in the published event.
            CloseWindow(obj, true);
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="obj"></param>
        void CancelMethod(object obj)
        {
            // false tells subscribers the dialog was dismissed without saving.
            CloseWindow(obj, false);
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="action"></param>
        void CloseWindow(object obj, bool action)
        {
            // as yields null for anything that is not a Window. In that case Close throws
            // NullReferenceException and no event is published.
            Window window = obj as Window;
            window.Close();

            // Published after Close with a null sender. IsSavedAction carries the choice; the
            // selected format is not part of the event.
            EventAggregator<MultiPageDialogCloseEvent>.Instance.Publish(null, new MultiPageDialogCloseEvent { IsSavedAction = action });
        }
    }
}
