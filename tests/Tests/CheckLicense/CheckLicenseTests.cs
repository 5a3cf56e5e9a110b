using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CheckLicenseApp;
using CheckLicenseWF;
using CheckLicenseWF.Data;
using Xunit;

// Jobs L1–L4 of CheckLicenseWF.exe, through the program's own code. One class, so the WinForms
// parts run one at a time.
public class CheckLicenseTests
{
    // Runs action while a WinForms timer closes every MessageBox that opens (answering No) and
    // records "caption: text" for each.
    static List<string> DongHopThoai(Action action) {
        var shown = new List<string>();
        var seen = new HashSet<Form>();
        using (var timer = new System.Windows.Forms.Timer { Interval = 100 }) {
            timer.Tick += (s, e) => {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && seen.Add(f)).ToArray()) {
                    shown.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.DialogResult = DialogResult.No;
                }
            };
            timer.Start();
            action();
        }
        return shown;
    }

    // Serves the published version file on 127.0.0.1 until disposed; returns its address.
    static HttpListener PhucVuPhienBan(Func<string> version, out string url) {
        int port = new Random().Next(20000, 40000);
        url = $"http://127.0.0.1:{port}/versionTELTAREN-FS.txt";
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        new Thread(() => {
            try {
                while (true) {
                    var ctx = listener.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes(version() + "\n");
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            } catch (Exception) { }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static readonly string[] TepDuLieu = { "Template.xlsx", "SVDT_2023_QD.816.BXD.db", "SVDT_2024_QD.409.BXD.db",
        "SVDT_2025_QD.425.BXD.db", "DatabaseQLDA_TV_K.db", "versionTELTAREN-FS.txt" };

    [Fact]
    public void L1_DeploysTheDataFilesOnceForTheSameSet() {
        string thuMuc = QuanLyData.ThuMucData;
        QuanLyData.ThuMucData = Path.Combine(Path.GetTempPath(), "l1-" + Guid.NewGuid());
        try {
            QuanLyData.DamBaoTaiNguyenDaSanSang();
            var old = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            foreach (string f in TepDuLieu) {
                Assert.True(new FileInfo(QuanLyData.LayDuongDan(f)).Length > 0, f);
                File.SetLastWriteTimeUtc(QuanLyData.LayDuongDan(f), old);
            }
            // A second start with the same embedded files writes none of them.
            QuanLyData.DamBaoTaiNguyenDaSanSang();
            foreach (string f in TepDuLieu)
                Assert.Equal(old, File.GetLastWriteTimeUtc(QuanLyData.LayDuongDan(f)));
        } finally {
            // The add-in's tests deploy into the real data folder, which the add-in reads.
            QuanLyData.ThuMucData = thuMuc;
        }
    }

    [Fact]
    public void L2_OffersAnUpdateOnlyWhenTheServerVersionIsNewer() {
        // The installed CheckLicenseWF.exe beside the tests has FileVersion 1.0.0.0.
        string version = "1.0.0";
        using (PhucVuPhienBan(() => version, out string url)) {
            UpdateCheckResult result = 0;
            var shown = DongHopThoai(() => result = UpdateService.CheckAndUpdateIfNeeded(url, AppDomain.CurrentDomain.BaseDirectory, "CheckLicenseWF.exe"));
            Assert.Equal(UpdateCheckResult.NoUpdate, result);
            Assert.Empty(shown);

            version = "1.0.1";
            shown = DongHopThoai(() => result = UpdateService.CheckAndUpdateIfNeeded(url, AppDomain.CurrentDomain.BaseDirectory, "CheckLicenseWF.exe"));
            Assert.Equal(UpdateCheckResult.UserSkipped, result);
            Assert.Contains("Phát hiện bản cập nhật mới: 1.0.1", Assert.Single(shown));
        }
        // With the server gone there is nothing to offer: no error box, and loading goes on.
        string gone = null;
        using (PhucVuPhienBan(() => version, out gone)) { }
        UpdateCheckResult offline = 0;
        Assert.Empty(DongHopThoai(() => offline = UpdateService.CheckAndUpdateIfNeeded(gone, AppDomain.CurrentDomain.BaseDirectory, "CheckLicenseWF.exe")));
        Assert.Equal(UpdateCheckResult.NoUpdate, offline);
    }

    // Runs the program's Main in the domain it is created in, closing and recording its dialogs.
    public class ChayChuongTrinh : MarshalByRefObject
    {
        public string[] Chay(string thuMucData) {
            QuanLyData.ThuMucData = thuMucData;
            return DongHopThoai(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, null)).ToArray();
        }
    }

    [Fact]
    public void L3_RefusesASecondCopy() {
        string dir = Path.Combine(Path.GetTempPath(), "l3-" + Guid.NewGuid());
        Directory.CreateDirectory(dir);
        using (PhucVuPhienBan(() => "1.0.0", out string url))
        using (var first = new Mutex(true, Program.AppPaths.AliveMutexName)) {
            // The second copy runs in a domain whose config points the update check at the local server.
            string config = Path.Combine(dir, "CheckLicenseWF.exe.config");
            File.WriteAllText(config, "<configuration><appSettings><add key=\"VersionTxtUrl\" value=\"" + url + "\" /></appSettings></configuration>");
            AppDomain domain = AppDomain.CreateDomain("l3", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try {
                var run = (ChayChuongTrinh)domain.CreateInstanceAndUnwrap(typeof(ChayChuongTrinh).Assembly.FullName, typeof(ChayChuongTrinh).FullName);
                Assert.Equal(new[] { "Thông báo: TELTAREN-FS đang chạy. Vui lòng tắt phiên bản đang mở trước." }, run.Chay(Path.Combine(dir, "Data")));
            } finally { AppDomain.Unload(domain); }
        }
    }

    [Fact]
    public void L4_LicenseFormRefusesAKey() {
        // A well-formed key for this machine. The maker's public key is not shipped, so the check
        // fails with the program's error box and the key is refused.
        string json = "{\"DeviceId\":\"" + LicenseChecker.GetDeviceID() + "\",\"ExpiryDate\":\"31122099\"}";
        string key = Convert.ToBase64String(Encoding.UTF8.GetBytes(json)) + "|" + Convert.ToBase64String(new byte[256]);
        using (var f = new LicenseForm()) {
            f.Show();
            Assert.Equal(LicenseChecker.GetDeviceID(), f.Controls.Find("txt_maThietBi", true)[0].Text);
            f.Controls.Find("txt_maKichHoat", true)[0].Text = key;
            var shown = DongHopThoai(() => ((Button)f.Controls.Find("btn_dangKy", true)[0]).PerformClick());
            Assert.Contains(shown, s => s.Contains("Đã xảy ra lỗi"));
            Assert.Contains(shown, s => s.Contains("Mã kích hoạt không hợp lệ"));
            Assert.True(f.Visible);
            Assert.False(LicenseChecker.IsValid());
        }
    }

    [Fact]
    public void L4_MainFormIssuesTheTicketWhileOpen() {
        using (var f = new MainForm()) {
            f.Show();
            Assert.True(CALVEVIK.Chung.TicketHopLe());
            f.Close();
            Assert.False(CALVEVIK.Chung.TicketHopLe());
        }
    }
}
