// Stand-in for the maker's HttpService update answer: written from SoltaRix's callers.
namespace HttpService.Models
{
    /// <summary>
    /// The update server's answer, read from JSON {"version": int, "desc": string}; version 0 means no update.
    /// </summary>
    public class ResultContent
    {
        /// <summary>
        /// The version on the server, 0 when there is none to offer.
        /// </summary>
        public int version { get; set; }

        /// <summary>
        /// The text that describes the update.
        /// </summary>
        public string desc { get; set; }
    }
}
