using System;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    public partial class Ribbon1 : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// Fills the period table on sVDT: 4 + demHMXD rows from dongDauVon, tongThoiGian columns
        /// from cotDauKeBang. Row order is total, base row, demHMXD item rows, GPMB, other.
        /// </summary>
        void tinhTienDo_VDTXD2(int demHMXD, int dongDauVon, int cotDauKeBang, int dongGbt_DuPhong, int dongDauHM, int dongCuoiHM)
        {
            Excel.Workbook wbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            Excel.Worksheet sDP = (Excel.Worksheet)wbook.Sheets[Bien.nameS_DuPhong_];
            Excel.Worksheet sXD = (Excel.Worksheet)wbook.Sheets[Bien.nameS_XD_];
            Excel.Worksheet sVDT = (Excel.Worksheet)wbook.Sheets[Bien.nameS_VonDTXD_];
            Excel.Worksheet sTMDT = (Excel.Worksheet)wbook.Sheets[Bien.nameS_TMDT_];

            int namLapDuAn = 1, quyLapDuAn = 1, thangLapDuAn = 1, namCB = 1, quyChuanBi = 1, thangChuanBi = 1, timeFS_DenCB = 1, timeCB = 1;
            int timeXD = 1, tongThoiGian = 1;
            // Filled by ref; the 1s only satisfy definite assignment.
            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB,
                                             ref timeCB, ref timeXD, ref tongThoiGian);
            truyvan.themXoaSoLuongDong(sVDT, demHMXD, dongDauHM, dongCuoiHM);

            int dongdau2 = truyvan.timDongDauNameSheet(sXD.Name, "C", 2, "Gdtxd");
            int dongCuoi2 = truyvan.timDongCuoiNameSheet(sXD.Name, "C", 2, "Gtc");

            int dem = 0;
            // Labels start at dongDauVon + 2, the first item row; they match the items only when
            // demHMXD rows between Gdtxd and Gtc have a value in column B.
            for (int i = dongdau2; i <= dongCuoi2; i++)
            {
                if (sXD.Range["B" + i, Type.Missing].Value != null)
                {
                    sVDT.Cells[dongDauVon + 2 + dem, 4] = "='" + sXD.Name + "'!C" + i;  //Lấy tên DTXD
                    sVDT.Cells[dongDauVon + 2 + dem, 5] = "='" + sXD.Name + "'!D" + i;
                    dem++;
                }
            }
            //==========================================================================
            Excel.Range r1 = sVDT.Range[Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + dongDauVon, Chung.chuCaiTenCotExcel(cotDauKeBang - 1) + (dongDauVon + 1 + demHMXD + 2)];
            // Example: demHMXD 3 and dongDauVon 10 give rows 10 to 16, each summing its own period
            // columns into column cotDauKeBang - 1. The array shape must match r1.
            object[,] d1 = new object[2 + demHMXD + 2, 1];
            for (int i = 0; i < 2 + demHMXD + 2; i++)
            {
                d1[i, 0] = "=sum(" + Chung.chuCaiTenCotExcel(cotDauKeBang) + (dongDauVon + i) + ":" + Chung.chuCaiTenCotExcel(cotDauKeBang + tongThoiGian - 1) + (dongDauVon + i) + ")";
            }
            r1.Formula = d1;

            Excel.Range r = sVDT.Range[Chung.chuCaiTenCotExcel(cotDauKeBang) + dongDauVon, Chung.chuCaiTenCotExcel(cotDauKeBang + tongThoiGian - 1) + (dongDauVon + 1 + demHMXD + 2)];
            object[,] d = new object[2 + demHMXD + 2, tongThoiGian];

            // Period i reads sDP column cotDP + i, counting from the column right of the Cdau
            // header in row 1.
            int cotDP = truyvan.timCotTheoNoiDungNameSheet(sDP.Name, 1, "Cdau") + 1;
            for (int i = 0; i < tongThoiGian; i++)
            { //duyệt qua các cột
                //tiền đầu tư theo kế hoạch
                d[0, i] = "=sum(" + Chung.chuCaiTenCotExcel(cotDauKeBang + i) + (dongDauVon + 1) + ":" + Chung.chuCaiTenCotExcel(cotDauKeBang + i) + (dongDauVon + 1 + demHMXD + 2) + ")";
                // Each cell is a base value times (1 + row dongGbt_DuPhong + demHMXD + 4) times (1
                // + row dongGbt_DuPhong + demHMXD + 6). With dongGbt_DuPhong 20 and demHMXD 3:
                // base 20, items 21 to 23, GPMB 24, other 25, factors 27 and 29.
                d[1, i] =
                    string.Format("='{0}'!{1}{2}*", sDP.Name, Chung.chuCaiTenCotExcel(cotDP + i), dongGbt_DuPhong) +
                    string.Format("(1+'{0}'!{1}{2})*", sDP.Name, Chung.chuCaiTenCotExcel(cotDP + i), dongGbt_DuPhong + demHMXD + 4) +
                    string.Format("(1+'{0}'!{1}{2})", sDP.Name, Chung.chuCaiTenCotExcel(cotDP + i), dongGbt_DuPhong + demHMXD + 6);
                for (int j = 1; j <= demHMXD; j++)
                { //duyệt qua các hạng mục trừ GPMB và Khác
                    d[1 + j, i] =
                        string.Format("='{0}'!{1}{2}*", sDP.Name, Chung.chuCaiTenCotExcel(cotDP + i), dongGbt_DuPhong + j) +
                        string.Format("(1+'{0}'!{1}{2})*", sDP.Name, Chung.chuCaiTenCotExcel(cotDP + i), dongGbt_DuPhong + demHMXD + 4) +
                        string.Format("(1+'{0}'!{1}{2})", sDP.Name, Chung.chuCaiTenCotExcel(cotDP + i), dongGbt_DuPhong + demHMXD + 6);
                }
                //Tiền GPMB
                d[1 + demHMXD + 1, i] =
                    string.Format("='{0}'!{1}{2}*", sDP.Name, Chung.chuCaiTenCotExcel(cotDP + i), dongGbt_DuPhong + demHMXD + 1) +
                    string.Format("(1+'{0}'!{1}{2})*", sDP.Name, Chung.chuCaiTenCotExcel(cotDP + i), dongGbt_DuPhong + demHMXD + 4) +
                    string.Format("(1+'{0}'!{1}{2})", sDP.Name, Chung.chuCaiTenCotExcel(cotDP + i), dongGbt_DuPhong + demHMXD + 6);

                //Tiền khác                                                     
                d[1 + demHMXD + 2, i] =
                    string.Format("='{0}'!{1}{2}*", sDP.Name, Chung.chuCaiTenCotExcel(cotDP + i), dongGbt_DuPhong + demHMXD + 2) +
                    string.Format("(1+'{0}'!{1}{2})*", sDP.Name, Chung.chuCaiTenCotExcel(cotDP + i), dongGbt_DuPhong + demHMXD + 4) +
                    string.Format("(1+'{0}'!{1}{2})", sDP.Name, Chung.chuCaiTenCotExcel(cotDP + i), dongGbt_DuPhong + demHMXD + 6);
            }

            r.Formula = d;
        }

        private void btn_lapBangPhanBoTheoHM_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                Excel.Workbook wbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet sthT = (Excel.Worksheet)wbook.Sheets[Bien.nameS_thongTin];
                Excel.Worksheet s1HM = (Excel.Worksheet)wbook.Sheets[Bien.nameS_PhanBoHM];
                Excel.Worksheet s2HM = (Excel.Worksheet)wbook.Sheets[Bien.nameS_PhanBoHM_];
                if (Bien.loaiPP_TMDT() == 1)
                {
                    resetPhanBoHM_1();
                    // Shown before the other is hidden, as Excel keeps one sheet visible, and
                    // before Activate, which fails on a hidden sheet.
                    if (s1HM.Visible != Excel.XlSheetVisibility.xlSheetVisible)
                    {
                        s1HM.Visible = Excel.XlSheetVisibility.xlSheetVisible;
                    }
                    if (s2HM.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                    {
                        // Very hidden sheets cannot be unhidden from Excel's menu. Other
                        // loaiPP_TMDT values change nothing.
                        s2HM.Visible = Excel.XlSheetVisibility.xlSheetVeryHidden;
                    }
                    s1HM.Activate();

                }
                else if (Bien.loaiPP_TMDT() == 2)
                {
                    resetPhanBoHM_2();
                    if (s2HM.Visible != Excel.XlSheetVisibility.xlSheetVisible)
                    {
                        s2HM.Visible = Excel.XlSheetVisibility.xlSheetVisible;
                    }
                    if (s1HM.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                    {
                        s1HM.Visible = Excel.XlSheetVisibility.xlSheetVeryHidden;
                    }
                    s2HM.Activate();
                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                System.Windows.Forms.MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ support.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath,
                                                     "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit, including after a logged error.
                truyvan.onScr(true);
            }

        }
    }
}
