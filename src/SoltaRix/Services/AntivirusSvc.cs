/*
 * A single process-wide object holds whether the antivirus prompt's do-not-show-again box was
 * ticked; the eager static field and private constructor make Instance the only instance.
 */
namespace SoltaRix.Services
{
    /// <summary>
    /// 杀毒软件提示:是否不再显示
    /// </summary>
    public class AntivirusSvc
    {
        private static readonly AntivirusSvc instance = new AntivirusSvc();

        private AntivirusSvc()
        {
        }

        public static AntivirusSvc Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 是否勾选了“不再显示”
        /// </summary>
        public bool IsDotShowAgain { get; set; }
    }
}
