using TelriRa.Config;
using TelriRa.Models;
using TelriRa.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TelriRa.Views
{
    public partial class MainWindow : Window
    {
        private readonly RequirementsChecker _reqChecker;
        private readonly DownloadService _downloadService;
        private readonly ExtractorService _extractorService;

        private List<RequirementItem> _requirements = new List<RequirementItem>();
        private int _currentStep = 1; // 1=Welcome, 2=Checks, 3=Location, 4=Tasks, 5=Ready, 6=Installing, 7=Finished
        private CancellationTokenSource _cts;
        private bool _isInstalling = false;

        #region Initialization and Setup

        public MainWindow()
        {
            InitializeComponent();

            _reqChecker = new RequirementsChecker();
            _downloadService = new DownloadService();
            _extractorService = new ExtractorService();
        }

        /// <summary>
        /// The default path is set before the requirements load, and this set fires TextChanged,
        /// which fills in the disk-space labels.
        /// </summary>
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Setup global language selector
            InitLanguages();

            // Dynamic Branding setup
            ApplyBranding();

            // Set default install path
            TxtInstallPath.Text = OwnerConfig.DefaultInstallPath;
            UpdateDiskSpace();

            // Load requirements list
            _requirements = _reqChecker.GetRequirements();
            ListRequirements.ItemsSource = _requirements;

            // Run automatic verification of requirements
            await _reqChecker.CheckAllAsync(_requirements);
        }

        private void InitLanguages()
        {
            CmbLanguage.Items.Clear();
            foreach (var lang in LocalizationService.AvailableLanguages)
            {
                CmbLanguage.Items.Add(new ComboBoxItem
                {
                    Content = lang.LanguageDisplayName,
                    Tag = lang.LanguageCode
                });
            }
            // Selecting index 0 raises SelectionChanged, which applies the first language's
            // translations.
            CmbLanguage.SelectedIndex = 0;
        }

        private void CmbLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Items without a string Tag are ignored, so the language stays unchanged.
            if (CmbLanguage.SelectedItem is ComboBoxItem selectedItem &&
                selectedItem.Tag is string langCode)
            {
                LocalizationService.SetLanguage(langCode);
                ApplyTranslations();
            }
        }

        private void ApplyBranding()
        {
            TxtWindowTitle.Text = $"Instalação — {OwnerConfig.GameTitle}";
            TxtSidebarServer.Text = OwnerConfig.GameTitle;
            TxtSidebarVersion.Text = $"Versão {OwnerConfig.GameVersion}";
        }

        /// <summary>
        /// Sets every text on all pages, not just the visible one, so switching language mid-wizard
        /// updates pages shown later.
        /// </summary>
        private void ApplyTranslations()
        {
            var t = LocalizationService.Current;

            // App window header
            TxtWindowTitle.Text = $"Instalação — {OwnerConfig.GameTitle}";

            // Page 1: Welcome
            TxtWelcomeHeading.Text = string.Format(t.WelcomeTitle, OwnerConfig.GameTitle);
            TxtWelcomeDesc1.Text = string.Format(t.WelcomeDesc1, OwnerConfig.GameTitle, OwnerConfig.GameVersion);
            TxtWelcomeDesc2.Text = t.WelcomeDesc2;
            TxtWelcomeDesc3.Text = t.WelcomeDesc3;
            BtnUninstallGame.Content = t.UninstallGame;
            // Uninstall is offered only when the default folder holds the game executable.
            BtnUninstallGame.Visibility = IsGameInstalled(OwnerConfig.DefaultInstallPath)
                ? Visibility.Visible
                : Visibility.Collapsed;

            // Page 2: Checks
            TxtChecksTitle.Text = t.ChecksTitle;
            TxtChecksDesc.Text = t.ChecksDesc;
            BtnInstallMissingReqs.Content = t.CheckInstallMissing;

            // Page 3: Location
            TxtLocationTitle.Text = t.LocationTitle;
            TxtLocationDesc.Text = t.LocationDesc;
            BtnBrowseFolder.Content = t.Browse;
            TxtRequiredSpaceLabel.Text = t.RequiredSpace;
            TxtAvailableSpaceLabel.Text = t.AvailableSpace;

            // Page 4: Tasks
            TxtTasksTitle.Text = t.TasksTitle;
            TxtTasksDesc.Text = t.TasksDesc;
            ChkDesktopShortcut.Content = t.OptionDesktop;
            ChkStartMenuShortcut.Content = t.OptionStartMenu;
            ChkDefenderExclusion.Content = t.OptionDefender;

            // Page 5: Ready
            TxtReadyTitle.Text = t.ReadyTitle;
            TxtReadyDesc.Text = t.ReadyDesc;
            TxtReadyAction.Text = t.ReadyAction;

            // Page 6: Installing
            TxtInstallingTitle.Text = string.Format(t.InstallingTitle, OwnerConfig.GameTitle);
            TxtInstallingDesc.Text = t.InstallingDesc;

            // Page 7: Finished
            TxtFinishedTitle.Text = t.FinishedTitle;
            TxtFinishedDesc.Text = string.Format(t.FinishedDesc, OwnerConfig.GameTitle);
            ChkLaunchNow.Content = string.Format(t.LaunchGameNow, OwnerConfig.GameTitle);
            ChkOpenSite.Content = t.VisitWebsite;

            // Sidebar indicators
            TxtStep1.Text = t.StepWelcome;
            TxtStep2.Text = t.StepChecks;
            TxtStep3.Text = t.StepLocation;
            TxtStep4.Text = t.StepTasks;
            TxtStep5.Text = t.StepReady;
            TxtStep6.Text = t.StepInstalling;
            TxtStep7.Text = t.StepFinished;

            // Footer buttons
            BtnBack.Content = t.Back;
            BtnCancel.Content = t.Cancel;
            // "Next" button text depends on step, handled in UpdateNavButtons
            UpdateNavButtons();
        }

        #endregion

        #region Navigation and UI Control

        /// <summary>
        /// Every page is collapsed first so that exactly one is visible. The step number must stay
        /// within 1–7, or no page is shown.
        /// </summary>
        private void UpdateStepView()
        {
            // Hide all pages
            PageWelcome.Visibility = Visibility.Collapsed;
            PageChecks.Visibility = Visibility.Collapsed;
            PageLocation.Visibility = Visibility.Collapsed;
            PageTasks.Visibility = Visibility.Collapsed;
            PageReady.Visibility = Visibility.Collapsed;
            PageInstalling.Visibility = Visibility.Collapsed;
            PageFinished.Visibility = Visibility.Collapsed;

            // Show current page
            switch (_currentStep)
            {
                case 1:
                    PageWelcome.Visibility = Visibility.Visible;
                    break;
                case 2:
                    PageChecks.Visibility = Visibility.Visible;
                    break;
                case 3:
                    PageLocation.Visibility = Visibility.Visible;
                    break;
                case 4:
                    PageTasks.Visibility = Visibility.Visible;
                    break;
                case 5:
                    // The summary is rebuilt each time Ready is shown, so it reflects any edits
                    // made after going Back.
                    UpdateSummary();
                    PageReady.Visibility = Visibility.Visible;
                    break;
                case 6:
                    PageInstalling.Visibility = Visibility.Visible;
                    break;
                case 7:
                    PageFinished.Visibility = Visibility.Visible;
                    break;
            }

            // Update sidebar indicators
            UpdateSidebarIndicators();

            // Update buttons state
            UpdateNavButtons();
        }

        /// <summary>
        /// Steps before the current one are marked done (green), the current one active (red) and
        /// later ones pending. Both arrays must keep seven entries in step order.
        /// </summary>
        private void UpdateSidebarIndicators()
        {
            var indicators = new[] { Dot1, Dot2, Dot3, Dot4, Dot5, Dot6, Dot7 };
            var labels = new[] { TxtStep1, TxtStep2, TxtStep3, TxtStep4, TxtStep5, TxtStep6, TxtStep7 };

            var activeBrush = (SolidColorBrush)FindResource("AccentRed");
            var doneBrush = (SolidColorBrush)FindResource("AccentGreen");
            var pendingBrush = (SolidColorBrush)FindResource("TextMuted");

            for (int i = 0; i < 7; i++)
            {
                int stepNum = i + 1;
                if (stepNum == _currentStep)
                {
                    indicators[i].Fill = activeBrush;
                    labels[i].Foreground = Brushes.White;
                    labels[i].FontWeight = FontWeights.Bold;
                }
                else if (stepNum < _currentStep)
                {
                    indicators[i].Fill = doneBrush;
                    labels[i].Foreground = (SolidColorBrush)FindResource("TextGray");
                    labels[i].FontWeight = FontWeights.Normal;
                }
                else
                {
                    indicators[i].Fill = pendingBrush;
                    labels[i].Foreground = pendingBrush;
                    labels[i].FontWeight = FontWeights.Normal;
                }
            }
        }

        private void UpdateNavButtons()
        {
            var t = LocalizationService.Current;

            // Back button
            BtnBack.IsEnabled = (_currentStep > 1) && (_currentStep < 6);

            // Cancel button
            BtnCancel.IsEnabled = (_currentStep < 7) && !_isInstalling;

            // Next button
            if (_currentStep == 5) // Ready
            {
                BtnNext.Content = t.Install;
                BtnNext.IsEnabled = true;
            }
            else if (_currentStep == 7) // Finished
            {
                BtnNext.Content = t.Finish;
                BtnNext.IsEnabled = true;
            }
            else if (_currentStep == 6) // Installing
            {
                // The label is left as it was, since the button is only disabled on this step.
                BtnNext.IsEnabled = false;
            }
            else // Checks / Location / Tasks / Welcome
            {
                BtnNext.Content = t.Next;
                BtnNext.IsEnabled = true;
            }
        }

        private void UpdateSummary()
        {
            var t = LocalizationService.Current;

            TxtSummaryDest.Text = $"• {t.ReadyDestination} {TxtInstallPath.Text}";

            var shortcuts = new List<string>();
            if (ChkDesktopShortcut.IsChecked == true) shortcuts.Add("Desktop");
            if (ChkStartMenuShortcut.IsChecked == true) shortcuts.Add("Menu Iniciar");
            TxtSummaryShortcuts.Text = $"• {t.ReadyShortcuts} {(shortcuts.Count > 0 ? string.Join(", ", shortcuts) : "Nenhum")}";

            TxtSummaryDefender.Text = (ChkDefenderExclusion.IsChecked == true)
                ? "• Proteção: Exceção no Windows Defender e Firewall ativada"
                : "• Proteção: Nenhuma alteração no antivírus";
        }

        /// <summary>
        /// Each change to the text box calls this, so partial or invalid paths are common. Any
        /// exception just shows N/D for the free space.
        /// </summary>
        private void UpdateDiskSpace()
        {
            try
            {
                string path = TxtInstallPath.Text;
                // For a relative path GetPathRoot returns an empty string, not null, so the
                // fallback only covers null.
                string root = Path.GetPathRoot(path) ?? "C:\\";
                var drive = new DriveInfo(root);
                if (drive.IsReady)
                {
                    // Bytes are converted to GiB. For example, 53687091200 bytes shows as 50.00
                    // GB.
                    double freeGB = drive.AvailableFreeSpace / (1024.0 * 1024.0 * 1024.0);
                    TxtAvailableSpaceVal.Text = $"{freeGB:F2} GB";

                    // Estimated space required by the client
                    TxtRequiredSpaceVal.Text = $"~{OwnerConfig.RequiredDiskSpaceMB / 1024.0:F2} GB";
                }
            }
            catch
            {
                TxtAvailableSpaceVal.Text = "N/D";
            }
        }

        #endregion

        #region Events

        private void TxtInstallPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateDiskSpace();
        }

        private void BtnBrowseFolder_Click(object sender, RoutedEventArgs e)
        {
            // WPF on .NET Framework has no folder browse dialog, so the Windows Forms one is used.
            using (var dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                dlg.Description = $"Selecione a pasta de destino para o {OwnerConfig.GameTitle}:";
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // A TalreNor subfolder is always appended, so choosing a drive root does not
                    // unpack into the root itself.
                    TxtInstallPath.Text = Path.Combine(dlg.SelectedPath, OwnerConfig.GameTitle);
                }
            }
        }

        /// <summary>
        /// Counts as installed only if the folder exists and the executable found in it exists on
        /// disk.
        /// </summary>
        private static bool IsGameInstalled(string installPath)
        {
            if (string.IsNullOrWhiteSpace(installPath) || !Directory.Exists(installPath))
                return false;

            var gameInfo = ShortcutService.FindGameExecutable(installPath);
            return File.Exists(gameInfo.ExePath);
        }

        /// <summary>
        /// Works on the fixed default folder rather than the path in the text box. Shortcuts are
        /// removed before the folder is deleted, and both steps run off the UI thread.
        /// </summary>
        private async void BtnUninstallGame_Click(object sender, RoutedEventArgs e)
        {
            var t = LocalizationService.Current;
            string installPath = OwnerConfig.DefaultInstallPath;

            // If the game is already gone, the button is hidden instead of offering a delete of
            // nothing.
            if (!IsGameInstalled(installPath))
            {
                MessageBox.Show(string.Format(t.UninstallNotFound, installPath),
                    OwnerConfig.GameTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                BtnUninstallGame.Visibility = Visibility.Collapsed;
                return;
            }

            var confirm = MessageBox.Show(
                string.Format(t.UninstallConfirm, installPath),
                OwnerConfig.GameTitle,
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning);

            if (confirm != MessageBoxResult.Yes) return;

            // Next is disabled too, so the wizard cannot advance while files are being deleted.
            BtnUninstallGame.IsEnabled = false;
            BtnNext.IsEnabled = false;

            try
            {
                await Task.Run(() =>
                {
                    ShortcutService.RemoveGameShortcuts(installPath, OwnerConfig.GameTitle);
                    Directory.Delete(installPath, true);
                });

                BtnUninstallGame.Visibility = Visibility.Collapsed;
                BtnNext.IsEnabled = true;
                MessageBox.Show(t.UninstallComplete, OwnerConfig.GameTitle,
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                // On failure both buttons are re-enabled so the user can retry. Part of the folder
                // may already be deleted.
                BtnUninstallGame.IsEnabled = true;
                BtnNext.IsEnabled = true;
                MessageBox.Show(string.Format(t.UninstallError, ex.Message),
                    OwnerConfig.GameTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Installs each requirement one after another, then re-checks all of them. Failures are
        /// left to the checker to report on each item.
        /// </summary>
        private async void BtnInstallMissingReqs_Click(object sender, RoutedEventArgs e)
        {
            BtnInstallMissingReqs.IsEnabled = false;

            // Loop through dependencies needing install
            var missingReqs = _requirements.Where(r => r.CanInstall);
            foreach (var req in missingReqs)
            {
                await _reqChecker.InstallRequirementAsync(req);
            }

            // Re-verify all states
            await _reqChecker.CheckAllAsync(_requirements);
            BtnInstallMissingReqs.IsEnabled = true;
        }

        /// <summary>
        /// Back is allowed only on steps 2–5. This matches BtnBack.IsEnabled, because steps 6 and 7
        /// cannot be undone.
        /// </summary>
        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            if (_currentStep > 1 && _currentStep < 6)
            {
                _currentStep--;
                UpdateStepView();
            }
        }

        /// <summary>
        /// Steps 1–4 just advance. Step 5 starts the install, and step 6 does nothing because Next
        /// is disabled there. Step 7 runs the chosen finish actions and then closes.
        /// </summary>
        private async void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            if (_currentStep < 5) // Welcome -> Ready
            {
                _currentStep++;
                UpdateStepView();
            }
            else if (_currentStep == 5) // Ready -> Installing
            {
                // The Installing page is shown before the await, so the user sees it while the
                // work runs.
                _currentStep = 6;
                UpdateStepView();

                // Execute Installation
                await StartInstallationProcessAsync();
            }
            else if (_currentStep == 7) // Finished: check optional actions then close
            {
                // Launch failures are swallowed inside LaunchGame, so the window still closes.
                if (ChkLaunchNow.IsChecked == true)
                    LaunchGame();

                if (ChkOpenSite.IsChecked == true && !string.IsNullOrEmpty(OwnerConfig.WebsiteUrl))
                {
                    try
                    {
                        Process.Start(new ProcessStartInfo(OwnerConfig.WebsiteUrl) { UseShellExecute = true });
                    }
                    catch { }
                }

                Close();
            }
        }

        /// <summary>
        /// Runs on the UI thread after step 6 is shown. _isInstalling stays true until every exit
        /// path clears it, and while it is true Cancel is disabled by UpdateNavButtons.
        /// </summary>
        private async Task StartInstallationProcessAsync()
        {
            _isInstalling = true;
            _cts = new CancellationTokenSource();

            string targetFolder = TxtInstallPath.Text.Trim();
            // The archive always goes to the same temp file name, so a later run overwrites what
            // an earlier run left behind. The copy below passes overwrite=true for the same
            // reason.
            string tempZipPath = Path.Combine(Path.GetTempPath(), "TalreNor_client.zip");

            try
            {
                // --- Stage 1: Download ---
                TxtStatusAction.Text = "Conectando ao servidor oficial e baixando arquivos...";

                // Progress callback updates progress bar & stats labels
                IProgress<DownloadProgressInfo> downloadProgress = new Progress<DownloadProgressInfo>(info =>
                {
                    PbOverall.Value = info.Percentage;
                    TxtStatsProgress.Text = $"{info.FormattedProgress} ({info.Percentage:F1}%)";
                    // A zero estimate is shown as --:--. Whole minutes are shown, so 1:05:30 shows
                    // as 65:30.
                    string etaStr = info.EstimatedTimeRemaining != TimeSpan.Zero
                        ? $"{(int)info.EstimatedTimeRemaining.TotalMinutes:D2}:{info.EstimatedTimeRemaining.Seconds:D2}"
                        : "--:--";
                    TxtStatsSpeedEta.Text = $"Velocidade: {info.SpeedMBps:F2} MB/s | Restante: {etaStr}";
                });

                // Use an archive shipped next to the installer if present, otherwise download it
                string localSource = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "client.zip");
                // An archive placed next to the installer takes priority over the download. The
                // copy reports no progress, so the bar stays wherever it was until extraction
                // starts.
                if (File.Exists(localSource))
                {
                    File.Copy(localSource, tempZipPath, true);
                }
                else
                {
                    await _downloadService.DownloadClientAsync(tempZipPath, downloadProgress, _cts.Token);
                }

                // --- Stage 2: Extraction ---
                TxtStatusAction.Text = "Extraindo arquivos do jogo...";
                // Download and extraction share one progress bar, so it is reset here to start
                // extraction again from 0 to 100.
                PbOverall.Value = 0;

                IProgress<ExtractionProgressInfo> extractProgress = new Progress<ExtractionProgressInfo>(info =>
                {
                    PbOverall.Value = info.Percentage;
                    TxtStatsProgress.Text = $"Extraindo {info.ExtractedFiles} de {info.TotalFiles} arquivos ({info.Percentage:F0}%)";
                    TxtStatsSpeedEta.Text = info.CurrentFileName;
                });

                await _extractorService.ExtractArchiveAsync(tempZipPath, targetFolder, extractProgress, _cts.Token);

                // --- Stage 3: Shortcuts and Security configurations ---
                TxtStatusAction.Text = "Criando atalhos e configurando permissões...";

                // The executable is looked up after extraction because the firewall rule below
                // needs its path.
                var gameInfo = ShortcutService.FindGameExecutable(targetFolder);

                // Extract ICO file to target folder for shortcut icons if available
                string icoDestPath = Path.Combine(targetFolder, "icon.ico");
                // A missing or unreadable icon resource is ignored. Shortcuts are still created
                // and point at icoDestPath whether or not the file was written.
                try
                {
                    // The null-conditional yields a null stream when the resource is missing, and
                    // using accepts null.
                    using (var iconStream = Application.GetResourceStream(new Uri("pack://application:,,,/Assets/icon_talrenor.ico"))?.Stream)
                    {
                        if (iconStream != null)
                        {
                            using (var fileStream = File.Create(icoDestPath))
                            {
                                iconStream.CopyTo(fileStream);
                            }
                        }
                    }
                }
                catch { }

                // 1. Desktop Shortcut
                if (ChkDesktopShortcut.IsChecked == true)
                {
                    ShortcutService.CreateAllDesktopShortcuts(targetFolder, OwnerConfig.GameTitle, icoDestPath);
                }

                // 2. Start Menu Shortcut
                if (ChkStartMenuShortcut.IsChecked == true)
                {
                    ShortcutService.CreateAllStartMenuShortcuts(targetFolder, OwnerConfig.GameTitle, icoDestPath);
                }

                // 3. Defender & Firewall Exclusions
                if (ChkDefenderExclusion.IsChecked == true)
                {
                    ShortcutService.AddWindowsDefenderExclusion(targetFolder);
                    ShortcutService.AddFirewallRule(OwnerConfig.GameTitle, gameInfo.ExePath);
                }

                // Reaching step 7 is the only success path. Any exception above skips it and lands
                // in one of the catch blocks.
                _isInstalling = false;
                _currentStep = 7;
                UpdateStepView();
            }
            catch (OperationCanceledException)
            {
                TxtStatusAction.Text = "Instalação cancelada.";
                _isInstalling = false;
                _currentStep = 1;
                UpdateStepView();
            }
            catch (Exception ex)
            {
                _isInstalling = false;
                MessageBox.Show(
                    $"Ocorreu um erro durante a instalação:\n\n{ex.Message}",
                    "Erro de Instalação",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                // Clearing _isInstalling before UpdateStepView matters, because UpdateNavButtons
                // reads it to re-enable Cancel.
                _currentStep = 5; // Back to ready page
                UpdateStepView();
            }
            finally
            {
                // Remove zip temp file to save space, whether the install finished, failed or was
                // cancelled
                try
                {
                    if (File.Exists(tempZipPath)) File.Delete(tempZipPath);
                }
                catch { }
            }
        }

        private void LaunchGame()
        {
            try
            {
                string targetFolder = TxtInstallPath.Text.Trim();
                var gameInfo = ShortcutService.FindGameExecutable(targetFolder);
                if (File.Exists(gameInfo.ExePath))
                {
                    ProcessStartInfo psiLaunch = new ProcessStartInfo
                    {
                        FileName = gameInfo.ExePath,
                        WorkingDirectory = gameInfo.WorkingDirectory,
                        UseShellExecute = true
                    };
                    Process.Start(psiLaunch);
                }
            }
            catch { }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            var t = LocalizationService.Current;
            var result = MessageBox.Show(t.ConfirmCancel, t.TitleConfirm, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // _cts is null until an install has started, so Cancel on the earlier pages only
                // closes the window.
                if (_cts != null)
                {
                    _cts.Cancel();
                }
                // The download service is told to stop as well, in addition to the token passed to
                // it.
                _downloadService.Cancel();
                Close();
            }
        }

        /// <summary>
        /// With WindowStyle None there is no system title bar, so dragging is done here. DragMove
        /// requires the left button to be held.
        /// </summary>
        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void BtnMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // The title bar close goes through the same confirmation as Cancel, so the window
            // never closes without asking.
            BtnCancel_Click(sender, e);
        }

        #endregion
    }
}
