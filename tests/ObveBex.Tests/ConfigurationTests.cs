/*
 * Round-trips the XML configuration file in the base directory. The static ConfigRepository
 * methods write settings and companies, and a new ConfigRepository instance reads them back
 * through AppConfig and Companies. Each test first deletes or overwrites the file, so its outcome
 * does not depend on what an earlier test left behind. Further checks: a missing file gives
 * default settings and no companies, and an unclosed XML document makes the constructor throw.
 */
using System;
using System.IO;
using System.Linq;
using ObveBex.Models;
using ObveBex_Configuration.Utils;
using Xunit;

namespace ObveBex.Tests
{
    /// <summary>The shared configuration: written the configurator's way, read the service's way.</summary>
    public class ConfigurationTests
    {
        /// <summary>
        /// Deleting this file is how a test starts from an empty configuration, so the tests rely
        /// on ConfigRepository using this same path.
        /// </summary>
        private static readonly string ConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ObveBexConfig.xml");

        [Fact]
        public void What_the_configurator_saves_is_what_the_service_reads()
        {
            // Start empty so that the three AddCompany calls below give exactly three entries.
            File.Delete(ConfigFile);
            ConfigRepository.WriteAppConfig(new AppConfigModel { SyncWaitSeconds = 15, IsSettingsSet = true, WindowsUsername = "svc", WindowsPassword = "pw" });
            ConfigRepository.AddCompany(new Company { CompanyName = "Alfa", ApiUrl = "http://127.0.0.1:1", ApiToken = "a" });
            ConfigRepository.AddCompany(new Company { CompanyName = "Beta", ApiUrl = "http://127.0.0.1:2", ApiToken = "b" });
            ConfigRepository.AddCompany(new Company { CompanyName = "Gamma", ApiUrl = "http://127.0.0.1:3", ApiToken = "c" });
            var list = ConfigRepository.ReadCompanyList();
            // UpdateCompany takes no argument, so the test relies on the edit to the object
            // returned by ReadCompanyList being what gets saved.
            list.First(c => c.CompanyName == "Beta").ApiToken = "b2";
            ConfigRepository.UpdateCompany();
            // Gamma is removed by name, and Alfa and Beta keep the order in which they were added.
            ConfigRepository.DeleteCompany("Gamma");

            // A fresh instance reads the file the way the service does, rather than relying on
            // anything the static calls hold.
            var service = new ConfigRepository();

            Assert.True(service.AppConfig.IsSettingsSet);
            Assert.Equal(15, service.AppConfig.SyncWaitSeconds);
            Assert.Equal("svc", service.AppConfig.WindowsUsername);
            Assert.Equal(new[] { "Alfa", "Beta" }, service.Companies.Select(c => c.CompanyName));
            Assert.Equal("b2", service.Companies[1].ApiToken);
            // The token read back must not show up among the values of the company's tags or
            // scope.
            Assert.DoesNotContain("b2", service.Companies[1].GetTags().Values.Concat(service.Companies[1].GetScope().Values));
        }

        [Fact]
        public void A_missing_file_reads_as_defaults()
        {
            File.Delete(ConfigFile);

            var service = new ConfigRepository();

            Assert.False(service.AppConfig.IsSettingsSet);
            Assert.Empty(service.Companies);
            // Defaults must be positive, so that polling and paging still work when no file
            // exists.
            Assert.True(service.AppConfig.SyncWaitSeconds > 0);
            Assert.True(service.AppConfig.MaxAnswerPageSize > 0);
        }

        [Fact]
        public void A_broken_file_cannot_be_read()
        {
            // Deliberately unclosed XML; reading it must throw rather than fall back to defaults.
            File.WriteAllText(ConfigFile, "<ObveBex><AppConfig>");

            Assert.ThrowsAny<Exception>(() => new ConfigRepository());
            // Removed afterwards so that later tests do not read the broken file.
            File.Delete(ConfigFile);
        }
    }
}
