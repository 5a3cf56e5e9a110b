/*
 * Builds Excel formulas for a tax-summary worksheet and opens a form from a ribbon button.
 * resetThueTNDN2 first gets the project time spans from truyvan.cacMocThoiGian and then looks up
 * rows and columns by marker text on ws and on several other sheets. From those positions it
 * builds formula strings and writes them in three block assignments: a summary column one left of
 * the year band, the band's first two rows, and three rows below dongTN_CT. btn_laiVay_Click keeps
 * one FormManager per active workbook and shows frm_PPtinhLaiVay through it, logging any
 * exception.
 */
using System;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Xml.Serialization;

using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel.Extensions;

using System.Management;

using System.Numerics;
using Newtonsoft.Json.Linq;
using DocumentFormat;
namespace CALVEVIK
{
    public partial class Ribbon1
    {
        public void resetThueTNDN2(Excel.Worksheet ws)
        {
            Excel.Workbook WB = Globals.ThisAddIn.Application.ActiveWorkbook;
            int namLapDuAn = 1, quyLapDuAn = 1, timeFS_DenCB = 1, timeCB = 1, timeXD = 1, thangLapDuAn = 1, namCB = 1, tongThoiGian = 1, quyChuanBi = 1, thangChuanBi = 1;
            // The variables are passed by ref, so C# requires them to be assigned first;
            // cacMocThoiGian then fills them, and later steps rely on tongThoiGian for the band
            // width and on timeFS_DenCB, timeCB and timeXD for one column choice.
            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);
            // The title row is one below the row returned for marker "Btndn2B".
            int dongTieuDeNamTinhThue = truyvan.timDong_TheoNoiDungCot(ws, 1, "Btndn2B") + 1;
            // The first year column is one right of the column returned for "Cdau" on this sheet.
            int cotBatDauTinhTNDN_TungNam = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Cdau") + 1;
            // The year band spans tongThoiGian columns starting one right of the
            // "Cdau" marker; with a start column of 5 and 8 years it ends at column 12.
            int cotKetThucTinhTNDN = cotBatDauTinhTNDN_TungNam + tongThoiGian - 1;
            // Called with the title row and column bounds before any formula is written, so the
            // year headings are in place first.
            truyvan.keBangNamDuAnNgang(ws, dongTieuDeNamTinhThue, cotBatDauTinhTNDN_TungNam, cotKetThucTinhTNDN);
            int dongTongDoanhThuNhapThue = truyvan.timDong_TheoNoiDungCot(ws, 1, "Tnhap"), dongTN_CT = truyvan.timDong_TheoNoiDungCot(ws, 1, "Tnct"), dongTongChiPhi = truyvan.timDong_TheoNoiDungCot(ws, 1, "Cphi");

            Excel.Worksheet wsTmp = WB.Sheets[Bien.nameS_DoanhThu1] as Excel.Worksheet;
            int dongVat_DT1 = truyvan.timDong_TheoNoiDungCot(wsTmp, 1, "Vat");
            int cotChuaDuLieu_DT1 = truyvan.timCotTheoNoiDungNameSheet(wsTmp.Name, 1, "Cdau");

            // wsTmp is reassigned here, so the per-year formulas built further down point at the
            // nameS_DoanhThu2 sheet.
            wsTmp = WB.Sheets[Bien.nameS_DoanhThu2] as Excel.Worksheet;
            int dongDoanhThu_DT2 = truyvan.timDong_TheoNoiDungCot(wsTmp, 1, "D-vat");
            // The +1 lines this sheet's columns up with the year band: year index i reads column
            // cotChuaDuLieu_DT2 + i.
            int cotChuaDuLieu_DT2 = truyvan.timCotTheoNoiDungNameSheet(wsTmp.Name, 1, "Cdau") + 1;
            Excel.Worksheet wsTmp6 = WB.Sheets[Bien.nameS_VonDTXD] as Excel.Worksheet;
            int dongVonXD = truyvan.timDong_TheoNoiDungCot(wsTmp6, 1, "Vvat_");
            int cotVonXD = truyvan.timCotTheoNoiDungNameSheet(wsTmp6.Name, 1, "Cdau");
            Excel.Worksheet wsTmp6_ = WB.Sheets[Bien.nameS_VonDTXD_] as Excel.Worksheet;
            int dongVonXD_ = truyvan.timDong_TheoNoiDungCot(wsTmp6_, 1, "Vvat_");

