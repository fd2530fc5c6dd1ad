/*
 * Sixteen kinds from None at 0 to PictureLine at 15; Rect is 2 here but 0 in VPShapeTypeEnum, so
 * don't cast between them.
 */
namespace SoltaRix.Enums.VP
{
    public enum VPDragStrokeEnum
    {
        None,
        LineStdio,
        Rect,
        Arrow,
        Line,
        TextBox,
        TextBoxLine,
        VirtualLine,
        TwoDirectionArrow,
        SolidRect,
        Triangle,
        SolidTriangle,
        Ellipse,
        SolidEllipse,
        Picture,
        PictureLine,
    }; 
}
