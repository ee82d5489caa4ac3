/*
 * Keeps each non-empty reference only once, lowercased with the current culture, as long as items
 * are added through these Add methods.
 */
using System;
using System.Collections.Generic;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// List that ensures references are lowercase.
    /// </summary>
    public class ReferencesCollection : List<string>
    {
        /// <summary>
        /// Add hides rather than overrides, so a caller holding a List&lt;string&gt; reference goes
        /// around these checks.
        /// </summary>
        public new void Add(string item)
        {
            //Ignore null entries
            if (string.IsNullOrEmpty(item)) return;

            item = item.ToLower();
            if (Contains(item)) return;

            base.Add(item);
        }

        public new void AddRange(IEnumerable<string> collection)
        {
            foreach (string item in collection) {
                Add(item);
            }
        }
    }
}
