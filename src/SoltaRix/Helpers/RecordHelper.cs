/*
 * Wraps the native VideoRecord screen recorder behind one shared instance. Init registers the
 * license and checks components. Start initializes the library and records the whole primary
 * screen, with the microphone, to the given path; Stop ends the recording and uninitializes.
 * Library errors are read into a byte buffer and logged rather than thrown.
 */
using System;
using System.Text;
using MToolkit.Log;
using RecordVideoDemo.Helper;
using System.Windows;


namespace SoltaRix.Helpers
{
    public class RecordHelper
    {
        /// <summary>
        /// Created when the type loads and shared through Instance.
        /// </summary>
        private static RecordHelper instance = new RecordHelper();
        public static RecordHelper Instance
        {
            get
            {
                return instance;
            }
        }
        private volatile bool IsEnableds = false; 

        const int PackSize = 1024;
        const int ErrorPackSize = 2048;

        public void Init()
        {
            VideoRecord.ScnLib_SetLicenseA(
                "LicenseUser",
            "licensee@company.example",
            "YOUR-LICENSE-KEY");

            if (!VideoRecord.ScnLib_CheckComponents())
            {
                var error = new Byte[ErrorPackSize];
                // The message is read into a 2048-byte buffer and decoded with Encoding.Default.
                // The decoded string keeps the buffer's full length, including any trailing zero
                // bytes.
                VideoRecord.ScnLib_GetErrorMessageA(error, ErrorPackSize);
                string msg = System.Text.Encoding.Default.GetString(error);
              
                LogHelper.LogError("record init eror msg:" + msg);
            }
        }

        public void Start(string path)
        {
            // Nothing happens if a recording is already running, so a second Start keeps the first
            // recording.
            if (!VideoRecord.ScnLib_IsRecording())
            {
                if (!VideoRecord.ScnLib_Initialize(false))
                {

                    //// Return the original Delphi error message.
                    var error = new Byte[ErrorPackSize];
                    VideoRecord.ScnLib_GetErrorMessageA(error, ErrorPackSize);
                    string msg = System.Text.Encoding.Default.GetString(error);

                    LogHelper.LogError("ScnLib_Initialize error msg:" + msg);
                    // A failed initialize is logged and the library uninitialized; nothing is
                    // thrown to the caller.
                    VideoRecord.ScnLib_Uninitialize();
                    return;
                }

                // The record region and the output resolution both use the primary screen size
                // that SystemParameters reports, so the output resolution equals the region size.
                int resolutionX = (int)SystemParameters.PrimaryScreenWidth;
                int resolutionY = (int)SystemParameters.PrimaryScreenHeight;

                VideoRecord.ScnLib_SetRecordRegion(0, 0, resolutionX, resolutionY);
                VideoRecord.ScnLib_SetVideoPathA(path);
                VideoRecord.ScnLib_RecordMicrophone(true);
           
                var newResolutionX = resolutionX;
                var newResolutionY = resolutionY;

                VideoRecord.ScnLib_SetVideoResolution(newResolutionX, newResolutionY);

                if (!VideoRecord.ScnLib_StartRecording())
                {

                    //// Return the original Delphi error message.
                    var error = new Byte[ErrorPackSize];
                    VideoRecord.ScnLib_GetErrorMessageA(error, ErrorPackSize);
                    string msg = System.Text.Encoding.Default.GetString(error);

                    LogHelper.LogError("ScnLib_StartRecording error msg:" + msg);
                    // On a failed start, stop and uninitialize run in that order before returning.
                    VideoRecord.ScnLib_StopRecording();
                    VideoRecord.ScnLib_Uninitialize();
                    return;
                }

            }

        }

        public void Stop()
        {
            // Acts only while recording, and stops before uninitializing, the same cleanup order
            // Start uses.
            if (VideoRecord.ScnLib_IsRecording())
            {
                IsEnableds = false;

                VideoRecord.ScnLib_StopRecording();
                VideoRecord.ScnLib_Uninitialize();
            }
        }

    }
}
