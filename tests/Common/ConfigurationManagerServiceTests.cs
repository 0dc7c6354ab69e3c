/*
 * Exercises ConfigurationManagerService against appSettings. It covers typed and untyped reads,
 * including missing keys and values that do not parse, and writes that are read back from a second
 * application domain. The writing test then restores the file and reloads the section. Running in
 * the Static state collection keeps other tests in it from reading the file while it is changed.
 */
using System;
using System.IO;
using Lorsalix.App.Common.Configurations;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    // Reads tests/app.config, loaded by the runner as Lorsalix.App.Tests.dll.config.
    [Collection("Static state")]
    public class ConfigurationManagerServiceTests
    {
        [Fact]
        public void DefaultServiceReadsAppSettings()
        {
            var config = ConfigurationManagerService.DefaultService;
            Assert.Equal("Lorsalix", config.GetValueFromConfiguration("TestName"));
            Assert.Equal(42, config.GetValueFromConfiguration<int>("TestPort"));
            // A generic read of a value that does not parse as int gives null rather than
            // throwing.
            Assert.Null(config.GetValueFromConfiguration<int>("TestName"));
            Assert.Null(config.GetValueFromConfiguration("Missing"));
            Assert.Null(config.GetValueFromConfiguration<int>("Missing"));
        }

        // Mono's RefreshSection does nothing, so the values are read back as on the program's
        // next start: in a fresh application domain.
        [Fact]
        public void StoredValuesReadBack()
        {
            var config = ConfigurationManagerService.DefaultService;
            var file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            var saved = File.ReadAllText(file);
            // The new domain reuses this domain's setup, so it reads the same config file.
            var domain = AppDomain.CreateDomain("Reread", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                Assert.True(config.StoreValueToConfiguration("TestPort", "7"));
                Assert.True(config.StoreValueToConfiguration<int>("TestNew", 5));
                // Storing null is accepted; the reread below gets an empty entry for this key.
                Assert.True(config.StoreValueToConfiguration<int>("TestName", null));
                domain.DoCallBack(Reread);
                // string.Join writes a null read as an empty string, which is why the expected
                // text ends with a separator.
                Assert.Equal("7|5|", domain.GetData("read"));
            }
            finally
            {
                // The domain is unloaded before the saved text is written back. The section is
                // then reloaded so that this domain's cached values match the file again.
                AppDomain.Unload(domain);
                File.WriteAllText(file, saved);
                config.Reload(BaseConfigurationManager.SectionAppSetting);
            }
        }

        /// <summary>
        /// Runs inside the second domain and hands its result back through SetData as a single
        /// string.
        /// </summary>
        private static void Reread()
        {
            var config = ConfigurationManagerService.DefaultService;
            AppDomain.CurrentDomain.SetData("read", string.Join("|", config.GetValueFromConfiguration<int>("TestPort"),
                config.GetValueFromConfiguration<int>("TestNew"), config.GetValueFromConfiguration<int>("TestName")));
        }
    }
}
