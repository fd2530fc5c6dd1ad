/*
 * Contract for title bar actions on a window: normal size, maximise, minimise, mouse press and
 * release, location change and main window load.
 */
using System.Windows;

namespace SoltaRix.ViewModels.Services.Visualizer
{
    public interface ITitleBarSvc
    {
        void Normal(Window window);

        void MaxSize(Window window);

        void MouseLeftButtonDown(Window window);

        void MinWin(Window window);

        void LocationChanged();

        /// <summary>
        /// Mouses the left button up.
        /// </summary>
        void MouseLeftButtonUp();

        void MainWinLoad(Window window);

        /// <summary>
        /// Takes the white border state as a string.
        /// </summary>
        void SetWiteBorderState(string state);
    }
}
