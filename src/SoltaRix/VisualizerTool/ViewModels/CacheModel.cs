/*
 * Holds the login cache that is stored as XML: a list of account and password entries, each tied
 * to a device MAC address.
 */
using System.Collections.Generic;

namespace SoltaRix.VisualizerTool.ViewModels
{
    public class CacheModel
    {
        public List<WIFIInfoModel> Info { get; set; }
    }

    public class WIFIInfoModel
    {
        public string MacAddress { get; set; }

        public string Account { get; set; }

        public string Password { get; set; }
    }
}
