/*
 * Contract supplying a minimum recording time as an integer.
 */
namespace SoltaRix.Services.Navigation
{
    public interface IVideoMinRecordTime
    {
        int GetMinRecordTime();
    }
}
