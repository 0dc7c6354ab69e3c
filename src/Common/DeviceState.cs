namespace Lorsalix.App.Common
{
    /// <summary>
    /// Byte codes for off, maximum and minimum. Values 1 to 4 have no name.
    /// </summary>
    public enum DeviceState : byte
    {
        Off = 0x00,
        Max = 0x05,
        Min = 0x06,
    }
}
