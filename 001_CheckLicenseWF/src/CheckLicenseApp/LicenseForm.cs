using System;
using System.Windows.Forms;

namespace CheckLicenseApp
{
    /// <summary>
    /// Opened when no valid licence is stored: shows this machine's device ID for the vendor and
    /// registers the licence key the vendor sends back.
    /// </summary>
    public partial class LicenseForm : Form
    {
        public LicenseForm()
        {
            InitializeComponent();
        }

        private void LicenseForm_Load(object sender, EventArgs e)
        {
            txt_maThietBi.Text = LicenseChecker.GetDeviceID();
        }

        private void btn_dangKy_Click(object sender, EventArgs e)
        {
            if (LicenseChecker.TryRegister(txt_maKichHoat.Text.Trim()))
            {
                // Giấy phép hợp lệ: mở MainForm, đóng nó thì thoát phần mềm.
                Hide();
                using (MainForm f = new MainForm())
                {
                    f.ShowDialog();
                }
                Close();
            }
            else
            {
                MessageBox.Show("Mã kích hoạt không hợp lệ. Vui lòng kiểm tra lại hoặc liên hệ vendor.example.", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
