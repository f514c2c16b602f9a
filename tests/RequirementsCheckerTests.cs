using System.Linq;
using System.Threading.Tasks;
using Microsoft.Win32;
using TelriRa.Models;
using TelriRa.Services;
using TelriRa.Stubs;
using Xunit;

namespace TelriRa.Tests
{
    public class RequirementsCheckerTests
    {
        [Fact]
        public async Task CheckFindsTheRedistributableInTheRegistry()
        {
            const string runtimes = @"SOFTWARE\Microsoft\VisualStudio\14.0\VC\Runtimes";
            var checker = new RequirementsChecker();
            var items = checker.GetRequirements();
            using (var key = Registry.LocalMachine.CreateSubKey(runtimes + @"\x86"))
            {
                key.SetValue("Installed", 1);
            }
            try
            {
                await checker.CheckAllAsync(items);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(runtimes);
            }

            var t = LocalizationService.Current;
            var x86 = items.Single(i => i.FileName == "vc_redist.x86.exe");
            var x64 = items.Single(i => i.FileName == "vc_redist.x64.exe");
            Assert.Equal(RequirementStatus.Installed, x86.Status);
            Assert.Equal(t.CheckInstalled, x86.StatusText);
            Assert.Equal(RequirementStatus.Missing, x64.Status);
            Assert.Equal(t.CheckMissing, x64.StatusText);
        }

        [Fact]
        public async Task InstallThatCannotDownloadEndsInError()
        {
            using (var host = new DownloadHost(TempFolder.Create()))
            {
                var item = new RequirementItem { DownloadUrl = host.BaseUrl + "files/vc_redist.x86.exe", FileName = "vc_redist.x86.exe" };
                await new RequirementsChecker().InstallRequirementAsync(item);

                Assert.Equal(RequirementStatus.Error, item.Status);
                Assert.Contains("404", item.StatusText);
            }
        }
    }
}
