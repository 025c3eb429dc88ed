/*
 * Wraps a native ribbon panel source. Its string properties pass straight to native calls, and
 * Items is a collection made on first use. ctor registers the wrapper. dtor removes it from the
 * registry before deleting the native source. getFromRegistry finds the registered wrapper or
 * wraps the native source anew.
 */
using System;
using Teigha.Runtime;

namespace Seltevel.Windows
{
	public partial class RibbonPanelSource
	{
		public unsafe RibbonPanelSource() :
			this(new IntPtr(BaseImpl.ribsour_Create()), true)
		{
		}

		public unsafe string Id
		{
			get { return new string(BaseImpl.ribsour_GetId(GetImpObj())); }
			set { BaseImpl.ribsour_SetId(GetImpObj(), value); }
		}

		/// <summary>
		/// The native source reports the change, which raises PropertyChanged.
		/// </summary>
		public unsafe string Title
		{
			get { return new string(BaseImpl.ribsour_GetTitle(GetImpObj())); }
			set { BaseImpl.ribsour_SetTitle(GetImpObj(), value); }
		}

		public unsafe string Name
		{
			get { return new string(BaseImpl.ribsour_GetName(GetImpObj())); }
			set { BaseImpl.ribsour_SetName(GetImpObj(), value); }
		}

		/// <summary>
		/// Made on first use; its additions and removals are mirrored to the native source.
		/// </summary>
		public RibbonItemCollection Items
		{
			get
			{
				if (m_items == null)
				{
					m_items = new RibbonItemCollection();
					m_items.CollectionChanged += OnCollectionChanged;
				}
				return m_items;
			}
		}

		private void ctor()
		{
			// Registers the wrapper and sets its property handler, so native change reports reach
			// this wrapper.
			NativeMethods.AcRibbonPanelSourceApplyDefaults(this);
		}

		private unsafe void dtor()
		{
			// Removal comes before deletion, so the registry no longer maps the pointer once the
			// native source is freed.
			RibbonRegistry<RibbonPanelSource>.Instance.Remove(this);
			BaseImpl.ribsour_Delete(GetImpObj());
		}

		internal static unsafe RibbonPanelSource getFromRegistry(AcRibbonPanelSource* pObj, bool create)
		{
			RibbonPanelSource source = RibbonRegistry<RibbonPanelSource>.Instance.Find(pObj);
			if (source == null && create)
				source = (RibbonPanelSource)DisposableWrapper.Create(typeof(RibbonPanelSource), new IntPtr(pObj), true);
			return source;
		}
	}
}
