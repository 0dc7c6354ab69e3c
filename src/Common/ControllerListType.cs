/*
 * Scopes for a controller list: site, level, address or custom zone.
 */
namespace Lorsalix.App.Common
{
    public enum ControllerListType
    {
        Site,
        Level,
        Address,
        CustomZone
    }
}
