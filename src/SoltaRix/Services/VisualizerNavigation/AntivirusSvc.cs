namespace SoltaRix.Services.VisualizerNavigation
{
    /// <summary>
    /// 杀毒软件提示:是否不再显示
    /// </summary>
    public class AntivirusSvc
    {
        private static readonly AntivirusSvc instance = new AntivirusSvc();

        /// <summary>
        /// 单例
        /// </summary>
        public static AntivirusSvc Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 不再显示提示
        /// </summary>
        public bool IsDotShowAgain { get; set; }
    }
}
