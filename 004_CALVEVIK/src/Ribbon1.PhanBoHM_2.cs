using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
namespace CALVEVIK
{
    public partial class Ribbon1 : RibbonBase
    {
        private void resetPhanBoHM_2()
        {
            try
            {
                // Screen updating is switched off for the rebuild and switched back on in the
                // finally block, even when an exception is thrown.
                truyvan.offScr();

                //lay worksheet
                Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;

                Excel.Worksheet wsThongTin = wb.Sheets[Bien.nameS_thongTin] as Excel.Worksheet;

                Excel.Worksheet wsPhanBoHM = wb.Sheets[Bien.nameS_PhanBoHM_] as Excel.Worksheet;
                Excel.Worksheet wsXD = wb.Sheets[Bien.nameS_XD_] as Excel.Worksheet;
                Excel.Worksheet wsDATDXD = wb.Sheets[Bien.nameS_VonDTXD_] as Excel.Worksheet;
                Excel.Worksheet wsTKTC = wb.Sheets[Bien.nameS_TMDT_] as Excel.Worksheet;

                //xem phan bo hm bao nhieu nam
                int hangD_B, hangC_B, hang_b;
                // Phases are the non-empty cells in column B between the "Gdtxd" and "Gtc" marker
                // rows. Each non-empty cell becomes one year column on the allocation sheet.
                hangD_B = truyvan.timDong_TheoNoiDungCot(wsXD, 1, "Gdtxd") + 1;
                hangC_B = truyvan.timDong_TheoNoiDungCot(wsXD, 1, "Gtc") - 1;
                hang_b = 0;
                for (int i = hangD_B; i <= hangC_B; i++)
                {
                    Excel.Range ccell = wsXD.Range["B" + i];
                    if (ccell.Text != "")
                    {
                        hang_b++;
                    }
                }
                // Keep at least one year column, so the column adjustment and the ranges below
                // never span zero columns.
                if (hang_b == 0)
                    hang_b = 1;

                //xem phan so lieu dang chia bao nhieu cot
                int cCot_B, cCot_C;

                cCot_B = truyvan.timCotTheoNoiDungNameSheet(wsPhanBoHM.Name, 1, "Ctong") + 1;
                cCot_C = truyvan.timCotTheoNoiDungNameSheet(wsPhanBoHM.Name, 1, "Ccuoi") - 1;
                // With several phases but only one data column between the "Ctong" and "Ccuoi"
                // markers, a column is inserted first so there is a range to widen. The marker is
                // then looked up again because the insert shifts it one column right.
                if (hang_b > 1 && cCot_C == cCot_B)
                {
                    wsPhanBoHM.Columns[cCot_C + 1].Insert();
                    cCot_C = truyvan.timCotTheoNoiDungNameSheet(wsPhanBoHM.Name, 1, "Ccuoi") - 1;
                }
                truyvan.themXoaSoLuongCot(wsPhanBoHM, hang_b, cCot_B, cCot_C);
                //tao bang phan bo hm

                //xd dong vondtxd
                int hBD_B;
                hBD_B = truyvan.timDong_TheoNoiDungCot(wsPhanBoHM, 1, "Dhm");

                //tao menuPhanBoHM tren sheetXD
                int hD_B_DATXD, hC_B_DATXD;
                hD_B_DATXD = truyvan.timDong_TheoNoiDungCot(wsDATDXD, 1, "Gpmb1") + 1;
                hC_B_DATXD = truyvan.timDong_TheoNoiDungCot(wsDATDXD, 1, "Gkbs1") - 1;

                int ss = 0;
                // Each non-empty D row between "Gpmb1" and "Gkbs1" fills the next year column with
                // links to its D and E cells. Rows with an empty D are skipped without using up a
                // column.
                for (int i = hD_B_DATXD; i <= hC_B_DATXD; i++)
                {

                    if (wsDATDXD.Range["D" + i].Value != null)
                    {
                        wsPhanBoHM.Cells[hBD_B, cCot_B + ss].Formula = "='" + wsDATDXD.Name + "'!D" + i.ToString();
                        wsPhanBoHM.Cells[hBD_B + 1, cCot_B + ss].Formula = "='" + wsDATDXD.Name + "'!E" + i.ToString();
                        ss++;
                    }

                }
                wsPhanBoHM.Range[Chung.chuCaiTenCotExcel(cCot_B) + (hBD_B - 1).ToString() + ":" + Chung.chuCaiTenCotExcel(cCot_B + hang_b - 1) + (hBD_B + 1).ToString()].Borders.LineStyle = true;

                //tao ptdautu
                int hB_D_XD, hD_C_XD;
                hB_D_XD = truyvan.timDong_TheoNoiDungCot(wsPhanBoHM, 1, "Ghm");
                hD_C_XD = truyvan.timDong_TheoNoiDungCot(wsPhanBoHM, 1, "Gpb");

                int cB_D_PTDT, hB_D_ChuKy1;
                cB_D_PTDT = truyvan.timCotTheoNoiDungNameSheet(wsDATDXD.Name, 1, "Cdau") + 0;
                hB_D_ChuKy1 = truyvan.timDong_TheoNoiDungCot(wsDATDXD, 1, "Gkbs1");

                int cB_D_TK, hB_D_TK;
                cB_D_TK = truyvan.timCotTheoNoiDungNameSheet(wsTKTC.Name, 1, "9");
                hB_D_TK = truyvan.timDong_TheoNoiDungCot(wsTKTC, 1, "Gkbs") + 2;

                Excel.Range ccell1;
                ccell1 = wsPhanBoHM.Range[Chung.chuCaiTenCotExcel(cCot_B - 1) + (hB_D_XD - 1).ToString() + ":" + Chung.chuCaiTenCotExcel(cCot_B) + (hD_C_XD - 1).ToString()];
                // The array rows line up with the sheet rows from hB_D_XD-1 to hD_C_XD-1. Only the
                // first five rows get formulas.
                object[,] aa = new object[hD_C_XD - hB_D_XD + 1, 2];
                //b5:b8
                aa[0, 0] = string.Format("={0}{1}", Chung.chuCaiTenCotExcel(cCot_B - 1), hB_D_XD);//số liệu cũ
                aa[1, 0] = string.Format("=sum({0}{1}:{2}{3})", new object[] {
                Chung.chuCaiTenCotExcel(cCot_B - 1), (hB_D_XD + 1),
                Chung.chuCaiTenCotExcel(cCot_B -1), (hD_C_XD - 1) });//so điều chỉnh
                // Planned total: the sum of row hB_D_XD+1 across all hang_b year columns. For
                // example, with 3 years starting at G, this is G to I.
                aa[2, 0] = string.Format("=sum({0}{1}:{2}{3})", new object[] {
                Chung.chuCaiTenCotExcel(cCot_B ), (hB_D_XD + 1),
                Chung.chuCaiTenCotExcel(cCot_B + hang_b-1), (hB_D_XD + 1) });//so kehoach

                aa[3, 0] = string.Format("='{0}'!{1}{2}", new object[] { wsDATDXD.Name, Chung.chuCaiTenCotExcel(cB_D_PTDT), (hB_D_ChuKy1) });
                aa[4, 0] = string.Format("='{0}'!{1}{2}", new object[] { wsTKTC.Name, Chung.chuCaiTenCotExcel(cB_D_TK), (hB_D_TK) });
                //c5:c8
                aa[0, 1] = string.Format("={0}{1}+{2}{3}", new object[] {
                Chung.chuCaiTenCotExcel(cCot_B) , hB_D_XD,
                Chung.chuCaiTenCotExcel(cCot_B) , hD_C_XD});//so điều chỉnh/
                aa[1, 1] = string.Format("=sum({0}{1}:{2}{3})", new object[] {
                Chung.chuCaiTenCotExcel(cCot_B), (hB_D_XD + 1),
                Chung.chuCaiTenCotExcel(cCot_B), (hD_C_XD - 1) });//số liệu cũ
                // Looks up the year label from row hBD_B in the D:F block of the investment sheet
                // and takes the third column, giving 0 if it is not found.
                aa[2, 1] = string.Format("=IFERROR(VLOOKUP({0}{1},'{2}'!$D${3}:$F${4},3,0),0)", new object[] {
                Chung.chuCaiTenCotExcel(cCot_B), hBD_B , wsDATDXD.Name, hD_B_DATXD , hC_B_DATXD});//so kehoach
                // Spreads the total by the year's share of row hBD_B+4. For example, 300 in the
                // year and 1200 in the total column gives 0.25, so 0.25 times the total. The year
                // column is relative, so it moves when the formula is copied across years. IFERROR
                // returns 0 when the total is zero.
                aa[3, 1] = string.Format("=IFERROR(${0}${1}*", Chung.chuCaiTenCotExcel(cCot_B - 1), hBD_B + 5)
                + string.Format("{0}${1}/${2}${3},0)", new object[] { Chung.chuCaiTenCotExcel(cCot_B),
                (hBD_B + 4),
                Chung.chuCaiTenCotExcel(cCot_B - 1), (hBD_B + 4) });
                aa[4, 1] = string.Format("=IFERROR(${0}${1}*", Chung.chuCaiTenCotExcel(cCot_B - 1), hBD_B + 6)
                + string.Format("{0}${1}/${2}${3},0)", new object[] { Chung.chuCaiTenCotExcel(cCot_B),
                (hBD_B + 4),
                Chung.chuCaiTenCotExcel(cCot_B - 1), (hBD_B + 4) });
                ccell1.Formula = aa;

                //tao bang chudautu

                wsPhanBoHM.Range["F" + (hD_C_XD + 1).ToString()].Formula = string.Format("=sum({0}{1}:", new object[] {
                Chung.chuCaiTenCotExcel(cCot_B),
                hD_C_XD })
                + string.Format("{0}{1})", new object[] { Chung.chuCaiTenCotExcel(cCot_B + hang_b - 1), hD_C_XD });
                wsPhanBoHM.Range["E" + (hD_C_XD + 1).ToString()].Formula = "=IFERROR(HLOOKUP($D" + (hD_C_XD + 1).ToString() + ",$G$" + hBD_B.ToString() + ":$" + Chung.chuCaiTenCotExcel(cCot_B + hang_b - 1) + "$" + (hBD_B + 3).ToString() + ",2,FALSE),0)";
                wsPhanBoHM.Range["F" + (hD_C_XD + 1).ToString()].Formula = "=IFERROR(HLOOKUP($D" + (hD_C_XD + 1).ToString() + ",$G$" + hBD_B.ToString() + ":$" + Chung.chuCaiTenCotExcel(cCot_B + hang_b - 1) + "$" + (hBD_B + 3).ToString() + ",4,FALSE),0)";
                // Amount of a year is its ratio two rows down times the fixed total in the column
                // left of the years.
                wsPhanBoHM.Range["G" + (hD_C_XD + 1).ToString()].Formula = '=' + Chung.chuCaiTenCotExcel(cCot_B)
                    + (hD_C_XD + 3).ToString() + "*$" + Chung.chuCaiTenCotExcel(cCot_B - 1) + (hD_C_XD + 1).ToString();
                wsPhanBoHM.Range["F" + (hD_C_XD + 2).ToString()].Formula = "=IFERROR(sum(G" + (hD_C_XD + 2).ToString() + ":"
                    + Chung.chuCaiTenCotExcel(cCot_B + hang_b - 1) + (hD_C_XD + 2).ToString() + "),0)";
                // Ratio of the year's amount to the total, or 0 if the total is zero.
                wsPhanBoHM.Range["G" + (hD_C_XD + 3).ToString()].Formula = string.Format("=IFERROR({0}{1}/$", Chung.chuCaiTenCotExcel(cCot_B), (hD_C_XD + 2))
                + string.Format("{0}{1},0)", Chung.chuCaiTenCotExcel(cCot_B - 1), (hD_C_XD + 2));
                //xoa
                int hangCuoiCotE;
                hangCuoiCotE = truyvan.TimDongCuoiTenCot(wsPhanBoHM, "E");
                for (int i = 0; i < hang_b; i++)
                {
                    // Clears the second row of every three-row block, but only blocks that start
                    // above the last used row of column E.
                    if ((hD_C_XD + 1 + i * 3 + 1) < hangCuoiCotE)
                    {
                        wsPhanBoHM.Range["G" + (hD_C_XD + 1 + i * 3 + 1).ToString() + ":" + Chung.chuCaiTenCotExcel(cCot_B + hang_b - 1) + (hD_C_XD + 1 + i * 3 + 1).ToString()].ClearContents();
                    }
                }

                Excel.Range nguon;
                // Column G is the template. It is copied over every year column from row hBD_B+2
                // to the last row of E, so the relative references shift per year. The first pass
                // copies G onto itself.
                nguon = wsPhanBoHM.Range["G" + (hBD_B + 2).ToString() + ":G" + hangCuoiCotE.ToString()];
                for (int i = 0; i < hang_b; i++)
                {
                    nguon.Copy(wsPhanBoHM.Range[Chung.chuCaiTenCotExcel(cCot_B + i) + (hBD_B + 2).ToString() + ":" + Chung.chuCaiTenCotExcel(cCot_B + i) + hangCuoiCotE.ToString()]);
                }
                Chung.AutoMoRongCotExcel(wsPhanBoHM, "E", "Z", 8, 78);
                return;

            }
            catch (Exception t)
            {
                // The error is written to the log under a name carrying today's date, and the user
                // is pointed to the log folder.
                Chung.ghiLoi(t, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ support.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                truyvan.onScr(true);
            }

        }

    }
}
