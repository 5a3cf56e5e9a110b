/*
 * Builds and reshapes a vertical project timeline in an Excel worksheet. keBangNamDuAnXayDung gets
 * phase lengths from cacMocThoiGian through ref arguments and the period type from cell B10 of the
 * info sheet. It then clears columns B to E for the given rows, writes index and year, quarter or
 * month labels, merges column D into year blocks, and merges column C into phase blocks through
 * MergeCotC. anNhomDongSauKhaiThac gets the same phase lengths again and hides rows past the five
 * operation rows. The other helpers draw frame borders, insert columns or rows that copy
 * formatting from the left or above, and grow or shrink a column or row block to a required count.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Security.Policy;
namespace CALVEVIK
{
    public partial class Chung
    {
        /// <summary>
        /// Writes the timeline into rows dongDau..dongCuoi of sheet nameSheet. Column B gets a
        /// 1-based row index, D the year and E the quarter or month. Any exception is logged with
        /// ghiLoi and shown in a message box, and the method then returns without rethrowing.
        /// </summary>
        public void keBangNamDuAnXayDung(string nameSheet, int dongDau, int dongCuoi)
        {
            Excel.Workbook wbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            try
            {
                Excel.Worksheet ws_base = wbook.Sheets[Bien.nameS_thongTin] as Excel.Worksheet;
                Excel.Worksheet ws_input = wbook.Sheets[nameSheet] as Excel.Worksheet;
                // offScr is paired with onScr(true) in the finally block, which runs on both
                // success and failure.
                offScr();
                // The initial 1s are needed only because C# requires ref arguments to be
                // definitely assigned; cacMocThoiGian supplies the real values.
                int namLapDuAn = 1, quyLapDuAn = 1, thangLapDuAn = 1, //đầu của Nghiên cứu
                namCB = 1, quyChuanBi = 1, thangChuanBi = 1,
                timeFS_DenCB = 1, timeCB = 1, timeXD = 1, //số kỳ của Nghiên cứu, Chuẩn bị đầu tư, Đầu tư xây dựng
                tongThoiGian = 1;
                cacMocThoiGian(
                    ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn,
                    ref namCB, ref quyChuanBi, ref thangChuanBi,
                    ref timeFS_DenCB, ref timeCB, ref timeXD,
                    ref tongThoiGian);
                // The block is unmerged before clearing because the later steps merge cells in
                // columns C and D, so a rerun over the same rows starts from plain cells.
                Excel.Range rng = ws_input.Range["B" + dongDau.ToString(), "E" + dongCuoi.ToString()];
                rng.UnMerge();
                rng.ClearContents();
                rng.Borders.LineStyle = Excel.XlLineStyle.xlLineStyleNone;
                Excel.Range aRng;
                aRng = ws_input.Range["B" + dongDau.ToString(), "E" + dongCuoi.ToString()];
                aRng.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                aRng.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                foreach (Excel.Range r in aRng.Rows) r.RowHeight = 23;

                // Only 1, 2 and 3 are handled. Any other value leaves columns D and E empty and
                // skips the column D merge.
                int loaiThoiGian = Convert.ToInt32(ws_base.Range["B10"].Value);//1 năm; 2 quý; 3 tháng
                // One array row per sheet row, with array columns 0..3 mapped to B..E. Index 1
                // (column C) stays null here and is filled later by MergeCotC.
                object[,] giaTri = new object[dongCuoi- dongDau + 1, 4];
                for (int i = 0; i < dongCuoi - dongDau + 1; i++)
                {
                    giaTri[i, 0] = i + 1;
                    if (loaiThoiGian == 1)
                    {
                        // In yearly mode each row is one year, counting up from namLapDuAn. Column E
                        // stays empty.
                        giaTri[i, 2] = namLapDuAn + i;
                    }
                    if (loaiThoiGian == 2)
                    {
                        // Quarter labels wrap 4 to 1. Starting at quyLapDuAn = 3, rows 0..3 give 3, 4,
                        // 1, 2.
                        giaTri[i, 3] = (quyLapDuAn - 1 + i) % 4 + 1;
                    }
                    else if (loaiThoiGian == 3)
                    {
                        // Month labels wrap 12 to 1 the same way. Starting at thangLapDuAn = 11, rows
                        // 0..2 give 11, 12, 1.
                        giaTri[i, 3] = (thangLapDuAn - 1 + i) % 12 + 1;
                    }
                }
                // Assigning the 2D array writes every cell of B..E in a single call.
                aRng.Value2 = giaTri;

                //cột D timeline:
                Excel.Range rngCotD = ws_input.Range["D" + dongDau.ToString(), "D" + dongCuoi.ToString()];
                // The cell keeps a number, and the format only adds the prefix, so 2025 displays
                // as "Năm 2025".
                rngCotD.NumberFormat = "\"Năm \"#";
                rngCotD.WrapText = true;
                //cột E timeline
                if (loaiThoiGian == 2)
                {
                    ws_input.Range["E" + dongDau.ToString(), "E" + dongCuoi.ToString()].NumberFormat = "\"Quý \"#";
                }
                if (loaiThoiGian == 3)
                {
                    ws_input.Range["E" + dongDau.ToString(), "E" + dongCuoi.ToString()].NumberFormat = "\"Tháng \"#";
                }

                //merged cột D
                if (loaiThoiGian == 2 || loaiThoiGian == 3)
                {
                    // Column D is merged into one block per calendar year. The first block holds
                    // only the periods left in the start year. For example, with quarters starting
                    // at quyLapDuAn = 3 over 7 rows, the blocks are 4-3+1 = 2 rows, then 4 rows,
                    // then min(4,1) = 1 row, labelled namLapDuAn, +1 and +2.
                    int slSotrongMocNam = ((loaiThoiGian == 2) ? 4 : 12);
                    int kyBatDauNamDau = (loaiThoiGian == 2) ? quyLapDuAn : thangLapDuAn;
                    int dongHTai = dongDau;
                    int dauMocNamTai = namLapDuAn;
                    int hanhConLaiMoc = dongCuoi - dongDau + 1;
                    while (hanhConLaiMoc > 0)
                    {
                        int slDongCanHopNhat;
                        if (dongHTai == dongDau)
                        {
                            slDongCanHopNhat = slSotrongMocNam - kyBatDauNamDau + 1;
                        }
                        else
                        {
                            slDongCanHopNhat = slSotrongMocNam;
                        }
                        // Capping by the rows left keeps the last block from running past
                        // dongCuoi.
                        slDongCanHopNhat = Math.Min(slDongCanHopNhat, hanhConLaiMoc);
                        Excel.Range rngCotDTai = ws_input.Range["D" + dongHTai.ToString(), "D" + (dongHTai + slDongCanHopNhat - 1).ToString()];
                        // The year is written into every cell of the block before merging, so the
                        // merged cell shows that year.
                        rngCotDTai.Value2 = dauMocNamTai;
                        rngCotDTai.Merge();
                        rngCotDTai.WrapText = true;
                        rngCotDTai.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                        rngCotDTai.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                        dongHTai += slDongCanHopNhat;
                        hanhConLaiMoc -= slDongCanHopNhat;
                        // Each merged block is the next calendar year, counting up from namLapDuAn.
                        dauMocNamTai += 1;
                    }
                }

                //Merged cột C Timeline

                int dongBatDauNC = dongDau;
                // The phases are stacked in order: research, preparation, construction, operation.
                // For example, with dongDau = 10, timeFS_DenCB = 2, timeCB = 1 and timeXD = 3, the
                // phases start at rows 10, 12, 13 and 16.
                int dongBatDauCB = dongBatDauNC + timeFS_DenCB;
                int dongBatDauXD = dongBatDauCB + timeCB;
                int dongBatDauKT = dongBatDauXD + timeXD;

                MergeCotC(ws_input, dongBatDauNC, timeFS_DenCB, "GĐ_ N.cứu");
                MergeCotC(ws_input, dongBatDauCB, timeCB, "GĐ_ C.BỊ");
                MergeCotC(ws_input, dongBatDauXD, timeXD, "GĐ_ Đầu tư XD");
                // The operation phase always gets exactly 5 rows here, and anNhomDongSauKhaiThac
                // adds the same 5 when it finds the first row to hide.
                MergeCotC(ws_input, dongBatDauKT, 5, "GĐ_ Khai thác");
            }
            catch (Exception ex)
            {
                // The log entry is labelled with today's date.
                ghiLoi(ex, "Xử lý dòng tiền ngày " + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình thiết lập Timeline của dự án (chiều dọc bảng tính). Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                onScr(true);
            }
        }
        /// <summary>
        /// Merges soDong rows of column C starting at dongBatDau and centres noiDung in them. A
        /// zero or negative length returns early, so an empty phase leaves no block and no label.
        /// </summary>
        private void MergeCotC(Excel.Worksheet ws, int dongBatDau, int soDong, string noiDung)
        {
            if (soDong <= 0) return;

            Excel.Range rng = ws.Range["C" + dongBatDau.ToString(), "C" + (dongBatDau + soDong - 1).ToString()];

            rng.Value2 = noiDung;
            rng.Merge();

            rng.WrapText = true;
            rng.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            rng.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
        }
        /// <summary>
        /// Clears every border first, so old lines do not remain. It then draws thin continuous
        /// outer edges and inner vertical lines, plus thin dashed inner horizontal lines.
        /// </summary>
        public void dinhDangKhung(Excel.Range rng)
        {
            rng.Borders.LineStyle = Excel.XlLineStyle.xlLineStyleNone;

            rng.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
            rng.Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = Excel.XlBorderWeight.xlThin;

            rng.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
            rng.Borders[Excel.XlBordersIndex.xlEdgeTop].Weight = Excel.XlBorderWeight.xlThin;

            rng.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
            rng.Borders[Excel.XlBordersIndex.xlEdgeRight].Weight = Excel.XlBorderWeight.xlThin;

            rng.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
            rng.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = Excel.XlBorderWeight.xlThin;

            rng.Borders[Excel.XlBordersIndex.xlInsideVertical].LineStyle = Excel.XlLineStyle.xlContinuous;
            rng.Borders[Excel.XlBordersIndex.xlInsideVertical].Weight = Excel.XlBorderWeight.xlThin;

            rng.Borders[Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Excel.XlLineStyle.xlDash;
            rng.Borders[Excel.XlBordersIndex.xlInsideHorizontal].Weight = Excel.XlBorderWeight.xlThin;
        }
        /// <summary>
        /// Inserts a whole column at index cot and shifts the existing columns right. The new
        /// column takes its formatting from the column on its left.
        /// </summary>
        public void themCotGiongCotTrai(Excel.Worksheet ws, int cot)
        {
            ((Excel.Range)ws.Columns[cot]).Insert( Excel.XlInsertShiftDirection.xlShiftToRight, Excel.XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
        }
        /// <summary>
        /// Hides the rows after the operation block up to the last row covered by tongThoiGian.
        /// Phase lengths are read again from cacMocThoiGian, so they must match the values used
        /// when the table was built.
        /// </summary>
        public void anNhomDongSauKhaiThac(Excel.Worksheet ws, int dongDau)
        {
            Excel.Workbook wbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            Excel.Worksheet ws_base = wbook.Sheets[Bien.nameS_thongTin] as Excel.Worksheet;
            int namLapDuAn = 1, quyLapDuAn = 1, thangLapDuAn = 1, //đầu của Nghiên cứu
            namCB = 1, quyChuanBi = 1, thangChuanBi = 1,
            timeFS_DenCB = 1, timeCB = 1, timeXD = 1, //số kỳ của Nghiên cứu, Chuẩn bị đầu tư, Đầu tư xây dựng
            tongThoiGian = 1;
            cacMocThoiGian(
                    ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn,
                    ref namCB, ref quyChuanBi, ref thangChuanBi,
                    ref timeFS_DenCB, ref timeCB, ref timeXD,
                    ref tongThoiGian);
            // This is the first row after the 5 operation rows set up by keBangNamDuAnXayDung. If
            // tongThoiGian does not go past that row, ck_dong is smaller and nothing is hidden.
            int kh_dong = dongDau + timeFS_DenCB + timeCB + timeXD + 5;
            // Continuing the earlier example (dongDau = 10, phases 2+1+3), kh_dong = 21. With
            // tongThoiGian = 15, ck_dong = 24, so rows 21..24 are hidden.
            int ck_dong = dongDau + tongThoiGian - 1;
            if (kh_dong <= ck_dong)
                ws.Range["C" + kh_dong.ToString(), "C" + ck_dong.ToString()].EntireRow.Hidden = true;
        }
        /// <summary>
        /// Resizes the column block cotDau..cotCuoi to soCotCanCo columns. Invalid input shows a
        /// message box and returns with the sheet unchanged, and an equal count does nothing.
        /// </summary>
        public void themXoaSoLuongCot(Excel.Worksheet ws, int soCotCanCo, int cotDau, int cotCuoi)
        {
            if (ws == null)
            {
                MessageBox.Show("Worksheet đang null.");
                return;
            }

            if (soCotCanCo < 1)
            {
                MessageBox.Show("soCotCanCo phải >= 1.");
                return;
            }

            if (cotDau < 1 || cotCuoi < 1)
            {
                MessageBox.Show("cotDau hoặc cotCuoi không hợp lệ.");
                return;
            }

            if (cotCuoi < cotDau)
            {
                MessageBox.Show("cotCuoi phải lớn hơn hoặc bằng cotDau.\n" +
                                "cotDau = " + cotDau + "\n" +
                                "cotCuoi = " + cotCuoi);
                return;
            }

            int soCotHienTai = cotCuoi - cotDau + 1;
            int soCotCanThemOrXoa = soCotCanCo - soCotHienTai;

            if (soCotCanThemOrXoa > 0)
            {
                // Chỉ thêm vào cuối cụm giữa (cotCuoi)
                int chenTai = cotCuoi;
                // Inserting at cotCuoi pushes the old last column right, so it stays the block's
                // last column and the new columns sit just before it. For example, with cotDau =
                // 5, cotCuoi = 8 and a need of 6, columns 8..9 are inserted and old column 8 moves
                // to 10.
                int chenCuoi = cotCuoi + soCotCanThemOrXoa - 1;

                ws.Range[ws.Columns[chenTai], ws.Columns[chenCuoi]]
                  .Insert(Excel.XlInsertShiftDirection.xlShiftToRight, Excel.XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
            }
            else if (soCotCanThemOrXoa < 0)
            {
                int soCotCanXoa = Math.Abs(soCotCanThemOrXoa);

                // Deletion removes the columns just before cotCuoi and keeps the first and last
                // columns. With cotDau = 5 and cotCuoi = 10, a need of 3 deletes 7..9, and a need
                // of 1 gives xoaDau = 5, which is rejected below. The smallest block reachable by
                // deletion is therefore 2 columns.
                int xoaDau = cotCuoi - soCotCanXoa;
                int xoaCuoi = cotCuoi - 1;

                // An toàn: không được xóa vào cotDau
                if (xoaDau <= cotDau)
                {
                    MessageBox.Show(
                        "Không thể xóa vì sẽ xóa vào cotDau hoặc không còn đủ cột ở giữa.\n" +
                        "cotDau = " + cotDau + "\n" +
                        "cotXoaDau = " + xoaDau + "\n" +
                        "cotXoaCuoi = " + xoaCuoi + "\n" +
                        "cotCuoi = " + cotCuoi
                    );
                    return;
                }

                ws.Range[ws.Columns[xoaDau], ws.Columns[xoaCuoi]]
                  .Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
            }
        }
        /// <summary>
        /// Resizes the row block dongDau..dongCuoi to soDongCanCo rows. Bad arguments throw
        /// exceptions here instead of showing message boxes. dongCuoi is a value parameter, so the
        /// caller never sees the updated value.
        /// </summary>
        public void themXoaSoLuongDong(Excel.Worksheet ws, int soDongCanCo, int dongDau, int dongCuoi)
        {
            if (ws == null)
                throw new ArgumentNullException(nameof(ws));
            if (soDongCanCo < 0)
                throw new ArgumentException("soDongCanCo không hợp lệ.", nameof(soDongCanCo));
            if (dongDau <= 0 || dongCuoi < dongDau)
                throw new ArgumentException("Khoảng dòng không hợp lệ.");

            Excel.Range deleteRange = null;

            try
            {
                int soDongHienCo = dongCuoi - dongDau + 1;

                // ===== TĂNG SỐ DÒNG =====
                if (soDongCanCo > soDongHienCo)
                {
                    int soDongCanThem = soDongCanCo - soDongHienCo;
                    for (int i = 1; i <= soDongCanThem; i++)
                    {
                        // Inserting at dongCuoi+1 and then incrementing dongCuoi places each new
                        // row below the newest one. For example, with dongDau = 5, dongCuoi = 7
                        // and a need of 5, rows 8 and then 9 are inserted, each copying the format
                        // of the row above.
                        themDongGiongDongTren(ws, dongCuoi + 1);
                        dongCuoi++; // QUAN TRỌNG: update dongCuoi
                    }
                    return;
                }

                // ===== GIẢM SỐ DÒNG =====
                if (soDongCanCo < soDongHienCo)
                {
                    // Trailing rows are removed. For example, with dongDau = 5, dongCuoi = 10 and
                    // a need of 2, rows 7..10 are deleted. A need of 0 deletes the whole block.
                    int dongBD_Xoa = dongDau + soDongCanCo;
                    int dongKT_Xoa = dongCuoi;

                    deleteRange = ws.Range[ws.Rows[dongBD_Xoa], ws.Rows[dongKT_Xoa]];
                    deleteRange.Delete();

                    dongCuoi = dongDau + soDongCanCo - 1;
                }
            }
            finally
            {
                // Only the deletion branch sets deleteRange. The insertion branch returns early
                // with it still null, so nothing is released.
                if (deleteRange != null)
                    Marshal.ReleaseComObject(deleteRange);
            }
        }
        /// <summary>
        /// Inserts one full row at dong and shifts the rows below it down. The new row copies its
        /// formatting from the row above.
        /// </summary>
        public void themDongGiongDongTren(Excel.Worksheet ws, int dong)
        {
            ((Excel.Range)ws.Rows[dong]).Insert(Excel.XlInsertShiftDirection.xlShiftDown, Excel.XlInsertFormatOrigin.xlFormatFromLeftOrAbove);   
        }
    }
}
