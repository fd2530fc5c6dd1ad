/*
 * Returns the minimum recording time read straight from the software model configuration.
 */
namespace SoltaRix.Services.Navigation
{
    public class VideoMinRecordTime:IVideoMinRecordTime
    {
        public int GetMinRecordTime()
        {
            return App.SoftwareModel.MinRecordTime;
        }
    }
}
