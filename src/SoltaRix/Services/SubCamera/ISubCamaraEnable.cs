/*
 * Maps a navigation mode to the visibility of the sub-camera.
 */
using System.Windows;
using SoltaRix.Enums;

namespace SoltaRix.Services.SubCamera
{
    public interface ISubCamaraEnable
    {
        Visibility GetSubCamaraVisibility(NavigationEnum navigationEnum);
    }
}
