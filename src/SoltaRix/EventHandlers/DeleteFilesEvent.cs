/*
 * Event payload carrying one file path string in File.
 */
using System;
using System.IO;

namespace SoltaRix.EventHandlers
{
    public class DeleteFilesEvent : EventArgs
    {
        public string File { get; set; }
    }
}
