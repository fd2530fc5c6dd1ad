namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 鸟瞰图
    /// </summary>
    public class AerialModel
    {
        /// <summary>
        /// 是否禁用鸟瞰图
        /// </summary>
        public static bool IsDisableAerial { get; set; }
    }
}
