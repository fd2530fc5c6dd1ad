/*
 * Groups upper-case file extensions, written without a leading dot, into ten sets, one per kind of
 * content named by each field. A caller can classify a file by testing which set contains its
 * extension. No extension appears in more than one set, so at most one set matches.
 */
using System.Collections.Generic;
namespace SoltaRix.Consts
{
    /// <summary>
    /// These HashSets use the default case-sensitive comparer, so the extension must be upper-cased
    /// and stripped of its dot first: "jpg" or ".JPG" match nothing, while "JPG" matches the
    /// picture set. The fields are readonly only as references, so Add or Remove on a set changes
    /// it for all users.
    /// </summary>
    public  class FormatKey
    {
 

        /// <summary>
        /// 支持文本格式
        /// </summary>
        public static readonly ICollection<string> SUPPORTTEXTFORMATS = new HashSet<string>() { "TXT" };

        /// <summary>
        /// 支持图片格式
        /// </summary>
        public static readonly ICollection<string> SUPPORTPICTUREFORMATS = new HashSet<string>() { "BMP", "PNG", "JPG", "JPEG", "TIF" };
        /// <summary>
        /// 支持视频格式
        /// </summary>
        public static readonly ICollection<string> SUPPORTVIDEOFORMATS = new HashSet<string>() { "AVI", "WMV", "MP4", "FLV" };

        /// <summary>
        /// 支持Word格式
        /// </summary>
        public static readonly ICollection<string> SUPPORTWORDFORMATS = new HashSet<string>() { "DOC", "DOCX" };

        /// <summary>
        /// 支持Excel格式
        /// </summary>
        public static readonly ICollection<string> SUPPORTEXCELFORMATS = new HashSet<string>() { "XLS", "CSV", "XLSX" };

        /// <summary>
        /// 支持PPT格式
        /// </summary>
        public static readonly ICollection<string> SUPPORTPPTFORMATS = new HashSet<string>() { "PPT", "PPTX" };

        /// <summary>
        /// 支持PDF格式
        /// </summary>
        public static readonly ICollection<string> SUPPORTPDFFORMATS = new HashSet<string>() { "PDF" };

        /// <summary>
        /// 支持EPub格式
        /// </summary>
        public static readonly ICollection<string> SUPPORTEPUBFORMATS = new HashSet<string>() { "EPUB" };

        /// <summary>
        /// 支持MP3格式
        /// </summary>
        public static readonly ICollection<string> SUPPORTMP3FORMATS = new HashSet<string>() { "MP3" };

        /// <summary>
        /// 支持Wav格式
        /// </summary>
        public static readonly ICollection<string> SUPPORTWAVFORMATS = new HashSet<string>() { "WAV" };



    
}
}
