namespace SoltaRix.Models.Services
{
    /// <summary>
    /// 普通(非书本)拍照的裁切信息
    /// </summary>
    public class ServiceCroppingNormalModel : ServiceCroppingBaseModel
    {
    }
}
