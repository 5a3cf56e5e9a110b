/*
 * Draws a vertical project timeline in columns B to E of a named sheet, starting at row dongDau,
 * with one row per year, quarter or month. It gets the start milestones and phase lengths from
 * cacMocThoiGian, wipes and trims the previous table, frames the new rows, then branches on the
 * unit stored in cell B10 of the info sheet. Each branch numbers the periods in B, writes calendar
 * years in D (merged over their quarters or months in the quarterly and monthly units), and merges
 * phase labels down column C. The work is wrapped between offScr and onScr(true), and any
 * exception is logged and reported in a message box instead of propagating.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;

namespace CALVEVIK
{
    public partial class Chung
    {
        /// <summary>
        /// nameSheet picks the sheet to draw on and dongDau is the 1-based Excel row where the
        /// first period goes; it is used directly in A1 addresses such as B{dongDau}. Nothing is
        /// returned, as all output is written to the sheet.
        /// </summary>
        public void keBangNamDuAn(string nameSheet, int dongDau)
        {
            // The workbook is whichever one is active in the host Excel application at call time,
            // so the call acts on the workbook the user currently has open in front.
            Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            try
            {
                // Only cell B10 of this sheet is read here. A name with no matching sheet makes
                // the Sheets indexer throw, which lands in the catch block below.
                Worksheet wss_ThongTin = wb.Sheets[Bien.nameS_thongTin] as Worksheet;
                Worksheet ws = wb.Sheets[nameSheet] as Worksheet;
                // offScr is paired with onScr(true) in the finally block, so whatever it switches
                // off is restored even when an exception stops the drawing partway.
                offScr();

                // These are passed by ref so cacMocThoiGian can replace them; any value it leaves
                // untouched stays 1.
                int namLapDuAn = 1;
                int quyLapDuAn = 1;
                int thangLapDuAn = 1;
                int namCB = 1;
                int quyChuanBi = 1;
                int thangChuanBi = 1;
                int timeFS_DenCB = 1;
                int timeCB = 1;
                int timeXD = 1;
                int tongThoiGian = 1;

                // Fills the start milestones and tongThoiGian, the number of timeline rows. Every range
                // below is sized from tongThoiGian, so the values must be read before clearing.
                cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn,
                ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);

                // Xóa nội dung cũ
                Range rgXoa = ws.Range[$"B{dongDau}", $"E{dongDau + 700}"];
                // Values, merges and borders are all removed first so the new merged blocks cannot
                // overlap merged cells left by an earlier run.
                rgXoa.ClearContents();
                rgXoa.UnMerge();
                rgXoa.Borders.LineStyle = false;
                // Deleting whole rows from the first row after the new timeline shifts everything
                // below upward, so a shorter timeline than last time leaves no stale rows; content
                // in other columns on those rows goes too. With dongDau = 5 and tongThoiGian = 12
                // this deletes rows 17 to 617.
                ws.Rows[$"{dongDau + tongThoiGian}:{dongDau + tongThoiGian + 600}"].Delete();

                //Kẻ khung vào dòng tiền
                Range rgKeKhung = ws.Range[$"B{dongDau}", $"E{dongDau + tongThoiGian - 1}"];
                // The frame covers exactly tongThoiGian rows; dongDau = 5 and tongThoiGian = 12
                // give B5:E16.
                rgKeKhung.Borders.LineStyle = true;
                rgKeKhung.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                rgKeKhung.VerticalAlignment = XlVAlign.xlVAlignCenter;
                foreach (Range r in rgKeKhung.Rows)
                {
                    r.RowHeight = 23;
                }

                // B10 selects the unit of one row: 1 for a year, 2 for a quarter, 3 for a month.
                // Any other number matches no case and leaves only the empty bordered frame, while
                // text that is not a number makes Convert throw into the catch block.
                int loaiThoiGian = Convert.ToInt32(wss_ThongTin.Range["B10"].Value);

                switch (loaiThoiGian)
                {
                    case 1:
                        {
                            // The array is as wide as the frame, B to E, so one write fills B and
                            // D and blanks C and E. The phase labels go into C after this write,
                            // because writing them first would let the null entries erase them.
                            object[,] arrDataMoc = new object[tongThoiGian, 4];
                            for (int i = 0; i < tongThoiGian; i++)
                            {
                                // Column B holds the running period number, 1 to tongThoiGian. Column D
                                // holds the calendar year, starting at namLapDuAn.
                                arrDataMoc[i, 0] = i + 1;
                                arrDataMoc[i, 2] = namLapDuAn + i;
                            }
                            rgKeKhung.Value2 = arrDataMoc;
                            // The number format keeps each cell a plain number while showing it
                            // with the year prefix.
                            ws.Range[$"D{dongDau}", $"D{dongDau + tongThoiGian - 1}"].NumberFormat = "\"Năm \"#";
                            ws.Range[$"D{dongDau}", $"D{dongDau + tongThoiGian - 1}"].WrapText = true;

                            // With one row per year, the preparation phase starts namCB - namLapDuAn rows
                            // below the first row. For example, namLapDuAn = 2024 and namCB = 2026 give
                            // dongDau + 2.
                            int dongBatDauCB = dongDau + (namCB - namLapDuAn);

                            // When preparation starts in the first year the offset is 0, no
                            // earlier label is written, and column C begins with the preparation
                            // block.
                            if (dongBatDauCB > dongDau)
                            {
                                ws.Range[$"C{dongDau}"].Value = "GĐ_ N.cứu";
                                Range r1 = ws.Range[$"C{dongDau}", $"C{dongBatDauCB - 1}"];
                                r1.Merge();
                                r1.WrapText = true;
                                r1.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                r1.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            }
                            // The label is put in the top cell before merging so the merged block
                            // shows it; dongBatDauCB = 7 and timeCB = 2 merge C7:C8.
                            ws.Range[$"C{dongBatDauCB}"].Value = "GĐ_ C.BỊ";
                            Range r2 = ws.Range[$"C{dongBatDauCB}", $"C{dongBatDauCB + timeCB - 1}"];
                            r2.Merge();
                            r2.WrapText = true;
                            r2.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            r2.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            int dongBatDauXD = dongBatDauCB + timeCB;

                            ws.Range[$"C{dongBatDauXD}"].Value = "GĐ_ Đầu tư XD";
                            Range r3 = ws.Range[$"C{dongBatDauXD}", $"C{dongBatDauXD + timeXD - 1}"];
                            r3.Merge();
                            r3.WrapText = true;
                            r3.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            r3.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            // Operation begins on the row after construction; dongBatDauCB = 7,
                            // timeCB = 2 and timeXD = 3 put construction at C9:C11 and operation
                            // from row 12.
                            int dongBatDauKT = dongBatDauXD + timeXD;

                            ws.Range[$"C{dongBatDauKT}"].Value = "GĐ_ Khai thác";
                            // The operation label is always merged over 5 rows, whatever tongThoiGian
                            // is.
                            Range r4 = ws.Range[$"C{dongBatDauKT}", $"C{dongBatDauKT + 4}"];
                            r4.Merge();
                            r4.WrapText = true;
                            r4.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            r4.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            break;
                        }

                    //TIMELINE QUÝ
                    case 2:
                        {
                            // Formats are set on the whole D and E ranges before any merge, so
                            // each merged year block keeps the year prefix and E shows the quarter
                            // prefix.
                            ws.Range[$"D{dongDau}", $"D{dongDau + tongThoiGian - 1}"].NumberFormat = "\"Năm \"#";
                            ws.Range[$"D{dongDau}", $"D{dongDau + tongThoiGian - 1}"].WrapText = true;
                            ws.Range[$"E{dongDau}", $"E{dongDau + tongThoiGian - 1}"].NumberFormat = "\"Quý \"#";

                            // Rows left in the first calendar year, capped at the timeline length.
                            // For example, quyLapDuAn = 3 gives 2 rows (Q3, Q4). With tongThoiGian = 1 it
                            // gives 1.
                            int soQuyNamDau = 4 - quyLapDuAn + 1; if (soQuyNamDau > tongThoiGian) { soQuyNamDau = tongThoiGian; }
                            // conLai counts the rows after the first calendar year; it is split
                            // below into full years of 4 rows and a remainder.
                            int conLai = tongThoiGian - soQuyNamDau;

                            object[,] MOC_KY = new object[tongThoiGian, 1];
                            for (int i = 0; i < tongThoiGian; i++)
                            {
                                MOC_KY[i, 0] = i + 1;
                            }
                            // Column B is written on its own here because D gets merged year
                            // blocks and E its own array, unlike the single four-column write in
                            // the yearly case.
                            ws.Range[$"B{dongDau}", $"B{dongDau + tongThoiGian - 1}"].Value2 = MOC_KY;

                            object[,] MOC_QUY = new object[tongThoiGian, 1];
                            // The quarter label starts at quyLapDuAn and wraps from 4 back to 1 at each
                            // new year.
                            int thg = quyLapDuAn;
                            for (int i = 0; i < tongThoiGian; i++)
                            {
                                MOC_QUY[i, 0] = thg;
                                thg++;
                                if (thg > 4) { thg = 1; }
                            }
                            ws.Range[$"E{dongDau}", $"E{dongDau + tongThoiGian - 1}"].Value2 = MOC_QUY;

                            // d1 walks down column D block by block and nam counts up from
                            // namLapDuAn. The year goes only into the top cell of each block, the
                            // value a merge keeps.
                            int d1 = dongDau; int nam = namLapDuAn;
                            ws.Range[$"D{d1}"].Value2 = nam;
                            // The first block spans soQuyNamDau rows; quyLapDuAn = 3 and dongDau =
                            // 5 merge D5:D6 under the first year.
                            Range r1 = ws.Range[$"D{d1}", $"D{d1 + soQuyNamDau - 1}"];
                            r1.Merge();
                            r1.WrapText = true;
                            r1.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            r1.VerticalAlignment = XlVAlign.xlVAlignCenter;

                            // After the first block d1 points at the first quarter of the next
                            // calendar year and nam moves to that year.
                            d1 += soQuyNamDau; nam++;

                            //CÁC NĂM TIẾP THEO
                            int sl_nam_1 = conLai / 4;
                            for (int i1 = 0; i1 < sl_nam_1; i1++)
                            {
                                ws.Range[$"D{d1}"].Value2 = nam;
                                Range r2 = ws.Range[$"D{d1}", $"D{d1 + 4 - 1}"];
                                r2.Merge();
                                r2.WrapText = true;
                                r2.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                r2.VerticalAlignment = XlVAlign.xlVAlignCenter;

                                d1 += 4; nam++;
                            }

                            // With no remainder the last full year already ends on the last
                            // timeline row and nothing more is merged.
                            int soQuyNamCuoi = conLai % 4;
                            if (soQuyNamCuoi > 0)
                            {
                                ws.Range[$"D{d1}"].Value2 = nam;
                                // The remainder block ends exactly on row dongDau + tongThoiGian -
                                // 1, since d1 has advanced by soQuyNamDau plus 4 for each full
                                // year.
                                Range r3 = ws.Range[$"D{d1}", $"D{d1 + soQuyNamCuoi - 1}"];
                                r3.Merge();
                                r3.WrapText = true;
                                r3.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                r3.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            }
                            // Row offset of the preparation quarter from the first quarter. For
                            // example, namLapDuAn = 2024, quyLapDuAn = 3, namCB = 2025 and quyChuanBi = 2 give 4 -
                            // 2 + 1 = 3. That is Q3 2024, Q4 2024 and Q1 2025 before it, so
                            // preparation starts at dongDau + 3.
                            int dongBatDauCB = dongDau + (namCB - namLapDuAn) * 4 - (quyLapDuAn - 1) + (quyChuanBi - 1);

                            // A positive offset means the timeline opens before preparation, so
                            // the rows above it get their own merged label.
                            if (dongBatDauCB > dongDau)
                            {
                                ws.Range[$"C{dongDau}"].Value = "GĐ_ N.cứu";
                                Range rC1 = ws.Range[$"C{dongDau}", $"C{dongBatDauCB - 1}"];
                                rC1.Merge();
                                rC1.WrapText = true;
                                rC1.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                rC1.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            }
                            ws.Range[$"C{dongBatDauCB}"].Value = "GĐ_ C.BỊ";
                            Range rC2 = ws.Range[$"C{dongBatDauCB}", $"C{dongBatDauCB + timeCB - 1}"];
                            rC2.Merge();
                            rC2.WrapText = true;
                            rC2.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            rC2.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            int dongBatDauXD = dongBatDauCB + timeCB;

                            ws.Range[$"C{dongBatDauXD}"].Value = "GĐ_ Đầu tư XD";
                            Range rC3 = ws.Range[$"C{dongBatDauXD}", $"C{dongBatDauXD + timeXD - 1}"];
                            rC3.Merge();
                            rC3.WrapText = true;
                            rC3.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            rC3.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            int dongBatDauKT = dongBatDauXD + timeXD;

                            ws.Range[$"C{dongBatDauKT}"].Value = "GĐ_ Khai thác";
                            Range r4 = ws.Range[$"C{dongBatDauKT}", $"C{dongBatDauKT + 4}"];
                            r4.Merge();
                            r4.WrapText = true;
                            r4.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            r4.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            break;
                        }

                    //TIMELINE THÁNG
                    case 3:
                        {
                            // As in the quarterly case, formats go on before merging so merged
                            // year blocks and each month cell show their prefixes.
                            ws.Range[$"D{dongDau}", $"D{dongDau + tongThoiGian - 1}"].NumberFormat = "\"Năm \"#";
                            ws.Range[$"D{dongDau}", $"D{dongDau + tongThoiGian - 1}"].WrapText = true;
                            ws.Range[$"E{dongDau}", $"E{dongDau + tongThoiGian - 1}"].NumberFormat = "\"Tháng \"#";

                            // Rows in the first calendar year, capped at tongThoiGian. For example,
                            // thangLapDuAn = 10 gives 3 rows (October to December).
                            int soThangNamDau = 12 - thangLapDuAn + 1; if (soThangNamDau > tongThoiGian) { soThangNamDau = tongThoiGian; }
                            int conLai = tongThoiGian - soThangNamDau;

                            object[,] arrMocKy = new object[tongThoiGian, 1];
                            for (int i = 0; i < tongThoiGian; i++)
                            {
                                arrMocKy[i, 0] = i + 1;
                            }
                            ws.Range[$"B{dongDau}", $"B{dongDau + tongThoiGian - 1}"].Value2 = arrMocKy;

                            object[,] arrMocThang = new object[tongThoiGian, 1];
                            // The month label starts at thangLapDuAn and wraps from 12 back to 1.
                            int thg = thangLapDuAn;
                            for (int i = 0; i < tongThoiGian; i++)
                            {
                                arrMocThang[i, 0] = thg;
                                thg++;
                                if (thg > 12) { thg = 1; }
                            }
                            ws.Range[$"E{dongDau}", $"E{dongDau + tongThoiGian - 1}"].Value2 = arrMocThang;

                            int d1 = dongDau; int nam = namLapDuAn;
                            ws.Range[$"D{d1}"].Value2 = nam;
                            // The first year block covers soThangNamDau rows; thangLapDuAn = 10
                            // and dongDau = 5 merge D5:D7.
                            Range r1 = ws.Range[$"D{d1}", $"D{d1 + soThangNamDau - 1}"];
                            r1.Merge();
                            r1.WrapText = true;
                            r1.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            r1.VerticalAlignment = XlVAlign.xlVAlignCenter;

                            d1 += soThangNamDau; nam++;

                            //CÁC NĂM TIẾP THEO
                            int sl_nam_1 = conLai / 12;
                            for (int i1 = 0; i1 < sl_nam_1; i1++)
                            {
                                ws.Range[$"D{d1}"].Value2 = nam;
                                Range r2 = ws.Range[$"D{d1}", $"D{d1 + 12 - 1}"];
                                r2.Merge();
                                r2.WrapText = true;
                                r2.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                r2.VerticalAlignment = XlVAlign.xlVAlignCenter;

                                d1 += 12; nam++;
                            }

                            // With no remainder the last full year ends on the last timeline row,
                            // so no partial year block is merged.
                            int soThangNamCuoi = conLai % 12;
                            if (soThangNamCuoi > 0)
                            {
                                ws.Range[$"D{d1}"].Value2 = nam;
                                Range r3 = ws.Range[$"D{d1}", $"D{d1 + soThangNamCuoi - 1}"];
                                r3.Merge();
                                r3.WrapText = true;
                                r3.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                r3.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            }
                            // Row offset of the preparation month from the first month. For
                            // example, namLapDuAn = 2024, thangLapDuAn = 10, namCB = 2025 and thangChuanBi = 3 give 12 -
                            // 9 + 2 = 5. That is October 2024 to February 2025 before it, so
                            // preparation starts at dongDau + 5.
                            int dongBatDauCB = dongDau + (namCB - namLapDuAn) * 12 - (thangLapDuAn - 1) + (thangChuanBi - 1);

                            // When preparation starts in the timeline's first month the offset is
                            // 0 and column C opens with the preparation block.
                            if (dongBatDauCB > dongDau)
                            {
                                ws.Range[$"C{dongDau}"].Value = "GĐ_ N.cứu";
                                Range rC1 = ws.Range[$"C{dongDau}", $"C{dongBatDauCB - 1}"];
                                rC1.Merge();
                                rC1.WrapText = true;
                                rC1.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                rC1.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            }
                            ws.Range[$"C{dongBatDauCB}"].Value = "GĐ_ C.BỊ";
                            Range rC2 = ws.Range[$"C{dongBatDauCB}", $"C{dongBatDauCB + timeCB - 1}"];
                            rC2.Merge();
                            rC2.WrapText = true;
                            rC2.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            rC2.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            // Each phase starts on the row right after the previous one.
                            // Construction begins timeCB rows after preparation, and operation begins
                            // timeXD rows after that.
                            int dongBatDauXD = dongBatDauCB + timeCB;

                            ws.Range[$"C{dongBatDauXD}"].Value = "GĐ_ Đầu tư XD";
                            Range rC3 = ws.Range[$"C{dongBatDauXD}", $"C{dongBatDauXD + timeXD - 1}"];
                            rC3.Merge();
                            rC3.WrapText = true;
                            rC3.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            rC3.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            int dongBatDauKT = dongBatDauXD + timeXD;

                            ws.Range[$"C{dongBatDauKT}"].Value = "GĐ_ Khai thác";
                            Range r4 = ws.Range[$"C{dongBatDauKT}", $"C{dongBatDauKT + 4}"];
                            r4.Merge();
                            r4.WrapText = true;
                            r4.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            r4.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // ghiLoi receives the exception itself plus a message that includes today's date
                // in the current culture's short format.
                ghiLoi(ex, "Xử lý dòng tiền ngày " + DateTime.Today.ToShortDateString());
                // The message box is modal, so the method returns only after the user closes it;
                // the folder it names comes from Bien.error_logPath.
                System.Windows.Forms.MessageBox.Show("Đã xảy ra lỗi trong quá trình thiết lập Timeline của dự án (chiều dọc bảng tính). Vui lòng liên hệ support.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after both success and failure, so the state changed by offScr is restored
                // in every case.
                onScr(true);
            }
        }
    }
}
