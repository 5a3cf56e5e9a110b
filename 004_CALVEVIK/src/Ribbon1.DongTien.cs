using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    public partial class Ribbon1
    {
        /// <summary>
        /// Resets the cash-flow sheet, reveals it if hidden and brings it forward; any failure
        /// is logged and the user is shown the error-log folder.
        /// </summary>
        private void btn_dongTien1_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                truyvan.offScr();
                Excel.Worksheet sheet = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_DongTien] as Excel.Worksheet;
                resetDongTien();
                // A sheet hidden in either way is made visible before Activate.
                if (sheet.Visible != XlSheetVisibility.xlSheetVisible) sheet.Visible = XlSheetVisibility.xlSheetVisible;
                sheet.Activate();
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình lập dòng tiền và phân tích hiệu quả tài chính. Bạn hãy thử lập lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on success and failure alike, so screen state changed by offScr is always
                // handed back.
                truyvan.onScr(true);
            }
        }
    }
}
