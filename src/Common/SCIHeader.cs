/*
 * Reply header bytes. NoResponse is zero, and the actual headers occupy 0x50 to 0x53.
 */
namespace Lorsalix.App.Common
{
    /// <summary>
    /// CNI reply header.
    /// </summary>
    public enum SCIHeader : byte
    {
        NoResponse = 0x00,      // No response
        OK = 0x50,              // Command accepted for processing
        Data = 0x51,
        No = 0x52,
        Error = 0x53,           // Unable to accept command
    }
}
