using System.Collections;
using System.Collections.Specialized;

namespace Seltevel.Windows
{
	// Workaround for Microsoft bug, where Reset event does not contain items.
	// http://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=299931
	class RibbonNotifyCollectionChangedEventArgs : NotifyCollectionChangedEventArgs
	{
		/// <summary>
		/// Holds the items that were present before a Reset, because the base Reset arguments carry
		/// none.
		/// </summary>
		public IList ResetItems
		{
			get { return mResetItems; }
		}

		private IList mResetItems;

		public RibbonNotifyCollectionChangedEventArgs(
			 NotifyCollectionChangedAction action, IList resetItems)
			: base(action)
		{
			mResetItems = resetItems;
		}
	}
}
