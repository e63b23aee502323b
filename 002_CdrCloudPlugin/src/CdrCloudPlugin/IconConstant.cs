/*
 * Static holder for a default plugin Image and its resource path, both readonly.
 */
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    public static class IconConstant
    {
        public static readonly Image defaultPluginIcon;
        public static readonly string defaultPluginIconResPath;
    }
}
