/*
 * Ribbon button handlers that extend the cost-allocation tables and choose which tax sheet is
 * shown. The two add handlers act only when the active sheet is one of two allocation sheets. They
 * find section boundaries by marker text in column 1 and the last table column by a header marker.
 * They then open a gap under the last filled row of column E, copy the section's first three rows
 * into it, refresh the totals and renumber. The tax handler picks one of three sheets from
 * Bien.loaiDoanhThu(), resets it, shows it and very-hides the other two. Every handler calls
 * truyvan.offScr first and truyvan.onScr(true) in finally, and logs and reports any exception.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System.Data.SQLite;
using System.Data.Common;

using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Bien = CALVEVIK.Bien;



namespace CALVEVIK
{
    public partial class Ribbon1
    {
        /// <summary>
        /// Adds a three-row block to the section that starts at the "Gpbxd" marker row and ends
        /// just above the "Gpbdat" marker row. If the active sheet is neither allocation sheet,
        /// nothing is changed.
        /// </summary>
        private void btn_themHM_PhanBo_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                truyvan.offScr();
                Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet sh = Globals.ThisAddIn.Application.ActiveSheet;
                // Looking up sheets by name throws if a named sheet is absent from the workbook.
                // That happens before any branch, so the catch block reports it and the sheet is
                // left untouched.
                Excel.Worksheet wspthongtin = wb.Sheets[Bien.nameS_thongTin];
                Excel.Worksheet wsPBCPSP2 = wb.Sheets[Bien.nameS_PBCPSP2] as Excel.Worksheet;
                Excel.Worksheet wsPBCPSP = wb.Sheets[Bien.nameS_PBCPSP] as Excel.Worksheet;
                if (sh.Name == wsPBCPSP2.Name) // nếu là bảng dòng dự án
                {
                    // xác định các dòng ngay cột cuối cùng
                    int dcd = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gpbxd");
                    int dde = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gpbdat");
                    int dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");
                    int cce = truyvan.timCotTheoNoiDungNameSheet(sh.Name, 1, "Ccuoi");
                    // dp is the last row with a value in column E of the section body (dcd+1 to
                    // dde-1). For example, with dcd=10 and dde=20, a value in E19 gives dp=19,
                    // which equals dde-1, so the body has no free row left.
                    int dp = truyvan.TimDongCuoiCoGiaTriTrongVung(sh, "E", dcd + 1, dde - 1);
                    // nếu dòng cuối = dòng cuối có giá trị thì
                    if (dp == dde - 1)
                    {
                        // Inserting above the "Gpbdat" row pushes both marker rows down by one.
                        // That is why dde and dg are looked up again at once instead of reusing
                        // the old numbers.
                        sh.Rows[dde].Insert(Excel.XlInsertShiftDirection.xlShiftDown); // chèn vào dòng cuối bảng + 1
                        dde = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gpbdat");
                        dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");
                        // This helper changes the row count, so the markers are read again after
                        // it. Any row number taken before the call would point at the wrong row
                        // afterwards.
                        truyvan.themXoaSoLuongDong_PhiaTrenDongCuoi_AnToan(sh, 4, dp, dde - 1, dde, dg); // tạo ra khoảng trống mới
                        dde = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gpbdat");
                        dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");

                        // The template is the first three body rows, from column C to the last
                        // table column, pasted starting just below the last filled row. For
                        // example, dcd=10, dp=19 and cce=8 copy C11:H13 onto C20:H22.
                        Excel.Range rangeCopy = sh.Range["C" + (dcd + 1), Chung.chuCaiTenCotExcel(cce) + (dcd + 3)];
                        Excel.Range rangePaste = sh.Range["C" + (dp + 1), Chung.chuCaiTenCotExcel(cce) + (dp + 3)];
                        rangeCopy.Copy(Destination: rangePaste);
                        rangePaste.RowHeight = 20;
                        // The total in the marker row is rewritten to cover the whole body, which
                        // has grown. For example, dcd=10, dde=24 and cce=8 give H10 =
                        // "=sum(H11:H23)".
                        sh.Range[Chung.chuCaiTenCotExcel(cce) + dcd]
                            .Formula = "=sum(" + Chung.chuCaiTenCotExcel(cce) + (dcd + 1) + ":" + Chung.chuCaiTenCotExcel(cce) + (dde - 1) + ")";
                    }
                    // nếu dòng cuối < dòng cuối có giá trị thì
                    else
                    {
                        // The body still has free rows, so no row is inserted first. The helper
                        // gets dp+1, the first empty row, where the full-table branch passes dp.
                        truyvan.themXoaSoLuongDong_PhiaTrenDongCuoi_AnToan(sh, 4, dp + 1, dde - 1, dde, dg);
                        dde = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gpbdat");
                        Excel.Range rangeCopy = sh.Range["C" + (dcd + 1), Chung.chuCaiTenCotExcel(cce) + (dcd + 3)];
                        Excel.Range rangePaste = sh.Range["C" + (dp + 1), Chung.chuCaiTenCotExcel(cce) + (dp + 3)];
                        rangeCopy.Copy(Destination: rangePaste);
                        // Setting CutCopyMode to 0 ends copy mode after the paste. Only this
                        // branch of this sheet does so.
                        Globals.ThisAddIn.Application.CutCopyMode = 0;
                        rangePaste.RowHeight = 20;
                    }
                    // Numbers the body rows from dcd+1 to the freshly read dde-1, so the new block
                    // is included. The columns are passed as letters.
                    truyvan.danhSoThuTu(dcd + 1, dde - 1, "C", "D");
                }
                else if (sh.Name == wsPBCPSP.Name) // nếu là bảng dòng dự án
                {
                    // xác định các dòng ngay cột cuối cùng
                    int dcd = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gpbxd");
                    int dde = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gpbdat");
                    int dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");
                    // This sheet's last column is found by "Ccuoi1" rather than "Ccuoi". It also
                    // keeps a second totalled column just before it, at cce-1.
                    int cce = truyvan.timCotTheoNoiDungNameSheet(sh.Name, 1, "Ccuoi1");
                    int dp = truyvan.TimDongCuoiCoGiaTriTrongVung(sh, "E", dcd + 1, dde - 1);
                    // nếu dòng cuối = dòng cuối có giá trị thì
                    if (dp == dde - 1)
                    {
                        sh.Rows[dde].Insert(Excel.XlInsertShiftDirection.xlShiftDown); // chèn vào dòng cuối bảng + 1
                        dde = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gpbdat");
                        dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");
                        truyvan.themXoaSoLuongDong_PhiaTrenDongCuoi_AnToan(sh, 4, dp, dde - 1, dde, dg); // tạo ra khoảng trống mới
                        dde = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gpbdat");
                        dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");

                        Excel.Range rangeCopy = sh.Range["C" + (dcd + 1), Chung.chuCaiTenCotExcel(cce) + (dcd + 3)];
                        Excel.Range rangePaste = sh.Range["C" + (dp + 1), Chung.chuCaiTenCotExcel(cce) + (dp + 3)];
                        rangeCopy.Copy(Destination: rangePaste);
                        rangePaste.RowHeight = 20;
                        sh.Range[Chung.chuCaiTenCotExcel(cce) + dcd]
                            .Formula = "=sum(" + Chung.chuCaiTenCotExcel(cce) + (dcd + 1) + ":" + Chung.chuCaiTenCotExcel(cce) + (dde - 1) + ")";

                        // The column before the last gets the same sum formula over the same body
                        // rows, so both totals cover the new block.
                        sh.Range[Chung.chuCaiTenCotExcel(cce - 1) + dcd]
                            .Formula = "=sum(" + Chung.chuCaiTenCotExcel(cce - 1) + (dcd + 1) + ":" + Chung.chuCaiTenCotExcel(cce - 1) + (dde - 1) + ")";
                    }
                    // nếu dòng cuối < dòng cuối có giá trị thì
                    else
                    {
                        // The markers are read again before the helper call. The call that follows
                        // then passes dp+1, the first empty row of the body.
                        dde = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gpbdat");
                        dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");
                        truyvan.themXoaSoLuongDong_PhiaTrenDongCuoi_AnToan(sh, 4, dp + 1, dde - 1, dde, dg);
                        dde = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gpbdat");
                        Excel.Range rangeCopy = sh.Range["C" + (dcd + 1), Chung.chuCaiTenCotExcel(cce) + (dcd + 3)];
                        Excel.Range rangePaste = sh.Range["C" + (dp + 1), Chung.chuCaiTenCotExcel(cce) + (dp + 3)];
                        rangeCopy.Copy(Destination: rangePaste);
                        rangePaste.RowHeight = 20;
                    }
                    truyvan.danhSoThuTu(dcd + 1, dde - 1, "C", "D");

                }
            }

            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình thêm Hạng mục xây dựng để phân bổ chi phí theo Sản phẩm. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                truyvan.onScr(true);
            }
        }

        /// <summary>
        /// Same procedure as the hard-cost handler, but for the section from the "Gpbdat" marker
        /// row down to just above the "Gcuoi" marker row. Here dde is the header row and dg is the
        /// end row.
        /// </summary>
        private void btn_themThuaDatPhanBo_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                truyvan.offScr();
                Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet sh = Globals.ThisAddIn.Application.ActiveSheet;
                Excel.Worksheet wspthongtin = wb.Sheets[Bien.nameS_thongTin];
                Excel.Worksheet wsPBCPSP2 = wb.Sheets[Bien.nameS_PBCPSP2] as Excel.Worksheet;
                Excel.Worksheet wsPBCPSP = wb.Sheets[Bien.nameS_PBCPSP] as Excel.Worksheet;
                if (sh.Name == wsPBCPSP2.Name) // nếu là bảng dòng dự án
                {
                    // xác định các dòng ngay cột cuối cùng
                    int dde = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gpbdat");
                    int dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");
                    int cce = truyvan.timCotTheoNoiDungNameSheet(sh.Name, 1, "Ccuoi");
                    // The last filled row in column E is searched between dde+1 and dg-1. For
                    // example, dde=30 and dg=40 with E39 filled give dp=39, equal to dg-1, so the
                    // full-table branch runs.
                    int dp = truyvan.TimDongCuoiCoGiaTriTrongVung(sh, "E", dde + 1, dg - 1);
                    // nếu dòng cuối = dòng cuối có giá trị thì
                    if (dp == dg - 1)
                    {
                        // Only the "Gcuoi" row moves when a row is inserted above it. The "Gpbdat"
                        // header row above keeps its number, so only dg is looked up again.
                        sh.Rows[dg].Insert(Excel.XlInsertShiftDirection.xlShiftDown); // chèn vào dòng cuối bảng + 1
                        dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");
                        // dg is passed both as the end row and as the last argument, since this
                        // section has no marker row below "Gcuoi".
                        truyvan.themXoaSoLuongDong_PhiaTrenDongCuoi_AnToan(sh, 4, dp + 1, dg - 1, dg, dg); // tạo ra khoảng trống mới
                        dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");

                        // The template rows are the first three rows under "Gpbdat" (dde+1 to
                        // dde+3). They are pasted starting at dp+1.
                        Excel.Range rangeCopy = sh.Range["C" + (dde + 1), Chung.chuCaiTenCotExcel(cce) + (dde + 3)];
                        Excel.Range rangePaste = sh.Range["C" + (dp + 1), Chung.chuCaiTenCotExcel(cce) + (dp + 3)];
                        rangeCopy.Copy(Destination: rangePaste);
                        rangePaste.RowHeight = 20;
                        // The header-row total is rebuilt over dde+1 to dg-1 so it covers the
                        // enlarged body. For example, dde=30, dg=44 and cce=8 give H30 =
                        // "=sum(H31:H43)".
                        sh.Range[Chung.chuCaiTenCotExcel(cce) + dde]
                            .Formula = "=sum(" + Chung.chuCaiTenCotExcel(cce) + (dde + 1) + ":" + Chung.chuCaiTenCotExcel(cce) + (dg - 1) + ")";
                    }
                    // nếu dòng cuối < dòng cuối có giá trị thì
                    else
                    {
                        truyvan.themXoaSoLuongDong_PhiaTrenDongCuoi_AnToan(sh, 4, dp + 1, dg - 1, dg, dg);
                        dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");
                        Excel.Range rangeCopy = sh.Range["C" + (dde + 1), Chung.chuCaiTenCotExcel(cce) + (dde + 3)];
                        Excel.Range rangePaste = sh.Range["C" + (dp + 1), Chung.chuCaiTenCotExcel(cce) + (dp + 3)];
                        rangeCopy.Copy(Destination: rangePaste);
                        // Ends copy mode after the paste, as in the matching branch of the first
                        // handler.
                        Globals.ThisAddIn.Application.CutCopyMode = 0;
                        rangePaste.RowHeight = 20;
                    }
                    // Renumbers rows dde+1 to dg-1, using dg as read again after the rows were
                    // added.
                    truyvan.danhSoThuTu(dde + 1, dg - 1, "C", "D");
                }
                else if (sh.Name == wsPBCPSP.Name) // nếu là bảng dòng dự án
                {
                    // xác định các dòng ngay cột cuối cùng
                    int dde = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gpbdat");
                    int dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");
                    // As in the first handler, this sheet uses the "Ccuoi1" column marker and
                    // totals two columns.
                    int cce = truyvan.timCotTheoNoiDungNameSheet(sh.Name, 1, "Ccuoi1");
                    int dp = truyvan.TimDongCuoiCoGiaTriTrongVung(sh, "E", dde + 1, dg - 1);
                    // nếu dòng cuối = dòng cuối có giá trị thì
                    if (dp == dg - 1)
                    {
                        sh.Rows[dg].Insert(Excel.XlInsertShiftDirection.xlShiftDown); // chèn vào dòng cuối bảng + 1
                        dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");
                        truyvan.themXoaSoLuongDong_PhiaTrenDongCuoi_AnToan(sh, 4, dp + 1, dg - 1, dg, dg); // tạo ra khoảng trống mới
                        dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");

                        Excel.Range rangeCopy = sh.Range["C" + (dde + 1), Chung.chuCaiTenCotExcel(cce) + (dde + 3)];
                        Excel.Range rangePaste = sh.Range["C" + (dp + 1), Chung.chuCaiTenCotExcel(cce) + (dp + 3)];
                        rangeCopy.Copy(Destination: rangePaste);
                        rangePaste.RowHeight = 20;
                        // Both cce-1 and cce get a fresh sum over the enlarged body in the
                        // "Gpbdat" header row.
                        sh.Range[Chung.chuCaiTenCotExcel(cce - 1) + dde]
                            .Formula = "=sum(" + Chung.chuCaiTenCotExcel(cce - 1) + (dde + 1) + ":" + Chung.chuCaiTenCotExcel(cce - 1) + (dg - 1) + ")";
                        sh.Range[Chung.chuCaiTenCotExcel(cce) + dde]
                            .Formula = "=sum(" + Chung.chuCaiTenCotExcel(cce) + (dde + 1) + ":" + Chung.chuCaiTenCotExcel(cce) + (dg - 1) + ")";
                    }
                    // nếu dòng cuối < dòng cuối có giá trị thì
                    else
                    {
                        // This is the case where the body still has room. dp+1 is the first empty
                        // row, and dg is read again afterwards for the paste range and the
                        // numbering.
                        truyvan.themXoaSoLuongDong_PhiaTrenDongCuoi_AnToan(sh, 4, dp + 1, dg - 1, dg, dg);
                        dg = truyvan.timDong_TheoNoiDungCot(sh, 1, "Gcuoi");
                        Excel.Range rangeCopy = sh.Range["C" + (dde + 1), Chung.chuCaiTenCotExcel(cce) + (dde + 3)];
                        Excel.Range rangePaste = sh.Range["C" + (dp + 1), Chung.chuCaiTenCotExcel(cce) + (dp + 3)];
                        rangeCopy.Copy(Destination: rangePaste);
                        rangePaste.RowHeight = 20;
                    }
                    // The numbering covers the updated body, including the pasted block.
                    truyvan.danhSoThuTu(dde + 1, dg - 1, "C", "D");

                }
            }

            catch (Exception ex)
            {
                // The second argument joins a fixed prefix with today's short date, which depends
                // on the current culture.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình thêm Hạng mục xây dựng để phân bổ chi phí theo Sản phẩm. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                truyvan.onScr(true);
            }

        }

        /// <summary>
        /// Works out the revenue type and prepares the matching tax sheet. It resets that sheet's
        /// VAT part and its corporate-tax part or parts, makes it visible, hides the other two as
        /// very hidden, and activates it.
        /// </summary>
        private void btn_thueVAT_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                truyvan.offScr();
                Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet wspthongtin = wb.Sheets[Bien.nameS_thongTin];
                Excel.Worksheet wsVatTNDN1 = wb.Sheets[Bien.nameS_VatTNDN1] as Excel.Worksheet;
                Excel.Worksheet wsVatTNDN2 = wb.Sheets[Bien.nameS_VatTNDN2] as Excel.Worksheet;
                Excel.Worksheet wsVatTNDN = wb.Sheets[Bien.nameS_VatTNDN] as Excel.Worksheet;
                // Only 1, 2 and 3 are handled. Any other value leaves every sheet as it was, and
                // the finally block still runs.
                switch (Bien.loaiDoanhThu())
                {
                    case 1:
                        // The reset runs before the visibility changes, so the sheet is already
                        // cleared when it is shown.
                        resetVat(wsVatTNDN1);
                        resetThueTNDN1(wsVatTNDN1);
                        // A hidden or very-hidden sheet is made visible here, so it can be
                        // activated below.
                        if (wsVatTNDN1.Visible != Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            wsVatTNDN1.Visible = Excel.XlSheetVisibility.xlSheetVisible;
                        }
                        if (wsVatTNDN2.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            // Very hidden sheets cannot be unhidden from Excel's own Unhide
                            // dialog, only from code such as the branches of this switch. Only a
                            // sheet that is currently visible is changed, so an already hidden one
                            // keeps its state.
                            wsVatTNDN2.Visible = Excel.XlSheetVisibility.xlSheetVeryHidden;
                        }
                        if (wsVatTNDN.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            wsVatTNDN.Visible = Excel.XlSheetVisibility.xlSheetVeryHidden;
                        }
                        wsVatTNDN1.Activate();
                        break;
                    case 2:
                        // Type 2 uses the second sheet and only the second corporate-tax reset.
                        resetVat(wsVatTNDN2);
                        resetThueTNDN2(wsVatTNDN2);
                        if (wsVatTNDN2.Visible != Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            wsVatTNDN2.Visible = Excel.XlSheetVisibility.xlSheetVisible;
                        }
                        if (wsVatTNDN1.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            wsVatTNDN1.Visible = Excel.XlSheetVisibility.xlSheetVeryHidden;
                        }
                        if (wsVatTNDN.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            wsVatTNDN.Visible = Excel.XlSheetVisibility.xlSheetVeryHidden;
                        }
                        wsVatTNDN2.Activate();
                        break;
                    case 3:
                        resetVat(wsVatTNDN);
                        // Type 3 uses the combined sheet, which receives both corporate-tax resets
                        // after the VAT reset.
                        resetThueTNDN1(wsVatTNDN);
                        resetThueTNDN2(wsVatTNDN);
                        if (wsVatTNDN.Visible != Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            wsVatTNDN.Visible = Excel.XlSheetVisibility.xlSheetVisible;
                        }
                        if (wsVatTNDN1.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            wsVatTNDN1.Visible = Excel.XlSheetVisibility.xlSheetVeryHidden;
                        }
                        if (wsVatTNDN2.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            wsVatTNDN2.Visible = Excel.XlSheetVisibility.xlSheetVeryHidden;
                        }
                        wsVatTNDN.Activate();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure while resetting, changing visibility or activating ends up here.
                // Changes already made to the sheets are not undone.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xác định các loại doanh thu của dự án. Bạn có thể thử lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after both success and failure, so onScr is always called even when the
                // switch threw.
                truyvan.onScr(true);
            }

        }

        
    }
}
