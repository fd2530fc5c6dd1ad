/*
 * Contract exposing a single parameterless scan-capture action.
 */
using SoltaRix.Models.VideoManager;

namespace SoltaRix.Services
{
    /// <summary>
    /// 导航栏命令监听
    /// </summary>
    public interface IScanCapture
    {
        void ScanCapture();
    }
}
