using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using TelriRa.Config;

namespace TelriRa.Services
{
    /// <summary>
    /// One progress report of the client download. Speed and time left are computed from the
    /// bytes received so far and the time taken.
    /// </summary>
    public class DownloadProgressInfo
    {
        private const double BytesPerMB = 1024.0 * 1024.0;
        private readonly long _bytesReceived;
        private readonly long _totalBytes;

        public DownloadProgressInfo(long bytesReceived, long totalBytes, TimeSpan elapsed)
        {
            _bytesReceived = bytesReceived;
            _totalBytes = totalBytes;
            double bytesPerSecond = elapsed.TotalSeconds > 0 ? bytesReceived / elapsed.TotalSeconds : 0;
            SpeedMBps = bytesPerSecond / BytesPerMB;
            EstimatedTimeRemaining = bytesPerSecond > 0 && totalBytes > bytesReceived
                ? TimeSpan.FromSeconds((totalBytes - bytesReceived) / bytesPerSecond)
                : TimeSpan.Zero;
        }

        /// <summary>
        /// 0 to 100; 0 while the size is unknown.
        /// </summary>
        public double Percentage => _totalBytes > 0 ? _bytesReceived * 100.0 / _totalBytes : 0;

        /// <summary>
        /// For example "512.0 MB / 2500.0 MB".
        /// </summary>
        public string FormattedProgress => $"{_bytesReceived / BytesPerMB:F1} MB / {_totalBytes / BytesPerMB:F1} MB";

        public double SpeedMBps { get; }

        /// <summary>
        /// TimeSpan.Zero while it can't be estimated.
        /// </summary>
        public TimeSpan EstimatedTimeRemaining { get; }
    }

    /// <summary>
    /// Downloads the game client from the sources in OwnerConfig, failing over from one to the
    /// next until one delivers the archive.
    /// </summary>
    public class DownloadService
    {
        private static readonly HttpClient Http = new HttpClient();

        private static readonly Dictionary<DownloadSourceType, string> SourceUrls = new Dictionary<DownloadSourceType, string>
        {
            { DownloadSourceType.MediaFire, OwnerConfig.MediaFireDownloadUrl },
            { DownloadSourceType.CPanel, OwnerConfig.CPanelDownloadUrl },
            { DownloadSourceType.GitHub, OwnerConfig.GitHubDownloadUrl },
            { DownloadSourceType.GoogleDrive, OwnerConfig.GoogleDriveDownloadUrl }
        };

        private CancellationTokenSource _cts;

        /// <summary>
        /// Tries each source in turn. Cancellation goes straight out; when every source fails, one
        /// exception carries the last failure.
        /// </summary>
        public async Task DownloadClientAsync(string destinationPath, IProgress<DownloadProgressInfo> progress, CancellationToken token)
        {
            Exception lastFailure = null;
            foreach (var source in GetSourceOrder())
            {
                try
                {
                    await DownloadFromSourceAsync(source, SourceUrls[source], destinationPath, progress, token);
                    return;
                }
                catch (OperationCanceledException) when (_cts.IsCancellationRequested)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    lastFailure = ex;
                }
            }
            throw new Exception($"Não foi possível baixar o cliente de nenhuma fonte. Último erro: {lastFailure.Message}", lastFailure);
        }

        /// <summary>
        /// Stops a running download.
        /// </summary>
        public void Cancel()
        {
            _cts?.Cancel();
        }

        /// <summary>
        /// OwnerConfig.PreferredSource first, then, while failover is on, the other sources in
        /// their enum order.
        /// </summary>
        public static List<DownloadSourceType> GetSourceOrder()
        {
            var order = new List<DownloadSourceType> { OwnerConfig.PreferredSource };
            if (OwnerConfig.EnableAutoFailover)
            {
                order.AddRange(Enum.GetValues(typeof(DownloadSourceType)).Cast<DownloadSourceType>()
                    .Where(source => source != OwnerConfig.PreferredSource));
            }
            return order;
        }

