// Stand-in for the maker's HttpService update client: written from SoltaRix's callers.
// It makes a real HTTP GET to the URL it is given and reads the JSON answer.
using System;
using System.Net.Http;
using System.Net.NetworkInformation;
using HttpService.Models;
using Newtonsoft.Json;

namespace HttpService
{
    /// <summary>
    /// Asks the update server whether a newer version of the program exists.
    /// </summary>
    public class UpdateService
    {
        #region Singleton

        private static readonly UpdateService instance = new UpdateService();

        /// <summary>
        /// The one instance.
        /// </summary>
        public static UpdateService Instance
        {
            get { return instance; }
        }

        #endregion

        #region Fields

        private readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        #endregion

        #region Ctor

        private UpdateService()
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Whether a network connection is up.
        /// </summary>
        public bool CheckInternetConnection()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// GETs url with appName, version and scope as query parameters and reads the JSON answer.
        /// Throws when the server can't be reached or answers with an error status; returns null for an empty answer.
        /// </summary>
        public ResultContent CheckUpdateStatus(string appName, string version, string url, int scope)
        {
            var requestUrl = AppendQuery(url, "appName=" + Uri.EscapeDataString(appName ?? string.Empty)
                + "&version=" + Uri.EscapeDataString(version ?? string.Empty)
                + "&scope=" + scope);

            using (var response = client.GetAsync(requestUrl).GetAwaiter().GetResult())
            {
                response.EnsureSuccessStatusCode();
                var json = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (string.IsNullOrWhiteSpace(json))
                {
                    return null;
                }
                return JsonConvert.DeserializeObject<ResultContent>(json);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Adds a query to a URL that may already end with "?" or "&amp;" or hold a query.
        /// </summary>
        private static string AppendQuery(string url, string query)
        {
            if (url.EndsWith("?") || url.EndsWith("&"))
            {
                return url + query;
            }
            return url + (url.Contains("?") ? "&" : "?") + query;
        }

        #endregion
    }
}
