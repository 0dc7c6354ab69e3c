/*
 * Exposes a data item's value, unit, writability and state, read-only.
 */
namespace Lorsalix.App.EcoStruxureWebService
{
    public interface IEcoStruxDataItem
    {
        string Unit { get; }

        string Value { get; }

        EcoStruxWritableStatus Writeable { get; }

        EcoStruxItemState State { get; }
    }
}
