/*
 * License states, with OK at zero as the default.
 */
namespace Lorsalix.App.Common
{
    public enum LicenseInfo
    {
        OK = 0,
        DongleNotFound = 1,
        LicenseTimeout = 2,
        PreReleaseLimitation = 3,
        EmergencyStatusOnly = 4
    }
}
