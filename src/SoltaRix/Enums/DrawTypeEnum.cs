/*
 * Drawing board tools and actions; None is 0, so an unset value selects no tool.
 */
namespace SoltaRix.Enums
{
    /// <summary>
    /// 画板的绘制类型
    /// </summary>
    public enum DrawTypeEnum
    {
        None,

        Move,

        Select,

        Pencil,

        HighLighterPen,

        DisppearPen,

        Eraser,

        InputText,

        Rectangle,

        SolidRect,

        Triangle,

        SolidTriangle,

        Ellipse,

        SolidEllipse,

        StraightLine,

        VirtualLine,

        Arrow,

        TwoDirectionArrow,

        CallBack,

        Clear,

        FigTrans
    }
}
