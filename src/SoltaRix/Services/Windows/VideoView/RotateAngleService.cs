/*
 * Chooses the A4 rotation from the video manager's current dimension: 1 yields 90 degrees, and any
 * other value returns oldAngle unchanged.
 */
using SoltaRix.Services.VideoView;
using SoltaRix.ViewModels;
namespace SoltaRix.Services.Windows.VideoView
{
    public class RotateAngleService : IRotateAngle
    {

        public double GetRotateAngleForA4(double oldAngle)
        {
            int videoDimension = ViewModelLocator.GetInstance().VideoManagerViewModel.GetDimension();
            //窄边
            if (videoDimension == 1)
            {
                return 90;
            }
            return oldAngle;
        }
    }
}
