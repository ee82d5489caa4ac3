namespace ZalbeRia.Candle.SystemModel.Repository
{
	using System;
	using System.Collections.Generic;

	
	/// <summary>
	/// this class contains a collection of domain items
	/// </summary>
	public class DomainItemCollection : List<DomainItem>
	{
		readonly DomainItem _owner;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="owner"></param>
		public DomainItemCollection(DomainItem owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// adds a domain item to this collection
		/// </summary>
		/// <param name="item"></param>
		public new void Add(DomainItem item)
		{
			// Every item added through this method gets its parent set to the owner, so items
			// always point back up the tree.
			item.Parent = _owner;
			base.Add(item);
		}

		/// <summary>
		/// find an item
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public DomainItem FindItem(string path)
		{
			// Children are searched in insertion order and the first hit is returned. Null means
			// no child holds the path.
			foreach (var item in this)
			{
				var result = item.FindItem(path);
				if (result != null)
				{
					return result;
				}
			}

			return null;
		}
		/// <summary>
		/// creates an item in this collection
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		internal DomainItem CreateItem(string path)
		{
            // Only the first segment is matched here; the full path is passed on so the matching
            // child can resolve the rest of it. For "a/b", a child named "a" gets "a/b".
            string[] paths = path.Split('/');

			foreach (var item in this)
			{
                if (Utils.StringCompareEquals(item.Name, paths[0]))
                {
                    return item.CreateItem(path);
                }
			}

            // No child matched the first segment, so one is created under that name and added
            // through Add, which sets its parent to this collection's owner.
            var newitem = new DomainItem();
            newitem.Name = paths[0];
            this.Add(newitem);
            return newitem.CreateItem(path);
		}

	}
}
