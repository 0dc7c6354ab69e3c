/*
 * Checks the upgrade and install manifests against XML resources embedded in the test assembly.
 * Load deserialises a manifest and attaches the resource provider, which Validate requires and
 * which serves the script texts. The tests cover version ordering, the chain of upgrade steps
 * between two versions with their warnings, refused upgrades, validation errors, and install
 * points looked up by version.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Lorsalix.App.Common.Exceptions;
using Lorsalix.App.Common.Update;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    public class UpdateManifestTests
    {
        /// <summary>
        /// Resource names are looked up under this namespace prefix in the test assembly.
        /// </summary>
        private static readonly IManifestResourceProvider Resources = new EmbeddedManifestResourceProvider(
            "Lorsalix.App.Tests.Common.Update", typeof(UpdateManifestTests).Assembly);

        private static T Load<T>(string name) where T : UpdateManifest
        {
            var manifest = (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader((string)Resources.GetResource(name)));
            manifest.ResourceProvider = Resources;
            return manifest;
        }

        [Fact]
        public void UpgradeStepsComeInVersionOrderWithTheirWarnings()
        {
            var manifest = Load<UpgradeManifest>("ManifestTestUpgrades.xml");
            Assert.True(manifest.Validate());
            // Versions compare as numbers, not as text, so 1.10 is later than 1.2.
            Assert.Equal("1.10", manifest.GetLatestVersion());
            // Each step is listed by its target version. Going from 1.0 to 1.2 takes the step to
            // 1.1, then the one to 1.2.
            Assert.Equal(new[] { "1.1", "1.2" }, manifest.GetStepsRequired("1.0", "1.2").Select(s => s.ToVersion));
            Assert.Equal(new[] { "1.2", "1.10" }, manifest.GetStepsRequired("1.1", "1.10").Select(s => s.ToVersion));

            var scripts = ((DataUpdateAction)manifest.GetStepsRequired("1.1", "1.2")[0].Actions[0]).Scripts;
            // The script name is resolved through the resource provider to the script's text.
            Assert.Equal("SELECT 1;\n", manifest.GetResource(scripts.Last().ScriptName));

            Assert.True(manifest.CheckIsUpgradeAvailable("1.0", "1.10", out var warning));
            // The warnings along the upgrade path come back joined with Environment.NewLine.
            Assert.Equal("Slow" + Environment.NewLine + "Back up first", warning);
        }

        [Fact]
        public void UpgradeFromBeforeTheFirstStepIsRefused()
        {
            var manifest = Load<UpgradeManifest>("ManifestTestUpgrades.xml");
            // 0.9 comes before the first step, so there is no path. The result is null steps,
            // false and an empty warning.
            Assert.Null(manifest.GetStepsRequired("0.9", "1.2"));
            Assert.False(manifest.CheckIsUpgradeAvailable("0.9", "1.2", out var warning));
            Assert.Equal("", warning);
        }

        [Fact]
        public void InvalidManifestsThrow()
        {
            // Validate checks the resource provider before the steps, so the first error names the
            // provider.
            Assert.Equal("ResourceProvider can not be empty", Assert.Throws<AppException>(() => new UpgradeManifest().Validate()).Message);
            Assert.Equal("Steps can not be null",
                Assert.Throws<AppException>(() => new UpgradeManifest { ResourceProvider = Resources }.Validate()).Message);
            // Version text is checked when Steps or Points is set, so the object initialiser
            // itself throws.
            var ex = Assert.Throws<AppException>(() => new UpgradeManifest { Steps = new[] { new UpgradeStep { FromVersion = "1.0", ToVersion = "x" } } });
            Assert.Equal("ToVersion 'x' is invalid", ex.Message);
            ex = Assert.Throws<AppException>(() => new InstallManifest { Points = new[] { new InstallPoint { ToVersion = "1.a" } } });
            Assert.Equal("ToVersion '1.a' is invalid", ex.Message);
        }

        [Fact]
        public void InstallPointsByVersion()
        {
            var manifest = Load<InstallManifest>("ManifestTestInstalls.xml");
            Assert.Equal("1.10", manifest.GetLatestVersion());
            var point = manifest.GetPointRequired("1.10");
            Assert.Equal("ManifestTestScript.sql", ((DataUpdateAction)point.Actions.Single()).Scripts.Single().ScriptName);
            // Install points match one version exactly. An unknown version and a missing resource
            // both give null.
            Assert.Null(manifest.GetPointRequired("2.0"));
            Assert.Null(manifest.GetResource("Missing.sql"));
        }
    }
}
