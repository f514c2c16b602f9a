using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using TelriRa.Config;
using TelriRa.Services;
using TelriRa.Stubs;
using Xunit;

namespace TelriRa.Tests
{
    /// <summary>
    /// Keeps every report, as the window's progress bar would see them.
    /// </summary>
    internal class ProgressLog<T> : IProgress<T>
    {
        public readonly List<T> Reports = new List<T>();
        public Action OnReport = () => { };

        public void Report(T value)
        {
            Reports.Add(value);
            OnReport();
        }
    }

    internal static class TempFolder
    {
        public static string Create()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "TelriRa-" + Guid.NewGuid().ToString("N"))).FullName;
        }
    }

    public class DownloadTests
    {
        private readonly string _served = TempFolder.Create();
        private readonly byte[] _client = Enumerable.Range(0, 300000).Select(i => (byte)(i * 7)).ToArray();

        public DownloadTests()
        {
            File.WriteAllBytes(Path.Combine(_served, "client.zip"), _client);
            File.WriteAllText(Path.Combine(_served, "index.html"), "<html><body>not found</body></html>");
        }

        [Theory]
        [InlineData(DownloadSourceType.CPanel, "files/client.zip")]
        [InlineData(DownloadSourceType.MediaFire, "mediafire/client.zip")]
        [InlineData(DownloadSourceType.GoogleDrive, "file/d/client.zip/view?usp=sharing")]
        public async Task EachSourceKindDeliversTheServedFile(DownloadSourceType source, string link)
        {
            string destination = Path.Combine(TempFolder.Create(), "client.zip");
            var progress = new ProgressLog<DownloadProgressInfo>();
            using (var host = new DownloadHost(_served))
            {
                await new DownloadService().DownloadFromSourceAsync(source, host.BaseUrl + link, destination, progress, CancellationToken.None);
            }

            Assert.Equal(_client, File.ReadAllBytes(destination));
            Assert.Equal(100, progress.Reports.Last().Percentage);
        }

        [Fact]
        public async Task AMissingFileOrAnHtmlPageFailsTheSource()
        {
            string destination = Path.Combine(TempFolder.Create(), "client.zip");
            using (var host = new DownloadHost(_served))
            {
                var service = new DownloadService();
                await Assert.ThrowsAsync<HttpRequestException>(() => service.DownloadFromSourceAsync(
                    DownloadSourceType.GitHub, host.BaseUrl + "files/other.zip", destination, null, CancellationToken.None));
                await Assert.ThrowsAsync<InvalidDataException>(() => service.DownloadFromSourceAsync(
                    DownloadSourceType.CPanel, host.BaseUrl + "files/index.html", destination, null, CancellationToken.None));
            }
            Assert.False(File.Exists(destination));
        }

        [Fact]
        public void ThePreferredSourceComesFirstThenTheRestInEnumOrder()
        {
            var preferred = OwnerConfig.PreferredSource;
            try
            {
                OwnerConfig.PreferredSource = DownloadSourceType.GitHub;
                var expected = new List<DownloadSourceType>
                {
                    DownloadSourceType.GitHub, DownloadSourceType.MediaFire, DownloadSourceType.CPanel, DownloadSourceType.GoogleDrive
                };
                Assert.Equal(expected, DownloadService.GetSourceOrder());
            }
            finally
            {
                OwnerConfig.PreferredSource = preferred;
            }
        }

        [Fact]
        public async Task CancelStopsARunningDownload()
        {
            var service = new DownloadService();
            var progress = new ProgressLog<DownloadProgressInfo> { OnReport = service.Cancel };
            using (var host = new DownloadHost(_served))
            {
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => service.DownloadFromSourceAsync(
                    DownloadSourceType.CPanel, host.BaseUrl + "files/client.zip", Path.Combine(TempFolder.Create(), "client.zip"),
                    progress, CancellationToken.None));
            }
        }

        [Fact]
        public async Task TheArchiveIsUnpackedWithItsFolders()
        {
            string zipPath = Path.Combine(TempFolder.Create(), "client.zip");
            using (var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            {
                zip.CreateEntry("Data/");
                using (var writer = new StreamWriter(zip.CreateEntry("Data/Player.bmd").Open()))
                {
                    writer.Write("player");
                }
                using (var writer = new StreamWriter(zip.CreateEntry("main.exe").Open()))
                {
                    writer.Write("game");
                }
            }
            string target = Path.Combine(TempFolder.Create(), "TalreNor");
            var progress = new ProgressLog<ExtractionProgressInfo>();

            await new ExtractorService().ExtractArchiveAsync(zipPath, target, progress, CancellationToken.None);

            Assert.Equal("player", File.ReadAllText(Path.Combine(target, "Data", "Player.bmd")));
            Assert.Equal("game", File.ReadAllText(Path.Combine(target, "main.exe")));
            var last = progress.Reports.Last();
            Assert.Equal(2, last.ExtractedFiles);
            Assert.Equal(2, last.TotalFiles);
            Assert.Equal(100, last.Percentage);
        }
    }
}
