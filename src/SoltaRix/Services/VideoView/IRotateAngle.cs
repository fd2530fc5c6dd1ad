/*
 * Maps an existing rotation angle to the angle used for A4.
 */
namespace SoltaRix.Services.VideoView
{
    public interface IRotateAngle
    {
        double GetRotateAngleForA4(double oldAngle);
    }
}
