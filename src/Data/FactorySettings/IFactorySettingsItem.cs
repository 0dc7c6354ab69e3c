namespace Lorsalix.App.Data.FactorySettings
{
    /// <summary>
    /// A set of factory settings created from a blueprint.
    /// </summary>
    public interface IFactorySettingsItem
    {
    }
}