        /// <summary>
        /// Fetches the archive from one source's link to destinationPath. MediaFire and Google
        /// Drive links are sharing pages, which lead to the file; an HTML page where the archive
        /// should be fails the source. Cancel() stops it as well as the token.
        /// </summary>
        public async Task DownloadFromSourceAsync(DownloadSourceType source, string url, string destinationPath,
            IProgress<DownloadProgressInfo> progress, CancellationToken token)
        {
            _cts = CancellationTokenSource.CreateLinkedTokenSource(token);
            token = _cts.Token;
            if (source == DownloadSourceType.MediaFire)
            {
                using (var page = await GetAsync(url, token))
                {
                    string button = FindTag(await page.Content.ReadAsStringAsync(), "downloadButton");
                    url = new Uri(new Uri(url), GetAttribute(button, "href")).ToString();
                }
            }
            else if (source == DownloadSourceType.GoogleDrive)
            {
                var link = new Uri(url);
                string id = Regex.Match(link.AbsolutePath, "/file/d/([^/]+)").Groups[1].Value;
                url = $"{link.Scheme}://{link.Authority}/uc?export=download&id={id}";
            }

            var response = await GetAsync(url, token);
            if (source == DownloadSourceType.GoogleDrive && IsHtml(response))
            {
                // Drive answers a large file with a warning page whose form leads to the file.
                string page = await response.Content.ReadAsStringAsync();
                response.Dispose();
                response = await GetAsync(GetDriveFormUrl(page, url), token);
            }

            using (response)
            {
                if (IsHtml(response))
                {
                    throw new InvalidDataException($"A fonte {source} devolveu uma página HTML em vez do arquivo.");
                }
                await SaveAsync(response, destinationPath, progress, token);
            }
        }

        private static async Task<HttpResponseMessage> GetAsync(string url, CancellationToken token)
        {
            var response = await Http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, token);
            response.EnsureSuccessStatusCode();
            return response;
        }

        private static bool IsHtml(HttpResponseMessage response)
        {
            return response.Content.Headers.ContentType?.MediaType == "text/html";
        }

        /// <summary>
        /// Streams the body to disk, reporting at most about ten times a second and once at the end.
        /// </summary>
        private static async Task SaveAsync(HttpResponseMessage response, string destinationPath,
            IProgress<DownloadProgressInfo> progress, CancellationToken token)
        {
            long total = response.Content.Headers.ContentLength ?? 0;
            long received = 0;
            long nextReportMs = 0;
            var clock = Stopwatch.StartNew();
            var buffer = new byte[81920];
            using (var input = await response.Content.ReadAsStreamAsync())
            using (var output = File.Create(destinationPath))
            {
                int read;
                while ((read = await input.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                {
                    await output.WriteAsync(buffer, 0, read, token);
                    received += read;
                    if (clock.ElapsedMilliseconds >= nextReportMs)
                    {
                        nextReportMs = clock.ElapsedMilliseconds + 100;
                        progress?.Report(new DownloadProgressInfo(received, total, clock.Elapsed));
                    }
                }
            }
            progress?.Report(new DownloadProgressInfo(received, total > 0 ? total : received, clock.Elapsed));
        }

        /// <summary>
        /// The form with id download-form: its action, with its hidden inputs as the query.
        /// </summary>
        private static string GetDriveFormUrl(string page, string pageUrl)
        {
            var form = Regex.Match(page, "<form[^>]*\\sid=[\"']download-form[\"'].*?</form>",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!form.Success)
            {
                throw new InvalidDataException("A página do Google Drive não tem o formulário de download.");
            }

            var query = Regex.Matches(form.Value, "<input[^>]*>", RegexOptions.IgnoreCase).Cast<Match>()
                .Where(input => GetAttribute(input.Value, "type") == "hidden")
                .Select(input => GetAttribute(input.Value, "name") + "=" + Uri.EscapeDataString(GetAttribute(input.Value, "value")));
            string action = new Uri(new Uri(pageUrl), GetAttribute(form.Value, "action")).ToString();
            return action + "?" + string.Join("&", query);
        }

        private static string FindTag(string html, string id)
        {
            var tag = Regex.Match(html, "<[^>]*\\sid=[\"']" + id + "[\"'][^>]*>", RegexOptions.IgnoreCase);
            if (!tag.Success)
            {
                throw new InvalidDataException($"O elemento '{id}' não foi encontrado na página.");
            }
            return tag.Value;
        }

        /// <summary>
        /// The decoded value of the first attribute of that name, or "" when there is none.
        /// </summary>
        private static string GetAttribute(string tag, string name)
        {
            var attribute = Regex.Match(tag, "\\s" + name + "\\s*=\\s*[\"']([^\"']*)[\"']", RegexOptions.IgnoreCase);
            return WebUtility.HtmlDecode(attribute.Groups[1].Value);
        }
    }
}
