namespace SoltaRix.Enums.NavigationBar
{
    /// <summary>
    /// 影像的位置
    /// </summary>
    public enum TranslatorPreviewEnum
    {

        /// <summary>
        /// 来自相机
        /// </summary>
        Camera,

        /// <summary>
        /// 来自本地
        /// </summary>
        Picture

    } 
}
