/*
 * Sizes and places windows against the primary work area from SystemParameters.WorkArea, treated
 * as starting at (0,0) whatever window is passed.
 */
using System.Windows;
using MToolkit.Log;

namespace SoltaRix.Services
{
    public class SingleSrceen : IScreen
    {
        public Rect GetWindowInScreen(Window window)
        {
            return new Rect(0, 0, SystemParameters.WorkArea.Width, SystemParameters.WorkArea.Height);
        }

        public void SetWindowToFullScreen(Window window)
        {
            Rect bounds = GetWindowInScreen(window);
            window.Left = 0;
            window.Top = 0;
            window.Width = bounds.Width;
            window.Height = bounds.Height;
        }

        public void MultiDragMoveWhenMaximized(Window window, Point mousePoint)
        { 
            Rect bounds = GetWindowInScreen(window);
            double workWidth = bounds.Width;
            // The mouse X picks a band: with a 1920-wide work area, X below 576 docks the window
            // left, X below 1152 centers it, and anything further right aligns its right edge with
            // the work area; Top is 0 in every case.
            if (workWidth*0.3 > mousePoint.X)
            {
                window.Left = 0;
                window.Top = 0;
            }
            else if (workWidth * 0.3*2 > mousePoint.X)
            {
                window.Top = 0;
                window.Left = (bounds.Width - window.Width) / 2;
            }
            else
            {
                window.Top = 0;
                window.Left = bounds.Width - window.Width;
            }
        }
    }
}
