/*
 * Builds and manages paths under a per-application folder in the system temp directory, and
 * chooses names for output files. Temp images are laid out as
 * root/navigation[/specPath]/folder/GUID.jpg, with src, process and display folders, plus a pages
 * folder in book mode. Output names join a prefix, a timestamp or zero-padded counter, an optional
 * PDF suffix and an extension, retrying until no file has that name. Counters live in static,
 * unsynchronized state: a per-folder number map, a list of pending numbered paths confirmed
 * through UpdateNumber, and a user-set FileNo. CreateTemplePath fills the map that
 * GetProcessDirByNavigationEnum reads, so it must run first for a navigation.
 */
using SoltaRix.Enums;
using SoltaRix.Enums.TempFileView;
using SoltaRix.Models.Services;
using SoltaRix.Services;
using MToolKit.Log;
using MToolKit.MVVM.Framework;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;

namespace SoltaRix.Helpers
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public static class PathHelper
    {
        /// <summary>
        /// Next sequence number per output folder, keyed by the folder string exactly as passed in;
        /// an entry starts at 1 on first use and is raised when a generated name already exists or
        /// when UpdateNumber confirms that a file was written.
        /// </summary>
        private static Dictionary<string, int> pathNumberDict = new Dictionary<string, int>();
        /// <summary>
        /// Numbered output paths handed out but not yet confirmed; UpdateNumber only advances a
        /// folder counter for a path still listed here.
        /// </summary>
        private static List<string> isUseList = new List<string>();
        /// <summary>
        /// Processed-image folder per navigation, filled only by CreateDirectoryByTempImageFileType
        /// for non-HotKey navigations; the first path recorded for a navigation is kept.
        /// </summary>
        private static Dictionary<NavigationEnum, string> prcDictionary = new Dictionary<NavigationEnum, string>();

        public static void CreateDictByNavigationPath(string navigationPath)
        {
            // An existing entry is left as is, so a repeat call does not reset a counter that has
            // already advanced.
            if (!string.IsNullOrEmpty(navigationPath) && !pathNumberDict.ContainsKey(navigationPath))
            {
                pathNumberDict.Add(navigationPath, 1);
            }
        }

        public static string GetProcessDirByNavigationEnum(NavigationEnum navigation)
        {
            // Yields an empty string until CreateTemplePath has run for this navigation; HotKey is
            // never recorded, so it always gets an empty string.
            if (prcDictionary.ContainsKey(navigation))
                return prcDictionary[navigation];
            return string.Empty;
        }

        /// <summary>
        /// 生成临时文件名
        /// </summary>
        public static string GenerateTempFileName(string ex = ".jpg")
        {
            // Only the GUID is upper-cased; ex is appended as given and must carry its own dot,
            // e.g. ".png" gives GUID.png.
            string fileName = Guid.NewGuid().ToString().ToUpper() + ex;
            // The software subfolder is not created here, unlike in GetTempFolderPath.
            string tempFile = Path.Combine(Path.GetTempPath(), GetSoftwareName(), fileName);

            return tempFile;
        }

        #region Create & Remove Temple Path

        /// <summary>
        /// 创建临时文件夹
        /// </summary>
        public static bool CreateTemplePath(NavigationEnum navigation)
        {
            try
            {
                // GetTempFolderPath creates the application root if it is missing.
                string strTempPath = GetTempFolderPath();
                strTempPath = Path.Combine(strTempPath, GetNavigationPathName(navigation, string.Empty));

                DirectoryInfo TempFolder = new DirectoryInfo(strTempPath);
                // DirectoryInfo.Create does nothing when the folder already exists, so repeated
                // calls do not fail.
                TempFolder.Create();
                // HotKey gets one subtree per HotKeyLastsetting key, named by the key without its
                // extension (key "Scan1.xml" gives HotKey/Scan1/src, process and display folders),
                // plus a fixed AI subtree.
                if (navigation == NavigationEnum.HotKey)
                {
                    var tempDic = LastSettingHelper.HotKeyLastsetting;
                    foreach (var item in tempDic)
                    {
                        var tmpPath = Path.Combine(strTempPath, Path.GetFileNameWithoutExtension(item.Key));
                        CreateDirectoryByTempImageFileType(navigation, tmpPath);
                    }

                    var aiPath = Path.Combine(strTempPath, "AI");
                    CreateDirectoryByTempImageFileType(navigation, aiPath);
                }
                else
                {
                    CreateDirectoryByTempImageFileType(navigation, strTempPath);
                }

                // Book mode also needs the pages folder that GetBookTempFilePath writes source
                // single pages into.
                if (navigation == NavigationEnum.Book)
                {
                    string strSingleBookPath = Path.Combine(strTempPath, GetTempImageFileTypePathName(TempImageFileTypeEnum.BookSinglePageType));
                    DirectoryInfo processFol = new DirectoryInfo(strSingleBookPath);
                    processFol.Create();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as false; folders created before the failure
                // stay on disk.
                LogHelper.LogError(ex.Message);
                return false;
            }
        }

        public static bool IsExistDir(NavigationEnum navigationEnum)
        {
            string strTempPath = GetTempFolderPath();
            // Looks at root/navigation/process, the layout used for non-HotKey navigations.
            strTempPath = Path.Combine(strTempPath, GetNavigationPathName(navigationEnum, string.Empty), GetTempImageFileTypePathName(TempImageFileTypeEnum.ProcessType));
            if (Directory.Exists(strTempPath))
            {
                var dir = new DirectoryInfo(strTempPath);
                // Only .txt files count, so a process folder that holds only images yields false.
                if (dir.GetFiles("*.txt").Any())
                    return true;
                return false;
            }
            return false;
        }
        private static void CreateDirectoryByTempImageFileType(NavigationEnum navigation, string path)
        {
            string strSrcImagePath = Path.Combine(path, GetTempImageFileTypePathName(TempImageFileTypeEnum.SrcType));
            DirectoryInfo srcFol = new DirectoryInfo(strSrcImagePath);
            srcFol.Create();
            string strImageAfterProcessPath = Path.Combine(path, GetTempImageFileTypePathName(TempImageFileTypeEnum.ProcessType));
            DirectoryInfo processFol = new DirectoryInfo(strImageAfterProcessPath);
            processFol.Create();
            
            // HotKey is skipped because it creates many subtrees, and no single process folder
            // would stand for it.
            if(navigation != NavigationEnum.HotKey && !prcDictionary.ContainsKey(navigation))
                prcDictionary.Add(navigation, strImageAfterProcessPath);

            string strDisplayImagePath = Path.Combine(path, GetTempImageFileTypePathName(TempImageFileTypeEnum.DisplayType));
            DirectoryInfo displayFol = new DirectoryInfo(strDisplayImagePath);
            displayFol.Create();
        }

        /// <summary>
        /// Deletes recursively; errors are logged and swallowed, so callers get no signal when the
        /// delete fails.
        /// </summary>
        public static void RemoveSpeicalDirectory(string directory)
        {
            try
            {
                if (Directory.Exists(directory))
                {
                    Directory.Delete(directory, true);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }
        /// <summary>
        /// 删除临时文件夹
        /// </summary>
        public static bool DeleteTemplePath()
        {
            try
            {
                string strTempPath = GetTempFolderPath();
                if (Directory.Exists(strTempPath))
                {
                    // Removes the whole application root with every navigation subtree; the next
                    // GetTempFolderPath call recreates it empty, while entries in prcDictionary
                    // are kept.
                    Directory.Delete(strTempPath, true);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                return false;
            }
        }

        public static void ClearFigTransTempDic()
        {
            try
            {
                string strTempPath = GetTempFolderPath();
                // The three folders are relative to the root; an exception on one skips the rest
                // and is only logged.
                var dir1 = Path.Combine(strTempPath, @"Visualizer\FigTrans\");
                var dir2 = Path.Combine(strTempPath, @"Visualizer\FigTransImage\");
                var dir3 = Path.Combine(strTempPath, @"Visualizer\TTSMP3\");
                if (Directory.Exists(dir1))
                {
                    Directory.Delete(dir1, true);
                }
                if (Directory.Exists(dir2))
                {
                    Directory.Delete(dir2, true);
                }
                if (Directory.Exists(dir3))
                {
                    Directory.Delete(dir3, true);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }
       
        /// <summary>
        /// 删除临时文件夹中的文件
        /// </summary>
        public static bool DeleteTempleFile()
        {
            try
            {
                string strTempPath = GetTempFolderPath();

                DirectoryInfo dir = new DirectoryInfo(strTempPath);
                // Only top-level entries of the root are examined: subfolders and their contents
                // survive, and .xml files at the root are kept.
                FileSystemInfo[] fileInfo = dir.GetFileSystemInfos();
                foreach (FileSystemInfo file in fileInfo)
                {
                    if (file is FileInfo)
                    {
                        if (file.Extension != ".xml")
                            File.Delete(file.FullName);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                return false;
            }
        }

        #endregion

        #region Create Temple Path

        private static string CreateTempleImagePath(string folderName, NavigationEnum navigation, string specPath)
        {
            string fileName = Guid.NewGuid().ToString().ToUpper() + ".jpg";
            // specPath adds a level under the navigation folder, e.g. Scan with "A" gives
            // root/Scan/A/src/GUID.jpg; none of these folders are created here.
            string strPath = Path.Combine(GetTempFolderPath(), GetNavigationPathName(navigation, specPath), folderName, fileName);
            return strPath;
        }

        public static string GetFileNameByFullPath(string strPath)
        {
            string pathName = Path.GetFileName(strPath);
            return pathName;
        }

        public static string GetDirByFullPath(string fullPath)
        {
            string path = Path.GetDirectoryName(fullPath);
            return path;
        }

        /// <summary>
        /// 生成原始图片临时文件全路径
        /// </summary>
        public static string CreateSrcTempleImageFilePath(NavigationEnum navigation, string specPath)
        {
            // The folder is not created, so CreateTemplePath must have built it before the file is
            // written.
            string path = CreateTempleImageFilePath(navigation, TempImageFileTypeEnum.SrcType, specPath);
            return path;
        }

        public static string CreateDisplayTempleImageFilePath(NavigationEnum navigation, string specPath)
        {
            string path = CreateTempleImageFilePath(navigation, TempImageFileTypeEnum.DisplayType, specPath);
            return path;
        }

        private static string CreateTempleImageFilePath(NavigationEnum navigation, TempImageFileTypeEnum filetype, string specPath)
        {
            string folderName = GetTempImageFileTypePathName(filetype);
            string path = CreateTempleImagePath(folderName, navigation, specPath);
            return path;
        }
        
        public static string CreateDstTempleImageFilePath(string strSrc)
        {
            // Goes up two levels from the source file: for root/Scan/src/img.jpg this is
            // root/Scan, so the result lands in the sibling process folder; because that path is
            // absolute, Path.Combine drops the temp root given before it.
            string strPath = Path.GetDirectoryName(Path.GetDirectoryName(strSrc));
            string folderName = GetTempImageFileTypePathName(TempImageFileTypeEnum.ProcessType);
            string fileName = "";
            if (strSrc != "")
            {
                // Keeps the source base name for tracing, e.g. img.jpg becomes img_GUID.jpg.
                fileName = Path.GetFileNameWithoutExtension(strSrc) + "_" + Guid.NewGuid().ToString().ToUpper();
            }
            else
            {
                fileName = Guid.NewGuid().ToString().ToUpper();
            }
            string unionName = fileName + ".jpg";
            string tempFile = Path.Combine(GetTempFolderPath(), strPath, folderName, unionName);
            return tempFile;
        }

        public static string CreateDstTemleFilePath(ServiceModel serviceModel)
        {
            var fileExtensionService = IocContainer.Resolve<IFileExtension>();
            // The result sits directly in the temp root as GUID.ext, using the default lower-case
            // GUID text.
            var fileName = fileExtensionService.GetExtensionNameFromType(serviceModel.OutputInfo.OutputFormat, false);

            return Path.Combine(GetTempFolderPath(), string.Format("{0}.{1}", Guid.NewGuid(), fileName));
        }

        /// <summary>
        /// 生成图像处理后临时文件全路径
        /// </summary>
        public static string CreateDstTempleImageFilePath(NavigationEnum navigation, string specPath)
        {
            string folderName = GetTempImageFileTypePathName(TempImageFileTypeEnum.ProcessType);
            string strPath = CreateTempleImagePath(folderName, navigation, specPath);
            // Unlike the src and display variants, this one creates the process folder when it is
            // missing.
            if (!Directory.Exists(Path.GetDirectoryName(strPath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(strPath));
            }
            return strPath;
        }

        public static string GetBookTempFilePath(string str, bool isLeft, bool isSrc, bool isShow)
        {

            // No GUID is added, so the same source name and side always map to the same path, and
            // a later call overwrites the earlier file.
            string fileName = Path.GetFileNameWithoutExtension(str);
            string sLeft = "_Left";
            if (!isLeft)
            {
                sLeft = "_Right";
            }

            // isShow wins and picks the display folder; otherwise isSrc picks pages and its
            // absence picks process. E.g. "p1.tif", right side, not src, not shown gives
            // root/Book/process/p1_Right.jpg.
            TempImageFileTypeEnum type = TempImageFileTypeEnum.BookSinglePageType;
            if (isShow)
            {
                type = TempImageFileTypeEnum.DisplayType;
            }
            else
            {
                if (!isSrc)
                {
                    type = TempImageFileTypeEnum.ProcessType;
                }
            }

            string folderName = GetTempImageFileTypePathName(type);
            fileName = fileName + sLeft + ".jpg";

            string tempFile = Path.Combine(GetTempFolderPath(), GetNavigationPathName(NavigationEnum.Book, string.Empty), folderName, fileName);
            return tempFile;
        }

        #endregion

        #region Create File Full Path For Output File

        public static string GetFinalFilePath(ServiceModel serviceModel, bool isByUser, bool isImageOrExcel = false)
        {
            // IsImage is reset first and set again only for image formats, so the flag always
            // reflects the latest call.
            serviceModel.IsImage = false;

            var format = serviceModel.OutputInfo.OutputFormat;

            switch (format)
            {
                case OutputFormatEnum.JPEG:
                case OutputFormatEnum.PNG:
                case OutputFormatEnum.BMP:
                case OutputFormatEnum.TIFF:
                case OutputFormatEnum.Transparent:
                    serviceModel.IsImage = true;
                    return CreateImageFileFullPath(serviceModel, isByUser);
            }

            // Non-image formats take their extension from the IFileExtension service resolved from
            // the container.
            var fileExtensionService = IocContainer.Resolve<IFileExtension>();
            var fileExtension = fileExtensionService.GetExtensionNameFromType(serviceModel.OutputInfo.OutputFormat, isImageOrExcel);

            return PathHelper.CreateFileFullPath(serviceModel, fileExtension, isByUser);
        }

        public static bool IsNeedOCRFormat(OutputFormatEnum value)
        {
            // True only for the two PDF kinds, Word, Text and Excel; all image formats return
            // false.
            if (value == OutputFormatEnum.PDF_Searchable ||
                value == OutputFormatEnum.PDF_Text ||
                value == OutputFormatEnum.Word ||
                value == OutputFormatEnum.Text ||
                value == OutputFormatEnum.Excel)
                return true;
            return false;
        }

        private static string CreateImageFileFullPath(ServiceModel serviceModel, bool isByUser)
        {
            // Transparent is written as png; other image formats use the lower-cased enum name,
            // e.g. JPEG gives "jpeg", TIFF gives "tiff".
            var fileExtension = serviceModel.OutputInfo.OutputFormat == OutputFormatEnum.Transparent ? "png" : serviceModel.OutputInfo.OutputFormat.ToString().ToLower();

            var filePath = CreateFileFullPath(serviceModel, fileExtension, isByUser);

            return filePath;
        }

        public static string CreateNewNameIsExistSameFileName(string filePath)
        {
            // Returns the path unchanged when no file exists or it has no folder part; otherwise
            // it tries name(1), name(2)... on the original base name, e.g. with a.pdf and a(1).pdf
            // present the result is a(2).pdf.
            int i = 1;
            string newFileName = filePath;
            if (!File.Exists(filePath)) return newFileName;
            string fileFolder = Path.GetDirectoryName(filePath);
            string justFileName = Path.GetFileNameWithoutExtension(filePath);

            if (string.IsNullOrEmpty(fileFolder)) return newFileName;
            var fileExtension = Path.GetExtension(filePath);
            while (File.Exists(newFileName))
            {
                var tempFileName = string.Format("{0}({1})", justFileName, i);
                newFileName = Path.Combine(fileFolder, tempFileName + fileExtension);
                i++;
            }

            return newFileName;
        }

        /// <summary>
        /// Loops until a candidate path does not exist. DateTime with MultiCroppingFileName gives
        /// that name plus "(1)", "(2)"... per try and drops the prefix; plain DateTime uses the
        /// current second, so a clash repeats until the clock reaches a free second; Number pads
        /// the counter to four digits, e.g. 7 gives "0007" while 12345 stays whole.
        /// </summary>
        public static string CreateFileFullPath(ServiceModel serviceModel, string fileEx, bool isByUser)
        {
            string fileName = string.Empty;
            string prefix = serviceModel.OutputInfo.Prefix;
            var nameFormat = serviceModel.OutputInfo.NameFormat;
            var index = 1;
            while (true)
            {
                switch (nameFormat)
                {
                    case NameFormatEnum.DateTime:
                        if (!string.IsNullOrEmpty(serviceModel.MultiCroppingFileName))
                        {
                            fileName = string.Format(serviceModel.MultiCroppingFileName + "{0}", GetExWhenMutilCropping(index));
                            index++;
                        }
                        else
                        {
                            fileName = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                        }
                        break;
                    case NameFormatEnum.Number:
                        fileName = string.Format("{0,4:D4}", GetIndex(serviceModel.CurrentNavigationFolderPath, isByUser));
                        break;
                    default:
                        fileName = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                        break;
                }

                var outputIsPdf = GetPdfNameSuffix(serviceModel.OutputInfo.OutputFormat);

                if (!string.IsNullOrEmpty(serviceModel.MultiCroppingFileName) && nameFormat == NameFormatEnum.DateTime)
                {
                    fileName = string.Format("{0}{1}.{2}", fileName, outputIsPdf, fileEx);
                }
                else
                {
                    fileName = string.Format("{0}{1}{2}.{3}", prefix, fileName, outputIsPdf, fileEx);
                }

                // Joined with a backslash rather than Path.Combine, so the folder string is used
                // exactly as stored.
                var filePath = string.Format("{0}\\{1}", serviceModel.CurrentNavigationFolderPath, fileName);
                // Numbered candidates are recorded so UpdateNumber can later advance the folder
                // counter for this exact path.
                if (nameFormat == NameFormatEnum.Number)
                    isUseList.Add(filePath);

                if (!File.Exists(filePath))
                {
                    return filePath;
                }

                // On a clash, user numbering advances FileNo, while folder numbering advances that
                // folder's counter, which GetIndex has already added.
                if (isByUser)
                {
                    // 1-表示按用户指定的文件开始编号
                    UpdateFileNo();
                }
                else if (nameFormat == NameFormatEnum.Number)
                {
                    pathNumberDict[serviceModel.CurrentNavigationFolderPath]++;
                }

                // The clashing candidate leaves the pending list so it can never advance the
                // counter later.
                if (isUseList.Contains(filePath))
                    isUseList.Remove(filePath);
            }
        }

        private static string GetExWhenMutilCropping(int index)
        {
            string result = string.Format("({0})", index);
            return result;
        }

        /// <summary>
        /// Same retry loop without multi-crop naming; names come from GetFileNameByNameFormatEnum,
        /// and both Number and BarCode advance the folder counter on a clash, e.g. prefix "Scan_",
        /// counter 7, PDF_Searchable, "pdf" gives Scan_0007_SCH.pdf.
        /// </summary>
        public static string CreateFileFullPath(string navigationPath,
            string prefix,
            NameFormatEnum nameFormat, OutputFormatEnum outputFormat, string fileEx, bool isByUser)
        {
            string fileName = string.Empty;

            string fileNamePre = string.Empty;

            while (true)
            {
                fileName = GetFileNameByNameFormatEnum(navigationPath, nameFormat, isByUser);
                fileNamePre = GetPdfNameSuffix(outputFormat);
                fileName = string.Format("{0}{1}{2}.{3}", prefix, fileName, fileNamePre, fileEx);
                string filePath = string.Format("{0}\\{1}", navigationPath, fileName);
                if (nameFormat == NameFormatEnum.Number)
                    isUseList.Add(filePath);

                if (!File.Exists(filePath))
                {
                    return filePath;
                }

                // For DateTime only the timestamp can change between tries, because its
                // three-digit counter is not advanced here.
                if (nameFormat == NameFormatEnum.Number || nameFormat == NameFormatEnum.BarCode)
                {
                    pathNumberDict[navigationPath]++;
                }

                if (isUseList.Contains(filePath))
                    isUseList.Remove(filePath);
            }
        }

        public static string GetFileNameByNameFormatEnum(string navigationPath, NameFormatEnum nameFormat, bool isByUser)
        {
            switch (nameFormat)
            {
                case NameFormatEnum.DateTime:
                    // Timestamp, underscore and the counter padded to three digits, e.g. counter 5
                    // ends in _005.
                    return string.Format(DateTime.Now.ToString("yyyyMMdd_HHmmss_") + "{0,3:D3}", GetIndex(navigationPath, isByUser));
                case NameFormatEnum.Number:
                case NameFormatEnum.BarCode:
                    return string.Format("{0,4:D4}", GetIndex(navigationPath, isByUser));
                default:
                    // Any other format yields an empty body, leaving only prefix, suffix and
                    // extension.
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only the two PDF variants get a suffix; every other format gets none.
        /// </summary>
        private static string GetPdfNameSuffix(OutputFormatEnum outputFormat)
        {
            switch (outputFormat)
            {
                case OutputFormatEnum.PDF_Searchable:
                    return "_SCH";
                case OutputFormatEnum.PDF_Text:
                    return "_TXT";
            }

            return string.Empty;
        }

        #endregion

        #region Get Temple Path

        public static string GetSoftwareName()
        {
            return App.SoftwareModel.Soft_Name;
        }

        /// <summary>
        /// Creates the root when it is missing, so every caller gets an existing folder.
        /// </summary>
        public static string GetTempFolderPath()
        {
            string tempPath = Path.GetTempPath();
            tempPath = Path.Combine(tempPath, GetSoftwareName());
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            return tempPath;
        }

        private static string GetNavigationPathName(NavigationEnum navigation, string specPath)
        {
            // A null or empty specPath gives just the navigation name.
            if (string.IsNullOrEmpty(specPath))
            {
                return navigation.ToString();
            }
            else
            {
                return Path.Combine(navigation.ToString(), specPath);
            }

        }

        private static string GetTempImageFileTypePathName(TempImageFileTypeEnum type)
        {
            // Unlisted values fall back to "src"; these strings must match the folder names
            // already on disk.
            string folderName = "src";
            switch (type)
            {
                case TempImageFileTypeEnum.SrcType:
                    folderName = "src";
                    break;
                case TempImageFileTypeEnum.ProcessType:
                    folderName = "process";
                    break;
                case TempImageFileTypeEnum.BookSinglePageType:
                    folderName = "pages";
                    break;
                case TempImageFileTypeEnum.DisplayType:
                    folderName = "dispaly";
                    break;
            }
            return folderName;
        }

        #endregion

        #region Save File Index

        /// <summary>
        /// User-chosen number used instead of the folder counters whenever isByUser is true.
        /// </summary>
        private static int FileNo { get; set; }

        public static void SetFileNo(string strNo)
        {
            // Convert.ToInt32 throws FormatException on non-numeric text and turns null into 0.
            FileNo = Convert.ToInt32(strNo);
        }

        public static void UpdateFileNo()
        {
            FileNo += 1;
        }

        public static string GetFileNoStr()
        {
            // Pads to four digits by length, e.g. 7 gives "0007", 42 gives "0042", and 12345 stays
            // as is.
            string filNO = FileNo.ToString();
            if (filNO.Count() == 1)
                return "000" + filNO;
            else if (filNO.Count() == 2)
                return "00" + filNO;
            else if (filNO.Count() == 3)
                return "0" + filNO;
            else
            {
                return filNO;
            }
        }

        /// <summary>
        /// User numbering returns FileNo without touching the map; otherwise a folder's counter
        /// starts at 1 on first use.
        /// </summary>
        private static int GetIndex(string path, bool isByUser)
        {
            if (isByUser)
            {
                return FileNo;
            }
            if (!pathNumberDict.ContainsKey(path))
                pathNumberDict.Add(path, 1);
            return pathNumberDict[path];
        }

        public static void UpdateNumber(string path)
        {
            // Meant for after the output file is written: the counter advances only if the path
            // was pending, its folder has a counter and the file now exists, and the folder string
            // must match the key exactly.
            if (!isUseList.Contains(path)) return;
            var directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory) && pathNumberDict.ContainsKey(directory))
            {
                if (File.Exists(path))
                    pathNumberDict[directory]++;
            }
            // A pending path is dropped even when nothing advanced, so a second call for it does
            // nothing.
            isUseList.Remove(path);
        }

        #endregion

        public static bool Valid(string name, int maxLength)
        {
            // A null or empty name counts as valid; otherwise a name over maxLength or containing
            // any of the nine listed characters is rejected, e.g. "a:b" fails.
            if (string.IsNullOrEmpty(name))
                return true;
            if (name.Length > maxLength)
                return false;
            var invalid = new[]{
                "\\","/",":","*","?","<",">","|","\""
            };

            return !invalid.Any(c => name.Contains(c));
        }

        private static void SortAsFileCreationTime(FileInfo[] arrFi)
        {
            // Sorts in place by creation time, oldest first.
            Array.Sort(arrFi, (x, y) => x.CreationTime.CompareTo(y.CreationTime));
        }

        public static string GetItemKey()
        {
            // A lower-case hyphenated GUID string, new on each call.
            return Guid.NewGuid().ToString();
        }
    }
}
