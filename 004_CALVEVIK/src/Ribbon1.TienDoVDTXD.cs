/*
 * Builds Excel formulas on the ws_vdtxd sheet that spread amounts across tongThoiGian period
 * columns. Both methods read the time milestones through truyvan.cacMocThoiGian and find their
 * rows and columns by marker text, so those marker cells must exist before either runs.
 * tinhTienDo_VDTXD1 links item names to ws_xd, writes row totals, and writes per-period formulas
 * that read ws_dp. resetPhanBoVDTXDtheoTienDo2 resizes the period columns and redraws their
 * header. It then fills two blocks through tinhTienDo_VDTXD2, adds a combined row above the first
 * block, and finally formats, hides and fits columns.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using CALVEVIK;
using System.Windows.Forms;
using Microsoft.Office.Tools.Excel;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.Office.Tools.Ribbon;
namespace CALVEVIK
{
    public partial class Ribbon1 : RibbonBase
    {
        /// <summary>
        /// Fills one block of demHMXD + 6 rows starting at dongDauVon: a sum row, one ws_dp-based
        /// row, demHMXD item rows and four further rows. Formulas go into the row-total column
        /// cotDauKeBang - 1 and the period columns from cotDauKeBang. dongGbt_DuPhong is the first
        /// ws_dp row that the block reads.
        /// </summary>
        void tinhTienDo_VDTXD1(int demHMXD, int dongDauVon, int cotDauKeBang, int dongGbt_DuPhong, int dongDauHM, int dongCuoiHM)
        {
            Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Excel.Worksheet ws_dp = wb.Sheets[Bien.nameS_DuPhong] as Excel.Worksheet;
            Excel.Worksheet ws_xd = wb.Sheets[Bien.nameS_XD] as Excel.Worksheet;
            Excel.Worksheet ws_vdtxd = wb.Sheets[Bien.nameS_VonDTXD] as Excel.Worksheet;
            Excel.Worksheet ws_tmdt = wb.Sheets[Bien.nameS_TMDT] as Excel.Worksheet;
            // All ten milestones start at 1 and are overwritten by reference; only tongThoiGian is
            // used in this method.
            int namLapDuAn = 1, quyLapDuAn = 1, thangLapDuAn = 1, namCB = 1, quyChuanBi = 1, thangChuanBi = 1, timeFS_DenCB = 1, timeCB = 1, timeXD = 1, tongThoiGian = 1;
            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);

            // Runs before anything is written, so every row offset below is computed on the sheet
            // as it stands after this call.
            truyvan.themXoaSoLuongDong(ws_vdtxd, demHMXD, dongDauHM, dongCuoiHM);
            //ke bang hang muc
            int dongDauXD = truyvan.timDongDauNameSheet(ws_xd.Name, "C", 2, "Gxd");
            int dongCuoiXD = truyvan.timDongCuoiNameSheet(ws_xd.Name, "C", 2, "Gtb");
            int demHM_XD_TINH = 0;
            // Rows with an empty column B are skipped, so the k-th non-empty row is linked into
            // row dongDauVon + 2 + k. For example, with non-empty B in rows 10 and 12 and
            // dongDauVon = 50, rows 52 and 53 are filled.
            for (int i = dongDauXD; i <= dongCuoiXD; i++)
            {
                if (ws_xd.Range["B" + i].Value != null)
                {
                    // Columns 4 and 5 (D and E) get live links to columns C and D of the ws_xd
                    // row, not copied values.
                    ws_vdtxd.Cells[dongDauVon + 2 + demHM_XD_TINH, 4].value = "='" + ws_xd.Name + "'!C" + i;
                    ws_vdtxd.Cells[dongDauVon + 2 + demHM_XD_TINH, 5].Value = "='" + ws_xd.Name + "'!D" + i;
                    demHM_XD_TINH++;
                }
            }
            // The column just left of cotDauKeBang holds each row's total across the tongThoiGian
            // period columns. For example, with cotDauKeBang at F and tongThoiGian = 3, a row gets
            // =sum(F10:H10).
            Excel.Range rnHMvonTongTien = ws_vdtxd.Range[Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + dongDauVon, Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongDauVon + 1 + demHMXD + 4)];
            // The array height, 2 + demHMXD + 4, must equal the number of rows in the target range
            // so that each formula lands on its own row.
            object[,] dataformularnHMvonTongTien = new object[2 + demHMXD + 4, 1];
            for (int i = 0; i < 2 + demHMXD + 4; i++)
            {
                dataformularnHMvonTongTien[i, 0] = "=sum(" + Chung.chuCaiTenCotExcel(cotDauKeBang) + (dongDauVon + i) + ":" + Chung.chuCaiTenCotExcel(cotDauKeBang + tongThoiGian - 1) + (dongDauVon + i) + ")";
            }
            // Assigning the whole 2-D array writes every formula in a single call instead of cell
            // by cell.
            rnHMvonTongTien.Formula = dataformularnHMvonTongTien;
            // ke theo ky
            Excel.Range rnTheoKy = ws_vdtxd.Range[Chung.chuCaiTenCotExcel(cotDauKeBang) + dongDauVon, Chung.chuCaiTenCotExcel(cotDauKeBang + tongThoiGian - 1) + (dongDauVon + 1 + demHMXD + 4)];
            // Same rows as the total column, but tongThoiGian columns wide.
            object[,] dataformularnTheoKy = new object[2 + demHMXD + 4, tongThoiGian];
            // The period columns on the contingency sheet start one column right of the "Cdau"
            // marker, and period col reads column cotDauDuPhong + col.
            int cotDauDuPhong = truyvan.timCotTheoNoiDungNameSheet(ws_dp.Name, 1, "Cdau") + 1;
            for (int col = 0; col < tongThoiGian; col++)
            {
                // Each period column's top row sums the block rows beneath it, dongDauVon + 1
                // through dongDauVon + 5 + demHMXD.
                dataformularnTheoKy[0, col] = "=sum(" + Chung.chuCaiTenCotExcel(cotDauKeBang + col) + (dongDauVon + 1) + ":" + Chung.chuCaiTenCotExcel(cotDauKeBang + col) + (dongDauVon + 1 + demHMXD + 4) + ")";
                // The second row takes ws_dp row dongGbt_DuPhong, multiplied by (1 + row
                // dongGbt_DuPhong + demHMXD + 6) and by (1 + row dongGbt_DuPhong + demHMXD + 8).
                // All three cells come from the same period column on ws_dp, and every row below
                // uses the same two factor rows.
                dataformularnTheoKy[1, col] = string.Format("='{0}'!{1}{2}*", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong) +
                                            string.Format("(1+'{0}'!{1}{2})*", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 6) +
                                            string.Format("(1+'{0}'!{1}{2})", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 8);
                // Array row r, from 1 to demHMXD + 5, reads ws_dp row dongGbt_DuPhong + r - 1. For
                // example, with demHMXD = 2 and dongGbt_DuPhong = 20, array rows 1 to 7 read ws_dp
                // rows 20 to 26, and the factors come from rows 28 and 30.
                for (int i = 1; i <= demHMXD; i++)
                {
                    dataformularnTheoKy[1 + i, col] = string.Format("='{0}'!{1}{2}*", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + i) +
                                            string.Format("(1+'{0}'!{1}{2})*", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 6) +
                                            string.Format("(1+'{0}'!{1}{2})", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 8);
                }
                // The four rows after the items continue the same mapping, reading ws_dp rows
                // dongGbt_DuPhong + demHMXD + 1 through + 4.
                dataformularnTheoKy[1 + demHMXD + 1, col] = string.Format("='{0}'!{1}{2}*", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 1) +
                                            string.Format("(1+'{0}'!{1}{2})*", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 6) +
                                            string.Format("(1+'{0}'!{1}{2})", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 8);
                dataformularnTheoKy[1 + demHMXD + 2, col] = string.Format("='{0}'!{1}{2}*", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 2) +
                                            string.Format("(1+'{0}'!{1}{2})*", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 6) +
                                            string.Format("(1+'{0}'!{1}{2})", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 8);
                dataformularnTheoKy[1 + demHMXD + 3, col] = string.Format("='{0}'!{1}{2}*", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 3) +
                                            string.Format("(1+'{0}'!{1}{2})*", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 6) +
                                            string.Format("(1+'{0}'!{1}{2})", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 8);
                dataformularnTheoKy[1 + demHMXD + 4, col] = string.Format("='{0}'!{1}{2}*", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 4) +
                                            string.Format("(1+'{0}'!{1}{2})*", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 6) +
                                            string.Format("(1+'{0}'!{1}{2})", ws_dp.Name, Chung.chuCaiTenCotExcel(cotDauDuPhong + col), dongGbt_DuPhong + demHMXD + 8);
            }
            rnTheoKy.Formula = dataformularnTheoKy;

        }
        /// <summary>
        /// Rebuilds the whole period layout of ws_vdtxd. Any exception is logged and shown to the
        /// user, not rethrown.
        /// </summary>
        void resetPhanBoVDTXDtheoTienDo2()
        {
            try
            {
                // Paired with truyvan.onScr(true) in finally, which runs whether the steps succeed
                // or throw.
                truyvan.offScr();
                Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet ws_thongTin = wb.Sheets[Bien.nameS_thongTin] as Excel.Worksheet;
                // These lookups use the underscore-suffixed names (nameS_DuPhong_ and so on), not
                // the names used by tinhTienDo_VDTXD1.
                Excel.Worksheet ws_dp = wb.Sheets[Bien.nameS_DuPhong_] as Excel.Worksheet;
                Excel.Worksheet ws_tmdt = wb.Sheets[Bien.nameS_TMDT_] as Excel.Worksheet;
                Excel.Worksheet ws_vdtxd = wb.Sheets[Bien.nameS_VonDTXD_] as Excel.Worksheet;
                int namLapDuAn = 1, quyLapDuAn = 1, thangLapDuAn = 1, namCB = 1, quyChuanBi = 1, thangChuanBi = 1, timeFS_DenCB = 1, timeCB = 1, timeXD = 1, tongThoiGian = 1;
                truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);
                // The item rows on ws_tmdt are strictly between the "Gdtxd" and "Gkbs" marker rows
                // in column 1.
                int dongDauQDPD = truyvan.timDong_TheoNoiDungCot(ws_tmdt, 1, "Gdtxd") + 1;
                int dongCuoiQDPD = truyvan.timDong_TheoNoiDungCot(ws_tmdt, 1, "Gkbs") - 1;
                int demXD = 0;
                // Counts only the rows whose column B is non-empty.
                for (int i = dongDauQDPD; i <= dongCuoiQDPD; i++)
                {
                    if (ws_tmdt.Range["B" + i, Type.Missing].Value != null)
                    {
                        demXD++;
                    }
                }
                // Forced to 1, so every size derived from demXD below still includes at least one
                // item row.
                if (demXD == 0)
                {
                    demXD = 1;
                }
                int dongBatDau = truyvan.timDong_TheoNoiDungCot(ws_vdtxd, 1, "Bvdt") + 1;
                int cotDauKeBang = truyvan.timCotTheoNoiDungNameSheet(ws_vdtxd.Name, 1, "Cdau") + 1;
                int cotCuoiKeBang = truyvan.timCotTheoNoiDungNameSheet(ws_vdtxd.Name, 1, "Ccuoi");
                // The last period column after resizing; for example, cotDauKeBang = 6 and
                // tongThoiGian = 3 give 8.
                int cotCuoiMoi = cotDauKeBang + tongThoiGian - 1;
                // The period columns are resized to tongThoiGian before the header and formulas are
                // written. Otherwise they would target the old column span.
                truyvan.themXoaSoLuongCot(ws_vdtxd, tongThoiGian, cotDauKeBang, cotCuoiKeBang);
                // The header is drawn in row dongBatDau across the new period span cotDauKeBang to
                // cotCuoiMoi.
                truyvan.keBangNamDuAnNgang(ws_vdtxd, dongBatDau, cotDauKeBang, cotCuoiMoi);
                // First block: it starts at the "Vvat_" marker row itself, not the row after it.
                // Its item rows lie between "Gpmb1" and "Gkbs1", and its ws_dp source row is the
                // "Gpmb2" marker.
                int dongDauVon1 = truyvan.timDong_TheoNoiDungCot(ws_vdtxd, 1, "Vvat_");
                int dongDauGpmb1 = truyvan.timDong_TheoNoiDungCot(ws_vdtxd, 1, "Gpmb1") + 1;
                int dongCuoiGkbs1 = truyvan.timDong_TheoNoiDungCot(ws_vdtxd, 1, "Gkbs1") - 1;
                int dongGbt_DuPhong1 = truyvan.timDong_TheoNoiDungCot(ws_dp, 1, "Gpmb2");
                tinhTienDo_VDTXD2(demXD, dongDauVon1, cotDauKeBang, dongGbt_DuPhong1, dongDauGpmb1, dongCuoiGkbs1);

                // Second block, with the same pattern: it starts at "Vvat", its items lie between
                // "Gpmb2" and "Gkbs2" on ws_vdtxd, and its ws_dp source row is "Gpmb3".
                int dongDauVon2 = truyvan.timDong_TheoNoiDungCot(ws_vdtxd, 1, "Vvat");
                int dongDauGpmb2 = truyvan.timDong_TheoNoiDungCot(ws_vdtxd, 1, "Gpmb2") + 1;
                int dongCuoiGkbs2 = truyvan.timDong_TheoNoiDungCot(ws_vdtxd, 1, "Gkbs2") - 1;
                int dongGbt_DuPhong2 = truyvan.timDong_TheoNoiDungCot(ws_dp, 1, "Gpmb3");
                tinhTienDo_VDTXD2(demXD, dongDauVon2, cotDauKeBang, dongGbt_DuPhong2, dongDauGpmb2, dongCuoiGkbs2);
                // The combined row is one row above dongDauVon1 and spans 1 + tongThoiGian cells,
                // from the row-total column to the last period column.
                Excel.Range rnHMvonTongTien = ws_vdtxd.Range[Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongDauVon1 - 1), Chung.chuCaiTenCotExcel(cotDauKeBang + tongThoiGian - 1) + (dongDauVon1 - 1)];
                object[,] dataformularnHMvonTongTien = new object[1, 1 + tongThoiGian];
                for (int col = 0; col < 1 + tongThoiGian; col++)
                {
                    // Starting at col 0 includes the row-total column, so the combined row is
                    // dongDauVon1 + dongDauVon2 for the total and for every period.
                    dataformularnHMvonTongTien[0, col] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1 + col) + (dongDauVon1).ToString() + "+" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1 + col) + dongDauVon2;
                }
                rnHMvonTongTien.Formula = dataformularnHMvonTongTien;
                // Formats from the combined row down to the end of the second block. Positives get
                // thousands separators, negatives appear in parentheses, and zero shows as "-".
                ws_vdtxd.Range[Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongDauVon1 - 1), Chung.chuCaiTenCotExcel(cotDauKeBang + tongThoiGian - 1) + (dongDauVon2 + 1 + demXD + 2)].NumberFormat = "#,##0;(#,##0);\"-\"";
                // The end row leaves room for both blocks. For example, demXD = 3 gives dongBatDau
                // + 7 + 3 + 4 + 3 + 2 = dongBatDau + 19.
                truyvan.ChieuCaoDong_AutoFitToiThieu(ws_vdtxd, dongBatDau, dongBatDau + 7 + demXD + 4 + demXD + 2, 20);
                // Period columns past cotDauKeBang + timeFS_DenCB + timeCB + timeXD +
                // 5, up to the last period column, are hidden. Only the header row range is used
                // to select the columns. When the periods end before that column nothing is hidden.
                if (cotDauKeBang + timeFS_DenCB + timeCB + timeXD + 5 <= cotCuoiMoi)
                    ws_vdtxd.Range[Chung.chuCaiTenCotExcel(cotDauKeBang + timeFS_DenCB + timeCB + timeXD + 5) + dongBatDau, Chung.chuCaiTenCotExcel(cotCuoiMoi) + dongBatDau].Columns.Hidden = true;
                // Fits column widths from three rows above the combined row down to the end of the
                // second block.
                ws_vdtxd.Range[Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongDauVon1 - 4), Chung.chuCaiTenCotExcel(cotDauKeBang + tongThoiGian - 1) + (dongDauVon2 + 1 + demXD + 2)].Columns.AutoFit();
            }
            catch (Exception ex)
            {
                // The log entry is tagged with "CALVEVIK" plus today's short date. The message
                // then points the user to the folder in Bien.error_logPath.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình Tính dự chi phí dự phòng phần thuế VAT. Bạn có thể tính lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                truyvan.onScr(true);
            }
        }
    }
}
