/*
 * Adds a new two-row cost entry at the active cell on the production-cost or sales-cost sheet, and
 * switches the workbook between two product allocation sheets from a ribbon button.
 * resetThemChiPhi first reads the project time milestones and finds four table header rows by
 * their text in column 1. It then checks that the active row falls inside an editable cost block
 * and inserts rows if the new entry would reach the next header. Next it writes labels from column
 * D onward and per-period formulas into the period columns, in a shape chosen by the cost method
 * from Bien.PP_tinhChiPhi. Finally it renumbers the affected table in columns C and D.
 * btn_lapBangTinh_Click uses Bien.loaiDoanhThu to rebuild and show one allocation sheet while
 * very-hiding the other.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using Microsoft.Office.Tools.Ribbon;

namespace CALVEVIK
{
    public partial class Ribbon1{
        /// <summary>
        /// Writes go to ws, but the row comes from the application's active cell, and the sheet
        /// branches inside each method test the active cell's sheet name. Every new entry takes two
        /// rows. Row dr holds the amounts, and row dr+1 is a helper row whose per-period values
        /// feed the formulas of row dr.
        /// </summary>
        public void resetThemChiPhi(Worksheet ws)
        {
            // Any other sheet makes the method return without touching the workbook.
            if (ws.Name != Bien.nameS_CPSX && ws.Name != Bien.nameS_CPBH)
                return;
            Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            // The active cell fixes the target row dr for everything that follows, including the
            // row inserts and the renumbering.
            Range acCell = Globals.ThisAddIn.Application.ActiveCell;
            Worksheet sht_TT = wb.Sheets[Bien.nameS_thongTin];
            // phan lap bang cps
            int timeCB = 1, timeFS_DenCB = 1, timeXD = 1, namLapDuAn = 1, quyLapDuAn = 1, tongThoiGian = 1, thangLapDuAn = 1, namCB = 1, quyChuanBi = 1, thangChuanBi = 1;
            // timeFS_DenCB, timeCB and timeXD take the periods before operation (study to preparation, preparation,
            // construction) and tongThoiGian the number of period columns; the range sizes below depend on them.
            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);


            // Header rows of the four tables, found by matching text in column 1. Every range test
            // below compares dr against them in the order bangSX, bangBH, bangQL, bangKH, so the
            // tables must appear in that order on the sheet.
            int bangSX = truyvan.timDong_TheoNoiDungCot(ws, 1, Bien.TieuChiSX.cpsxNhap);
            int bangBH = truyvan.timDong_TheoNoiDungCot(ws, 1, Bien.TieuChiSX.cpbhNhap);
            int bangQL = truyvan.timDong_TheoNoiDungCot(ws, 1, Bien.TieuChiSX.cpqlNhap);
            int bangKH = truyvan.timDong_TheoNoiDungCot(ws, 1, Bien.TieuChiSX.cpkhNhap);

            int dr = acCell.Row;
            // These are the last filled rows in column E of the first and third tables. The active
            // row must lie below one of them before anything is written.
            int duPhong_DauDM = truyvan.TimDongCuoiCoGiaTriTrongVung(ws, "E", bangSX + 1, bangBH - 1);
            int cpsc_DauDM = truyvan.TimDongCuoiCoGiaTriTrongVung(ws, "E", bangQL + 1, bangKH - 1);
            // These are the first and last data columns, found by header text in row 1. The
            // formulas read the base amount or percentage from column dau_cSL-3 and the rate from
            // dau_cSL-2.
            int dau_cSL = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Cdau");
            int cuoi_cTyle = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Ccuoi");
            // Accepts a row below the first table's last filled row and above the QL header, or a
            // row below the QL table's last filled row and above the KH header. Any other active
            // row leaves the sheet unchanged. Example: with duPhong_DauDM = 20 and bangQL = 40,
            // rows 21 to 39 qualify.
            if ((dr > duPhong_DauDM && dr < bangQL) || (dr > cpsc_DauDM && dr < bangKH))
            {
                // The entry fills dr and dr+1. With dr directly above the QL or KH header, dr+1
                // would be the header itself, so inserting two rows at dr pushes the header down
                // by two.
                if (dr == bangQL - 1 || dr == bangKH - 1)
                {
                    ws.Rows[$"{dr}:{dr + 1}"].Insert();
                }
                else if (dr == bangQL - 2 || dr == bangKH - 2)
                {
                    ws.Rows[$"{dr}:{dr}"].Insert();
                }

                // The label block runs from column D to the column before dau_cSL across both
                // rows, so it is dau_cSL-4 columns wide. That is the second size of oKH. Example:
                // dau_cSL = 12 gives D to K, eight columns.
                string c1 = $"D{dr}", cColtyle = Chung.chuCaiTenCotExcel(dau_cSL - 1);
                Range range = ws.Range[$"{c1}", $"{cColtyle + (dr + 1)}"];

                // Index x of oKH lands in column D+x, so index 1 is column E and index 6 is column
                // J.
                object[,] oKH = new object[2, dau_cSL - 1 - 3];
                Range range_ = ws.Range[$"{Chung.chuCaiTenCotExcel(dau_cSL + 1)}{dr}", $"{Chung.chuCaiTenCotExcel(cuoi_cTyle) + (dr + 1)}"];
                // The formula array holds tongThoiGian columns, one for each period column from dau_cSL + 1
                // (dau_cSL holds the row totals) to cuoi_cTyle.
                object[,] odt = new object[2, tongThoiGian];

                // phan truy xuat dieu kien tinh % KH BH QL

                Worksheet sPhanBo2 = wb.Sheets[Bien.nameS_PBCPSP2] as Worksheet;
                // Row and first period column of the revenue results on sPhanBo2. The +1 steps
                // past the Cdau column, so period x reads column cotDauDoanhThu + x.
                int dongDoanhThu = truyvan.timDong_TheoNoiDungCot(sPhanBo2, 1, Bien.TieuChiSX.hQuaKD);
                int cotDauDoanhThu = truyvan.timCotTheoNoiDungNameSheet(sPhanBo2.Name, 1, Bien.PTTieuChi.Cdau) + 1;

                Worksheet sPhanBo3 = wb.Sheets[Bien.nameS_PBCPSP1] as Worksheet;
                // This row and column are looked up on sPhanBo2 using the same keys as dongDoanhThu and
                // cotDauDoanhThu, so they hold the same values. The case 2 cross-sheet link reads them as
                // a position on sPhanBo3.
                int dongDoanhThu2 = truyvan.timDong_TheoNoiDungCot(sPhanBo2, 1, Bien.TieuChiSX.hQuaKD);
                int cotDauDoanhThu2 = truyvan.timCotTheoNoiDungNameSheet(sPhanBo2.Name, 1, Bien.PTTieuChi.Cdau) + 1;

                int dongHM, cotTongHM;

                // sPhanBoHM stays null and dongHM and cotTongHM stay 1 unless the TMDT method is 1
                // or 2. Only method 3 below reads them.
                Worksheet sPhanBoHM = null;
                dongHM = 1;
                cotTongHM = 1;

                // The TMDT method picks between the nameS_PhanBoHM and nameS_PhanBoHM_ sheets as
                // the source of the total in column Ctong of row hheMua.
                if (Bien.loaiPP_TMDT() == 1)
                {
                    sPhanBoHM = wb.Sheets[Bien.nameS_PhanBoHM] as Worksheet;
                    dongHM = truyvan.timDong_TheoNoiDungCot(sPhanBoHM, 1, Bien.TieuChiSX.hheMua);
                    cotTongHM = truyvan.timCotTheoNoiDungNameSheet(sPhanBoHM.Name, 1, Bien.PTTieuChi.Ctong);

                }
                else if (Bien.loaiPP_TMDT() == 2)
                {
                    sPhanBoHM = wb.Sheets[Bien.nameS_PhanBoHM_] as Worksheet;
                    dongHM = truyvan.timDong_TheoNoiDungCot(sPhanBoHM, 1, Bien.TieuChiSX.hheMua);
                    cotTongHM = truyvan.timCotTheoNoiDungNameSheet(sPhanBoHM.Name, 1, Bien.PTTieuChi.Ctong);
                }

                // Other-cost row on the PBCPSP sheet. Both its first and its last columns are
                // located. Method 3 links the Cdau cell on the production sheet when flag 3 is
                // set.
                Worksheet sPhanBo_Khac_ = wb.Sheets[Bien.nameS_PBCPSP] as Worksheet;
                int dongCPKhac = truyvan.timDong_TheoNoiDungCot(sPhanBo_Khac_, 1, Bien.TieuChiSX.cpKhac);
                int cotDauCPKhac = truyvan.timCotTheoNoiDungNameSheet(sPhanBo_Khac_.Name, 1, Bien.PTTieuChi.Cdau);
                int cotCuoiCPKhac = truyvan.timCotTheoNoiDungNameSheet(sPhanBo_Khac_.Name, 1, Bien.PTTieuChi.Ccuoi);

                // Method 1 compounds a base amount by a rate. Methods 2 to 4 multiply a percentage
                // by the helper row, which 2 and 3 link to other sheets and 4 clears. A value
                // outside 1 to 4 writes no labels or formulas, but any inserted rows remain and
                // the table is still renumbered.
                int loaiPP_tc = Bien.PP_tinhChiPhi();

                // phan add hang moi

                switch (loaiPP_tc)
                {
                    case 1:
                        // Column D gets the category text, with the Bphi suffix for the first
                        // table (dr < bangBH) and the Dphi suffix for rows further down. Column E
                        // gets nhanGiaTri above nhanHeSoSuDung. Since the outer test guarantees dr
                        // < bangKH, one of the two suffixes always applies.
                        for (int x = 0; x < dau_cSL - 3 - 1; x++) // phan hang moi
                        {
                            if (x == 0)
                            {
                                if (dr < bangBH)
                                {
                                    oKH[0, x] = $"{Bien.PTTieuChi.loai_Bphi_Dphi}" + Bien.PTTieuChi.c_ngan_Bphi;
                                }
                                else if (dr < bangKH)
                                {
                                    oKH[0, x] = $"{Bien.PTTieuChi.loai_Bphi_Dphi}"+ Bien.PTTieuChi.c_ngan_Dphi;
                                }
                                oKH[1, x] = "";
                            }
                            else if (x == 1)
                            {
                                oKH[0, x] = $"{Bien.PTTieuChi.nhanGiaTri}";
                                oKH[1, x] = $"{Bien.PTTieuChi.nhanHeSoSuDung}";
                            }
                            else if (x == 6)
                            {
                                // Column J of the amount row gets the product of the dau_cSL-2 and
                                // dau_cSL-1 cells of the same row.
                                oKH[0, x] = $"={ Chung.chuCaiTenCotExcel(dau_cSL - 2) }{dr}*{ Chung.chuCaiTenCotExcel(dau_cSL - 2 + 1)}{dr}";
                                oKH[1, x] = "";
                            }
                            else
                            {
                                oKH[0, x] = "";
                                oKH[1, x] = "";
                            }
                        }

                        for (int x = 0; x < dau_cSL - 3- 1; x++) // phan copy row
                        {
                            // Assigning a two-dimensional array to Value fills the range in one
                            // call, array row 0 into row dr and row 1 into dr+1.
                            range.Value = oKH;
                        }


                        // For each period column, row dr gets the cost formula and row dr+1 is
                        // cleared.
                        for (int x = 0; x <  tongThoiGian; x++) // phan hang moi ngang
                        {
                            if (acCell.Worksheet.Name == Bien.nameS_CPSX)
                            {
                                // On the production sheet, the first timeFS_DenCB + timeCB + timeXD period
                                // columns stay blank. Formulas start only after those leading
                                // periods.
                                if (x >= (timeFS_DenCB + timeCB + timeXD))
                                {
                                    // If dr lies between bangBH and bangQL, neither branch
                                    // matches, and odt[0, x] stays null, which clears that cell.
                                    // Example: with leading periods 1+1+2 and dau_cSL = 10, the
                                    // first formula lands at x = 4, column O. Its exponent
                                    // subtracts column O's own header value, giving 0, so the
                                    // first operating period uses the base amount unchanged.
                                    if (dr > duPhong_DauDM && dr < bangBH)
                                    {
                                        // The base amount in column dau_cSL-3 is scaled by the
                                        // value in C of row dongDoanhThu2 and grown by (1 + rate). The
                                        // exponent is the period index in the header row bangSX-1
                                        // minus the first-period index, and the result is
                                        // multiplied by the helper row. With rate 5% and a gap of
                                        // 2 periods, the factor is 1.05^2 = 1.1025.
                                        odt[0, x] = $"={Chung.chuCaiTenCotExcel(dau_cSL - 3)}{dr}*C{dongDoanhThu2}*(1+{Chung.chuCaiTenCotExcel(dau_cSL - 2)}{dr})^({Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{bangSX - 1}-{Chung.chuCaiTenCotExcel(dau_cSL + 1 + timeFS_DenCB + timeCB + timeXD)}{bangSX - 1})*{Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{dr+1}";
                                    }
                                    else if (dr > cpsc_DauDM && dr < bangKH)
                                    {
                                        // Rows of the QL table use the same growth formula without
                                        // the C{dongDoanhThu2} factor.
                                        odt[0, x] = $"={Chung.chuCaiTenCotExcel(dau_cSL - 3)}{dr}*(1+{Chung.chuCaiTenCotExcel(dau_cSL - 2)}{dr})^({Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{bangSX - 1}-{Chung.chuCaiTenCotExcel(dau_cSL + 1 + timeFS_DenCB + timeCB + timeXD)}{bangSX - 1})*{Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{dr+1}";
                                    }
                                    odt[1, x] = "";
                                }
                                else
                                {
                                    odt[0, x] = "";
                                    odt[1, x] = "";
                                }
                            }
                            else if (acCell.Worksheet.Name == Bien.nameS_CPBH)
                            {
                                if (dr > duPhong_DauDM && dr < bangBH)
                                {
                                    // On the sales sheet no leading periods are skipped: the
                                    // growth counts from the first period column.
                                    odt[0, x] = $"={Chung.chuCaiTenCotExcel(dau_cSL - 3)}{dr}*C{dongDoanhThu2}*(1+{Chung.chuCaiTenCotExcel(dau_cSL - 2)}{dr})^({Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{bangSX - 1}-{Chung.chuCaiTenCotExcel(dau_cSL + 1)}{bangSX - 1})*{Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{dr+1}";

                                }
                                else if (dr > cpsc_DauDM && dr < bangKH)
                                {
                                    // Example: with dau_cSL = 10, x = 3 writes column N and
                                    // subtracts the header of column K. If the headers run 1, 2,
                                    // 3, 4, that gives three growth steps.
                                    odt[0, x] = $"={Chung.chuCaiTenCotExcel(dau_cSL - 3)}{dr}*(1+{Chung.chuCaiTenCotExcel(dau_cSL - 2)}{dr})^({Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{bangSX - 1}-{Chung.chuCaiTenCotExcel(dau_cSL + 1)}{bangSX - 1})*{Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{dr+1}";
                                }
                                odt[1, x] = "";
                            }
                        }
                        // All period formulas of both rows go out in one assignment. Any cell left
                        // null in odt is cleared.
                        range_.Value = odt;

                        // The number format shows zero as a dash. Method 1 applies it to both the
                        // amount row and the helper row, from the total column to the last period.
                        wb.Sheets[ws.Name].Range[Chung.chuCaiTenCotExcel(dau_cSL) + dr, Chung.chuCaiTenCotExcel(cuoi_cTyle) + dr].NumberFormat =  "#,##0;-#,##0;-";
                        wb.Sheets[ws.Name].Range[Chung.chuCaiTenCotExcel(dau_cSL) + (dr+1), Chung.chuCaiTenCotExcel(cuoi_cTyle) + (dr+1)].NumberFormat = "#,##0;-#,##0;-";


                        break;
                    // Method 2 puts nhanTenDong above doanhThu in column E. Only columns D and E
                    // carry labels.
                    case 2:
                        for (int x = 0; x < dau_cSL - 3 - 1; x++)
                        {
                            if (x == 0)
                            {
                                if (dr < bangBH)
                                {
                                    oKH[0, x] = $"{Bien.PTTieuChi.loai_Bphi_Dphi}" + Bien.PTTieuChi.c_ngan_Bphi;
                                }
                                else if (dr < bangKH)
                                {
                                    oKH[0, x] = $"{Bien.PTTieuChi.loai_Bphi_Dphi}"+ Bien.PTTieuChi.c_ngan_Dphi;
                                }

                                oKH[1, x] = "";
                            }
                            else if (x == 1)
                            {
                                oKH[0, x] = $"{Bien.PTTieuChi.nhanTenDong}";
                                oKH[1, x] = $"{Bien.PTTieuChi.doanhThu}";
                            }

                            else
                            {
                                oKH[0, x] = "";
                                oKH[1, x] = "";
                            }
                        }

                        for (int x = 0; x < dau_cSL - 3 - 1; x++)
                        {
                            range.Value = oKH;
                        }
                        for (int x = 0; x < tongThoiGian; x++)
                        {
                            if (acCell.Worksheet.Name == Bien.nameS_CPSX)
                            {
                                if (x >= (timeFS_DenCB + timeCB + timeXD))
                                {
                                    if (dr > duPhong_DauDM && dr < bangBH)
                                    {
                                        // Formula for this method: helper row times the percentage
                                        // in column dau_cSL-3, times the C{dongDoanhThu2} factor for the
                                        // first block only.
                                        odt[0, x] = $"={Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{dr + 1}*{Chung.chuCaiTenCotExcel(dau_cSL - 3)}{dr}*C{dongDoanhThu2}";
                                    }
                                    else if (dr > cpsc_DauDM && dr < bangKH)
                                    {
                                        odt[0, x] = $"={Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{dr + 1}*{Chung.chuCaiTenCotExcel(dau_cSL - 3)}{dr}";
                                    }
                                    // The helper row links revenue on sPhanBo2 period by period,
                                    // at column cotDauDoanhThu + x. When dataLoai_CPhi_doanhThu(2)
                                    // is true, the row is cleared instead. Because leading periods
                                    // are skipped, the first linked x equals their count, so the
                                    // link also starts that many columns past the first revenue
                                    // column.
                                    if (!Bien.dataLoai_CPhi_doanhThu(2))
                                        odt[1, x] = $"='{sPhanBo2.Name}'!{Chung.chuCaiTenCotExcel(cotDauDoanhThu + x)}{dongDoanhThu}";
                                    else
                                        odt[1, x] = "";
                                }
                                else
                                {
                                    odt[0, x] = "";
                                    odt[1, x] = "";
                                }
                            }
                            else if (acCell.Worksheet.Name == Bien.nameS_CPBH)
                            {
                                if (dr > duPhong_DauDM && dr < bangBH)
                                {
                                    odt[0, x] = $"={Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{dr + 1}*{Chung.chuCaiTenCotExcel(dau_cSL - 3)}{dr}*C{dongDoanhThu2}";

                                }
                                else if (dr > cpsc_DauDM && dr < bangKH)
                                {
                                    odt[0, x] = $"={Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{dr + 1}*{Chung.chuCaiTenCotExcel(dau_cSL - 3)}{dr}";
                                }
                                // Unlike on the production sheet, every period is linked here,
                                // counting from the first revenue column. Flag 1 rather than flag
                                // 2 decides whether the row is cleared.
                                if (!Bien.dataLoai_CPhi_doanhThu(1))
                                    odt[1, x] = $"='{sPhanBo3.Name}'!{Chung.chuCaiTenCotExcel(cotDauDoanhThu2 + x)}{dongDoanhThu2}";
                                else
                                {
                                    odt[1, x] = "";
                                }
                            }
                        }
                        range_.Value = odt;
                        wb.Sheets[ws.Name].Range[Chung.chuCaiTenCotExcel(dau_cSL) + dr, Chung.chuCaiTenCotExcel(cuoi_cTyle) + dr].NumberFormat = "#,##0;-#,##0;-";
                        // Methods 2 to 4 format only the amount row and show the dau_cSL-3 cell as
                        // a percentage, so 0.05 reads as 5%.
                        wb.Sheets[ws.Name].Range[Chung.chuCaiTenCotExcel(dau_cSL - 3) + dr].NumberFormat = "0%";
                        break;
                    // Method 3 puts nhanTenDong above cpdtxd in column E.
                    case 3:
                        for (int x = 0; x < dau_cSL - 3 - 1; x++)
                        {
                            if (x == 0)
                            {
                                if (dr < bangBH)
                                {
                                    oKH[0, x] = $"{Bien.PTTieuChi.loai_Bphi_Dphi}" + Bien.PTTieuChi.c_ngan_Bphi;
                                }
                                else if (dr < bangKH)
                                {
                                    oKH[0, x] = $"{Bien.PTTieuChi.loai_Bphi_Dphi}" + Bien.PTTieuChi.c_ngan_Dphi;
                                }
                                oKH[1, x] = "";
                            }
                            else if (x == 1)
                            {
                                oKH[0, x] = $"{Bien.PTTieuChi.nhanTenDong}";
                                oKH[1, x] = $"{Bien.PTTieuChi.cpdtxd}";
                            }

                            else
                            {
                                oKH[0, x] = "";
                                oKH[1, x] = "";
                            }
                        }

                        for (int x = 0; x < dau_cSL - 3 - 1; x++)
                        {
                            range.Value = oKH;
                        }
                        for (int x = 0; x < tongThoiGian; x++)
                        {
                            if (acCell.Worksheet.Name == Bien.nameS_CPSX)
                            {
                                if (x >= (timeFS_DenCB + timeCB + timeXD))
                                {
                                    if (dr > duPhong_DauDM && dr < bangBH)
                                    {
                                        odt[0, x] = $"={Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{dr+1}*{Chung.chuCaiTenCotExcel(dau_cSL - 3)}{dr}*C{dongDoanhThu2}";
                                    }
                                    else if (dr > cpsc_DauDM && dr < bangKH)
                                    {
                                        odt[0, x] = $"={Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{dr+1}*{Chung.chuCaiTenCotExcel(dau_cSL - 3)}{dr}";
                                    }
                                    // Every period links the same single total cell on sPhanBoHM
                                    // rather than a per-period column. When flag 3 is true, the
                                    // production sheet links the first column of the other-cost
                                    // row instead.
                                    if (!Bien.dataLoai_CPhi_doanhThu(3))
                                        odt[1, x] = $"='{sPhanBoHM.Name}'!{Chung.chuCaiTenCotExcel(cotTongHM)}{dongHM}";
                                    else if (acCell.Worksheet.Name == Bien.nameS_CPSX)
                                        odt[1, x] = $"='{sPhanBo_Khac_.Name}'!{Chung.chuCaiTenCotExcel(cotDauCPKhac)}{dongCPKhac}";
                                    else if (acCell.Worksheet.Name == Bien.nameS_CPBH)
                                        odt[1, x] = $"='{sPhanBo_Khac_.Name}'!{Chung.chuCaiTenCotExcel(cotCuoiCPKhac)}{dongCPKhac}";
                                }
                                else
                                {
                                    odt[0, x] = "";
                                    odt[1, x] = "";
                                }
                            }
                            else if (acCell.Worksheet.Name == Bien.nameS_CPBH)
                            {
                                // For a sales sheet under method 3 no formula is built, so odt
                                // stays null and the range is cleared. The message appears once.
                                MessageBox.Show(@"Đối với chi phí bán hàng sản phẩm BĐS thì không có chi phí bảo trì"
                                , @"Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                        }
                        range_.Value = odt;
                        wb.Sheets[ws.Name].Range[Chung.chuCaiTenCotExcel(dau_cSL) + dr, Chung.chuCaiTenCotExcel(cuoi_cTyle) + dr].NumberFormat = "#,##0;-#,##0;-";
                        wb.Sheets[ws.Name].Range[Chung.chuCaiTenCotExcel(dau_cSL - 3) + dr].NumberFormat = "0%";
                        break;
                    // Method 4 puts nhanTenDong above nhan_tenDoiTuong in column E. The helper row
                    // is cleared in every period, so each amount cell multiplies by a blank and
                    // evaluates to zero until values are typed in.
                    case 4:
                        for (int x = 0; x < dau_cSL - 3 - 1; x++)
                        {
                            if (x == 0)
                            {
                                if (dr < bangBH)
                                {
                                    oKH[0, x] = $"{Bien.PTTieuChi.loai_Bphi_Dphi}" + Bien.PTTieuChi.c_ngan_Bphi;
                                }
                                else if (dr < bangKH)
                                {
                                    oKH[0, x] = $"{Bien.PTTieuChi.loai_Bphi_Dphi}"+ Bien.PTTieuChi.c_ngan_Dphi;
                                }
                                oKH[1, x] = "";
                            }
                            else if (x == 1)
                            {
                                oKH[0, x] = $"{Bien.PTTieuChi.nhanTenDong}";
                                oKH[1, x] = $"{Bien.PTTieuChi.nhan_tenDoiTuong}";
                            }
                            else
                            {
                                oKH[0, x] = "";
                                oKH[1, x] = "";
                            }
                        }
                        for (int x = 0; x < dau_cSL - 3 - 1; x++)
                        {
                            range.Value = oKH;
                        }
                        for (int x = 0; x < tongThoiGian; x++)
                        {
                            if (acCell.Worksheet.Name == Bien.nameS_CPSX)
                            {
                                if (x >= (timeFS_DenCB + timeCB + timeXD))
                                {
                                    if (dr > duPhong_DauDM && dr < bangBH)
                                    {
                                        odt[0, x] = $"={Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{dr+1}*{Chung.chuCaiTenCotExcel(dau_cSL - 3)}{dr}*C{dongDoanhThu2}";
                                    }
                                    else if (dr > cpsc_DauDM && dr < bangKH)
                                    {
                                        odt[0, x] = $"={Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{dr+1}*{Chung.chuCaiTenCotExcel(dau_cSL - 3)}{dr}";
                                    }
                                    odt[1, x] = "";
                                }
                                else
                                {
                                    odt[0, x] = "";
                                    odt[1, x] = "";
                                }
                            }
                            else if (acCell.Worksheet.Name == Bien.nameS_CPBH)
                            {
                                if (dr > duPhong_DauDM && dr < bangBH)
                                {
                                    odt[0, x] = $"={Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{dr+1}*{Chung.chuCaiTenCotExcel(dau_cSL - 3)}{dr}*C{dongDoanhThu2}";
                                }
                                else if (dr > cpsc_DauDM && dr < bangKH)
                                {
                                    odt[0, x] = $"={Chung.chuCaiTenCotExcel(dau_cSL + 1 + x)}{dr+1}*{Chung.chuCaiTenCotExcel(dau_cSL - 3)}{dr}";
                                }
                                odt[1, x] = "";
                            }
                        }
                        range_.Value = odt;
                        wb.Sheets[ws.Name].Range[Chung.chuCaiTenCotExcel(dau_cSL) + dr, Chung.chuCaiTenCotExcel(cuoi_cTyle) + dr].NumberFormat = "#,##0;-#,##0;-";
                        wb.Sheets[ws.Name].Range[Chung.chuCaiTenCotExcel(dau_cSL - 3) + dr].NumberFormat = "0%";
                        break;
                }

                // Renumbers only the table that holds dr, passing columns C and D to danhSoThuTu.
                // A row between bangBH and bangQL uses the second table's range. The bounds are
                // the header rows found before any insert.
                if (dr > bangSX && dr < bangBH)
                {
                    truyvan.danhSoThuTu(bangSX + 1, bangBH - 1, "C", "D");
                }
                else if (dr > bangBH && dr < bangQL)
                {
                    truyvan.danhSoThuTu(bangBH + 1, bangQL - 1, "C", "D");
                }
                else if(dr > bangQL && dr < bangKH)
                {
                    truyvan.danhSoThuTu(bangQL + 1, bangKH - 1, "C", "D");
                }

            }

        }
        /// <summary>
        /// Rebuilds one of two product allocation sheets according to Bien.loaiDoanhThu and shows
        /// only that one. A very hidden sheet cannot be unhidden from Excel's Unhide menu, so the
        /// inactive variant stays out of view until code shows it again. A type other than 1, 2 or
        /// 3 leaves every sheet as it is.
        /// </summary>
        private void btn_lapBangTinh_Click(object sender, RibbonControlEventArgs e)
        {
            Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Worksheet sht_TT = wb.Sheets[Bien.nameS_thongTin];
            var sht_PBHmm = wb.Sheets[Bien.nameS_PBCPSP2] as Worksheet;
            var sht_PBHm = wb.Sheets[Bien.nameS_PBCPSP] as Worksheet;
            switch (Bien.loaiDoanhThu())
            {
                case 1:
                    // For type 1 the message tells the user that the project has no saleable
                    // products built through the investment, so no product cost allocation table
                    // is needed, and the method stops.
                    MessageBox.Show(@"Dự án của bạn không có sản phẩm bán hình thành từ quá trình đầu tư xây dựng, nên không cần lập bảng Phân bổ chi phí cho sản phẩm", @"Thông Báo"
                        , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;

                case 2:

                    // The sheet is rebuilt first, then made visible before Activate, because Excel
                    // cannot activate a hidden sheet.
                    resetPhanBo_SanPham_2();

                    if (sht_PBHmm.Visible != XlSheetVisibility.xlSheetVisible)
                    {
                        sht_PBHmm.Visible = XlSheetVisibility.xlSheetVisible;
                    }
                    if (sht_PBHm.Visible == XlSheetVisibility.xlSheetVisible)
                    {
                        sht_PBHm.Visible = XlSheetVisibility.xlSheetVeryHidden;
                    }
                    sht_PBHmm.Activate();

                    break;
                case 3:

                    // Type 3 mirrors type 2, with the PBCPSP sheet rebuilt and shown and PBCPSP2
                    // very hidden.
                    resetPhanBo_SanPham_3();

                    if (sht_PBHm.Visible != XlSheetVisibility.xlSheetVisible)
                    {
                        sht_PBHm.Visible = XlSheetVisibility.xlSheetVisible;
                    }
                    if (sht_PBHmm.Visible == XlSheetVisibility.xlSheetVisible)
                    {
                        sht_PBHmm.Visible = XlSheetVisibility.xlSheetVeryHidden;
                    }
                    sht_PBHm.Activate();

                    break;
            }
        }
    }
}
