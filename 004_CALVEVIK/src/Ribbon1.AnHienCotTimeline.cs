/*
 * Ribbon button handlers: one toggles whether the later timeline columns on a set of worksheets
 * are hidden, and the other copies one cell of the TMDT sheet over another. The toggle handler
 * builds two lists of sheet names from Bien.loaiPP_TMDT and Bien.loaiDoanhThu. It reads the
 * current state from a cell on the ThongTin sheet and passes each list to anHienNhomCotTheoSheet
 * with the same hide flag. It then writes the opposite state back to that cell, so the next click
 * reverses it. anHienNhomCotTheoSheet uses time markers from the shared Chung instance to decide
 * where hiding starts on each sheet.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using System.Collections.Generic;

namespace CALVEVIK
{
    public partial class Ribbon1 : RibbonBase
    {
        /// <summary>
        /// Shared helper used by both handlers for time markers, column searches and cell address
        /// lookups.
        /// </summary>
        Chung truyvan = new Chung();

        public Ribbon1()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary>
        /// Designer dispose pattern: the components container is released only on an explicit
        /// dispose, and then the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void btn_AnHienCotTimline_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Workbook oBook = Globals.ThisAddIn.Application.ActiveWorkbook;
                Microsoft.Office.Interop.Excel.Worksheet wbSheet = oBook.Worksheets["ThongTin"];

                // Nhom 1: VonDauTu
                List<string> nhomTimeLine_VonDauTu = new List<string>();

                // Only values 1 and 2 add the reserve and construction-capital sheets; any other
                // value leaves just the land sheet in this list.
                if (Bien.loaiPP_TMDT() == 1)
                {
                    nhomTimeLine_VonDauTu.Add(Bien.nameS_DuPhong);
                    nhomTimeLine_VonDauTu.Add(Bien.nameS_VonDTXD);
                }
                else if (Bien.loaiPP_TMDT() == 2)
                {
                    nhomTimeLine_VonDauTu.Add(Bien.nameS_DuPhong_);
                    nhomTimeLine_VonDauTu.Add(Bien.nameS_VonDTXD_);
                }

                nhomTimeLine_VonDauTu.Add(Bien.nameS_TienDat);


                // Nhom 2: bao cao xay dung 
                List<string> nhomTimeLine_BCKT = new List<string>();

                // For revenue type 2 the sheet names go into the first list instead of this one,
                // and type 3 splits them across both lists. Both lists get the same hide flag
                // below, so those sheets are toggled either way. Any other value adds nothing
                // here.
                if (Bien.loaiDoanhThu() == 1)
                {

                    nhomTimeLine_BCKT.Add(Bien.nameS_DoanhThu1);
                    nhomTimeLine_BCKT.Add(Bien.nameS_CPSX);
                    nhomTimeLine_BCKT.Add(Bien.nameS_VatTNDN1);
                    nhomTimeLine_BCKT.Add(Bien.nameS_LaiVay);
                    nhomTimeLine_BCKT.Add(Bien.nameS_DongTien);
                }
                else if (Bien.loaiDoanhThu() == 2)
                {
                    nhomTimeLine_VonDauTu.Add(Bien.nameS_DoanhThu2);
                    nhomTimeLine_VonDauTu.Add(Bien.nameS_CPBH);
                    nhomTimeLine_VonDauTu.Add(Bien.nameS_VatTNDN2);
                    nhomTimeLine_VonDauTu.Add(Bien.nameS_LaiVay);
                    nhomTimeLine_VonDauTu.Add(Bien.nameS_DongTien);
                }
                else if (Bien.loaiDoanhThu() == 3)
                {
                    nhomTimeLine_BCKT.Add(Bien.nameS_DoanhThu1);
                    nhomTimeLine_BCKT.Add(Bien.nameS_CPSX);
                    nhomTimeLine_BCKT.Add(Bien.nameS_VatTNDN);
                    nhomTimeLine_BCKT.Add(Bien.nameS_LaiVay);
                    nhomTimeLine_BCKT.Add(Bien.nameS_DongTien);

                    nhomTimeLine_VonDauTu.Add(Bien.nameS_DoanhThu2);
                    nhomTimeLine_VonDauTu.Add(Bien.nameS_CPBH);
                }

                // State code where 1 means the columns are currently hidden. Defaulting to 2 makes
                // the first click on a blank cell hide the columns. A value that fails to parse
                // leaves 0 and also takes the hide branch.
                int an_hien = 2;
                if ((wbSheet.Range[Bien.cellAnHienTimeLine].Value2) != null) // neu chua chay lau khi mo file excel
                {
                    int.TryParse(wbSheet.Range[Bien.cellAnHienTimeLine].Value2.ToString(), out an_hien);
                }

                if (an_hien == 1)
                {
                    // 1
                    anHienNhomCotTheoSheet(nhomTimeLine_VonDauTu, false);

                    // 2
                    anHienNhomCotTheoSheet(nhomTimeLine_BCKT, false);

                    // Store the opposite state so the next click reverses this one.
                    wbSheet.Range[Bien.cellAnHienTimeLine].Value2 = 2;
                }
                else
                {
                    // 1
                    anHienNhomCotTheoSheet(nhomTimeLine_VonDauTu, true);

                    // 2
                    anHienNhomCotTheoSheet(nhomTimeLine_BCKT, true);

                    wbSheet.Range[Bien.cellAnHienTimeLine].Value2 = 1;
                }
            }
            catch (Exception er)
            {
                // The error is logged under a tag carrying today's date, and the user then gets a
                // generic error dialog.
                Chung.ghiLoi(er, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Bạn kiểm tra kỹ lại bảng tính, sau đó thử tính năng sửa lỗi của phần mềm hoặc liên hệ phanmem.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Hides or shows, per anCot, the columns from a computed start up to just before the Ccuoi
        /// marker column on each named sheet. A failure on one sheet is recorded and the loop goes
        /// on, so one dialog at the end lists every sheet that was skipped.
        /// </summary>
        public void anHienNhomCotTheoSheet(List<string> nhomTimeLine, bool anCot)
        {
            Microsoft.Office.Interop.Excel.Workbook oBook = Globals.ThisAddIn.Application.ActiveWorkbook;
            int namLapDuAn, quyLapDuAn, thangLapDuAn, namCB, quyChuanBi, thangChuanBi, timeFS_DenCB, timeCB, timeXD, tongThoiGian;
            namLapDuAn = quyLapDuAn = thangLapDuAn = namCB = quyChuanBi = thangChuanBi = timeFS_DenCB = timeCB = timeXD = tongThoiGian = 1;

            // All markers start at 1 and are then filled by cacMocThoiGian; only timeFS_DenCB, timeCB and
            // timeXD are used here.
            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);

            string errorNhomSheets = "";

            foreach (var tenSheet in nhomTimeLine)
            {
                try
                {
                    // Blank names are reported and skipped without a worksheet lookup.
                    if (string.IsNullOrWhiteSpace(tenSheet))
                    {
                        errorNhomSheets += "Tên sheet bị rỗng.\n";
                        continue;
                    }

                    Microsoft.Office.Interop.Excel.Worksheet ws = oBook.Worksheets[tenSheet];

                    int cotDauAn = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Cdau");
                    // The range ends one column before Ccuoi, so the marker column itself keeps
                    // its state; a lookup result of 0 becomes -1 and fails the check below.
                    int cotCuoiAn = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Ccuoi") - 1;

                    if (cotDauAn <= 0 || cotCuoiAn <= 0)
                    {
                        errorNhomSheets += "Sheet " + tenSheet + ": không tìm thấy Cdau hoặc Ccuoi.\n";
                        continue;
                    }

                    // Columns up to timeFS_DenCB + timeCB + timeXD + timeKthacHienThi past Cdau stay
                    // visible; for example Cdau in column 5 with 2, 3, 4 and 1 starts hiding at
                    // column 15.
                    int cotDau = cotDauAn + timeFS_DenCB + timeCB + timeXD + Bien.timeKthacHienThi;
                    int cotCuoi = cotCuoiAn;

                    // When the visible span reaches past the end of the range, there are no
                    // columns left to toggle, and the sheet is reported instead.
                    if (cotDau > cotCuoi)
                    {
                        errorNhomSheets += "Sheet " + tenSheet + ": cotDauAn > cotCuoiAn.\n";
                        continue;
                    }

                    // Column numbers are turned into letters to build a whole-column range such as
                    // "O:T".
                    string cotAn1 = Chung.chuCaiTenCotExcel(cotDau);
                    string cotAn2 = Chung.chuCaiTenCotExcel(cotCuoi);

                    // The same flag is applied to the whole range, so repeated calls with the same
                    // anCot leave the sheet unchanged.
                    ws.Columns[cotAn1 + ":" + cotAn2].Hidden = anCot;
                }
                catch (Exception ex)
                {
                    errorNhomSheets += "Sheet " + tenSheet + ": " + ex.Message + "\n";
                }
            }

            // The message appears only if at least one sheet was skipped or failed.
            if (!string.IsNullOrWhiteSpace(errorNhomSheets))
            {
                MessageBox.Show("Một số sheet không xử lý được:\n\n" + errorNhomSheets,
                    "Thông báo ẩn/hiện timeline");
            }
        }

        private void btn_loiRepTMDT_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Workbook oBook = Globals.ThisAddIn.Application.ActiveWorkbook;
                
                // Only the first TMDT method gets this repair; for any other value the click does
                // nothing.
                if (Bien.loaiPP_TMDT() == 1)
                {
                    Worksheet wbSheet_01_TMDT = oBook.Sheets[Bien.nameS_TMDT] as Worksheet;

                    // Both addresses come from timDiaChiCell with the Vtm marker, using keys 9 and
                    // 10 respectively.
                    string ckDauGia = truyvan.timDiaChiCell(wbSheet_01_TMDT, 1, "Vtm", 1, "9");
                    string ckTMDT = truyvan.timDiaChiCell(wbSheet_01_TMDT, 1, "Vtm", 1, "10");

                    wbSheet_01_TMDT.Range[ckDauGia].ClearContents();
                    // Range.Copy with a destination pastes the source cell's content and
                    // formatting straight into the target, without going through the clipboard.
                    wbSheet_01_TMDT.Range[ckTMDT].Copy(wbSheet_01_TMDT.Range[ckDauGia]);
                }
            }

            catch (Exception er)
            {
                Chung.ghiLoi(er, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Bạn kiểm tra kỹ lại bảng tính, sau đó thử tính năng sửa lỗi của phần mềm hoặc liên hệ phanmem.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }
    }
}
