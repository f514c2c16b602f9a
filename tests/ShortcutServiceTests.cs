using System;
using System.IO;
using TelriRa.Services;
using Xunit;

namespace TelriRa.Tests
{
    public class ShortcutServiceTests
    {
        [Fact]
        public void TheGameIsFoundInTheFolderOrInOneWrappingFolder()
        {
            string direct = TempFolder.Create();
            File.WriteAllText(Path.Combine(direct, "main.exe"), "");
            Assert.Equal(Path.Combine(direct, "main.exe"), ShortcutService.FindGameExecutable(direct).ExePath);

            string wrapped = TempFolder.Create();
            string inner = Directory.CreateDirectory(Path.Combine(wrapped, "Cliente TalreNor")).FullName;
            File.WriteAllText(Path.Combine(inner, "main.exe"), "");
            var found = ShortcutService.FindGameExecutable(wrapped);
            Assert.Equal(Path.Combine(inner, "main.exe"), found.ExePath);
            Assert.Equal(inner, found.WorkingDirectory);

            string empty = TempFolder.Create();
            var none = ShortcutService.FindGameExecutable(empty);
            Assert.False(File.Exists(none.ExePath));
            Assert.Equal(empty, none.WorkingDirectory);
        }

        [Fact]
        public void ExclusionsRunPowershellAndNetsh()
        {
            string log = Path.Combine(TempFolder.Create(), "stub.log");
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + path);
            Environment.SetEnvironmentVariable("STUB_LOG", log);
            try
            {
                ShortcutService.AddWindowsDefenderExclusion(@"C:\TalreNor");
                ShortcutService.AddFirewallRule("TalreNor", @"C:\TalreNor\main.exe");
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("STUB_LOG", null);
            }

            string[] lines = File.ReadAllLines(log);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("powershell", lines[0]);
            Assert.Contains(@"Add-MpPreference -ExclusionPath 'C:\TalreNor'", lines[0]);
            Assert.StartsWith("netsh", lines[1]);
            Assert.Contains("name=TalreNor", lines[1]);
            Assert.Contains(@"program=C:\TalreNor\main.exe", lines[1]);
        }

        [Fact]
        public void UninstallRemovesTheShortcutsOfThatNameOnly()
        {
            const string name = "TalreNorTeste";
            string desktop = Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)).FullName;
            string shortcut = Path.Combine(desktop, name + ".lnk");
            string other = Path.Combine(desktop, name + " outro.lnk");
            string startMenu = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs), name);
            File.WriteAllText(shortcut, "");
            File.WriteAllText(other, "");
            Directory.CreateDirectory(startMenu);
            File.WriteAllText(Path.Combine(startMenu, name + ".lnk"), "");
            try
            {
                ShortcutService.RemoveGameShortcuts(TempFolder.Create(), name);

                Assert.False(File.Exists(shortcut));
                Assert.False(Directory.Exists(startMenu));
                Assert.True(File.Exists(other));
            }
            finally
            {
                File.Delete(other);
            }
        }
    }
}
