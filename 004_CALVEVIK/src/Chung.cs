/*
 * Helpers for an Excel add-in that act on the active workbook. They suspend and restore
 * application settings around bulk work, check for and add sheets, hide and unhide a sheet, and
 * find marker rows in a column. offScr must be paired with onScr or onScrMangLon. These share a
 * static nesting counter and static saved settings, so only the outermost pair saves and restores
 * state. an_Sheet and hien_Sheet share _sheetDaAn, so the sheet hidden by one is the one shown
 * again by the other.
 */
using System.Runtime.InteropServices;
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Security.Cryptography;
using System.Windows.Forms;
using Newtonsoft.Json;
using Mso = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
namespace CALVEVIK
{
    public partial class Chung
    {
        /// <summary>
        /// Settings captured by the outermost offScr and put back by the matching onScr or
        /// onScrMangLon. They are static, so every Chung instance shares them.
        /// </summary>
        static bool _oldScreenUpdating = true;
        static bool _oldEnableEvents = true;
        static bool _oldDisplayAlerts = true;
        static bool _oldInteractive = true;
        static Excel.XlCalculation _oldCalculation;
        static object _oldStatusBar;
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// Show-window command value for restoring a minimized window, as used with
        /// ShowWindowAsync.
        /// </summary>
        private const int SW_RESTORE = 9;
        private static System.Windows.Forms.Control _invoker;
        private const string khoaBiMatHmac = "HMAC_SECRET_PLACEHOLDER";

        /// <summary>
        /// Nesting count of offScr calls not yet matched by a restore call.
        /// </summary>
        static int _depth = 0;

