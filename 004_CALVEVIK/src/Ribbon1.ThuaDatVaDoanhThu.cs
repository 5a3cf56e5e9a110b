/*
 * Ribbon button handlers for the sheet named Bien.nameS_TienDat and for the revenue form. The add
 * handler fills in the active row. It then renumbers the rows in that row's band and writes one
 * formula per period column, up to the tongThoiGian count from truyvan.cacMocThoiGian. The delete
 * handler removes the active row and renumbers what remains. Both handlers find their bands on
 * every click from marker text in column 1, since inserts and deletes shift the rows. Both also
 * turn screen updating off with truyvan.offScr and restore it in a finally block, so an exception
 * still brings the screen back.
 */
#pragma warning disable CS1591

using System;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    public partial class Ribbon1
    {
        /// <summary>
        /// Nothing is inserted here: the handler writes into the existing active row. It acts only
        /// when the row sits strictly between the "Motlan" and "Hnam" markers or between the "Hnam"
        /// and "Gdat" markers. Any other row, or any other sheet, leaves the workbook untouched.
        /// </summary>
        private void btn_themThuaDat_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                truyvan.offScr();
                Excel.Workbook bk;
                bk = Globals.ThisAddIn.Application.ActiveWorkbook;
                // A chart sheet makes the "as" cast yield null, so sheet.Name throws and the catch
                // block logs the error.
                Excel.Worksheet sheet = Globals.ThisAddIn.Application.ActiveSheet as Excel.Worksheet;
                if (sheet.Name == Bien.nameS_TienDat)
                {
                    Excel.Range rg = Globals.ThisAddIn.Application.ActiveCell;
                    Excel.Worksheet ws = bk.Sheets[Bien.nameS_thongTin] as Excel.Worksheet;
                    int namLapDuAn = 1, quyLapDuAn = 1, thangLapDuAn = 1, namCB = 1, quyChuanBi = 1, thangChuanBi = 1;
                    int timeFS_DenCB = 1, timeCB = 1, timeXD = 1, tongThoiGian = 1;
                    // The period counts start at 1 and are filled by reference; tongThoiGian sets how
                    // many period columns get a formula.
                    truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);
                    int loaiThoiGian = Convert.ToInt32(ws.Range["B10"].Value);
                    int dongTongTatCaThuaDat = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Bdat");
                    int dongMotLan = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Motlan");
                    int dongHangNam = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Hnam");
                    int dongGachKetThuc = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Gdat");
                    int dong_nhapGN = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Gmg");
                    int dong_tt_tienDat = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Gbt");
                    int dong_nhapBT = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Gcpn");
                    int dong_nopTien = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Gthucnop");
                    // The marker rows themselves are excluded from the band; for example, Motlan
                    // at row 10 and Hnam at row 15 give rows 11 to 14.
                    int dongDauMotLan = dongMotLan + 1;
                    int dongCuoiMotLan = dongHangNam - 1;
                    if (rg.Row >= dongDauMotLan && rg.Row <= dongCuoiMotLan)
                    {
                        sheet.Range["E" + rg.Row.ToString()].Value = "Tên thửa đất ...";
                        sheet.Range["I" + rg.Row.ToString()].Formula = "=PRODUCT(F" + rg.Row.ToString() + ":H" + rg.Row.ToString() + ")*C" + dongTongTatCaThuaDat.ToString();
                        // The loop renumbers the whole band, not only the new row. Rows with an
                        // empty E are skipped and take no number: with E11 and E13 filled and E12
                        // empty, row 11 gets 1/TĐ1 and row 13 gets 2/TĐ2.
                        int sttThua = 0;
                        for (int i = dongDauMotLan; i <= dongCuoiMotLan; i++)
                        {
                            if (sheet.Range["E" + i.ToString()].Value2 != null)
                            {
                                sttThua++;
                                sheet.Range["C" + i.ToString()].Value = sttThua;
                                sheet.Range["D" + i.ToString()].Value = "TĐ" + sttThua.ToString();
                            }
                        }
                        // The period columns start one past the "Cdau" marker column. The two
                        // columns just before them, cotdau-1 and cotdau-2, hold the row's inputs
                        // that the formulas read.
                        int cotdau = truyvan.timCotTheoNoiDungNameSheet(sheet.Name, 1, "Cdau") + 1;
                        for (int i = 0; i < tongThoiGian; i++)
                        {
                            // Each period cell takes the row's cotdau-2 value only where that
                            // column's header on row dongMotLan-1 equals the row's cotdau-1 value,
                            // so a one-off amount lands in a single period. For example, with
                            // cotdau at J, the row at 12 and the header on row 8, J12 gets
                            // =IF(J8=I12,$H12,0).
                            sheet.Range[Chung.chuCaiTenCotExcel(cotdau + i) + rg.Row.ToString()].Formula = "=IF(" + Chung.chuCaiTenCotExcel(cotdau + i) + (dongMotLan - 1).ToString() + "=" + Chung.chuCaiTenCotExcel(cotdau - 1) + rg.Row.ToString() + ",$" + Chung.chuCaiTenCotExcel(cotdau - 2) + rg.Row.ToString() + ",0)";
                        }
                        // This runs after every formula in the band is written, so it sees the
                        // finished row.
                        resetCongThucTienDat();
                    }
                    else
                    {
                        int dongDauHangNam = dongHangNam + 1;
                        int dongCuoiHangNam = dongGachKetThuc - 1;
                        if (rg.Row >= dongDauHangNam && rg.Row <= dongCuoiHangNam)
                        {
                            sheet.Range["E" + rg.Row.ToString()].Value = "Tên thửa đất ...";
                            sheet.Range["I" + rg.Row.ToString()].Formula = "=PRODUCT(F" + rg.Row.ToString() + ":H" + rg.Row.ToString() + ")*C" + dongTongTatCaThuaDat.ToString();
                            int sttThua = 0;
                            for (int i = dongDauHangNam; i <= dongCuoiHangNam; i++)
                            {
                                if (sheet.Range["E" + i.ToString()].Value2 != null)
                                {
                                    sttThua++;
                                    sheet.Range["C" + i.ToString()].Value = sttThua;
                                    // The "TĐ.HN" prefix keeps this band's labels apart from the
                                    // "TĐ" labels of the upper band, even though both counts start
                                    // at 1.
                                    sheet.Range["D" + i.ToString()].Value = "TĐ.HN" + sttThua.ToString();
                                }
                            }
                            int cotdau = truyvan.timCotTheoNoiDungNameSheet(sheet.Name, 1, "Cdau") + 1;
                            // The Tle1 and Tle2 marker columns are read on the "Bdat" total row,
                            // so every yearly row shares the same two rates.
                            int cotTle1 = truyvan.timCotTheoNoiDungNameSheet(sheet.Name, 1, "Tle1");
                            int cotTle2 = truyvan.timCotTheoNoiDungNameSheet(sheet.Name, 1, "Tle2");
                            string congThuc = "";
                            for (int i = 0; i < tongThoiGian; i++)
                            {
                                // The pieces assemble as follows, with cotdau at J, i at 1, the
                                // header on row 8, the row at 20, Tle1 in E, Tle2 in F and the
                                // total row at 5: =IF(K8<I20,0,H20*E5*(1+F5)^(K8-J8)). Periods
                                // before the start value give 0. The exponent counts from the
                                // first period column's header, not from the start period.
                                congThuc = string.Format("=IF({0}{1}<",
                                    Chung.chuCaiTenCotExcel(cotdau + i), dongMotLan - 1);
                                congThuc += string.Format("{0}{1},0,",
                                    Chung.chuCaiTenCotExcel(cotdau - 1), rg.Row);
                                congThuc += string.Format("{0}{1}*",
                                    Chung.chuCaiTenCotExcel(cotdau - 2), rg.Row);
                                congThuc += string.Format("{0}{1}*",
                                    Chung.chuCaiTenCotExcel(cotTle1), dongTongTatCaThuaDat);
                                congThuc += string.Format("(1+{0}{1})^",
                                    Chung.chuCaiTenCotExcel(cotTle2), dongTongTatCaThuaDat);
                                congThuc += string.Format("({0}{1}-",
                                    Chung.chuCaiTenCotExcel(cotdau + i), dongMotLan - 1);
                                congThuc += string.Format("{0}{1}))",
                                        Chung.chuCaiTenCotExcel(cotdau), dongMotLan - 1);
                                sheet.Range[Chung.chuCaiTenCotExcel(cotdau + i) + rg.Row.ToString()].Formula = congThuc;
                            }
                            resetCongThucTienDat();
                            // Unhides the total-row columns from the first column past the timeFS_DenCB,
                            // timeCB and timeXD periods (offset by 5) up to the last of the tongThoiGian
                            // columns, so a yearly plot's payments are visible.
                            Excel.Range cellRange = sheet.Range[Chung.chuCaiTenCotExcel(cotdau + timeFS_DenCB + timeCB + timeXD - 1 + 5) + dongTongTatCaThuaDat.ToString(), Chung.chuCaiTenCotExcel(cotdau + tongThoiGian - 1) + dongTongTatCaThuaDat.ToString()];
                            // The columns are only ever unhidden here; columns already visible are
                            // left as they are and nothing is hidden again.
                            if (cellRange.EntireColumn.Hidden == true)
                            {
                                cellRange.EntireColumn.Hidden = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The second argument is "CALVEVIK" followed by today's short date in the current
                // culture's format.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình Thêm thửa đất của dự án. Bạn có thể thử lại hoặc liên hệ helpdesk.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                truyvan.onScr(true);
            }
        }
        /// <summary>
        /// The bounds are strict, so the marker rows themselves can never be deleted through this
        /// button. An active row outside both bands does nothing.
        /// </summary>
        private void btn_xoaThuaDat_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                truyvan.offScr();
                Excel.Workbook bk;
                bk = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet sheet = Globals.ThisAddIn.Application.ActiveSheet as Excel.Worksheet;
                if (sheet.Name == Bien.nameS_TienDat)
                {
                    Excel.Range rg = Globals.ThisAddIn.Application.ActiveCell;
                    int rgRow = rg.Row;
                    int dongMotLan = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Motlan");
                    int dongHangNam = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Hnam");
                    int dongGachKetThuc = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Gdat");
                    if (rgRow > dongMotLan && rgRow < dongHangNam)
                    {
                        // Deleting shifts every row below up by one. The markers are found again
                        // before renumbering, since the "Hnam" marker moves.
                        sheet.Rows[rgRow].Delete();
                        int dongMotLan_sauXoa = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Motlan");
                        int dongHangNam_sauXoa = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Hnam");
                        // The renumbering covers the band between the markers as they stand after
                        // the delete, with columns C and D passed to truyvan.danhSoThuTu.
                        truyvan.danhSoThuTu(dongMotLan_sauXoa + 1, dongHangNam_sauXoa - 1, "C", "D");
                    }
                    else if (rgRow > dongHangNam && rgRow < dongGachKetThuc)
                    {
                        sheet.Rows[rgRow].Delete();
                        int dongHangNam_sauXoa = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Hnam");
                        // In the yearly band only the "Gdat" marker moves, but both markers are
                        // looked up again so the range matches the sheet after the delete.
                        int dongGachKetThuc_sauXoa = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Gdat");
                        truyvan.danhSoThuTu(dongHangNam_sauXoa + 1, dongGachKetThuc_sauXoa - 1, "C", "D");
                    }
                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình Xóa thửa đất của dự án. Bạn có thể thử lại hoặc liên hệ helpdesk.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                truyvan.onScr(true);
            }
        }
        /// <summary>
        /// The FormManager is cached on the add-in and rebuilt whenever it is missing or the active
        /// workbook is no longer the one it was built for. Every click passes a new
        /// frm_chonDoanhThu instance to ShowForm. Unlike the other two handlers, this one leaves
        /// screen updating alone.
        /// </summary>
        private void btn_doanhThu_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                Excel.Application excelApp = Globals.ThisAddIn.Application;
                ThisAddIn addIn = Globals.ThisAddIn;
                if (addIn.FormManager == null || addIn.WorkbookA != excelApp.ActiveWorkbook)
                {
                    addIn.WorkbookA = excelApp.ActiveWorkbook;
                    addIn.FormManager = new FormManager(excelApp, addIn.WorkbookA);
                }
                addIn.FormManager.ShowForm(new frm_chonDoanhThu());
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xác định các loại doanh thu của dự án. Bạn có thể thử lại hoặc liên hệ helpdesk.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
