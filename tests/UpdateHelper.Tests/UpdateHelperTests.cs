/*
 * Tests start the helper DLL through dotnet as a separate process and read its standard error and
 * exit code. RunHelper puts a stubs folder at the front of PATH so msiexec resolves there. Serve
 * answers in a background loop with the body for one fixed package path and 404 for every other
 * path. The first test checks the logged msiexec command, that the package sits under
 * LocalApplicationData, and that its bytes match. The second test checks exit codes 2, 1 and 10.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

// Job I1: the update helper of 003, run as its own process the way frmUpdate starts it.
public class UpdateHelperTests
{
    static (int code, string err) RunHelper(string args) {
        var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "UpdateHelper.dll") + "\" " + args) {
            RedirectStandardError = true, RedirectStandardOutput = true, UseShellExecute = false
        };
        string stubs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/msiexec"));
        // ':' is the Unix path separator, so the stubs folder is searched before the inherited
        // PATH.
        psi.Environment["PATH"] = stubs + ":" + Environment.GetEnvironmentVariable("PATH");
        using (var p = Process.Start(psi)) {
            string err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            return (p.ExitCode, err);
        }
    }

    // Serves one file at /pkg/TELTAREN-FS.msi on 127.0.0.1 while the helper runs.
    static void Serve(byte[] body, Action<string> run) {
        int port = new Random().Next(20000, 40000);
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        var t = new Thread(() => {
            try {
                // The loop ends when listener.Stop makes GetContext throw, and the empty catch
                // swallows that.
                while (true) {
                    var ctx = listener.GetContext();
                    // Any other path gets a 404 with an empty body, and the missing.msi case
                    // relies on this.
                    ctx.Response.StatusCode = ctx.Request.Url.AbsolutePath == "/pkg/TELTAREN-FS.msi" ? 200 : 404;
                    if (ctx.Response.StatusCode == 200) ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            } catch { }
        }) { IsBackground = true };
        t.Start();
        // The URL ends in "/pkg/", so callers append the file name.
        try { run($"http://127.0.0.1:{port}/pkg/"); } finally { listener.Stop(); }
    }

    [Fact]
    public void DownloadsTheMsiAndRunsMsiexec() {
        byte[] body = new byte[200000];
        // The fixed seed gives repeatable random content, so the byte comparison proves the file
        // was copied exactly.
        new Random(1).NextBytes(body);
        string log = Path.Combine(Path.GetTempPath(), "i1-" + Guid.NewGuid() + ".log");
        Serve(body, url => {
            var (code, err) = RunHelper($"--msiUrl {url}TELTAREN-FS.msi --log {log} --waitExcelSeconds 5");
            Assert.True(code == 0, err);
        });
        string line = File.ReadAllText(log).Trim();
        string updates = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TELTAREN-FS", "Updates");
        // The log's single line records what msiexec received: /i with the package path, /passive,
        // /norestart and a verbose log to the --log path. Regex.Escape keeps the characters of
        // that path literal.
        Assert.Matches("^msiexec stand-in: /i (.+TELTAREN-FS\\.msi) /passive /norestart /l\\*v " + System.Text.RegularExpressions.Regex.Escape(log) + "$", line);
        // With space-separated words, index 3 is the word after /i, which holds as long as the
        // package path has no spaces.
        string msi = line.Split(' ')[3];
        Assert.StartsWith(updates, msi);
        Assert.Equal(body, File.ReadAllBytes(msi));
    }

    [Fact]
    public void ErrorPathsGiveTheirExitCodes() {
        // Without --msiUrl the helper exits with 2 and names the missing option on standard error.
        var (code, err) = RunHelper("--log x.log");
        Assert.Equal(2, code);
        Assert.Contains("Missing --msiUrl", err);

        // The 404 for missing.msi must produce exit code 1.
        Serve(new byte[1], url => Assert.Equal(1, RunHelper($"--msiUrl {url}missing.msi --waitExcelSeconds 5").code));

        // A process named EXCEL keeps the helper waiting until --waitExcelSeconds runs out.
        string dir = Directory.CreateTempSubdirectory().FullName;
        string excel = Path.Combine(dir, "EXCEL");
        // A copy of sleep named EXCEL gives a process with that name; sleeping 30 seconds outlasts
        // the 2-second wait.
        File.Copy("/bin/sleep", excel);
        File.SetUnixFileMode(excel, UnixFileMode.UserRead | UnixFileMode.UserExecute);
        using (var p = Process.Start(excel, "30")) {
            // Exit code 10 is expected while EXCEL is still running after the wait. The Kill in
            // finally ends the sleep whether or not the assertion holds.
            try { Assert.Equal(10, RunHelper("--msiUrl http://127.0.0.1:1/x.msi --waitExcelSeconds 2").code); }
            finally { p.Kill(); }
        }
    }
}
