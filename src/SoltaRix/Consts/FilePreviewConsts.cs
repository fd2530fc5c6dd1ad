/*
 * Loads ten shared preview images from pack URIs inside the ShopResource assembly and exposes them
 * through static ImageSource properties, one per kind of file named by each property, plus an
 * error image. The static constructor runs once, before the first use of any DefaultThumbnails
 * member. It creates every bitmap first and only then freezes them all. Callers therefore read
 * ready-made images that cannot be modified.
 */
using System.Windows.Media.Imaging;

namespace SoltaRix.Consts
{
    public static class DefaultThumbnails
    {
        /// <summary>
        /// If any resource URI cannot be resolved, BitmapImage throws here. The runtime then raises
        /// TypeInitializationException on every later access to this class, not just on the
        /// property whose image failed.
        /// </summary>
        static DefaultThumbnails()
        {
            PictureThumbnail = new BitmapImage(new System.Uri("pack://application:,,,/ShopResource;component/Images/FilePreview/picture.png"));
            ExcelThumbnail = new BitmapImage(new System.Uri("pack://application:,,,/ShopResource;component/Images/FilePreview/excel.png"));
            PDFThumbnail = new BitmapImage(new System.Uri("pack://application:,,,/ShopResource;component/Images/FilePreview/pdf.png"));
            PPTThumbnail = new BitmapImage(new System.Uri("pack://application:,,,/ShopResource;component/Images/FilePreview/ppt.png"));
            VideoThumbnail = new BitmapImage(new System.Uri("pack://application:,,,/ShopResource;component/Images/FilePreview/video.png"));
            WordThumbnail = new BitmapImage(new System.Uri("pack://application:,,,/ShopResource;component/Images/FilePreview/word.png"));
            TextThumbnail = new BitmapImage(new System.Uri("pack://application:,,,/ShopResource;component/Images/FilePreview/text.png"));

            ErrorThumbnail = new BitmapImage(new System.Uri("pack://application:,,,/ShopResource;component/Images/FilePreview/error.png"));
            EPubThumbnail = new BitmapImage(new System.Uri("pack://application:,,,/ShopResource;component/Images/FilePreview/epub.jpg"));
            MP3Thumbnail = new BitmapImage(new System.Uri("pack://application:,,,/ShopResource;component/Images/FilePreview/mp3.png"));
           
            // Freezing makes each bitmap read-only, which WPF requires before a Freezable can be
            // used from threads other than the one that created it. After this call, changing
            // properties on these instances throws InvalidOperationException.
            PictureThumbnail.Freeze();
            ExcelThumbnail.Freeze();
            PDFThumbnail.Freeze();
            PPTThumbnail.Freeze();
            VideoThumbnail.Freeze();
            WordThumbnail.Freeze();
            TextThumbnail.Freeze();
            ErrorThumbnail.Freeze();
            EPubThumbnail.Freeze();
            MP3Thumbnail.Freeze();
        }
        /// <summary>
        /// The setters are public, so assigning a new image replaces it for every reader. An image
        /// assigned later is not frozen by this class.
        /// </summary>
        public static System.Windows.Media.ImageSource MP3Thumbnail { get; set; }
        public static System.Windows.Media.ImageSource PictureThumbnail { get; set; }
        public static System.Windows.Media.ImageSource EPubThumbnail { get; set; }
        public static System.Windows.Media.ImageSource TextThumbnail { get; set; }
        public static System.Windows.Media.ImageSource ExcelThumbnail { get; set; }
        public static System.Windows.Media.ImageSource PDFThumbnail { get; set; }
        public static System.Windows.Media.ImageSource PPTThumbnail { get; set; }
        public static System.Windows.Media.ImageSource VideoThumbnail { get; set; }
        public static System.Windows.Media.ImageSource WordThumbnail { get; set; }
        public static System.Windows.Media.ImageSource ErrorThumbnail { get; set; }
    }
}
