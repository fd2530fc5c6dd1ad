/*
 * Converts a WAV file to MP3 by running ffmpeg from an AudioConvert folder under the application
 * base directory through a redirected cmd.exe. InitParam configures the single Process object and
 * the command line and must succeed first; Start then runs the conversion on a new thread, while
 * ConvertBySync runs it on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.IO;
using MToolkit.Log;

namespace SoltaRix.Services
{
    public class WavToMp3Svc:IDisposable
    {
        public static WavToMp3Svc Instance
        {
            get
            {
                return WavToMp3Svc.instance;
            }
            set
            {
                WavToMp3Svc.instance = value;
            }
        }

        private Process process = new Process();
        private string paramLine = "";
        private string cmdPath = @"C:\Windows\System32\cmd.exe";
        private Thread thread; 
        private string InputFile=string.Empty;
        public void Start()
        {
           thread = new Thread(Convert);
           thread.Start();
        }

        private void Convert()
        {
            try
            {
                process.Start();
                // Reading output and error asynchronously keeps the redirected pipes drained so
                // the child does not stall on a full buffer.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // Appending &exit makes cmd quit after ffmpeg, so WaitForExit can return before
                // its 60-second limit.
                process.StandardInput.WriteLine(paramLine + "&exit");
                process.StandardInput.AutoFlush = true;
                process.WaitForExit(60000);
                process.CancelOutputRead();
                process.CancelErrorRead();
                // If the 60 seconds pass, Close only frees this Process object's resources; it
                // does not end cmd or ffmpeg.
                process.Close();
            }
            catch (Exception ex)
            {
                if (process != null)
                {
                    process.Close();
                }
                LogHelper.LogError("Convert wav to mp3 error:" + ex.StackTrace);
            }
           
        }

        public bool InitParam(string inputFile, string outFile)
        {
            if (!File.Exists(cmdPath))
                return false;
            // Paths are wrapped in double quotes in the command, so a path containing one is
            // refused and InitParam returns false without touching StartInfo.
            if ((inputFile + outFile).IndexOf('"') >= 0)
                return false;
            process.StartInfo.FileName = cmdPath;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.CreateNoWindow = true;
            string audioConvertPath = AppDomain.CurrentDomain.BaseDirectory + @"AudioConvert";
            // -y lets ffmpeg overwrite an existing output file without asking.
            paramLine = "cd " + audioConvertPath + " & ffmpeg -i \"" + inputFile + "\" -f mp3 -acodec libmp3lame -y \"" + outFile + "\"";
            return true;
        }

        public void ConvertBySync()
        {
            // Unlike Convert, nothing here catches exceptions, so a failed start reaches the
            // caller.
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            process.StandardInput.WriteLine(paramLine + "&exit");
            process.StandardInput.AutoFlush = true;
            process.WaitForExit(60000);
            process.CancelOutputRead();
            process.CancelErrorRead();
            process.Close();
        }

        public void CombineWav(List<string> inputFiles, string outputfullName)
        {
        }

        public void CombineMp3(List<string> inputFiles, string outputfullName)
        {
        }

        public void Dispose()
        {
            if (thread != null)
            {
                thread.Abort();
                thread = null;
            }
            if (process != null)
            {
                process.Close();
                process = null;
            }
        }

        static WavToMp3Svc instance = new WavToMp3Svc();
    }
}
