/*
 * Event data carrying an enable flag together with the current and total process counts.
 */
using System;

namespace SoltaRix.EventHandlers.NavigationBar
{
    public class IsEnableMaxProcEvetArgs : EventArgs
    {
        public bool IsEnable { get; set; }
        public int CurProcessNum { get; set; }
        public int AllProcessNum { get; set; }
    }
}
