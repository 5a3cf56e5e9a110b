/*
 * Helpers for an Excel add-in that work on worksheets through Excel interop. They number rows,
 * find last filled rows, insert and hide rows, find the cell whose formula links to a given cell,
 * turn hex colours into Excel colour values, bring the Excel window back to the front, and append
 * errors to a log file. Most instance helpers act on the active sheet or on a worksheet passed in.
 * The two formula-search methods acquire COM range objects and release each one in a finally
 * block, so nothing is left held when they return or throw.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System.Data.SQLite;
using System.Management;
using Microsoft.CSharp.RuntimeBinder;

namespace CALVEVIK
{
    public partial class Chung
    {
        /// <summary>
        /// Writes a running count 1, 2, 3… into column tenCotTT for each row in dongDau..dongCuoi
        /// whose cell in tenCotCheck shows non-empty text, on the active sheet. For example, rows 3
        /// to 6 with check cells "x", "", "y", "z" get 1 in row 3, 2 in row 5 and 3 in row 6. Row
        /// 4's number cell is left as it was, not cleared.
        /// </summary>
        public void danhSoThuTu(int dongDau, int dongCuoi, string tenCotTT, string tenCotCheck)
        {
            var wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Worksheet workSheet = Globals.ThisAddIn.Application.ActiveSheet;
            int i = 0;
            for (int dong = dongDau; dong <= dongCuoi; dong++)
            {
                Range rgCheck = workSheet.Range[tenCotCheck + dong];
                if (rgCheck.Text != "")
                {
                    i++;
                    workSheet.Range[tenCotTT + dong].Value = i;
                }
            }
        }

        /// <summary>
        /// Appends one block per call: a timestamp header, the context if one is given, the
        /// message, the full exception text with stack trace, the user and machine names, then an
        /// 80-dash separator. Any failure inside, including a null ex, is caught, so logging never
        /// throws to the caller.
        /// </summary>
        public static void ghiLoi(Exception ex, string context = "")
        {
            try
            {
                using (var writer = new System.IO.StreamWriter(LogFile, true))
                {
                    writer.WriteLine("===== Lỗi xảy ra lúc: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " =====");

                    if (!string.IsNullOrEmpty(context))
                    {
                        writer.WriteLine("Ngữ cảnh: " + context);
                    }

                    writer.WriteLine("Thông báo lỗi: " + ex.Message);
                    writer.WriteLine("Chi tiết lỗi:\n" + ex.ToString());
                    writer.WriteLine("Tên người dùng: " + Environment.UserName);
                    writer.WriteLine("Máy tính: " + Environment.MachineName);
                    writer.WriteLine(new string('-', 80));
                }
            }
            catch
            {
                // Không ném lỗi ra ngoài, im lặng nếu ghi không được
            }
        }

        /// <summary>
        /// Starts from the sheet's last row in the given column and jumps up with End(xlUp) to the
        /// nearest filled cell, returning its row. An entirely empty column gives row 1.
        /// </summary>
        public int TimDongCuoiTenCot(Worksheet ws, string tenCot)
        {
                Range rng = ws.Columns[tenCot];
                return ((Range)rng.Cells[ws.Rows.Count, 1].End[XlDirection.xlUp]).Row;
        }

        /// <summary>
        /// Scans upward from dongKetThuc to dongBatDau and returns the first row whose cell holds a
        /// value with non-blank displayed text. A cell showing only spaces counts as empty because
        /// of Trim. Returns -1 when every cell in the span is empty or the span is reversed.
        /// </summary>
        public int TimDongCuoiCoGiaTriTrongVung(Worksheet ws, string tenCot, int dongBatDau, int dongKetThuc)
        {
            for (int dong = dongKetThuc; dong >= dongBatDau; dong--)
            {
                string diaChi = tenCot + dong;
                Microsoft.Office.Interop.Excel.Range cell = ws.Range[diaChi];

                if (cell != null && cell.Value2 != null && cell.Text.ToString().Trim() != "")
                {
                    return dong;
                }
            }
            // Không tìm thấy dòng có giá trị
            return -1;
        }

        /// <summary>
        /// Works on the active sheet, not on a sheet looked up by tenSheetThemDong. Inserts a whole
        /// row at viTriDongCanThem, shifting existing rows down and copying format from the row
        /// above.
        /// </summary>
        public void insertDong(string tenSheetThemDong, int viTriDongCanThem)
        {
            var wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Worksheet ws = Globals.ThisAddIn.Application.ActiveSheet;
            ((Range)ws.Rows[viTriDongCanThem]).EntireRow.Insert(XlInsertShiftDirection.xlShiftDown, XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
        }

        /// <summary>
        /// Tìm số dòng (Row) chứa công thức link thuận đến một ô cụ thể trong một worksheet.
        /// </summary>
        /// <param name="ws">Worksheet cần tìm bên trong.</param>
        /// <param name="diaChiONguon">Địa chỉ của ô nguồn mà các công thức sẽ trỏ đến (ví dụ: "A1").</param>
        /// <param name="diaChiRangeTim">Địa chỉ Range để tìm kiếm công thức (ví dụ: "A1:T100").</param>
        /// <returns>Số dòng chứa công thức phù hợp, hoặc -1 nếu không tìm thấy.</returns>
        public static int TimDongTheoOThamChieuTrongRange(Worksheet ws, string diaChiONguon, string diaChiRangeTim)
        {
            if (ws == null) throw new ArgumentNullException(nameof(ws));
            if (string.IsNullOrWhiteSpace(diaChiONguon)) throw new ArgumentException("Địa chỉ ô nguồn không hợp lệ.", nameof(diaChiONguon));
            if (string.IsNullOrWhiteSpace(diaChiRangeTim)) throw new ArgumentException("Địa chỉ range tìm kiếm không hợp lệ.", nameof(diaChiRangeTim));

            Range rangeTarget = null;
            Range rangeSearch = null;
            Range rangeWithFormulas = null;
            Range currentFormulaCell = null;

            try
            {
                // The address is read without dollar signs, so a source of "$B$2" becomes "B2"
                // before it is passed to the link check with the sheet name.
                rangeTarget = ws.Range[diaChiONguon];
                rangeSearch = ws.Range[diaChiRangeTim];

                string sheetName = ws.Name;
                string targetCellRef = rangeTarget.get_Address(false, false,
                    XlReferenceStyle.xlA1);

                try
                {
                    // SpecialCells throws when the search range holds no formula cells, so that
                    // case is reported as not found (-1).
                    rangeWithFormulas = rangeSearch.SpecialCells(XlCellType.xlCellTypeFormulas);
                }
                catch (Exception)
                { return -1; }

                foreach (Range cell in rangeWithFormulas.Cells)
                {
                    currentFormulaCell = cell;
                    // Cells are checked in the order Excel yields them, and the first match wins.
                    // A Formula that is not a string is passed as null.
                    if (LaCongThucLinkThuanToiO(currentFormulaCell.Formula as string, sheetName, targetCellRef))
                    {
                        // Row is read before the finally block runs, and that block releases the
                        // matched cell left in currentFormulaCell.
                        return currentFormulaCell.Row;
                    }
                    // Each non-matching cell is released right away and the variable cleared, so
                    // the finally block does not release it a second time.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(currentFormulaCell);
                    currentFormulaCell = null;
                }
                return -1;
            }
            finally
            {
                if (currentFormulaCell != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(currentFormulaCell);
                if (rangeWithFormulas != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeWithFormulas);
                if (rangeSearch != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeSearch);
                if (rangeTarget != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeTarget);
            }
        }

        /// <summary>
        /// Tìm số cột (Column) chứa công thức link thuận đến một ô cụ thể trong một worksheet.
        /// </summary>
        public static int TimCotTheoOThamChieuTrongRange(Worksheet ws, string diaChiONguon, string diaChiRangeTim)
        {
            if (ws == null) throw new ArgumentNullException(nameof(ws));
            if (string.IsNullOrWhiteSpace(diaChiONguon)) throw new ArgumentException("Địa chỉ ô nguồn không hợp lệ.", nameof(diaChiONguon));
            if (string.IsNullOrWhiteSpace(diaChiRangeTim)) throw new ArgumentException("Địa chỉ range tìm kiếm không hợp lệ.", nameof(diaChiRangeTim));

            Range rangeTarget = null;
            Range rangeSearch = null;
            Range rangeWithFormulas = null;
            Range currentFormulaCell = null;

            try
            {
                rangeTarget = ws.Range[diaChiONguon];
                rangeSearch = ws.Range[diaChiRangeTim];

                string sheetName = ws.Name;
                string targetCellRef = rangeTarget.get_Address(false, false,
                    XlReferenceStyle.xlA1);

                try
                {
                    rangeWithFormulas = rangeSearch.SpecialCells(XlCellType.xlCellTypeFormulas);
                }
                catch (Exception)
                { return -1; }

                foreach (Range cell in rangeWithFormulas.Cells)
                {
                    currentFormulaCell = cell;
                    if (LaCongThucLinkThuanToiO(currentFormulaCell.Formula as string, sheetName, targetCellRef))
                    {
                        return currentFormulaCell.Column;
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(currentFormulaCell);
                    currentFormulaCell = null;
                }
                return -1;
            }
            finally
            {
                if (currentFormulaCell != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(currentFormulaCell);
                if (rangeWithFormulas != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeWithFormulas);
                if (rangeSearch != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeSearch);
                if (rangeTarget != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(rangeTarget);
            }
        }

        /// <summary>
        /// First unhides every row in dongDau..dongCuoi, then hides each row whose value in column
        /// cotKiemTra is zero or more. An empty cell, or text that does not parse as a number,
        /// leaves val at 0, so that row is hidden too. Only rows with a negative number stay
        /// visible. Returns without change for a null sheet or reversed bounds.
        /// </summary>
        public void anDongTheoGiaTriCot(Worksheet ws, int dongDau, int dongCuoi, int cotKiemTra)
        {
            if (ws == null) return;
            if (dongDau > dongCuoi) return;

            // Hiển thị lại tất cả các hàng trong vùng đích trước khi bắt đầu
            ws.Rows[$"{dongDau}:{dongCuoi}"].Hidden = false;

            // Duyệt qua từng hàng trong vùng đích
            for (int i = dongDau; i <= dongCuoi; i++)
            {
                // Lấy giá trị của ô trong hàng i đã xử lý, cột cotKiemTra
                object cellValue = ws.Cells[i, cotKiemTra].Value2;
                double val = 0;
                if (cellValue != null) double.TryParse(cellValue.ToString(), out val);
                if (val >= 0)
                {
                    // Nếu giá trị không âm thì ẩn hàng
                    ws.Rows[i].Hidden = true;
                }
            }
        }

        /// <summary>
        /// Expects six hex digits after any '#' is stripped, as RRGGBB. For "#FF8000", r=255,
        /// g=128, b=0, and ToOle packs them as 255 + 128·256 = 33023. Fewer than six digits throws
        /// ArgumentOutOfRangeException, and non-hex characters throw FormatException.
        /// </summary>
        public static int maMauExcel_TheoMaHex(string hex)
        {
            hex = hex.Replace("#", "");
            int r = Convert.ToInt32(hex.Substring(0, 2), 16);
            int g = Convert.ToInt32(hex.Substring(2, 2), 16);
            int b = Convert.ToInt32(hex.Substring(4, 2), 16);
            return System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(r, g, b));
        }

        /// <summary>
        /// Uses Excel's main window handle and its current state, so the window comes back the same
        /// way it was left.
        /// </summary>
        public void HienExcelKhiDongWinform()
        {
            Microsoft.Office.Interop.Excel.Application xlApp = Globals.ThisAddIn.Application;

            IntPtr hwnd = new IntPtr(xlApp.Hwnd);
            XlWindowState windowState = xlApp.WindowState;

            switch (windowState)
            {
                case XlWindowState.xlMinimized:
                    ShowWindowAsync(hwnd, SW_RESTORE); // Khôi phục từ minimized
                    break;
                case XlWindowState.xlMaximized:
                    ShowWindowAsync(hwnd, 3); // Hiển thị cửa sổ đã maximized
                    break;
                default: // xlNormal
                    ShowWindowAsync(hwnd, 5); // Hiển thị cửa sổ bình thường
                    break;
            }

            // Runs after the show call so the restored window also gets focus.
            SetForegroundWindow(hwnd);
        }
    }
}
