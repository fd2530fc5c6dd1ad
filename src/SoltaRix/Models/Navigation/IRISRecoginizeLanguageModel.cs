/*
 * Pairs an integer Key with a display Name, both set by the constructor but still publicly
 * writable, with no change notification.
 */
namespace SoltaRix.Models.Navigation
{
    /// <summary>
    /// 识别语言
    /// </summary>
    public class IRISRecoginizeLanguageModel
    {
        public int Key { get; set; }

        public string Name { get; set; }

        public IRISRecoginizeLanguageModel(int key, string name)
        {
            this.Key = key;
            this.Name = name;
        }
    }
}
