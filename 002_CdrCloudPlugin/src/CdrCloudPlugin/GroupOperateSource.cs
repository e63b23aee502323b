/*
 * Marks which window a group operation came from; explicit values keep 0 and 1 stable.
 */
namespace CdrCloudPlugin
{
    public enum GroupOperateSource
    {
        FRM_ADD_PLUGIN = 0,
        FRM_EDIT_GROUP = 1,
    }
}
