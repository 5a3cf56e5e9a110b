using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System;
using System.Windows.Forms;

namespace CALVEVIK
{
    public partial class Ribbon1
    {
        private void btn_themHangMucPhanBo_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                truyvan.offScr();
                Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;

                Worksheet ws = Globals.ThisAddIn.Application.ActiveSheet as Worksheet;
                if (ws.Name == Bien.nameS_PhanBoHM)
                {
                    Worksheet ws_PB = wb.Sheets[Bien.nameS_PhanBoHM] as Worksheet;
                    Worksheet ws_XD = wb.Sheets[Bien.nameS_XD] as Worksheet;

                    // The allocation items are the non-blank column B rows strictly between the
                    // "Gxd" and "Gtb" markers on the construction sheet.
                    int dongDauXD = truyvan.timDong_TheoNoiDungCot(ws_XD, 1, "Gxd") + 1;
                    int dongCuoiXD = truyvan.timDong_TheoNoiDungCot(ws_XD, 1, "Gtb") - 1;

                    int sl_dong_hmpb = 0;
                    for (int i = dongDauXD; i <= dongCuoiXD; i++)
                    {
                        Microsoft.Office.Interop.Excel.Range aCell = ws_XD.Range["B" + i.ToString()];
                        if (aCell.Text != "")
                        {
                            sl_dong_hmpb = sl_dong_hmpb + 1;
                        }
                    }
                    // At least one allocation column is always produced, even when no items are
                    // found, as the table built for the items always has one.
                    if (sl_dong_hmpb == 0)
                    {
                        sl_dong_hmpb = 1;
                    }

                    //Thêm côt
                    int dongCuoi_truocThem = truyvan.TimDongCuoiTenCot(ws_PB, "E");
                    int dong_headername = truyvan.timDong_TheoNoiDungCot(ws_PB, 1, "Gpb");
                    int cot_tong = truyvan.timCotTheoNoiDungNameSheet(ws_PB.Name, 1, "Ctong");

                    // The three-row template just below the header is copied to the end of the
                    // list. Its width is cot_tong plus one column per item plus one more.
                    Microsoft.Office.Interop.Excel.Range source = ws_PB.Range[("C" + (dong_headername + 1)), Chung.chuCaiTenCotExcel(cot_tong + sl_dong_hmpb + 1) + (dong_headername + 3)];
                    Microsoft.Office.Interop.Excel.Range dest = ws_PB.Range[("C" + (dongCuoi_truocThem + 1)), Chung.chuCaiTenCotExcel(cot_tong + sl_dong_hmpb + 1) + (dongCuoi_truocThem + 3)];
                    source.Copy(dest);
                    // Row height has to be set on the destination after the copy. Merged cells in
                    // the source block keep it from being set earlier.
                    dest.RowHeight = 20; //để ở đây mới chỉnh chiều cao dòng EE28:JE30 đc do vùng trên có phần merge

                    // The middle row of the new block has its per-item cells cleared. Column
                    // cot_tong itself is left intact.
                    ws_PB.Range[(Chung.chuCaiTenCotExcel(cot_tong + 1) + (dongCuoi_truocThem + 2) + ":" + Chung.chuCaiTenCotExcel(cot_tong + sl_dong_hmpb) + (dongCuoi_truocThem + 2))].ClearContents();

                    //TimCot
                    int dongCuoi_sauThem = truyvan.TimDongCuoiTenCot(ws_PB, "E");

                    string range_forSumif = "$C" + (dong_headername + 1) + ":$C" + dongCuoi_sauThem;

                    // t = 0 writes the total column cot_tong, and t = 1 through sl_dong_hmpb write
                    // the item columns. Each header cell sums only the rows whose column C value
                    // is greater than zero.
                    for (int t = 0; t <= sl_dong_hmpb; t = t + 1)
                    {
                        string range_toSumif = (Chung.chuCaiTenCotExcel(cot_tong + t) + (dong_headername + 1) + ":" + Chung.chuCaiTenCotExcel(cot_tong + t) + dongCuoi_sauThem);
                        ws_PB.Range[(Chung.chuCaiTenCotExcel(cot_tong + t) + dong_headername)].Formula = "=SUMIF(" + range_forSumif + ",\">0\"," + range_toSumif + ")";
                    }

                    // Sequence numbers are rewritten over the full list, including the three rows
                    // just added.
                    truyvan.danhSoThuTu(dong_headername + 1, dongCuoi_sauThem + 3, "C", "D");
                }
                else if (ws.Name == Bien.nameS_PhanBoHM_)
                {
                    Worksheet ws_PB = wb.Sheets[Bien.nameS_PhanBoHM_] as Worksheet;
                    Worksheet ws_XD = wb.Sheets[Bien.nameS_XD_] as Worksheet;

                    int dongDauXD = truyvan.timDong_TheoNoiDungCot(ws_XD, 1, "Gdtxd") + 1;
                    int dongCuoiXD = truyvan.timDong_TheoNoiDungCot(ws_XD, 1, "Gtc") - 1;

                    int sl_dong_hmpb = 0;
                    for (int i = dongDauXD; i <= dongCuoiXD; i++)
                    {
                        Microsoft.Office.Interop.Excel.Range aCell = ws_XD.Range["B" + i.ToString()];
                        if (aCell.Text != "")
                        {
                            sl_dong_hmpb = sl_dong_hmpb + 1;
                        }
                    }
                    if (sl_dong_hmpb == 0)
                    {
                        sl_dong_hmpb = 1;
                    }

                    //Thêm cột
                    //TimCot
                    int dongCuoi_truocThem = truyvan.TimDongCuoiTenCot(ws_PB, "E");

                    int dong_headername = truyvan.timDong_TheoNoiDungCot(ws_PB, 1, "Gpb");
                    int cot_tong = truyvan.timCotTheoNoiDungNameSheet(ws_PB.Name, 1, "Ctong");

                    Microsoft.Office.Interop.Excel.Range source = ws_PB.Range[("C" + (dong_headername + 1)), Chung.chuCaiTenCotExcel(cot_tong + sl_dong_hmpb + 1) + (dong_headername + 3)];
                    Microsoft.Office.Interop.Excel.Range dest = ws_PB.Range[("C" + (dongCuoi_truocThem + 1)), Chung.chuCaiTenCotExcel(cot_tong + sl_dong_hmpb + 1) + (dongCuoi_truocThem + 3)];
                    source.Copy(dest);
                    dest.RowHeight = 20; //để ở đây mới chỉnh chiều cao dòng EE28:JE30 đc do vùng trên có phần merge

                    ws_PB.Range[(Chung.chuCaiTenCotExcel(cot_tong + 1) + (dongCuoi_truocThem + 2) + ":" + Chung.chuCaiTenCotExcel(cot_tong + sl_dong_hmpb) + (dongCuoi_truocThem + 2))].ClearContents();

                    //TimCot
                    int dongCuoi_sauThem = truyvan.TimDongCuoiTenCot(ws_PB, "E");

                    string range_forSumif = "$C" + (dong_headername + 1) + ":$C" + dongCuoi_sauThem;

                    for (int t = 0; t <= sl_dong_hmpb; t = t + 1)
                    {
                        string range_toSumif = (Chung.chuCaiTenCotExcel(cot_tong + t) + (dong_headername + 1) + ":" + Chung.chuCaiTenCotExcel(cot_tong + t) + dongCuoi_sauThem);
                        ws_PB.Range[(Chung.chuCaiTenCotExcel(cot_tong + t) + dong_headername)].Formula = "=SUMIF(" + range_forSumif + ",\">0\"," + range_toSumif + ")";
                    }

                    truyvan.danhSoThuTu(dong_headername + 1, dongCuoi_sauThem + 3, "C", "D");
                }
            }
            catch (Exception ex)
            {
                // The log name carries today's short date, so its text depends on the machine's
                // locale.
                Chung.ghiLoi(ex, "CALVEVIK" + System.DateTime.Today.ToShortDateString());
                System.Windows.Forms.MessageBox.Show("Đã xảy ra lỗi trong quá trình xác định các loại doanh thu của dự án. Bạn có thể thử lại hoặc liên hệ support.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                // Screen updating is turned back on even when an error occurs, since offScr was
                // called at the start.
                truyvan.onScr(true);
            }
        }

