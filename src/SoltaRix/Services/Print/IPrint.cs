/*
 * Contract to print a list of folder paths and to check whether one file can be printed.
 */
using System.Collections.Generic;
using SoltaRix.Models.FolderView;
using System.Windows.Interop;

namespace SoltaRix.Services.Print
{
    public interface IPrint
    {
        void Print(List<string> printFolderPath);

        void CanPrint(FolderPreviewModel currentFile);
    }
}
