/*
 * Holds one private fixed hash string and aliases Encoding to System.Text.Encoding.
 */
using Encoding = System.Text.Encoding;

namespace CdrCloudPlugin;

public class CcpCustomPluginLocalService
{
    private const string CUSTOM_PLUGIN_SOURCE_MD5 = "D76FEFD27BC84FBD90483B30E9BD7230";
}
