using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    /// <summary>
    /// Chọn phương pháp lập Tổng mức đầu tư, lưu vào ô Bien.CellPP_TMDT (C22) của sheet ThongTin:
    /// 1 = chi phí xây dựng và chi phí thiết bị tính riêng (2.XDTB, TMDT), 2 = theo suất vốn đầu tư
    /// tổng hợp (_2.XDTB, _TMDT).
    /// </summary>
    public partial class frm_PPlapTMDT : Form
    {
        public frm_PPlapTMDT()
        {
            InitializeComponent();
        }

        private void frm_PPlapTMDT_Load(object sender, EventArgs e)
        {
            try
            {
                // Any value other than 1 or 2 leaves both options unchecked.
                int pp = Bien.loaiPP_TMDT();
                rdb_PP1.Checked = pp == 1;
                rdb_PP2.Checked = pp == 2;
            }
            catch (Exception loi)
            {
                Chung.ghiLoi(loi, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình đọc phương pháp lập TMĐT. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_dongY_Click(object sender, EventArgs e)
        {
            if (!rdb_PP1.Checked && !rdb_PP2.Checked)
            {
                MessageBox.Show("Bạn cần chọn phương pháp lập Tổng mức đầu tư!", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                Excel.Worksheet wsTT = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_thongTin] as Excel.Worksheet;
                // Stored as a number: the readers convert it with Convert.ToInt32 or compare its text with "1"/"2".
                wsTT.Range[Bien.CellPP_TMDT, Type.Missing].Value2 = rdb_PP1.Checked ? 1 : 2;
                this.Close();
            }
            catch (Exception loi)
            {
                Chung.ghiLoi(loi, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình lưu phương pháp lập TMĐT. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Huy_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
