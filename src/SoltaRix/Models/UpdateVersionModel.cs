/*
 * Describes one available version: a description, file name, size, md5 hash, download urls,
 * minimum speed and version numbers.
 */
using System;

namespace SoltaRix.Models
{
    /// <summary>
    /// Marked serializable so runtime serializers can persist instances.
    /// </summary>
    [Serializable]
    public class UpdateVersionModel
    {
        public string desc { get; set; }

        public string fileName { get; set; }

        public int fileSize { get; set; }

        public string md5 { get; set; }

        public int minSpeedKB { get; set; }

        public string urlLocal { get; set; }

        public string[] urls { get; set; }

        public int verId { get; set; }

        public long version { get; set; }

        public string versionName { get; set; }
    }
}
