/*
 * Contract with one method for initialising control sizes.
 */
namespace SoltaRix.ViewModels
{
    public interface ISizeOptionModel
    {
        void InitCtrSize();
    }
}
