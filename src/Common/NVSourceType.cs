/*
 * Byte source kinds numbered 0x00 to 0x0A. Each linking pair, A and B, sits on adjacent values.
 */
using System;

namespace Lorsalix.App.Common
{
    // Source Type Name
    public enum NVSourceType : byte
    {
        Point = 0x00,
        AdvancedFunction = 0x01,
        GroupOverride = 0x02,
        Group = 0x03,
        EthernetNV = 0x04,
        AnalogChannel = 0x05,
        CorridorLinkingA = 0x06,
        CorridorLinkingB = 0x07,
        ZoneControl = 0x08,
        AndLinkingA = 0x09,
        AndLinkingB = 0x0A
    }
}