        private void btn_tienDat_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // resetTienDat runs before the sheet is unhidden and activated, so the formulas
                // are rebuilt even while the sheet is very hidden.
                Worksheet ws_Td = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_TienDat] as Worksheet;
                resetTienDat();

                if (ws_Td.Visible != XlSheetVisibility.xlSheetVisible)
                {
                    ws_Td.Visible = XlSheetVisibility.xlSheetVisible;
                }
                ws_Td.Activate();
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + System.DateTime.Today.ToShortDateString());
                System.Windows.Forms.MessageBox.Show("Đã xảy ra lỗi trong quá trình Thiết lập bảng tính tiền đất. Vui lòng liên hệ support.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                truyvan.onScr(true);
            }
        }

        public void resetTienDat()
        {
            try
            {
                // resetTienDat also turns screen updating back on in its own finally block, before
                // the caller's finally runs.
                truyvan.offScr();
                Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                Worksheet ws_TT = wb.Sheets[Bien.nameS_thongTin] as Worksheet;
                Worksheet ws_Td = wb.Sheets[Bien.nameS_TienDat] as Worksheet;

                int tongThoiGian = 1;
                int namLapDuAn = 1;
                int quyLapDuAn = 1;
                int thangLapDuAn = 1;
                int namCB = 1;
                int quyChuanBi = 1;
                int thangChuanBi = 1;
                int timeFS_DenCB = 1;
                int timeCB = 1;
                int timeXD = 1;

                // Each time value starts at 1 so that it holds a usable value if cacMocThoiGian
                // leaves any of them unchanged.
                truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);

                // Year columns start just right of the "Cdau" marker and run tongThoiGian columns.
                // themXoaSoLuongCot receives the current "Ccuoi" marker column so that it can add
                // or remove columns to match.
                int start_dong = truyvan.timDong_TheoNoiDungCot(ws_Td, 1, "Bdat") + 1;
                int cot_bd_td = truyvan.timCotTheoNoiDungNameSheet(ws_Td.Name, 1, "Cdau") + 1;
                int cot_Ccuoi_td = truyvan.timCotTheoNoiDungNameSheet(ws_Td.Name, 1, "Ccuoi");

                int cot_kt_td = cot_bd_td + tongThoiGian - 1;

                //Ham xóa cột Ngân sách dư thừa
                truyvan.themXoaSoLuongCot(ws_Td, tongThoiGian, cot_bd_td, cot_Ccuoi_td);

                //Kẻ loại ngân sách năm
                truyvan.keBangNamDuAnNgang(ws_Td, start_dong, cot_bd_td, cot_kt_td);

                //Reset cac moc thoi gian
                resetCongThucTienDat();

                //Tìm dòng nhập Thời gian nhận KD
                int dong_hangNam = truyvan.timDong_TheoNoiDungCot(ws_Td, 1, "Hnam");
                int dong_tongDat = truyvan.timDong_TheoNoiDungCot(ws_Td, 1, "Gdat");
                int so_hangmuc = 0;
                // The result of this count is not used afterward in this method.
                for (int i = (dong_hangNam + 1); i <= (dong_tongDat - 1); i++)
                {
                    if (ws_Td.Range["D" + i.ToString()].Value2 != null)
                    {
                        so_hangmuc = so_hangmuc + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + System.DateTime.Today.ToShortDateString());
                System.Windows.Forms.MessageBox.Show("Đã xảy ra lỗi trong quá trình Thêm sản phẩm mới vào dòng tiền doanh thu khai thác. Bạn thử tính lại hoặc liên hệ support.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                truyvan.onScr(true);
            }
        }

        public void resetCongThucTienDat()
        {
            Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Worksheet ws_TT = wb.Sheets[Bien.nameS_thongTin] as Worksheet;
            Worksheet ws_Td = wb.Sheets[Bien.nameS_TienDat] as Worksheet;
            Worksheet ws_VDT = wb.Sheets[Bien.nameS_VonDTXD] as Worksheet;
            Worksheet ws_VDT_ = wb.Sheets[Bien.nameS_VonDTXD_] as Worksheet;

            int tongThoiGian = 1;
            int namLapDuAn = 1;
            int quyLapDuAn = 1;
            int thangLapDuAn = 1;
            int namCB = 1;
            int quyChuanBi = 1;
            int thangChuanBi = 1;
            int timeFS_DenCB = 1;
            int timeCB = 1;
            int timeXD = 1;

            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);

            int start_dong = truyvan.timDong_TheoNoiDungCot(ws_Td, 1, "Bdat");
            int cot_bd_td = truyvan.timCotTheoNoiDungNameSheet(ws_Td.Name, 1, "Cdau") + 1;
            int dong_motLan = truyvan.timDong_TheoNoiDungCot(ws_Td, 1, "Motlan");
            int dong_hangNam = truyvan.timDong_TheoNoiDungCot(ws_Td, 1, "Hnam");
            int dong_tongDat = truyvan.timDong_TheoNoiDungCot(ws_Td, 1, "Gdat");

            //Tìm dòng nhập Thời gian giải ngân
            int dong_nhapGN = truyvan.timDong_TheoNoiDungCot(ws_Td, 1, "Gmg");

            //Tìm dòng xác định thanh toán tiền đất
            int dong_tt_tienDat = truyvan.timDong_TheoNoiDungCot(ws_Td, 1, "Gbt");

            //Tìm dòng nhập CP bồi thường
            int dong_nhapBT = truyvan.timDong_TheoNoiDungCot(ws_Td, 1, "Gcpn");

            //Tìm dòng nhập Thời gian nộp tiền
            int dong_nopTien = truyvan.timDong_TheoNoiDungCot(ws_Td, 1, "Gthucnop");

            // Every row written here spans from five columns left of the first year column to the
            // last year column, so each formula array is 5 + tongThoiGian wide. Index 0 is the
            // column cot_bd_td - 5, index 3 is cot_bd_td - 2, and index 4 + i is year i. With
            // cot_bd_td = 10 and 3 years, the range runs from column 5 to column 12, which is 8
            // cells.
            Microsoft.Office.Interop.Excel.Range range_motLan = ws_Td.Range[(Chung.chuCaiTenCotExcel(cot_bd_td - 5) + dong_motLan), (Chung.chuCaiTenCotExcel(cot_bd_td + tongThoiGian - 1) + dong_motLan)];
            object[,] arrFormulas_motLan = new object[1, 5 + tongThoiGian];

            Microsoft.Office.Interop.Excel.Range range_hangNam = ws_Td.Range[(Chung.chuCaiTenCotExcel(cot_bd_td - 5) + dong_hangNam), (Chung.chuCaiTenCotExcel(cot_bd_td + tongThoiGian - 1) + dong_hangNam)];
            object[,] arrFormulas_hangNam = new object[1, 5 + tongThoiGian];

            Microsoft.Office.Interop.Excel.Range range_tongDat = ws_Td.Range[(Chung.chuCaiTenCotExcel(cot_bd_td - 5) + dong_tongDat), (Chung.chuCaiTenCotExcel(cot_bd_td + tongThoiGian - 1) + dong_tongDat)];
            object[,] arrFormulas_tongDat = new object[1, 5 + tongThoiGian];

            // This one block covers three rows at once, dong_tt_tienDat through dong_nopTien, to
            // match the 3-row array. That only holds while the payment, compensation and paid-in
            // rows sit next to each other in that order. If they don't, the formulas land on the
            // wrong rows.
            Microsoft.Office.Interop.Excel.Range dongTienVon = ws_Td.Range[(Chung.chuCaiTenCotExcel(cot_bd_td - 5) + dong_tt_tienDat), (Chung.chuCaiTenCotExcel(cot_bd_td + tongThoiGian - 1) + dong_nopTien)];
            // Array slots that are never assigned stay null. When the array is written to
            // .Formula, those cells get cleared, which wipes any content already in them.
            object[,] arrFormulas_dongTienVon = new object[3, 5 + tongThoiGian];

            //Tìm cột đầu và dòng Gpmb1 trong sheet vốn đầu tư XD (cách 1)
            int cot_bd_vdt1 = truyvan.timCotTheoNoiDungNameSheet(ws_VDT.Name, 1, "Cdau") + 1;
            int dong_gpmb_vdt1 = truyvan.timDong_TheoNoiDungCot(ws_VDT, 1, "Gpmb1");

            //Tìm cột đầu và dòng Gpmb1 trong sheet vốn đầu tư XD (cách 2)
            int cot_bd_vdt2 = truyvan.timCotTheoNoiDungNameSheet(ws_VDT_.Name, 1, "Cdau") + 1;
            int dong_gpmb_vdt2 = truyvan.timDong_TheoNoiDungCot(ws_VDT_, 1, "Gpmb1");

            // Slots 0 and 3 are reassigned on every pass with the same text. Only slot 4 + i
            // changes with the loop.
            for (int i = 1; i <= tongThoiGian; i++)
            {
                //Tính cột ngân sách
                arrFormulas_motLan[0, 0] = "=Sum(" + Chung.chuCaiTenCotExcel(cot_bd_td - 5) + (dong_motLan + 1) + ":" + Chung.chuCaiTenCotExcel(cot_bd_td - 5) + (dong_hangNam - 1) + ")";

                //Tính cột quyết toán
                arrFormulas_motLan[0, 3] = "=Sum(" + Chung.chuCaiTenCotExcel(cot_bd_td - 2) + (dong_motLan + 1) + ":" + Chung.chuCaiTenCotExcel(cot_bd_td - 2) + (dong_hangNam - 1) + ")";

                //Tính cột dự toán
                arrFormulas_motLan[0, (4 + i)] = "=Sum(" + Chung.chuCaiTenCotExcel((cot_bd_td - 1 + i)) + (dong_motLan + 1) + ":" + Chung.chuCaiTenCotExcel(cot_bd_td - 1 + i) + (dong_hangNam - 1) + ")";

                //Tính cot năm trả
                arrFormulas_hangNam[0, 0] = "=Sum(" + Chung.chuCaiTenCotExcel(cot_bd_td - 5) + (dong_hangNam + 1) + ":" + Chung.chuCaiTenCotExcel(cot_bd_td - 5) + (dong_tongDat - 1) + ")";
                arrFormulas_hangNam[0, 3] = "=Sum(" + Chung.chuCaiTenCotExcel(cot_bd_td - 2) + (dong_hangNam + 1) + ":" + Chung.chuCaiTenCotExcel(cot_bd_td - 2) + (dong_tongDat - 1) + ")";
                arrFormulas_hangNam[0, (4 + i)] = "=Sum(" + Chung.chuCaiTenCotExcel(cot_bd_td - 1 + i) + (dong_hangNam + 1) + ":" + Chung.chuCaiTenCotExcel(cot_bd_td - 1 + i) + (dong_tongDat - 1) + ")";

                //Tính thời gian nhận kinh doang
                arrFormulas_tongDat[0, 3] = "=Sum(" + Chung.chuCaiTenCotExcel(cot_bd_td) + dong_tongDat + ":" + Chung.chuCaiTenCotExcel(cot_bd_td + tongThoiGian - 1) + dong_tongDat + ")";
                arrFormulas_tongDat[0, 4 + i] = "=" + Chung.chuCaiTenCotExcel(cot_bd_td - 1 + i) + dong_motLan + "+" + Chung.chuCaiTenCotExcel(cot_bd_td - 1 + i) + dong_hangNam;

                //Nội dung bồi thường
                arrFormulas_dongTienVon[0, 3] = "=Sum(" + Chung.chuCaiTenCotExcel(cot_bd_td) + dong_tt_tienDat + ":" + Chung.chuCaiTenCotExcel(cot_bd_td + tongThoiGian - 1) + dong_tt_tienDat + ")";
                // If loaiPP_TMDT returns a value other than 1 or 2, this cell stays null and gets
                // cleared when the array is written. The referenced capital value is negated so
                // that it enters as an outflow.
                if (Bien.loaiPP_TMDT() == 1)
                {
                    arrFormulas_dongTienVon[0, 4 + i] = "='" + ws_VDT.Name + "'!" + Chung.chuCaiTenCotExcel(cot_bd_vdt1 - 1 + i) + dong_gpmb_vdt1 + "*(-1)";
                }
                else if (Bien.loaiPP_TMDT() == 2)
                {
                    arrFormulas_dongTienVon[0, 4 + i] = "='" + ws_VDT_.Name + "'!" + Chung.chuCaiTenCotExcel(cot_bd_vdt2 - 1 + i) + dong_gpmb_vdt2 + "*(-1)";
                }

                //Nội dung giải ngân
                arrFormulas_dongTienVon[1, 3] = "=Sum(" + Chung.chuCaiTenCotExcel(cot_bd_td) + dong_nhapBT + ":" + Chung.chuCaiTenCotExcel(cot_bd_td + tongThoiGian - 1) + dong_nhapBT + ")";
                //Nội dung thanh toán tiền đất = (dòng tổng) + dòng giải ngân - chi phí Bồi thường == 0 thì = 0
                string tongLuyKe_namDau = (string.Format("SUM(${0}{1}:{2}{3})", Chung.chuCaiTenCotExcel(cot_bd_td), dong_tongDat, Chung.chuCaiTenCotExcel(cot_bd_td), dong_tt_tienDat));
                // The running total is anchored at the first year column and grows to year i. It
                // reads rows dong_tongDat through dong_tt_tienDat. For year 3 with a first year column
                // of J, the range is $J{dong_tongDat}:L{dong_tt_tienDat}.
                string tongLuyKe_denNam = (string.Format("SUM(${0}{1}:{2}{3})", Chung.chuCaiTenCotExcel(cot_bd_td), dong_tongDat, Chung.chuCaiTenCotExcel(cot_bd_td - 1 + i), dong_tt_tienDat));
                // This sums compensation for the years before year i, so it ends at column
                // cot_bd_td - 2 + i. For i = 1 that column would fall before the start of the
                // range, so year 1 takes the separate branch below.
                string chiPhiBoiThuong = (string.Format("SUM(${0}{1}:{2}{3})", Chung.chuCaiTenCotExcel(cot_bd_td), dong_nhapBT, Chung.chuCaiTenCotExcel(cot_bd_td - 1 + i - 1), dong_nhapBT));
                // Both branches clamp a negative result to zero. The amount for each year is the
                // cumulative total minus the compensation already posted in earlier years.
                if (i == 1)
                {
                    arrFormulas_dongTienVon[1, 4 + i] = "=IF(" + tongLuyKe_namDau + "<0,0," + tongLuyKe_namDau + ")";
                }
                else
                {
                    arrFormulas_dongTienVon[1, 4 + i] = "=IF(" + tongLuyKe_denNam + "-" + chiPhiBoiThuong + "<0,0," + tongLuyKe_denNam + "-" + chiPhiBoiThuong + ")";
                }

                arrFormulas_dongTienVon[2, 3] = "=Sum(" + Chung.chuCaiTenCotExcel(cot_bd_td) + dong_nopTien + ":" + Chung.chuCaiTenCotExcel(cot_bd_td + tongThoiGian - 1) + dong_nopTien + ")";
                // Paid-in for each year is that year's compensation-row value minus its
                // payment-row value, read cell by cell in the same column.
                arrFormulas_dongTienVon[2, 4 + i] = "=" + Chung.chuCaiTenCotExcel(cot_bd_td - 1 + i) + dong_nhapBT + "-" + Chung.chuCaiTenCotExcel(cot_bd_td - 1 + i) + dong_tt_tienDat;
            }

            // Each block is written in a single interop call rather than cell by cell. Year
            // columns must already be sized and formatted before this runs, which is why
            // resetTienDat calls it last.
            range_motLan.Formula = arrFormulas_motLan;
            range_hangNam.Formula = arrFormulas_hangNam;
            range_tongDat.Formula = arrFormulas_tongDat;
            dongTienVon.Formula = arrFormulas_dongTienVon;
        }
    }
}
