namespace SoltaRix.Properties
{
    /// <summary>
    /// 保存设置确认窗口的语言键
    /// </summary>
    public static class SaveSetting
    {
        public const string CHECKEDKEYTITLE = "CHECKEDKEYTITLE";
        public const string CHECKREMARKKEY = "CHECKREMARKKEY";
        public const string CHECKEDCANCELTXT = "CHECKEDCANCELTXT";
        public const string CHECKEDCONFIMTXT = "CHECKEDCONFIMTXT";
    }
}
