/*
 * Event payload carrying a single file name string, FileName.
 */
using System;

namespace SoltaRix.EventHandlers
{
    class CreatPDFAddFileEventArgs : EventArgs
    {

        public string FileName { get; set; }

    }
}
