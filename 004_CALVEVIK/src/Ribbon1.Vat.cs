/*
 * Rebuilds the VAT table on the given sheet as Excel formulas, with one totals column followed by
 * one column per project year. It reads the number of years from truyvan.cacMocThoiGian, resizes
 * and re-headers the year columns, then finds the blocks by marker text in column 1. Each block is
 * filled in an object array and written with one Formula assignment. The output block links to
 * revenue sheets, the input block to investment and cost sheets, and the settlement block nets the
 * two with a running carried balance across years.
 */
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using System;


namespace CALVEVIK
{
    public partial class Ribbon1
    {
        // Hàm reset bảng thuế VAT
        private void resetVat(Worksheet ws)
        {
            Microsoft.Office.Interop.Excel.Workbook WorkB = Globals.ThisAddIn.Application.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Worksheet thongTin = WorkB.Sheets[Bien.nameS_thongTin];
            // Each value starts at 1 and is overwritten through ref; only tongThoiGian is read
            // below, and it sets how many year columns the table gets.
            int tongThoiGian = 1, quyLapDuAn = 1, thangLapDuAn = 1, namCB = 1, quyChuanBi = 1, thangChuanBi = 1, timeFS_DenCB = 1, timeCB = 1, timeXD = 1, namLapDuAn = 1;
            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);
            // Row markers sit in column 1; the year header is drawn on the row just after BvatB.
            int Bvat = truyvan.timDong_TheoNoiDungCot(ws, 1, "BvatB") + 1;
            int BvatE = truyvan.timDong_TheoNoiDungCot(ws, 1, "BvatE");
            int batDauVat = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Cdau") + 1;
            int ketThuc = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Ccuoi");
            // Year columns run from one right of Cdau; for example, batDauVat 4 and tongThoiGian 3
            // give ketThucVat 6, so years occupy D to F and totals sit in C.
            int ketThucVat = batDauVat + tongThoiGian - 1;

            // The columns are resized and the header drawn before the Vra, Vvao and Vra_vao rows
            // are searched, and BvatE is looked up again afterwards as BvatE2 for the final column
            // widening.
            truyvan.themXoaSoLuongCot(ws, tongThoiGian, batDauVat, ketThuc);
            truyvan.keBangNamDuAnNgang(ws, Bvat, batDauVat, ketThucVat);

            // tìm hàng xác định VAT ra, VAT vào
            int vra = truyvan.timDong_TheoNoiDungCot(ws, 1, "Vra");
            int vvao = truyvan.timDong_TheoNoiDungCot(ws, 1, "Vvao");
            int vra_vao = truyvan.timDong_TheoNoiDungCot(ws, 1, "Vra_vao");

            int BvatE2 = truyvan.timDong_TheoNoiDungCot(ws, 1, "BvatE");

            // tìm /lấy chỉ số DoanhThu
            Excel.Worksheet dt = WorkB.Sheets[Bien.nameS_DoanhThu1] as Excel.Worksheet;
            // On each source sheet, year i is read from the marker row at column (first year
            // column + i - 1), so table year 1 lines up with the source's first year column.
            int dt1 = truyvan.timDong_TheoNoiDungCot(dt, 1, "Vat");  // dt1 nghĩa Doanh thu tháng 1
            int dt2 = truyvan.timCotTheoNoiDungNameSheet(dt.Name, 1, "Cdau") + 1;  // dt2 nghĩa Doanh thu Cột bắt đầu là năm đầu tiên

            Excel.Worksheet dt_ = WorkB.Sheets[Bien.nameS_DoanhThu2] as Excel.Worksheet;
            int dt1_ = truyvan.timDong_TheoNoiDungCot(dt_, 1, "Vat");
            int dt2_ = truyvan.timCotTheoNoiDungNameSheet(dt_.Name, 1, "Cdau") + 1;  // dt2_ nghĩa Doanh thu Cột bắt đầu là năm đầu tiên HA

            // Tìm chỉ số VanDT
            Excel.Worksheet vdt = WorkB.Sheets[Bien.nameS_VonDTXD] as Excel.Worksheet;
            int vdt1 = truyvan.timDong_TheoNoiDungCot(vdt, 1, "Vvat");  // vdt1 nghĩa Vốn DTxd tháng 1
            int vdt2 = truyvan.timCotTheoNoiDungNameSheet(vdt.Name, 1, "Cdau") + 1;  // vdt2 nghĩa Vốn DTxd Cột bắt đầu là năm đầu tiên

