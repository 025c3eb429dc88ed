/*
 * RibbonPanelSource wraps a native panel source that holds an ordered item collection. Managed
 * Add, Remove and Reset changes on its items are mirrored to the native object by pointer. Native
 * title and name notifications arrive through the pointer overload of NotifyPropertyChanged and
 * are re-raised as PropertyChanged with the string constants. CopyFrom deep-copies title, name and
 * items but clears Id, so every clone starts without an identifier. Disposal runs dtor before the
 * base wrapper is released, and the constructor takes the same path if initialization fails.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Specialized;
using System.ComponentModel;
using Teigha.Runtime;

namespace Seltevel.Windows
{
	public partial class RibbonPanelSource : DisposableWrapper, ICloneable, INotifyPropertyChanged
	{
		#region properties

		public static readonly string IdPropertyName = "Id";
		public static readonly string TitlePropertyName = "Title";
		public static readonly string NamePropertyName = "Name";

		#endregion

		private RibbonItemCollection m_items;

		#region constructeur/destructeur

		/// <summary>
		/// If ctor throws, the wrapper is disposed so that the native source is released.
		/// </summary>
		private protected RibbonPanelSource(IntPtr unmanagedPointer, bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
			// Cleanup goes through the virtual Dispose, so dtor also runs for a partly built
			// source.
			bool needsCleanUp = true;
			try
			{
				this.ctor();
				needsCleanUp = false;
			}
			finally
			{
				if (needsCleanUp)
					this.Dispose(true);
			}
		}
		
		public RibbonPanelSource Clone()
		{
			return (RibbonPanelSource)(this as ICloneable).Clone();
		}

		public  void CopyFrom(RibbonPanelSource source)
		{
			Id =null; // Must be clear, as this should be unique
			this.Title = source.Title;
			this.Name = source.Name;	
			// Clear raises a single Reset with the old items, and each Add raises an Add event.
			// These are the actions OnCollectionChanged mirrors into the native source.
			this.Items.Clear();
			foreach (ICloneable itemClone in source.Items)
				if (itemClone is ICloneable)
					this.Items.Add((RibbonItem)itemClone.Clone());
		}

        #endregion

		/// <summary>
		/// The event and its raiser are virtual, so subclasses can change how listeners are stored
		/// or notified.
		/// </summary>
		public virtual event PropertyChangedEventHandler PropertyChanged;

		protected virtual void RaisePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
				PropertyChanged(sender, e);
		}


#region auxiliaires

		[SuppressMessage("Microsoft.MSInternal", "CA908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "Normal.")]
		private unsafe void OnCollectionChanged(object obj, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					foreach (RibbonItem item in e.NewItems)
						BaseImpl.ribsour_AddItem(GetImpObj(), item.GetImpObj());
					break;

				case NotifyCollectionChangedAction.Remove:
					foreach (RibbonItem item in e.OldItems)
						BaseImpl.ribsour_RemoveItem(GetImpObj(), item.GetImpObj());
					   
					break;

				case NotifyCollectionChangedAction.Reset:
					// The cast supplies the items removed by Clear, which a standard Reset would
					// not carry.
					foreach (RibbonItem item in ((RibbonNotifyCollectionChangedEventArgs)e).ResetItems)
						BaseImpl.ribsour_RemoveItem(GetImpObj(), item.GetImpObj());
					break;
			} 

		}
		
		private void RibbonPanelSourceRemoved()
		{
			this.dtor();
		}

		internal unsafe AcRibbonPanelSource* GetImpObj()
		{
			return (AcRibbonPanelSource*)UnmanagedObject.ToPointer();
		}
		internal unsafe void NotifyPropertyChanged(AcRibbonUtils.RibbonPropertyHandle* e)
		{
			// Only the title and name ids map to PropertyChanged names; every other id, including
			// Id, raises nothing.
			if (BaseImpl.ribpansourProp_getId(e) == AcRibbonUtils.RibbonProperty.eId_title)
			{
				NotifyPropertyChanged(RibbonPanelSource.TitlePropertyName);
			}
			else if (BaseImpl.ribpansourProp_getId(e) == AcRibbonUtils.RibbonProperty.eId_name)
			{ 
				NotifyPropertyChanged(RibbonPanelSource.NamePropertyName);
			}
		}
		/// <summary>
		/// OnPropertyChanged is not called on this path; only the event is raised.
		/// </summary>
		internal void NotifyPropertyChanged(string propertyName)
		{
			RaisePropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

        #endregion
        #region IDisposable 

		/// <summary>
		/// Empty override: the base class's native-deletion hook deletes nothing for panel sources.
		/// </summary>
		protected sealed override void DeleteUnmanagedObject()
		{
		}
#endregion

		#region Interface ICloneable

		protected virtual object ICloneable_Clone()
		{
			// The clone keeps the runtime subclass type and gets copied title, name and cloned
			// items, with Id left null.
			RibbonPanelSource newInstance = (RibbonPanelSource)Activator.CreateInstance(GetType());
			newInstance.CopyFrom(this);
			return newInstance;
		}
		object ICloneable.Clone()
		{
			return this.ICloneable_Clone();
		}
		#endregion

		#region Interface IPropertyChanged

		protected virtual void OnPropertyChanged(string propertyName)
		{ }

        #endregion

        #region methodes

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// dtor runs first, and the base disposal in finally still releases the wrapper if
				// it throws.
				try
				{ RibbonPanelSourceRemoved(); }
				finally
				{
					base.Dispose(true);
				}
			}
			else
				 base.Dispose(false);
		} 
		#endregion
	}
}
