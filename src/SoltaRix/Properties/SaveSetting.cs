/*
 * Language keys for the confirmation dialog; each constant's value equals its own name, so
 * identifier and key text always match.
 */
namespace SoltaRix.Properties
{
    /// <summary>
    /// 确认窗口(CheckedDialog)的语言键
    /// </summary>
    public static class SaveSetting
    {
        public const string CHECKEDKEYTITLE = "CHECKEDKEYTITLE";
        public const string CHECKREMARKKEY = "CHECKREMARKKEY";
        public const string CHECKEDCANCELTXT = "CHECKEDCANCELTXT";
        public const string CHECKEDCONFIMTXT = "CHECKEDCONFIMTXT";
    }
}