            Excel.Worksheet vdt_ = WorkB.Sheets[Bien.nameS_VonDTXD_] as Excel.Worksheet;
            int vdt1_ = truyvan.timDong_TheoNoiDungCot(vdt_, 1, "Vvat");
            int vdt2_ = truyvan.timCotTheoNoiDungNameSheet(vdt_.Name, 1, "Cdau") + 1;  // vdt2_ nghĩa Vốn DTxd Cột bắt đầu là năm đầu tiên HA

            // Tìm chỉ số CP sx;
            var cpsx = WorkB.Sheets[Bien.nameS_CPSX] as Excel.Worksheet;
            int cpsx1 = truyvan.timDong_TheoNoiDungCot(cpsx, 1, "Vat");
            int cpsx2 = truyvan.timCotTheoNoiDungNameSheet(cpsx.Name, 1, "Cdau") + 1;

            // Tìm chỉ số CP bh;
            var cpbh = WorkB.Sheets[Bien.nameS_CPBH] as Excel.Worksheet;
            int cpbh1 = truyvan.timDong_TheoNoiDungCot(cpbh, 1, "Vat");
            int cpbh2 = truyvan.timCotTheoNoiDungNameSheet(cpbh.Name, 1, "Cdau") + 1;

            // The first column, batDauVat - 1, holds the totals, and year k sits in column
            // batDauVat + k - 1. Each array is 1 + tongThoiGian wide so it matches this range exactly.
            Excel.Range dk = ws.Range[Chung.chuCaiTenCotExcel(batDauVat - 1) + vra.ToString(), Chung.chuCaiTenCotExcel(ketThucVat) + (vra + 1).ToString()];
            object[,] arrdk = new object[2, 1 + tongThoiGian];

            Excel.Range dk2 = ws.Range[Chung.chuCaiTenCotExcel(batDauVat - 1) + vvao.ToString(), Chung.chuCaiTenCotExcel(ketThucVat) + (vvao + 2).ToString()];
            object[,] arrdk2 = new object[3, 1 + tongThoiGian];

            Excel.Range dk3 = ws.Range[Chung.chuCaiTenCotExcel(batDauVat - 1) + vra_vao.ToString(), Chung.chuCaiTenCotExcel(ketThucVat) + (vra_vao + 2).ToString()];
            object[,] arrdk3 = new object[3, 1 + tongThoiGian];

