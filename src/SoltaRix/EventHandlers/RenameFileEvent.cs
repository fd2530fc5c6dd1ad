/*
 * Event payload carrying a rename's old and new path strings.
 */
using System;

namespace SoltaRix.EventHandlers
{
    public class RenameFileEvent : EventArgs
    {
        public string OldPath { get; set; }
        public string NewPath { get; set; }
    }
}
