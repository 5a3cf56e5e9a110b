/*
 * Rewrites the formulas of the sheet named by Bien.nameS_DongTien in the active workbook as two
 * stacked blocks that share one set of period columns. truyvan.cacMocThoiGian supplies the period
 * counts, and the columns are adjusted before any row is located. For each block, 2-D arrays of
 * formula strings are filled with per-period source links, net flows, discounted flows, a running
 * discounted sum and a payback row. Each array is then assigned to a Range's Formula in one call.
 * A summary column gets NPV, IRR, a ratio and the payback, and the method ends with a
 * recalculation and an autofit.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Data.SQLite;
using System.Management;
using System.Security.Cryptography;

namespace CALVEVIK
{
    public partial class Ribbon1 : RibbonBase
    {
        public void resetDongTien()
        {
            Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            // Both sheets are fetched by the names held in Bien; the report sheet supplies the
            // discount rate that both blocks link to.
            Worksheet ws_DongTien = wb.Sheets[Bien.nameS_DongTien] as Worksheet;
            Worksheet ws_BaoCao = wb.Sheets[Bien.nameS_BaoCao] as Worksheet;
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
            // Every period value is seeded with 1 and then overwritten by reference; tongThoiGian
            // is the number of period columns and sizes every array below, so a zero here would
            // give empty arrays and a last column left of the first.
            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);
            // Positions come from the marker strings passed to the truyvan lookups rather than
            // fixed addresses; the calculation start row is the one after its marker.
            int dong_BatDau_TinhToan = truyvan.timDong_TheoNoiDungCot(ws_DongTien, 1, "BhqtcB") + 1;
            // The first period column is one past the "Cdau" marker, while cot_Cuoi is the "Ccuoi"
            // marker column itself; both go to the column adjustment below.
            int cot_Dau = truyvan.timCotTheoNoiDungNameSheet(ws_DongTien.Name, 1, "Cdau") + 1;
            int cot_Cuoi = truyvan.timCotTheoNoiDungNameSheet(ws_DongTien.Name, 1, "Ccuoi");
            // For example, cot_Dau 5 and tongThoiGian 10 give 14, so the periods span columns 5 to
            // 14. Summary and rate cells sit at cot_Dau - 1 down to cot_Dau - 3, so cot_Dau must
            // be at least 4 for those columns to exist.
            int cot_ThoiGian_Cuoi = cot_Dau + tongThoiGian - 1;
            // The column count is adjusted before any row is looked up, so every address built
            // afterwards assumes the sheet already has exactly tongThoiGian period columns.
            truyvan.themXoaSoLuongCot(ws_DongTien, tongThoiGian, cot_Dau, cot_Cuoi);
            truyvan.keBangNamDuAnNgang(ws_DongTien, dong_BatDau_TinhToan, cot_Dau, cot_ThoiGian_Cuoi);
            // The grid below writes array index k to row dong_Thu1 + k and its formulas treat
            // index 2 as the dong_Chi1 row, 7 as dong_Thuan1, 8 as dong_HoanGiai1 and 12 as
            // dong_QuyetToan - 1. That holds when these markers sit 2, 7, 8 and 13 rows below
            // dong_Thu1.
            int dong_Thu1 = truyvan.timDong_TheoNoiDungCot(ws_DongTien, 1, "Dthu1");
            int dong_Chi1 = truyvan.timDong_TheoNoiDungCot(ws_DongTien, 1, "Dchi1");
            int dong_Thuan1 = truyvan.timDong_TheoNoiDungCot(ws_DongTien, 1, "Dthuan1");
            int dong_HoanGiai1 = truyvan.timDong_TheoNoiDungCot(ws_DongTien, 1, "Hgia1");
            int dong_QuyetToan = truyvan.timDong_TheoNoiDungCot(ws_DongTien, 1, "Hqtc1");
            // Column cot_Dau - 1, from the income row to three rows past dong_HoanGiai1, gets a
            // total across all period columns. For example, dong_Thu1 10 and dong_HoanGiai1 18
            // give rows 10 to 21, a 12-row array matching the range height.
            Range rgt = ws_DongTien.Range[Chung.chuCaiTenCotExcel(cot_Dau - 1) + dong_Thu1.ToString(), Chung.chuCaiTenCotExcel(cot_Dau - 1) + (dong_HoanGiai1 + 3).ToString()];
            object[,] f_bang_giatri_formula;
            f_bang_giatri_formula = new object[dong_HoanGiai1 + 3 - dong_Thu1 + 1, 1];
            for (int i = 0; i < dong_HoanGiai1 + 3 - dong_Thu1 + 1; i++)
            {
                // The dong_HoanGiai1 row gets an empty string instead of a total, so that cell is
                // cleared. In the example above, this is index 8 (row 18).
                if (dong_Thu1 + i == dong_HoanGiai1)
                {
                    f_bang_giatri_formula[i, 0] = "";
                }
                else
                {
                    // Each total spans exactly cot_Dau to cot_ThoiGian_Cuoi of the same row, so it
                    // only covers every period while the column count matches tongThoiGian.
                    f_bang_giatri_formula[i, 0] = "=sum(" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_Thu1 + i).ToString() + ":" + Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + (dong_Thu1 + i).ToString() + ")";
                }
            }
            rgt.Formula = f_bang_giatri_formula;

            // The rate cell is three columns left of the first period column and one row below
            // dong_QuyetToan, with its unit label one column to the right; every discounting
            // formula and the NPV refer to this address.
            string o_TySuatChietKhau = Chung.chuCaiTenCotExcel(cot_Dau - 3) + (dong_QuyetToan + 1).ToString();
            string o_DonViTySuat = Chung.chuCaiTenCotExcel(cot_Dau - 2) + (dong_QuyetToan + 1).ToString();

            int Rxuatckhoan_DuAn = truyvan.timDong_TheoNoiDungCot(ws_BaoCao, 1, "Xuatck");
            int Cgiatri_DuAn = truyvan.timCotTheoNoiDungNameSheet(ws_BaoCao.Name, 1, "Giatri1");
            // The report's rate is used as-is for type 1 and divided by 4 or 12 for types 2 and 3,
            // as a simple division, so 0.12 becomes 0.01 per period under type 3. For any other
            // loaiThoiGian value neither the rate nor the label is written.
            if (Bien.loaiThoiGian() == 1)
            {
                ws_DongTien.Range[o_TySuatChietKhau].Formula = "='" + ws_BaoCao.Name + "'!" + Chung.chuCaiTenCotExcel(Cgiatri_DuAn) + Rxuatckhoan_DuAn.ToString();
                ws_DongTien.Range[o_DonViTySuat].Value = "/năm";
            }
            else if (Bien.loaiThoiGian() == 2)
            {
                ws_DongTien.Range[o_TySuatChietKhau].Formula = "='" + ws_BaoCao.Name + "'!" + Chung.chuCaiTenCotExcel(Cgiatri_DuAn) + Rxuatckhoan_DuAn.ToString() + "/4";
                ws_DongTien.Range[o_DonViTySuat].Value = "/quý";
            }
            else if (Bien.loaiThoiGian() == 3)
            {
                ws_DongTien.Range[o_TySuatChietKhau].Formula = "='" + ws_BaoCao.Name + "'!" + Chung.chuCaiTenCotExcel(Cgiatri_DuAn) + Rxuatckhoan_DuAn.ToString() + "/12";
                ws_DongTien.Range[o_DonViTySuat].Value = "/tháng";
            }

            // The main grid spans rows dong_Thu1 to dong_QuyetToan - 1 across every period column.
            // Indices 0 to 12 are written below, so dong_QuyetToan - dong_Thu1 must be at least 13
            // or the array writes throw IndexOutOfRangeException. Any extra rows stay unset.
            Range rgHoanGiai_d_bang_noiDung = ws_DongTien.Range[Chung.chuCaiTenCotExcel(cot_Dau) + dong_Thu1.ToString(), Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + (dong_QuyetToan - 1).ToString()];
            object[,] rgHoanGiai1_d_bang_noiDung = new object[(dong_QuyetToan - 1) - dong_Thu1 + 1, tongThoiGian];

            // The payback row sits four rows below dong_QuyetToan, with one cell per period; its
            // maximum becomes the last summary value.
            Range rg_dong20 = ws_DongTien.Range[Chung.chuCaiTenCotExcel(cot_Dau) + (dong_QuyetToan + 4).ToString(), Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + (dong_QuyetToan + 4).ToString()];
            object[,] rg_dong20_NoiDung = new object[1, tongThoiGian];
            // Each source sheet gives a marker row and a first data column one past its own "Cdau"
            // marker. Period i maps to that column + i, so every source sheet must lay out its
            // periods in the same order and count as this sheet.
            Worksheet ws_DoanhThu1 = wb.Sheets[Bien.nameS_DoanhThu1] as Worksheet;
            int rDoanhThu1 = truyvan.timDong_TheoNoiDungCot(ws_DoanhThu1, 1, "D+vat");
            int cot_dauDuLieu_DoanhThu1 = truyvan.timCotTheoNoiDungNameSheet(ws_DoanhThu1.Name, 1, "Cdau") + 1;

            Worksheet ws_DoanhThu2 = wb.Sheets[Bien.nameS_DoanhThu2] as Worksheet;
            int rDoanhThu2 = truyvan.timDong_TheoNoiDungCot(ws_DoanhThu2, 1, "D+vat");
            int cot_dauDuLieu_DoanhThu2 = truyvan.timCotTheoNoiDungNameSheet(ws_DoanhThu2.Name, 1, "Cdau") + 1;

            Worksheet ws_TienDat = wb.Sheets[Bien.nameS_TienDat] as Worksheet;
            // The land row is taken one row above its marker, unlike the other sources, which use
            // the marker row itself.
            int rTiendat_dathuc = truyvan.timDong_TheoNoiDungCot(ws_TienDat, 1, "Gthucnop") - 1;
            int cot_dauDuLieu_Tiendat = truyvan.timCotTheoNoiDungNameSheet(ws_TienDat.Name, 1, "Cdau") + 1;

            Worksheet ws_VonDTXD = wb.Sheets[Bien.nameS_VonDTXD] as Worksheet;
            int rVonDTXD_dathuc = truyvan.timDong_TheoNoiDungCot(ws_VonDTXD, 1, "Vdtxd");
            int cot_dauDuLieu_VonDTXD = truyvan.timCotTheoNoiDungNameSheet(ws_VonDTXD.Name, 1, "Cdau") + 1;

            Worksheet ws_VonDTXD_ = wb.Sheets[Bien.nameS_VonDTXD_] as Worksheet;
            int rVonDTXD_dathuc_ = truyvan.timDong_TheoNoiDungCot(ws_VonDTXD_, 1, "Vdtxd");
            int cot_dauDuLieu_VonDTXD_ = truyvan.timCotTheoNoiDungNameSheet(ws_VonDTXD_.Name, 1, "Cdau") + 1;
            Worksheet ws_CPSX = wb.Sheets[Bien.nameS_CPSX] as Worksheet;
            int rCPSX_tuphan_bien = truyvan.timDong_TheoNoiDungCot(ws_CPSX, 1, "Bcpsxend");
            int cot_dauDuLieu_CPSX = truyvan.timCotTheoNoiDungNameSheet(ws_CPSX.Name, 1, "Cdau") + 1;

            Worksheet ws_TraCPBH = wb.Sheets[Bien.nameS_CPBH] as Worksheet;
            int rTraCPBH_tuphan_bien = truyvan.timDong_TheoNoiDungCot(ws_TraCPBH, 1, "Bcpsxend");
            int cot_dauDuLieu_TraCPBH = truyvan.timCotTheoNoiDungNameSheet(ws_TraCPBH.Name, 1, "Cdau") + 1;

            // One pass per period builds every grid row for that column; i is the offset from
            // cot_Dau here and from each source sheet's first data column.
            for (int i = 0; i < tongThoiGian; i++)
            {
                // Index 0 (row dong_Thu1) totals only row dong_Thu1 + 1, which is the linked
                // revenue written at index 1 of the same column.
                rgHoanGiai1_d_bang_noiDung[0, i] = "=sum(" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thu1 + 1).ToString() + ":" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thu1 + 1).ToString() + ")";
                // Revenue source: 1 links the first revenue sheet, 2 links the second, and 3 adds
                // both. Any other value leaves index 1 unset.
                switch (Bien.loaiDoanhThu())
                {
                    case 1:
                        // Sheet names are wrapped in single quotes so that names with spaces still
                        // form a valid Excel reference.
                        rgHoanGiai1_d_bang_noiDung[1, i] = "='" + ws_DoanhThu1.Name + "'!" + Chung.chuCaiTenCotExcel(cot_dauDuLieu_DoanhThu1 + i) + rDoanhThu1.ToString();
                        break;
                    case 2:
                        rgHoanGiai1_d_bang_noiDung[1, i] = "='" + ws_DoanhThu2.Name + "'!" + Chung.chuCaiTenCotExcel(cot_dauDuLieu_DoanhThu2 + i) + rDoanhThu2.ToString();
                        break;
                    case 3:
                        rgHoanGiai1_d_bang_noiDung[1, i] = "='" + ws_DoanhThu1.Name + "'!" + Chung.chuCaiTenCotExcel(cot_dauDuLieu_DoanhThu1 + i) + rDoanhThu1.ToString() + "+'" + ws_DoanhThu2.Name + "'!" + Chung.chuCaiTenCotExcel(cot_dauDuLieu_DoanhThu2 + i) + rDoanhThu2.ToString();
                        break;
                }

                // Index 2 totals rows dong_Chi1 + 1 to dong_Thuan1 - 1 of this column. Under the
                // offsets noted above, those are indices 3 to 6: land, capital, cost and the empty
                // row.
                rgHoanGiai1_d_bang_noiDung[2, i] = "=sum(" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Chi1 + 1).ToString() + ":" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thuan1 - 1).ToString() + ")";
                rgHoanGiai1_d_bang_noiDung[3, i] = "='" + ws_TienDat.Name + "'!" + Chung.chuCaiTenCotExcel(cot_dauDuLieu_Tiendat + i) + rTiendat_dathuc.ToString();
                // Construction capital comes from one of two sheets, chosen by whether
                // Bien.loaiPP_TMDT() returns 1.
                if (Bien.loaiPP_TMDT() == 1)
                {
                    rgHoanGiai1_d_bang_noiDung[4, i] = "='" + ws_VonDTXD.Name + "'!" + Chung.chuCaiTenCotExcel(cot_dauDuLieu_VonDTXD + i) + rVonDTXD_dathuc.ToString();
                }
                else
                {
                    rgHoanGiai1_d_bang_noiDung[4, i] = "='" + ws_VonDTXD_.Name + "'!" + Chung.chuCaiTenCotExcel(cot_dauDuLieu_VonDTXD_ + i) + rVonDTXD_dathuc_.ToString();
                }

                // The same revenue-type switch picks the cost source for index 5: 1 and 2 each
                // link one sheet, 3 adds both, and other values leave it unset.
                switch (Bien.loaiDoanhThu())
                {
                    case 1:
                        rgHoanGiai1_d_bang_noiDung[5, i] = "='" + ws_CPSX.Name + "'!" + Chung.chuCaiTenCotExcel(cot_dauDuLieu_CPSX + i) + rCPSX_tuphan_bien.ToString();
                        break;
                    case 2:
                        rgHoanGiai1_d_bang_noiDung[5, i] = "='" + ws_TraCPBH.Name + "'!" + Chung.chuCaiTenCotExcel(cot_dauDuLieu_TraCPBH + i) + rTraCPBH_tuphan_bien.ToString();
                        break;
                    case 3:
                        rgHoanGiai1_d_bang_noiDung[5, i] = "='" + ws_CPSX.Name + "'!" + Chung.chuCaiTenCotExcel(cot_dauDuLieu_CPSX + i) + rCPSX_tuphan_bien.ToString() + "+'" + ws_TraCPBH.Name + "'!" + Chung.chuCaiTenCotExcel(cot_dauDuLieu_TraCPBH + i) + rTraCPBH_tuphan_bien.ToString();
                        break;
                }
                rgHoanGiai1_d_bang_noiDung[6, i] = "";//Cai phan nay chua dung den nhung cung dat gia tri la rong
                // Index 7 is this column's net flow: the income row minus the expense row.
                rgHoanGiai1_d_bang_noiDung[7, i] = "=" + Chung.chuCaiTenCotExcel(cot_Dau + i) + dong_Thu1.ToString() + "-" + Chung.chuCaiTenCotExcel(cot_Dau + i) + dong_Chi1.ToString();
                rgHoanGiai1_d_bang_noiDung[8, i] = "";
                // Indices 9 to 11 discount income, expense and net flow. The exponent is this
                // column's value in row dong_Thu1 - 2 minus the first period column's, so the
                // first column is undiscounted. For example, a rate of 0.1 and a difference of 2
                // divide by 1.21.
                rgHoanGiai1_d_bang_noiDung[9, i] = "=" + Chung.chuCaiTenCotExcel(cot_Dau + i) + dong_Thu1.ToString() + "/(1+" + o_TySuatChietKhau + ")^(" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thu1 - 2).ToString() + "-" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_Thu1 - 2).ToString() + ")";
                rgHoanGiai1_d_bang_noiDung[10, i] = "=" + Chung.chuCaiTenCotExcel(cot_Dau + i) + dong_Chi1.ToString() + "/(1+" + o_TySuatChietKhau + ")^(" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thu1 - 2).ToString() + "-" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_Thu1 - 2).ToString() + ")";
                rgHoanGiai1_d_bang_noiDung[11, i] = "=" + Chung.chuCaiTenCotExcel(cot_Dau + i) + dong_Thuan1.ToString() + "/(1+" + o_TySuatChietKhau + ")^(" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thu1 - 2).ToString() + "-" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_Thu1 - 2).ToString() + ")";
                // Index 12 is a running total of the discounted net row from the first period
                // column through this one. The payback formula reads it as row dong_QuyetToan - 1,
                // and the discounted net as dong_QuyetToan - 2.
                rgHoanGiai1_d_bang_noiDung[12, i] = "=SUM(" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_HoanGiai1 + 3).ToString() + ":" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_HoanGiai1 + 3).ToString() + ")";

                //Tính Hoàn giải cuối ky
                if (i == tongThoiGian - 1)
                {
                    // The last column has no next column to compare against, so its payback cell
                    // is fixed at 0.
                    rg_dong20_NoiDung[0, i] = @"=0";
                }
                else
                {
                    // Payback is only computed where this period's cumulative is not positive and
                    // the next one is not negative, i.e. at the sign change. The fraction adds
                    // |cumulative now| divided by the next period's discounted net flow to the
                    // elapsed periods since the base column cot_Dau + timeFS_DenCB + timeCB -
                    // 1. E.g. cumulative -40, next discounted flow 100, 3 periods elapsed gives 3
                    // + 1 + 0.4 = 4.4. IFERROR turns a zero divisor into 0.
                    rg_dong20_NoiDung[0, i] = "=IFERROR(IF(" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_QuyetToan - 1).ToString() + ">0,0,IF(" + Chung.chuCaiTenCotExcel(cot_Dau + i + 1) + (dong_QuyetToan - 1).ToString() + "<0,0," + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thu1 - 2).ToString() + "-" + Chung.chuCaiTenCotExcel(cot_Dau + timeFS_DenCB + timeCB - 1) + (dong_Thu1 - 2).ToString() + "+1+ABS(" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_QuyetToan - 1).ToString() + "/" + Chung.chuCaiTenCotExcel(cot_Dau + i + 1) + (dong_QuyetToan - 2).ToString() + "))),0)";
                }
            }

            // Each array is written in a single assignment that covers its whole range, including
            // the cells given empty strings.
            rgHoanGiai_d_bang_noiDung.Formula = rgHoanGiai1_d_bang_noiDung;
            rg_dong20.Formula = rg_dong20_NoiDung;

            // Four summary cells in column cot_Dau - 1, rows dong_QuyetToan + 1 to + 4.
            Range rg_dong21_noiDung_dongQuyetToan = ws_DongTien.Range[Chung.chuCaiTenCotExcel(cot_Dau - 1) + (dong_QuyetToan + 1).ToString(), Chung.chuCaiTenCotExcel(cot_Dau - 1) + (dong_QuyetToan + 4).ToString()];
            object[,] rg_dong21_noiDung_dongQuyetToan_ = new object[4, 1];
            // Excel's NPV discounts its first value by one period, so the range starts at the
            // second period column and the first column's net flow is added undiscounted, matching
            // exponent 0 in the grid.
            rg_dong21_noiDung_dongQuyetToan_[0, 0] = "=NPV(" + o_TySuatChietKhau + "," + Chung.chuCaiTenCotExcel(cot_Dau + 1) + dong_Thuan1.ToString() + ":" + Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + dong_Thuan1.ToString() + ")+" + Chung.chuCaiTenCotExcel(cot_Dau) + dong_Thuan1.ToString();
            // IFERROR yields 0 when IRR finds no result, for example when every net flow has the
            // same sign.
            rg_dong21_noiDung_dongQuyetToan_[1, 0] = "=iferror(IRR(" + Chung.chuCaiTenCotExcel(cot_Dau) + dong_Thuan1.ToString() + ":" + Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + dong_Thuan1.ToString() + "),0)";
            // This is the ratio of the row totals of the discounted income row (dong_HoanGiai1 +
            // 1) and the discounted expense row (dong_HoanGiai1 + 2).
            rg_dong21_noiDung_dongQuyetToan_[2, 0] = "=" + Chung.chuCaiTenCotExcel(cot_Dau - 1) + (dong_HoanGiai1 + 1).ToString() + "/" + Chung.chuCaiTenCotExcel(cot_Dau - 1) + (dong_HoanGiai1 + 2).ToString();
            // The payback row is 0 away from a sign change, so MAX picks the crossing value.
            // Dividing by 4 or 12 turns quarters or months into the years shown by the format
            // below.
            switch (Bien.loaiThoiGian())
            {
                case 1:
                    rg_dong21_noiDung_dongQuyetToan_[3, 0] = "=Max(" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_QuyetToan + 4).ToString() + ":" + Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + (dong_QuyetToan + 4).ToString() + ")";
                    break;
                case 2:
                    rg_dong21_noiDung_dongQuyetToan_[3, 0] = "=Max(" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_QuyetToan + 4).ToString() + ":" + Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + (dong_QuyetToan + 4).ToString() + ")/4";
                    break;
                case 3:
                    rg_dong21_noiDung_dongQuyetToan_[3, 0] = "=Max(" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_QuyetToan + 4).ToString() + ":" + Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + (dong_QuyetToan + 4).ToString() + ")/12";
                    break;
            }

            // Only the payback summary cell gets this number format; the other three keep whatever
            // format they already have.
            ws_DongTien.Range[Chung.chuCaiTenCotExcel(cot_Dau - 1) + (dong_QuyetToan + 4).ToString()].NumberFormat = "#.#0\" năm\"";
            rg_dong21_noiDung_dongQuyetToan.Formula = rg_dong21_noiDung_dongQuyetToan_;

            // Second block. dong_Thu1 and dong_Chi1 are looked up by the same markers, so they
            // still hold the first block's income and expense rows, which this block copies and
            // uses for the period-number row. dong_Thuan1, dong_HoanGiai1 and dong_QuyetToan now
            // point to the second block's rows.
            int dong_Thu2 = truyvan.timDong_TheoNoiDungCot(ws_DongTien, 1, "Dthu2");
            int dong_Chi2 = truyvan.timDong_TheoNoiDungCot(ws_DongTien, 1, "Dchi2");
            dong_Thu1 = truyvan.timDong_TheoNoiDungCot(ws_DongTien, 1, "Dthu1");
            dong_Chi1 = truyvan.timDong_TheoNoiDungCot(ws_DongTien, 1, "Dchi1");
            dong_Thuan1 = truyvan.timDong_TheoNoiDungCot(ws_DongTien, 1, "Dthuan2");
            dong_HoanGiai1 = truyvan.timDong_TheoNoiDungCot(ws_DongTien, 1, "Hgia2");
            dong_QuyetToan = truyvan.timDong_TheoNoiDungCot(ws_DongTien, 1, "Hqtc2");

            // These are the same row totals as in the first block, from dong_Thu2 down to
            // dong_HoanGiai1 + 3, with the dong_HoanGiai1 row left empty.
            rgt = ws_DongTien.Range[Chung.chuCaiTenCotExcel(cot_Dau - 1) + dong_Thu2.ToString(), Chung.chuCaiTenCotExcel(cot_Dau - 1) + (dong_HoanGiai1 + 3).ToString()];
            f_bang_giatri_formula = new object[dong_HoanGiai1 + 3 - dong_Thu2 + 1, 1];
            for (int i = 0; i < dong_HoanGiai1 + 3 - dong_Thu2 + 1; i++)
            {
                if (dong_Thu2 + i == dong_HoanGiai1)
                {
                    f_bang_giatri_formula[i, 0] = "";
                }
                else
                {
                    f_bang_giatri_formula[i, 0] = "=sum(" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_Thu2 + i).ToString() + ":" + Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + (dong_Thu2 + i).ToString() + ")";
                }
            }
            rgt.Formula = f_bang_giatri_formula;

            o_TySuatChietKhau = Chung.chuCaiTenCotExcel(cot_Dau - 3) + (dong_QuyetToan + 1).ToString();
            o_DonViTySuat = Chung.chuCaiTenCotExcel(cot_Dau - 2) + (dong_QuyetToan + 1).ToString();

            // The second block's rate comes from the report row found by "Rcsh" and is scaled by
            // the same period-type rule, reusing the first block's variables.
            Rxuatckhoan_DuAn = truyvan.timDong_TheoNoiDungCot(ws_BaoCao, 1, "Rcsh");
            Cgiatri_DuAn = truyvan.timCotTheoNoiDungNameSheet(ws_BaoCao.Name, 1, "Giatri1");
            if (Bien.loaiThoiGian() == 1)
            {
                ws_DongTien.Range[o_TySuatChietKhau].Formula = "='" + ws_BaoCao.Name + "'!" + Chung.chuCaiTenCotExcel(Cgiatri_DuAn) + Rxuatckhoan_DuAn.ToString();
                ws_DongTien.Range[o_DonViTySuat].Value = "/năm";
            }
            else if (Bien.loaiThoiGian() == 2)
            {
                ws_DongTien.Range[o_TySuatChietKhau].Formula = "='" + ws_BaoCao.Name + "'!" + Chung.chuCaiTenCotExcel(Cgiatri_DuAn) + Rxuatckhoan_DuAn.ToString() + "/4";
                ws_DongTien.Range[o_DonViTySuat].Value = "/quý";
            }
            else if (Bien.loaiThoiGian() == 3)
            {
                ws_DongTien.Range[o_TySuatChietKhau].Formula = "='" + ws_BaoCao.Name + "'!" + Chung.chuCaiTenCotExcel(Cgiatri_DuAn) + Rxuatckhoan_DuAn.ToString() + "/12";
                ws_DongTien.Range[o_DonViTySuat].Value = "/tháng";
            }

            // The grid spans rows dong_Thu2 to dong_QuyetToan - 1. Indices 0 to 11 are written, so
            // this block needs at least 12 rows.
            rgHoanGiai_d_bang_noiDung = ws_DongTien.Range[Chung.chuCaiTenCotExcel(cot_Dau) + dong_Thu2.ToString(), Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + (dong_QuyetToan - 1).ToString()];
            rgHoanGiai1_d_bang_noiDung = new object[(dong_QuyetToan - 1) - dong_Thu2 + 1, tongThoiGian];

            rg_dong20 = ws_DongTien.Range[Chung.chuCaiTenCotExcel(cot_Dau) + (dong_QuyetToan + 4).ToString(), Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + (dong_QuyetToan + 4).ToString()];
            rg_dong20_NoiDung = new object[1, tongThoiGian];
            // The loan sheet supplies two rows per period, linked at indices 2 and 5.
            Worksheet ws_LaiVay = wb.Sheets[Bien.nameS_LaiVay] as Worksheet;
            int rLV_laivay = truyvan.timDong_TheoNoiDungCot(ws_LaiVay, 1, "Vvay");
            int cot_dauDuLieu_LaiVay = truyvan.timCotTheoNoiDungNameSheet(ws_LaiVay.Name, 1, "Cdau") + 1;
            int rLV_tientracuoiky = truyvan.timDong_TheoNoiDungCot(ws_LaiVay, 1, "Tntk");

            for (int i = 0; i < tongThoiGian; i++)
            {
                // Index 0 totals rows dong_Thu2 + 1 to dong_Chi2 - 1. When dong_Chi2 is three rows
                // below dong_Thu2, those are the first block's income copy (index 1) and the loan
                // link (index 2).
                rgHoanGiai1_d_bang_noiDung[0, i] = "=sum(" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thu2 + 1).ToString() + ":" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Chi2 - 1).ToString() + ")";
                rgHoanGiai1_d_bang_noiDung[1, i] = "=" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thu1).ToString();
                rgHoanGiai1_d_bang_noiDung[2, i] = "='" + ws_LaiVay.Name + "'!" + Chung.chuCaiTenCotExcel(cot_dauDuLieu_LaiVay + i) + rLV_laivay.ToString();

                // Index 3 totals rows dong_Chi2 + 1 to dong_Thuan1 - 1. Under the same layout,
                // these are the first block's expense copy and the second loan row at indices 4
                // and 5.
                rgHoanGiai1_d_bang_noiDung[3, i] = "=sum(" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Chi2 + 1).ToString() + ":" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thuan1 - 1).ToString() + ")";
                rgHoanGiai1_d_bang_noiDung[4, i] = "=" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Chi1).ToString();
                rgHoanGiai1_d_bang_noiDung[5, i] = "='" + ws_LaiVay.Name + "'!" + Chung.chuCaiTenCotExcel(cot_dauDuLieu_LaiVay + i) + rLV_tientracuoiky.ToString();

                // Index 6 is the second block's net flow. Index 7 stays empty, like the
                // dong_HoanGiai1 row in the row totals.
                rgHoanGiai1_d_bang_noiDung[6, i] = "=" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thu2).ToString() + "-" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Chi2).ToString();
                rgHoanGiai1_d_bang_noiDung[7, i] = "";

                // Discounting uses the first block's period row dong_Thu1 - 2, so both blocks
                // share one set of exponents.
                rgHoanGiai1_d_bang_noiDung[8, i] = "=" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thu2).ToString() + "/(1+" + o_TySuatChietKhau + ")^(" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thu1 - 2).ToString() + "-" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_Thu1 - 2).ToString() + ")";
                rgHoanGiai1_d_bang_noiDung[9, i] = "=" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Chi2).ToString() + "/(1+" + o_TySuatChietKhau + ")^(" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thu1 - 2).ToString() + "-" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_Thu1 - 2).ToString() + ")";
                rgHoanGiai1_d_bang_noiDung[10, i] = "=" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thuan1).ToString() + "/(1+" + o_TySuatChietKhau + ")^(" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thu1 - 2).ToString() + "-" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_Thu1 - 2).ToString() + ")";

                // Index 11 is the running discounted net total that the payback formula reads as
                // row dong_QuyetToan - 1.
                rgHoanGiai1_d_bang_noiDung[11, i] = "=SUM(" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_HoanGiai1 + 3).ToString() + ":" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_HoanGiai1 + 3).ToString() + ")";

                if (i == tongThoiGian - 1)
                {
                    rg_dong20_NoiDung[0, i] = @"=0";
                }
                else
                {
                    // This applies the same payback rule as the first block, now to the second
                    // block's running total and discounted net rows.
                    rg_dong20_NoiDung[0, i] = "=IFERROR(IF(" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_QuyetToan - 1).ToString() + ">0,0,IF(" + Chung.chuCaiTenCotExcel(cot_Dau + i + 1) + (dong_QuyetToan - 1).ToString() + "<0,0," + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_Thu1 - 2).ToString() + "-" + Chung.chuCaiTenCotExcel(cot_Dau + timeFS_DenCB + timeCB - 1) + (dong_Thu1 - 2).ToString() + "+1+ABS(" + Chung.chuCaiTenCotExcel(cot_Dau + i) + (dong_QuyetToan - 1).ToString() + "/" + Chung.chuCaiTenCotExcel(cot_Dau + i + 1) + (dong_QuyetToan - 2).ToString() + "))),0)";
                }
            }

            rgHoanGiai_d_bang_noiDung.Formula = rgHoanGiai1_d_bang_noiDung;
            rg_dong20.Formula = rg_dong20_NoiDung;

            rg_dong21_noiDung_dongQuyetToan = ws_DongTien.Range[Chung.chuCaiTenCotExcel(cot_Dau - 1) + (dong_QuyetToan + 1).ToString(), Chung.chuCaiTenCotExcel(cot_Dau - 1) + (dong_QuyetToan + 4).ToString()];
            rg_dong21_noiDung_dongQuyetToan_ = new object[4, 1];
            // NPV, IRR and payback here cover the second block's net row, since dong_Thuan1 is now
            // the "Dthuan2" row.
            rg_dong21_noiDung_dongQuyetToan_[0, 0] = "=NPV(" + o_TySuatChietKhau + "," + Chung.chuCaiTenCotExcel(cot_Dau + 1) + dong_Thuan1.ToString() + ":" + Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + dong_Thuan1.ToString() + ")+" + Chung.chuCaiTenCotExcel(cot_Dau) + dong_Thuan1.ToString();
            rg_dong21_noiDung_dongQuyetToan_[1, 0] = "=iferror(IRR(" + Chung.chuCaiTenCotExcel(cot_Dau) + dong_Thuan1.ToString() + ":" + Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + dong_Thuan1.ToString() + "),0)";
            rg_dong21_noiDung_dongQuyetToan_[2, 0] = "=" + Chung.chuCaiTenCotExcel(cot_Dau - 1) + (dong_HoanGiai1 + 1).ToString() + "/" + Chung.chuCaiTenCotExcel(cot_Dau - 1) + (dong_HoanGiai1 + 2).ToString();
            switch (Bien.loaiThoiGian())
            {
                case 1:
                    rg_dong21_noiDung_dongQuyetToan_[3, 0] = "=Max(" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_QuyetToan + 4).ToString() + ":" + Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + (dong_QuyetToan + 4).ToString() + ")";
                    break;
                case 2:
                    rg_dong21_noiDung_dongQuyetToan_[3, 0] = "=Max(" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_QuyetToan + 4).ToString() + ":" + Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + (dong_QuyetToan + 4).ToString() + ")/4";
                    break;
                case 3:
                    rg_dong21_noiDung_dongQuyetToan_[3, 0] = "=Max(" + Chung.chuCaiTenCotExcel(cot_Dau) + (dong_QuyetToan + 4).ToString() + ":" + Chung.chuCaiTenCotExcel(cot_ThoiGian_Cuoi) + (dong_QuyetToan + 4).ToString() + ")/12";
                    break;
            }
            ws_DongTien.Range[Chung.chuCaiTenCotExcel(cot_Dau - 1) + (dong_QuyetToan + 4).ToString()].NumberFormat = "#.#0\" năm\"";
            rg_dong21_noiDung_dongQuyetToan.Formula = rg_dong21_noiDung_dongQuyetToan_;
            // Recalculates once, after both blocks are written; the widths are then fitted from
            // the summary column through the last period column.
            Globals.ThisAddIn.Application.Calculate();
            truyvan.AutoFitCot_Chuan(ws_DongTien, cot_Dau - 1, cot_ThoiGian_Cuoi);

        }
    }
}
