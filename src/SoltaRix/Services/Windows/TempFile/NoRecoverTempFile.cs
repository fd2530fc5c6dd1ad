/*
 * Implements the temp-file recovery contract as a no-op. Every check reports that no temp files
 * exist, and every read returns a new empty list or a default-constructed model. Every write,
 * delete and move returns success, or simply returns, without any file work. The only method with
 * an effect is DeleteTempDir, which ignores the collection it is given and asks PathHelper to
 * delete the temp path. No fields are held, so the methods may be called in any order and any
 * number of times.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SoltaRix.Enums;
using SoltaRix.Helpers;
using SoltaRix.Models.TempFile;
using SoltaRix.Services.Navigation;
using SoltaRix.ViewModels.NavigationBar;

namespace SoltaRix.Services.Windows.TempFile
{
    /// <summary>
    /// windows平台不需要恢复临时文件
    /// </summary>
    public class NoRecoverTempFile:IRecoverTempFile
    {
        #region --恢复临时文件操作--
        /// <summary>
        /// 判断是否有临时文件
        /// </summary>
        /// <param name="navigation">对应模式</param>
        /// <returns></returns>
        public bool IsHaveTempFiles(NavigationEnum navigation)
        {
            // Returns false for every navigation mode, so a caller that checks first finds nothing
            // to recover.
            return false;
        }
        /// <summary>
        /// 读取恢复多页模式文件
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public List<MultiPageModel> ReadMultiPageListFormDir(string dir)
        {
            // Returns a fresh empty list rather than null, so the caller can iterate or count the
            // result without a null check; dir is never read.
            return new List<MultiPageModel>();
        }

        /// <summary>
        /// 读取恢复合并模式文件
        /// </summary>
        /// <param name="dir">合并模式文件路径</param>
        /// <returns></returns>
        public List<MergePageModel> ReadMergePageListFormDir(string dir)
        {
            // Same as the multi-page reader: dir is ignored and an empty list comes back.
            return new List<MergePageModel>();
        }

        /// <summary>
        /// dir is ignored here as well, and the result is a new empty list.
        /// </summary>
        public List<BookPageModel> ReadBookBasePageFormFiles(string dir)
        {
            return new List<BookPageModel>();
        }

        /// <summary>
        /// 从文件中恢复多页模式文件对象
        /// </summary>
        /// <param name="jsonFilePath">多页模式JSON文件路径</param>
        /// <returns></returns>
        public MultiPageModel ReadMultiPageFormFiles(string jsonFilePath)
        {
            // Returns a default-constructed model instead of null; the JSON path is never opened,
            // so the object holds no restored data.
            return new MultiPageModel();
        }
        /// <summary>
        /// 从文件中恢复多合并模式文件对象
        /// </summary>
        /// <param name="jsonFilePath">合并模式JSON文件路径</param>
        /// <returns></returns>
        public MergePageModel ReadMergePageFormFiles(string jsonFilePath)
        {
            // No file is read; the caller gets a new, empty MergePageModel.
            return new MergePageModel();
        }

        public BookPageModel ReadBookPageFormFiles(string jsonFilePath)
        {
            // No file is read; the caller gets a new, empty BookPageModel.
            return new BookPageModel();
        }

        #endregion

        #region --多模式操作临时文件--
        /// <summary>
        /// 将模式BasePage全部信息写进临时文件夹中保存，bottomLeft,topLeft,width,height 理应保存起来
        /// （方便修改时重新加载）（bottomLeft,topLeft,width,height）
        /// </summary>
        /// <param name="basePage">模式类型BasePageModel</param>
        /// <returns>是否写入正确</returns>
        public bool WriteBasePageToFiles(BasePageModel basePage)
        {
            // Reports success without writing anything, so code that stops on a false result
            // carries on as normal.
            return true;
        }

        public bool WriteBookBasePageToFiles(BookPageModel bookPage)
        {
            // The book page is not stored anywhere, yet the call still reports success.
            return true;
        }
        /// <summary>
        /// 删除多模式临时文件
        /// </summary>
        /// <param name="multiPage">多模式对象（包含临时文件路径）</param>
        /// <param name="isNeedUpdateIndex">是否需要更新缩略图和jpg的下标</param>
        /// <returns></returns>
        public bool DeleteMultiTempFile(MultiPageModel multiPage, bool isNeedUpdateIndex)
        {
            // Returns true whatever isNeedUpdateIndex is, and no index renumbering takes place.
            return true;
        }
        /// <summary>
        /// 删除合并模式临时文件
        /// </summary>
        /// <param name="mergePage">合并模式对象（包含临时文件路径）</param>
        /// <returns></returns>
        public bool DeleteMegerTempFile(MergePageModel mergePage, string oldPath)
        {
            // Neither mergePage nor oldPath is used, and the result is always true.
            return true;
        }

        /// <summary>
        /// The body is empty: no page file is removed, and pageIndex is not checked against any
        /// range.
        /// </summary>
        public void DeleteBookPageTempFile(int pageIndex)
        {

        }

        /// <summary>
        /// Both pages are left exactly as they were passed in.
        /// </summary>
        public void MoveBookPage(BookPageModel upPage, BookPageModel downPage)
        {

        }
        /// <summary>
        /// 移动多页模式BasePageModel实体
        /// </summary>
        /// <param name="upMultiPage">向上移动的BasePageModel实体</param>
        /// <param name="downMultiPage">向下移动的BasePageModel实体</param>
        public void MoveBasePage(BasePageModel upMultiPage, BasePageModel downMultiPage)
        {
        }


        #endregion

        #region -- CameraPreviewView退出的操作 --

        /// <summary>
        /// 删除对应的临时文件夹（删除DB文件夹）
        /// windows平台每次删除固定文件夹
        /// </summary>
        /// <param name="navigationVmObc"></param>
        public void DeleteTempDir(ObservableCollection<BaseNavigationViewModel> navigationVmObc)
        {
            // The collection is not consulted, so the same fixed temp location is removed however
            // many view models are passed, including none.
            PathHelper.DeleteTemplePath();
        }

        #endregion

        public List<BookSinglePageModel> ReadCoverPageFormFiles(string dir)
        {
            // dir is ignored, and an empty list of cover pages is returned.
            return new List<BookSinglePageModel>();
        }

        /// <summary>
        /// The body is empty, so nothing under dir is touched.
        /// </summary>
        public void DeleteTempFileByDir(string dir)
        {

        }
    }
}
