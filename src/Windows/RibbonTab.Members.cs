namespace Seltevel.Windows
{
    using System;
    using Teigha.Runtime;
    using static NativeMethods;

    public sealed partial class RibbonTab
    {
        public unsafe RibbonTab() : this(new IntPtr(Tab_Create()), true)
        {
        }

        public unsafe string Id
        {
            get
            {
                return new string(Tab_GetId(this.GetImpObj()));
            }
            set
            {
                Tab_SetId(this.GetImpObj(), value);
            }
        }

        /// <summary>
        /// The native tab reports the change, which raises PropertyChanged.
        /// </summary>
        public unsafe string Title
        {
            get
            {
                return new string(Tab_GetTitle(this.GetImpObj()));
            }
            set
            {
                Tab_SetTitle(this.GetImpObj(), value);
            }
        }

        public unsafe string Name
        {
            get
            {
                return new string(Tab_GetName(this.GetImpObj()));
            }
            set
            {
                Tab_SetName(this.GetImpObj(), value);
            }
        }

        /// <summary>
        /// Made on first use; its additions and removals are mirrored to the native tab.
        /// </summary>
        public RibbonPanelCollection Panels
        {
            get
            {
                if (this.m_panels == null)
                {
                    this.m_panels = new RibbonPanelCollection();
                    this.m_panels.CollectionChanged += this.OnCollectionChanged;
                }
                return this.m_panels;
            }
        }

        /// <summary>
        /// Looks the id up in the sources of the tab's panels; fullSearch also looks inside the
        /// items of their lists and list buttons.
        /// </summary>
        public unsafe RibbonItem FindItem(string id, bool fullSearch)
        {
            return RibbonItem.getFromRegistry(Tab_FindItem(this.GetImpObj(), id, fullSearch), true);
        }

        internal static unsafe RibbonTab getFromRegistry(AcRibbonTab* pObj, bool create)
        {
            RibbonTab tab = RibbonRegistry<RibbonTab>.Instance.Find(pObj);
            if ((tab == null) && create)
            {
                tab = (RibbonTab)DisposableWrapper.Create(typeof(RibbonTab), new IntPtr(pObj), true);
            }
            return tab;
        }
    }
}
