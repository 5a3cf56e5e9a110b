using System;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    /// <summary>
    /// Tra suất vốn đầu tư cho bảng Hầm mở rộng (sheet 2.1.HMR). Mở khi gõ mã vào cột B của dòng
    /// "S" (suất có hầm) hoặc "Snoi" (suất không hầm) của một bảng do btn_hamMoRong_Click tạo; dòng
    /// tiêu đề của bảng đọc G (suất vốn đầu tư, phương pháp 2), H (suất xây dựng) và I (suất thiết
    /// bị, phương pháp 1) của hai dòng này.
    /// </summary>
    public partial class frm_traSVDT_HMR : Form
    {
        Chung chung = new Chung();
        public frm_traSVDT_HMR()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Together with the no-activate style in CreateParams, this keeps the Excel window active
        /// when the form is shown, so the active cell that btn_dongY_Click reads stays where the
        /// user left it.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams param = base.CreateParams;
                param.ExStyle = param.ExStyle | 0x8000000;    // WS_EX_NOACTIVATE
                return param;
            }
        }

        private void frm_traSVDT_HMR_Load(object sender, EventArgs e)
        {
            txt_timKiem.Text = ThisAddIn.ma;
            try
            {
                // ThongTin!C5 chọn file suất vốn đầu tư theo năm công bố, như frm_traSuatVonDauTu.
                Excel.Worksheet wsTT = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_thongTin] as Excel.Worksheet;
                switch (Convert.ToInt32(wsTT.Range["C5"].Value2))
                {
                    case 2023:
                        Bien.nameDb_SVDT = Bien.nameDbSvdt2023;
                        break;
                    case 2024:
                        Bien.nameDb_SVDT = Bien.nameDbSvdt2024;
                        break;
                    case 2025:
                        Bien.nameDb_SVDT = Bien.nameDbSvdt2025;
                        break;
                }
                timKiemSVDT();
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình hiển thị Suất vốn đầu tư. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath + "", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_timKiem_Click(object sender, EventArgs e)
        {
            try
            {
                timKiemSVDT();
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath + "", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Nạp bảng suất vốn đầu tư rồi lọc theo từ khóa trong ô tìm kiếm (mã hiệu, tên công trình).
        /// </summary>
        private void timKiemSVDT()
        {
            DataTable tblCs = new DataTable();
            if (chung.selectDbSQLite(Bien.nameDb_SVDT, Bien.nameTb_SVDT, tblCs))
            {
                chung.timKiem(tblCs, txt_timKiem.Text, dgv_suatVDT);
            }
        }

        private void dgv_suatVDT_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataTable tblMoi = new DataTable();
            try
            {
                if (dgv_suatVDT.CurrentRow != null && dgv_suatVDT.CurrentRow.Cells["maBang"].Value != null)
                {
                    chung.selectDbSQLiteHuongDan(Bien.nameDb_SVDT, Bien.nameTb_HDSVDT, tblMoi, dgv_suatVDT.CurrentRow.Cells["maBang"].Value.ToString());
                    dgv_huongDan.DataSource = tblMoi;
                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath + "", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the first checked rate into the row just above the active cell (the row where the
        /// code was typed): B = mã hiệu, G = suất VĐT, H = suất XD, I = suất TB. The rates are
        /// written as they are; the XD sheet applies the sensitivity factor to the basement result.
        /// </summary>
        private void btn_dongY_Click(object sender, EventArgs e)
        {
            try
            {
                chung.offScr();
                Excel.Worksheet wsHMR = Globals.ThisAddIn.Application.ActiveSheet;
                int dong = Globals.ThisAddIn.Application.ActiveCell.Row - 1;

                foreach (DataGridViewRow row in dgv_suatVDT.Rows)
                {
                    if (wsHMR.Name == Bien.nameS_HamMR && row.Cells[0].Value != null && Convert.ToBoolean(row.Cells[0].Value) == true)
                    {
                        wsHMR.Range["B" + dong, Type.Missing].Value2 = giaTri(row, "maSVDT");
                        wsHMR.Range["G" + dong, Type.Missing].Value2 = giaTri(row, "suatVDT");
                        wsHMR.Range["H" + dong, Type.Missing].Value2 = giaTri(row, "suatXD");
                        wsHMR.Range["I" + dong, Type.Missing].Value2 = giaTri(row, "suatTB");
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình tra suất vốn Hầm mở rộng. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath + "", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                chung.onScr(true);
            }
            this.Close();
        }

        private static object giaTri(DataGridViewRow row, string cot)
        {
            object v = row.Cells[cot].Value;
            return v is DBNull ? null : v;
        }

        private void btn_thoat_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
