using System;

namespace CALVEVIK
{
    /// <summary>
    /// ribbon1 là giao diện
    /// </summary>
    public partial class Ribbon1
    {
        private void resetChiPhiDuPhong2()
        {
            try
            {
                truyvan.offScr();
                Microsoft.Office.Interop.Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                Microsoft.Office.Interop.Excel.Worksheet S_thongTin = wb.Sheets[Bien.nameS_thongTin] as Microsoft.Office.Interop.Excel.Worksheet;
                Microsoft.Office.Interop.Excel.Worksheet S_DuPhong = wb.Sheets[Bien.nameS_DuPhong_] as Microsoft.Office.Interop.Excel.Worksheet;
                Microsoft.Office.Interop.Excel.Worksheet S_XD = wb.Sheets[Bien.nameS_XD_] as Microsoft.Office.Interop.Excel.Worksheet;
                Microsoft.Office.Interop.Excel.Worksheet S_TMDT = wb.Sheets[Bien.nameS_TMDT_] as Microsoft.Office.Interop.Excel.Worksheet;
                Microsoft.Office.Interop.Excel.Worksheet S_BaoCao = wb.Sheets[Bien.nameS_BaoCao] as Microsoft.Office.Interop.Excel.Worksheet;
                Microsoft.Office.Interop.Excel.Worksheet S_ChiSoGia = wb.Sheets[Bien.nameS_ChiSoGia] as Microsoft.Office.Interop.Excel.Worksheet;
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
                truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);
                // Item rows lie strictly between the Gdtxd and Gtc markers in column A.
                int dongDauHcongXD = truyvan.timDong_TheoNoiDungCot(S_XD, 1, "Gdtxd") + 1;
                int dongCuoiHcongXD = truyvan.timDong_TheoNoiDungCot(S_XD, 1, "Gtc") - 1;
                int soHangMucXD = 0;
                for (int row = dongDauHcongXD; row <= dongCuoiHcongXD; row++)
                {//đếm để xác định số hạng mục của công trình do chỉ tính hạng mục công trình xây dựng thôi
                    if (S_XD.get_Range("B" + row).Value != null)
                    {
                        soHangMucXD++;
                    }
                }
                if (soHangMucXD == 0) soHangMucXD = 1;//nên số hạng mục ít nhất là 1 để nhỏ hơn xém bị lỗi
                int dongDau = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "Gpmb1") + 1;
                int dongCuoi = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "Gkbs") - 1;
                // Rows between the Gpmb1 and Gkbs markers are resized to soHangMucXD before the
                // links are written, so each linked item gets its own row and no leftover rows
                // from a previous run remain.
                truyvan.themXoaSoLuongDong(S_DuPhong, soHangMucXD, dongDau, dongCuoi);
                int soDongThem = 0;
                // This pass must skip the same blank B cells as the counting loop, so soDongThem
                // ends equal to soHangMucXD.
                for (int row = dongDauHcongXD; row <= dongCuoiHcongXD; row++)
                {
                    if (S_XD.get_Range("B" + row).Value != null)
                    {
                        // These are live formulas into the construction sheet, not copies, so
                        // renaming that sheet is handled by Excel.
                        S_DuPhong.Cells[dongDau + soDongThem, 4].value = "='" + S_XD.Name + "'!C" + row;
                        S_DuPhong.Cells[dongDau + soDongThem, 5].Value = "='" + S_XD.Name + "'!D" + row;
                        soDongThem++;
                    }
                }

