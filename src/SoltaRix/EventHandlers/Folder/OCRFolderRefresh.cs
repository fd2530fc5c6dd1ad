/*
 * Carries no data; raising the event is itself the refresh signal.
 */
using System;

namespace SoltaRix.EventHandlers.Folder
{
    public class OCRFolderRefresh : EventArgs
    {
    }
}
