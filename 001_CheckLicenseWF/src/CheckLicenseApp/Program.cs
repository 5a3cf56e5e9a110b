/*
 * Runs the startup sequence: resource preparation, then an update check that may end this process,
 * then a single-instance guard, then either MainForm or LicenseForm depending on the licence.
 * Update failures are logged and do not stop startup.
 */
using System;
using System.Windows.Forms;

namespace CheckLicenseApp
{
    static class Program
    {
        public static class AppPaths
        {
            public const string TeltarenProgId = "TELTAREN-FS";

            public const string VersionTxtUrl =
                "https://vendor.example/update/version" + TeltarenProgId + ".txt";

            public const string CurrentExeName = "CheckLicenseWF.exe";

            /// <summary>
            /// The Local\ prefix scopes the mutex name to the current Windows session.
            /// </summary>
            public const string AliveMutexName = "Local\\CALVEVIK_WINFORM_ALIVE";
        }

        /// <summary>
        /// Held in a static field so the mutex stays referenced for the process lifetime.
        /// </summary>
        private static System.Threading.Mutex _aliveMutex;

        [STAThread]
        static void Main()
        {
            CheckLicenseWF.Data.QuanLyData.DamBaoTaiNguyenDaSanSang();
            try
            {
                // An AppSettings entry VersionTxtUrl overrides the built-in URL.
                var result = CheckLicenseWF.UpdateService.CheckAndUpdateIfNeeded(
                    System.Configuration.ConfigurationManager.AppSettings["VersionTxtUrl"] ?? AppPaths.VersionTxtUrl,
                    CALVEVIK.Bien.pathSetup,
                    AppPaths.CurrentExeName
                );

                // Main returns before the mutex is taken, so this process ends without holding it.
                if (result == CheckLicenseWF.UpdateCheckResult.UpdatedAndRestarted)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                CheckLicenseWF.BienWF.ghiLoi(ex, "Update_" + DateTime.Today.ToString("yyyyMMdd"));
            }
            bool created;
            _aliveMutex = new System.Threading.Mutex(initiallyOwned: true, name: AppPaths.AliveMutexName, createdNew: out created);
            // A false value means another instance in this session already owns the name.
            if (!created)
            {
                MessageBox.Show("TELTAREN-FS đang chạy. Vui lòng tắt phiên bản đang mở trước.", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                // 1. Nếu còn hạn thì vào thẳng MainForm
                if (LicenseChecker.IsValid())
                    Application.Run(new MainForm());
                // 2. Ngược lại, vào form yêu cầu giấy phép
                else
                    Application.Run(new LicenseForm());
            }
            finally
            {
                // TỰ ĐỘNG xóa Ticket vĩnh viễn khi đóng phần mềm
                try { CALVEVIK.Chung.XoaTicket(); } catch { }
                // Release comes before Dispose, and each is guarded so shutdown continues if one
                // throws.
                try { _aliveMutex.ReleaseMutex(); } catch { }
                try { _aliveMutex.Dispose(); } catch { }
            }
        }
    }
}
