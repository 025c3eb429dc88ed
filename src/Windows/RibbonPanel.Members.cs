using System;

namespace Seltevel.Windows
{
	public sealed partial class RibbonPanel
	{
		public unsafe RibbonPanel() :
			this(new IntPtr(BaseImpl.ribpan_Create()), true)
		{
		}

		/// <summary>
		/// Looks the id up in the items of the panel's source; fullSearch also looks inside the
		/// items of its lists and list buttons.
		/// </summary>
		public unsafe RibbonItem FindItem(string id, bool fullSearch)
		{
			return RibbonItem.getFromRegistry(BaseImpl.ribpan_FindItem(GetImpObj(), id, fullSearch), true);
		}

		private void ctor()
		{
			getRegistry().Add(this);
		}

		private unsafe void dtor()
		{
			BaseImpl.ribpan_Delete(GetImpObj());
		}

		internal static RibbonRegistry<RibbonPanel> getRegistry()
		{
			return RibbonRegistry<RibbonPanel>.Instance;
		}
	}
}
