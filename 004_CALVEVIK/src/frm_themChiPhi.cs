using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    /// <summary>
    /// Thêm một khoản chi phí vào bảng chi phí (8.CPSX hoặc 8.CPBH) tại ô đang chọn: lưu phương
    /// pháp tính vào ô Bien.CellPPtinhChiPhi (B64) của sheet ThongTin rồi chạy
    /// Ribbon1.resetThemChiPhi trên sheet đang mở.
    /// </summary>
    public partial class frm_themChiPhi : Form
    {
        Chung truyvan = new Chung();

        public frm_themChiPhi()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Together with the no-activate style below, Excel keeps its active sheet and active cell,
        /// which is where resetThemChiPhi adds the new cost rows.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParamsVar = base.CreateParams;
                createParamsVar.ExStyle |= 0x08000000;  // WS_EX_NOACTIVATE
                return createParamsVar;
            }
        }

        private void frm_themChiPhi_Load(object sender, EventArgs e)
        {
            try
            {
                // B64 holds 1 to 4 in the order of the options; any other value checks none.
                RadioButton[] cacPhuongPhap = { rdb_PP1, rdb_PP2, rdb_PP3, rdb_PP4 };
                int pp = Bien.PP_tinhChiPhi();
                if (pp >= 1 && pp <= cacPhuongPhap.Length)
                {
                    cacPhuongPhap[pp - 1].Checked = true;
                }
            }
            catch (Exception loi)
            {
                Chung.ghiLoi(loi, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_dongY_Click(object sender, EventArgs e)
        {
            int pp = rdb_PP1.Checked ? 1 : rdb_PP2.Checked ? 2 : rdb_PP3.Checked ? 3 : rdb_PP4.Checked ? 4 : 0;
            if (pp == 0)
            {
                MessageBox.Show("Bạn cần chọn phương pháp tính chi phí trước khi thêm chi phí!", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                truyvan.offScr();
                Excel.Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet sheet_thongTin = workbook.Sheets[Bien.nameS_thongTin] as Excel.Worksheet;
                Excel.Worksheet sheet_chiPhi = Globals.ThisAddIn.Application.ActiveSheet;

                sheet_thongTin.Range[Bien.CellPPtinhChiPhi, Type.Missing].Value2 = pp;

                // thêm dòng chi phí tại ô đang chọn (chỉ trên sheet 8.CPSX hoặc 8.CPBH)
                Globals.Ribbons.Ribbon1.resetThemChiPhi(sheet_chiPhi);

                //Gọi ra hàm để hiện lại excel sau khi tắt.
                truyvan.HienExcelKhiDongWinform();
                Close();
            }
            catch (Exception loi)
            {
                Chung.ghiLoi(loi, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình thêm chi phí. Bạn có thể thực hiện lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                truyvan.onScr(true);
            }
        }

        private void btn_Thoat_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
