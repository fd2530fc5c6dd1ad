/*
 * Small file helpers for text output: append one line, create an empty file, and test whether a
 * file exists. The first two report success as a bool and log their failures.
 */
using MToolkit.Log;
using System;
using System.IO;
using System.Text;

namespace SoltaRix.Services.Navigation
{
    public class TextService : ITextService
    {
        public bool AppendText(string path, string content)
        {
            try
            {
                // FileMode.Append creates the file when it is missing and positions writes at its
                // end.
                using (var fs = new FileStream(path, FileMode.Append))
                {
                    using (var sw = new StreamWriter(fs,Encoding.Default))
                    {
                        sw.WriteLine(content);
                    }
                }
            }
            catch (IOException e)
            {
                LogHelper.LogError(e);
                return false;
            }
            return true;
        }

        public bool CreateText(string targetPath)
        {
            var create = false;
            try
            {
                // File.Create truncates an existing file to zero length. The stream is disposed at
                // once so the file is not left open.
                var stream = File.Create(targetPath);
                stream.Dispose();
                create = true;
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                create = false;
            }
            return create;

        }

        public bool TextIsExist(string path)
        {
            return File.Exists(path);
        }
    }
}
