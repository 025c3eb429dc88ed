/*
 * RibbonItemCollection is an observable list of ribbon items with lookup by Id and deep copying
 * through each item's ICloneable.
 */
using System;
using System.Windows;
using System.Reflection;

namespace Seltevel.Windows
{
	[DefaultMember("Item")]
	public  class RibbonItemCollection : RibbonObservableCollection<RibbonItem>, ICloneable
	{
		/// <summary>
		/// Returns the first item whose Id matches exactly, using a case-sensitive ordinal
		/// comparison. A null or empty id returns null without scanning.
		/// </summary>
		public  RibbonItem Find(string id)
		{
			if (string.IsNullOrEmpty(id))
				return null;
			foreach (RibbonItem item in Items)
				if (string.CompareOrdinal(item.Id, id) == 0) return item;

			return null;
		}

		#region ICloneable

		public RibbonItemCollection Clone()
		{
			return (RibbonItemCollection)(this as ICloneable).Clone();
		}
		/// <summary>
		/// Clears this collection first, then adds a clone of each source element in order, so the
		/// result holds no shared items.
		/// </summary>
		public void CopyFrom(RibbonItemCollection source)
		{
			this.Clear();
			foreach (ICloneable element in source.Items)
				if (element is ICloneable)
					this.Add((RibbonItem)element.Clone());
		}
		object ICloneable.Clone()
		{
			// CreateInstance(GetType()) keeps the runtime subclass type and needs a public
			// parameterless constructor on it.
			RibbonItemCollection newInstance = (RibbonItemCollection)Activator.CreateInstance(GetType());
			newInstance.CopyFrom(this);
			return newInstance;
		}

		#endregion

	}
}
