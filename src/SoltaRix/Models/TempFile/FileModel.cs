/*
 * Observable entry for one file in a list, holding its path, kind, image size, byte size,
 * thumbnail path, selection count and print flag. SetFileDescription builds the readable
 * description from Size, IsImage, Width and Height. It must be called again after any of those
 * change, because setting them does not refresh FileDescription on its own.
 */
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.TempFile
{
    /// <summary>
    /// 文件列表中的一个文件
    /// </summary>
    public class FileModel : ObservableObject
    {
        private string path;

        /// <summary>
        /// 文件路径
        /// </summary>
        public string Path
        {
            get { return path; }
            set
            {
                path = value;
                RaisePropertyChanged("Path");
            }
        }

        private int modelType;

        /// <summary>
        /// 条目类型:1 为拍照中的占位条目
        /// </summary>
        public int ModelType
        {
            get { return modelType; }
            set
            {
                modelType = value;
                RaisePropertyChanged("ModelType");
            }
        }

        private bool isImage;

        /// <summary>
        /// 是否为图片
        /// </summary>
        public bool IsImage
        {
            get { return isImage; }
            set
            {
                isImage = value;
                RaisePropertyChanged("IsImage");
            }
        }

        /// <summary>
        /// SetFileDescription uses Width and Height only when IsImage is true.
        /// </summary>
        private int width;

        /// <summary>
        /// 图片宽
        /// </summary>
        public int Width
        {
            get { return width; }
            set
            {
                width = value;
                RaisePropertyChanged("Width");
            }
        }

        private int height;

        /// <summary>
        /// 图片高
        /// </summary>
        public int Height
        {
            get { return height; }
            set
            {
                height = value;
                RaisePropertyChanged("Height");
            }
        }

        private long size;

        /// <summary>
        /// 文件大小(字节)
        /// </summary>
        public long Size
        {
            get { return size; }
            set
            {
                size = value;
                RaisePropertyChanged("Size");
            }
        }

        private string processThumbnailImage;

        /// <summary>
        /// 缩略图路径
        /// </summary>
        public string ProcessThumbnailImage
        {
            get { return processThumbnailImage; }
            set
            {
                processThumbnailImage = value;
                RaisePropertyChanged("ProcessThumbnailImage");
            }
        }

        /// <summary>
        /// The count is stored on each entry separately, and nothing here keeps it in step with
        /// other entries.
        /// </summary>
        private int selectCount;

        /// <summary>
        /// 当前选中的图片数
        /// </summary>
        public int SelectCount
        {
            get { return selectCount; }
            set
            {
                selectCount = value;
                RaisePropertyChanged("SelectCount");
            }
        }

        private bool isPrint;

        /// <summary>
        /// 是否可打印
        /// </summary>
        public bool IsPrint
        {
            get { return isPrint; }
            set
            {
                isPrint = value;
                RaisePropertyChanged("IsPrint");
            }
        }

        private string fileDescription;

        /// <summary>
        /// 文件描述:尺寸与大小
        /// </summary>
        public string FileDescription
        {
            get { return fileDescription; }
            set
            {
                fileDescription = value;
                RaisePropertyChanged("FileDescription");
            }
        }

        /// <summary>
        /// 根据宽高和大小生成文件描述
        /// </summary>
        public void SetFileDescription()
        {
            // Sizes of 1048576 bytes or more are shown in MB and smaller ones in KB, both with two
            // decimals and the current culture's decimal separator. For example, 2621440 bytes
            // gives 2.50MB, 512 gives 0.50KB and 0 gives 0.00KB. 1048575 gives 1024.00KB, because
            // it stays under the MB threshold and then rounds up.
            string sizeText = Size >= 1024 * 1024
                ? (Size / 1024.0 / 1024.0).ToString("0.00") + "MB"
                : (Size / 1024.0).ToString("0.00") + "KB";
            // Images get the pixel size, two spaces, then the byte size, so 1920 by 1080 at
            // 2621440 bytes reads 1920x1080  2.50MB. Non-images get only the byte size.
            FileDescription = IsImage ? Width + "x" + Height + "  " + sizeText : sizeText;
        }
    }
}
