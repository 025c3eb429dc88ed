/*
 * RibbonListButton is the button form of a native list. It mirrors managed Add, Remove and Reset
 * collection changes into the native list button by item pointer, and it exposes the native
 * current item as a managed wrapper looked up in the registry.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using Teigha.Runtime;

namespace Seltevel.Windows
{
	public partial class RibbonListButton : RibbonButton
	{
		private RibbonItemCollection m_items;

		private protected RibbonListButton(IntPtr unmanagedPointer, bool autoDelete) :
			base(unmanagedPointer, autoDelete)
		{

		}
		#region RibbonListButton
		/// <summary>
		/// Copies only what RibbonButton.CopyFrom copies; nothing list-specific is copied here.
		/// </summary>
		public override void CopyFrom(RibbonItem source)
		{
			base.CopyFrom(source);
	 }
		#endregion 
		#region properties
		internal unsafe AcRibbonListButton* GetImpObj()
		{
			return (AcRibbonListButton*)UnmanagedObject.ToPointer();
		}

		[SuppressMessage("Microsoft.MSInternal", "CA908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "Normal.")]
		private unsafe void OnCollectionChanged(object obj, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					foreach (RibbonItem item in e.NewItems)
						BaseImpl.ribliLsBut_AddItem(GetImpObj(), item.GetImpObj());
					break;

				case NotifyCollectionChangedAction.Remove:
					foreach (RibbonItem item in e.OldItems)
						BaseImpl.ribliLsBut_RemoveItem(GetImpObj(), item.GetImpObj());
					break;

				case NotifyCollectionChangedAction.Reset:
					// The Reset path needs RibbonNotifyCollectionChangedEventArgs, because only
					// that type carries the cleared items.
					foreach (RibbonItem item in ((RibbonNotifyCollectionChangedEventArgs)e).ResetItems)
						BaseImpl.ribliLsBut_RemoveItem(GetImpObj(), item.GetImpObj());
					break;
			} 

		}

		public unsafe RibbonItem Current
		{
			get
			{
				return RibbonItem.getFromRegistry(BaseImpl.ribliLsBut_GetCurrent(GetImpObj()), true);
			}
			set
			{
				// The value is passed as its native pointer, so the item must already have a
				// native object.
				BaseImpl.ribliLsBut_SetCurrent(GetImpObj(), value.GetImpObj());
			}
		}
		#endregion
	}
}
