using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Win32;
using TelriRa.Config;
using TelriRa.Models;

namespace TelriRa.Services
{
    /// <summary>
    /// Lists the Windows components the game needs, detects which are installed and installs the
    /// missing ones with their own silent installers.
    /// </summary>
    public class RequirementsChecker
    {
        private static readonly HttpClient Http = new HttpClient();

        /// <summary>
        /// The DirectX package only unpacks itself here; DXSETUP.exe from this folder installs.
        /// </summary>
        private static readonly string DirectXFolder = Path.Combine(Path.GetTempPath(), "directx_Jun2010");

        public List<RequirementItem> GetRequirements()
        {
            return new List<RequirementItem>
            {
                new RequirementItem
                {
                    Key = "vcredist_x86",
                    Title = "Visual C++ Redistributable (x86)",
                    Description = "Bibliotecas do Visual C++ 2015-2022 de 32 bits usadas pelo jogo.",
                    DownloadUrl = OwnerConfig.VCRedistX86Url,
                    FileName = "vc_redist.x86.exe"
                },
                new RequirementItem
                {
                    Key = "vcredist_x64",
                    Title = "Visual C++ Redistributable (x64)",
                    Description = "Bibliotecas do Visual C++ 2015-2022 de 64 bits.",
                    DownloadUrl = OwnerConfig.VCRedistX64Url,
                    FileName = "vc_redist.x64.exe"
                },
                new RequirementItem
                {
                    Key = "dotnet48",
                    Title = ".NET Framework 4.8",
                    Description = "Plataforma .NET usada pelo launcher do jogo.",
                    DownloadUrl = OwnerConfig.DotNetUrl,
                    FileName = "ndp48-x86-x64-allos-enu.exe"
                },
                new RequirementItem
                {
                    Key = "directx",
                    Title = "DirectX 9.0c (June 2010)",
                    Description = "Bibliotecas gráficas do DirectX 9 usadas pelo jogo.",
                    DownloadUrl = OwnerConfig.DirectXUrl,
                    FileName = "directx_Jun2010_redist.exe",
                    SilentArgs = "/Q /T:\"" + DirectXFolder + "\""
                }
            };
        }

        /// <summary>
        /// Shows every item as Checking, then detects each one off the UI thread and leaves it
        /// Installed or Missing, with the texts of the current language.
        /// </summary>
        public async Task CheckAllAsync(List<RequirementItem> items)
        {
            var t = LocalizationService.Current;
            foreach (var item in items)
            {
                item.Status = RequirementStatus.Checking;
                item.StatusText = t.CheckChecking;
            }

            foreach (var item in items)
            {
                bool installed = await Task.Run(() => IsInstalled(item.Key));
                item.Status = installed ? RequirementStatus.Installed : RequirementStatus.Missing;
                item.StatusText = installed ? t.CheckInstalled : t.CheckMissing;
            }
        }

        /// <summary>
        /// Downloads the item's installer to the temp folder and runs it silently. It never throws:
        /// a failure leaves the item in Error with the reason. It does not mark the item Installed;
        /// the window checks again afterwards.
        /// </summary>
        public async Task InstallRequirementAsync(RequirementItem item)
        {
            item.Status = RequirementStatus.Installing;
            item.StatusText = "Instalando...";
            try
            {
                string installerPath = Path.Combine(Path.GetTempPath(), item.FileName);
                using (var response = await Http.GetAsync(item.DownloadUrl, HttpCompletionOption.ResponseHeadersRead))
                {
                    response.EnsureSuccessStatusCode();
                    using (var file = File.Create(installerPath))
                    {
                        await response.Content.CopyToAsync(file);
                    }
                }

                await RunAsync(installerPath, item.SilentArgs);
                if (item.Key == "directx")
                {
                    await RunAsync(Path.Combine(DirectXFolder, "DXSETUP.exe"), "/silent");
                }
            }
            catch (Exception ex)
            {
                item.Status = RequirementStatus.Error;
                item.StatusText = ex.Message;
            }
        }

        /// <summary>
        /// Starts an installer through the shell, so its own elevation prompt can show, and waits
        /// for it to exit.
        /// </summary>
        private static Task RunAsync(string fileName, string arguments)
        {
            return Task.Run(() =>
            {
                using (var process = Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = true }))
                {
                    process.WaitForExit();
                }
            });
        }

        /// <summary>
        /// A key, value or file that can't be read counts as not installed.
        /// </summary>
        private static bool IsInstalled(string key)
        {
            try
            {
                switch (key)
                {
                    case "vcredist_x86": return IsVisualCppInstalled("x86");
                    case "vcredist_x64": return IsVisualCppInstalled("x64");
                    case "dotnet48":
                        using (var ndp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
                        {
                            return ndp?.GetValue("Release") is int release && release >= 528040;
                        }
                    case "directx":
                        return File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86), "d3dx9_43.dll"));
                    default:
                        return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The Visual C++ 2015-2022 redistributables write their flag in the 32-bit registry view.
        /// </summary>
        private static bool IsVisualCppInstalled(string architecture)
        {
            using (var machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var runtime = machine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\14.0\VC\Runtimes\" + architecture))
            {
                return runtime?.GetValue("Installed") is int installed && installed == 1;
            }
        }
    }
}
