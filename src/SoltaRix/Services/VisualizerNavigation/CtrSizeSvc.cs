/*
 * Holds static control sizes that other code reads, with InitCtrSize scaling them in place by one
 * ratio.
 */
using SoltaRix.Helpers;
using MToolkit.Log;
using System;
using System.Windows;

namespace SoltaRix.Services.VisualizerNavigation
{ 
    public class CtrSizeSvc
    {
        public static double ToolBarVBtnWidth = 34;
        public static double ToolBarVBtnHeight = 34;
        public static double LeftToolBarWidth = 40;
        public static double TitleBarHeight = 32;
        public static double BootomFucBtnWidth = 40;
        public static double BootomFucBtnHeight = 40;
        public static double WhiteBorderBtnWidth = 40;

        public static double WhiteBorderBtnHeight = 40;
        public static double TitleFontSize = 18;
        public static double SHBtnHeight = 26;
        public static double SHBtnWidth = 30;
       
        public static double QuitBtnColWidth = 58;
        
        public static double ListItemWidth = 156;
        public static double ListItemHeight = 105;
        
        public static double ContentBtnWidth = 80;
        public static double ContentBtnHeight = 26;
       
        public static void InitCtrSize(IntPtr winHandle, int designWidth, int designHeight)
        {
            // The ratio is fixed at 1, so every size keeps its declared value. Because fields are
            // multiplied in place, a ratio other than 1 would compound with each call, e.g. 34
            // becoming 40.8 and then 48.96 at 1.2.
            double ratio = 1;
            ToolBarVBtnWidth *= ratio; ;
            ToolBarVBtnHeight *= ratio;
            ToolBarVBtnHeight *= ratio;
            BootomFucBtnWidth *= ratio;
            BootomFucBtnHeight *= ratio;
            WhiteBorderBtnWidth *= ratio;
            WhiteBorderBtnHeight *= ratio;
            LeftToolBarWidth *= ratio;
            TitleBarHeight *= ratio;
            TitleFontSize *= ratio;
            SHBtnHeight *= ratio;
            SHBtnWidth *= ratio;
            QuitBtnColWidth *= ratio;
            ListItemWidth *= ratio;
            ListItemHeight *= ratio;
            ContentBtnWidth *= ratio;
            ContentBtnHeight *= ratio;
        }

    }
}
