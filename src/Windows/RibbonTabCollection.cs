/*
 * Observable collection of ribbon tabs with an internal lookup by exact Id.
 */
using System.Reflection;

namespace Seltevel.Windows
{
	// Class to manage the RibbonTab.
	[DefaultMember("Item")]
	public class RibbonTabCollection : RibbonObservableCollection<RibbonTab> 
	{
		/// <summary>
		/// Returns the first tab whose Id matches by case-sensitive ordinal comparison; a null or
		/// empty id returns null.
		/// </summary>
		internal RibbonTab Find(string id)
		{
			if (string.IsNullOrEmpty(id))
				return null;
			foreach (RibbonTab tab in Items)
				if (string.CompareOrdinal(tab.Id, id) == 0) return tab;
			return null;
		}
	}
}
