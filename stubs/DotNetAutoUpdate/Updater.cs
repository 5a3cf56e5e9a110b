// Stand-in for the DotNetAutoUpdate library (Updater.Instance, Start, ExitApp, UpdateProgress),
// which no package registry serves. It downloads the update package from the address in the
// program's settings (appSettings "UpdatePackageUrl") and reports real progress.
using System;
using System.Configuration;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace DotNetAutoUpdate.Updater
{
    public delegate void UpdateProgressHandler(float percent, string message);

    public class Updater
    {
        public static Updater Instance { get; } = new Updater();

        public event Action ExitApp;
        public event UpdateProgressHandler UpdateProgress;

        /// <summary>Starts the download in the background; progress and the exit signal arrive as events.</summary>
        public void Start() {
            Task.Run(() => Download());
        }

        private void Download() {
            string url = ConfigurationManager.AppSettings["UpdatePackageUrl"];
            string folder = ConfigurationManager.AppSettings["UpdateDownloadFolder"];
            try {
                if (string.IsNullOrEmpty(folder)) folder = Path.GetTempPath();
                Directory.CreateDirectory(folder);
                string target = Path.Combine(folder, Path.GetFileName(new Uri(url).LocalPath));
                using (var http = new HttpClient())
                using (var resp = http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult()) {
                    resp.EnsureSuccessStatusCode();
                    long total = resp.Content.Headers.ContentLength ?? -1;
                    using (var input = resp.Content.ReadAsStreamAsync().GetAwaiter().GetResult())
                    using (var output = File.Create(target)) {
                        var buffer = new byte[81920];
                        long done = 0;
                        int n;
                        while ((n = input.Read(buffer, 0, buffer.Length)) > 0) {
                            output.Write(buffer, 0, n);
                            done += n;
                            float percent = total > 0 ? done * 100f / total : 0f;
                            UpdateProgress?.Invoke(percent, $"Downloading {url}: {done} bytes");
                        }
                    }
                }
                UpdateProgress?.Invoke(100f, "Downloaded " + target);
                ExitApp?.Invoke();
            } catch (Exception ex) {
                UpdateProgress?.Invoke(0f, "Update failed: " + ex.Message);
            }
        }
    }
}
