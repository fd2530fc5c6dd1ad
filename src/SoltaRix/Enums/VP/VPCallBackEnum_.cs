/*
 * Two kinds: Stroke with value 0 and VisualElement with value 1.
 */
namespace SoltaRix.Enums.VP
{
    public enum VPCallBackEnum
    {
        Stroke,
        VisualElement,
    }; 
}
