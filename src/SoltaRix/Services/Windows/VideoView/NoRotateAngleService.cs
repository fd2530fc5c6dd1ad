/*
 * Returns the incoming angle unchanged, so no A4 rotation is applied.
 */
using SoltaRix.Services.VideoView;
namespace SoltaRix.Services.Windows.VideoView
{
    public class NoRotateAngleService : IRotateAngle
    {

        public double GetRotateAngleForA4(double oldAngle)
        {
            return oldAngle;
        }
    }
}
