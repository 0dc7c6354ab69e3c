namespace Lorsalix.App.DALI.Common.ExtendedQuery
{
    public interface IExtendedQueryManager
    {
        /// <summary>
        /// The device type of extended query manager
        /// </summary>
        byte DeviceType { get; }

        string GetCommandText(byte command, byte param = 0xFF);

        string GetValueText(byte command, byte value);

        /// <summary>
        /// Determine the query results are editable
        /// </summary>
        bool IsEditable(byte command);

        bool IsClearable(byte command);
    }
}