                int hang_bt = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "BTyle") + 1;
                int cot_bt = truyvan.timCotTheoNoiDungNameSheet(S_DuPhong.Name, 1, "Cdau") + 1;
                int cotCuoi_bt = truyvan.timCotTheoNoiDungNameSheet(S_DuPhong.Name, 1, "Ccuoi");
                // cotCuoi is the last year column: with cot_bt = 8 and tongThoiGian = 5 it is
                // column 12.
                int cotCuoi = cot_bt + tongThoiGian - 1;
                // The year columns must be resized before the header is drawn and the formulas are
                // written, since every later column address depends on tongThoiGian columns starting at
                // cot_bt.
                truyvan.themXoaSoLuongCot(S_DuPhong, tongThoiGian, cot_bt, cotCuoi_bt);
                truyvan.keBangNamDuAnNgang(S_DuPhong, hang_bt, cot_bt, cotCuoi);
                // The percentage format reaches one row below the formula block (hang_bt + 4 +
                // soHangMucXD + 3), while the formulas stop at + 2.
                S_DuPhong.Range[Chung.chuCaiTenCotExcel(cot_bt) + (hang_bt + 4), Chung.chuCaiTenCotExcel(cotCuoi) + (hang_bt + 4 + soHangMucXD + 3)].NumberFormat = @"0.00%;(0.00%);""-""";
                for (int i = 0; i < 1 + soHangMucXD + 2; i++)
                {
                    // The column just left of the first year column holds each row's SUM across
                    // all year columns, so the total of a row's shares can be checked against
                    // 100%.
                    S_DuPhong.Cells[(hang_bt + 4) + i, (cot_bt - 1)].Formula = $"=SUM({Chung.chuCaiTenCotExcel(cot_bt) + (hang_bt + 4 + i)}" + ":" + $"{Chung.chuCaiTenCotExcel(cotCuoi) + (hang_bt + 4 + i)})";
                }
                Microsoft.Office.Interop.Excel.Range vungDien_Pc = S_DuPhong.Range[Chung.chuCaiTenCotExcel(cot_bt) + (hang_bt + 4), Chung.chuCaiTenCotExcel(cotCuoi) + (hang_bt + 4 + soHangMucXD + 2)];
                // The grid is 1 + soHangMucXD + 2 rows by tongThoiGian year columns, matching
                // vungDien_Pc exactly; a size mismatch would leave cells empty or drop formulas.
                object[,] giatriDien_Pc = new object[1 + soHangMucXD + 2, tongThoiGian];
                for (int col = 0; col < tongThoiGian; col++)
                {
                    for (int row = 0; row < 1 + soHangMucXD + 2; row++)
                    {//Không xài StrongRef thì khi cho từng dòng vào giatriPC công thức sẽ ra dòng kế tiếp
                        // Each cell yields 1/(G-F+1) when its year falls between F and G, else 0.
                        // Example: F=2024, G=2026 gives 1/3 (about 33.33%) in the 2024, 2025 and
                        // 2026 columns, and the row total comes to 100%.
                        giatriDien_Pc[row, col] = string.Format("=IF(AND({0}${1}>=$F{2},", Chung.chuCaiTenCotExcel(cot_bt + col), hang_bt + 3, hang_bt + 4 + row)
                            + string.Format("{0}${1}<=$G{2}),1/($G{3}-$F{4}+1),0)", Chung.chuCaiTenCotExcel(cot_bt + col), hang_bt + 3, hang_bt + 4 + row, hang_bt + 4 + row, hang_bt + 4 + row);
                    }
                }
                // Writing the whole object[,] in one assignment puts each formula at its own cell;
                // references are given relative or absolute explicitly, so row r tests the year in
                // the header row (hang_bt + 3) against the start in F and the end in G of its own
                // row.
                vungDien_Pc.Formula = giatriDien_Pc;
                Chung.AutoMoRongCotExcel(S_DuPhong, Chung.chuCaiTenCotExcel(cot_bt), Chung.chuCaiTenCotExcel(cotCuoi), hang_bt, hang_bt + 4 + soHangMucXD + 5);
                //do số hạng mục thêm dòng làm ảnh hưởng tới size ngang trên 2 bên nên phải fit lại.
                S_DuPhong.Range[Chung.chuCaiTenCotExcel(cot_bt) + (hang_bt + 2), Chung.chuCaiTenCotExcel(cotCuoi) + (hang_bt + 4 + soHangMucXD + 3)].Columns.AutoFit();
                //Ẩn cột năm tổng cộng
                if (cot_bt + timeFS_DenCB + timeCB + timeXD + 5 <= cotCuoi)
                    S_DuPhong.Range[Chung.chuCaiTenCotExcel(cot_bt + timeFS_DenCB + timeCB + timeXD + 5) + hang_bt, Chung.chuCaiTenCotExcel(cotCuoi) + hang_bt].Columns.Hidden = true;

                truyvan.ChieuCaoDong_AutoFitToiThieu(S_DuPhong, hang_bt, hang_bt + 4 + soHangMucXD + 4 + 5, 20);
                #region"Theo biến con đồ án" Lặp code 3 style => đưa vào hàm
                string cotTMDT1 = "I";
                int cotVlookup1 = 6;
                int hang_BVat_ = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "BVat_") + 1;
                int hang_Gpmb2 = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "Gpmb2") + 1;
                int hang_Gkbs2 = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "Gkbs2") - 1;
                // The same layout is repeated for two further blocks, driven by a different total
                // investment column (I, J), VLOOKUP column (6, 7) and marker rows.
                tinhChiPhiDuPhong2(cotTMDT1, cotVlookup1, hang_bt, cot_bt, cotCuoi, hang_BVat_, soHangMucXD, hang_Gpmb2, hang_Gkbs2);
                truyvan.ChieuCaoDong_AutoFitToiThieu(S_DuPhong, hang_BVat_, hang_BVat_ + 4 + soHangMucXD + 4 + 5, 20);
                #endregion
                string cotTMDT2 = "J";
                int cotVlookup2 = 7;
                int hang_BVat = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "BVat") + 1;
                int hang_Gpmb3 = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "Gpmb3") + 1;
                int hang_Gkbs3 = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "Gkbs3") - 1;
                tinhChiPhiDuPhong2(cotTMDT2, cotVlookup2, hang_bt, cot_bt, cotCuoi, hang_BVat, soHangMucXD, hang_Gpmb3, hang_Gkbs3);
                truyvan.ChieuCaoDong_AutoFitToiThieu(S_DuPhong, hang_BVat, hang_BVat + 4 + soHangMucXD + 4 + 5, 20);
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                System.Windows.Forms.MessageBox.Show(@"Đã xảy ra lỗi trong quá trình tạo bảng Tiến độ sử dụng vốn. Bạn có thể thao tác lại hoặc liên hệ vendor-support.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                // Screen updating is restored even after an error, because offScr was called at
                // the start.
                truyvan.onScr(true);
            }
        }
    }
}
