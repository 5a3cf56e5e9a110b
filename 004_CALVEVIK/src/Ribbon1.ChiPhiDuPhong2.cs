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
                Microsoft.Office.Interop.Excel.Workbook Workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                Microsoft.Office.Interop.Excel.Worksheet S_thongTin = Workbook.Sheets[Bien.nameS_thongTin] as Microsoft.Office.Interop.Excel.Worksheet;
                Microsoft.Office.Interop.Excel.Worksheet S_DuPhong = Workbook.Sheets[Bien.nameS_DuPhong_] as Microsoft.Office.Interop.Excel.Worksheet;
                Microsoft.Office.Interop.Excel.Worksheet S_XD = Workbook.Sheets[Bien.nameS_XD_] as Microsoft.Office.Interop.Excel.Worksheet;
                Microsoft.Office.Interop.Excel.Worksheet S_TMDT = Workbook.Sheets[Bien.nameS_TMDT_] as Microsoft.Office.Interop.Excel.Worksheet;
                Microsoft.Office.Interop.Excel.Worksheet S_BaoCao = Workbook.Sheets[Bien.nameS_BaoCao] as Microsoft.Office.Interop.Excel.Worksheet;
                Microsoft.Office.Interop.Excel.Worksheet S_ChiSoGia = Workbook.Sheets[Bien.nameS_ChiSoGia] as Microsoft.Office.Interop.Excel.Worksheet;
                int c_0_1 = 1;
                int c_1_1 = 1;
                int c_3_1 = 1;
                int c_6_1 = 1;
                int c_7_1 = 1;
                int c_8_1 = 1;
                int c_9_1 = 1;
                int c_10_1 = 1;
                int c_11_1 = 1;
                int c_12_1 = 1;
                truyvan.cacMocThoiGian(ref c_0_1, ref c_1_1, ref c_3_1, ref c_6_1, ref c_7_1, ref c_8_1, ref c_9_1, ref c_10_1, ref c_11_1, ref c_12_1);
                // Item rows lie strictly between the Gdtxd and Gtc markers in column A.
                int loaiHcong = truyvan.timDong_TheoNoiDungCot(S_XD, 1, "Gdtxd") + 1;
                int dongCuoiHcongXD = truyvan.timDong_TheoNoiDungCot(S_XD, 1, "Gtc") - 1;
                int mucDoPhucTap = 0;
                for (int row = loaiHcong; row <= dongCuoiHcongXD; row++)
                {//đếm để xác định mức độ phức tạp của công trình do chỉ tính hạng mục công trình xây dựng thôi
                    if (S_XD.get_Range("B" + row).Value != null)
                    {
                        mucDoPhucTap++;
                    }
                }
                if (mucDoPhucTap == 0) mucDoPhucTap = 1;//nên mức độ phức tạp ít nhất là 1 để nhỏ hơn xém bị lỗi
                int nguonVon1_sdv = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "Gpmb1") + 1;
                int nguonVon2_sdv = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "Gkbs") - 1;
                // Rows between the Gpmb1 and Gkbs markers are resized to mucDoPhucTap before the
                // links are written, so each linked item gets its own row and no leftover rows
                // from a previous run remain.
                truyvan.themXoaSoLuongDong(S_DuPhong, mucDoPhucTap, nguonVon1_sdv, nguonVon2_sdv);
                int coUuTien = 0;
                // This pass must skip the same blank B cells as the counting loop, so coUuTien
                // ends equal to mucDoPhucTap.
                for (int row = loaiHcong; row <= dongCuoiHcongXD; row++)
                {
                    if (S_XD.get_Range("B" + row).Value != null)
                    {
                        // These are live formulas into the construction sheet, not copies, so
                        // renaming that sheet is handled by Excel.
                        S_DuPhong.Cells[nguonVon1_sdv + coUuTien, 4].value = "='" + S_XD.Name + "'!C" + row;
                        S_DuPhong.Cells[nguonVon1_sdv + coUuTien, 5].Value = "='" + S_XD.Name + "'!D" + row;
                        coUuTien++;
                    }
                }

                int hang_bt = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "BTyle") + 1;
                int cot_bt = truyvan.timCotTheoNoiDungNameSheet(S_DuPhong.Name, 1, "Cdau") + 1;
                int cot_At = truyvan.timCotTheoNoiDungNameSheet(S_DuPhong.Name, 1, "Ccuoi");
                // s_luongTiendo is the last year column: with cot_bt = 8 and c_12_1 = 5 it is
                // column 12.
                int s_luongTiendo = cot_bt + c_12_1 - 1;
                // The year columns must be resized before the header is drawn and the formulas are
                // written, since every later column address depends on c_12_1 columns starting at
                // cot_bt.
                truyvan.themXoaSoLuongCot(S_DuPhong, c_12_1, cot_bt, cot_At);
                truyvan.keBangNamDuAnNgang(S_DuPhong, hang_bt, cot_bt, s_luongTiendo);
                // The percentage format reaches one row below the formula block (hang_bt + 4 +
                // mucDoPhucTap + 3), while the formulas stop at + 2.
                S_DuPhong.Range[Chung.chuCaiTenCotExcel(cot_bt) + (hang_bt + 4), Chung.chuCaiTenCotExcel(s_luongTiendo) + (hang_bt + 4 + mucDoPhucTap + 3)].NumberFormat = @"0.00%;(0.00%);""-""";
                for (int i = 0; i < 1 + mucDoPhucTap + 2; i++)
                {
                    // The column just left of the first year column holds each row's SUM across
                    // all year columns, so the total of a row's shares can be checked against
                    // 100%.
                    S_DuPhong.Cells[(hang_bt + 4) + i, (cot_bt - 1)].Formula = $"=SUM({Chung.chuCaiTenCotExcel(cot_bt) + (hang_bt + 4 + i)}" + ":" + $"{Chung.chuCaiTenCotExcel(s_luongTiendo) + (hang_bt + 4 + i)})";
                }
                Microsoft.Office.Interop.Excel.Range vungDien_Pc = S_DuPhong.Range[Chung.chuCaiTenCotExcel(cot_bt) + (hang_bt + 4), Chung.chuCaiTenCotExcel(s_luongTiendo) + (hang_bt + 4 + mucDoPhucTap + 2)];
                // The grid is 1 + mucDoPhucTap + 2 rows by c_12_1 year columns, matching
                // vungDien_Pc exactly; a size mismatch would leave cells empty or drop formulas.
                object[,] giatriDien_Pc = new object[1 + mucDoPhucTap + 2, c_12_1];
                for (int col = 0; col < c_12_1; col++)
                {
                    for (int row = 0; row < 1 + mucDoPhucTap + 2; row++)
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
                Chung.AutoMoRongCotExcel(S_DuPhong, Chung.chuCaiTenCotExcel(cot_bt), Chung.chuCaiTenCotExcel(s_luongTiendo), hang_bt, hang_bt + 4 + mucDoPhucTap + 5);
                //do mức độ phức tạp thêm dòng làm ảnh hưởng tới size ngang trên 2 bên nên phải fit lại.
                S_DuPhong.Range[Chung.chuCaiTenCotExcel(cot_bt) + (hang_bt + 2), Chung.chuCaiTenCotExcel(s_luongTiendo) + (hang_bt + 4 + mucDoPhucTap + 3)].Columns.AutoFit();
                //Ẩn cột năm tổng cộng
                if (cot_bt + c_9_1 + c_10_1 + c_11_1 + 5 <= s_luongTiendo)
                    S_DuPhong.Range[Chung.chuCaiTenCotExcel(cot_bt + c_9_1 + c_10_1 + c_11_1 + 5) + hang_bt, Chung.chuCaiTenCotExcel(s_luongTiendo) + hang_bt].Columns.Hidden = true;

                truyvan.ChieuCaoDong_AutoFitToiThieu(S_DuPhong, hang_bt, hang_bt + 4 + mucDoPhucTap + 4 + 5, 20);
                #region"Theo biến con đồ án" Lặp code 3 style => đưa vào hàm
                string tenCotBat1 = "I";
                int dongBat1 = 6;
                int hang_vat = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "BVat_") + 1;
                int hang_vonNN_2 = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "Gpmb2") + 1;
                int hang_vonNSTW_2 = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "Gkbs2") - 1;
                // The same layout is repeated for two further blocks, driven by different switch
                // cells (I6, J7) and marker rows.
                tinhChiPhiDuPhong2(tenCotBat1, dongBat1, hang_bt, cot_bt, s_luongTiendo, hang_vat, mucDoPhucTap, hang_vonNN_2, hang_vonNSTW_2);
                truyvan.ChieuCaoDong_AutoFitToiThieu(S_DuPhong, hang_vat, hang_vat + 4 + mucDoPhucTap + 4 + 5, 20);
                #endregion
                string tenCotBat2 = "J";
                int dongBat2 = 7;
                int hang_thietBi = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "BVat") + 1;
                int hang_vonNN_3 = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "Gpmb3") + 1;
                int hang_vonNSTW_3 = truyvan.timDong_TheoNoiDungCot(S_DuPhong, 1, "Gkbs3") - 1;
                tinhChiPhiDuPhong2(tenCotBat2, dongBat2, hang_bt, cot_bt, s_luongTiendo, hang_thietBi, mucDoPhucTap, hang_vonNN_3, hang_vonNSTW_3);
                truyvan.ChieuCaoDong_AutoFitToiThieu(S_DuPhong, hang_thietBi, hang_thietBi + 4 + mucDoPhucTap + 4 + 5, 20);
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
