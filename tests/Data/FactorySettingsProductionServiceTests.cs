/*
 * Registers blueprints in FactorySettingsProductionService out of version order and checks which
 * one Create uses for device type Led and gtin 100. A strict request needs a blueprint whose
 * IsCompatible accepts the firmware, while a non-strict one falls back to the newest version.
 * UnregisterBlueprint removes a match once and reports false the second time.
 */
using Lorsalix.App.Data.FactorySettings;
using Xunit;

namespace Lorsalix.App.Tests.Data
{
    public class FactorySettingsProductionServiceTests
    {
        private class Blueprint : IFactorySettingsBlueprint
        {
            public string DeviceType { get; set; } = "Led";
            public int gtin { get; set; } = 100;
            public int BlueprintVersion { get; set; }
            public string Firmware { get; set; }
            public bool IsCompatible(string firmwareNo) => firmwareNo == Firmware;
            /// <summary>
            /// Each item keeps the blueprint that made it, so the test can see which blueprint the
            /// service chose.
            /// </summary>
            public IFactorySettingsItem CreateNew() => new Item { From = this };
        }

        private class Item : IFactorySettingsItem
        {
            public Blueprint From;
        }

        [Fact]
        public void CreatesFromTheMatchingBlueprint()
        {
            var service = new FactorySettingsProductionService();
            var v1 = new Blueprint { BlueprintVersion = 1, Firmware = "1.0" };
            var v3 = new Blueprint { BlueprintVersion = 3, Firmware = "3.0" };
            var v2 = new Blueprint { BlueprintVersion = 2, Firmware = "2.0" };
            // These two match firmware 2.0 with version 9 but differ in device type or gtin, and
            // they are never chosen.
            service.RegisterBlueprint(new Blueprint { DeviceType = "Relay", BlueprintVersion = 9, Firmware = "2.0" });
            service.RegisterBlueprint(new Blueprint { gtin = 200, BlueprintVersion = 9, Firmware = "2.0" });
            service.RegisterBlueprint(v1);
            service.RegisterBlueprint(v3);
            service.RegisterBlueprint(v2);
            Blueprint From(string firmware, bool strict) => ((Item)service.Create("Led", 100, firmware, strict))?.From;

            Assert.Same(v2, From("2.0", true));
            // No Led blueprint accepts 9.9, so non-strict gives v3, the highest version, not v2,
            // the last one registered.
            Assert.Same(v3, From("9.9", false));
            Assert.Null(From("9.9", true));
            Assert.Null(service.Create("Led", 300, "2.0", false));

            Assert.True(service.UnregisterBlueprint("Led", 100, "2.0", true));
            Assert.Null(From("2.0", true));
            Assert.False(service.UnregisterBlueprint("Led", 100, "2.0", true));
        }
    }
}
