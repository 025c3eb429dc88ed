/*
 * RibbonList wraps a native list item. It exposes DropDownOpened, DropDownClosed and
 * CurrentChanged events that subclasses raise through protected helpers. OnCollectionChanged
 * mirrors managed collection changes into the native list by native pointer, and Current reads and
 * writes the native current item, mapping pointers back to managed wrappers through the registry.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Specialized;
using Teigha.Runtime;

namespace Seltevel.Windows
{
	public abstract partial class RibbonList : RibbonItem
	{
		#region events
		public event EventHandler DropDownOpened;
		public event EventHandler DropDownClosed;
		public event EventHandler CurrentChanged;

		/// <summary>
		/// Each raise helper does nothing when no handler is attached. The sender is passed
		/// through, so subclasses pass themselves.
		/// </summary>
		protected void RaiseDropDownOpened(object sender, EventArgs e)
		{
			if (DropDownOpened != null)
				DropDownOpened(sender, e);
		}

		protected void RaiseDropDownClosed(object sender, EventArgs e)
		{
			if (DropDownClosed != null)
				DropDownClosed(sender, e);
		}

		protected void RaiseCurrentChanged(object sender, EventArgs e)
		{
			if (CurrentChanged != null)
				CurrentChanged(sender, e);
		}

		#endregion

		private RibbonItemCollection m_items;

		private protected RibbonList(IntPtr unmanagedPointer, bool autoDelete) :
			base(unmanagedPointer, autoDelete)
		{

		}
		
		
		#region properties
		internal unsafe AcRibbonList* GetImpObj()
		{
			return (AcRibbonList*)UnmanagedObject.ToPointer();
		}

		[SuppressMessage("Microsoft.MSInternal", "CA908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "Normal.")]
		private unsafe void OnCollectionChanged(object obj, NotifyCollectionChangedEventArgs e)
		{
			// Add and Remove forward each changed item's native pointer. Any other action has no
			// case and makes no native call.
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					foreach (RibbonItem item in e.NewItems)
						BaseImpl.ribliLs_AddItem(GetImpObj(), item.GetImpObj());
					break;

				case NotifyCollectionChangedAction.Remove:
					foreach (RibbonItem item in e.OldItems)
						BaseImpl.ribliLs_RemoveItem(GetImpObj(), item.GetImpObj());
					break;

				case NotifyCollectionChangedAction.Reset:
					// A plain Reset carries no items, so the cast to
					// RibbonNotifyCollectionChangedEventArgs is what supplies the cleared items to
					// remove natively.
					foreach (RibbonItem item in ((RibbonNotifyCollectionChangedEventArgs)e).ResetItems)
						BaseImpl.ribliLs_RemoveItem(GetImpObj(), item.GetImpObj());
					break;
			} 

		}

		public unsafe RibbonItem Current
		{
			get
			{
				// The native current pointer is mapped back to its managed wrapper through the
				// registry.
				return RibbonItem.getFromRegistry(BaseImpl.ribliLs_GetCurrent(GetImpObj()), true);
			}
			set
			{
				BaseImpl.ribliLs_SetCurrent(GetImpObj(), value.GetImpObj());
			}
		}
		#endregion
	}
}
