/*
 * Decides at run time whether this installation holds a valid license, and keeps the outcome in
 * static properties for the rest of the program to read. CheckLicense reads the license file,
 * splits it into data and signature, checks the signature with an RSA public key embedded in the
 * assembly, then parses the data as JSON and compares its device id and expiry date with the
 * current machine and day. Each failing step stops the check, records which step failed with a
 * detail text, and appends a line to a diagnostic log. WindowWrapper is a separate small type that
 * lets a raw window handle be passed wherever an IWin32Window is expected.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Management;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace CALVEVIK
{
    // =========================
    // 1. HELPER Q LICENSE
    // =========================
    public static class LicenseHelper
    {
        /// <summary>
        /// Only CheckLicense sets this, and it stays false until a check has reached its last step.
        /// </summary>
        public static bool IsLicenseValid { get; private set; }
        // ✅ Lý do fail cuối cùng để hiển thị (không cần bắt debugger)
        public static LicenseFailStep LastFailStep { get; private set; } = LicenseFailStep.None;
        /// <summary>
        /// Holds "OK" after a pass; after a failure it holds readable detail, or the full exception
        /// text for the Exception step.
        /// </summary>
        public static string LastFailDetail { get; private set; } = "";
 
        /// <summary>
        /// The numbers follow the order in which CheckLicense runs its steps, so a higher value
        /// means the license got further before failing.
        /// </summary>
        public enum LicenseFailStep
        {
            None = 0,

            FileNotFound = 1,
            ContentInvalid = 2,
            Base64Invalid = 3,

            PublicKeyMissing = 4,
            SignatureInvalid = 5,

            JsonInvalid = 6,

            DeviceIdMismatch = 7,

            ExpiryInvalid = 8,
            Expired = 9,

            Exception = 10
        }

        /// <summary>
        /// Read once, when the class is first used, so later changes to Bien.licensePath do not
        /// affect CheckLicense.
        /// </summary>
        private static readonly string PathLicense = Bien.licensePath;

        // ✅ log ghi trước cho đỡ dính thư viện
        private static void LogDiag(string msg)
        {
            // Every error is swallowed, so a log folder that cannot be created or written never
            // stops the license check.
            try
            {
                string logDir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CheckLicenseTELTAREN-FS");

                Directory.CreateDirectory(logDir);
                File.AppendAllText(System.IO.Path.Combine(logDir, "license_diag.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + msg + Environment.NewLine);
            }
            catch { }
        }

        public static void CheckLicense()
        {
            // The result is reset first, so an earlier pass cannot survive a later failed check.
            IsLicenseValid = false;
            LastFailStep = LicenseFailStep.None;
            LastFailDetail = "";

            try
            {
                if (!File.Exists(PathLicense))
                {
                    LastFailStep = LicenseFailStep.FileNotFound;
                    LastFailDetail = "Missing license file: " + PathLicense;
                    LogDiag("FAIL FileNotFound | " + LastFailDetail);
                    return;
                }

                // Exactly one '|' is needed: a file with none gives length 1, and an extra '|'
                // gives length 3, and both fail here.
                var content = File.ReadAllText(PathLicense).Split('|');
                if (content.Length != 2)
                {
                    LastFailStep = LicenseFailStep.ContentInvalid;
                    LastFailDetail = "License content not in 'data|sign' format. Len=" + content.Length;
                    LogDiag("FAIL ContentInvalid | " + LastFailDetail);
                    return;
                }

                byte[] rawData;
                byte[] sign;
                try
                {
                    // The signature covers these decoded bytes, not the Base64 text, so the JSON
                    // is parsed only after verification.
                    rawData = Convert.FromBase64String(content[0]);
                    sign = Convert.FromBase64String(content[1]);
                }
                catch (Exception exB64)
                {
                    LastFailStep = LicenseFailStep.Base64Invalid;
                    LastFailDetail = "Base64 decode failed: " + exB64.Message;
                    LogDiag("FAIL Base64Invalid | " + LastFailDetail);
                    return;
                }

                // If the embedded resource is missing, LoadPublicKey throws instead of returning
                // empty, and the outer catch records Exception rather than PublicKeyMissing.
                var pubKeyXml = LoadPublicKey();
                if (string.IsNullOrWhiteSpace(pubKeyXml))
                {
                    LastFailStep = LicenseFailStep.PublicKeyMissing;
                    LastFailDetail = "Public key XML is empty/null.";
                    LogDiag("FAIL PublicKeyMissing | " + LastFailDetail);
                    return;
                }

                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(pubKeyXml);

                    // Hashes rawData with SHA-256 and checks the signature against that hash with
                    // the public key, so any changed byte in the data part fails here.
                    if (!rsa.VerifyData(rawData, "SHA256", sign))
                    {
                        LastFailStep = LicenseFailStep.SignatureInvalid;
                        LastFailDetail = "Signature verify failed.";
                        LogDiag("FAIL SignatureInvalid | " + LastFailDetail);
                        return;
                    }
                }

                // The signed bytes are read as UTF-8 text, so the data part must be UTF-8 JSON.
                var json = Encoding.UTF8.GetString(rawData);

                LicenseModel model;
                try
                {
                    model = JsonConvert.DeserializeObject<LicenseModel>(json);
                }
                catch (Exception exJson)
                {
                    LastFailStep = LicenseFailStep.JsonInvalid;
                    LastFailDetail = "JSON parse failed: " + exJson.Message;
                    LogDiag("FAIL JsonInvalid | " + LastFailDetail);
                    return;
                }

                // ✅ Anti copy
                string currentId = DeviceHelper.GetDeviceId();
                // The comparison is an exact, case-sensitive string match, so a license file
                // copied to a machine whose device id differs fails here.
                if (model.DeviceId != currentId)
                {
                    LastFailStep = LicenseFailStep.DeviceIdMismatch;
                    LastFailDetail = "DeviceId mismatch. Lic='" + model.DeviceId + "' Now='" + currentId + "'";
                    LogDiag("FAIL DeviceIdMismatch | " + LastFailDetail);
                    return;
                }

                DateTime exp;
                try
                {
                    // The value must be eight digits with the day first, then the month, then a
                    // four-digit year, with no separators.
                    exp = DateTime.ParseExact(model.ExpiryDate, "ddMMyyyy", null);
                }
                catch (Exception exDate)
                {
                    // Nếu parse fail, tránh văng exception: tách thành fail riêng
                    LastFailStep = LicenseFailStep.ExpiryInvalid;
                    LastFailDetail = "ExpiryDate parse failed: " + exDate.Message + " | value=" + model.ExpiryDate;
                    LogDiag("FAIL ExpiryInvalid | " + LastFailDetail);
                    return;
                }

                // Only the date parts are compared, so a license still passes on its expiry day
                // and fails from the next day.
                if (DateTime.Now.Date > exp.Date)
                {
                    LastFailStep = LicenseFailStep.Expired;
                    LastFailDetail = "Expired. Exp=" + exp.ToString("yyyy-MM-dd") + " Now=" + DateTime.Now.ToString("yyyy-MM-dd");
                    LogDiag("FAIL Expired | " + LastFailDetail);
                    return;
                }

                IsLicenseValid = true;
                LastFailStep = LicenseFailStep.None;
                LastFailDetail = "OK";
                LogDiag("OK");
            }
            catch (Exception ex)
            {
                // Anything thrown outside the inner try blocks ends up here, and it is written
                // both to the diagnostic log and through Chung.ghiLoi.
                IsLicenseValid = false;
                LastFailStep = LicenseFailStep.Exception;
                LastFailDetail = ex.ToString();
                LogDiag("EXCEPTION | " + LastFailDetail);
                Chung.ghiLoi(ex, "CALVEVIK_" + DateTime.Today.ToString("yyyyMMdd"));
            }
        }

        /// <summary>
        /// Only DeviceId and ExpiryDate are checked; Phone and Note are read from the JSON but
        /// never used.
        /// </summary>
        private class LicenseModel
        {
            public string DeviceId { get; set; }
            public string Phone { get; set; }
            public string ExpiryDate { get; set; }
            public string Note { get; set; }
        }

        /// <summary>
        /// Reads the XML public key that RSA.FromXmlString expects from a resource embedded in this
        /// assembly.
        /// </summary>
        private static string LoadPublicKey()
        {
            // Namespace mặc định là "CALVEVIK"
            string resourceName = "CALVEVIK.publicKey.xml";

            var assembly = Assembly.GetExecutingAssembly();

            // GetManifestResourceStream returns null when no resource has this name, and the
            // StreamReader constructor then throws.
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }

    // =========================
    // 2. Wrapper Excel Window
    // =========================
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Set only by the constructor and returned as-is by Handle.
        /// </summary>
        private IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
