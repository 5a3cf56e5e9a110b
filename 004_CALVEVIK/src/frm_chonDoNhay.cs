/*
 * Lets the user pick exactly two of seven project factors for a two-way sensitivity table in the
 * active Excel workbook, then links those factors to the report sheet and hands off to the ribbon
 * to draw the table. On load, the checkboxes are restored from the Bien.Check flags. On confirm,
 * chonYeuTo_PhantichDoNhay checks the selection and rewrites each factor sheet's driver cell
 * through ganYeuToDoNhay. Then ganThongSoCheckboxVaoSheetThongTin stores the flags, and
 * btn_dongY_Click finds the table ranges, closes the form, shows Excel again and calls
 * chayDoNhay2BienDong. Cell addresses come from truyvan lookups keyed by text such as Ccuoi,
 * Dnhay1 and Dong1.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CheckBox = System.Windows.Forms.CheckBox;

namespace CALVEVIK
{
    public partial class frm_chonDoNhay : Form
    {
        /// <summary>
        /// Shared helper used for every cell-address lookup and for showing Excel again after the
        /// form closes.
        /// </summary>
        Chung truyvan = new Chung();

        public frm_chonDoNhay()
        {
            InitializeComponent();
        }

        private void btn_dongY_Click(object sender, EventArgs e)
        {
            try
            {
                Worksheet wsBaoCao = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_BaoCao] as Worksheet;

                // Validation runs before the flags are saved, so a rejected selection writes
                // nothing to the workbook.
                if (!chonYeuTo_PhantichDoNhay())
                    return;

                ganThongSoCheckboxVaoSheetThongTin();

                // These lookups use the same keys as chonYeuTo_PhantichDoNhay, so oDoNhay1 and
                // oDoNhay2 are the same cells the two selected factor sheets were just linked to.
                int soCotCCuoi = truyvan.timCotTheoNoiDungNameSheet(wsBaoCao.Name, 1, "Ccuoi");


                string cellDoNhay1 = truyvan.timDiaChiCell(wsBaoCao, soCotCCuoi + 1, "Dnhay1", 1, "Ccuoi");
                string cellDoNhay2 = truyvan.timDiaChiCell(wsBaoCao, soCotCCuoi + 1, "Dnhay2", 1, "Giatri2");

                Range oDoNhay1 = wsBaoCao.Range[cellDoNhay1];
                Range oDoNhay2 = wsBaoCao.Range[cellDoNhay2];

                // vungBang runs from the Dong1/Giatri6 cell to the Dong2/Ccuoi cell. vungKetQua
                // starts at Dnhay2/Giatri4 and shares that same bottom-right corner.
                Range vungBang = wsBaoCao.Range[truyvan.timDiaChiCell(wsBaoCao, soCotCCuoi + 1, "Dong1", 1, "Giatri6"), truyvan.timDiaChiCell(wsBaoCao, soCotCCuoi + 1, "Dong2", 1, "Ccuoi")];
                Range vungKetQua = wsBaoCao.Range[truyvan.timDiaChiCell(wsBaoCao, soCotCCuoi + 1, "Dnhay2", 1, "Giatri4"), truyvan.timDiaChiCell(wsBaoCao, soCotCCuoi + 1, "Dong2", 1, "Ccuoi")];

                // Every range is resolved before the form closes, so the ribbon call needs nothing
                // from this form. The table is then built with Excel visible again.
                this.Close();
                /// trả lại excel lên
                truyvan.HienExcelKhiDongWinform();
                /// tiến hành vẽ bảng độ nhạy
                Globals.Ribbons.Ribbon1.chayDoNhay2BienDong(wsBaoCao, vungBang, oDoNhay1, oDoNhay2, vungKetQua);
            }
            catch (Exception ex)
            {
                /// ghi nhận lỗi trong quá trình sử dụng
                Chung.ghiLoi(ex, "CALVEVIK" + System.DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình chạy bảng độ nhạy của dự án. Bạn có thể thử lại hoặc liên hệ support-desk.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns true only when exactly two boxes are checked and the report sheet cast succeeds.
        /// In that case every factor is first reset to 100%, then the two chosen ones are linked to
        /// the report's sensitivity input cells and their titles are written.
        /// </summary>
        private bool chonYeuTo_PhantichDoNhay()
        {
            Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;

            if (wb == null)
            {
                MessageBox.Show(this, "Không tìm thấy Workbook đang mở.", "Thông báo",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Lấy tất cả CheckBox nằm trong grb_Chekbox
            var checkBoxes = grb_Chekbox.Controls.OfType<CheckBox>().ToList();

            // Selection order follows grb_Chekbox.Controls, which is the designer's Add order:
            // laiVay, CPBH, CPSX, Dthu2, Dthu1, tienDat, XD. For example, if XD and laiVay are
            // checked, cb1 is laiVay and drives Dnhay1, while XD drives Dnhay2.
            var selectedCheckBoxes = checkBoxes
                .Where(cb => cb.Checked)
                .ToList();

            // Zero, one or three or more checked boxes all land here, and nothing is written.
            if (selectedCheckBoxes.Count != 2)
            {
                MessageBox.Show(this,
                    "Vui lòng chọn đúng 2 yếu tố để phân tích độ nhạy 2 chiều.",
                    "Thông báo",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return false;
            }

            CheckBox cb1 = selectedCheckBoxes[0];
            CheckBox cb2 = selectedCheckBoxes[1];

            Worksheet wsBaoCao = wb.Sheets[Bien.nameS_BaoCao] as Worksheet;
            if (wsBaoCao == null)
            {
                MessageBox.Show(this, "Không tìm thấy sheet Báo cáo.", "Thông báo",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // xác định vị trí cột
            int soCotCCuoi = truyvan.timCotTheoNoiDungNameSheet(wsBaoCao.Name, 1, "Ccuoi");

            string cellDoNhay1 = truyvan.timDiaChiCell(wsBaoCao, soCotCCuoi + 1,
                "Dnhay1",
                1,
                "Ccuoi");

            string cellDoNhay2 = truyvan.timDiaChiCell(wsBaoCao, soCotCCuoi + 1,
                "Dnhay2",
                1,
                "Giatri2");

            string cellTenYeuTo1 = truyvan.timDiaChiCell(wsBaoCao, soCotCCuoi + 1,
                "Ten1",
                1,
                "Giatri4");
			string cellTenYeuTo2 = truyvan.timDiaChiCell(wsBaoCao, soCotCCuoi + 1,
				"Ten2",
				1,
				"Giatri5");
			// Reset pass over all seven boxes. Passing duocChon false writes =100% to each
			// factor's driver cell, so only the two selected factors vary. The empty cell strings
			// are never used on this path.
			foreach (var cb in checkBoxes)
            {
                ganYeuToDoNhay(
                    wb,
                    wsBaoCao,
                    cb,
                    "",
                    "",
                    false
                );
            }

            // The first selected factor is bound to Dnhay1 and title cell Ten1; the second, below,
            // is bound to Dnhay2 and Ten2.
            ganYeuToDoNhay(
                wb,
                wsBaoCao,
                cb1,
                cellDoNhay1,
                cellTenYeuTo1,
                true
            );

            // ---- gán yếu tố đã chọn ----
            ganYeuToDoNhay(
                wb,
                wsBaoCao,
                cb2,
                cellDoNhay2,
                cellTenYeuTo2,
                true
            );

            return true;
        }




        /// <summary>
        /// Writes link into the driver cell of the factor sheet that matches cb. When selected,
        /// link points at the report cell. For a report sheet named Bao cao and cell D5, it becomes
        /// ='Bao cao'!D5; the quotes keep names with spaces valid. If the factor sheet does not
        /// cast to a Worksheet, the method returns without writing anything.
        /// </summary>
        private void ganYeuToDoNhay(Workbook wb, Worksheet wsBaoCao, CheckBox cb, string cellLinkBaoCao, string cellTenYeuTo, bool duocChon)
        {
            string link;

            if (duocChon)
            {
                link = "='" + wsBaoCao.Name + "'!" + cellLinkBaoCao;
            }
            else
            {
                link = "=100%";
            }


            if (cb.Equals(ckb_XD))
            {
                Worksheet xayDung = null;
                // The construction sheet depends on loaiPP_TMDT. Any value other than 1 or 2
                // leaves xayDung null, and the factor is skipped. Unlike the fixed C3 cell on the
                // other sheets, this driver cell is found by lookup.
                if (Bien.loaiPP_TMDT() == 1)
                    xayDung = wb.Sheets[Bien.nameS_XD] as Worksheet;
                else if (Bien.loaiPP_TMDT() == 2)
                    xayDung = wb.Sheets[Bien.nameS_XD_] as Worksheet;

                if (xayDung == null) return;

                var cellToChange = truyvan.timDiaChiCell(xayDung, 1, "Dnhay", 1, "15");
                xayDung.Range[cellToChange].Formula = link;
                if (duocChon)
                {
                    // The title is written only for a selected factor, so the reset pass never
                    // touches report cells.
                    wsBaoCao.Range[cellTenYeuTo].Value2 = "CHI PHÍ ĐẦU TƯ XÂY DỰNG";
                }
            }
            else if (cb.Equals(ckb_tienDat))
            {
                Worksheet tienDat = wb.Sheets[Bien.nameS_TienDat] as Worksheet;
                if (tienDat == null) return;
                tienDat.Range["C3"].Formula = link;
                if (duocChon)
                {
                    wsBaoCao.Range[cellTenYeuTo].Value2 = "TIỀN SỬ DỤNG ĐẤT, THUÊ ĐẤT TRẢ TIỀN 1 LẦN";
                }
            }
            else if (cb.Equals(ckb_Dthu1))
            {
                Worksheet doanhThu1 = wb.Sheets[Bien.nameS_DoanhThu1] as Worksheet;
                if (doanhThu1 == null) return;
                doanhThu1.Range["C3"].Formula = link;
                if (duocChon)
                {
                    wsBaoCao.Range[cellTenYeuTo].Value2 = "DOANH THU TỪ HOẠT ĐỘNG SẢN XUẤT VẬN HÀNH";
                }
            }
            else if (cb.Equals(ckb_Dthu2))
            {
                Worksheet doanhThu2 = wb.Sheets[Bien.nameS_DoanhThu2] as Worksheet;
                if (doanhThu2 == null) return;
                doanhThu2.Range["C3"].Formula = link;
                if (duocChon)
                {
                    wsBaoCao.Range[cellTenYeuTo].Value2 = "DOANH THU TỪ BÁN SẢN PHẨM HÌNH THÀNH TỪ XÂY DỰNG";
                }
            }
            else if (cb.Equals(ckb_CPSX))
            {
                Worksheet cpsx = wb.Sheets[Bien.nameS_CPSX] as Worksheet;
                if (cpsx == null) return;
                cpsx.Range["C3"].Formula = link;
                if (duocChon)
                {
                    wsBaoCao.Range[cellTenYeuTo].Value2 = "CHI PHÍ SẢN XUẤT VẬN HÀNH";
                }
            }
            else if (cb.Equals(ckb_CPBH))
            {
                Worksheet cpbh = wb.Sheets[Bien.nameS_CPBH] as Worksheet;
                if (cpbh == null) return;
                cpbh.Range["C3"].Formula = link;
                if (duocChon)
                {
                    wsBaoCao.Range[cellTenYeuTo].Value2 = "CHI PHÍ BÁN SẢN PHẨM HÌNH THÀNH TỪ XÂY DỰNG";
                }
            }
            else if (cb.Equals(ckb_laiVay))
            {
                Worksheet laiVay = wb.Sheets[Bien.nameS_LaiVay] as Worksheet;
                if (laiVay == null) return;
                laiVay.Range["C3"].Formula = link;
                if (duocChon)
                {
                    wsBaoCao.Range[cellTenYeuTo].Value2 = "LÃI VAY CỦA DỰ ÁN";
                }
            }
        }

        /// <summary>
        /// Stores each box as 1 or 0 in cells named by Bien on the info sheet. This matches the ==
        /// 1 test that frm_chonDoNhay_Load applies to the Bien.Check values.
        /// </summary>
        private void ganThongSoCheckboxVaoSheetThongTin()
        {
            Worksheet wsThongTin = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_thongTin] as Worksheet;

            wsThongTin.Range[Bien.CellCheckXayDung].Value = ckb_XD.Checked ? 1 : 0;
            wsThongTin.Range[Bien.CellCheckDat].Value = ckb_tienDat.Checked ? 1 : 0;
            wsThongTin.Range[Bien.CellCheckDthu1].Value = ckb_Dthu1.Checked ? 1 : 0;
            wsThongTin.Range[Bien.CellCheckDthu2].Value = ckb_Dthu2.Checked ? 1 : 0;
            wsThongTin.Range[Bien.CellCheckCPSX].Value = ckb_CPSX.Checked ? 1 : 0;
            wsThongTin.Range[Bien.CellCheckCPBH].Value = ckb_CPBH.Checked ? 1 : 0;
            wsThongTin.Range[Bien.CellCheckLaiVay].Value = ckb_laiVay.Checked ? 1 : 0;
        }

        /// <summary>
        /// Closing here writes nothing to the workbook; earlier formulas and flags stay as they
        /// were.
        /// </summary>
        private void btn_Thoat_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frm_chonDoNhay_Load(object sender, EventArgs e)
        {
            Worksheet wsThongTin = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_thongTin] as Worksheet;

            // A box is checked only when its flag is exactly 1; any other value leaves it
            // unchecked.
            ckb_XD.Checked = Bien.CheckXayDung() == 1;
            ckb_tienDat.Checked = Bien.CheckDat() == 1;
            ckb_Dthu1.Checked = Bien.CheckDthu1() == 1;
            ckb_Dthu2.Checked = Bien.CheckDthu2() == 1;
            ckb_CPSX.Checked = Bien.CheckCPSX() == 1;
            ckb_CPBH.Checked = Bien.CheckCPBH() == 1;
            ckb_laiVay.Checked = Bien.CheckLaiVay() == 1;
        }
    }
}
