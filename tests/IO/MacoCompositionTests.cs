/*
 * Checks the MEF exports of the Maco device parts: each device interface resolves to its own
 * class, and each request builds a new instance. CompositionHelper is only checked to build an
 * aggregate catalog holding one catalog, while the exports come from a TypeCatalog of the
 * MacoSwitch namespace.
 */
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Lorsalix.App.IO.Common;
using Lorsalix.App.IO.Maco;
using Lorsalix.App.UI.WPF.Helper;
using Xunit;

namespace Lorsalix.App.Tests.IO
{
    public class MacoCompositionTests
    {
        [Fact]
        public void EveryDevicePartIsExportedOnce()
        {
            // The helper's catalog holds the whole assembly, whose WPF drag and drop parts Mono
            // cannot load: the device parts are resolved from the types of their own namespace.
            Assert.True(CompositionHelper.InitialiseContainer(new[] { typeof(MacoSwitch), typeof(PowerSupply) }, out CompositionContainer helperContainer));
            Assert.Single(((AggregateCatalog)helperContainer.Catalog).Catalogs);
            var container = new CompositionContainer(new TypeCatalog(typeof(MacoSwitch).Assembly.GetTypes().Where(t => t.Namespace == typeof(MacoSwitch).Namespace)));

            // GetExportedValue throws unless exactly one export matches, so each line also proves
            // that the interface is exported once.
            Assert.IsType<MacoSwitch>(container.GetExportedValue<IMacoSwitch>());
            Assert.IsType<MacoSensor>(container.GetExportedValue<IMacoSensor>());
            Assert.IsType<MacoSequence>(container.GetExportedValue<IMacoSequence>());
            Assert.IsType<MacoSwitchProfile>(container.GetExportedValue<IMacoSwitchProfile>());
            Assert.IsType<MacoSensorProfile>(container.GetExportedValue<IMacoSensorProfile>());
            Assert.IsType<MacoSwitchTiming>(container.GetExportedValue<IMacoSwitchTiming>());
            Assert.IsType<PowerSupply>(container.GetExportedValue<IPowerSupply>());
            Assert.IsType<PowerSupplyLine>(container.GetExportedValue<IPowerSupplyLine>());
            Assert.IsType<PowerSupplyCommM3>(container.GetExportedValue<IPowerSupplyCommM3>());
            // Two requests give two objects, so the switch part is not shared between importers.
            Assert.NotSame(container.GetExportedValue<IMacoSwitch>(), container.GetExportedValue<IMacoSwitch>());
        }
    }
}
