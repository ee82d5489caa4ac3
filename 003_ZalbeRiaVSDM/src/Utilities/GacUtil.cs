using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace ZalbeRia.VSDM.Utilities
{
    /// <summary>
    /// Global assembly cache queries, over the GAC folders of the running runtime (.NET Framework or Mono)
    /// </summary>
    public static class GacUtil
    {
        /// <summary>
        /// True when the assembly named by <paramref name="strongName"/> (name, version, culture, public key token) is in the GAC.
        /// A name without public key token is never in the GAC; without version any version matches.
        /// </summary>
        public static bool IsInGac(string strongName)
        {
            if (string.IsNullOrEmpty(strongName))
                return false;
            AssemblyName name;
            try
            {
                name = new AssemblyName(strongName);
            }
            catch (Exception)
            {
                return false;
            }
            byte[] token = name.GetPublicKeyToken();
            if (token == null || token.Length == 0)
                return false;
            string suffix = "_" + (string.IsNullOrEmpty(name.CultureName) ? "" : name.CultureName) + "_" + BitConverter.ToString(token).Replace("-", "").ToLowerInvariant();
            foreach (string root in GacRoots())
            {
                string folder = Path.Combine(root, name.Name);
                if (!Directory.Exists(folder))
                    continue;
                foreach (string dir in Directory.GetDirectories(folder))
                {
                    // Folder names are <version>_<culture>_<token>, prefixed by "v4.0_" in the .NET 4 GAC
                    string entry = Path.GetFileName(dir);
                    if (entry.StartsWith("v4.0_", StringComparison.Ordinal))
                        entry = entry.Substring(5);
                    if (entry.EndsWith(suffix, StringComparison.OrdinalIgnoreCase)
                        && (name.Version == null || entry.Substring(0, entry.Length - suffix.Length) == name.Version.ToString()))
                        return true;
                }
            }
            return false;
        }

        private static IEnumerable<string> GacRoots()
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                // <prefix>/lib/mono/4.5/mscorlib.dll -> <prefix>/lib/mono/gac
                yield return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(typeof(object).Assembly.Location)), "gac");
                yield break;
            }
            string windows = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            foreach (string gac in new[] { @"Microsoft.NET\assembly\GAC_MSIL", @"Microsoft.NET\assembly\GAC_32", @"Microsoft.NET\assembly\GAC_64",
                                           @"assembly\GAC_MSIL", @"assembly\GAC_32", @"assembly\GAC_64", @"assembly\GAC" })
                yield return Path.Combine(windows, gac);
        }
    }
}
