using System;
using ZalbeRia.VSDM.Utilities;

namespace ZalbeRia.VSDM
{
    /// <summary>
    /// String helpers used across VSDM
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// Case insensitive equality (null equals null only)
        /// </summary>
        public static bool CompareEqualsIgnoreCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Case insensitive StartsWith; false when <paramref name="value"/> is null
        /// </summary>
        public static bool StartsWithIgnoreCase(this string value, string start)
        {
            return value != null && start != null && value.StartsWith(start, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when both strings designate the same file or folder (see <see cref="Utils.IsSamePath"/>)
        /// </summary>
        public static bool ComparePath(this string path, string other)
        {
            return Utils.IsSamePath(path, other);
        }

        /// <summary>
        /// True when the assembly named by this strong name is installed in the GAC
        /// </summary>
        public static bool IsInGac(this string strongName)
        {
            return GacUtil.IsInGac(strongName);
        }
    }
}
