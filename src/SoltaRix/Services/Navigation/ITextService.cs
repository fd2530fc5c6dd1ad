/*
 * Contract for checking, creating and appending to text files by path.
 */
namespace SoltaRix.Services.Navigation
{
    /// <summary>
    /// 文本操作
    /// </summary>
    public interface ITextService
    {
        bool TextIsExist(string path);

        bool AppendText(string path, string content);

        bool CreateText(string targetPath);
    }
}
