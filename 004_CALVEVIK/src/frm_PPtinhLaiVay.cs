using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    /// <summary>
    /// Chọn phương pháp tính lãi vay, lưu vào ô Bien.CellLoaiLaiVay (C26) của sheet ThongTin rồi lập
    /// lại bảng lãi vay (Ribbon1.resetLaiVay): 1 = lãi tính trên dư nợ bình quân đầu kỳ và cuối kỳ,
    /// 2 = lãi tính trên dư nợ đầu kỳ.
    /// </summary>
    public partial class frm_PPtinhLaiVay : Form
    {
        Chung truyvan = new Chung();

        public frm_PPtinhLaiVay()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Together with the no-activate style below, the dialog appears without taking focus from
        /// the Excel window.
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

        private void frm_PPtinhLaiVay_Load(object sender, EventArgs e)
        {
            try
            {
                // resetLaiVay treats 1 as the average balance and every other value as the opening balance.
                if (Bien.loaiLaiVay() == 1)
                {
                    rdb_duNoBinhQuan.Checked = true;
                }
                else
                {
                    rdb_duNoDauKy.Checked = true;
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
            try
            {
                truyvan.offScr();
                Excel.Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet sheet_thongTin = workbook.Sheets[Bien.nameS_thongTin] as Excel.Worksheet;
                Excel.Worksheet sheet_laiVay = workbook.Sheets[Bien.nameS_LaiVay] as Excel.Worksheet;

                sheet_thongTin.Range[Bien.CellLoaiLaiVay, Type.Missing].Value2 = rdb_duNoBinhQuan.Checked ? 1 : 2;

                // lập lại bảng lãi vay theo phương pháp vừa chọn
                Globals.Ribbons.Ribbon1.resetLaiVay();

                if (sheet_laiVay.Visible != Excel.XlSheetVisibility.xlSheetVisible)
                {
                    sheet_laiVay.Visible = Excel.XlSheetVisibility.xlSheetVisible;
                }
                sheet_laiVay.Activate();

                //Gọi ra hàm để hiện lại excel sau khi tắt.
                truyvan.HienExcelKhiDongWinform();
                Close();
            }
            catch (Exception loi)
            {
                Chung.ghiLoi(loi, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình lập bảng lãi vay. Bạn có thể thực hiện lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
