/*
 * Select all or none. All is zero and therefore the default.
 */
namespace Lorsalix.App.Common
{
    public enum SelectionMode
    {
        All = 0,
        None
    }
}
