/*
 * Plain data classes that Newtonsoft.Json fills from, or writes as, JSON bodies. They cover a
 * card/document recognition result (CCINTCardResp down to CCINTImgInfo), a picture request and
 * response pair (TuringPicReqForPam with extra, and TuringPicResp), typed shapes for a function
 * payload (RespFuc and its parts) and a formula recognition result. No attributes rename the
 * properties, so their names are the JSON keys. The classes hold no logic, and any field missing
 * from the JSON keeps its default: 0 for numbers, null for strings, lists and objects.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace SoltaRix.Models.JsonModel
{
    public class CCINTCardResp
    {
        public int cost_time { get; set; }

        public int code { get; set; }

        public string message { get; set; }

        /// <summary>
        /// result is null when the body carries no result object, so check it before reading type
        /// or item_list.
        /// </summary>
        public CCINTCardImgResult result { get; set; }

    }

    public class CCINTCardImgResult
    {
        /// <summary>
        /// 类型
        /// ID_CARD: 身份证
        /// DRIVING_LICENSE: 驾驶证
        /// VEHICLE_LICENSE: 行驶证
        /// PASSPORT: 护照
        /// TCN_CARD: 台湾居住证
        /// HKM_CARD: 港澳居住证
        /// MCP_CARD: 澳门通行证
        /// BANK_CARD: 银行卡
        /// BIZ_LICENSE: 营业执照
        /// TOUR_ROUTE_CARD: 旅游线路单
        /// TRAIN_TICKET: 火车票
        /// AIR_TICKET: 机票行程单
        /// INVOICE: 发票
        /// MAINLAND_EDU_DEGREE：大陆国民教育学位证
        /// MAINLAND_OVS_EDU_DEGREE：大陆留学回国学位证
        /// MAINLAND_EDU_DEGREE： 大陆国民教育学历证
        /// MAINLAND_OVS_DEGREE：大陆留学回国学历证
        /// MAINLAND_OVS_CERTIFICATION： 大陆留学回国认证报告
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 执行完图片矫正的图片高度
        /// </summary>
        public double rotated_image_height { get; set; }

        /// <summary>
        /// 执行完图片矫正的图片宽度
        /// </summary>
        public double rotated_image_width { get; set; }

        public double image_angle { get; set; }

        /// <summary>
        /// item_list holds one entry per recognised field. It is null, not empty, when the key is
        /// missing.
        /// </summary>
        public List<CCINTImgInfo> item_list { get; set; }


    }

    public class CCINTImgInfo
    {
        /// <summary>
        /// 字段名称
        /// </summary>
        public string key { get; set; }

        public string value { get; set; }

        /// <summary>
        /// 识别元素描述
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// Because the element type is object, Newtonsoft fills position with JToken values for
        /// nested objects or arrays (JObject, JArray) and with primitives such as long or double
        /// for plain numbers. Callers must inspect or cast each element.
        /// </summary>
        public List<object> position { get; set; }

    }

    /// <summary>
    /// Request body for the picture service. With default serializer settings, every property is
    /// written, including zero ints and null strings.
    /// </summary>
    public class TuringPicReqForPam
    {
        public string ak { get; set; }

        public string uid { get; set; }

        public string token { get; set; }

        public int flag { get; set; }

        public int type { get; set; }

        /// <summary>
        /// The options object is written under the property name extra, a nested object beside the
        /// top-level fields.
        /// </summary>
        public extra extra { get; set; }

    }

    public class extra
    {
        public string imgFlagId { get; set; }

        public int cameraId { get; set; }

        public int bookId { get; set; }

        public int innerUrlFlag { get; set; }

        public int debug { get; set; }

        public int typeFlag { get; set; }

        public int accessModel { get; set; }

        public int modelOrder { get; set; }

        public int languageOrder { get; set; }

        public int textFlag { get; set; }

        public string osState { get; set; }

    }

    public class TuringPicResp
    {
        public string token { get; set; }

        public string tts { get; set; }

        public int code { get; set; }

        public int emotion { get; set; }

        /// <summary>
        /// func stays a raw JObject, so its shape can differ from one response to the next. A
        /// caller can turn it into a typed class such as RespFuc with ToObject.
        /// </summary>
        public JObject func { get; set; }

    }

    public class RespFuc
    {
        public int intentCode { get; set; }

        public string msg { get; set; }

        public string commandUrl { get; set; }

        public TitleData titleData { get; set; }

        public InnerData innerData { get; set; }

        public HotZoneData hotZone { get; set; }

        public FuncData funcData { get; set; }

        public int operateState { get; set; }

        public string bookSign { get; set; }

    }

    public class TitleData
    {
        /// <summary>
        /// bookId is a long here and in InnerData but an int in extra. An id above 2,147,483,647
        /// therefore fits these response types but not the request.
        /// </summary>
        public long bookId { get; set; }

        public string name { get; set; }

        public string author { get; set; }

        public string publisher { get; set; }

        public string cover { get; set; }

        public string zipUrl { get; set; }

        public int bookVersion { get; set; }

        public string nameUrl { get; set; }

        public string bookName { get; set; }

    }

    public class InnerData
    {
        public long bookId { get; set; }

        public int pageNum { get; set; }

        public string url { get; set; }

        public string pageUrl { get; set; }

    }

    public class HotZoneData
    {
        public int pieceIndex { get; set; }

        public string pieceUrl { get; set; }

    }

    public class FuncData
    {
        public int ocr { get; set; }

        public int finger { get; set; }

    }

    public class YouDaoFormulaResp
    {
        public string errorCode { get; set; }

        /// <summary>
        /// Result is capitalised, unlike its siblings. Newtonsoft matches names regardless of case
        /// when reading, so a lowercase result key still binds, but serializing writes Result.
        /// </summary>
        public FormulaResult Result { get; set; }

    }

    public class FormulaResult
    {
        public string orientation { get; set; }

        /// <summary>
        /// regions and Regions.lines are kept as JArray. The Regions and Lines classes describe the
        /// element shapes for anyone who converts each element to get typed access.
        /// </summary>
        public JArray regions { get; set; }

    }

    public class Regions
    {
        public string boundingBox { get; set; }

        public string dir { get; set; }

        public string lang { get; set; }

        public JArray lines { get; set; }

    }

    public class Lines
    {
        public string boundingBox { get; set; }

        /// <summary>
        /// text_height is a string, not a number, so any arithmetic on it must parse it first.
        /// </summary>
        public string text_height { get; set; }

        public string text { get; set; }

        public string type { get; set; }

    }
}
