using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;

namespace CALVEVIK
{
    public partial class Chung
    {
        /// <summary>
        /// Draws the project timeline down columns B to E of sheet nameSheet, starting at row
        /// dongDau, with one row per period. Cell B10 of the info sheet picks the grain: 1 for
        /// years, 2 for quarters, 3 for months. Any other value leaves only the cleared, bordered
        /// grid.
        /// </summary>
        public void keBangNamDuAn(string nameSheet, int dongDau)
        {
            Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            try
            {
                Worksheet wss_ThongTin = wb.Sheets[Bien.nameS_thongTin] as Worksheet;
                Worksheet cttt = wb.Sheets[nameSheet] as Worksheet;
                // Screen updating is switched off for the many cell writes below. The finally
                // block turns it back on even when an error is thrown.
                offScr();

                int nam1 = 1;
                int quy1 = 1;
                int thang1 = 1;
                int dbn1 = 1;
                int quyDbn1 = 1;
                int td1 = 1;
                int kt1 = 1;
                int ct1 = 1;
                int qlda1 = 1;
                int soThang = 1;

                // Fills the start milestones and soThang, the number of timeline rows. Every range
                // below is sized from soThang, so the values must be read before clearing.
                cacMocThoiGian(ref nam1, ref quy1, ref thang1,
                ref dbn1, ref quyDbn1, ref td1, ref kt1, ref ct1, ref qlda1, ref soThang);

                // Xóa nội dung cũ
                Range rgCtt = cttt.Range[$"B{dongDau}", $"E{dongDau + 700}"];
                // Clears up to 700 rows so a longer, earlier timeline leaves no stale labels or
                // merges behind.
                rgCtt.ClearContents();
                rgCtt.UnMerge();
                rgCtt.Borders.LineStyle = false;
                // Deletes the rows below the new timeline, so content further down the sheet moves
                // up to sit right after the last period row. This must run after the unmerge
                // above, or merged blocks would span the deleted rows.
                cttt.Rows[$"{dongDau + soThang}:{dongDau + soThang + 600}"].Delete();

                //Kẻ khung vào dòng tiền
                Range rgDstCtt = cttt.Range[$"B{dongDau}", $"E{dongDau + soThang - 1}"];
                rgDstCtt.Borders.LineStyle = true;
                rgDstCtt.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                rgDstCtt.VerticalAlignment = XlVAlign.xlVAlignCenter;
                // Row height is set row by row to a fixed 23 points.
                foreach (Range r in rgDstCtt.Rows)
                {
                    r.RowHeight = 23;
                }

                int numberAmThongTin = Convert.ToInt32(wss_ThongTin.Range["B10"].Value);

                switch (numberAmThongTin)
                {
                    case 1:
                        {
                            // The array covers B:E in one write. Columns C and E stay null here,
                            // so the year grain leaves them empty.
                            object[,] arrDataMoc = new object[soThang, 4];
                            for (int i = 0; i < soThang; i++)
                            {
                                // Column B holds the running period number, 1 to soThang. Column D
                                // holds the calendar year, starting at nam1.
                                arrDataMoc[i, 0] = i + 1;
                                arrDataMoc[i, 2] = nam1 + i;
                            }
                            rgDstCtt.Value2 = arrDataMoc;
                            // The cell keeps a plain number, and the format only prefixes the
                            // label. So 2024 shows as "Năm 2024" but still works as a number in
                            // formulas.
                            cttt.Range[$"D{dongDau}", $"D{dongDau + soThang - 1}"].NumberFormat = "\"Năm \"#";
                            cttt.Range[$"D{dongDau}", $"D{dongDau + soThang - 1}"].WrapText = true;

                            // With one row per year, the preparation phase starts dbn1 - nam1 rows
                            // below the first row. For example, nam1 = 2024 and dbn1 = 2026 give
                            // dongDau + 2.
                            int dongIeuKien = dongDau + (dbn1 - nam1);

                            // The research block is drawn only when preparation starts after the
                            // first period. When both start together, the preparation label takes
                            // the first row.
                            if (dongIeuKien > dongDau)
                            {
                                cttt.Range[$"C{dongDau}"].Value = "GĐ_ N.cứu";
                                Range r1 = cttt.Range[$"C{dongDau}", $"C{dongIeuKien - 1}"];
                                r1.Merge();
                                r1.WrapText = true;
                                r1.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                r1.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            }
                            cttt.Range[$"C{dongIeuKien}"].Value = "GĐ_ C.BỊ";
                            Range r2 = cttt.Range[$"C{dongIeuKien}", $"C{dongIeuKien + ct1 - 1}"];
                            r2.Merge();
                            r2.WrapText = true;
                            r2.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            r2.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            int d112 = dongIeuKien + ct1;

                            cttt.Range[$"C{d112}"].Value = "GĐ_ Đầu tư XD";
                            Range r3 = cttt.Range[$"C{d112}", $"C{d112 + qlda1 - 1}"];
                            r3.Merge();
                            r3.WrapText = true;
                            r3.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            r3.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            int d123 = d112 + qlda1;

                            cttt.Range[$"C{d123}"].Value = "GĐ_ Khai thác";
                            // The operation label is always merged over 5 rows, whatever soThang
                            // is.
                            Range r4 = cttt.Range[$"C{d123}", $"C{d123 + 4}"];
                            r4.Merge();
                            r4.WrapText = true;
                            r4.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            r4.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            break;
                        }

                    //TIMELINE QUÝ
                    case 2:
                        {
                            cttt.Range[$"D{dongDau}", $"D{dongDau + soThang - 1}"].NumberFormat = "\"Năm \"#";
                            cttt.Range[$"D{dongDau}", $"D{dongDau + soThang - 1}"].WrapText = true;
                            cttt.Range[$"E{dongDau}", $"E{dongDau + soThang - 1}"].NumberFormat = "\"Quý \"#";

                            // Rows left in the first calendar year, capped at the timeline length.
                            // For example, quy1 = 3 gives 2 rows (Q3, Q4). With soThang = 1 it
                            // gives 1.
                            int thangQuy1 = 4 - quy1 + 1; if (thangQuy1 > soThang) { thangQuy1 = soThang; }
                            // Rows after the first, partial year. These are grouped below into
                            // full 4-quarter years plus one trailing partial year.
                            int conLai = soThang - thangQuy1;

                            object[,] MOC_NAM = new object[soThang, 1];
                            for (int i = 0; i < soThang; i++)
                            {
                                MOC_NAM[i, 0] = i + 1;
                            }
                            cttt.Range[$"B{dongDau}", $"B{dongDau + soThang - 1}"].Value2 = MOC_NAM;

                            object[,] MOC_QUY = new object[soThang, 1];
                            // The quarter label starts at quy1 and wraps from 4 back to 1 at each
                            // new year.
                            int thg = quy1;
                            for (int i = 0; i < soThang; i++)
                            {
                                MOC_QUY[i, 0] = thg;
                                thg++;
                                if (thg > 4) { thg = 1; }
                            }
                            cttt.Range[$"E{dongDau}", $"E{dongDau + soThang - 1}"].Value2 = MOC_QUY;

                            int d1 = dongDau; int nam = nam1;
                            cttt.Range[$"D{d1}"].Value2 = nam;
                            Range r1 = cttt.Range[$"D{d1}", $"D{d1 + thangQuy1 - 1}"];
                            r1.Merge();
                            r1.WrapText = true;
                            r1.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            r1.VerticalAlignment = XlVAlign.xlVAlignCenter;

                            // d1 tracks the next row to merge, and nam tracks the year label for
                            // that block.
                            d1 += thangQuy1; nam++;

                            //CÁC NĂM TIẾP THEO
                            int sl_nam_1 = conLai / 4;
                            for (int i1 = 0; i1 < sl_nam_1; i1++)
                            {
                                cttt.Range[$"D{d1}"].Value2 = nam;
                                Range r2 = cttt.Range[$"D{d1}", $"D{d1 + 4 - 1}"];
                                r2.Merge();
                                r2.WrapText = true;
                                r2.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                r2.VerticalAlignment = XlVAlign.xlVAlignCenter;

                                d1 += 4; nam++;
                            }

                            // Leftover quarters in the last, partial year. The block is skipped
                            // when the timeline ends exactly on a year boundary.
                            int thangCuoiQua = conLai % 4;
                            if (thangCuoiQua > 0)
                            {
                                cttt.Range[$"D{d1}"].Value2 = nam;
                                Range r3 = cttt.Range[$"D{d1}", $"D{d1 + thangCuoiQua - 1}"];
                                r3.Merge();
                                r3.WrapText = true;
                                r3.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                r3.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            }
                            // Row offset of the preparation quarter from the first quarter. For
                            // example, nam1 = 2024, quy1 = 3, dbn1 = 2025 and quyDbn1 = 2 give 4 -
                            // 2 + 1 = 3. That is Q3 2024, Q4 2024 and Q1 2025 before it, so
                            // preparation starts at dongDau + 3.
                            int dongIeuKien = dongDau + (dbn1 - nam1) * 4 - (quy1 - 1) + (quyDbn1 - 1);

                            if (dongIeuKien > dongDau)
                            {
                                cttt.Range[$"C{dongDau}"].Value = "GĐ_ N.cứu";
                                Range rC1 = cttt.Range[$"C{dongDau}", $"C{dongIeuKien - 1}"];
                                rC1.Merge();
                                rC1.WrapText = true;
                                rC1.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                rC1.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            }
                            cttt.Range[$"C{dongIeuKien}"].Value = "GĐ_ C.BỊ";
                            Range rC2 = cttt.Range[$"C{dongIeuKien}", $"C{dongIeuKien + ct1 - 1}"];
                            rC2.Merge();
                            rC2.WrapText = true;
                            rC2.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            rC2.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            int d112 = dongIeuKien + ct1;

                            cttt.Range[$"C{d112}"].Value = "GĐ_ Đầu tư XD";
                            Range rC3 = cttt.Range[$"C{d112}", $"C{d112 + qlda1 - 1}"];
                            rC3.Merge();
                            rC3.WrapText = true;
                            rC3.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            rC3.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            int d123 = d112 + qlda1;

                            cttt.Range[$"C{d123}"].Value = "GĐ_ Khai thác";
                            Range r4 = cttt.Range[$"C{d123}", $"C{d123 + 4}"];
                            r4.Merge();
                            r4.WrapText = true;
                            r4.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            r4.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            break;
                        }

                    //TIMELINE THÁNG
                    case 3:
                        {
                            cttt.Range[$"D{dongDau}", $"D{dongDau + soThang - 1}"].NumberFormat = "\"Năm \"#";
                            cttt.Range[$"D{dongDau}", $"D{dongDau + soThang - 1}"].WrapText = true;
                            cttt.Range[$"E{dongDau}", $"E{dongDau + soThang - 1}"].NumberFormat = "\"Tháng \"#";

                            // Rows in the first calendar year, capped at soThang. For example,
                            // thang1 = 10 gives 3 rows (October to December).
                            int thang1Nam = 12 - thang1 + 1; if (thang1Nam > soThang) { thang1Nam = soThang; }
                            int conLai = soThang - thang1Nam;

                            object[,] arrMocNam = new object[soThang, 1];
                            for (int i = 0; i < soThang; i++)
                            {
                                arrMocNam[i, 0] = i + 1;
                            }
                            cttt.Range[$"B{dongDau}", $"B{dongDau + soThang - 1}"].Value2 = arrMocNam;

                            object[,] arrMocThang = new object[soThang, 1];
                            // The month label starts at thang1 and wraps from 12 back to 1.
                            int thg = thang1;
                            for (int i = 0; i < soThang; i++)
                            {
                                arrMocThang[i, 0] = thg;
                                thg++;
                                if (thg > 12) { thg = 1; }
                            }
                            cttt.Range[$"E{dongDau}", $"E{dongDau + soThang - 1}"].Value2 = arrMocThang;

                            int d1 = dongDau; int nam = nam1;
                            cttt.Range[$"D{d1}"].Value2 = nam;
                            Range r1 = cttt.Range[$"D{d1}", $"D{d1 + thang1Nam - 1}"];
                            r1.Merge();
                            r1.WrapText = true;
                            r1.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            r1.VerticalAlignment = XlVAlign.xlVAlignCenter;

                            d1 += thang1Nam; nam++;

                            //CÁC NĂM TIẾP THEO
                            int sl_nam_1 = conLai / 12;
                            for (int i1 = 0; i1 < sl_nam_1; i1++)
                            {
                                cttt.Range[$"D{d1}"].Value2 = nam;
                                Range r2 = cttt.Range[$"D{d1}", $"D{d1 + 12 - 1}"];
                                r2.Merge();
                                r2.WrapText = true;
                                r2.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                r2.VerticalAlignment = XlVAlign.xlVAlignCenter;

                                d1 += 12; nam++;
                            }

                            // Leftover months in the final year. With no remainder, no block is
                            // drawn.
                            int thangCuoiQua = conLai % 12;
                            if (thangCuoiQua > 0)
                            {
                                cttt.Range[$"D{d1}"].Value2 = nam;
                                Range r3 = cttt.Range[$"D{d1}", $"D{d1 + thangCuoiQua - 1}"];
                                r3.Merge();
                                r3.WrapText = true;
                                r3.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                r3.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            }
                            // Row offset of the preparation month from the first month. For
                            // example, nam1 = 2024, thang1 = 10, dbn1 = 2025 and td1 = 3 give 12 -
                            // 9 + 2 = 5. That is October 2024 to February 2025 before it, so
                            // preparation starts at dongDau + 5.
                            int dongIeuKien = dongDau + (dbn1 - nam1) * 12 - (thang1 - 1) + (td1 - 1);

                            if (dongIeuKien > dongDau)
                            {
                                cttt.Range[$"C{dongDau}"].Value = "GĐ_ N.cứu";
                                Range rC1 = cttt.Range[$"C{dongDau}", $"C{dongIeuKien - 1}"];
                                rC1.Merge();
                                rC1.WrapText = true;
                                rC1.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                rC1.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            }
                            cttt.Range[$"C{dongIeuKien}"].Value = "GĐ_ C.BỊ";
                            Range rC2 = cttt.Range[$"C{dongIeuKien}", $"C{dongIeuKien + ct1 - 1}"];
                            rC2.Merge();
                            rC2.WrapText = true;
                            rC2.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            rC2.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            // Each phase starts on the row right after the previous one.
                            // Construction begins ct1 rows after preparation, and operation begins
                            // qlda1 rows after that.
                            int d112 = dongIeuKien + ct1;

                            cttt.Range[$"C{d112}"].Value = "GĐ_ Đầu tư XD";
                            Range rC3 = cttt.Range[$"C{d112}", $"C{d112 + qlda1 - 1}"];
                            rC3.Merge();
                            rC3.WrapText = true;
                            rC3.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            rC3.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            int d123 = d112 + qlda1;

                            cttt.Range[$"C{d123}"].Value = "GĐ_ Khai thác";
                            Range r4 = cttt.Range[$"C{d123}", $"C{d123 + 4}"];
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
                // Any error from a sheet lookup or a cell write lands here. It is logged with
                // today's date, and the user is pointed to the error log folder. The timeline may
                // be partly drawn at that point.
                ghiLoi(ex, "Xử lý dòng tiền ngày " + DateTime.Today.ToShortDateString());
                System.Windows.Forms.MessageBox.Show("Đã xảy ra lỗi trong quá trình thiết lập Timeline của dự án (chiều dọc bảng tính). Vui lòng liên hệ support.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                // Always runs, so the workbook is never left with screen updating off.
                onScr(true);
            }
        }
    }
}
