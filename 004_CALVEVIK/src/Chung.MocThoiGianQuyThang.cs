/*
 * Reads project timing inputs from the info worksheet in the active workbook, either by quarter or
 * by month, and widens worksheet columns to fit their content. The two timing methods read the
 * same year and duration cells, but the sub-year period comes from column C for quarters and
 * column D for months. Both methods return their results through their ref parameters. The column
 * helper works on any worksheet it is given. It changes Excel's screen-update and event settings
 * only while it runs, then restores them.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace CALVEVIK
{
   public partial class Chung
    {
        /// <summary>Tính toán và trả về số năm, số quý cần thiết để thực hiện các phần việc chỉ định.</summary>
        public void mocThoiGian_Quy(ref int namLapDuAn, ref int quyLapDuAn, ref int namCB, ref int quyChuanBi, ref int timeFS_DenCB, ref int timeCB, ref int timeXD, ref int tongThoiGian)
        {
            // The sheet is looked up by the name stored in Bien each time the method runs, so it
            // must exist in whichever workbook is active.
            var ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_thongTin] as Microsoft.Office.Interop.Excel.Worksheet;

            // Text is the cell's displayed text, so a value Excel shows differently, such as
            // "####" in a narrow column, fails TryParse and yields 0.
            Int32.TryParse(ws.Range["B11"].Text, out namLapDuAn);
            Int32.TryParse(ws.Range["C11"].Text, out quyLapDuAn);
            Int32.TryParse(ws.Range["C17"].Text, out tongThoiGian);
            Int32.TryParse(ws.Range["B12"].Text, out namCB);
            Int32.TryParse(ws.Range["C12"].Text, out quyChuanBi);
            // This is the gap in quarters from project setup to preparation. For example, setup in
            // 2024 Q3 and preparation in 2025 Q2 give (2025-2024)*4 + (2-3) = 3.
            timeFS_DenCB = (namCB - namLapDuAn) * 4 + (quyChuanBi - quyLapDuAn);
            // The duration cells are shared with the monthly version, so their units are whatever
            // the sheet holds; nothing here converts them.
            Int32.TryParse(ws.Range["B13"].Text, out timeCB);
            Int32.TryParse(ws.Range["B14"].Text, out timeXD);
        }
        /// <summary>Tính toán và trả về số năm, số tháng cần thiết để thực hiện các phần việc chỉ định.</summary>
        public void mocThoiGian_Thang(ref int namLapDuAn, ref int thangLapDuAn, ref int namCB, ref int thangChuanBi, ref int timeFS_DenCB, ref int timeCB, ref int timeXD, ref int tongThoiGian)
        {
            var ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_thongTin] as Microsoft.Office.Interop.Excel.Worksheet;

            Int32.TryParse(ws.Range["B11"].Text, out namLapDuAn);
            Int32.TryParse(ws.Range["D11"].Text, out thangLapDuAn);
            Int32.TryParse(ws.Range["D17"].Text, out tongThoiGian);
            Int32.TryParse(ws.Range["B12"].Text, out namCB);
            Int32.TryParse(ws.Range["D12"].Text, out thangChuanBi);
            // This is the same gap counted in months. For example, setup in 2024 month 10 and
            // preparation in 2025 month 3 give 12 + (3-10) = 5.
            timeFS_DenCB = (namCB - namLapDuAn) * 12 + (thangChuanBi - thangLapDuAn);
            Int32.TryParse(ws.Range["B13"].Text, out timeCB);
            Int32.TryParse(ws.Range["B14"].Text, out timeXD);
        }

        /// <summary>
        /// Widens each column in the range to fit the cells in rows startRow to endRow, and never
        /// narrows a column.
        /// </summary>
        public static void AutoMoRongCotExcel(Microsoft.Office.Interop.Excel.Worksheet ws, string startCol, string endCol, int startRow, int endRow)
        {
            if (ws == null) throw new ArgumentNullException(nameof(ws));
            if (string.IsNullOrWhiteSpace(startCol)) throw new ArgumentException("startCol không hợp lệ.", nameof(startCol));
            if (string.IsNullOrWhiteSpace(endCol)) throw new ArgumentException("endCol không hợp lệ.", nameof(endCol));
            if (startRow <= 0 || endRow <= 0 || endRow < startRow) throw new ArgumentException("Khoảng dòng không hợp lệ.");


            Microsoft.Office.Interop.Excel.Application app = null;
            Microsoft.Office.Interop.Excel.Range rng = null;

            bool prevScreenUpdating = true;
            bool prevEnableEvents = true;
            Microsoft.Office.Interop.Excel.XlCalculation prevCalc = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationAutomatic;

            try
            {
                // Lấy app từ ws để tránh phụ thuộc Globals
                app = ws.Application;

                // Lưu trạng thái cũ + tắt update để tránh "giật"
                prevScreenUpdating = app.ScreenUpdating;
                prevEnableEvents = app.EnableEvents;
                // Calculation is saved and restored even though this method does not change the
                // mode, so the finally block puts back all three settings it read.
                prevCalc = app.Calculation;

                app.ScreenUpdating = false;
                app.EnableEvents = false;

                // Đảm bảo dữ liệu đã cập nhật trước khi AutoFit
                app.Calculate();

                // The address is built by concatenation, so "B" with row 5 becomes "B5". Column
                // arguments must be letters.
                var startAddr = startCol + startRow;
                var endAddr = endCol + endRow;
                rng = ws.Range[startAddr, endAddr];

                int colCount = rng.Columns.Count;
                for (int c = 1; c <= colCount; c++)
                {
                    Microsoft.Office.Interop.Excel.Range oneCol = null;
                    Microsoft.Office.Interop.Excel.Range colEntire = null;

                    try
                    {
                        oneCol = rng.Columns[c] as Microsoft.Office.Interop.Excel.Range;
                        colEntire = oneCol.EntireColumn;


                        double originalWidth = Convert.ToDouble(colEntire.ColumnWidth);
                        // AutoFit on this one-column slice sizes the whole column only from the
                        // cells within the given rows.
                        oneCol.Columns.AutoFit();
                        double autoWidth = Convert.ToDouble(colEntire.ColumnWidth);

                        // Keeping the larger width means an original 10 with an AutoFit result of
                        // 14 becomes 14, while an AutoFit result of 8 leaves the column at 10.
                        colEntire.ColumnWidth = Math.Max(originalWidth, autoWidth);
                    }
                    finally
                    {
                        // Each column's COM references are released on every pass, including when
                        // AutoFit throws, so none are left held while the loop continues.
                        if (colEntire != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(colEntire);
                        if (oneCol != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(oneCol);
                    }
                }
            }
            finally
            {
                // Khôi phục trạng thái Excel
                if (app != null)
                {
                    app.ScreenUpdating = prevScreenUpdating;
                    app.EnableEvents = prevEnableEvents;
                    app.Calculation = prevCalc;
                }

                // The range is released after the settings are restored, because both steps sit in
                // the same finally block.
                if (rng != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(rng);
                // KHÔNG release Application nếu app được lấy từ ws (trong add-in thường là app hiện tại)
            }
        }
    }
}
