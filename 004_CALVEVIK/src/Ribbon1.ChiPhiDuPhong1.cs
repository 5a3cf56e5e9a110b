using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;

namespace CALVEVIK
{
    public partial class Ribbon1
    {
        #region du toan chi phi du phong 1
        /// <summary>
        /// Any value of loaiPP_TMDT other than 1 or 2 leaves both sheets untouched; the value is
        /// read up to twice.
        /// </summary>
        private void btn_tienDoSuDungVon_Click(object sender, RibbonControlEventArgs e)
        {
            Workbook wB = Globals.ThisAddIn.Application.ActiveWorkbook;
            _Worksheet s_thongTin = wB.Sheets[Bien.nameS_thongTin];
            _Worksheet s_dp = wB.Sheets[Bien.nameS_DuPhong] as _Worksheet;
            _Worksheet s_dp_ = wB.Sheets[Bien.nameS_DuPhong_] as _Worksheet;
            if (Bien.loaiPP_TMDT() == 1)
            {
                resetChiPhiDuPhong1();
                // The target sheet is made visible before the other is very-hidden, because Excel
                // needs at least one visible sheet in a workbook.
                if (s_dp.Visible != XlSheetVisibility.xlSheetVisible)
                    s_dp.Visible = XlSheetVisibility.xlSheetVisible;
                if (s_dp_.Visible == XlSheetVisibility.xlSheetVisible)
                    s_dp_.Visible = XlSheetVisibility.xlSheetVeryHidden;
                s_dp.Activate();
                return;
            }
            if (Bien.loaiPP_TMDT() == 2)
            {
                resetChiPhiDuPhong2();
                if (s_dp_.Visible != XlSheetVisibility.xlSheetVisible)
                    s_dp_.Visible = XlSheetVisibility.xlSheetVisible;
                if (s_dp.Visible == XlSheetVisibility.xlSheetVisible)
                    s_dp.Visible = XlSheetVisibility.xlSheetVeryHidden;
                s_dp_.Activate();
            }
        }
        private void resetChiPhiDuPhong1()
        {
            try
            {
                // Paired with onScr(true) in the finally block, so screen updating comes back even
                // when a step throws.
                truyvan.offScr();
                Workbook wB = Globals.ThisAddIn.Application.ActiveWorkbook;
                _Worksheet s_thongTin = wB.Sheets[Bien.nameS_thongTin];
                _Worksheet s_dp = wB.Sheets[Bien.nameS_DuPhong] as _Worksheet;
                _Worksheet s_xdCongTrinh = wB.Sheets[Bien.nameS_XD] as _Worksheet;
                _Worksheet tmdt = wB.Sheets[Bien.nameS_TMDT];
                _Worksheet s_baocao = wB.Sheets[Bien.nameS_BaoCao]; ;
                _Worksheet s_chiSoGia = wB.Sheets[Bien.nameS_ChiSoGia];
                // The starting values of 1 are overwritten by cacMocThoiGian through the ref
                // parameters.
                int namLapDuAn = 1, quyLapDuAn = 1, thangLapDuAn = 1, namCB = 1, quyChuanBi = 1, thangChuanBi = 1, timeFS_DenCB = 1, timeCB = 1, timeXD = 1, tongThoiGian = 1;
                truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);
                int dongDau_gtxd = truyvan.timDongDauNameSheet(s_xdCongTrinh.Name, "C", 2, "Gxd"), dongCuoi_gtxd = truyvan.timDongCuoiNameSheet(s_xdCongTrinh.Name, "C", 2, "Gtb");
                int soCongTrinh = 0;
                // Only rows with a non-null value in column B count, so blank rows inside the
                // marker range add no row to the reserve block.
                for (int i = dongDau_gtxd; i <= dongCuoi_gtxd; i++){
                    if (s_xdCongTrinh.Range["B" + i].Value != null)
                        soCongTrinh++;
                }
                // At least one row is kept, so the block between the markers never shrinks to zero
                // rows.
                if (soCongTrinh == 0)
                { soCongTrinh = 1; }
                int dongDau = truyvan.timDong_TheoNoiDungCot(s_dp, 1, "Gpmb1") + 1, dongCuoi = truyvan.timDong_TheoNoiDungCot(s_dp, 1, "Qlda1") - 1;
                // Sets the number of rows strictly between the "Gpmb1" and "Qlda1" markers to
                // soCongTrinh, so the loop below has exactly one row per filled source row.
                truyvan.themXoaSoLuongDong(s_dp, soCongTrinh, dongDau, dongCuoi);
                int soDongThem = 0;
                for (int i = dongDau_gtxd; i <= dongCuoi_gtxd; i++){
                    if (s_xdCongTrinh.Range["B" + i].Value != null)
                    {
                        // Writes link formulas into columns 4 and 5. For example, source row 12
                        // gives ='<sheet name>'!C12, taking the sheet name from s_xdCongTrinh.
                        s_dp.Cells[dongDau + soDongThem, 4].Value = "='" + s_xdCongTrinh.Name + "'!C" + i;
                        s_dp.Cells[dongDau + soDongThem, 5].Value = "='" + s_xdCongTrinh.Name + "'!D" + i;
                        soDongThem++;
                    }
                }


                int dongDau_bangnam_dp1 = truyvan.timDong_TheoNoiDungCot(s_dp, 1, "BTyle") + 1;
                int cotDau_bangnam_dp1 = truyvan.timCotTheoNoiDungNameSheet(s_dp.Name, 1, "Cdau")+1;
                int cotCuoi_bangnam_dp1 = truyvan.timCotTheoNoiDungNameSheet(s_dp.Name, 1, "Ccuoi");
                // The last year column comes from the resized width. For example, a first column
                // of 10 with tongThoiGian 5 gives cotCuoi 14.
                int cotCuoi = cotDau_bangnam_dp1 + tongThoiGian - 1;
                truyvan.themXoaSoLuongCot(s_dp, tongThoiGian, cotDau_bangnam_dp1, cotCuoi_bangnam_dp1);
                truyvan.keBangNamDuAnNgang(s_dp, dongDau_bangnam_dp1, cotDau_bangnam_dp1, cotCuoi);
                s_dp.Range[Chung.chuCaiTenCotExcel(cotDau_bangnam_dp1) + (dongDau_bangnam_dp1 + 4), Chung.chuCaiTenCotExcel(cotCuoi) + (dongDau_bangnam_dp1 + 4 + soCongTrinh + 5)].NumberFormat = "0.00%;(0.00%);\"-\"";
                // Each of the 1 + soCongTrinh + 4 rows gets a SUM of its year cells in the column
                // just left of the table. When every year share is set, that total should reach
                // 100%.
                for (int j = 0; j < 1 + soCongTrinh + 4; j++)
                {
                    s_dp.Cells[dongDau_bangnam_dp1 + 4 + j, cotDau_bangnam_dp1 - 1].Formula = "=SUM(" + Chung.chuCaiTenCotExcel(cotDau_bangnam_dp1) + (dongDau_bangnam_dp1 + 4 + j)+ ":"+ Chung.chuCaiTenCotExcel(cotCuoi) + (dongDau_bangnam_dp1 + 4 + j) + ")";
                }   
                Microsoft.Office.Interop.Excel.Range rng = s_dp.Range[Chung.chuCaiTenCotExcel(cotDau_bangnam_dp1) + (dongDau_bangnam_dp1 + 4), Chung.chuCaiTenCotExcel(cotCuoi) + (dongDau_bangnam_dp1 + 4 + soCongTrinh + 4)];
                // The formulas are built in one 2-D array and assigned with a single Range.Formula
                // call, not one interop call per cell.
                object[,] formulas = new object[1 + soCongTrinh + 4, tongThoiGian];
                for (int j = 0; j < tongThoiGian; j++)
                {
                    for (int i = 0; i < 1 + soCongTrinh + 4; i++)
                    {
                        // A year cell gets an equal share when its header year, from the row three
                        // below the table start, lies between the row's start in F and end in G.
                        // For example, F=2 and G=4 gives 1/3 (33.33%) in years 2, 3 and 4, and 0
                        // elsewhere.
                        formulas[i, j] = string.Format("=IF(AND({0}${1}>=$F{2},", Chung.chuCaiTenCotExcel(cotDau_bangnam_dp1+j), dongDau_bangnam_dp1+3, dongDau_bangnam_dp1+4+i) + string.Format("{0}${1}<=$G{2}),1/($G{3}-$F{4}+1),0)", Chung.chuCaiTenCotExcel(cotDau_bangnam_dp1 + j), dongDau_bangnam_dp1+3, dongDau_bangnam_dp1 + 4 + i, dongDau_bangnam_dp1 + 4 + i, dongDau_bangnam_dp1 + 4 + i);
                    }
                }
                rng.Formula = formulas;
                Chung.AutoMoRongCotExcel(s_dp, Chung.chuCaiTenCotExcel(cotDau_bangnam_dp1), Chung.chuCaiTenCotExcel(cotCuoi), dongDau_bangnam_dp1, dongDau_bangnam_dp1 + 4 + soCongTrinh + 5);
                s_dp.Range[Chung.chuCaiTenCotExcel(cotDau_bangnam_dp1) + (dongDau_bangnam_dp1 + 2), Chung.chuCaiTenCotExcel(cotCuoi) + (dongDau_bangnam_dp1 + 4 + soCongTrinh + 5)].Columns.AutoFit();
                // Columns from the period count given by timeFS_DenCB, timeCB and timeXD plus five onward
                // are hidden; this relies on the timeline values read above. When the periods end
                // before that column there is nothing to hide.
                if (cotDau_bangnam_dp1 + timeFS_DenCB + timeCB + timeXD + 5 <= cotCuoi)
                    s_dp.Range[Chung.chuCaiTenCotExcel(cotDau_bangnam_dp1 + timeFS_DenCB + timeCB + timeXD + 5) + dongDau_bangnam_dp1, Chung.chuCaiTenCotExcel(cotCuoi) + dongDau_bangnam_dp1].Columns.Hidden = true;
                // The first pass uses output column I, lookup column 6 and the block after
                // "BVat_", bounded by the "Gpmb2" and "Qlda2" markers.
                string cotTMDT1 = "I"; int cotVlookup1 = 6;
                int dongDauDG1 = truyvan.timDong_TheoNoiDungCot(s_dp, 1, "BVat_") + 1, dongGpmb1 = truyvan.timDong_TheoNoiDungCot(s_dp, 1, "Gpmb2") + 1, dongQlda1 = truyvan.timDong_TheoNoiDungCot(s_dp, 1, "Qlda2") - 1;
                tinhChiPhiDuPhong1(cotTMDT1, cotVlookup1, dongDau_bangnam_dp1, cotDau_bangnam_dp1, cotCuoi, dongDauDG1, soCongTrinh, dongGpmb1, dongQlda1);
                // The second pass repeats the calculation for column J and lookup column 7, using
                // the "BVat", "Gpmb3" and "Qlda3" markers.
                string cotTMDT2 = "J"; int cotVlookup2 = 7;
                int dongDauDG2 = truyvan.timDong_TheoNoiDungCot(s_dp, 1, "BVat") + 1, dongGpmb2 = truyvan.timDong_TheoNoiDungCot(s_dp, 1, "Gpmb3") + 1, dongQlda2 = truyvan.timDong_TheoNoiDungCot(s_dp, 1, "Qlda3") - 1;
                tinhChiPhiDuPhong1(cotTMDT2, cotVlookup2, dongDau_bangnam_dp1, cotDau_bangnam_dp1, cotCuoi, dongDauDG2, soCongTrinh, dongGpmb2, dongQlda2);
            }
            catch (Exception ex)
            {
                // The log entry is tagged with today's date in short form, appended to the add-in
                // name.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình tạo bảng Tiến độ sử dụng vốn. Bạn có thể thao tác lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục "+Bien.error_logPath,"Lỗi",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            finally
            {
                // Restores screen updating on both success and failure.
                truyvan.onScr(true);
            }
        }
        #endregion
    }
}