            // Index 0 fills the totals column and index k fills year k, which is why the loop
            // bound is inclusive.
            for (int i = 0; i <= tongThoiGian; i++)
            {
                arrdk[0, i] = "=sum(" + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + (vra + 1).ToString() + ":" + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + (vvao - 1).ToString() + ")";
                // 2020 7.7 liên quan trực tiếp đến doanh thu dự án, nên phải phân biệt theo theo loại doanh thu (DT, DTNQĐ)
                if (i == 0)
                {
                    // In the totals column, the linked row is summed across all year columns
                    // instead of being linked to a source.
                    arrdk[1, i] = "=sum(" + Chung.chuCaiTenCotExcel(batDauVat) + (vra + 1).ToString() + ":" + Chung.chuCaiTenCotExcel(ketThucVat) + (vra + 1).ToString() + ")";
                }
                else
                {
                    // A loaiDoanhThu of 1 or 2 picks one revenue sheet, and 3 adds both; any other
                    // value leaves the element null.
                    if (Bien.loaiDoanhThu() == 1)
                        arrdk[1, i] = "='" + dt.Name + "'!" + Chung.chuCaiTenCotExcel(dt2 + i - 1) + (dt1).ToString();
                    else if (Bien.loaiDoanhThu() == 2)
                        arrdk[1, i] = "='" + dt_.Name + "'!" + Chung.chuCaiTenCotExcel(dt2_ + i - 1) + (dt1_).ToString();
                    else if (Bien.loaiDoanhThu() == 3)
                        arrdk[1, i] = "='" + dt.Name + "'!" + Chung.chuCaiTenCotExcel(dt2 + i - 1) + (dt1).ToString() + "+'" + dt_.Name + "'!" + Chung.chuCaiTenCotExcel(dt2_ + i - 1) + (dt1_).ToString();
                }
                // Tương tự 2020.7.7 theo ý đồ sẽ trộm sang cái này câu lệnh theo loại vốn đầu tư xxdyda, xxphi
                arrdk2[0, i] = "=sum(" + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + (vvao + 1).ToString() + ":" + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + (vra_vao - 1).ToString() + ")";
                if (i == 0)
                {
                    arrdk2[1, i] = "=sum(" + Chung.chuCaiTenCotExcel(batDauVat) + (vvao + 1).ToString() + ":" + Chung.chuCaiTenCotExcel(ketThucVat) + (vvao + 1).ToString() + ")";
                    arrdk2[2, i] = "=sum(" + Chung.chuCaiTenCotExcel(batDauVat) + (vvao + 2).ToString() + ":" + Chung.chuCaiTenCotExcel(ketThucVat) + (vvao + 2).ToString() + ")";
                }
                else
                {
                    // The investment row follows loaiPP_TMDT with values 1 or 2, while the cost
                    // row below follows loaiDoanhThu, taking CPSX for 1, CPBH for 2, and their sum
                    // for 3.
                    if (Bien.loaiPP_TMDT() == 1)
                        arrdk2[1, i] = "='" + vdt.Name + "'!" + Chung.chuCaiTenCotExcel(vdt2 + i - 1) + (vdt1).ToString();
                    else if (Bien.loaiPP_TMDT() == 2)
                        arrdk2[1, i] = "='" + vdt_.Name + "'!" + Chung.chuCaiTenCotExcel(vdt2_ + i - 1) + (vdt1_).ToString();

                    if (Bien.loaiDoanhThu() == 1)
                        arrdk2[2, i] = "='" + cpsx.Name + "'!" + Chung.chuCaiTenCotExcel(cpsx2 + i - 1) + (cpsx1).ToString();
                    else if (Bien.loaiDoanhThu() == 2)
                        arrdk2[2, i] = "='" + cpbh.Name + "'!" + Chung.chuCaiTenCotExcel(cpbh2 + i - 1) + (cpbh1).ToString();
                    else if (Bien.loaiDoanhThu() == 3)
                        arrdk2[2, i] = "='" + cpsx.Name + "'!" + Chung.chuCaiTenCotExcel(cpsx2 + i - 1) + (cpsx1).ToString() + "+'" + cpbh.Name + "'!" + Chung.chuCaiTenCotExcel(cpbh2 + i - 1) + (cpbh1).ToString();
                }

                // sau mua dung
                arrdk3[0, i] = "=sum(" + Chung.chuCaiTenCotExcel(batDauVat + i) + vra_vao + ":" + Chung.chuCaiTenCotExcel(ketThucVat) + vra_vao + ")";
                if (i == 0)
                {
                    // In the totals column, the settlement block sums only its payable row; the
                    // carried-balance element at this index stays null.
                    arrdk3[2, i] = "=sum(" + Chung.chuCaiTenCotExcel(batDauVat) + (vra_vao + 2) + ":" + Chung.chuCaiTenCotExcel(ketThucVat) + (vra_vao + 2) + ")";
                }
                else
                {
                    // For every year column, the row vra_vao value set just above is replaced by
                    // output minus input, so only the totals column keeps the across-years sum.
                    arrdk3[0, i] = "=" + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + vra + "-" + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + vvao;
                    // The carried balance starts as year 1's difference. Later years add the
                    // previous balance unless the previous balance is non-negative and the current
                    // difference is negative; in that case the balance resets to the current
                    // difference. For example, -100 followed by 30 gives -70, 50 followed by -20
                    // gives -20, and 50 followed by 30 gives 80.
                    if (i == 1)
                        arrdk3[1, i] = "=" + Chung.chuCaiTenCotExcel(batDauVat) + vra_vao;
                    else
                        arrdk3[1, i] = "=IF(" + Chung.chuCaiTenCotExcel(batDauVat - 1 + i - 1) + (vra_vao + 1).ToString() + "<0," + Chung.chuCaiTenCotExcel(batDauVat - 1 + i - 1) + (vra_vao + 1).ToString() + "+" + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + vra_vao + ",IF(" + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + vra_vao + "<0," + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + vra_vao + "," + Chung.chuCaiTenCotExcel(batDauVat - 1 + i - 1) + (vra_vao + 1).ToString() + "+" + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + vra_vao + "))";
                    // The payable amount is 0 if the balance or the difference is negative,
                    // otherwise the smaller of the two; for example, a balance of 80 and a
                    // difference of 30 give 30.
                    arrdk3[2, i] = "=IF(" + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + (vra_vao + 1).ToString() + "<0,0,IF(" + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + vra_vao + "<0,0,IF(" + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + (vra_vao + 1).ToString() + "<" + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + vra_vao + "," + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + (vra_vao + 1).ToString() + "," + Chung.chuCaiTenCotExcel(batDauVat - 1 + i) + vra_vao + ")))";
                }
            }

            // Each array's rows and columns match its range exactly, so every block is written in
            // a single call.
            dk.Formula = arrdk;
            dk2.Formula = arrdk2;
            dk3.Formula = arrdk3;

            // Year columns are widened over the rows from vra down to the re-read BvatE row.
            Chung.AutoMoRongCotExcel(ws, Chung.chuCaiTenCotExcel(batDauVat), Chung.chuCaiTenCotExcel(ketThucVat), vra, BvatE2);
        }
    }
}
