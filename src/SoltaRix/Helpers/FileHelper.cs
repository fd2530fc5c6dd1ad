/*
 * Helpers for the desktop app's file handling: reading and writing text files, deleting and
 * copying files, reading image sizes, hashing files and strings with MD5, checking file names, and
 * picking free names. A static constructor fills a table of format icons from pack resources,
 * which the UI can read by output format. INI settings go through the Windows profile-string API,
 * Excel output goes through the IExcelService from ViewModelLocator, and folder permissions are
 * granted to the current user. Most methods are stateless; several catch and log their exceptions
 * instead of passing them on.
 */
using SoltaRix.Enums;
using SoltaRix.Models.Services;
using SoltaRix.Models.TempFile;
using SoltaRix.Services.Navigation;
using SoltaRix.ViewModels;
using MToolkit.Log;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
namespace SoltaRix.Helpers
{
    public class FileHelper
    {
        /// <summary>
        /// Windows INI-file API from kernel32, used only by ReadIniData and WriteIniData below;
        /// WritePrivateProfileString returns zero on failure.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern long GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// Maps each output format to its icon; several formats share one image, and a format not
        /// added in the static constructor has no entry, so the indexer throws KeyNotFoundException
        /// for it.
        /// </summary>
        public static Dictionary<OutputFormatEnum, BitmapImage> DicFileTypeIcon;
        static FileHelper()
        {
            DicFileTypeIcon = new Dictionary<OutputFormatEnum, BitmapImage>();
            if (DicFileTypeIcon.Count > 0) return;
            string relativeFile = "/ShopResource;component/Images/Schemes/";
            Uri uriTxt = new Uri(string.Format("pack://application:,,,{0}", relativeFile + "characterscheme.png"), UriKind.RelativeOrAbsolute);
            DicFileTypeIcon.Add(OutputFormatEnum.Text, new BitmapImage(uriTxt));

            Uri uriJPG = new Uri(string.Format("pack://application:,,,{0}", relativeFile + "jpg.png"), UriKind.RelativeOrAbsolute);
            DicFileTypeIcon.Add(OutputFormatEnum.JPG, new BitmapImage(uriJPG));

            Uri uriBMP = new Uri(string.Format("pack://application:,,,{0}", relativeFile + "Bmp.png"), UriKind.RelativeOrAbsolute);
            DicFileTypeIcon.Add(OutputFormatEnum.BMP, new BitmapImage(uriBMP));

            Uri uriPNG = new Uri(string.Format("pack://application:,,,{0}", relativeFile + "png.png"), UriKind.RelativeOrAbsolute);
            DicFileTypeIcon.Add(OutputFormatEnum.PNG, new BitmapImage(uriPNG));

            Uri uriWord = new Uri(string.Format("pack://application:,,,{0}", relativeFile + "word.png"), UriKind.RelativeOrAbsolute);
            DicFileTypeIcon.Add(OutputFormatEnum.Word, new BitmapImage(uriWord));
            // Epub_Text reuses the Word icon, as Excel_JPG reuses the Excel icon and all three PDF
            // variants share one icon below.
            DicFileTypeIcon.Add(OutputFormatEnum.Epub_Text, new BitmapImage(uriWord));

            Uri uriExcel = new Uri(string.Format("pack://application:,,,{0}", relativeFile + "excel.png"), UriKind.RelativeOrAbsolute);
            DicFileTypeIcon.Add(OutputFormatEnum.Excel, new BitmapImage(uriExcel));
            DicFileTypeIcon.Add(OutputFormatEnum.Excel_JPG, new BitmapImage(uriExcel));

            Uri uriPDF = new Uri(string.Format("pack://application:,,,{0}", relativeFile + "scanscheme.png"), UriKind.RelativeOrAbsolute);
            DicFileTypeIcon.Add(OutputFormatEnum.PDF, new BitmapImage(uriPDF));
            DicFileTypeIcon.Add(OutputFormatEnum.PDF_Searchable, new BitmapImage(uriPDF));
            DicFileTypeIcon.Add(OutputFormatEnum.PDF_Text, new BitmapImage(uriPDF));

            Uri uriTiff = new Uri(string.Format("pack://application:,,,{0}", relativeFile + "TIFF.png"), UriKind.RelativeOrAbsolute);
            DicFileTypeIcon.Add(OutputFormatEnum.TIF, new BitmapImage(uriTiff));

            Uri uriMp3 = new Uri(string.Format("pack://application:,,,{0}", relativeFile + "MP3.png"), UriKind.RelativeOrAbsolute);
            DicFileTypeIcon.Add(OutputFormatEnum.Mp3, new BitmapImage(uriMp3));

            Uri uriWav = new Uri(string.Format("pack://application:,,,{0}", relativeFile + "WMA.png"), UriKind.RelativeOrAbsolute);
            DicFileTypeIcon.Add(OutputFormatEnum.Wav, new BitmapImage(uriWav));

        }
        /// <summary>
        /// write 
        /// </summary>
        public static void WriteFile(string path, string content)
        {
            // FileMode.Create truncates an existing file, so the content replaces what was there;
            // Encoding.UTF8.GetBytes adds no byte-order mark.
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                byte[] data = Encoding.UTF8.GetBytes(content);
                fs.Write(data, 0, data.Length);
            }
        }
        public static string ReadFile(string path)
        {
            // OpenOrCreate means a missing path is created as an empty file and the method returns
            // an empty string.
            using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate))
            {
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, buffer.Length);
                return Encoding.UTF8.GetString(buffer);
            }
        }
        /// <summary>
        /// The caller owns the returned stream and must dispose it; FileShare.ReadWrite lets the
        /// file be opened even while another process has it open for writing.
        /// </summary>
        public static FileStream ReadFileOpen(string path)
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read,FileShare.ReadWrite);
            return fs;
        }

        public static void DeleteFile(string path)
        {
            try
            {
                // Null or empty paths and missing files are ignored, and delete errors are only
                // logged, so the caller never sees an exception.
                if (!string.IsNullOrEmpty(path))
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                } 
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }


        /// <summary>
        /// Only BMP, JPG, PNG, TIF and JBIG2 count as image output; every other format returns
        /// false.
        /// </summary>
        public static bool CheckIsImage(ServiceModel serviceModel)
        {
            OutputFormatEnum format = serviceModel.OutputInfo.OutputFormat;
            switch (format)
            {
                case OutputFormatEnum.BMP:
                case OutputFormatEnum.JPG:
                case OutputFormatEnum.PNG:
                case OutputFormatEnum.TIF:
                case OutputFormatEnum.JBIG2:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True only for the audio formats Wav and Mp3.
        /// </summary>
        public static bool CheckIsMultiOutputFormat(OutputFormatEnum outputFormat)
        {
            switch (outputFormat)
            {
                case OutputFormatEnum.Wav:
                case OutputFormatEnum.Mp3:
                    return true;
                default:
                    return false;
            }
        }
        public static void WriteContent(string path, string content)
        {
            try
            {
                // Writes only when the file already exists; a missing path is left alone with no
                // error, while write failures are rethrown.
                if (File.Exists(path))
                {
                    File.WriteAllText(path, content);
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Returns the image's pixel width and height, choosing the decoder by checking the path's
        /// extension against the list below.
        /// </summary>
        public static Size GetImageSize(string path)
        {
            Size s = new Size();
            List<string> formats = new List<string>() { "tif", "bmp" };
            string extension = Path.GetExtension(path);
            if (formats.Contains(extension))
            {
                var bitmap = new JpegBitmapDecoder(new Uri(path, UriKind.Absolute), BitmapCreateOptions.DelayCreation, BitmapCacheOption.Default);
                var frame = bitmap.Frames[0];
                s.Width = frame.PixelWidth;
                s.Height = frame.PixelHeight;
            }
            else
            {
                // For other files System.Drawing loads the image, with embedded colour management
                // off, just to read its Width and Height.
                using (var img = Image.FromFile(path, false))
                {
                    s.Width = img.Width;
                    s.Height = img.Height;
                    img.Dispose();
                }
            }
            return s;
        }
        /// <summary>
        /// load file attribute 
        /// </summary>
        public static void LoadAttribute(string path, FileModel file,LoadModeEnum mode)
        {
            // Images get Size, Width and Height; any other file gets only Size.
            if (file.IsImage)
            {
                try
                {
                    using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        file.Size = stream.Length;
                        // With IgnoreZeroSize an empty file returns after setting Size, so Width
                        // and Height keep their earlier values and no decoding is tried.
                        if (file.Size == 0 && mode == LoadModeEnum.IgnoreZeroSize)
                            return;
                        // The two false arguments turn off embedded colour management and
                        // image-data validation.
                        Image img = Image.FromStream(stream, false, false);
                        file.Width = img.Width;
                        file.Height = img.Height;
                        stream.Close();
                        stream.Dispose();
                        img.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    // Decode or open errors are logged together with the path, and the FileModel
                    // keeps whatever fields were already set.
                    LogHelper.LogError(ex);
                    LogHelper.LogError(path);
                }
            }           
            else
            {
                try
                {
                    // ReadFileOpen shares read/write access, so the length can be read while
                    // another process holds the file.
                    using (var stream = FileHelper.ReadFileOpen(path))
                    {
                        file.Size = stream.Length;
                    }
                }
                catch (Exception ex)
                {
                    MToolkit.Log.LogHelper.LogError(ex);
                }
            }           
        }
        /// <summary>
        /// copy file to another folder
        /// </summary>
        public static void Move(string srcImage, string destImage)
        {
            try
            {
                // File.Copy without the overwrite flag throws if the destination exists, so an old
                // destination is deleted first; the source stays in place, and failures are only
                // logged.
                if (File.Exists(destImage))
                {
                    File.Delete(destImage);
                }
                File.Copy(srcImage, destImage);
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogError(ex);
            }
        }
        /// <summary>
        /// Returns the file's MD5 as 32 lowercase hex characters, or an empty string when the file
        /// is missing or cannot be read.
        /// </summary>
        public static string CreateFileMD5(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return string.Empty;
            }
            try
            {
                FileStream file = new FileStream(filePath, FileMode.Open);
                System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                file.Close();
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    // "x2" gives two lowercase hex digits per byte, e.g. byte 10 becomes "0a", so
                    // the 16-byte hash becomes 32 characters.
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        public static string GenerateMD5(string txt)
        {
            using (System.Security.Cryptography.MD5 mi = new System.Security.Cryptography.MD5CryptoServiceProvider())
            {
                // Encoding.Default is the system's code page, so the hash of the same text can
                // differ between machines with different code pages.
                byte[] buffer = Encoding.Default.GetBytes(txt);
                byte[] newBuffer = mi.ComputeHash(buffer);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < newBuffer.Length; i++)
                {
                    sb.Append(newBuffer[i].ToString("x2"));
                }
                mi.Dispose();
                return sb.ToString();
            }
        }

        /// <summary>
        /// Resolves the name against the application's base directory and is true only when a file,
        /// not a directory, exists there.
        /// </summary>
        public static bool TargetDirIsExist(string fileName)
        {
            string currentDirPath = AppDomain.CurrentDomain.BaseDirectory;
            string destinationDirPath = Path.Combine(currentDirPath,fileName);
            return File.Exists(destinationDirPath);
        }
        /// <summary>
        /// Null or empty names count as valid, names longer than maxLength are invalid, and
        /// otherwise only the last path part is checked for the characters below; any exception
        /// makes the result false.
        /// </summary>
        public static bool Valid(string name, int maxLength)
        {
            bool flag = false;
            try
            {
                if (string.IsNullOrEmpty(name))
                    return true;
                if (name.Length > maxLength)
                    return false;
                string[] tmpStr = new string[] { "\\", "/", ":", "*", "?", "<", ">", "|", "\""};
                flag = !tmpStr.Any(p => Path.GetFileName(name).Contains(p));
            }
            catch (Exception ex)
            {
                flag = false;
                MToolkit.Log.LogHelper.LogError(ex);
            }
            return flag;
        }

        /// <summary>
        /// Compares the two extensions with an ordinal, case-sensitive check, so ".PNG" and ".png"
        /// do not match, while two names without extensions both give "" and match.
        /// </summary>
        public static bool MatchExtentName(string firstName, string lastName)
        {
            bool flag = false;
            try
            {
                string firstExtentName = Path.GetExtension(firstName);
                string lastExtentName = Path.GetExtension(lastName);
                flag = string.Equals(firstExtentName, lastExtentName);
            }
            catch (Exception ex)
            {
                flag = false;
                MToolkit.Log.LogHelper.LogError(ex);
            }
            return flag;
        }

        /// <summary>
        /// Returns a name that does not exist yet in the folder, counting up a "(n)" suffix by
        /// recursion until a free name is found.
        /// </summary>
        public static string CheckRenameRule(string path,string file)
        {
            string fileTargetPath = Path.Combine(path, file);
            if (File.Exists(fileTargetPath))
            {
                string fileName = Path.GetFileNameWithoutExtension(file);
                string extensionName= Path.GetExtension(file);
                // Match is not anchored at the start and the leading class may match zero
                // characters, so any base name ending in "(digits)" is a success.
                var regex = new Regex(@"[^\x00-\xff]*\([0-9]+\)$");
                if (regex.Match(fileName).Success)
                {
                    // For "report(2).txt" the base name is "report(2)": left points just after
                    // "(", sub is "2", index becomes 3, and the next name tried is
                    // "report(3).txt".
                    int left = fileName.LastIndexOf("(")+1;
                    int right = fileName.LastIndexOf(")");
                    string sub=fileName.Substring(left,right -left);
                    int index = int.Parse(sub)+1;
                    string newFileName = fileName.Substring(0, left - 1);
                    fileName = string.Format("{0}({1}){2}", newFileName, index, extensionName);
                    return CheckRenameRule(path, fileName);
                }
                else {
                    // A name without a numeric suffix gets "(1)" first, e.g. "report.txt" becomes
                    // "report(1).txt", and that name is checked again.
                    fileName = fileName + "(1)" + extensionName;
                    return CheckRenameRule(path, fileName);
                }
               
            }
            return file;
        }
        /// <summary>
        /// Makes sure the workbook exists, creating it with the given sheet and headers if needed,
        /// and appends the barcode row only if that step succeeded.
        /// </summary>
        public static void AppentExcel(string currentFolderPath, string barcode, string barcodePath, string name, string sheetName, List<string> headerList)
        {
            string filePath = Path.Combine(currentFolderPath, name);         
            IExcelService service = ViewModelLocator.GetInstance().IExcelService;
            bool flag=CreateExcelFolderWhenNotExist(currentFolderPath, service, name, sheetName, headerList);
            if (flag)
            {
                service.AppendExcel(filePath, barcode, barcodePath, sheetName, headerList);
            }
        }
        /// <summary>
        /// Returns true when the workbook already exists; otherwise returns whatever CreateExcel
        /// reports.
        /// </summary>
        public static bool CreateExcelFolderWhenNotExist(string currentFolderPath, IExcelService excelService,string name,string sheetName,List<string> headerList) {
            bool flag = true;
            string filePath = Path.Combine(currentFolderPath, name);
            bool isExist = excelService.ExcelIsExist(filePath);
            if (!isExist)
                flag = excelService.CreateExcel(filePath, sheetName, headerList);
            return flag;
        }

        public static string ReadIniData(string Section, string Key, string NoText, string iniFilePath)
        {
            if (File.Exists(iniFilePath))
            {
                // The 1024-character buffer caps the value length; when the key is absent the API
                // copies NoText into it.
                StringBuilder temp = new StringBuilder(1024);
                GetPrivateProfileString(Section, Key, NoText, temp, 1024, iniFilePath);
                return temp.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        public static bool WriteIniData(string Section, string Key, string Value, string iniFilePath)
        {
            // A missing INI file returns false without creating it; otherwise the result follows
            // the API's zero or non-zero return.
            if (File.Exists(iniFilePath))
            {
                long iResult = WritePrivateProfileString(Section, Key, Value, iniFilePath);
                if (iResult == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Grants the current Windows user full control of the folder, inherited by its subfolders
        /// and files.
        /// </summary>
        public static void AddSecurityControll2Folder(string dirPath)
        {
            DirectoryInfo di = new DirectoryInfo(dirPath);
            System.Security.AccessControl.DirectorySecurity ds = di.GetAccessControl(System.Security.AccessControl.AccessControlSections.All);
            System.Security.AccessControl.InheritanceFlags ingeritance = System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit;            
            System.Security.AccessControl.FileSystemAccessRule rule = new System.Security.AccessControl.FileSystemAccessRule(
                System.Security.Principal.WindowsIdentity.GetCurrent().User,
                System.Security.AccessControl.FileSystemRights.FullControl,
                ingeritance,
                System.Security.AccessControl.PropagationFlags.None,
                System.Security.AccessControl.AccessControlType.Allow);
            bool isModified;
            // ModifyAccessRule only edits the in-memory security descriptor; it is written back to
            // disk by SetAccessControl, and only when isModified says the rule was added.
            ds.ModifyAccessRule(System.Security.AccessControl.AccessControlModification.Add, rule, out isModified);
            if (isModified)
            {
                di.SetAccessControl(ds);
            }
        }
    }
}
