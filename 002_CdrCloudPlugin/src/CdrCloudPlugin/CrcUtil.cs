/*
 * Declares CrcUtil with one static uint array field, mTable, which starts null.
 */
namespace CdrCloudPlugin
{
    /// <summary>
    /// CRC校验工具类
    /// </summary>
    public class CrcUtil
    {
        private static uint[] mTable;

    }
}
