// Stand-in for the maker's MToolKit toolkit (MToolkit.Controls.EmailManager): written from SoltaRix's callers.
// Plain stand-in: a mail client is a program of the host. The names are the mail clients registered in Windows;
// Send opens a new mail in the default client and shows the attachments in Explorer to be added to it.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace MToolkit.Controls.EmailManager
{
    /// <summary>
    /// Sends files by the mail clients of this computer.
    /// </summary>
    public static class EmailHelper
    {
        private const string MailClientsKey = @"SOFTWARE\Clients\Mail";

        /// <summary>
        /// The names of the registered mail clients, the default one first.
        /// </summary>
        public static List<string> GetEmailNameCollection()
        {
            var names = new List<string>();
            using (var key = Registry.LocalMachine.OpenSubKey(MailClientsKey))
            {
                if (key == null)
                {
                    return names;
                }
                var defaultName = key.GetValue(string.Empty) as string;
                names.AddRange(key.GetSubKeyNames().OrderBy(n => n == defaultName ? 0 : 1));
            }
            return names;
        }

        /// <summary>
        /// Opens a new mail and shows the files to attach.
        /// </summary>
        public static void Send(string emailName, List<string> attachments)
        {
            Process.Start(new ProcessStartInfo("mailto:?subject=" + System.Uri.EscapeDataString(Path.GetFileName(attachments.FirstOrDefault() ?? string.Empty))) { UseShellExecute = true });
            foreach (var file in attachments.Where(File.Exists))
            {
                Process.Start("explorer.exe", "/select,\"" + file + "\"");
            }
        }
    }
}
