namespace TelriRa.Config
{
    /// <summary>
    /// Enum representing available download sources for the game client.
    /// </summary>
    public enum DownloadSourceType
    {
        /// <summary>
        /// The explicit numeric values keep each source stable if it is stored or compared as an
        /// integer.
        /// </summary>
        MediaFire = 0,
        CPanel = 1,
        GitHub = 2,
        GoogleDrive = 3
    }

    /// <summary>
    /// Arquivo de configuração do dono do servidor TalreNor.
    /// Edite este arquivo para alterar links de download e configurações do instalador.
    /// </summary>
    public static class OwnerConfig
    {
        /// <summary>
        /// Shown in the format placeholders of the texts. The uninstall and website texts in
        /// Translation still name the game literally.
        /// </summary>
        public const string GameTitle = "TalreNor";
        public const string GameVersion = "Season 6";
        public const string WebsiteUrl = "https://gameportal.example";
        public const string DefaultInstallPath = @"C:\TalreNor";

        // Caminhos relativos dentro da pasta extraída (altere se usar outras versões)
        public const string LauncherExeName = "main.exe";
        /// <summary>
        /// Both names are currently the same file, so the launcher and the game resolve to one
        /// executable.
        /// </summary>
        public const string GameExeName = "main.exe";

        // Failover automático entre links caso um falhe
        public const bool EnableAutoFailover = true;
        /// <summary>
        /// A static field, not a const, so it can be reassigned at run time.
        /// </summary>
        public static DownloadSourceType PreferredSource = DownloadSourceType.GoogleDrive;

        // ============================================================
        // URLS DE DOWNLOAD (Edite abaixo com seus próprios links!)
        // ============================================================
        public const string MediaFireDownloadUrl = "https://www.mediafire.com/file/YOUR_FILE_ID/Cliente_TalreNor.zip/file";
        /// <summary>
        /// The MediaFire and Google Drive links point to sharing pages rather than straight to the
        /// archive.
        /// </summary>
        public const string GoogleDriveDownloadUrl = "https://drive.google.com/file/d/YOUR_FILE_ID/view?usp=sharing";
        public const string CPanelDownloadUrl = "https://gameportal.example/downloads/Cliente_TalreNor.zip";
        public const string GitHubDownloadUrl = "https://github.com/example-owner/client/releases/download/v1.0/Cliente_TalreNor.zip";

        /// <summary>
        /// Size in megabytes. For example, 2500 MB is about 2.44 GiB when measured in 1024-based
        /// units.
        /// </summary>
        public const int RequiredDiskSpaceMB = 2500; // 2.5 GB de espaço mínimo recomendado

        // Links de Requisitos do Windows
        public const string VCRedistX86Url = "https://aka.ms/vs/17/release/vc_redist.x86.exe";
        /// <summary>
        /// Separate x86 and x64 redistributables. A 32-bit game can need the x86 one even on 64-bit
        /// Windows.
        /// </summary>
        public const string VCRedistX64Url = "https://aka.ms/vs/17/release/vc_redist.x64.exe";
        public const string DotNetUrl = "https://go.microsoft.com/fwlink/?linkid=2088631";
        public const string DirectXUrl = "https://download.microsoft.com/download/1/7/1/1718CCC4-6316-448C-9F87-14008EBDA575/directx_Jun2010_redist.exe";
    }
}
