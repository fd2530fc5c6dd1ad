namespace SoltaRix.Enums.NavigationBar
{
     /// <summary>
     /// Upload failure reasons. None is fixed at zero, so a default value means no error.
     /// </summary>
     public enum STRUploadImgError
    {
        None=0,   
        /// <summary>
        /// 网丢了
        /// </summary>
        NetDisConnected,
        /// <summary>
        /// 其他的网络问题
        /// </summary>
        AnotherNetError,
        /// <summary>
        /// 图像与FingerPath不匹配
        /// </summary>
        Mismatching
    }
}
