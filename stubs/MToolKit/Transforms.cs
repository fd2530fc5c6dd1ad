// Stand-in for the maker's MToolKit toolkit (zoom and pan controls): the types SoltaRix's callers name.
using System;

namespace MToolkit.Controls.Transforms.Models
{
    /// <summary>
    /// How the video picture is fitted into its panel.
    /// </summary>
    public enum ViewMode
    {
        Default,
        FitScreen,
        VideoMode
    }
}

namespace MToolkit.Controls.Transforms.Models.CustomEventArgs
{
    /// <summary>
    /// The scale that a zoom control reports.
    /// </summary>
    public class SoftScaleValueEventArgs : EventArgs
    {
        public SoftScaleValueEventArgs(double scaleValue)
        {
            ScaleValue = scaleValue;
        }

        public double ScaleValue { get; }
    }
}

namespace MToolkit.Controls.Transforms.CurstomEventArgs
{
    /// <summary>
    /// The zoom rate that a zoom control reports.
    /// </summary>
    public class ScaleRateChangedEventArgs : EventArgs
    {
        public ScaleRateChangedEventArgs(double scale)
        {
            Scale = scale;
        }

        public double Scale { get; }
    }
}
