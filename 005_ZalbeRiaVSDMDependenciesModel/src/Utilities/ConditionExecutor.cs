namespace ZalbeRia.VSDM.Utilities
{
    using System;
    using System.IO;

    /// <summary>
    /// Evaluates the install condition of an installer. A condition is made of terms joined by
    /// "||" (or) and "&amp;&amp;" (and, binding tighter); a term may be negated by a leading "!".
    /// A term is "file:&lt;path&gt;" or a plain path (the file exists), "dir:&lt;path&gt;" (the folder
    /// exists), "env:&lt;name&gt;[=&lt;value&gt;]" (the environment variable is set, to that value) or
    /// "reg:&lt;key&gt;[@&lt;value name&gt;]" (the registry key, or its value, exists). Environment
    /// variables in paths are expanded.
    /// </summary>
    public class ConditionExecutor
    {
        private readonly string _condition;

        /// <summary>
        /// Initializes an executor for the given condition.
        /// </summary>
        public ConditionExecutor(string condition)
        {
            Guard.ArgumentNotNullOrEmptyString(condition, "condition");
            _condition = condition;
        }

        /// <summary>
        /// Returns true when the condition holds.
        /// </summary>
        public bool CheckCondition()
        {
            foreach (string alternative in _condition.Split(new[] { "||" }, StringSplitOptions.None))
            {
                bool all = true;
                foreach (string term in alternative.Split(new[] { "&&" }, StringSplitOptions.None))
                {
                    if (!CheckTerm(term.Trim()))
                    {
                        all = false;
                        break;
                    }
                }
                if (all)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool CheckTerm(string term)
        {
            if (term.StartsWith("!", StringComparison.Ordinal))
            {
                return !CheckTerm(term.Substring(1).Trim());
            }
            if (term.Length == 0)
            {
                throw new FormatException("Empty term in the condition");
            }
            string value = Environment.ExpandEnvironmentVariables(term.Substring(term.IndexOf(':') + 1).Trim());
            if (term.StartsWith("dir:", StringComparison.OrdinalIgnoreCase))
            {
                return Directory.Exists(value);
            }
            if (term.StartsWith("env:", StringComparison.OrdinalIgnoreCase))
            {
                value = term.Substring(4).Trim();
                int equal = value.IndexOf('=');
                string actual = Environment.GetEnvironmentVariable(equal < 0 ? value : value.Substring(0, equal).Trim());
                return equal < 0 ? actual != null : string.Equals(actual, value.Substring(equal + 1).Trim(), StringComparison.OrdinalIgnoreCase);
            }
            if (term.StartsWith("reg:", StringComparison.OrdinalIgnoreCase))
            {
                int at = value.IndexOf('@');
                string key = at < 0 ? value : value.Substring(0, at);
                return at < 0 ? Microsoft.Win32.Registry.GetValue(key, null, null) != null || RegistryKeyExists(key)
                              : Microsoft.Win32.Registry.GetValue(key, value.Substring(at + 1), null) != null;
            }
            if (term.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                return File.Exists(value);
            }
            return File.Exists(Environment.ExpandEnvironmentVariables(term));
        }

        private static bool RegistryKeyExists(string key)
        {
            int slash = key.IndexOf('\\');
            if (slash < 0)
            {
                return false;
            }
            Microsoft.Win32.RegistryKey root;
            switch (key.Substring(0, slash).ToUpperInvariant())
            {
                case "HKEY_LOCAL_MACHINE": case "HKLM": root = Microsoft.Win32.Registry.LocalMachine; break;
                case "HKEY_CURRENT_USER": case "HKCU": root = Microsoft.Win32.Registry.CurrentUser; break;
                case "HKEY_CLASSES_ROOT": case "HKCR": root = Microsoft.Win32.Registry.ClassesRoot; break;
                default: return false;
            }
            using (Microsoft.Win32.RegistryKey sub = root.OpenSubKey(key.Substring(slash + 1)))
            {
                return sub != null;
            }
        }
    }
}
