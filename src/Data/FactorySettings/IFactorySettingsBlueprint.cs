/*
 * Describes one device type and gtin, checks whether a firmware number is compatible, and creates
 * new factory-settings items.
 */
namespace Lorsalix.App.Data.FactorySettings
{
    public interface IFactorySettingsBlueprint
    {
        string DeviceType { get; }

        int gtin { get; }

        int BlueprintVersion { get; }

        bool IsCompatible(string firmwareNo);

        IFactorySettingsItem CreateNew();
    }

}
