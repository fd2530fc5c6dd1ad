/*
 * Contract for a single export action, given a navigation mode, its parameters and the source file
 * paths.
 */
using System.Collections.Generic;
using SoltaRix.Enums;
using SoltaRix.Models.Navigation;

namespace SoltaRix.Services.Navigation
{
    /// <summary>
    /// 归纳导出、无图像后处理的业务逻辑
    /// </summary>
    public interface IExport
    {
        void ExportAction(NavigationEnum navigationEunm, NavigationParameterModel navigationParameter, List<string> srcPathList);
    }
}
