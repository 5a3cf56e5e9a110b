using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    /// <summary>
    /// Nhập thông tin chung của dự án vào sheet ThongTin (sheet ẩn): năm công bố suất vốn đầu tư
    /// (C5), dự án tại Hà Nội (C23), đơn vị thời gian (B10: 1 năm, 2 quý, 3 tháng), các mốc thời
    /// gian (B11..D12), thời gian chuẩn bị và xây dựng (B13, B14) và tổng số kỳ tính toán
    /// (B17/C17/D17). Các ô này được Chung.cacMocThoiGian và các bảng tính đọc lại.
    /// </summary>
    public partial class frmThongTinDuAn : Form
    {
        Chung truyvan = new Chung();
        Excel.Worksheet wsTT;

        public frmThongTinDuAn()
        {
            InitializeComponent();
        }

        private void frmThongTinDuAn_Load(object sender, EventArgs e)
        {
            try
            {
                wsTT = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_thongTin] as Excel.Worksheet;

                // A year other than those listed leaves the box empty, and OK then keeps C5.
                cbb_namSVDT.SelectedIndex = cbb_namSVDT.Items.IndexOf(docSo("C5").ToString());
                ckb_haNoi.Checked = docSo("C23") == 1;
                ganSo(nud_namLap, "B11");
                ganSo(nud_namCB, "B12");
                ganSo(nud_thoiGianCB, "B13");
                ganSo(nud_thoiGianXD, "B14");

                // Setting the unit raises cbb_loaiThoiGian_SelectedIndexChanged, which reads the
                // cells that depend on it.
                int loai = docSo(Bien.CellLoaiThoiGian);
                cbb_loaiThoiGian.SelectedIndex = (loai >= 1 && loai <= 3) ? loai - 1 : 0;
            }
            catch (Exception loi)
            {
                Chung.ghiLoi(loi, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình Load thông tin dự án. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Cột của các ô phụ thuộc đơn vị thời gian, như Chung.mocThoiGian_* đọc: năm → B, quý → C,
        /// tháng → D (ví dụ kỳ bắt đầu nghiên cứu ở C11 hoặc D11, tổng số kỳ ở B17, C17 hoặc D17).
        /// </summary>
        private string cotTheoDonVi()
        {
            return ((char)('B' + cbb_loaiThoiGian.SelectedIndex)).ToString();
        }

        private void cbb_loaiThoiGian_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (wsTT == null) return;
            string cot = cotTheoDonVi();
            bool coKy = cbb_loaiThoiGian.SelectedIndex > 0;
            nud_kyLap.Enabled = coKy;
            nud_kyCB.Enabled = coKy;
            nud_kyLap.Maximum = cbb_loaiThoiGian.SelectedIndex == 1 ? 4 : 12;
            nud_kyCB.Maximum = nud_kyLap.Maximum;
            if (coKy)
            {
                ganSo(nud_kyLap, cot + "11");
                ganSo(nud_kyCB, cot + "12");
            }
            ganSo(nud_tongThoiGian, cot + "17");
        }

        private void btn_dongY_Click(object sender, EventArgs e)
        {
            try
            {
                truyvan.offScr();
                string cot = cotTheoDonVi();
                if (cbb_namSVDT.SelectedIndex >= 0)
                {
                    wsTT.Range["C5", Type.Missing].Value2 = Convert.ToInt32(cbb_namSVDT.Text);
                }
                wsTT.Range["C23", Type.Missing].Value2 = ckb_haNoi.Checked ? 1 : 0;
                wsTT.Range[Bien.CellLoaiThoiGian, Type.Missing].Value2 = cbb_loaiThoiGian.SelectedIndex + 1;
                wsTT.Range["B11", Type.Missing].Value2 = (int)nud_namLap.Value;
                wsTT.Range["B12", Type.Missing].Value2 = (int)nud_namCB.Value;
                wsTT.Range["B13", Type.Missing].Value2 = (int)nud_thoiGianCB.Value;
                wsTT.Range["B14", Type.Missing].Value2 = (int)nud_thoiGianXD.Value;
                // With a yearly timeline the quarter and month cells are not read, so they are kept.
                if (cbb_loaiThoiGian.SelectedIndex > 0)
                {
                    wsTT.Range[cot + "11", Type.Missing].Value2 = (int)nud_kyLap.Value;
                    wsTT.Range[cot + "12", Type.Missing].Value2 = (int)nud_kyCB.Value;
                }
                wsTT.Range[cot + "17", Type.Missing].Value2 = (int)nud_tongThoiGian.Value;
                this.Close();
            }
            catch (Exception loi)
            {
                Chung.ghiLoi(loi, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình lưu thông tin dự án. Bạn có thể thực hiện lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                truyvan.onScr(true);
            }
        }

        private void btn_Huy_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reads a cell's displayed text as an integer, as Chung.mocThoiGian_* do; anything else gives 0.
        /// </summary>
        private int docSo(string o)
        {
            int giaTri;
            int.TryParse(Convert.ToString(wsTT.Range[o, Type.Missing].Text), out giaTri);
            return giaTri;
        }

        private void ganSo(NumericUpDown nud, string o)
        {
            nud.Value = Math.Min(nud.Maximum, Math.Max(nud.Minimum, docSo(o)));
        }
    }
}
