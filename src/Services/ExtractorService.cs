using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelriRa.Services
{
    /// <summary>
    /// One progress report of the unpacking, sent after each file.
    /// </summary>
    public class ExtractionProgressInfo
    {
        public int ExtractedFiles { get; set; }
        public int TotalFiles { get; set; }
        public string CurrentFileName { get; set; }
        public double Percentage => TotalFiles > 0 ? ExtractedFiles * 100.0 / TotalFiles : 0;
    }

    /// <summary>
    /// Unpacks the downloaded client archive into the install folder.
    /// </summary>
    public class ExtractorService
    {
        /// <summary>
        /// Runs off the UI thread. Folders are kept and existing files overwritten; the token is
        /// checked between entries.
        /// </summary>
        public Task ExtractArchiveAsync(string zipPath, string targetFolder, IProgress<ExtractionProgressInfo> progress, CancellationToken token)
        {
            return Task.Run(() =>
            {
                Directory.CreateDirectory(targetFolder);
                using (var archive = ZipFile.OpenRead(zipPath))
                {
                    // A folder entry has an empty Name.
                    int totalFiles = archive.Entries.Count(entry => entry.Name.Length > 0);
                    int extractedFiles = 0;
                    foreach (var entry in archive.Entries)
                    {
                        token.ThrowIfCancellationRequested();
                        string path = Path.Combine(targetFolder, entry.FullName);
                        if (entry.Name.Length == 0)
                        {
                            Directory.CreateDirectory(path);
                            continue;
                        }

                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        entry.ExtractToFile(path, true);
                        progress?.Report(new ExtractionProgressInfo
                        {
                            ExtractedFiles = ++extractedFiles,
                            TotalFiles = totalFiles,
                            CurrentFileName = entry.FullName
                        });
                    }
                }
            }, token);
        }
    }
}
