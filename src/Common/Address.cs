namespace Lorsalix.App.Common
{
    /// <summary>
    /// DALI addressing.
    /// </summary>
    public static class Address
    {
        /// <summary>
        /// Special DALI addresses.
        /// </summary>
        public enum AddressType
        {
            Broadcast = DaliConst.DeviceBroadcastAddress,
        }
    }
}
