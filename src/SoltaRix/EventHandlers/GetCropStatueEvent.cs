/*
 * Event payload reporting a crop rectangle count as an integer.
 */
using System;

namespace SoltaRix.EventHandlers
{
    public class GetCropStatueEvent : EventArgs
    {
        public int CropRectCount { get; set; }
    }
}
