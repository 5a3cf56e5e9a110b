/*
 * Helpers for an Excel add-in that find rows and columns on a named sheet of the active workbook
 * by matching cell text without regard to case, and that colour, number-format or delete ranges.
 * The row finders scan one column downward, stopping at the last non-empty cell found with
 * End(xlUp). The column finders scan one row and read a merged cell through the top-left cell of
 * its merge area. Each lookup fetches the sheet again by name, so calls share no state. The
 * formatting helpers act directly on the range they are given.
 */
using Microsoft.Office.Interop.Excel;
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{


    public partial class Chung
    {
        
        /// <summary>
        /// Returns the row just above the first cell in column nameCot whose text equals ndCuoi,
        /// ignoring case. Example: a match at row 10 returns 9, and a match at row 1 returns 0.
        /// With no match it returns 1.
        /// </summary>
        public int timDongCuoiNameSheet(string nameSheet, string nameCot, int sttCot, string ndCuoi)
        {
            int timDong = 1;
            Microsoft.Office.Interop.Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Worksheet sheetDanhSach = wb.Worksheets[nameSheet];
            // Rows.Count of a whole column is the sheet's last row number, and End(xlUp) from
            // there reaches the last non-empty cell of column sttCot. The scan limit therefore
            // comes from sttCot, while the cells compared come from nameCot.
            int dongCuoi = sheetDanhSach.Range[nameCot + ":" + nameCot].Rows.Count;
            int rowMax = sheetDanhSach.Cells[dongCuoi, sttCot].End(Excel.XlDirection.xlUp).Row;

            int i = 1;
            for (; i <= rowMax; i++)
            {
                Microsoft.Office.Interop.Excel.Range r = sheetDanhSach.Range[nameCot + i.ToString()];
                // Text is the string Excel displays, so numbers are compared in their formatted
                // form. Case is ignored but surrounding spaces are not trimmed.
                string noiDung = r.Text.ToUpper();
                ndCuoi = ndCuoi.ToUpper();
                if (noiDung == ndCuoi)
                {
                    timDong = i - 1;
                    break;
                }
            }
            return timDong;
        }

        /// <summary>
        /// Uses the same search as timDongCuoiNameSheet but returns the matching row itself. It
        /// returns 1 both for a match in row 1 and for no match at all.
        /// </summary>
        public int timDong_TheoNoiDungCell(string nameSheet, string nameCot, int sttCot, string ndCuoi)
        {
            int timDong = 1;
            Microsoft.Office.Interop.Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Worksheet sheetDanhSach = wb.Worksheets[nameSheet];
            int dongCuoi = sheetDanhSach.Range[nameCot + ":" + nameCot].Rows.Count;
            int rowMax = sheetDanhSach.Cells[dongCuoi, sttCot].End(Excel.XlDirection.xlUp).Row;

            int i = 1;
            for (; i <= rowMax; i++)
            {
                Microsoft.Office.Interop.Excel.Range r = sheetDanhSach.Range[nameCot + i.ToString()];
                string noiDung = r.Text.ToUpper();
                ndCuoi = ndCuoi.ToUpper();
                if (noiDung == ndCuoi)
                {
                    timDong = i;
                    break;
                }
            }
            return timDong;
        }

        /// <summary>
        /// Returns the column just after the first cell in row sttDong whose trimmed text matches
        /// ndDau, ignoring case. Example: a header in column C (3) returns 4. With no match, or on
        /// an empty row, it returns 1.
        /// </summary>
        public int timCotDauNameSheet(string nameSheet, int sttDong, string ndDau)
        {
            int iTimCotDau = 1;
            Microsoft.Office.Interop.Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Worksheet sheetDanhSach = wb.Worksheets[nameSheet];

            Microsoft.Office.Interop.Excel.Range rowRange = sheetDanhSach.Rows[sttDong];
            // Wildcard Find over the row gives the first and last non-empty columns (the forward
            // search starts after the row's last cell, so column A is found too); on an empty row
            // both become -1 and the loop never runs.
            int colStart = rowRange.Find("*", rowRange.Cells[1, rowRange.Columns.Count], Excel.XlFindLookIn.xlValues, Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByColumns, Excel.XlSearchDirection.xlNext, false)?.Column ?? -1;
            int colEnd = rowRange.Find("*", Type.Missing, Excel.XlFindLookIn.xlValues, Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByColumns, Excel.XlSearchDirection.xlPrevious, false)?.Column ?? -1;
            string target = (ndDau ?? "").Trim().ToUpperInvariant();
            for (int colIndex = colStart; colIndex >= 1 && colIndex <= colEnd; colIndex++)
            {
                Microsoft.Office.Interop.Excel.Range cell = sheetDanhSach.Cells[sttDong, colIndex];
                object cellValue = null;
                if (cell != null)
                {
                    // A merged cell takes its value from the top-left cell of its merge area, so
                    // every column it spans matches. The leftmost of those columns wins because
                    // the loop breaks at the first match.
                    cellValue = Convert.ToBoolean(cell.MergeCells)
                        ? cell.MergeArea.Cells[1, 1].Value2
                        : cell.Value2;
                }

                if ((Convert.ToString(cellValue) ?? "").Trim().ToUpperInvariant() == target)
                {
                    iTimCotDau = colIndex + 1;
                    break;
                }
            }
            return iTimCotDau;
        }

        // Tim cot theo noi dung text (co ho tro o merge).
        public int timCotTheoNoiDungNameSheet(string nameSheet, int sttDong, string ndCanTim)
        {
            Microsoft.Office.Interop.Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Worksheet wsTarget = wb.Worksheets[nameSheet];
            string target = (ndCanTim ?? "").Trim().ToUpperInvariant();

            // The scan covers only the columns of UsedRange. Example: a used range of B:F gives
            // start 2 and end 6. The method returns -1 when no cell matches.
            Microsoft.Office.Interop.Excel.Range usedRange = wsTarget.UsedRange;
            int start = usedRange.Column;
            int end = usedRange.Column + usedRange.Columns.Count - 1;

            for (int col = start; col <= end; col++)
            {
                Microsoft.Office.Interop.Excel.Range cell = wsTarget.Cells[sttDong, col];
                if (LayTextSoSanh(cell) == target)
                    return col;
            }

            return -1;
        }

        /// <summary>
        /// Produces the trimmed, upper-case text of a cell, reading a merged cell from its top-left
        /// cell. An empty cell gives "", so an empty or null search text matches the first blank
        /// cell.
        /// </summary>
        private string LayTextSoSanh(Microsoft.Office.Interop.Excel.Range cell)
        {
            object value = null;
            if ((bool)cell.MergeCells)
            {
                Microsoft.Office.Interop.Excel.Range area = cell.MergeArea;
                value = area.Cells[1, 1].Value2;
            }
            else
            {
                value = cell.Value2;
            }
            // Chuẩn hóa (trim, viết hoa).
            return (Convert.ToString(value)?.Trim().ToUpperInvariant() ?? "");
        }

        #region từ màu range nhập số liệu

        public static void toMauRangeNhapSoLieu(
            Microsoft.Office.Interop.Excel.Worksheet ws,
            Microsoft.Office.Interop.Excel.Range rng)
        {
            // Both arguments must be non-null, otherwise ArgumentNullException is thrown before
            // the range is touched.
            if (ws == null) throw new System.ArgumentNullException(nameof(ws));
            if (rng == null) throw new System.ArgumentNullException(nameof(rng));

            // Màu accent mong muốn
            rng.Interior.ThemeColor = Microsoft.Office.Interop.Excel.XlThemeColor.xlThemeColorAccent6;
            // A positive TintAndShade lightens the theme colour toward white, so 0.6 gives a pale
            // Accent 6 fill.
            rng.Interior.TintAndShade = 0.6;
        }

        /// <summary>
        /// Định dạng số theo kiểu: #,##0;(#,##0);"-"
        /// </summary>
        public static void DinhDangSo(
            Microsoft.Office.Interop.Excel.Worksheet ws,
            Microsoft.Office.Interop.Excel.Range rng)
        {
            if (ws == null) throw new System.ArgumentNullException(nameof(ws));
            if (rng == null) throw new System.ArgumentNullException(nameof(rng));

            // The three sections format positives with thousands separators, show negatives in
            // parentheses, and show zero as a dash. Example: -1234 displays as (1,234).
            rng.NumberFormat = "#,##0;(#,##0);\"-\"";
        }

        /// <summary>
        /// Xóa tô màu nền (Interior.Pattern = xlPatternNone).
        /// </summary>
        public static void XoaToMau(
            Microsoft.Office.Interop.Excel.Worksheet ws,
            Microsoft.Office.Interop.Excel.Range rng)
        {
            if (ws == null) throw new System.ArgumentNullException(nameof(ws));
            if (rng == null) throw new System.ArgumentNullException(nameof(rng));

            rng.Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternNone;
        }

        /// <summary>
        /// Combo: Xóa màu rồi định dạng số.
        /// </summary>
        public static void DinhDangSoVaXoaToMau(
            Microsoft.Office.Interop.Excel.Worksheet ws,
            Microsoft.Office.Interop.Excel.Range rng)
        {
            if (ws == null) throw new System.ArgumentNullException(nameof(ws));
            if (rng == null) throw new System.ArgumentNullException(nameof(rng));

            // Produces the same result as calling XoaToMau and then DinhDangSo.
            rng.Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternNone;
            rng.NumberFormat = "#,##0;(#,##0);\"-\"";
        }

        public static void XoaNhomCot(Microsoft.Office.Interop.Excel.Worksheet ws, int cotBatDau, int cotKetThuc)
        {
            if (ws == null) return;
            // Non-positive or reversed column bounds make the call a silent no-op instead of an
            // error.
            if (cotBatDau <= 0 || cotKetThuc <= 0) return;
            if (cotBatDau > cotKetThuc) return;
            // Deletes whole columns, both ends included, and later columns shift left. Example:
            // bounds 3 and 5 delete C:E, so the old column F becomes C.
            ws.Range[ws.Columns[cotBatDau], ws.Columns[cotKetThuc]].Delete();
        }
        #endregion
    }
}
