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
                Excel.Worksheet wsVonDTXD = wb.Sheets[Bien.nameS_VonDTXD_] as Excel.Worksheet;
                Excel.Worksheet wsTMDT = wb.Sheets[Bien.nameS_TMDT_] as Excel.Worksheet;

                //xem phan bo hm bao nhieu nam
                int startDongHM, endDongHM, soLuongHM;
                // Items are the non-empty cells in column B between the "Gdtxd" and "Gtc" marker
                // rows. Each non-empty cell becomes one item column on the allocation sheet.
                startDongHM = truyvan.timDong_TheoNoiDungCot(wsXD, 1, "Gdtxd") + 1;
                endDongHM = truyvan.timDong_TheoNoiDungCot(wsXD, 1, "Gtc") - 1;
                soLuongHM = 0;
                for (int i = startDongHM; i <= endDongHM; i++)
                {
                    Excel.Range ccell = wsXD.Range["B" + i];
                    if (ccell.Text != "")
                    {
                        soLuongHM++;
                    }
                }
                // Keep at least one item column, so the column adjustment and the ranges below
                // never span zero columns.
                if (soLuongHM == 0)
                    soLuongHM = 1;

                //xem phan so lieu dang chia bao nhieu cot
                int startCot, endCot;

                startCot = truyvan.timCotTheoNoiDungNameSheet(wsPhanBoHM.Name, 1, "Ctong") + 1;
                endCot = truyvan.timCotTheoNoiDungNameSheet(wsPhanBoHM.Name, 1, "Ccuoi") - 1;
                // With several items but only one data column between the "Ctong" and "Ccuoi"
                // markers, a column is inserted first so there is a range to widen. The marker is
                // then looked up again because the insert shifts it one column right.
                if (soLuongHM > 1 && endCot == startCot)
                {
                    wsPhanBoHM.Columns[endCot + 1].Insert();
                    endCot = truyvan.timCotTheoNoiDungNameSheet(wsPhanBoHM.Name, 1, "Ccuoi") - 1;
                }
                truyvan.themXoaSoLuongCot(wsPhanBoHM, soLuongHM, startCot, endCot);
                //tao bang phan bo hm

                //xd dong vondtxd
                int dongNhapLieu;
                dongNhapLieu = truyvan.timDong_TheoNoiDungCot(wsPhanBoHM, 1, "Dhm");

                //tao menuPhanBoHM tren sheetXD
                int startDongHMn, endDongHMn;
                startDongHMn = truyvan.timDong_TheoNoiDungCot(wsVonDTXD, 1, "Gpmb1") + 1;
                endDongHMn = truyvan.timDong_TheoNoiDungCot(wsVonDTXD, 1, "Gkbs1") - 1;

                int soHangMucDaNhap = 0;
                // Each non-empty D row between "Gpmb1" and "Gkbs1" fills the next item column with
                // links to its D and E cells. Rows with an empty D are skipped without using up a
                // column.
                for (int i = startDongHMn; i <= endDongHMn; i++)
                {

                    if (wsVonDTXD.Range["D" + i].Value != null)
                    {
                        wsPhanBoHM.Cells[dongNhapLieu, startCot + soHangMucDaNhap].Formula = "='" + wsVonDTXD.Name + "'!D" + i.ToString();
                        wsPhanBoHM.Cells[dongNhapLieu + 1, startCot + soHangMucDaNhap].Formula = "='" + wsVonDTXD.Name + "'!E" + i.ToString();
                        soHangMucDaNhap++;
                    }

                }
                wsPhanBoHM.Range[Chung.chuCaiTenCotExcel(startCot) + (dongNhapLieu - 1).ToString() + ":" + Chung.chuCaiTenCotExcel(startCot + soLuongHM - 1) + (dongNhapLieu + 1).ToString()].Borders.LineStyle = true;

                //tao ptdautu
                int dongTinhToan, dongChPhi;
                dongTinhToan = truyvan.timDong_TheoNoiDungCot(wsPhanBoHM, 1, "Ghm");
                dongChPhi = truyvan.timDong_TheoNoiDungCot(wsPhanBoHM, 1, "Gpb");

                int cotTongVDTXD, startDongChPhi;
                cotTongVDTXD = truyvan.timCotTheoNoiDungNameSheet(wsVonDTXD.Name, 1, "Cdau") + 0;
                startDongChPhi = truyvan.timDong_TheoNoiDungCot(wsVonDTXD, 1, "Gkbs1");

                int cotTMDT, dongTMDT;
                cotTMDT = truyvan.timCotTheoNoiDungNameSheet(wsTMDT.Name, 1, "9");
                dongTMDT = truyvan.timDong_TheoNoiDungCot(wsTMDT, 1, "Gkbs") + 2;

                Excel.Range r;
                r = wsPhanBoHM.Range[Chung.chuCaiTenCotExcel(startCot - 1) + (dongTinhToan - 1).ToString() + ":" + Chung.chuCaiTenCotExcel(startCot) + (dongChPhi - 1).ToString()];
                // The array rows line up with the sheet rows from dongTinhToan-1 to dongChPhi-1. Only the
                // first five rows get formulas.
                object[,] arr = new object[dongChPhi - dongTinhToan + 1, 2];
                //b5:b8
                arr[0, 0] = string.Format("={0}{1}", Chung.chuCaiTenCotExcel(startCot - 1), dongTinhToan);//số liệu cũ
                arr[1, 0] = string.Format("=sum({0}{1}:{2}{3})", new object[] {
                Chung.chuCaiTenCotExcel(startCot - 1), (dongTinhToan + 1),
                Chung.chuCaiTenCotExcel(startCot -1), (dongChPhi - 1) });//so điều chỉnh
                // Planned total: the sum of row dongTinhToan+1 across all soLuongHM item columns. For
                // example, with 3 items starting at G, this is G to I.
                arr[2, 0] = string.Format("=sum({0}{1}:{2}{3})", new object[] {
                Chung.chuCaiTenCotExcel(startCot ), (dongTinhToan + 1),
                Chung.chuCaiTenCotExcel(startCot + soLuongHM-1), (dongTinhToan + 1) });//so kehoach

                arr[3, 0] = string.Format("='{0}'!{1}{2}", new object[] { wsVonDTXD.Name, Chung.chuCaiTenCotExcel(cotTongVDTXD), (startDongChPhi) });
                arr[4, 0] = string.Format("='{0}'!{1}{2}", new object[] { wsTMDT.Name, Chung.chuCaiTenCotExcel(cotTMDT), (dongTMDT) });
                //c5:c8
                arr[0, 1] = string.Format("={0}{1}+{2}{3}", new object[] {
                Chung.chuCaiTenCotExcel(startCot) , dongTinhToan,
                Chung.chuCaiTenCotExcel(startCot) , dongChPhi});//so điều chỉnh/
                arr[1, 1] = string.Format("=sum({0}{1}:{2}{3})", new object[] {
                Chung.chuCaiTenCotExcel(startCot), (dongTinhToan + 1),
                Chung.chuCaiTenCotExcel(startCot), (dongChPhi - 1) });//số liệu cũ
                // Looks up the item name from row dongNhapLieu in the D:F block of the investment sheet
                // and takes the third column, giving 0 if it is not found.
                arr[2, 1] = string.Format("=IFERROR(VLOOKUP({0}{1},'{2}'!$D${3}:$F${4},3,0),0)", new object[] {
                Chung.chuCaiTenCotExcel(startCot), dongNhapLieu , wsVonDTXD.Name, startDongHMn , endDongHMn});//so kehoach
                // Spreads the total by the item's share of row dongNhapLieu+4. For example, 300 in the
                // item and 1200 in the total column gives 0.25, so 0.25 times the total. The item
                // column is relative, so it moves when the formula is copied across items. IFERROR
                // returns 0 when the total is zero.
                arr[3, 1] = string.Format("=IFERROR(${0}${1}*", Chung.chuCaiTenCotExcel(startCot - 1), dongNhapLieu + 5)
                + string.Format("{0}${1}/${2}${3},0)", new object[] { Chung.chuCaiTenCotExcel(startCot),
                (dongNhapLieu + 4),
                Chung.chuCaiTenCotExcel(startCot - 1), (dongNhapLieu + 4) });
                arr[4, 1] = string.Format("=IFERROR(${0}${1}*", Chung.chuCaiTenCotExcel(startCot - 1), dongNhapLieu + 6)
                + string.Format("{0}${1}/${2}${3},0)", new object[] { Chung.chuCaiTenCotExcel(startCot),
                (dongNhapLieu + 4),
                Chung.chuCaiTenCotExcel(startCot - 1), (dongNhapLieu + 4) });
                r.Formula = arr;

                //tao bang chudautu

                wsPhanBoHM.Range["F" + (dongChPhi + 1).ToString()].Formula = string.Format("=sum({0}{1}:", new object[] {
                Chung.chuCaiTenCotExcel(startCot),
                dongChPhi })
                + string.Format("{0}{1})", new object[] { Chung.chuCaiTenCotExcel(startCot + soLuongHM - 1), dongChPhi });
                wsPhanBoHM.Range["E" + (dongChPhi + 1).ToString()].Formula = "=IFERROR(HLOOKUP($D" + (dongChPhi + 1).ToString() + ",$G$" + dongNhapLieu.ToString() + ":$" + Chung.chuCaiTenCotExcel(startCot + soLuongHM - 1) + "$" + (dongNhapLieu + 3).ToString() + ",2,FALSE),0)";
                wsPhanBoHM.Range["F" + (dongChPhi + 1).ToString()].Formula = "=IFERROR(HLOOKUP($D" + (dongChPhi + 1).ToString() + ",$G$" + dongNhapLieu.ToString() + ":$" + Chung.chuCaiTenCotExcel(startCot + soLuongHM - 1) + "$" + (dongNhapLieu + 3).ToString() + ",4,FALSE),0)";
                // Amount of an item is its ratio two rows down times the fixed total in the column
                // left of the items.
                wsPhanBoHM.Range["G" + (dongChPhi + 1).ToString()].Formula = '=' + Chung.chuCaiTenCotExcel(startCot)
                    + (dongChPhi + 3).ToString() + "*$" + Chung.chuCaiTenCotExcel(startCot - 1) + (dongChPhi + 1).ToString();
                wsPhanBoHM.Range["F" + (dongChPhi + 2).ToString()].Formula = "=IFERROR(sum(G" + (dongChPhi + 2).ToString() + ":"
                    + Chung.chuCaiTenCotExcel(startCot + soLuongHM - 1) + (dongChPhi + 2).ToString() + "),0)";
                // Ratio of the item's amount to the total, or 0 if the total is zero.
                wsPhanBoHM.Range["G" + (dongChPhi + 3).ToString()].Formula = string.Format("=IFERROR({0}{1}/$", Chung.chuCaiTenCotExcel(startCot), (dongChPhi + 2))
                + string.Format("{0}{1},0)", Chung.chuCaiTenCotExcel(startCot - 1), (dongChPhi + 2));
                //xoa
                int hangCuoiCotE;
                hangCuoiCotE = truyvan.TimDongCuoiTenCot(wsPhanBoHM, "E");
                for (int i = 0; i < soLuongHM; i++)
                {
                    // Clears the second row of every three-row block, but only blocks that start
                    // above the last used row of column E.
                    if ((dongChPhi + 1 + i * 3 + 1) < hangCuoiCotE)
                    {
                        wsPhanBoHM.Range["G" + (dongChPhi + 1 + i * 3 + 1).ToString() + ":" + Chung.chuCaiTenCotExcel(startCot + soLuongHM - 1) + (dongChPhi + 1 + i * 3 + 1).ToString()].ClearContents();
                    }
                }

                Excel.Range nguon;
                // Column G is the template. It is copied over every item column from row dongNhapLieu+2
                // to the last row of E, so the relative references shift per item. The first pass
                // copies G onto itself.
                nguon = wsPhanBoHM.Range["G" + (dongNhapLieu + 2).ToString() + ":G" + hangCuoiCotE.ToString()];
                for (int i = 0; i < soLuongHM; i++)
                {
                    nguon.Copy(wsPhanBoHM.Range[Chung.chuCaiTenCotExcel(startCot + i) + (dongNhapLieu + 2).ToString() + ":" + Chung.chuCaiTenCotExcel(startCot + i) + hangCuoiCotE.ToString()]);
                }
                Chung.AutoMoRongCotExcel(wsPhanBoHM, "E", "Z", 8, 78);
                return;

            }
            catch (Exception ex)
            {
                // The error is written to the log under a name carrying today's date, and the user
                // is pointed to the log folder.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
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
