/*
 * Scopes for a group list: site, level, controller or custom zone.
 */
namespace Lorsalix.App.Common
{
    public enum GroupListType
    {
        Site,
        Level,
        Controller,
        CustomZone
    }
}
