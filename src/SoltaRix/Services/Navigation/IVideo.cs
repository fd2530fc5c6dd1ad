/*
 * Contract to start recording for a navigation mode and to stop it.
 */
using SoltaRix.Enums;
using SoltaRix.Models.Navigation;

namespace SoltaRix.Services.Navigation
{
    public interface IVideo
    {
        void Start(NavigationEnum navigationEnum, NavigationParameterModel navigationParameter);

        void Stop();
    }
}
