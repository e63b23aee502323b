using System;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 版本号比较
    /// </summary>
    public class VersionCompareUtil
    {
        /// <summary>
        /// Compares dotted versions part by part as numbers, so 17.10 is above 17.4, and a missing
        /// part counts as 0, so 17.4 is below 17.4.0.887. Each part is read from its leading digits.
        /// Returns -1, 0 or 1.
        /// </summary>
        public static int CompareVersions(string version1, string version2)
        {
            string[] parts1 = version1.Trim().Split('.');
            string[] parts2 = version2.Trim().Split('.');
            for (int i = 0; i < Math.Max(parts1.Length, parts2.Length); i++)
            {
                int compare = PartValue(parts1, i).CompareTo(PartValue(parts2, i));
                if (compare != 0)
                {
                    return compare < 0 ? -1 : 1;
                }
            }
            return 0;
        }

        private static long PartValue(string[] parts, int index)
        {
            long value = 0;
            if (index < parts.Length)
            {
                foreach (char c in parts[index].Trim())
                {
                    if (!char.IsDigit(c))
                    {
                        break;
                    }
                    value = value * 10 + (c - '0');
                }
            }
            return value;
        }
    }
}