            int cotVonXD_ = truyvan.timCotTheoNoiDungNameSheet(wsTmp6_.Name, 1, "Cdau");
            Excel.Worksheet wsTmp4 = WB.Sheets[Bien.nameS_PBCPSP] as Excel.Worksheet;
            int dongGiaTri_XD = truyvan.timDong_TheoNoiDungCot(wsTmp4, 1, "Gpbxd"), dongGiaTri_Dat = truyvan.timDong_TheoNoiDungCot(wsTmp4, 1, "Gpbdat");
            int cotLayDu2 = truyvan.timCotTheoNoiDungNameSheet(wsTmp4.Name, 1, "Ccuoi1"), cotLayDu2_ = truyvan.timCotTheoNoiDungNameSheet(wsTmp4.Name, 1, "Ccuoi1");
            Excel.Worksheet wsTmp3 = WB.Sheets[Bien.nameS_CPSX] as Excel.Worksheet;
            truyvan.timDong_TheoNoiDungCot(wsTmp3, 1, "CP-vat");
            truyvan.timCotTheoNoiDungNameSheet(wsTmp3.Name, 1, "Cdau");
            Excel.Worksheet wsTmp8 = WB.Sheets[Bien.nameS_CPBH] as Excel.Worksheet;
            int dongCPBH = truyvan.timDong_TheoNoiDungCot(wsTmp8, 1, "CP-vat");
            int cotLayDu_CP_Sh8 = truyvan.timCotTheoNoiDungNameSheet(wsTmp8.Name, 1, "Cdau") + 1;
            Excel.Worksheet wsTmp9 = WB.Sheets[Bien.nameS_TienDat] as Excel.Worksheet;


            int dongMotLan_Sh9 = truyvan.timDong_TheoNoiDungCot(wsTmp9, 1, "Motlan");
            // The land-money cell is taken one column left of that sheet's "Cdau" column.
            int cotLayDuLieu_TienDat_Sh9 = truyvan.timCotTheoNoiDungNameSheet(wsTmp9.Name, 1, "Cdau") - 1;

