namespace SoltaRix.Consts
{
    /// <summary>
    /// WaitLoadImage treats an ImagePath equal to MergePageTypeA or MergePageTypeB as having no
    /// image. CurrentDPI_X and CurrentDPI_Y are writable and start at 96, where one WPF unit equals
    /// one pixel. Every temp suffix ends in ".txt", so a suffix test for TempFileBook also matches
    /// the others. The server paths are relative, and ShareServletURL expects its value appended
    /// directly.
    /// </summary>
    public class ShopConsts
    {
        /// <summary>
        /// 书的特殊页面标签
        /// </summary>
        public static readonly string BookCover = "Cover";

        /// <summary>
        /// 合并A标签
        /// </summary>
        public static readonly string MergePageTypeA = "A";

        /// <summary>
        /// 合并B标签
        /// </summary>
        public static readonly string MergePageTypeB = "B";

        /// <summary>
        /// 当前显示器的默认分辨率
        /// </summary>
        public static int CurrentDPI_X = 96;

        /// <summary>
        /// 当前显示器的默认分辨率
        /// </summary>
        public static int CurrentDPI_Y = 96;

        /// <summary>
        /// temp文件合并后缀
        /// </summary>
        public static readonly string TempFileMergeFileEx = "_merge.txt";

        /// <summary>
        /// temp文件多文件后缀
        /// </summary>
        public static readonly string TempFileMultiFileEx = "_multi.txt";

        /// <summary>
        /// temp文件电子书后缀
        /// </summary>
        public static readonly string TempFileBook = ".txt";

        /// <summary>
        /// temp文件电子书封面后缀
        /// </summary>
        public static readonly string TempFileBookCover = "_cover.txt";

        /// <summary>
        /// +标记
        /// </summary>
        public static readonly string ContactPlus = "+";
        /// <summary>
        /// +标记的char
        /// </summary>
        public static readonly char ContactCharPlus = '+';

        /// <summary>
        /// //MD5验证线上地址
        /// </summary>
        public static readonly string CheckMd5 = "/share/checkmd5";

        /// <summary>
        /// //上传文件线上地址
        /// </summary>
        public static readonly string UploadServletUrl = "/share/upload";

        /// <summary>
        /// //分享文件url
        /// </summary>
        public static readonly string ShareServletURL = "/show.jsp?par=";
    }
}
