/*
 * Node kinds for tree items: site, level, controller, group, address, custom zone and custom item.
 */
namespace Lorsalix.App.Common
{
    public enum DALI_NODE_TYPE
    {
        DALI_NODE_SITE,
        DALI_NODE_LEVEL,
        DALI_NODE_CONTROLLER,
        DALI_NODE_GROUP,
        DALI_NODE_CUSTOM,
        DALI_NODE_CUSTOM_ITEM,
        DALI_NODE_ADDRESS
    }
}
