using SoltaRix.Enums;

namespace SoltaRix.Services
{
    public interface IFileExtension
    {
        /// <summary>
        /// Gets the name of the extension from type.
        /// </summary>
        /// <returns>扩展名的名称</returns>
        /// <param name="outPut">Output.</param>
        string GetExtensionNameFromType(OutputFormatEnum outPut, bool isImageOrExcel = false);
    }
}
