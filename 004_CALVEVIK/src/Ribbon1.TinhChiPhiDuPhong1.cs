/*
 * Builds the contingency sheet from the project cost sheet. First it links the construction items
 * with a value in column B into columns D and E. Then it copies table 1's four header rows to a
 * second table, fills a value column of formulas pulled from the cost sheet, and fills per-year
 * formulas that spread each value by table 1's percentages and apply a price-index growth. Finally
 * it writes the two resulting totals back into the cost sheet. Every result stays a live Excel
 * formula, so later edits to the source sheets recalculate without rerunning this method.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    public partial class Ribbon1
    {
        /// <summary>
        /// Phần chi phí dự phòng:
        /// cột kế bảng 1 thứ tự chung, //cotKeBang 
        /// kế bảng 2 chi phí từng năm    //kb (kế bảng theo năm)
        /// Cột Vlookup 10 hoặc 13
        /// dòng kế bảng (2)                //dongKeBang
        /// dòng hạng mục xây dựng  //demHMXD
        /// </summary>
        private void tinhChiPhiDuPhong1(string cotTMDT_TruocVAT, int cotVlookup, int dongKeBang, int cotDauKeBang, int cotCuoi, int dongKeBang2, int demHMXD, int dongDauHM2, int dongCuoiHM2)
        {
            Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Worksheet swThongtin = wb.Sheets[Bien.nameS_thongTin] as Microsoft.Office.Interop.Excel.Worksheet;
            Microsoft.Office.Interop.Excel.Worksheet swDuPhong = wb.Sheets[Bien.nameS_DuPhong] as Microsoft.Office.Interop.Excel.Worksheet;
            Microsoft.Office.Interop.Excel.Worksheet swXD = wb.Sheets[Bien.nameS_XD] as Microsoft.Office.Interop.Excel.Worksheet;
            Microsoft.Office.Interop.Excel.Worksheet swTMDT = wb.Sheets[Bien.nameS_TMDT] as Microsoft.Office.Interop.Excel.Worksheet;
            Microsoft.Office.Interop.Excel.Worksheet swBaocao = wb.Sheets[Bien.nameS_BaoCao] as Microsoft.Office.Interop.Excel.Worksheet;
            Microsoft.Office.Interop.Excel.Worksheet swChiSoGia = wb.Sheets[Bien.nameS_ChiSoGia] as Microsoft.Office.Interop.Excel.Worksheet;
            // The milestones are passed by ref and filled by cacMocThoiGian; of these only
            // tongThoiGian is used below, as the number of year columns.
            int namLapDuAn = 1, quyLapDuAn = 1, thangLapDuAn = 1, namCB = 1, quyChuanBi = 1, thangChuanBi = 1, timeFS_DenCB = 1, timeCB = 1, timeXD = 1, tongThoiGian = 1;
            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);
            // Rows from the first "Gxd" to the last "Gtb" in column C of the construction sheet
            // bound the item list scanned below.
            int dongDauGxd = truyvan.timDongDauNameSheet(swXD.Name, "C", 2, "Gxd");
            int dongCuoiGtb = truyvan.timDongCuoiNameSheet(swXD.Name, "C", 2, "Gtb");
            //Thêm xoa số lượng hàng có gtxd>0
            truyvan.themXoaSoLuongDong(swDuPhong, demHMXD, dongDauHM2, dongCuoiHM2);
            // count is the next free row offset from dongDauHM2, so qualifying items land in
            // consecutive rows with no gaps for skipped rows.
            int count = 0;
            for (int i = dongDauGxd; i <= dongCuoiGtb; i++)
            {
                if (swXD.get_Range("B" + i).Value != null)// ô  B là số GOV đó
                {
                    // Formulas rather than copied values keep the names in column D and the values
                    // in column E linked to the construction sheet.
                    swDuPhong.Cells[dongDauHM2 + count, 4].Value = "='" + swXD.Name + "'!C" + i;// copy tên hàng mục
                    swDuPhong.Cells[dongDauHM2 + count, 5].Value = "='" + swXD.Name + "'!D" + i;// copy giá trị xây dựng
                    count++;
                }
            }
            // Both ranges are four rows tall over cotDauKeBang..cotCuoi, so the Copy maps table
            // 1's header cell for cell onto table 2's header.
            Microsoft.Office.Interop.Excel.Range rgTieuDeKeBang1 = swDuPhong.Range[Chung.chuCaiTenCotExcel(cotDauKeBang) + dongKeBang.ToString(), Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang + 3).ToString()];
            Microsoft.Office.Interop.Excel.Range rgKeBang2 = swDuPhong.Range[Chung.chuCaiTenCotExcel(cotDauKeBang) + dongKeBang2.ToString(), Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 3).ToString()];
            rgTieuDeKeBang1.Copy(rgKeBang2);
            // The block spans demHMXD+10 rows from dongKeBang2+4, one column left of cotDauKeBang
            // through cotCuoi, matching the two formula arrays written below.
            swDuPhong.Range[Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4).ToString(), Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 4 + demHMXD + 9).ToString()].NumberFormat = "#,##0;(#,##0);\"-\"";//thêm dòng dạy '-', dạy (), dạy dấu .
            Microsoft.Office.Interop.Excel.Range rgCotGTDT = swDuPhong.Range[Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4).ToString(), Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 9).ToString()];    //cột GTDT
            // demHMXD+10 rows in one column. For example, with demHMXD=3 and dongKeBang2=20 it
            // fills rows 24..36.
            object[,] array = new object[1 + demHMXD + 4 + 5, 1];
            int dongGbt = truyvan.timDong_TheoNoiDungCot(swTMDT, 1, "Gbt");
            int dongGxd = truyvan.timDong_TheoNoiDungCot(swTMDT, 1, "Gxd");
            int dongGtb = truyvan.timDong_TheoNoiDungCot(swTMDT, 1, "Gtb");
            int dongGqlda = truyvan.timDong_TheoNoiDungCot(swTMDT, 1, "Gqlda");
            int dongGtv = truyvan.timDong_TheoNoiDungCot(swTMDT, 1, "Gtv");
            int dongGk = truyvan.timDong_TheoNoiDungCot(swTMDT, 1, "Gk");
            int dongGdp = truyvan.timDong_TheoNoiDungCot(swTMDT, 1, "Gdp");
            int dongCsg = truyvan.timDong_TheoNoiDungCot(swChiSoGia, 1, "Csg");
            // Offset 0 takes the Gbt line of the cost sheet in the pre-VAT column.
            array[0, 0] = "='" + swTMDT.Name + "'!" + cotTMDT_TruocVAT + dongGbt;
            for (int i = 1; i <= demHMXD; i++)
            {
                // Each item row looks up its own column D name in two blocks of the cost sheet,
                // the rows between Gxd and Gtb and those between Gtb and Gqlda, and adds the two
                // matches.
                array[i, 0] = string.Format("=VLOOKUP(D{0},{1}!D{2}:K{3},{4},FALSE) + ", (dongKeBang2 + 4 + i), swTMDT.Name, dongGxd + 1, dongGtb - 1, cotVlookup)
                                          + string.Format("VLOOKUP(D{0},{1}!D{2}:K{3},{4},FALSE)", (dongKeBang2 + 4 + i), swTMDT.Name, dongGtb + 1, dongGqlda - 1, cotVlookup);
            }
            array[demHMXD + 1, 0] = "='" + swTMDT.Name + "'!" + cotTMDT_TruocVAT + dongGqlda;
            array[demHMXD + 2, 0] = "='" + swTMDT.Name + "'!" + cotTMDT_TruocVAT + dongGtv;
            // Offset demHMXD+3 totals the cost-sheet rows strictly after Gk up to three rows
            // before Gdp.
            array[demHMXD + 3, 0] = "=sum('" + swTMDT.Name + "'!" + cotTMDT_TruocVAT + (dongGk + 1) + ":" + cotTMDT_TruocVAT + (dongGdp - 3) + ")";
            array[demHMXD + 4, 0] = "='" + swTMDT.Name + "'!" + cotTMDT_TruocVAT + (dongGdp - 2);
            // Offsets +5, +7 and +9 in this column sum their own row across the year columns, so
            // they equal the yearly totals written into array2.
            array[demHMXD + 5, 0] = "=sum(" + Chung.chuCaiTenCotExcel(cotDauKeBang) + (dongKeBang2 + 4 + demHMXD + 5) + ":" + Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 4 + demHMXD + 5) + ")";
            // Offset +6 holds the rate taken from column E of the row just below Gdp. Offset +8
            // gets no entry here.
            array[demHMXD + 6, 0] = "='" + swTMDT.Name + "'!E" + (dongGdp + 1);
            array[demHMXD + 7, 0] = "=sum(" + Chung.chuCaiTenCotExcel(cotDauKeBang) + (dongKeBang2 + 4 + demHMXD + 7) + ":" + Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 4 + demHMXD + 7) + ")";
            array[demHMXD + 9, 0] = "=sum(" + Chung.chuCaiTenCotExcel(cotDauKeBang) + (dongKeBang2 + 4 + demHMXD + 9) + ":" + Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 4 + demHMXD + 9) + ")";
            rgCotGTDT.Formula = array;
            // Same row span as the value column, but covering the year columns
            // cotDauKeBang..cotCuoi.
            Microsoft.Office.Interop.Excel.Range rgDuLieuKeBang2 = swDuPhong.Range[Chung.chuCaiTenCotExcel(cotDauKeBang) + (dongKeBang2 + 4), Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 4 + demHMXD + 9)];
            // The width comes from tongThoiGian. If it is smaller than the span cotDauKeBang..cotCuoi,
            // Excel fills the extra columns with #N/A.
            object[,] array2 = new object[1 + demHMXD + 4 + 5, tongThoiGian];
            for (int j = 0; j < tongThoiGian; j++)
            {
                // In each year column j, a row's value from the value column is multiplied by the
                // table 1 cell in the same column at the same offset from dongKeBang+4. Table 1's
                // rows must therefore line up with table 2's.
                array2[0, j] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4) + "*" + Chung.chuCaiTenCotExcel(cotDauKeBang + j) + (dongKeBang + 4);
                for (int i = 1; i <= demHMXD; i++)
                {
                    array2[i, j] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + i) + "*" + Chung.chuCaiTenCotExcel(cotDauKeBang + j) + (dongKeBang + 4 + i);
                }
                array2[demHMXD + 1, j] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 1) + "*" + Chung.chuCaiTenCotExcel(cotDauKeBang + j) + (dongKeBang + 4 + demHMXD + 1);
                array2[demHMXD + 2, j] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 2) + "*" + Chung.chuCaiTenCotExcel(cotDauKeBang + j) + (dongKeBang + 4 + demHMXD + 2);
                array2[demHMXD + 3, j] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 3) + "*" + Chung.chuCaiTenCotExcel(cotDauKeBang + j) + (dongKeBang + 4 + demHMXD + 3);
                array2[demHMXD + 4, j] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 4) + "*" + Chung.chuCaiTenCotExcel(cotDauKeBang + j) + (dongKeBang + 4 + demHMXD + 4);
                // Offset +5 is the year's subtotal of offsets 0..demHMXD+4.
                array2[demHMXD + 5, j] = "=sum(" + Chung.chuCaiTenCotExcel(cotDauKeBang + j) + (dongKeBang2 + 4) + ":" + Chung.chuCaiTenCotExcel(cotDauKeBang + j) + (dongKeBang2 + 4 + demHMXD + 4) + ")";
                // Every year column points at the single rate cell at offset +6 of the value
                // column.
                array2[demHMXD + 6, j] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 5 + 1);
                // Offset +7 multiplies the year's subtotal by that year's rate.
                array2[demHMXD + 7, j] = "=" + Chung.chuCaiTenCotExcel(cotDauKeBang + j) + (dongKeBang2 + 4 + demHMXD + 5) + "*" + Chung.chuCaiTenCotExcel(cotDauKeBang + j) + (dongKeBang2 + 4 + demHMXD + 5 + 1);
                // Offset +8 is the index growth, (sum of two Csg cells in column I) raised to the
                // gap between this column's header in row dongKeBang2+3 and the first column's,
                // minus 1. For the first column the exponent is 0, so the result is 0.
                array2[demHMXD + 8, j] = string.Format("=('{0}'!I{1}+'{2}'!I{3})^(", swChiSoGia.Name, dongCsg, swChiSoGia.Name, dongCsg + 1) + Chung.chuCaiTenCotExcel(cotDauKeBang + j) + (dongKeBang2 + 3) + "-" + Chung.chuCaiTenCotExcel(cotDauKeBang) + (dongKeBang2 + 3) + ")-1";
                // Offset +9 applies that growth to the subtotal plus the rate amount of the same
                // year.
                array2[demHMXD + 9, j] = "=(" + Chung.chuCaiTenCotExcel(cotDauKeBang + j) + (dongKeBang2 + 4 + demHMXD + 5) + "+" + Chung.chuCaiTenCotExcel(cotDauKeBang + j) + (dongKeBang2 + 4 + demHMXD + 7) + ")*" + Chung.chuCaiTenCotExcel(cotDauKeBang + j) + (dongKeBang2 + 4 + demHMXD + 5 + 3);
            }
            rgDuLieuKeBang2.Formula = array2;
            // The rate row (+6) and the index row (+8) get two decimals instead of the
            // whole-number format set earlier.
            swDuPhong.Range[Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 4 + 2), Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 4 + demHMXD + 4 + 2)].NumberFormat = "#,##0.00;(#,##0.00);\"-\"";//thêm dòng dạy '-', dạy (), dạy dấu .
            swDuPhong.Range[Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 4 + 4), Chung.chuCaiTenCotExcel(cotCuoi) + (dongKeBang2 + 4 + demHMXD + 4 + 4)].NumberFormat = "#,##0.00;(#,##0.00);\"-\"";//thêm dòng dạy '-', dạy (), dạy dấu 
            // The cost sheet row below Gdp reads the value-column total of the rate row (+7).
            swTMDT.Range[cotTMDT_TruocVAT + (dongGdp + 1), Type.Missing].Formula = "='" + swDuPhong.Name + "'!" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 4 + 3);
            // The next cost sheet row reads the value-column total of the growth row (+9).
            swTMDT.Range[cotTMDT_TruocVAT + (dongGdp + 2), Type.Missing].Formula = "='" + swDuPhong.Name + "'!" + Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongKeBang2 + 4 + demHMXD + 4 + 5);
        }
    }
}