        /// <summary>
        /// Compares names exactly, so case matters. It only looks at the Worksheets collection of
        /// the active workbook and returns false if nothing matches.
        /// </summary>
        public bool kiemTraSheetTonTai(String nameSh)
        {
            bool tt = false;
            foreach (Excel.Worksheet item in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
            {
                if (item.Name == nameSh)
                {
                    tt = true;
                    break;
                }
            }
            return tt;
        }
        public void offScr()
        {
            Excel.Application app = Globals.ThisAddIn.Application;
            _depth++;
            // Nested calls only raise the count. Saving again here would record the
            // already-suspended values as the "old" ones.
            if (_depth > 1) return;

            _oldScreenUpdating = app.ScreenUpdating;
            _oldEnableEvents = app.EnableEvents;
            _oldDisplayAlerts = app.DisplayAlerts;
            _oldInteractive = app.Interactive;
            _oldCalculation = app.Calculation;
            // The status bar is saved but not changed, so any text written to it during the work
            // is undone by the restore.
            _oldStatusBar = app.StatusBar;

            app.ScreenUpdating = false;
            app.EnableEvents = false;
            app.DisplayAlerts = false;
            app.Interactive = false;
            app.Calculation = Excel.XlCalculation.xlCalculationManual;
        }

        public void onScr(bool calculateOnceBeforeRestore = true)
        {
            Excel.Application app = Globals.ThisAddIn.Application;
            // An unmatched call resets the count and does nothing, so an extra restore cannot push
            // the count negative.
            if (_depth <= 0) { _depth = 0; return; }
            _depth--;
            // Example: two offScr calls give a depth of 2. The first onScr drops it to 1 and
            // returns here. The second drops it to 0 and restores.
            if (_depth > 0) return;

            try
            {
                // The recalculation runs while calculation is still manual. Because it sits in a
                // try block, the finally block restores the settings even if the recalculation
                // throws, and the exception still propagates.
                if (calculateOnceBeforeRestore)
                    app.Calculate();
            }
            finally
            {
                app.Calculation = _oldCalculation;
                app.Interactive = _oldInteractive;
                app.DisplayAlerts = _oldDisplayAlerts;
                app.EnableEvents = _oldEnableEvents;
                app.ScreenUpdating = _oldScreenUpdating;
                app.StatusBar = _oldStatusBar;

                if (_depth < 0) _depth = 0;
            }
        }
        /// <summary>
        /// Same pairing and restore as onScr. The only difference is that fullRebuild selects
        /// CalculateFullRebuild instead of Calculate for the final recalculation.
        /// </summary>
        public void onScrMangLon(bool calculateOnceBeforeRestore = true, bool fullRebuild = false)
        {
            Excel.Application app = Globals.ThisAddIn.Application;
            if (_depth <= 0) { _depth = 0; return; }
            _depth--;
            if (_depth > 0) return;

            try
            {
                if (calculateOnceBeforeRestore)
                {
                    // Ép Excel tính toán lại toàn bộ công thức độc lập
                    if (fullRebuild)
                        app.CalculateFullRebuild();
                    else
                        app.Calculate();
                }
            }
            finally
            {
                app.Calculation = _oldCalculation;
                app.Interactive = _oldInteractive;
                app.DisplayAlerts = _oldDisplayAlerts;
                app.EnableEvents = _oldEnableEvents;
                app.ScreenUpdating = _oldScreenUpdating;
                app.StatusBar = _oldStatusBar;

                if (_depth < 0) _depth = 0;
            }
        }
        public void tao_SheetMoi()
        {
            var wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            // === THÊM SHEET: 1.GPMB (sau I.TMDT) ===
            Worksheet wsGPMB = (Worksheet)Globals.ThisAddIn.Application.Worksheets.Add(After: wb.Worksheets["I.TMDT"]);
            wsGPMB.Name = "1.GPMB";
        }
        // The sheet an_Sheet hid last; once hidden it can no longer be the active sheet.
        static Worksheet _sheetDaAn;
        public void an_Sheet()
        {
            var wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Worksheet ws = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            // The sheet is set to very hidden, which the Excel UI cannot unhide, and it is
            // recorded only if it was visible.
            if (ws.Visible == XlSheetVisibility.xlSheetVisible)
            {
                ws.Visible = XlSheetVisibility.xlSheetVeryHidden;
                _sheetDaAn = ws;
            }
        }
        public void hien_Sheet()
        {
            var wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            // Falls back to the active sheet when no sheet has been recorded. _sheetDaAn is not
            // cleared, so later calls keep targeting the last sheet hidden.
            Worksheet ws = _sheetDaAn ?? (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            if (ws.Visible == XlSheetVisibility.xlSheetVeryHidden)
            {
                ws.Visible = XlSheetVisibility.xlSheetVisible;
            }
        }
        public int timDongDau(String nameCot, int sttCot, String ndDau)
        {
            int so_dongdau = 1;
            Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Worksheet ws = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            int so_dong = ws.Range[nameCot + ":" + nameCot].Rows.Count;
            // The scan stops at the last non-empty cell found by moving up from the bottom row of
            // column sttCot. The text is compared in column nameCot.
            int so_dong_tim_kiem = (int)ws.Cells[so_dong, sttCot].End(XlDirection.xlUp).Row;
            for (int i = 1; i <= so_dong_tim_kiem; i++)
            {
                Range dong = ws.Range[nameCot + i.ToString()];
                string noi_dung_kiem_tra = dong.Text.ToUpper();
                ndDau = ndDau.ToUpper();
                if (noi_dung_kiem_tra == ndDau)
                {
                    // Returns the row after the first match, or 1 if nothing matches. Example:
                    // "STT" in row 5 gives 6.
                    so_dongdau = i + 1;
                    break;
                }
            }
            return so_dongdau;
        }
        public int timDongDauNameSheet(String nameSheet, String nameCot, int sttCot, String ndDau)
        {
            int so_dongdau = 1;
            Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Worksheet ws = wb.Worksheets[nameSheet];
            int so_dong_tim_kiem = (int)ws.Cells[ws.Rows.Count, sttCot].End(XlDirection.xlUp).Row;
            for (int i = 1; i <= so_dong_tim_kiem; i++)
            {
                Range dong = ws.Range[nameCot + i.ToString()];
                // Null cell text counts as empty. Both sides are trimmed and upper-cased, so
                // spacing and case differences still match.
                string noi_dung_kiem_tra = (dong.Text ?? "").ToString().Trim().ToUpper();
                ndDau = ndDau.Trim().ToUpper();
                if (noi_dung_kiem_tra == ndDau)
                {
                    so_dongdau = i + 1;
                    break;
                }
            }
            return so_dongdau;
        }
        public int timDongCuoi(String nameCot, int sttCot, String ndCuoi)
        {
            int so_dongcuoi = 1;
            Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Worksheet ws = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            int so_dong = ws.Range[nameCot + ":" + nameCot].Rows.Count;
            int so_dong_tim_kiem = (int)ws.Cells[so_dong, sttCot].End(XlDirection.xlUp).Row;
            for (int i = 1; i <= so_dong_tim_kiem; i++)
            {
                Range dong = ws.Range[nameCot + i.ToString()];
                string noi_dung_kiem_tra = dong.Text.ToUpper();
                ndCuoi = ndCuoi.ToUpper();
                if (noi_dung_kiem_tra == ndCuoi)
                {
                    // Returns the row before the first match, or 1 if nothing matches. Example: a
                    // marker in row 20 gives 19.
                    so_dongcuoi = i - 1;
                    break;
                }
            }
            return so_dongcuoi;
        }
    }
}
