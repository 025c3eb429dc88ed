/*
 * RibbonPanel wraps a native panel and relays its source, tab, enabled and visible state. Setters
 * compare with the native value, or use the native setter's result, before raising PropertyChanged
 * under the static name constants. Source is reread from native and refreshed in m_source on each
 * get. Disposal runs dtor and removes the wrapper from the registry before the base wrapper is
 * released. Clones share the original's Source object rather than copying it.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.ComponentModel;
using Teigha.Runtime;


namespace Seltevel.Windows
{
	public sealed partial class RibbonPanel : DisposableWrapper, ICloneable, INotifyPropertyChanged
	{
#region properties
		/// <summary>
		/// These names are the strings passed to PropertyChanged for the matching properties.
		/// </summary>
		public static readonly string SourcePropertyName = "Source";
		public static readonly string IsEnabledPropertyName = "IsEnabled";
		public static readonly string IsVisiblePropertyName = "IsVisible";
#endregion

		private FrameworkElement m_wpfUserCtrl;
		private HwndSource m_wpfHWndSource;
		private string m_wpfCtrlName;
		private RibbonPanelSource m_source;

		private protected RibbonPanel(IntPtr unmanagedPointer, bool autoDelete) :
			base (unmanagedPointer, true)
		{
			// If ctor throws, the finally block disposes the half-built wrapper and the exception
			// still propagates.
			bool needsCleanUp = true;
			try
			{
				m_wpfCtrlName = null;
				m_wpfUserCtrl = null;
				m_wpfHWndSource = null;
				this.ctor();
				needsCleanUp = false;
			}
			finally
			{
				if (needsCleanUp)
					base.Dispose(true);
			}
		}

		public RibbonItem FindItem(string id)
		{
			return FindItem(id, false);
		}

		public RibbonPanel Clone()
		{
			return (RibbonPanel)(this as ICloneable).Clone();
		}

		public void CopyFrom(RibbonPanel source)
		{
			Source = source.Source;
		}

		/// <summary>
		/// Returns null unless m_wpfUserCtrl was set after construction, since the constructor
		/// clears it.
		/// </summary>
		public FrameworkElement GetWPFControl()
		{
			return m_wpfUserCtrl;
		}




		public event PropertyChangedEventHandler PropertyChanged;
		 

#region auxiliaires
		/// <summary>
		/// OnPropertyChanged is an empty hook here; listeners are reached only through the event.
		/// </summary>
		internal void NotifyPropertyChanged(string propertyName)
		{
			this.OnPropertyChanged(propertyName);
			if (PropertyChanged != null)		 
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		/// <summary>
		/// dtor runs before the wrapper is removed from the registry.
		/// </summary>
		private void RibbonPanelRemoved()
		{
			this.dtor();
			getRegistry().Remove(this);
		}

#endregion

#region IDisposable 
		internal unsafe AcRibbonPanel* GetImpObj()
		{
			return (AcRibbonPanel*)UnmanagedObject.ToPointer();
		}

#endregion
		/// <summary>
		/// Overridden empty, so the base class's native-deletion hook does nothing for panels.
		/// </summary>
		protected sealed override void DeleteUnmanagedObject()
		{
		}

#region Interface ICloneable

		protected object ICloneable_Clone()
		{
			RibbonPanel newInstance = (RibbonPanel)Activator.CreateInstance(GetType());
			// CopyFrom assigns the same RibbonPanelSource reference, so the original and the clone
			// share one source.
			newInstance.CopyFrom(this);
			return newInstance;
		}
		object ICloneable.Clone()
		{
			return this.ICloneable_Clone();
		}
#endregion

#region Interface IPropertyChanged

		protected void OnPropertyChanged(string propertyName)
		{ }

#endregion


#region properties

		public unsafe RibbonPanelSource Source
		{
			get
			{
				RibbonPanelSource currentObj = m_source;
				// m_source is refreshed from the registry on every read. KeepAlive keeps the
				// previously cached wrapper reachable until the lookup has replaced it.
				m_source = RibbonPanelSource.getFromRegistry(BaseImpl.ribpan_Getsource(GetImpObj()), true);
				GC.KeepAlive(currentObj);
				return m_source;
			}
			set
			{
				// The native setter reports whether anything changed. m_source is updated either
				// way, but PropertyChanged fires only on a real change.
				bool changed = BaseImpl.ribpan_Setsource(GetImpObj(), (AcRibbonPanelSource*)value.UnmanagedObject.ToPointer());
				m_source = value;
				if (changed)
				{
					NotifyPropertyChanged(SourcePropertyName);
				}
			}
		}
        
		public unsafe RibbonTab Tab
		{
			get
			{
				return RibbonTab.getFromRegistry(BaseImpl.ribpan_Gettab(GetImpObj()), true);
			}
		}

		public unsafe bool IsEnabled
		{
			get
			{
				return BaseImpl.ribpan_isEnabled(GetImpObj());
			}

			set
			{
				// Setting the current value neither calls native nor raises PropertyChanged.
				if (value != BaseImpl.ribpan_isEnabled(GetImpObj()))
				{
					BaseImpl.ribpan_setEnabled(GetImpObj(), value);
					NotifyPropertyChanged(IsEnabledPropertyName);
				}
			}
		}

		public unsafe bool IsVisible
		{
			get
			{
				return BaseImpl.ribpan_isVisible(GetImpObj());
			}

			set
			{
				if (value != BaseImpl.ribpan_isVisible(GetImpObj()))
				{
					BaseImpl.ribpan_setVisible(GetImpObj(), value);
					NotifyPropertyChanged(IsVisiblePropertyName);
				}
			}
		}
        #endregion

        #region methodes

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
		protected sealed override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The base wrapper is disposed in finally, so it is released even if native
				// teardown throws.
				try
				{
					RibbonPanelRemoved();
				}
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
