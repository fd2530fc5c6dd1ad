/*
 * Error codes fall in numeric bands: general errors at 0 to 8, device errors from 0x0100, FTP and
 * HTTP errors from 0x0400, and load errors from 0x0500.
 */
namespace SoltaRix.Models.VideoManager
{
    /// <summary>
    /// 错误类别
    /// </summary>
    public enum CmCaptureErrorCodeEnum
    {
        ERR_NONE = 0,
        ERR_UNKNOW = 1,
        ERR_PROPERTY = 2,
        ERR_INIT = 3,
        ERR_OUTOFBOUNDS = 4,
        ERR_NULLPOINT = 5,
        ERR_PARAM = 6,
        ERR_INVALIDPATH = 7,
        ERR_NONSUPPORT = 8,
        /// <summary>
        /// 0x0100 + 1 is 257, so the device codes run from 257 to 264.
        /// </summary>
        ERR_OPENDEVFAILD = 0x0100 + 1,
        ERR_STARTVIDEOFAILD = 0x0100 + 2,
        ERR_SETRESOLUTIONFAILD = 0x0100 + 3,
        ERR_AUTOFOCUSFAILD = 0x0100 + 4,
        ERR_CAPTURENULLBUF = 0x0100 + 5,
        ERR_SAVEIMAGEFAILD = 0x0100 + 6,
        ERR_NOLICENSE = 0x0100 + 7,
        ERR_WRITEDEVFAILED = 0x0100 + 8,

        //FTP error code
        ERR_FTPCONNECTFAILED = 0x0400 + 1,
        ERR_FTPDISCONNECTFAILED = 0x0400 + 2,
        ERR_FTPADDRESSERROR = 0x0400 + 3,
        ERR_FTPPUTFILEFAILED = 0x0400 + 4,
        ERR_HTTPPUTFILEFAILED = 0x0400 + 5,

        ERR_LOADIDCardOCRFAILED = 0x0500 + 1,
        /// <summary>
        /// 0x0500 + 0x10 + 1 is 1297, sixteen above ERR_LOADIDCardOCRFAILED at 1281.
        /// </summary>
        ERR_LOADBARCODEFAILED = 0x0500 + 0x10 + 1
    };
}
