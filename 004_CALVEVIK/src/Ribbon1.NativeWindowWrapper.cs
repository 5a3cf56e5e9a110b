/*
 * Adds to the ribbon class a shared static string and a small wrapper that presents a raw window
 * handle as an IWin32Window, the type Windows Forms APIs accept as an owner window.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using Newtonsoft.Json;
using Excel = Microsoft.Office.Interop.Excel;
using MessageBox = System.Windows.Forms.MessageBox;
using Office = Microsoft.Office.Core;
using Path = System.IO.Path;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace CALVEVIK
{
    public partial class Ribbon1 : RibbonBase
    {
        /// <summary>
        /// Static, so one value is shared by every Ribbon1 instance.
        /// </summary>
        public static string ma = "";

        // Tạo một class wrapper implement IWin32Window
        public class NativeWindowWrapper : System.Windows.Forms.IWin32Window
        {
            /// <summary>
            /// Get-only: the handle cannot change after the constructor sets it.
            /// </summary>
            public IntPtr Handle { get; }

            public NativeWindowWrapper(IntPtr handle)
            {
                Handle = handle;
            }
        }
    }
}
