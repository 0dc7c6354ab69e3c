/*
 * Byte error codes that start at 1, so zero has no name.
 */
namespace Lorsalix.App.Common
{
    public enum SCIError : byte
    {
        CRC = 0x01,        // CRC Error
        BusShort = 0x02,   // Bus Short Error
        ReceiveError = 0x03,   // Reply Error
        NoReply = 0x04,    // No Reply
    }
}
