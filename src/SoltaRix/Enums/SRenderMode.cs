namespace SoltaRix.Enums
{
    /// <summary>
    /// 视频的显示方式:SDL2渲染或图片渲染
    /// </summary>
    public enum SRenderMode
    {
        SDL2,
        soft
    }
}
