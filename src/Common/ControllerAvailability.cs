/*
 * Whether a controller can be used now, or must first be synced, upgraded or unlocked. Available
 * is zero and therefore the default.
 */
namespace Lorsalix.App.Common
{
    /// <summary>
    /// Indicate the availability of the array controller.
    /// </summary>
    public enum ControllerAvailability
    {
        Available,                     // Ready to use
        WaitingSync,                   // Controller need to be sync to DB before using
        WaitingFirmwareUpgrade,        // Controller need to be firmware upgraded before using
        LockedExclusively,             // Controller has been locked, can't access at the moment
    }
}
