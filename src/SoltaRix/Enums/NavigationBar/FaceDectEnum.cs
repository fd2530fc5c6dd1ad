namespace SoltaRix.Enums.NavigationBar
{
    /// <summary>
    /// 访客人脸检测类型（VisitorFaceDectModel.FaceDectType）
    /// </summary>
    public enum FaceDectEnum
    {
    }
}
