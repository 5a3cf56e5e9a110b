#pragma warning disable CS1591

using System;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    public partial class Ribbon1
    {
        private void btn_themThuaDat_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // Screen updating is turned off for the batch of cell writes and always restored
                // in finally, even after an error.
                truyvan.offScr();
                Excel.Workbook bk;
                bk = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet sheet = Globals.ThisAddIn.Application.ActiveSheet as Excel.Worksheet;
                // Acts only on the land-cost sheet; on any other sheet the click does nothing.
                if (sheet.Name == Bien.nameS_TienDat)
                {
                    Excel.Range rg = Globals.ThisAddIn.Application.ActiveCell;
                    Excel.Worksheet ws = bk.Sheets[Bien.nameS_thongTin] as Excel.Worksheet;
                    int byMoc = 1, cbMoc = 1, doMoc = 1, exMoc = 1, ifMoc = 1, inMoc = 1;
                    int isMoc = 1, onMoc = 1, orMoc = 1, wbMoc = 1;
                    // The period counts start at 1 and are filled by reference; wbMoc sets how
                    // many period columns get a formula.
                    truyvan.cacMocThoiGian(ref byMoc, ref cbMoc, ref doMoc, ref exMoc, ref ifMoc, ref inMoc, ref isMoc, ref onMoc, ref orMoc, ref wbMoc);
                    int total_year = Convert.ToInt32(ws.Range["B10"].Value);
                    int dongTongTatCaThuaDat = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Bdat");
                    int cotNam1 = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Motlan");
                    int cotNam2 = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Hnam");
                    int cotGach_ket_thuc = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Gdat");
                    int lockCotTongDoanhThuThua = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Gmg");
                    int lockCotTyleVATthua = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Gbt");
                    int lockCotTyleTNCNthua = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Gcpn");
                    int lockHieuUngDongBacNoThua = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Gthucnop");
                    int cotNam1_copyCong = cotNam1 + 1;
                    int cotNam2_copyCong = cotNam2 - 1;
                    // The one-time block lies strictly between the "Motlan" and "Hnam" marker
                    // rows; the active cell must be inside it, otherwise the yearly block between
                    // "Hnam" and "Gdat" is tried.
                    if (rg.Row >= cotNam1_copyCong && rg.Row <= cotNam2_copyCong)
                    {
                        // A placeholder name makes the row non-empty in column E, so the
                        // renumbering loop below counts it as a plot.
                        sheet.Range["E" + rg.Row.ToString()].Value = "Tên thửa đất ...";
                        // Plot cost is the product of columns F to H scaled by column C of the
                        // "Bdat" total row.
                        sheet.Range["I" + rg.Row.ToString()].Formula = "=PRODUCT(F" + rg.Row.ToString() + ":H" + rg.Row.ToString() + ")*C" + dongTongTatCaThuaDat.ToString();
                        int sttThua = 0;
                        // Renumbering walks the whole block and counts only rows with a name in
                        // column E, so blank rows keep no number and plots are numbered 1, 2, 3…
                        // in sheet order.
                        for (int i = cotNam1_copyCong; i <= cotNam2_copyCong; i++)
                        {
                            if (sheet.Range["E" + i.ToString()].Value2 != null)
                            {
                                sttThua++;
                                sheet.Range["C" + i.ToString()].Value = sttThua;
                                sheet.Range["D" + i.ToString()].Value = "TĐ" + sttThua.ToString();
                            }
                        }
                        // The "Cdau" marker column is the one before the first period column;
                        // cotdau-1 holds the plot's year and cotdau-2 its amount.
                        int cotdau = truyvan.timCotTheoNoiDungNameSheet(sheet.Name, 1, "Cdau") + 1;
                        for (int i = 0; i < wbMoc; i++)
                        {
                            // One-time plot: each period column takes the plot's amount from
                            // column cotdau-2 only when its header value in the row above the
                            // "Motlan" marker equals the plot's year in column cotdau-1, else 0,
                            // so the payment lands in exactly one period.
                            sheet.Range[Chung.chuCaiTenCotExcel(cotdau + i) + rg.Row.ToString()].Formula = "=IF(" + Chung.chuCaiTenCotExcel(cotdau + i) + (cotNam1 - 1).ToString() + "=" + Chung.chuCaiTenCotExcel(cotdau - 1) + rg.Row.ToString() + ",$" + Chung.chuCaiTenCotExcel(cotdau - 2) + rg.Row.ToString() + ",0)";
                        }
                        // Runs after the row formulas are written so the land-cost totals include
                        // the new plot.
                        resetCongThucTienDat();
                    }
                    else
                    {
                        int cotNam1_copyCong2 = cotNam2 + 1;
                        int cotNam2_copyCong2 = cotGach_ket_thuc - 1;
                        if (rg.Row >= cotNam1_copyCong2 && rg.Row <= cotNam2_copyCong2)
                        {
                            sheet.Range["E" + rg.Row.ToString()].Value = "Tên thửa đất ...";
                            sheet.Range["I" + rg.Row.ToString()].Formula = "=PRODUCT(F" + rg.Row.ToString() + ":H" + rg.Row.ToString() + ")*C" + dongTongTatCaThuaDat.ToString();
                            int sttThua = 0;
                            for (int i = cotNam1_copyCong2; i <= cotNam2_copyCong2; i++)
                            {
                                if (sheet.Range["E" + i.ToString()].Value2 != null)
                                {
                                    sttThua++;
                                    sheet.Range["C" + i.ToString()].Value = sttThua;
                                    sheet.Range["D" + i.ToString()].Value = "TĐ.HN" + sttThua.ToString();
                                }
                            }
                            int cotdau = truyvan.timCotTheoNoiDungNameSheet(sheet.Name, 1, "Cdau") + 1;
                            int cotTle1 = truyvan.timCotTheoNoiDungNameSheet(sheet.Name, 1, "Tle1");
                            int cotTle2 = truyvan.timCotTheoNoiDungNameSheet(sheet.Name, 1, "Tle2");
                            string conga = "";
                            for (int i = 0; i < wbMoc; i++)
                            {
                                // Yearly-plot formula: zero for periods before the plot's start
                                // year in column cotdau-1; otherwise the base amount in column
                                // cotdau-2 times the rate in the Tle1 column, grown by (1+Tle2) to
                                // the power of the years elapsed since the first period. With Tle2
                                // = 5% and a period two years after the first, the factor is
                                // 1.05^2 = 1.1025.
                                conga = string.Format("=IF({0}{1}<",
                                    Chung.chuCaiTenCotExcel(cotdau + i), cotNam1 - 1);
                                conga += string.Format("{0}{1},0,",
                                    Chung.chuCaiTenCotExcel(cotdau - 1), rg.Row);
                                conga += string.Format("{0}{1}*",
                                    Chung.chuCaiTenCotExcel(cotdau - 2), rg.Row);
                                conga += string.Format("{0}{1}*",
                                    Chung.chuCaiTenCotExcel(cotTle1), dongTongTatCaThuaDat);
                                conga += string.Format("(1+{0}{1})^",
                                    Chung.chuCaiTenCotExcel(cotTle2), dongTongTatCaThuaDat);
                                conga += string.Format("({0}{1}-",
                                    Chung.chuCaiTenCotExcel(cotdau + i), cotNam1 - 1);
                                conga += string.Format("{0}{1}))",
                                        Chung.chuCaiTenCotExcel(cotdau), cotNam1 - 1);
                                sheet.Range[Chung.chuCaiTenCotExcel(cotdau + i) + rg.Row.ToString()].Formula = conga;
                            }
                            resetCongThucTienDat();
                            // Unhides the total-row columns from the first column past the isMoc,
                            // onMoc and orMoc periods (offset by 5) up to the last of the wbMoc
                            // columns, so a yearly plot's payments are visible.
                            Excel.Range cellRange = sheet.Range[Chung.chuCaiTenCotExcel(cotdau + isMoc + onMoc + orMoc - 1 + 5) + dongTongTatCaThuaDat.ToString(), Chung.chuCaiTenCotExcel(cotdau + wbMoc - 1) + dongTongTatCaThuaDat.ToString()];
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
                // The log name carries the current date in the machine's short date format.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình Thêm thửa đất của dự án. Bạn có thể thử lại hoặc liên hệ helpdesk.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                truyvan.onScr(true);
            }
        }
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
                    int cotNam1 = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Motlan");
                    int cotNam2 = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Hnam");
                    int cotGach_ket_thuc = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Gdat");
                    // Strict bounds keep the marker rows themselves from being deleted.
                    if (rgRow > cotNam1 && rgRow < cotNam2)
                    {
                        // Deleting the row shifts every marker below it up by one, so the markers
                        // are looked up again before renumbering rather than reusing the old row
                        // numbers.
                        sheet.Rows[rgRow].Delete();
                        int cotNam1_removeRow = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Motlan");
                        int cotNam2_removeRow = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Hnam");
                        truyvan.danhSoThuTu(cotNam1_removeRow + 1, cotNam2_removeRow - 1, "C", "D");
                    }
                    else if (rgRow > cotNam2 && rgRow < cotGach_ket_thuc)
                    {
                        sheet.Rows[rgRow].Delete();
                        int cotNam2_removeRow2 = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Hnam");
                        int cotGach_ket_thuc_removeRow2 = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Gdat");
                        truyvan.danhSoThuTu(cotNam2_removeRow2 + 1, cotGach_ket_thuc_removeRow2 - 1, "C", "D");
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
        private void btn_doanhThu_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                Excel.Application excelApp = Globals.ThisAddIn.Application;
                ThisAddIn addIn = Globals.ThisAddIn;
                // A form manager is reused only while the active workbook is the one it was
                // created for; switching workbooks creates a new one bound to the new workbook.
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
