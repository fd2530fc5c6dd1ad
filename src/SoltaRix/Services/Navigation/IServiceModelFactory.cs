/*
 * Contract for building a ServiceModel from the navigation and toolbar parameters and then setting
 * its crop rectangles.
 */
using SoltaRix.Enums;
using SoltaRix.Models.Navigation;
using SoltaRix.Models.Services;
using System.Windows;

namespace SoltaRix.Services.Navigation
{
    /// <summary>
    /// 创建服务模型
    /// </summary>
    public interface IServiceModelFactory
    {
        ServiceModel CreateServiceModel(NavigationEnum navigaionEunm, NavigationParameterModel navgationParameter, ToolBarParameterModel toolBarParameterModel, string srcPath = "");

        void SetCroppingRect(ServiceModel serviceModel);
        /// <summary>
        /// Reports its outcome through the ref isSuccess flag instead of a return value.
        /// </summary>
        void SetSubCroppingRect(ServiceModel serviceModel, bool IsNeedCroping, ref bool isSuccess);
    }
}
