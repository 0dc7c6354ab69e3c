/*
 * Upgrade progress and outcome states. NotStarted is zero and the default.
 */
namespace Lorsalix.App.Common
{
    public enum UpgradeStatus
    {
        NotStarted,
        UpgradeStarted,
        WaitingControllerReset,
        VerifyingUpgrade,
        Success,
        Timeout,
        FirmwareUtilityMissing,
        UnknownFailure,
        FailToStart,
        InvalidFilePath,
    }
}