            // The summary column sits one left of the year band and runs from
            // dongTongDoanhThuNhapThue to dongTN_CT + 5.
            Excel.Range range = ((Excel._Worksheet)ws).Range[Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + dongTongDoanhThuNhapThue, Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + (dongTN_CT + 5).ToString()];
            // One row per summary cell: with dongTongDoanhThuNhapThue = 6 and dongTN_CT = 14 this
            // gives 14 rows (rows 6 to 19), of which indexes 0 to 11 are filled below.
            object[,] giaTri = new object[dongTN_CT - dongTongDoanhThuNhapThue + 1 + 5, 1];
            // Each summary cell in the first two rows totals the same row across the whole year
            // band.
            giaTri[0, 0] = "=sum(" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam) + dongTongDoanhThuNhapThue + ":" + Chung.chuCaiTenCotExcel(cotKetThucTinhTNDN) + dongTongDoanhThuNhapThue + ")";//c6
            giaTri[1, 0] = "=sum(" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam) + (dongTongDoanhThuNhapThue + 1) + ":" + Chung.chuCaiTenCotExcel(cotKetThucTinhTNDN) + (dongTongDoanhThuNhapThue + 1) + ")";//c7
            // Index 2 totals the summary column from just below dongTongChiPhi down to just above
            // dongTN_CT.
            giaTri[2, 0] = "=sum(" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + (dongTongChiPhi + 1) + ":" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + (dongTN_CT - 1) + ")";//c8
            // The source for index 3 depends on loaiDoanhThu: type 2 links to the nameS_TienDat
            // sheet, and type 3 links to the "Gpbdat" row on the nameS_PBCPSP sheet; any other
            // type leaves it unset.
            if (Bien.loaiDoanhThu() == 2)
                giaTri[3, 0] = "='" + wsTmp9.Name + "'!" + Chung.chuCaiTenCotExcel(cotLayDuLieu_TienDat_Sh9) + dongMotLan_Sh9;//c9
            else if (Bien.loaiDoanhThu() == 3)
                giaTri[3, 0] = "='" + wsTmp4.Name + "'!" + Chung.chuCaiTenCotExcel(cotLayDu2) + dongGiaTri_Dat;//c9


            // For type 2, loaiPP_TMDT chooses between the nameS_VonDTXD and nameS_VonDTXD_ sheets;
            // type 3 uses the "Gpbxd" row on nameS_PBCPSP instead.
            if (Bien.loaiDoanhThu() == 2)
            {
                if (Bien.loaiPP_TMDT() == 1)
                {
                    giaTri[4, 0] = "='" + wsTmp6.Name + "'!" + Chung.chuCaiTenCotExcel(cotVonXD) + dongVonXD; //c10
                }
                else if (Bien.loaiPP_TMDT() == 2)
                {
                    giaTri[4, 0] = "='" + wsTmp6_.Name + "'!" + Chung.chuCaiTenCotExcel(cotVonXD_) + dongVonXD_; //c10
                }
            }
            else if (Bien.loaiDoanhThu() == 3)
            {
                giaTri[4, 0] = "='" + wsTmp4.Name + "'!" + Chung.chuCaiTenCotExcel(cotLayDu2_) + dongGiaTri_XD;
            }
            // cotLayDu_CP_Sh8 is "Cdau" + 1, so subtracting 2 lands one left of "Cdau"; with
            // "Cdau" at column 10 the link reads column 9.
            giaTri[5, 0] = "='" + wsTmp8.Name + "'!" + Chung.chuCaiTenCotExcel(cotLayDu_CP_Sh8 - 2) + dongCPBH;//c11
            giaTri[6, 0] = "=" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + dongTongDoanhThuNhapThue + "-" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + dongTongChiPhi;//c12
            giaTri[7, 0] = "=0";//13
            // A negative value at row dongTN_CT gives 0; otherwise that value is multiplied by the
            // cell two columns left of the band at row dongTN_CT + 1, so 1000 and 0.2 give 200.
            giaTri[8, 0] = "=if(" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + dongTN_CT + "<0,0," + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + dongTN_CT + "*" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 2) + (dongTN_CT + 1) + ")";//c14
            giaTri[9, 0] = "=sum(" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam) + (dongTN_CT + 3) + ":" + Chung.chuCaiTenCotExcel(cotKetThucTinhTNDN) + (dongTN_CT + 3) + ")";//c15
            // Row dongTN_CT + 2 minus row dongTN_CT + 3, floored at zero: 300 − 500 gives 0, and
            // 500 − 300 gives 200.
            giaTri[10, 0] = "=if(" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + (dongTN_CT + 2) + "-" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + (dongTN_CT + 3) + "<0,0," + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + (dongTN_CT + 2) + "-" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + (dongTN_CT + 3) + ")";//c16
            giaTri[11, 0] = "=" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + dongTN_CT + "-" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + (dongTN_CT + 2);//c17
            range.Formula = giaTri;




            // range2 covers the year band on the first two summary rows, and range3 covers the
            // band on rows dongTN_CT + 2 through dongTN_CT + 4.
            Excel.Range range2 = ((Excel._Worksheet)ws).Range[Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam) + dongTongDoanhThuNhapThue, Chung.chuCaiTenCotExcel(cotKetThucTinhTNDN) + (dongTongDoanhThuNhapThue + 1)];//c6:c7
            object[,] giaTri2 = new object[2, tongThoiGian];
            Excel.Range range3 = ((Excel._Worksheet)ws).Range[Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam) + (dongTN_CT + 2), Chung.chuCaiTenCotExcel(cotKetThucTinhTNDN) + (dongTN_CT + 4)];//c16:c18
            object[,] giaTri3 = new object[3, tongThoiGian];
            // Column i of each array maps to year column cotBatDauTinhTNDN_TungNam + i.
            for (int i = 0; i < tongThoiGian; i++)
            {
                // Each year's top cell totals that year's column from the row below it down to the
                // row above dongTongChiPhi.
                giaTri2[0, i] = "=sum(" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam + i) + (dongTongDoanhThuNhapThue + 1) + ":" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam + i) + (dongTongChiPhi - 1) + ")";//c6
                giaTri2[1, i] = "='" + wsTmp.Name + "'!" + Chung.chuCaiTenCotExcel(cotChuaDuLieu_DT2 + i) + dongDoanhThu_DT2;

                giaTri3[0, i] = "=sum(" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam + i) + (dongTN_CT + 3) + ":" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam + i) + (dongTN_CT + 4) + ")";//c16
                // The second row of range3 is 1% of that year's top cell.
                giaTri3[1, i] = "=" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam + i) + dongTongDoanhThuNhapThue + "*1%";//c17
                // Only one year column gets a link back to the summary column, at index
                // timeFS_DenCB + timeCB + timeXD; with 1, 1 and 2 that is index 4, the fifth year.
                // If the sum reaches tongThoiGian, no column matches.
                if (i == (timeFS_DenCB + timeCB + timeXD))
                    giaTri3[2, i] = "=" + Chung.chuCaiTenCotExcel(cotBatDauTinhTNDN_TungNam - 1) + (dongTN_CT + 4);
            }
            // Each array is written in a single Formula assignment, so the whole block is set in
            // one call instead of cell by cell.
            range2.Formula = giaTri2;
            range3.Formula = giaTri3;

        }
        /// <summary>
        /// Opens frm_PPtinhLaiVay from the ribbon through the add-in's shared FormManager.
        /// </summary>
        private void btn_laiVay_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                var application = Globals.ThisAddIn.Application;
                var thisAddIn = Globals.ThisAddIn;

                // Initialize FormManager once
                if (thisAddIn.FormManager == null || thisAddIn.WorkbookA != application.ActiveWorkbook)
                {
                    thisAddIn.WorkbookA = application.ActiveWorkbook; // Update workbook reference
                    // The new FormManager is bound to the current workbook, so forms are shown
                    // against whichever workbook is active when the button is clicked.
                    thisAddIn.FormManager = new FormManager(application, thisAddIn.WorkbookA);
                }

                // Use FormManager to show the form
                thisAddIn.FormManager.ShowForm(new frm_PPtinhLaiVay());
            }
            catch (Exception ex)
            {
                // The log tag joins "CALVEVIK" with today's date in the short date format.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                // The error is reported to the user and the handler returns, so the exception does
                // not propagate beyond the click handler.
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xác định các loại doanh thu của dự án. Bạn có thể thử lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
