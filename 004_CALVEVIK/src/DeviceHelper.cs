/*
 * Builds a machine identifier over WMI from the first processor's ProcessorId and the first
 * baseboard's SerialNumber, and caches it for the process. GetDeviceId checks the cache, then
 * locks and checks again before querying, so threads making the first call together run the query
 * once. A query failure is logged and shown to the user instead of being thrown.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace CALVEVIK
{
    public static class DeviceHelper
    {
        /// <summary>
        /// Null or empty means not yet computed, so an empty WMI result is never treated as cached
        /// and later calls query again.
        /// </summary>
        private static string _cachedDeviceId;
        private static readonly object _deviceIdLock = new object();

        public static string GetDeviceId()
        {

            if (!string.IsNullOrEmpty(_cachedDeviceId))
            {
                return _cachedDeviceId;
            }

            lock (_deviceIdLock)
            {
                // Another thread may have filled the cache while this one waited for the lock.
                if (!string.IsNullOrEmpty(_cachedDeviceId))
                {
                    return _cachedDeviceId;
                }
                _cachedDeviceId = GetDeviceIdByWmi();
                return _cachedDeviceId;
            }
        }



        private static string GetDeviceIdByWmi()
        {
            string cpuId = "";
            string Mainboardid = "";
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select ProcessorId from Win32_Processor"))
                {
                    foreach (ManagementObject info in searcher.Get())
                    {
                        cpuId = info["ProcessorId"]?.ToString() ?? "";
                        // Only the first instance is read, even on machines reporting several
                        // processors.
                        break;
                    }
                }

                using (ManagementObjectSearcher search = new ManagementObjectSearcher("select SerialNumber from Win32_BaseBoard"))
                {
                    foreach (ManagementObject queryObj2 in search.Get())
                    {
                        Mainboardid = queryObj2["SerialNumber"]?.ToString() ?? "";
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                // The log tag ends with today's date in yyyyMMdd form.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToString("yyyyMMdd"));
                MessageBox.Show($"Đã xảy ra lỗi trong quá Kiểm tra thông tin máy tính. Vui lòng liên hệ support.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            // Parts read before a failure are kept. For example, "AB C" and " 12" give "ABC12".
            return (cpuId + Mainboardid).Replace(" ", ""); ;
        }



    }
}
