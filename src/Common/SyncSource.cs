/*
 * Where synchronised data came from, stored as a short.
 */
namespace Lorsalix.App.Common
{
    public enum SyncSource : short
    {
        Database,
        Device,
        UserInput
    }
}
