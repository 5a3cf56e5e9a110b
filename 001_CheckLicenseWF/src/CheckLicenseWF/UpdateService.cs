using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Windows.Forms;

namespace CheckLicenseWF
{
    /// <summary>
    /// Outcome of CheckAndUpdateIfNeeded; the caller uses it to decide whether to keep loading or
    /// close.
    /// </summary>
    public enum UpdateCheckResult
    {
        NoUpdate,               // Không có bản mới → Load() tiếp tục
        UserSkipped,            // User bấm "No" → Load() tiếp tục
        UpdateCanceledOrFailed, // User bấm Yes nhưng update bị hủy / lỗi → Close()
        UpdatedAndRestarted     // Update xong → chương trình đã tự restart
    }


    /// <summary>
    /// Compares the installed executable's file version with a version string published at a URL
    /// and, on user consent, runs the update dialog and relaunches the program.
    /// </summary>
    internal class UpdateService
    {
         public static UpdateCheckResult CheckAndUpdateIfNeeded(
            string serverVersionUrl,
            string installFolder,
            string mainExeFileName)
        {
            try
            {
                // Version hiện tại: đọc từ file thật mình sắp mở (installFolder\mainExe)
                Version local = GetLocalVersionFromInstalledExeOrZero(installFolder, mainExeFileName);
                // An unreachable server or an unreadable published value yields 0.0.0, so no update
                // is offered and loading goes on.
                Version server = ParseDateVersionOrZero(DownloadString(serverVersionUrl));

                // Version compares component by component, so "5.1.4" against "20260128" compares
                // 5 with 2026 rather than as dates; both sides must use the same format.
                if (server <= local)
                {
                   return UpdateCheckResult.NoUpdate;
                }

                DialogResult confirm = MessageBox.Show(
                    $"Phát hiện bản cập nhật mới: {server}\n" +
                    $"Phiên bản hiện tại: {local}\n\n" +
                    "Bạn có muốn cập nhật không?\n\n" +
                    "(Cập nhật sẽ cần đóng Excel và có thể yêu cầu quyền Admin)",
                    "Cập nhật TELTAREN-FS",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                if (confirm != DialogResult.Yes)
                {
                    return UpdateCheckResult.UserSkipped;
                }


                // UI update
                using (frmUpdate f = new frmUpdate(server.ToString()))
                {
                    // Only DialogResult.OK from the update form counts as success; closing the
                    // form any other way is treated as a failure and no restart happens.
                    if (f.ShowDialog() != DialogResult.OK)
                    {
                        MessageBox.Show(
                            "Quá trình cập nhật không thành công. Vui lòng thử lại hoặc gỡ bản cũ rồi cài đặt bản mới.",
                            "Cảnh báo",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        // KHÔNG bắt buộc restart nếu cài mới thất bại.
                        // Thường user sẽ gỡ/cài lại thủ công hoặc chạy lại.
                        return UpdateCheckResult.UpdateCanceledOrFailed;
                    }
                }

                // QUAN TRỌNG:
                // Update xong sẽ tự restart để load bản mới
                RestartFromInstallFolder(installFolder, mainExeFileName);
                // Reached only if Environment.Exit did not end the process, since
                // RestartFromInstallFolder exits on its own.
                return UpdateCheckResult.UpdatedAndRestarted;
            }
            catch (Exception ex)
            {
                // The log name carries today's date, e.g. "Update_20250301", so errors are grouped
                // per day.
                BienWF.ghiLoi(ex, "Update_" + DateTime.Today.ToString("yyyyMMdd"));

                MessageBox.Show(
                    "Đã xảy ra lỗi trong quá trình kiểm tra/cập nhật phần mềm.\n\n" +
                    "Vui lòng thử lại hoặc liên hệ hỗ trợ kỹ thuật.",
                    "Lỗi cập nhật",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return UpdateCheckResult.UpdateCanceledOrFailed;
            }
        }

        /// <summary>
        /// Returns 0.0.0 when the executable is missing or unreadable, which makes any published
        /// version look newer and offers the update.
        /// </summary>
        private static Version GetLocalVersionFromInstalledExeOrZero(string installFolder, string exeName)
        {
            try
            {
                string exePath = Path.Combine(installFolder, exeName);
                if (!File.Exists(exePath))
                {
                    return new Version(0, 0, 0);
                }

                // FileVersion may be null; ParseDateVersionOrZero turns that into 0.0.0.
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(exePath);
                // Dùng FileVersion thay vì ProductVersion
                return ParseDateVersionOrZero(info.FileVersion);
            }
            catch
            {
                return new Version(0, 0, 0);
            }
        }

        /// <summary>
        /// Starts the executable from the install folder, then always ends the current process,
        /// even if the start failed, so the old copy never keeps running after an update.
        /// </summary>
        private static void RestartFromInstallFolder(string installFolder, string exeName)
        {
            try
            {
                string newExe = Path.Combine(installFolder, exeName);

                // UseShellExecute lets Windows apply the executable's own elevation settings when
                // launching it.
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = newExe,
                    WorkingDirectory = installFolder,
                    UseShellExecute = true
                };

                Process.Start(psi);
            }
            catch
            {
                // nếu restart fail thì thôi, vẫn thoát để tránh chạy tiếp bản cũ
            }

            // thoát process hiện tại
            Environment.Exit(0);
        }

        // ==================
        // util
        // ==================

        private static string DownloadString(string url)
        {
            // A new client per call is disposed right away; this runs once per check, not in a
            // loop.
            using (HttpClient c = new HttpClient())
            {
                // Caps the wait at ten seconds.
                c.Timeout = TimeSpan.FromSeconds(10);
                try
                {
                    // Blocks the calling thread until the text arrives; trimming removes a trailing
                    // newline from the published file.
                    return c.GetStringAsync(url).GetAwaiter().GetResult().Trim();
                }
                catch (Exception ex) when (ex is HttpRequestException || ex is System.Threading.Tasks.TaskCanceledException)
                {
                    // Server unreachable, refusing or timed out: there is no published version to offer.
                    BienWF.ghiLoi(ex, "Update_" + DateTime.Today.ToString("yyyyMMdd"));
                    return null;
                }
            }
        }

        /// <summary>
        /// Accepts either dotted "y.m.d" (e.g. "5.1.4" gives 5.1.4) or an eight-digit date;
        /// anything else gives 0.0.0.
        /// </summary>
        private static Version ParseDateVersionOrZero(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return new Version(0, 0, 0);
            }

            // A leading byte-order mark would otherwise make the first number fail to parse.
            s = s.Trim().Trim('\uFEFF'); // bỏ BOM nếu có

            // hỗ trợ "5.1.4" hoặc "20260128"
            string[] parts = s.Split('.');
            // Only the first three dotted parts are used; a fourth such as a revision is ignored.
            if (parts.Length >= 3 &&
                int.TryParse(parts[0], out int y) &&
                int.TryParse(parts[1], out int m) &&
                int.TryParse(parts[2], out int d))
            {
                return new Version(y, m, d);
            }

            // Worked example: 20260128 gives yyyy 2026, md 128, mm 1, dd 28, so Version 2026.1.28.
            if (s.Length == 8 && int.TryParse(s, out int v))
            {
                int yyyy = v / 10000;
                int md = v % 10000;
                int mm = md / 100;
                int dd = md % 100;
                return new Version(yyyy, mm, dd);
            }

            return new Version(0, 0, 0);
        }
    }
}
