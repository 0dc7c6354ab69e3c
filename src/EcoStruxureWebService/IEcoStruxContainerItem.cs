/*
 * An item with an id, name and description that also carries a type string and child data items.
 */
using System.Collections.Generic;


namespace Lorsalix.App.EcoStruxureWebService
{
    public interface IEcoStruxContainerItem : IEcoStruxItem
    {
        string Type { get; }

        IList<IEcoStruxDataItem> Items { get; }
    }
}
