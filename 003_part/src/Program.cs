/*
 * Updates an Excel-dependent product from an MSI at a given URL. It waits until no EXCEL process
 * is running, downloads the package into a new timestamped folder under local app data, and runs
 * msiexec on it. The process exit code tells what happened: 2 means no URL was given, 10 means
 * Excel is still running, 1 means an exception, and any other value is msiexec's own result.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;

class Program {
    static int Main(string[] args) {
        var msiUrl = GetArgValue(args, "--msiUrl");
        var logPath = GetArgValue(args, "--log");
        // A missing or non-numeric value gives an empty or unparsable string, so the wait falls
        // back to 300 seconds.
        var wait = ParseIntOrDefault(GetArgValue(args, "--waitExcelSeconds"), 300);

        if (string.IsNullOrWhiteSpace(msiUrl)) {
            Console.Error.WriteLine("Missing --msiUrl");
            return 2;
        }

        try {
            if (!WaitForExcelExit(wait)) {
                Console.Error.WriteLine("Excel is still running.");
                return 10;
            }

            var updatesDir = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "TELTAREN-FS", "Updates", DateTime.Now.ToString("yyyyMMdd_HHmmss"));
            Directory.CreateDirectory(updatesDir);

            // Only the URL path's last segment names the file, so any query string is dropped; a
            // relative URL makes new Uri throw, which ends in exit code 1.
            var localMsi = Path.Combine(updatesDir, Path.GetFileName(new Uri(msiUrl).LocalPath));
            DownloadFile(msiUrl, localMsi);

            if (string.IsNullOrWhiteSpace(logPath)) {
                logPath = Path.Combine(updatesDir, "msi-install.log");
            }

            return RunMsiInstall(localMsi, logPath);
        } catch (Exception ex) {
            Console.Error.WriteLine(ex);
            return 1;
        }
    }

    static bool WaitForExcelExit(int timeoutSeconds) {
        var sw = Stopwatch.StartNew();
        // A timeout of zero or less skips the loop and returns false without ever checking for
        // Excel.
        while (sw.Elapsed.TotalSeconds < timeoutSeconds) {
            var excels = Process.GetProcessesByName("EXCEL");
            if (excels.Length == 0) return true;
            System.Threading.Thread.Sleep(1000);
        }
        return false;
    }

    static void DownloadFile(string url, string path) {
        using (var http = new HttpClient()) {
            using (var resp = http.GetAsync(url).GetAwaiter().GetResult()) {
                resp.EnsureSuccessStatusCode();
                using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None)) {
                    resp.Content.CopyToAsync(fs).GetAwaiter().GetResult();
                }
            }
        }
    }

    static int RunMsiInstall(string msiPath, string logPath) {
        var psi = new ProcessStartInfo {
            FileName = "msiexec.exe",
            ArgumentList = { "/i", msiPath, "/passive", "/norestart", "/l*v", logPath },
            UseShellExecute = false
        };
        using (var p = Process.Start(psi)) {
            p.WaitForExit();
            return p.ExitCode;
        }
    }

    static string GetArgValue(string[] args, string name) {
        // The loop stops one short of the end, so a flag given as the last argument has no value
        // and counts as absent.
        for (var i = 0; i < args.Length - 1; i++) {
            if (args[i].Equals(name, StringComparison.OrdinalIgnoreCase))
                return args[i + 1].Trim('"');
        }
        return "";
    }

    static int ParseIntOrDefault(string s, int def) {
        int v;
        return int.TryParse(s, out v) ? v : def;
    }
}
