/*
 * Wraps the native OCR SDK calls in CmOCRSDKHelper in static methods that turn its integer status
 * codes into bools or lists; 0 counts as success. Init resets the preprocessing options and sets
 * the shared IsInit flag. A recognition job first queues each source file, then runs one
 * conversion on a background task while the calling thread blocks and polls a shared result
 * variable. Barcode and QR recognition read their results back from the SDK by index. Progress
 * callbacks, cancellation and the working directory are passed straight through to the SDK.
 */
using SoltaRix.Models.Navigation;
using MToolkit.Log;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace SoltaRix.Helpers.CmOCR
{
    class CmOCRProcessHelper
    {
        /// <summary>
        /// Backed by isInit, which Init sets to true only after the SDK returns 0; callers may also
        /// set it directly.
        /// </summary>
        public static bool IsInit
        {
            get
            {
                try
                {
                    return isInit;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            set
            {
                isInit = value;
            }
        }

        /// <summary>
        /// Holds the last path passed to SetCurOCRDicrectory, so other code can read the SDK's
        /// working directory without calling the SDK; it stays empty until that method runs.
        /// </summary>
        public static string CurDirectoryName = string.Empty;

        private static bool isInit = false;

        #region Init
        /// <summary>
        /// OCR初始化
        /// </summary>
        /// <returns></returns>
        public static bool Init()
        {
            // Only a return of 0 resets the preprocessing options to off and sets the flag, so a
            // failed init leaves IsInit as it was.
            var ret = CmOCRSDKHelper.CmOCRSDK_Init();
            if (ret == 0)
            {
                CmOCRSDKHelper.CmOCRSDK_SetPreprocessingParameters(false, false, false, false, 0, false);
                isInit = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// OCR反初始化
        /// </summary>
        /// <returns></returns>
        public static bool UnInit()
        {
            try
            {
                // Only a status of 0 counts as success; an exception from the native call is
                // logged with its stack trace and reported as false.
                var ret = CmOCRSDKHelper.CmOCRSDK_UnInit();
                if (ret == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                LogHelper.LogError(e.StackTrace);
                return false;
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// 是否打开导出文档时方向检测
        /// </summary>
        /// <param name="value"></param>
        public static void OpenOrientationInExport(bool value)
        {
            // Every call passes the full parameter set, so switching orientation detection also
            // resets the other preprocessing options to the off/zero values Init uses.
            CmOCRSDKHelper.CmOCRSDK_SetPreprocessingParameters(false, value, false, false, 0, false);
        }

        /// <summary>
        /// 获得OCR语种
        /// </summary>
        /// <param name="languages"></param>
        public static void GetLanguage(out List<IRISRecoginizeLanguageModel> languages)
        {
            languages = new List<IRISRecoginizeLanguageModel>();
            long count = 0;
            // Languages are numbered from 1 to count, and that number becomes the model's id; a
            // count of 0 gives an empty list.
            CmOCRSDKHelper.CmOCRSDK_GetLanguageCount(ref count);
            for (int i = 1; i <= count; i++)
            {
                // The buffer is pre-filled with 256 null characters so the native call has room to
                // write the name into it.
                string name = new string('\0', 256);
                StringBuilder strBuffer = new StringBuilder(name);
                CmOCRSDKHelper.CmOCRSDK_GetLanguageName(i, strBuffer);
                name = strBuffer.ToString();
                languages.Add(new IRISRecoginizeLanguageModel(i, name));
            }                
        }

        /// <summary>
        /// OCR方向检测
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        /// <param name="languageName"></param>
        /// <returns></returns>
        public static bool DetectOrientation(string src, string dst, string languageName)
        {
            // Any nonzero status from the SDK is reported as false.
            var ret = CmOCRSDKHelper.CmOCRSDK_DetectOrientation(src, dst, languageName, 0);
            if (ret != 0)
                return false;
            return true;
        }

        public static bool SetPdfParameter(int type, int count)
        {
            // The SDK's status is stored but not checked, so this method returns true whatever the
            // SDK reports.
            var ret = CmOCRSDKHelper.CmOCRSDK_SetPdfParameter(type, count);
            return true;
        }

        /// <summary>
        /// 处理TTSOCR
        /// </summary>
        /// <param name="srcPath"></param>
        /// <returns></returns>
        public static bool ProcessTTSOCR(List<string> srcPath, string language)
        {
            // -99 means the job has not finished yet: the background task overwrites it with the
            // conversion status, and the calling thread sleeps in 500 ms steps until it changes,
            // so the method blocks until the whole batch is done.
            int ret = -99;
            Task.Factory.StartNew(() =>
            {
                foreach (var item in srcPath)
                {
                    // Every path is queued first, then one conversion call runs on the whole
                    // queue.
                    CmOCRSDKHelper.CmOCRSDK_AddFileToRecognizeList(item);
                }
                ret = CmOCRSDKHelper.CmOCRSDK_ConvertToPreTxt(language);
                LogHelper.LogInfo("CmOCRSDK_ConvertToFile" + ret);
                // Orientation detection is switched back off after each run, so a caller that
                // wants it must call OpenOrientationInExport(true) again before the next job.
                OpenOrientationInExport(false);
            });
            while (ret == -99)
            {
                System.Threading.Thread.Sleep(500);
            }
            if (ret != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 处理OCR
        /// </summary>
        /// <returns></returns>
        public static bool ProcessOCR(List<string> srcPath, string dstPath, string language)
        {
            // Uses the same blocking pattern as ProcessTTSOCR, but the conversion writes its
            // output to dstPath.
            int ret = -99;
            Task.Factory.StartNew(() =>
            {
                foreach (var item in srcPath)
                {
                    CmOCRSDKHelper.CmOCRSDK_AddFileToRecognizeList(item);
                }
                ret = CmOCRSDKHelper.CmOCRSDK_ConvertToFile(dstPath, language);
                LogHelper.LogInfo("CmOCRSDK_ConvertToFile" + ret);
                OpenOrientationInExport(false);
            });
            while (ret == -99)
            {
                System.Threading.Thread.Sleep(500);
            }
            if (ret != 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region OCR条码

        /// <summary>
        /// OCR条码
        /// </summary>
        /// <param name="src"></param>
        /// <param name="codeType"></param>
        /// <param name="recognizationType"></param>
        public static List<string> CodeRecognize(string src, int codeType, int recognizationType)
        {
            List<string> result = new List<string>();
            var src1 = src;
            // codeType 0 selects barcode recognition; any other value selects QR code recognition.
            if (codeType == 0)
            {
                result = BarCodeRecognize(src1);
            }
            else
            {
                result = QRCodeRecognize(src1);
            }
            if (recognizationType == 1)//不需要所有的有效区域，取第一个就可以了
            {
                // For example, three codes found with recognizationType 1 give a one-item list
                // holding only the first; any other recognizationType keeps every result.
                if (result.Count > 1)
                {
                    List<string> resultNew = new List<string>();
                    resultNew.Add(result[0]);
                    result = resultNew;
                }
            }
            return result;
        }

        /// <summary>
        /// ocr条形码
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static List<string> BarCodeRecognize(string src)
        {
            string dst = new string('\0', 256);
            StringBuilder strBuffer = new StringBuilder(dst);
            // The text written into strBuffer is not used; the results are read afterwards through
            // GetBarcodeInfoCount and GetBarcodeInfo, indexed from 0, each into its own
            // 256-character buffer.
            var ret = CmOCRSDKHelper.CmOCRSDK_RecBarcode(0, src, strBuffer, 256);
            int count = CmOCRSDKHelper.CmOCRSDK_GetBarcodeInfoCount();
            List<string> resultList = new List<string>();
            for (int i = 0; i < count; i++)
            {
                string barcode = new string('\0', 256);
                StringBuilder barcodeStrBuffer = new StringBuilder(barcode);
                int length = 256;
                IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(length);
                CmOCRSDKHelper.CmOCRSDK_GetBarcodeInfo(i, barcodeStrBuffer, 256);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
                resultList.Add(barcodeStrBuffer.ToString());
            }
            return resultList;
        }

        /// <summary>
        /// ocr二维码
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static List<string> QRCodeRecognize(string src)
        {
            string dst = new string('\0', 256);
            StringBuilder strBuffer = new StringBuilder(dst);
            // Reads results through the same count and info calls as BarCodeRecognize, so each
            // code is taken by index from 0 to count-1.
            var ret = CmOCRSDKHelper.CmOCRSDK_RecQuickMark(1, src, strBuffer, 256);
            int count = CmOCRSDKHelper.CmOCRSDK_GetBarcodeInfoCount();
            List<string> resultList = new List<string>();
            for (int i = 0; i < count; i++)
            {
                string barcode = new string('\0', 256);
                StringBuilder barcodeStrBuffer = new StringBuilder(barcode);
                CmOCRSDKHelper.CmOCRSDK_GetBarcodeInfo(i, barcodeStrBuffer, 256);
                resultList.Add(barcodeStrBuffer.ToString());
            }
            return resultList;
        }
        #endregion

        #region 进度及取消操作
        /// <summary>
        /// 获得进度
        /// </summary>
        /// <param name="fun"></param>
        public static void GetProcessProgress(ProgressCallBack fun)
        {
            // Only registers the delegate with the SDK and returns at once.
            CmOCRSDKHelper.CmOCRSDK_RegProgressBarCallBack(fun);
        }

        public static void GetOldProcessProgress(OldProgressCallBack fun)
        {
            // Makes the same SDK registration call as GetProcessProgress, but takes the other
            // delegate type.
            CmOCRSDKHelper.CmOCRSDK_RegProgressBarCallBack(fun);
        }

        /// <summary>
        /// 停止OCR处理进程
        /// </summary>
        /// <returns></returns>
        public static bool StopProcess()
        {
            // Asks the SDK to cancel the current job; a nonzero status is reported as false.
            var ret = CmOCRSDKHelper.CmOCRSDK_CancelProcess();
            if (ret != 0)
                return false;
            return true;
        }

        public static void SetCurOCRDicrectory(string navition)
        {
            // The SDK is called before the static field is updated, so CurDirectoryName keeps its
            // old value if the native call throws.
            CmOCRSDKHelper.CmOCRSDK_SetCurDirectory(navition);
            CurDirectoryName = navition;
        }
        #endregion
    }
}
