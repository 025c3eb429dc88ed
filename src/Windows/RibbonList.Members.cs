using System;

namespace Seltevel.Windows
{
	public abstract partial class RibbonList
	{
		/// <summary>
		/// Made on first use; its additions and removals are mirrored to the native list.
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
	}

	public partial class RibbonListButton
	{
		public unsafe RibbonListButton() :
			this(new IntPtr(NativeMethods.acRibbonItemCreate(AcRibbonUtils.RibbonItemType.ListButton)), true)
		{
		}

		/// <summary>
		/// Made on first use; its additions and removals are mirrored to the native list.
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
	}
}
