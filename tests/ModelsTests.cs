using System;
using System.Collections.Generic;
using System.Linq;
using TelriRa.Models;
using Xunit;

// Tests share LocalizationService.Current, the registry and the environment.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelriRa.Tests
{
    public class ModelsTests
    {
        [Fact]
        public void FiveLanguagesWithPortugueseFirstAndSetLanguageSwitches()
        {
            var codes = LocalizationService.AvailableLanguages.Select(t => t.LanguageCode).ToList();
            Assert.Equal(new[] { "pt-BR", "en-US", "es-ES", "fil-PH", "ru-RU" }, codes);
            try
            {
                LocalizationService.SetLanguage("en-US");
                Assert.Equal("en-US", LocalizationService.Current.LanguageCode);
                LocalizationService.SetLanguage("xx-XX");
                Assert.Equal("en-US", LocalizationService.Current.LanguageCode);
            }
            finally
            {
                LocalizationService.SetLanguage("pt-BR");
            }
        }

        [Fact]
        public void EveryLanguageFormatsTheTextsTheWindowFills()
        {
            foreach (var t in LocalizationService.AvailableLanguages)
            {
                Assert.Contains("TalreNor", string.Format(t.WelcomeTitle, "TalreNor"));
                Assert.Contains("Season 6", string.Format(t.WelcomeDesc1, "TalreNor", "Season 6"));
                Assert.Contains("TalreNor", string.Format(t.InstallingTitle, "TalreNor"));
                Assert.Contains("TalreNor", string.Format(t.FinishedDesc, "TalreNor"));
                Assert.Contains("TalreNor", string.Format(t.LaunchGameNow, "TalreNor"));
                Assert.Contains(@"C:\TalreNor", string.Format(t.UninstallConfirm, @"C:\TalreNor"));
                Assert.Contains(@"C:\TalreNor", string.Format(t.UninstallNotFound, @"C:\TalreNor"));
                Assert.Contains("erro", string.Format(t.UninstallError, "erro"));
            }
        }

        [Fact]
        public void OnlyMissingAndErrorCanInstallAndStatusChangesNotifyTheBadge()
        {
            var item = new RequirementItem();
            var changed = new List<string>();
            item.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            foreach (RequirementStatus status in Enum.GetValues(typeof(RequirementStatus)))
            {
                item.Status = status;
                Assert.Equal(status == RequirementStatus.Missing || status == RequirementStatus.Error, item.CanInstall);
            }
            Assert.Contains(nameof(RequirementItem.StatusBadgeColor), changed);
            Assert.Contains(nameof(RequirementItem.CanInstall), changed);
        }
    }
}
