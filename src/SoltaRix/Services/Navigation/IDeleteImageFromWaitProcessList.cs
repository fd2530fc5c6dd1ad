/*
 * Contract to remove the given paths from a waiting-process list.
 */
namespace SoltaRix.Services.Navigation
{
    using System.Collections.Generic;

    public interface IDeleteImageFromWaitProcessList
    {
        void DeleteImage(List<string> pathList);
    }
}
