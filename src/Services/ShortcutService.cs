using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TelriRa.Config;

namespace TelriRa.Services
{
    /// <summary>
    /// Where an executable of the game lies and the folder it runs in.
    /// </summary>
    public class GameExecutableInfo
    {
        public string ExePath { get; set; }
        public string WorkingDirectory { get; set; }
    }

    /// <summary>
    /// Finds the game in its folder, makes and removes its shortcuts, and adds the Defender and
    /// firewall exclusions.
    /// </summary>
    public static class ShortcutService
    {
        private static string DesktopFolder => Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

        /// <summary>
        /// OwnerConfig.GameExeName under installPath, or, where it is not right there (an archive
        /// that wraps everything in one top folder), that file name in the subfolders. When none
        /// is found, ExePath is the expected path, which does not exist.
        /// </summary>
        public static GameExecutableInfo FindGameExecutable(string installPath)
        {
            return FindExecutable(installPath, OwnerConfig.GameExeName);
        }

        public static void CreateAllDesktopShortcuts(string installPath, string name, string icoPath)
        {
            CreateShortcuts(DesktopFolder, installPath, name, icoPath);
        }

        /// <summary>
        /// The shortcuts go into a folder named after the game in the user's Programs menu.
        /// </summary>
        public static void CreateAllStartMenuShortcuts(string installPath, string name, string icoPath)
        {
            string folder = GetStartMenuFolder(name);
            Directory.CreateDirectory(folder);
            CreateShortcuts(folder, installPath, name, icoPath);
        }

        /// <summary>
        /// Deletes what the two Create methods make; what isn't there is skipped.
        /// </summary>
        public static void RemoveGameShortcuts(string installPath, string name)
        {
            foreach (string fileName in GetShortcuts(installPath, name).Keys)
            {
                string path = Path.Combine(DesktopFolder, fileName);
                if (File.Exists(path)) File.Delete(path);
            }

            string folder = GetStartMenuFolder(name);
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        public static void AddWindowsDefenderExclusion(string folder)
        {
            RunElevated("powershell", $"-NoProfile -Command \"Add-MpPreference -ExclusionPath '{folder}'\"");
        }

        public static void AddFirewallRule(string name, string exePath)
        {
            RunElevated("netsh", $"advfirewall firewall add rule name=\"{name}\" dir=in action=allow program=\"{exePath}\" enable=yes");
        }

        private static GameExecutableInfo FindExecutable(string installPath, string relativePath)
        {
            string expected = Path.Combine(installPath, relativePath);
            string found = File.Exists(expected)
                ? expected
                : Directory.EnumerateFiles(installPath, Path.GetFileName(relativePath), SearchOption.AllDirectories).FirstOrDefault();
            return found == null
                ? new GameExecutableInfo { ExePath = expected, WorkingDirectory = installPath }
                : new GameExecutableInfo { ExePath = found, WorkingDirectory = Path.GetDirectoryName(found) };
        }

        private static string GetStartMenuFolder(string name)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs), name);
        }

        /// <summary>
        /// Shortcut file names and their targets: one named after the game for the launcher, and
        /// one for the game only where it is another file.
        /// </summary>
        private static Dictionary<string, GameExecutableInfo> GetShortcuts(string installPath, string name)
        {
            var launcher = FindExecutable(installPath, OwnerConfig.LauncherExeName);
            var game = FindGameExecutable(installPath);
            var shortcuts = new Dictionary<string, GameExecutableInfo> { { name + ".lnk", launcher } };
            if (!string.Equals(game.ExePath, launcher.ExePath, StringComparison.OrdinalIgnoreCase))
            {
                shortcuts.Add($"{name} ({Path.GetFileNameWithoutExtension(game.ExePath)}).lnk", game);
            }
            return shortcuts;
        }

        /// <summary>
        /// Made through the Windows Script Host shell, which is COM: Windows only.
        /// </summary>
        private static void CreateShortcuts(string folder, string installPath, string name, string icoPath)
        {
            dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
            foreach (var shortcut in GetShortcuts(installPath, name))
            {
                dynamic link = shell.CreateShortcut(Path.Combine(folder, shortcut.Key));
                link.TargetPath = shortcut.Value.ExePath;
                link.WorkingDirectory = shortcut.Value.WorkingDirectory;
                link.IconLocation = File.Exists(icoPath) ? icoPath : shortcut.Value.ExePath;
                link.Save();
            }
        }

        /// <summary>
        /// Runs a Windows tool elevated and waits for it. A refused elevation prompt or a missing
        /// tool is skipped, since the game is already unpacked by then.
        /// </summary>
        private static void RunElevated(string fileName, string arguments)
        {
            var startInfo = new ProcessStartInfo(fileName, arguments)
            {
                Verb = "runas",
                UseShellExecute = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };
            try
            {
                using (var process = Process.Start(startInfo))
                {
                    process?.WaitForExit();
                }
            }
            catch (Win32Exception) { }
        }
    }
}
