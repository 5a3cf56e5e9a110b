using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CheckLicenseWF
{
    /// <summary>
    /// Runs the update helper (UpdateHelper, beside this program) for the offered version and shows
    /// its outcome; DialogResult.OK only when the helper exits with 0.
    /// </summary>
    public partial class frmUpdate : Form
    {
        private readonly string version;
        /// <summary>
        /// Stays -1 when the helper never starts or throws, so the dialog then reports failure and
        /// returns Abort.
        /// </summary>
        private int maThoat = -1;

        public frmUpdate(string version)
        {
            InitializeComponent();
            this.version = version;
            lbl_phienBan.Text = "Đang cài đặt phiên bản " + version + "...";
        }

        private async void frmUpdate_Shown(object sender, EventArgs e)
        {
            string helper = Path.Combine(BienWF.pathSetup, "UpdateHelper");
            // The ".exe" suffix is added only when that file exists; otherwise the bare name is
            // started.
            if (File.Exists(helper + ".exe"))
                helper += ".exe";
            string loi = "";
            try
            {
                // Địa chỉ gói cài đặt lấy từ cấu hình, {0} là phiên bản đang cài.
                string msiUrl = string.Format(ConfigurationManager.AppSettings["MsiUrl"], version);
                ProcessStartInfo psi = new ProcessStartInfo(helper, "--msiUrl \"" + msiUrl + "\"")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardError = true
                };
                await Task.Run(() =>
                {
                    using (Process p = Process.Start(psi))
                    {
                        // Standard error is drained before WaitForExit so a full pipe cannot stall
                        // the helper.
                        loi = p.StandardError.ReadToEnd();
                        p.WaitForExit();
                        maThoat = p.ExitCode;
                    }
                });
            }
            catch (Exception ex)
            {
                BienWF.ghiLoi(ex, "Update_" + DateTime.Today.ToString("yyyyMMdd"));
                loi = ex.Message;
            }
            // Runs back on the UI thread after the await; only the first line of stderr is shown.
            lbl_trangThai.Text = maThoat == 0
                ? "Cài đặt hoàn tất."
                : "Cài đặt không thành công (mã " + maThoat + ").\n" + loi.Trim().Split('\n')[0];
            btn_dong.Enabled = true;
        }

        private void btn_dong_Click(object sender, EventArgs e)
        {
            DialogResult = maThoat == 0 ? DialogResult.OK : DialogResult.Abort;
        }
    }
}
