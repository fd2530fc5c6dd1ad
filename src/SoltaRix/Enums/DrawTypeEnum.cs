namespace SoltaRix.Enums
{
    /// <summary>
    /// 画图工具类型
    /// </summary>
    public enum DrawTypeEnum
    {
        None,
        Select,
        Move,
        Pencil,
        HighLighterPen,
        DisppearPen,
        StraightLine,
        VirtualLine,
        Arrow,
        TwoDirectionArrow,
        Rectangle,
        SolidRect,
        Ellipse,
        SolidEllipse,
        Triangle,
        SolidTriangle,
        InputText,
        Eraser,
        Clear,
        CallBack,
        FigTrans
    }
}
