/*
 * Maps ribbon item properties onto native calls. Each getter copies the native string into a new
 * managed string. The Text, Id and ToolTip setters write through to the native item and then raise
 * a change under the property's name. ImagePath is stored only in a managed image source.
 * getFromRegistry returns the registered wrapper of a native item, or builds one whose class
 * depends on the native item type. RibbonButton's constructor creates a native button and wraps it
 * with autoDelete true.
 */
namespace Seltevel.Windows
{
    using Seltevel.Private.Windows;
    using System;
    using Teigha.Runtime;
    using static NativeMethods;

    public partial class RibbonItem
    {
        public unsafe string Text
        {
            get
            {
                return new string(acRibbonItemGetText(this.GetImpObj()));
            }
            set
            {
                acRibbonItemSetText(this.GetImpObj(), value);
                this.NotifyPropertyChanged(TextPropertyName);
            }
        }

        public unsafe string Id
        {
            get
            {
                return new string(acRibbonItemGetId(this.GetImpObj()));
            }
            set
            {
                acRibbonItemSetId(this.GetImpObj(), value);
                this.NotifyPropertyChanged(IdPropertyName);
            }
        }

        public unsafe string ToolTip
        {
            get
            {
                return new string(acRibbonItemGetToolTip(this.GetImpObj()));
            }
            set
            {
                acRibbonItemSetToolTip(this.GetImpObj(), value);
                this.NotifyPropertyChanged(ToolTipPropertyName);
            }
        }

        /// <summary>
        /// The path is kept as the address of the small image; null when no image is set.
        /// </summary>
        public string ImagePath
        {
            get
            {
                return this.m_imageSource?.ImageUri?.OriginalString;
            }
            // The image source is made on the first set. Setting null clears the address but keeps
            // the source, so the getter then returns null. A relative path is accepted as it is
            // given.
            set
            {
                (this.m_imageSource ??= new RibbonImageSource()).ImageUri = (value == null) ? null : new Uri(value, UriKind.RelativeOrAbsolute);
                this.NotifyPropertyChanged(ImagePathPropertyName);
            }
        }

        /// <summary>
        /// The registered wrapper of a native item; when there is none and create is true, a new
        /// wrapper of the class that matches the native item's type.
        /// </summary>
        internal static unsafe RibbonItem getFromRegistry(AcRibbonItem* pObj, bool create)
        {
            RibbonItem item = RibbonRegistry<RibbonItem>.Instance.Find(pObj);
            // Nothing is built for a null pointer or when create is false, so those callers get
            // null for an unregistered item.
            if ((item == null) && create && (pObj != null))
            {
                // Any native type other than ListButton or Combo falls back to a button wrapper.
                Type type = typeof(RibbonButton);
                switch (acRibbonItemGetType(pObj))
                {
                    case AcRibbonUtils.RibbonItemType.ListButton:
                        type = typeof(RibbonListButton);
                        break;

                    case AcRibbonUtils.RibbonItemType.Combo:
                        type = typeof(RibbonCombo);
                        break;
                }
                // The new wrapper is made with autoDelete true over the native item.
                item = (RibbonItem)DisposableWrapper.Create(type, new IntPtr(pObj), true);
            }
            return item;
        }
    }

    public partial class RibbonButton
    {
        public unsafe RibbonButton() : this(new IntPtr(acRibbonItemCreate(AcRibbonUtils.RibbonItemType.Button)), true)
        {
        }

        public unsafe string MacroId
        {
            get
            {
                return new string(acRibbonButtonGetMacroId(this.GetImpObj()));
            }
            set
            {
                // Unlike the Text, Id and ToolTip setters, this one raises no property change.
                acRibbonButtonSetMacroId(this.GetImpObj(), value);
            }
        }
    }
}
