/*
 * Controller connection states. UNKNOWN is zero, so it is the default value.
 */
namespace Lorsalix.App.Common
{
    ///<summary>
    /// Controller communications status.
    /// </summary>
    /// 
    public enum CommunicationStatus
    {
        UNKNOWN = 0,
        CONNECTING,
        OFFLINE,
        ONLINE,
        RESTRICTED,
    }
}
