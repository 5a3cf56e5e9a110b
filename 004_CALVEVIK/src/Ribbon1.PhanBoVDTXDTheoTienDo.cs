/*
 * Builds time-phased allocation tables in an Excel investment workbook through interop, writing
 * live formulas rather than computed values. A ribbon button reads the method from
 * Bien.loaiPP_TMDT(), runs the matching reset routine, shows that method's capital sheet and
 * very-hides the other one. resetPhanBoVDTXDtheoTienDo1 resizes the year columns of the capital
 * sheet, fills its two blocks through tinhTienDo_VDTXD1 and adds them together. tinhChiPhiDuPhong2
 * lays out a contingency block, spreads each row's total over the years and links the two
 * resulting amounts back into the investment sheet. Sheets are found by names held in Bien, and
 * rows and columns are found by marker text, so those markers must exist in the workbook.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using System.Data.Common;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Vml;
using Newtonsoft.Json;
using RD = Microsoft.Office.Interop.Excel.XlDeleteShiftDirection;
using RI = Microsoft.Office.Interop.Excel.XlInsertShiftDirection;
using LU = Microsoft.Office.Interop.Excel.XlLineStyle;
using MMH = System.Drawing.Image;
using Microsoft.SqlServer.Server;
using Microsoft.Office.Tools;
using System.Security.Policy;
using Microsoft.VisualStudio.Tools.Applications;
using System.Data.SQLite.Linq;
using Path = System.IO.Path;
using File = System.IO.File;
using DocumentFormat.OpenXml.Drawing.Diagrams;


namespace CALVEVIK
{
    public partial class Ribbon1
    {
        //Phân bổ vdt xd theo tiến độ
        private void tinhChiPhiDuPhong2(string cotTMDT_TruocVAT, int cotVlookup, int dongKeBang, int cotDauKeBang, int cotCuoi, int dongKeBang2, int demHMXD, int dongDauHM2, int dongCuoiHM2)
        {
            // Khai báo các đối tượng Workbook và Worksheet
            Excel.Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            // shXayDung supplies the item rows and shDuPhong receives the block, while shTMDT and
            // shChiSoGia are read by the formulas; shTMDT also receives the two result links at
            // the end.
            Excel.Worksheet shThongTin = workbook.Sheets[Bien.nameS_thongTin] as Excel.Worksheet;
            Excel.Worksheet shDuPhong = workbook.Sheets[Bien.nameS_DuPhong_] as Excel.Worksheet;
            Excel.Worksheet shXayDung = workbook.Sheets[Bien.nameS_XD_] as Excel.Worksheet;
            Excel.Worksheet shTMDT = workbook.Sheets[Bien.nameS_TMDT_] as Excel.Worksheet; // Gdp
            Excel.Worksheet shBaoCao = workbook.Sheets[Bien.nameS_BaoCao] as Excel.Worksheet;
            Excel.Worksheet shChiSoGia = workbook.Sheets[Bien.nameS_ChiSoGia] as Excel.Worksheet;

            // Khởi tạo các thông tin thời gian
            int namLapDuAn = 1, quyLapDuAn = 1, thangLapDuAn = 1, namCB = 1, quyChuanBi = 1, thangChuanBi = 1,
                timeFS_DenCB = 1, timeCB = 1, tongThoiGian = 1, timeXD = 1;
            // Only tongThoiGian is used below: it sets the number of year columns, with one
            // formula per year in each row of the block.
            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi,
                                   ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);

            // Xác định phạm vi dòng cần xử lý trong worksheet xây dựng
            int batDauDongXayDung = truyvan.timDongDauNameSheet(shXayDung.Name, "C", 2, "Gdtxd");
            int ketThucDongXayDung = truyvan.timDongCuoiNameSheet(shXayDung.Name, "C", 2, "Gtc");

            // B1: Cập nhật STT và Khối lượng từ công trình đến dự phòng
            truyvan.themXoaSoLuongDong(shDuPhong, demHMXD, dongDauHM2, dongCuoiHM2);
            // dem counts the items copied so far, so the items land on consecutive rows from
            // dongDauHM2 even when the source has gaps between them.
            int dem = 0;
            for (int dongTimKiem = batDauDongXayDung; dongTimKiem <= ketThucDongXayDung; dongTimKiem++)
            {
                // Only rows with a value in column B count as items; a row whose B cell is empty
                // is skipped without using up a target row.
                if (shXayDung.Range["B" + dongTimKiem.ToString()].Value != null)
                {
                    // Columns 4 and 5 get formulas that link to cells C and D of the source row,
                    // so the contingency sheet follows later edits on the construction sheet.
                    shDuPhong.Cells[dongDauHM2 + dem, 4] = "='" + shXayDung.Name + "'!C" + dongTimKiem.ToString();
                    shDuPhong.Cells[dongDauHM2 + dem, 5].Value = "='" + shXayDung.Name + "'!D" + dongTimKiem.ToString();
                    dem++;
                }
            }

            // B2: Copy công thức
            Excel.Range rangeNguon_keBang = shDuPhong.Range[Chung.chuCaiTenCotExcel(cotDauKeBang) + dongKeBang.ToString(),
                                                            Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang + 3).ToString()];
            Excel.Range rangePaste_keBang = shDuPhong.Range[Chung.chuCaiTenCotExcel(cotDauKeBang) + dongKeBang2.ToString(),
                                                            Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 3).ToString()];
            // The four header rows of the template table at dongKeBang are copied, with their
            // formats, to start at dongKeBang2; the last of these rows is later read as the year
            // header by the price index formulas.
            rangeNguon_keBang.Copy(rangePaste_keBang);
            // The block under the copied header runs from row dongKeBang2 + 4 to row dongKeBang2 +
            // demHMXD + 11 and includes the total column on its left; for example, dongKeBang2 =
            // 50 and demHMXD = 3 give rows 54 to 64.
            shDuPhong.Range[Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4).ToString(),
                            Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 4 + demHMXD + 2 + 5).ToString()].NumberFormat = "#,##0;(#,##0);\"-\"";

            // Cập nhật công thức theo hàng
            Excel.Range range_cotTong = shDuPhong.Range[Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4).ToString(),
                                                        Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 2 + 5).ToString()];
            // There is one formula per row of the block: the Gbt row, the demHMXD item rows, and
            // seven summary rows. This must stay equal to the row count of range_cotTong.
            object[,] mang2_cotTong = new object[1 + demHMXD + 2 + 5, 1];
            // The item lookup table on TMDT covers the rows strictly between the Gdtxd and Gkbs
            // markers, and the summary rows are read at fixed offsets below Gkbs and Gdp.
            int dongTMDT_GBT = truyvan.timDong_TheoNoiDungCot(shTMDT, 1, "Gbt");
            int dongTMDT_GXD = truyvan.timDong_TheoNoiDungCot(shTMDT, 1, "Gdtxd");
            int dongTMDT_GKBS = truyvan.timDong_TheoNoiDungCot(shTMDT, 1, "Gkbs");
            int dongTMDT_GDP = truyvan.timDong_TheoNoiDungCot(shTMDT, 1, "Gdp");
            int dongChiSoGia_CSG = truyvan.timDong_TheoNoiDungCot(shChiSoGia, 1, "Csg");

            // Row 0 of the total column links to the Gbt amount in the pre-VAT column of the TMDT
            // sheet.
            mang2_cotTong[0, 0] = "='" + shTMDT.Name + "'!" + cotTMDT_TruocVAT + dongTMDT_GBT.ToString();
            for (int demI = 1; demI <= demHMXD; demI++)
            {
                // Each item row looks up its own name from column D in columns D to K of the TMDT
                // item rows and returns column cotVlookup of that range; FALSE demands an exact
                // match, so a name missing there gives #N/A.
                mang2_cotTong[demI, 0] = string.Format("=VLOOKUP(D{0},{1}!D{2}:K{3},{4},FALSE)",
                                                      (dongKeBang2 + 4 + demI).ToString(), shTMDT.Name, dongTMDT_GXD + 1, dongTMDT_GKBS - 1, cotVlookup);
            }
            // The two rows after the items take the TMDT amounts three rows and one row below
            // Gkbs, in that order.
            mang2_cotTong[demHMXD + 1, 0] = "='" + shTMDT.Name + "'!" + cotTMDT_TruocVAT + (dongTMDT_GKBS + 3).ToString();
            mang2_cotTong[demHMXD + 2, 0] = "='" + shTMDT.Name + "'!" + cotTMDT_TruocVAT + (dongTMDT_GKBS + 1).ToString();
            // Row demHMXD + 3 adds up its own year columns, which hold the yearly sums of the
            // allocated rows; in the example this is row 60.
            mang2_cotTong[demHMXD + 3, 0] = "=sum(" + Chung.chuCaiTenCotExcel(cotDauKeBang) + (dongKeBang2 + 4 + demHMXD + 3).ToString() + ":" +
                                            Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 4 + demHMXD + 3).ToString() + ")";
            // Row demHMXD + 4 holds the rate read from column E one row below Gdp, and the year
            // columns copy it so that each year can be multiplied by it.
            mang2_cotTong[demHMXD + 4, 0] = "='" + shTMDT.Name + "'!E" + (dongTMDT_GDP + 1).ToString();
            // Rows demHMXD + 5 and demHMXD + 7 also add up their year columns; slot demHMXD + 6
            // gets no formula in the total column, because that row only carries the per-year
            // index factors.
            mang2_cotTong[demHMXD + 5, 0] = "=sum(" + Chung.chuCaiTenCotExcel(cotDauKeBang) + (dongKeBang2 + 4 + demHMXD + 5).ToString() + ":" +
                                            Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 4 + demHMXD + 5).ToString() + ")";
            mang2_cotTong[demHMXD + 7, 0] = "=sum(" + Chung.chuCaiTenCotExcel(cotDauKeBang) + (dongKeBang2 + 4 + demHMXD + 7).ToString() + ":" +
                                            Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 4 + demHMXD + 7).ToString() + ")";
            // Assigning the 2-D array writes every formula of the column in one interop call
            // rather than one call per cell.
            range_cotTong.Formula = mang2_cotTong;

            // Cập nhật công thức theo cột
            Excel.Range range_congThuc = shDuPhong.Range[Chung.chuCaiTenCotExcel(cotDauKeBang) + (dongKeBang2 + 4).ToString(),
                                                         Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 4 + demHMXD + 2 + 5).ToString()];
            // For each year column demJ, every amount row multiplies its total in column
            // cotDauKeBang - 1 by the cell in the same relative position of the template table
            // starting at row dongKeBang + 4, so the template rows must line up with the new
            // block.
            object[,] mang2_congThuc = new object[1 + demHMXD + 4 + 2 + 5, tongThoiGian];
            for (int demJ = 0; demJ < tongThoiGian; demJ++)
            {
                // For example, with dongKeBang = 10 and dongKeBang2 = 50, row 0 multiplies the
                // total cell on row 54 by the template cell on row 14 of the same year column.
                mang2_congThuc[0, demJ] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4).ToString() + "*" +
                                          Chung.chuCaiTenCotExcel(cotDauKeBang + demJ) + (dongKeBang + 4).ToString();
                for (int demI = 1; demI <= demHMXD; demI++)
                {
                    mang2_congThuc[demI, demJ] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demI).ToString() + "*" +
                                                 Chung.chuCaiTenCotExcel(cotDauKeBang + demJ) + (dongKeBang + 4 + demI).ToString();
                }
                mang2_congThuc[demHMXD + 1, demJ] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 1).ToString() + "*" +
                                                    Chung.chuCaiTenCotExcel(cotDauKeBang + demJ) + (dongKeBang + 4 + demHMXD + 1).ToString();
                mang2_congThuc[demHMXD + 2, demJ] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 2).ToString() + "*" +
                                                    Chung.chuCaiTenCotExcel(cotDauKeBang + demJ) + (dongKeBang + 4 + demHMXD + 2).ToString();
                // Row demHMXD + 3 adds up allocated rows 0 through demHMXD + 2 for the year, which
                // gives that year's base amount.
                mang2_congThuc[demHMXD + 3, demJ] = "=sum(" + Chung.chuCaiTenCotExcel(cotDauKeBang + demJ) + (dongKeBang2 + 4).ToString() + ":" +
                                                      Chung.chuCaiTenCotExcel(cotDauKeBang + demJ) + (dongKeBang2 + 4 + demHMXD + 2).ToString() + ")";
                // Each year column repeats the rate taken from the total column of the same row.
                mang2_congThuc[demHMXD + 4, demJ] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 4).ToString();
                // Row demHMXD + 5 is the year's base multiplied by the rate; its total is later
                // linked to TMDT as the first contingency amount.
                mang2_congThuc[demHMXD + 5, demJ] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang + demJ) + (dongKeBang2 + 4 + demHMXD + 3).ToString() + "*" +
                                                    Chung.chuCaiTenCotExcel(cotDauKeBang + demJ) + (dongKeBang2 + 4 + demHMXD + 4).ToString();
                mang2_congThuc[demHMXD + 6, demJ] = string.Format("=('{0}'!I{1}+'{0}'!I{2})^(", shChiSoGia.Name, dongChiSoGia_CSG, dongChiSoGia_CSG+1) +
                                                    Chung.chuCaiTenCotExcel(cotDauKeBang + demJ) + (dongKeBang2 + 3).ToString() + "-" +
                                                    Chung.chuCaiTenCotExcel(cotDauKeBang) + (dongKeBang2 + 3).ToString() + ")-1";
                // Row demHMXD + 7 applies that factor to the year's base plus the rate amount:
                // (row demHMXD + 3 + row demHMXD + 5) × row demHMXD + 6. Its total is the second
                // contingency amount.
                mang2_congThuc[demHMXD + 7, demJ] = "=(" + Chung.chuCaiTenCotExcel(cotDauKeBang + demJ) + (dongKeBang2 + 4 + demHMXD + 2 + 1).ToString() + "+" +
                                                    Chung.chuCaiTenCotExcel(cotDauKeBang + demJ) + (dongKeBang2 + 4 + demHMXD + 2 + 3).ToString() + ")*" +
                                                    Chung.chuCaiTenCotExcel(cotDauKeBang + demJ) + (dongKeBang2 + 4 + demHMXD + 2 + 4).ToString();
            }
            range_congThuc.Formula = mang2_congThuc;

            // Cập nhật định dạng số cho các ô cần thiết
            shDuPhong.Range[Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 2 + 2).ToString(),
                            Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 4 + demHMXD + 2 + 2).ToString()].NumberFormat = "#,##0.00;(#,##0.00);\"-\"";
            // Like the rate row formatted just above, the index factor row keeps two decimals,
            // because the whole-number format applied earlier would round its small fractions
            // away.
            shDuPhong.Range[Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 2 + 4).ToString(),
                            Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 4 + demHMXD + 2 + 4).ToString()].NumberFormat = "#,##0.00;(#,##0.00);\"-\"";
            // The TMDT row below Gdp links to the total of row demHMXD + 5, and the row after it
            // links to the total of row demHMXD + 7 (rows 62 and 64 in the example), so the
            // investment sheet picks up both contingency amounts.
            shTMDT.Range[cotTMDT_TruocVAT + (dongTMDT_GDP + 1).ToString()].Formula = "='" + shDuPhong.Name + "'!" +
                                                                                     Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 2 + 3).ToString();
            shTMDT.Range[cotTMDT_TruocVAT + (dongTMDT_GDP + 2).ToString()].Formula = "='" + shDuPhong.Name + "'!" +
                                                                                     Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 2 + 5).ToString();
        }

        /// <summary>
        /// Rebuilds, shows and activates the capital sheet that belongs to the method returned by
        /// Bien.loaiPP_TMDT(), and makes the other sheet very hidden so that it cannot be unhidden
        /// from Excel's menus. Any return value other than 1 or 2 changes nothing.
        /// </summary>
        private void btn_phanBoVDTXDtheoTienDo_Click(object sender, RibbonControlEventArgs e)
        {
            Excel.Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            Excel.Worksheet shThongTin = (Excel.Worksheet)workbook.Sheets[Bien.nameS_thongTin];
            Excel.Worksheet shVonDTXD = (Excel.Worksheet)workbook.Sheets[Bien.nameS_VonDTXD];
            Excel.Worksheet shVonDTXD_ = (Excel.Worksheet)workbook.Sheets[Bien.nameS_VonDTXD_];

            if (Bien.loaiPP_TMDT() == 1)
            {
                // The reset runs before the sheet is shown, so the sheet appears only after its
                // formulas have been rebuilt.
                resetPhanBoVDTXDtheoTienDo1();
                if (shVonDTXD.Visible != XlSheetVisibility.xlSheetVisible)
                {
                    shVonDTXD.Visible = XlSheetVisibility.xlSheetVisible;
                }

                if (shVonDTXD_.Visible == XlSheetVisibility.xlSheetVisible)
                {
                    shVonDTXD_.Visible = XlSheetVisibility.xlSheetVeryHidden;
                }
                shVonDTXD.Activate();
            }
            else if (Bien.loaiPP_TMDT() == 2)
            {
                resetPhanBoVDTXDtheoTienDo2();
                if (shVonDTXD_.Visible != XlSheetVisibility.xlSheetVisible)
                {
                    shVonDTXD_.Visible = XlSheetVisibility.xlSheetVisible;
                }

                if (shVonDTXD.Visible == XlSheetVisibility.xlSheetVisible)
                {
                    shVonDTXD.Visible = XlSheetVisibility.xlSheetVeryHidden;
                }
                shVonDTXD_.Activate();
            }
        }
        /// <summary>
        /// Rebuilds the year columns and both blocks of the capital sheet. An exception is logged
        /// and shown in a message box instead of being passed on, and the finally block calls
        /// truyvan.onScr(true) however the method exits.
        /// </summary>
        private void resetPhanBoVDTXDtheoTienDo1()
        {
            try
            {
                truyvan.offScr();
                Excel.Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet shThongTin = (Excel.Worksheet)workbook.Sheets[Bien.nameS_thongTin];
                Excel.Worksheet shDuPhong = (Excel.Worksheet)workbook.Sheets[Bien.nameS_DuPhong];
                Excel.Worksheet shTMDT = (Excel.Worksheet)workbook.Sheets[Bien.nameS_TMDT];
                Excel.Worksheet shVonDTXD = (Excel.Worksheet)workbook.Sheets[Bien.nameS_VonDTXD];

                int namLapDuAn = 1, quyLapDuAn = 1, thangLapDuAn = 1, namCB = 1, quyChuanBi = 1, thangChuanBi = 1,
                    timeFS_DenCB = 1, timeCB = 1, tongThoiGian = 1, timeXD = 1;
                truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi,
                                       ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);

                // The year header row sits just below the Bvdt marker, and the year columns start
                // one column after Cdau and currently end at Ccuoi.
                int dongBatDau = truyvan.timDong_TheoNoiDungCot(shVonDTXD, 1, "Bvdt") + 1;
                int cotBatDau = truyvan.timCotTheoNoiDungNameSheet(shVonDTXD.Name, 1, "Cdau") + 1;
                int cotKetThuc = truyvan.timCotTheoNoiDungNameSheet(shVonDTXD.Name, 1, "Ccuoi");
                // This is the last year column, counted from the column after the Cdau marker:
                // with tongThoiGian = 5 and cotBatDau = 10, the last column is 14.
                int cotCuoiMoi = cotBatDau + tongThoiGian - 1;
                // The column count is adjusted to tongThoiGian before the header is drawn, because
                // keBangNamDuAnNgang works on the resized span from cotBatDau to cotCuoiMoi.
                truyvan.themXoaSoLuongCot(shVonDTXD, tongThoiGian, cotBatDau, cotKetThuc);
                truyvan.keBangNamDuAnNgang(shVonDTXD, dongBatDau, cotBatDau, cotCuoiMoi);
                //movePhanBo
                int batDau = truyvan.timDong_TheoNoiDungCot(shTMDT, 1, "Gxd") + 1;
                // dem counts the TMDT rows between Gxd and Gtb that have a value in column B; both
                // blocks receive it, and it also sizes the formatted and fitted ranges below.
                int ketThuc = truyvan.timDong_TheoNoiDungCot(shTMDT, 1, "Gtb") - 1;
                int dem = 0;
                for (int i = batDau; i <= ketThuc; i++)
                {
                    if (shTMDT.Range["B" + i.ToString()].Value != null)
                    {
                        dem++;
                    }
                }
                // When there are no items, dem is treated as one, so the derived ranges always
                // keep at least one item row.
                if (dem == 0)
                {
                    dem = 1;
                }

                // The first block is anchored at Vvat_, takes its items between Gpmb1 and Qlda1
                // and pairs with the Gpmb2 row of the contingency sheet; the second block uses
                // Vvat, Gpmb2 to Qlda2, and Gpmb3.
                int dongDauVon1 = truyvan.timDong_TheoNoiDungCot(shVonDTXD, 1, "Vvat_");
                int dongDauHM1 = truyvan.timDong_TheoNoiDungCot(shVonDTXD, 1, "Gpmb1") + 1;
                int dongCuoiHM1 = truyvan.timDong_TheoNoiDungCot(shVonDTXD, 1, "Qlda1") - 1;
                int dongGbt_DuPhong1 = truyvan.timDong_TheoNoiDungCot(shDuPhong, 1, "Gpmb2");
                tinhTienDo_VDTXD1(dem, dongDauVon1, cotBatDau, dongGbt_DuPhong1, dongDauHM1, dongCuoiHM1);

                int dongDauVon2 = truyvan.timDong_TheoNoiDungCot(shVonDTXD, 1, "Vvat");
                int dongDauHM2 = truyvan.timDong_TheoNoiDungCot(shVonDTXD, 1, "Gpmb2") + 1;
                int dongCuoiHM2 = truyvan.timDong_TheoNoiDungCot(shVonDTXD, 1, "Qlda2") - 1;
                int dongGbt_DuPhong2 = truyvan.timDong_TheoNoiDungCot(shDuPhong, 1, "Gpmb3");
                tinhTienDo_VDTXD1(dem, dongDauVon2, cotBatDau, dongGbt_DuPhong2, dongDauHM2, dongCuoiHM2);

                // The row just above the first block gets, for the total column cotBatDau - 1 and
                // each year column, the sum of the same cell in the first and second anchor rows;
                // with tongThoiGian = 5 that makes 6 formulas.
                Excel.Range range = shVonDTXD.Range[Chung.chuCaiTenCotExcel(cotBatDau - 1) + (dongDauVon1 - 1).ToString(),
                                                    Chung.chuCaiTenCotExcel(cotBatDau + tongThoiGian - 1) + (dongDauVon1 - 1).ToString()];
                object[,] mang2 = new object[1, 1 + tongThoiGian];
                for (int demJ = 0; demJ < 1 + tongThoiGian; demJ++)
                {
                    mang2[0, demJ] = "=" + Chung.chuCaiTenCotExcel(cotBatDau - 1 + demJ) + (dongDauVon1).ToString() + "+" + Chung.chuCaiTenCotExcel(cotBatDau - 1 + demJ) + (dongDauVon2).ToString();
                }
                range.Formula = mang2;

                // The whole-number format runs from that sum row down to dem + 5 rows below the
                // second anchor row, so it grows with the item count.
                shVonDTXD.Range[Chung.chuCaiTenCotExcel(cotBatDau - 1) + (dongDauVon1 - 1).ToString(),
                                Chung.chuCaiTenCotExcel(cotCuoiMoi) + (dongDauVon2 + 1 + dem + 4).ToString()].NumberFormat = "#,##0;(#,##0);\"-\"";
                // The span dongBatDau + 17 + 2 × dem covers both blocks; for example, dem = 3
                // reaches 23 rows below the header row.
                truyvan.ChieuCaoDong_AutoFitToiThieu(shVonDTXD, dongBatDau, dongBatDau + 7 + dem + 6 + dem + 4, 20d);
                // Column widths are fitted over a range that starts four rows above the first
                // anchor row, so the header cells count toward the widths.
                shVonDTXD.Range[Chung.chuCaiTenCotExcel(cotBatDau - 1) + (dongDauVon1 - 4).ToString(),
                                Chung.chuCaiTenCotExcel(cotCuoiMoi) + (dongDauVon2 + 1 + dem + 4).ToString()].Columns.AutoFit();
            }
            catch (Exception error)
            {
                // The log entry is tagged with the add-in name plus today's short date, and the
                // message points the user to the folder held in Bien.error_logPath.
                Chung.ghiLoi(error, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình Tính dự chi phí dự phòng phần thuế VAT. " +
                    "Bạn có thể tính lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath,
                    "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // This runs after success and after a caught error alike, so screen updating is
                // restored after every exit from the method.
                truyvan.onScr(true);
            }
        }
    }
}
