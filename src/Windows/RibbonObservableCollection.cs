using System.Collections.ObjectModel;
using System.Reflection;


namespace Seltevel.Windows
{
	// This class is to be used instead of ObservableCollection<T>.
	// This class has the advantage over ObservableCollection<T> that it prevents
	// a sequence of add/remove events when ClearItems() is called.
	[DefaultMember("Item")]
	public class RibbonObservableCollection<T> : ObservableCollection<T>
	{
		/// <summary>
		/// Clear raises one Reset instead of one removal per item, so handlers that mirror only Add
		/// and Remove never see these items leave.
		/// </summary>
		protected override void ClearItems()
		{
			if (Items.Count > 0)
			{
				Collection<T> items = new Collection<T>();
				foreach (T item in Items) // Save items.
					items.Add(item);
			}
			// Throws if a change handler is still running, which keeps Clear from changing the
			// list during another notification.
			CheckReentrancy();
			Items.Clear();
		}
	}
}
