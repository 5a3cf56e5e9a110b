/*
 * Helpers for Excel worksheets through Office interop. KeBorder draws a grid on a rectangular
 * block of cells: thin solid outer edges and inner vertical lines, and dashed inner horizontal
 * lines. timCotCuoiNameSheet scans one row of a named sheet in the add-in's active workbook and
 * returns the column just before the first cell matching a marker text. The two methods share no
 * state.
 */
using System;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    public partial class Chung
    {
        // === KẺ VIỀN CHO VÙNG Ô ===
        public static void KeBorder(Excel.Worksheet ws, int cotBatDau, int cotKetThuc, int dongBatDau, int dongKetThuc)
        {
            if (ws == null) return;

            // The arguments come columns first, but Cells takes row then column, so the corners
            // are built as (row, column).
            Excel.Range vung = (Excel.Range)ws.Range[ws.Cells[dongBatDau, cotBatDau], ws.Cells[dongKetThuc, cotKetThuc]];
            // Clearing every border first removes earlier lines, diagonals included, so only the
            // grid set below remains.
            vung.Borders.LineStyle = Excel.XlLineStyle.xlLineStyleNone;

            foreach (Excel.XlBordersIndex canh in new Excel.XlBordersIndex[]
            {
                Excel.XlBordersIndex.xlEdgeLeft,
                Excel.XlBordersIndex.xlEdgeTop,
                Excel.XlBordersIndex.xlEdgeRight,
                Excel.XlBordersIndex.xlEdgeBottom
            })
            {
                Excel.Border vien = vung.Borders[canh];
                vien.LineStyle = Excel.XlLineStyle.xlContinuous;
                vien.Weight = Excel.XlBorderWeight.xlThin;
            }

            Excel.Border vienDoc = vung.Borders[Excel.XlBordersIndex.xlInsideVertical];
            vienDoc.LineStyle = Excel.XlLineStyle.xlContinuous;
            vienDoc.Weight = Excel.XlBorderWeight.xlThin;

            Excel.Border vienNgang = vung.Borders[Excel.XlBordersIndex.xlInsideHorizontal];
            vienNgang.LineStyle = Excel.XlLineStyle.xlDash;
            vienNgang.Weight = Excel.XlBorderWeight.xlThin;
        }

        // === TÌM CỘT CUỐI THEO NỘI DUNG Ở MỘT DÒNG ===
        public int timCotCuoiNameSheet(string nameSheet, int sttDong, string ndCuoi)
        {
            int cotCuoi = 1;
            Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Excel.Worksheet sheet = (Excel.Worksheet)wb.Worksheets[nameSheet];
            Excel.Range dong = (Excel.Range)sheet.Rows[sttDong];

            // Searching "*" forward (from after the row's last cell, so column 1 is found too) and
            // backward over the row gives the first and last non-empty columns; an empty row
            // yields -1 for both, so the loop below never runs and the method returns 1.
            int cotDau = dong.Find("*", dong.Cells[1, dong.Columns.Count], Excel.XlFindLookIn.xlValues, Excel.XlLookAt.xlPart,
                Excel.XlSearchOrder.xlByColumns, Excel.XlSearchDirection.xlNext, false, Missing.Value, Missing.Value)?.Column ?? -1;
            int cotCuoiDong = dong.Find("*", Missing.Value, Excel.XlFindLookIn.xlValues, Excel.XlLookAt.xlPart,
                Excel.XlSearchOrder.xlByColumns, Excel.XlSearchDirection.xlPrevious, false, Missing.Value, Missing.Value)?.Column ?? -1;

            // A null marker becomes an empty string, so the first blank cell between the first and
            // last filled columns would match.
            string ndCanTim = (ndCuoi ?? "").Trim().ToUpperInvariant();

            for (int cot = cotDau; cot >= 1 && cot <= cotCuoiDong; cot++)
            {
                Excel.Range o = (Excel.Range)sheet.Cells[sttDong, cot];
                object giaTri = null;

                // Only a merged area's top-left cell holds its value, so every column of the area
                // compares with the merged text, and the left-to-right scan matches at the first
                // of those columns.
                if (o != null && Convert.ToBoolean(o.MergeCells))
                {
                    Excel.Range vungGop = o.MergeArea;
                    giaTri = ((Excel.Range)vungGop.Cells[1, 1]).Value2;
                }
                else if (o != null)
                {
                    giaTri = o.Value2;
                }

                if ((Convert.ToString(giaTri) ?? "").Trim().ToUpperInvariant() == ndCanTim)
                {
                    // Example: with "A", "B", "TOTAL" in columns 1–3 and a marker of " total ",
                    // the match is at column 3 and the result is 2. A match in column 1 gives 0,
                    // and no match keeps 1.
                    cotCuoi = cot - 1;
                    break;
                }
            }

            return cotCuoi;
        }
    }
}
