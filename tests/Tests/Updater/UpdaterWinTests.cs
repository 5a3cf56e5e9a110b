/*
 * Tests run the updater executable under Mono in its own temp folder with a generated config,
 * collect its standard output lines and check them. RunUpdater copies the two binaries, writes the
 * config that names the package URL and download folder, then waits a bounded time. If the wait
 * runs out, it closes standard input so the test still finishes, and reports whether the exit came
 * in time. One test serves a megabyte from a local HttpListener and checks that the percent values
 * rise to 100. The other points at port 1 and expects an error line and no timely exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Xunit;

// Job U1: UpdaterWin runs the auto-updater, prints its progress and exits when it signals so.
public class UpdaterWinTests
{
    // Runs UpdaterWin.exe under Mono from a folder of its own whose config points at packageUrl.
    // Standard input stays open, so only the updater's ExitApp can end the program in time.
    static (bool exited, int code, string[] lines) RunUpdater(string packageUrl, int waitMs) {
        string dir = Path.Combine(Path.GetTempPath(), "u1-" + Guid.NewGuid());
        Directory.CreateDirectory(dir);
        foreach (string f in new[] { "UpdaterWin.exe", "DotNetAutoUpdate.dll" })
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(dir, f));
        File.WriteAllText(Path.Combine(dir, "UpdaterWin.exe.config"),
            "<configuration><appSettings><add key=\"UpdatePackageUrl\" value=\"" + packageUrl + "\" />" +
            "<add key=\"UpdateDownloadFolder\" value=\"" + dir + "\" /></appSettings></configuration>");
        var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "UpdaterWin.exe") + "\"") {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
        };
        using (var p = Process.Start(psi)) {
            var output = new System.Collections.Concurrent.ConcurrentQueue<string>();
            p.OutputDataReceived += (s, e) => { if (e.Data != null) output.Enqueue(e.Data); };
            p.BeginOutputReadLine();
            bool exited = p.WaitForExit(waitMs);
            // After a timeout, closing standard input lets the program end so ExitCode can be
            // read, while exited stays false so callers can tell a timeout from an exit in time.
            if (!exited) { p.StandardInput.Close(); p.WaitForExit(); }
            // The parameterless WaitForExit also waits for asynchronous output handling to finish,
            // so the queue holds every line before it is copied.
            p.WaitForExit();
            return (exited, p.ExitCode, output.ToArray());
        }
    }

    [Fact]
    public void DownloadsWithRisingProgressThenExits() {
        byte[] body = new byte[1000000];
        // Picks a port in the range 20000 to 39999.
        int port = new Random().Next(20000, 40000);
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        new Thread(() => {
            var ctx = listener.GetContext();
            ctx.Response.ContentLength64 = body.Length;
            // Ten writes of 100000 bytes cover the 1000000-byte body exactly; ContentLength64 is
            // set first so the client knows the total for its percent.
            for (int i = 0; i < body.Length; i += 100000) ctx.Response.OutputStream.Write(body, i, 100000);
            ctx.Response.Close();
        }) { IsBackground = true }.Start();
        try {
            var run = RunUpdater($"http://127.0.0.1:{port}/TELTAREN-FS.msi", 30000);
            Assert.True(run.exited, string.Join("\n", run.lines));
            Assert.Equal(0, run.code);
            // Every line must look like "percent: X, ..."; for example "percent: 42.5, Message: x"
            // gives 42.5. The invariant culture keeps '.' as the decimal point, and a line in any
            // other shape throws here.
            float[] percents = run.lines.Select(l => float.Parse(l.Split(',')[0].Substring("percent: ".Length), System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            Assert.True(percents.Length > 2);
            // Comparing with a sorted copy asserts the values never decrease.
            Assert.Equal(percents.OrderBy(x => x), percents);
            Assert.Equal(100f, percents.Last());
        } finally { listener.Stop(); }
    }

    [Fact]
    public void UnreachableAddressReportsItsErrorAndDoesNotExit() {
        var run = RunUpdater("http://127.0.0.1:1/TELTAREN-FS.msi", 5000);
        // The updater only exits through its ExitApp, so a failed download should leave it running
        // until the 5-second wait ends.
        Assert.False(run.exited);
        Assert.Contains(run.lines, l => l.StartsWith("percent: 0, Message: Update failed: "));
    }
}
