/*
 * Takes registered blueprints and creates a factory-settings item from a type, gtin and firmware
 * number.
 */
namespace Lorsalix.App.Data.FactorySettings
{
    public interface IFactorySettingsProductionService
    {
        void RegisterBlueprint(IFactorySettingsBlueprint blueprint);

        IFactorySettingsItem Create(string type, int gtin, string firmwareNo, bool isFirmwareStrict);
    }

}
