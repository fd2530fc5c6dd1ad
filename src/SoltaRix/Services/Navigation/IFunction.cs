/*
 * Contract for running one navigation bar command with its navigation, toolbar and service models.
 */
using SoltaRix.Enums;
using SoltaRix.Models.Navigation;
using SoltaRix.Models.Services;

namespace SoltaRix.Services.Navigation
{
    /// <summary>
    /// 导航栏命令处理,归纳所有的函数处理把它合并在一个卷里，方便修改、查询
    /// </summary>
    public interface IFunction
    {
        void ExcuteAction(NavigationEnum navigaionEunm, NavigationParameterModel navigationParameter, ToolBarParameterModel toolBarParameter, ServiceModel service);

        /// <summary>
        /// CanExcuteAction takes no arguments, so its answer cannot depend on which navigation mode
        /// is being run.
        /// </summary>
        bool CanExcuteAction();
    }
}
