/*
 * Rebuilds the per-item allocation table on the allocation sheet so that it has one column per
 * item found on the construction sheet. It then links item names and units from the
 * investment-capital sheet, writes the share formulas that split each cost across items, and
 * copies the template column across. Screen updating is switched off first and switched back on in
 * finally, so it is restored on both the normal and the error path. Every row and column is found
 * by searching for marker text such as "Gxd", "Ctong" or "Qlda1" rather than by fixed addresses,
 * so those markers must exist on the sheets.
 */
using System;
using System.Windows.Forms;

using Microsoft.Office.Tools.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace CALVEVIK
{
    public partial class Ribbon1
    {
        private void resetPhanBoHM_1()
        {
            try
            {
                truyvan.offScr();
                Excel.Workbook wbActive = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet wsThongTin = wbActive.Sheets[Bien.nameS_thongTin];
                Excel.Worksheet wsPhanBoHM = wbActive.Sheets[Bien.nameS_PhanBoHM];
                Excel.Worksheet wsXD = wbActive.Sheets[Bien.nameS_XD];
                Excel.Worksheet wsVonDTXD = wbActive.Sheets[Bien.nameS_VonDTXD];
                Excel.Worksheet wsTMDT = wbActive.Sheets[Bien.nameS_TMDT];
                // tinh soLuongHM
                int startDongHM = truyvan.timDongDauNameSheet(Bien.nameS_XD, "C", 2, "Gxd");
                int endDongHM = truyvan.timDongCuoiNameSheet(Bien.nameS_XD, "C", 2, "Gtb");
                int soLuongHM = 0;
                // Counts rows between the "Gxd" and "Gtb" markers whose column B shows any text;
                // each such row is one item.
                for (int i = startDongHM; i <= endDongHM; i++)
                {
                    if (wsXD.Range["B" + i.ToString()].Text != "")
                    {
                        soLuongHM++;
                    }
                }
                // Forces at least one item column, so ranges ending at startCot + soLuongHM - 1
                // never end left of startCot.
                if (soLuongHM == 0) soLuongHM = 1;
                // Chỉnh sửa lại bảng phân bổ
                int startCot = truyvan.timCotTheoNoiDungNameSheet(Bien.nameS_PhanBoHM, 1, "Ctong") + 1;
                int endCot = truyvan.timCotTheoNoiDungNameSheet(Bien.nameS_PhanBoHM, 1, "Ccuoi") - 1;
                // Allocation columns lie strictly between the "Ctong" and "Ccuoi" markers. When
                // more than one item is needed and exactly one column exists, a column is inserted
                // after it before themXoaSoLuongCot is called with the needed count.
                if (soLuongHM > 1)
                {
                    if (endCot == startCot)
                    {
                        wsPhanBoHM.Columns[endCot + 1].Insert();
                    }
                }
                // Re-read because an insert shifts the "Ccuoi" marker one column right, which
                // would leave endCot stale.
                endCot = truyvan.timCotTheoNoiDungNameSheet(Bien.nameS_PhanBoHM, 1, "Ccuoi") - 1;
                truyvan.themXoaSoLuongCot(wsPhanBoHM, soLuongHM, startCot, endCot);

                // Vùng nhập liệu phân bổ
                int dongNhapLieu = truyvan.timDong_TheoNoiDungCot(wsPhanBoHM, 1, "Dhm"); // nhập liệu hằng số ban đầu
                int startDongHMn = truyvan.timDong_TheoNoiDungCot(wsVonDTXD, 1, "Gpmb1") + 1; // vùng vốn đầu tư xây dựng
                int endDongHMn = truyvan.timDong_TheoNoiDungCot(wsVonDTXD, 1, "Qlda1") - 1;

                int soHangMucDaNhap = 0;
                // Item rows on the capital sheet lie strictly between the "Gpmb1" and "Qlda1"
                // markers. Only rows with a value in D are linked, and soHangMucDaNhap advances
                // only then, so linked names fill adjacent columns with no gaps.
                for (int i = startDongHMn; i <= endDongHMn; i++) // làm bảng dán link
                {
                    if (wsVonDTXD.Range["D" + i.ToString()].Value != null)
                    {
                        // Name goes in row dongNhapLieu and unit in the row below; later VLOOKUP
                        // and HLOOKUP formulas look items up by this name row.
                        wsPhanBoHM.Cells[dongNhapLieu, startCot + soHangMucDaNhap].Formula = "='" // Link tên
                        + wsVonDTXD.Name + "'!D" + i.ToString();
                        wsPhanBoHM.Cells[dongNhapLieu + 1, startCot + soHangMucDaNhap].Formula = "='" // Link đơn vị
                        + wsVonDTXD.Name + "'!E" + i.ToString();
                        soHangMucDaNhap++;
                    }
                }

                // Kẻ bảng Vùng nhập liệu phân bổ
                wsPhanBoHM.Range[Chung.chuCaiTenCotExcel(startCot) + (dongNhapLieu - 1).ToString()
                , Chung.chuCaiTenCotExcel(startCot + soLuongHM - 1) + (dongNhapLieu + 1).ToString()].Borders.LineStyle = true;
                // TInh toán
                int dongTinhToan = truyvan.timDong_TheoNoiDungCot(wsPhanBoHM, 1, "Ghm");
                int dongChPhi = truyvan.timDong_TheoNoiDungCot(wsPhanBoHM, 1, "Gpb");
                int cotTongVDTXD = truyvan.timCotTheoNoiDungNameSheet(wsVonDTXD.Name, 1, "Cdau");
                int startDongChPhi = truyvan.timDong_TheoNoiDungCot(wsVonDTXD, 1, "Qlda1"); // nhập liệu chi phí ban đầu
                int cotTMDT = truyvan.timCotTheoNoiDungNameSheet(wsTMDT.Name, 1, "9");
                int dongTMDT = truyvan.timDong_TheoNoiDungCot(wsTMDT, 1, "Gdp") - 1;

                // Two-column block: the total column startCot-1 and the first item column
                // startCot, from row dongTinhToan-1 down to dongChPhi-1. Its height equals the
                // array's row count, so the array maps cell for cell.
                Excel.Range r = wsPhanBoHM.Range[Chung.chuCaiTenCotExcel(startCot - 1) + (dongTinhToan - 1).ToString()
                , Chung.chuCaiTenCotExcel(startCot) + (dongChPhi - 1).ToString()];

                // Only array rows 0 to 6 are filled, so the block must be at least seven rows tall
                // (dongChPhi - dongTinhToan >= 6), or an index error reaches the catch.
                object[,] arr = new object[1 + dongChPhi - dongTinhToan, 2];
                arr[0, 0] = string.Format("={0}{1}", Chung.chuCaiTenCotExcel(startCot - 1), dongTinhToan);
                // cộng trong Bảng 1
                arr[1, 0] = string.Format("=sum({0}{1}:{2}{3})", Chung.chuCaiTenCotExcel(startCot - 1), dongTinhToan + 1
                , Chung.chuCaiTenCotExcel(startCot - 1), (dongChPhi - 1));
                // cộng trong Bảng 2
                arr[2, 0] = string.Format("=sum({0}{1}:{2}{3})", Chung.chuCaiTenCotExcel(startCot), dongTinhToan + 1
                , Chung.chuCaiTenCotExcel(startCot + soLuongHM - 1), dongTinhToan + 1);
                // nối từ sheet Vốn đầu tư XD
                arr[3, 0] = string.Format("='{0}'!{1}{2}", wsVonDTXD.Name, Chung.chuCaiTenCotExcel(cotTongVDTXD), startDongChPhi);
                // Rows 3 to 5 link three consecutive cost rows starting at the "Qlda1" row, read
                // from the "Cdau" column of the capital sheet.
                arr[4, 0] = string.Format("='{0}'!{1}{2}", wsVonDTXD.Name, Chung.chuCaiTenCotExcel(cotTongVDTXD), startDongChPhi + 1);
                arr[5, 0] = string.Format("='{0}'!{1}{2}", wsVonDTXD.Name, Chung.chuCaiTenCotExcel(cotTongVDTXD), startDongChPhi + 2);
                // nối từ sheet Tổng mức đầu tư XD
                arr[6, 0] = string.Format("='{0}'!{1}{2}", wsTMDT.Name, Chung.chuCaiTenCotExcel(cotTMDT), dongTMDT);
                // clm1
                arr[0, 1] = string.Format("={0}{1}+{2}{3}", Chung.chuCaiTenCotExcel(startCot), dongTinhToan, Chung.chuCaiTenCotExcel(startCot), dongChPhi);
                // Column labels have no $ on the item column, so when this column is later copied
                // sideways, every reference to startCot shifts to the target item column.
                arr[1, 1] = string.Format("=sum({0}{1}:{2}{3})", Chung.chuCaiTenCotExcel(startCot), dongTinhToan + 1
                , Chung.chuCaiTenCotExcel(startCot), (dongChPhi - 1));
                //clm2
                arr[2, 1] = string.Format("=IFERROR(VLOOKUP({0}{1},'{2}'!$D${3}:$F${4},3,0),0)", Chung.chuCaiTenCotExcel(startCot), dongNhapLieu, wsVonDTXD.Name
                , startDongHMn, endDongHMn); 
                // Splits each cost by the item's share: the total-column cost in row
                // dongNhapLieu+5 times the item value in row dongNhapLieu+4, divided by the total
                // value in that row. These offsets come from dongNhapLieu while the cells sit
                // relative to dongTinhToan; they line up when dongTinhToan is dongNhapLieu+3. For
                // example, with dongNhapLieu = 10 and dongTinhToan = 13, arr[2,1] lands on row 14
                // and arr[3,1] on row 15, and that formula uses rows 15 and 14.
                arr[3, 1] = string.Format("=IFERROR(${0}${1}*", Chung.chuCaiTenCotExcel(startCot - 1), dongNhapLieu + 5) + 
                    string.Format("{0}${1}/${2}${3},0)", Chung.chuCaiTenCotExcel(startCot), dongNhapLieu + 4
                    , Chung.chuCaiTenCotExcel(startCot - 1), dongNhapLieu + 4);
                arr[4, 1] = string.Format("=IFERROR(${0}${1}*", Chung.chuCaiTenCotExcel(startCot - 1), dongNhapLieu + 6) +
                    string.Format("{0}${1}/${2}${3},0)", Chung.chuCaiTenCotExcel(startCot), dongNhapLieu + 4
                    , Chung.chuCaiTenCotExcel(startCot - 1), dongNhapLieu + 4);
                arr[5, 1] = string.Format("=IFERROR(${0}${1}*", Chung.chuCaiTenCotExcel(startCot - 1), dongNhapLieu + 7) +
                    string.Format("{0}${1}/${2}${3},0)", Chung.chuCaiTenCotExcel(startCot), dongNhapLieu + 4
                    , Chung.chuCaiTenCotExcel(startCot - 1), dongNhapLieu + 4);
                arr[6, 1] = string.Format("=IFERROR(${0}${1}*", Chung.chuCaiTenCotExcel(startCot - 1), dongNhapLieu + 8) +
                    string.Format("{0}${1}/${2}${3},0)", Chung.chuCaiTenCotExcel(startCot), dongNhapLieu + 4
                    , Chung.chuCaiTenCotExcel(startCot - 1), dongNhapLieu + 4);
                // A single write of the whole 2-D array sets all block formulas in one call
                // instead of one call per cell.
                r.Formula = arr;

                wsPhanBoHM.Range[ // tong cot total
                    "F" + (dongChPhi + 1).ToString()].Formula = 
                    string.Format("=sum({0}{1}:", Chung.chuCaiTenCotExcel(startCot), dongChPhi) +
                    string.Format("{0}{1})", Chung.chuCaiTenCotExcel(startCot + soLuongHM - 1), dongChPhi);
                // Looks up the name in column D within the four-row table starting at the name row
                // of column G; index 2 returns the unit row and 0 is shown when the name is
                // missing.
                wsPhanBoHM.Range[ // link cot hw
                    "E" + (dongChPhi + 1).ToString()].Formula = 
                    "=IFERROR(HLOOKUP($D" + (dongChPhi + 1).ToString()
                    + ",$G$" + dongNhapLieu.ToString() + ":$"
                    + Chung.chuCaiTenCotExcel(startCot + soLuongHM - 1) + "$" + (dongNhapLieu + 3).ToString() + ",2,FALSE),0)";
                // Index 4 returns row dongNhapLieu+3 of the same table.
                wsPhanBoHM.Range[ // link cot hw
                    "F" + (dongChPhi + 1).ToString()].Formula =
                    "=IFERROR(HLOOKUP($D" + (dongChPhi + 1).ToString()
                    + ",$G$" + dongNhapLieu.ToString() + ":$"
                    + Chung.chuCaiTenCotExcel(startCot + soLuongHM - 1) + "$" + (dongNhapLieu + 3).ToString() + ",4,FALSE),0)";
                // Item amount is the ratio two rows below times the row's total in the total
                // column, which is held by $.
                wsPhanBoHM.Range[ // link cot tong khDT total
                    "G" + (dongChPhi + 1).ToString()].Formula =
                    "=" + Chung.chuCaiTenCotExcel(startCot) + (dongChPhi + 3).ToString() +
                    "*$" + Chung.chuCaiTenCotExcel(startCot - 1) + (dongChPhi + 1).ToString();
                wsPhanBoHM.Range[ // link cot tong khDT total
                    "F" + (dongChPhi + 2).ToString()].Formula =
                    "=IFERROR(sum(G" + (dongChPhi + 2).ToString()
                    + ":" + Chung.chuCaiTenCotExcel(startCot + soLuongHM - 1) + (dongChPhi + 2).ToString()
                    +"),0)";
                // Ratio is this row's item amount over the total-column amount, giving 0 on
                // division by zero.
                wsPhanBoHM.Range[ // link tỷ lệ khDT so với giá trị của hạng mục trong GXD
                    "G" + (dongChPhi + 3).ToString()].Formula =
                    string.Format("=IFERROR({0}{1}/$", Chung.chuCaiTenCotExcel(startCot), dongChPhi + 2) +
                    string.Format("{0}{1},0)", Chung.chuCaiTenCotExcel(startCot - 1), dongChPhi + 2);

                // The last used row of column E bounds both the clearing loop and the copied
                // template.
                int endDongCot = truyvan.TimDongCuoiTenCot(wsPhanBoHM, "E");
                for (int i = 0; i < soLuongHM; i++)
                {
                    // Clears every third row starting at dongChPhi+2, one per item, but only above
                    // endDongCot. With dongChPhi = 20 and three items, rows 22, 25 and 28 are
                    // cleared from G to the last item column.
                    if (dongChPhi + 1 + i * 3 + 1 < endDongCot)
                    {
                        wsPhanBoHM.Range["G" + (dongChPhi + 1 + i * 3 + 1).ToString()
                        , Chung.chuCaiTenCotExcel(startCot + soLuongHM - 1) + (dongChPhi + 1 + i * 3 + 1).ToString()].ClearContents();
                    }
                }
                // phan copy
                Excel.Range copyRng = wsPhanBoHM.Range["G" + (dongNhapLieu + 2).ToString() + ":G" + endDongCot.ToString()];
                // Copies column G from the row after the unit row down to endDongCot into each
                // item column, so relative references are rewritten per column.
                for (int i = 0; i < soLuongHM; i++)
                {
                    copyRng.Copy(wsPhanBoHM.Range[
                        Chung.chuCaiTenCotExcel(startCot + i) + (dongNhapLieu + 2).ToString()
                        , Chung.chuCaiTenCotExcel(startCot + i) + endDongCot.ToString()]);
                }
                Chung.AutoMoRongCotExcel(wsPhanBoHM, "E", "Z", 8, 78);
            }
            catch (Exception ex)
            {
                // Logs the exception tagged with today's date, then tells the user which folder
                // holds the error log.
                Chung.ghiLoi(ex, "CALVEVIK" + System.DateTime.Today.ToShortDateString());
                System.Windows.Forms.MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ support.example và gửi file error_log.txt trong thư mục "
                                    + Bien.error_logPath,
                                    "Lỗi",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Stop);
            }
            finally
            {
                // Restores screen updating turned off by offScr at the start.
                truyvan.onScr(true);
            }
        }
    }
}
