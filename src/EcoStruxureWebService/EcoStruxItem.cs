namespace Lorsalix.App.EcoStruxureWebService
{
    /// <summary>
    /// Provides base implementation for eco struxture item
    /// </summary>
    public class BaseEcoStruxItem
        : IEcoStruxItem
    {
        /// <summary>
        /// Gets or sets the item Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets the item name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the item description
        /// </summary>
        public string Description { get; set; }
    }
    
    /// <summary>
    /// Provides implementation for <see cref="IEcoStruxDataItem"/>
    /// </summary>
    public class EcoStruxValueItem
        : IEcoStruxDataItem
    {
        /// <summary>
        /// Gets the measuring unit for the value
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// Gets the value
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// Gets whether the value is writeable
        /// </summary>
        public EcoStruxWritableStatus Writeable { get;set; }
        /// <summary>
        /// Gets the item state
        /// </summary>
        public EcoStruxItemState State { get; set; }
    }
}
