/*
 * Byte status codes for an address query. Each value is fixed by its position after OK at 0x00, so
 * the declaration order must stay matched to the 0x01 to 0x06 codes.
 */
namespace Lorsalix.App.Common
{
    /// <summary>
    /// DALI device address query result.
    /// </summary>
    public enum DaliQueryResult : byte
    {
        // Address status              
        OK = 0x00,              // 0x00 = Legitimate address
        Found,			        // 0x01 = Found a new address
        NotFound,		        // 0x02 = Address not found
        Error,			        // 0x03 = Invalid target address
        Reserved,		        // 0x04 = Address reserved for this controller
        Missing,		        // 0x05 = Address missing due to failure
        CommsError		        // 0x06 = Controlled missing communications
    }
}
