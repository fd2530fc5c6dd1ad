/*
 * Pairs a VersionEnum with an integer IsShow value and holds data only.
 */
namespace SoltaRix.Helpers
{
    public class VersionModel
    {
        public VersionEnum VersionEnum { get; set; }
        public int IsShow { get; set; }
    }
}
