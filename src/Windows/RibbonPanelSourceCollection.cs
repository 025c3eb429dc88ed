/*
 * RibbonPanelSourceCollection is an observable list of panel sources with deep cloning and lookup
 * by Id. Cloned sources have their Id cleared, so looking up an old id in a cloned collection
 * returns null. For example, Find("P1") on the original returns its source, while the same call on
 * Clone() finds nothing.
 */
using System;
using System.Windows;
using System.Reflection;

namespace Seltevel.Windows
{
	[DefaultMember("Item")]
	public class RibbonPanelSourceCollection : RibbonObservableCollection<RibbonPanelSource>, ICloneable
	{
		#region ICloneable

		object ICloneable.Clone()
		{
			RibbonPanelSourceCollection newInstance = (RibbonPanelSourceCollection)Activator.CreateInstance(GetType());
			newInstance.CopyFrom(this);
			return newInstance;
		}
		public RibbonPanelSourceCollection Clone()
		{
			return (RibbonPanelSourceCollection)(this as ICloneable).Clone();
		}
		/// <summary>
		/// Clears this collection and adds a clone of each source element in order.
		/// </summary>
		public void CopyFrom(RibbonPanelSourceCollection source)
		{
			this.Clear();
			foreach (ICloneable element in source.Items)
				if (element is ICloneable)
					this.Add((RibbonPanelSource)element.Clone());
		}
		#endregion

		/// <summary>
		/// Matching is exact and ordinal, and the first match wins. Null or empty ids return null.
		/// </summary>
		public RibbonPanelSource Find(string id)
		{
			if (string.IsNullOrEmpty(id))
				return null;
			foreach (RibbonPanelSource ribPanSource in this.Items)
			{
				if (string.CompareOrdinal(ribPanSource.Id, id) == 0) return ribPanSource;
			}

			return null;
		}


	}
}
