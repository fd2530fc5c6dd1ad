namespace SoltaRix.Models
{
    using System.IO;

    /// <summary>
    /// Request for image processing. The Stream is only referenced here: this class neither opens
    /// nor disposes it.
    /// </summary>
    public class StrProcessImageReq
    {
        /// <summary>
        /// str model
        /// </summary>
        public string model { get; set; }

        /// <summary>
        /// type
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// file
        /// </summary>
        public Stream file { get; set; }
    }

    /// <summary>
    /// Reply fields. errMsg is an int and result is an untyped object, so readers cast result
    /// themselves.
    /// </summary>
    public class StrProcessImageResp
    {
        /// <summary>
        /// data type
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// str data
        /// </summary>
        public string str { get; set; }

        /// <summary>
        /// image data
        /// </summary>
        public string image { get; set; }

        /// <summary>
        /// errmsg
        /// </summary>
        public int errMsg { get; set; }

        public object result { get; set; }
    }
}
