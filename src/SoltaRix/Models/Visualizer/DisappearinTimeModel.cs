/*
 * One choice in the disappearing-pen time list, pairing a number of seconds with its
 * DisappearinTimeEnum value.
 */
using SoltaRix.Enums.VP;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 消失笔的消失时间选项
    /// </summary>
    public class DisappearinTimeModel : BaseOptionModel
    {
        /// <summary>
        /// 消失时间(秒)
        /// </summary>
        public int TimeValue { get; set; }

        public DisappearinTimeEnum Timer { get; set; }
    }
}
