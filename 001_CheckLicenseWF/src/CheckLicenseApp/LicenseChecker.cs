/*
 * Decides whether the program is licensed for this machine. A licence is a base64 JSON payload and
 * a base64 RSA signature joined by '|'. VerifyLicense checks the signature, then requires the
 * payload's device id to equal GetDeviceID and its expiry not to be past. IsValid applies this
 * check to the stored licence file, and TryRegister stores a licence only after it passes.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Management;
using Newtonsoft.Json;
using System.Windows.Forms;
using CALVEVIK;

namespace CheckLicenseApp
{
    public static class LicenseChecker
    {
        /// <summary>
        /// Copied from BienWF on first use of the class: license.lic under the common application
        /// data folder.
        /// </summary>
        private static string licensePath = CheckLicenseWF.BienWF.licensePath;
        public static bool IsValid()
        {
            // A missing file simply counts as unlicensed.
            if (!File.Exists(licensePath)) return false;
            string license = File.ReadAllText(licensePath);
            return VerifyLicense(license);
        }
        public static bool TryRegister(string license)
        {
            // An unverified licence is never written. CreateDirectory is a no-op when the folder
            // exists, and WriteAllText replaces any earlier licence.
            if (VerifyLicense(license))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(licensePath));
                File.WriteAllText(licensePath, license);
                return true;
            }
            return false;
        }
        /// <summary>
        /// The fingerprint is the first processor's ProcessorId followed by the first baseboard's
        /// SerialNumber, and a null property adds an empty string. Any WMI failure is logged and
        /// shown to the user, and the method returns the literal UNKNOWN.
        /// </summary>
        public static string GetDeviceID()
        {
            try
            {
                string cpu = "";
                string mac = "";
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select ProcessorId from Win32_Processor"))
                foreach (ManagementObject obj in searcher.Get())
                {
                    cpu = obj["ProcessorId"]?.ToString() ?? "";
                    break;
                }
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select SerialNumber from Win32_BaseBoard"))
                foreach (ManagementObject obj in searcher.Get())
                {
                    mac = obj["SerialNumber"]?.ToString() ?? "";
                    break;
                }
                return cpu + mac;
            }
            catch (Exception ex)
            {
                CheckLicenseWF.BienWF.ghiLoi(ex, CheckLicenseWF.BienWF.progId + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ vendor.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "UNKNOWN";
            }
        }
        public static bool VerifyLicense(string license)
        {
            var parts = license.Split('|');
            // Exactly one '|' is accepted: "a|b" splits into two parts, while "a" or "a|b|c" is
            // rejected before any decoding.
            if (parts.Length != 2) return false;
            byte[] dataBytes;
            byte[] signatureBytes;
            try
            {
                dataBytes = Convert.FromBase64String(parts[0]);
                signatureBytes = Convert.FromBase64String(parts[1]);
            }
            catch (FormatException)
            {
                return false;
            }

            try
            {
                // ĐỌC RSA PUBLIC KEY TỪ RESOURCE NHÚNG
                string publicKeyXml = ResourceLoader.LoadEmbeddedString("PublicKey.xml");
                using (var rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(publicKeyXml);
                    // The signature must cover the raw decoded payload bytes, hashed with SHA-256,
                    // under the key read from the embedded PublicKey.xml.
                    if (!rsa.VerifyData(dataBytes, "SHA256", signatureBytes))
                        return false;
                }
                string json = Encoding.UTF8.GetString(dataBytes);
                var model = JsonConvert.DeserializeObject<LicenseModel>(json);
                // Plain string equality, so a licence works only on the machine whose fingerprint
                // it was issued for.
                if (model.DeviceId != GetDeviceID()) return false;
                DateTime expiry = DateTime.ParseExact(model.ExpiryDate, "ddMMyyyy", null);
                // The parsed date is at midnight, so a licence passes through its whole expiry day
                // and fails from the next day. A malformed date throws into the catch below.
                if (expiry < DateTime.Today) return false;
                return true;
            }
            catch (Exception ex)
            {
                // Resource, JSON and date failures all end here: they are logged, shown to the
                // user and treated as invalid.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ vendor.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }

    /// <summary>
    /// Shape of the signed JSON payload. VerifyLicense reads DeviceId and ExpiryDate, the latter as
    /// a ddMMyyyy string.
    /// </summary>
    public class LicenseModel
        {
            public string DeviceId { get; set; }
            public string Phone { get; set; }
            public string ExpiryDate { get; set; }
            public string Note { get; set; }
        }
}
