using System.Collections.ObjectModel;
using System.Collections.Specialized;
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
		/// Clear raises one Reset that carries the cleared items, instead of one removal per item.
		/// </summary>
		protected override void ClearItems()
		{
			Collection<T> items = new Collection<T>();
			if (Items.Count > 0)
			{
				foreach (T item in Items) // Save items.
					items.Add(item);
			}
			// Throws if a change handler is still running, which keeps Clear from changing the
			// list during another notification.
			CheckReentrancy();
			Items.Clear();
			OnCollectionChanged(new RibbonNotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset, items));
		}
	}
}
