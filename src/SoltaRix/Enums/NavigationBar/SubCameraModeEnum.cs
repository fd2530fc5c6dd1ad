namespace SoltaRix.Enums.NavigationBar
{
    /// <summary>
    /// 子相机枚举
    /// </summary>
    public enum SubCameraMode
    {
        /// <summary>
        /// 不拍子相机图片
        /// </summary>
        NoSubCameraPhoto,

        /// <summary>
        /// 拍子相机图片
        /// </summary>
        HaveSubCameraPhoto,
    } 
}
