using System;
using System.IO;
using CheckLicenseApp;
using System.Windows.Forms;

namespace CheckLicenseWF
{
    public class BienWF
    {
        public const string progId = "TELTAREN-FS";

        // Lấy đường dẫn không có file, kết thúc bằng dấu "\"
        private static string GetAppFolder()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory;
            // Đảm bảo kết thúc bằng dấu "\"
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                path += Path.DirectorySeparatorChar;
            // Always ends with a separator, so callers can append a file name directly.
            return path;
        }

        // Ghi log lỗi vào file error_log.txt (bản rút gọn: chỉ tên máy và tên user, không in license hay thông tin cá nhân khác)
        public static void ghiLoi(Exception ex, string context = "")
        {
            try
            {
                // Opened in append mode, so entries from all runs build up in one shared file.
                using (StreamWriter writer = new StreamWriter(LogFile, true))
                {
                    writer.WriteLine("===== Lỗi xảy ra lúc: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " =====");
                    // Context is optional; an empty value skips that line.
                    if (!string.IsNullOrEmpty(context))
                        writer.WriteLine("Ngữ cảnh: " + context);
                    writer.WriteLine("Thông báo lỗi: " + ex.Message);
                    writer.WriteLine("Chi tiết lỗi:\n" + ex.ToString());
                    writer.WriteLine("Tên người dùng: " + Environment.UserName);
                    writer.WriteLine("Máy tính: " + Environment.MachineName);
                    writer.WriteLine(new string('-', 80));
                }
            }
            catch
            {
                // Bỏ qua nếu ghi log lỗi thất bại
            }
        }

        #region Đường dẫn cần thiết
        // Dùng trong LicenseChecker và một số chỗ khác
        public static string PathProgramData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        /// <summary>
        /// Under ProgramData, so the licence, data and log are shared by every user on the machine.
        /// </summary>
        public static string PathThuMucChung = Path.Combine(PathProgramData, "CheckLicenseTELTAREN-FS");
        public static string PathThuMucData = Path.Combine(PathThuMucChung, "Data");

        public static string pathCaiDat = PathThuMucChung;
        public static string pathTemplate = Path.Combine(pathCaiDat, "Data", "Template.xlsx");
        public static string pathData = Path.Combine(pathCaiDat, @"Data\");
        public static string pathSetup = GetAppFolder();

        /// <summary>
        /// Declared after PathThuMucChung on purpose: static fields initialise in textual order,
        /// and moving this above would combine with null.
        /// </summary>
        public static string licensePath = Path.Combine(PathThuMucChung, "license.lic");

        // Đường dẫn file log lỗi
        public static string error_logPath = Path.Combine(PathThuMucChung, "error_log.txt");

        // File log lỗi mặc định
        private static readonly string LogFile = error_logPath;
        #endregion
    }
}
