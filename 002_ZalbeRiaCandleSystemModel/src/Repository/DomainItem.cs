namespace ZalbeRia.Candle.SystemModel.Repository
{
    /// <summary>
    /// A node of the repository's domain tree; a model's domain path ("a/b") names a node.
    /// </summary>
    public class DomainItem
    {
        private readonly DomainItemCollection _items;

        public DomainItem()
        {
            _items = new DomainItemCollection(this);
        }

        /// <summary>Name of the domain (one segment of a path).</summary>
        public string Name { get; set; }

        /// <summary>Parent domain, null for a root.</summary>
        public DomainItem Parent { get; set; }

        /// <summary>Sub-domains.</summary>
        public DomainItemCollection Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Finds the item of a path whose first segment is this item's name; null when none.
        /// </summary>
        public DomainItem FindItem(string path)
        {
            string[] paths = path.Split(new[] { '/' }, 2);
            if (!Utils.StringCompareEquals(Name, paths[0]))
                return null;
            return paths.Length == 1 ? this : _items.FindItem(paths[1]);
        }

        /// <summary>
        /// Returns the item of a path whose first segment is this item's name, creating the
        /// missing sub-domains.
        /// </summary>
        internal DomainItem CreateItem(string path)
        {
            string[] paths = path.Split(new[] { '/' }, 2);
            return paths.Length == 1 ? this : _items.CreateItem(paths[1]);
        }
    }
}
