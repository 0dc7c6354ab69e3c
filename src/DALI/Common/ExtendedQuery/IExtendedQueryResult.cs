namespace Lorsalix.App.DALI.Common.ExtendedQuery
{
    public interface IExtendedQueryResult
    {
        /// <summary>
        /// The device type the result is referring
        /// </summary>
        byte DeviceType { get; set; }

        /// <summary>
        /// The query byte code
        /// </summary>
        byte Query { get; set; }

        /// <summary>
        /// Description of the query
        /// </summary>
        string QueryDescription { get; }

        string ResultDescription { get; }

        bool IsEditable { get; }

        bool IsClearable { get; }
    }
}
