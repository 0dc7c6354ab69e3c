/*
 * Gives every item an id, name and description, and declares enums for read-only or read-write
 * access and for item state, Good through Error.
 */
namespace Lorsalix.App.EcoStruxureWebService
{
    public interface IEcoStruxItem
    {
        string Id { get; set; }

        string Name { get; set; }

        string Description { get; set; }
    }

    public enum EcoStruxWritableStatus
    {
        ReadOnly,
        ReadWrite,
    }

    public enum EcoStruxItemState
    {
        Good,
        Uncertain,
        Forced,
        Offline,
        Error,
    }
}
