/*
 * Outcome codes for an action. Progress completion defaults to Success.
 */
namespace Lorsalix.App.Common
{
    public enum ActionStatus
    {
        None = 0,
        Success = 1,
        Warning = 2,
        Error = 3,
    }
}
