/*
 * Base wrapper over a native ribbon item. Most properties read and write native state and raise
 * PropertyChanged. Images live in a managed RibbonImageSource that is created on first write.
 * ShowImage and ShowText are not stored; each is derived from the native button style and written
 * back into it. Construction applies native defaults and then marks the item initialized, which
 * raises Initialized. Clone creates an instance of the same runtime type and fills it through
 * CopyFrom.
 */
namespace Seltevel.Windows
{
    using Seltevel.Private.Windows;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Windows.Media;
    using Teigha.Runtime;
    using static NativeMethods;

    public partial class RibbonItem : DisposableWrapper, ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// False while native defaults are applied during construction, and true once they are
        /// done.
        /// </summary>
        protected bool m_IsInitialized;
        /// <summary>
        /// Created on the first Image or LargeImage write. Until then both getters return null.
        /// </summary>
        protected RibbonImageSource m_imageSource;
        private protected RibbonItem(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
            bool success = false;
            try
            {
                this.m_IsInitialized = false;
                AcRibbonItemApplyDefaults(this);
                this.IsInitialized = true;
                success = true;
            }
            finally
            {
                if (!success)
                {
                    this.Dispose(true);
                }
            }
        }

        /// <summary>
        /// The native style is copied last and overrides whatever the ShowImage and ShowText
        /// setters chose. This makes the target's style an exact copy even where those setters
        /// would map it differently, for example from ImageOnly.
        /// </summary>
        public virtual unsafe void CopyFrom(RibbonItem source)
        {
            this.Text = source.Text;
            this.Id = source.Id;
            this.ToolTip = source.ToolTip;
            this.ImagePath = source.ImagePath;
            this.Image = source.Image;
            this.LargeImage = source.LargeImage;
            this.ShowImage = source.ShowImage;
            this.ShowText = source.ShowText;
            AcRibbonItem* pObj = this.GetImpObj();
            AcRibbonUtils.RibbonButtonStyle style = acRibbonItemGetButtonStyle(source.GetImpObj());
            acRibbonItemSetButtonStyle(pObj, style);
        }

        public RibbonItem Clone()
        {
            return (RibbonItem)((ICloneable)this).Clone();
        }

        private void NativeDispose()
        {
            AcRibbonItemFinalizer(this);
        }

        protected override void DeleteUnmanagedObject()
        {
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
        }

        public event EventHandler Initialized;

        protected void raise_Initialized(object sender, EventArgs e)
        {
            EventHandler handler = this.Initialized;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        internal void NotifyInitialized()
        {
            this.raise_Initialized(this, new EventArgs());
        }

        /// <summary>
        /// Raises the two notifications in argument order.
        /// </summary>
        internal void NotifyPropertyChanged(string propertyName, string propertyName2)
        {
            this.NotifyPropertyChanged(propertyName);
            this.NotifyPropertyChanged(propertyName2);
        }

        /// <summary>
        /// The overridable hook runs before subscribers are notified.
        /// </summary>
        internal void NotifyPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(propertyName);
            this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        object ICloneable.Clone()
        {
            RibbonItem item = (RibbonItem)Activator.CreateInstance(base.GetType());
            item.CopyFrom(this);
            return item;
        }

        internal unsafe AcRibbonItem* GetImpObj()
        {
            IntPtr unmanagedObject = base.UnmanagedObject;
            return (AcRibbonItem*)(void*)unmanagedObject;
        }
        private static readonly string IdPropertyName = "Id";
        private static readonly string TextPropertyName = "Text";
        private static readonly string ToolTipPropertyName = "ToolTip";
        private static readonly string IsVisiblePropertyName = "IsVisible";
        private static readonly string ImagePathPropertyName = "ImagePath";
        private static readonly string ImagePropertyName = "Image";
        private static readonly string LargeImagePropertyName = "LargeImage";
        private static readonly string ShowImagePropertyName = "ShowImage";
        private static readonly string ShowTextPropertyName = "ShowText";
        #region mix method
        /// <summary>
        /// Unlike RibbonTab, this setter notifies even when the value is unchanged.
        /// </summary>
        public unsafe bool IsVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return acRibbonItemGetIsVisible(this.GetImpObj());
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                acRibbonItemSetIsVisible(this.GetImpObj(), value);
                this.NotifyPropertyChanged(IsVisiblePropertyName);
            }
        }
        /// <summary>
        /// Each write of true raises Initialized. Writing false raises nothing.
        /// </summary>
        public bool IsInitialized
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_IsInitialized;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            internal set
            {
                this.m_IsInitialized = value;
                if (value)
                {
                    this.NotifyInitialized();
                }
            }
        }

        public ImageSource Image
        {
            get
            {
                return this.m_imageSource?.Image;
            }
            set
            {
                (this.m_imageSource ??= new RibbonImageSource()).Image = value;
                this.NotifyPropertyChanged(ImagePropertyName);
            }
        }

        public ImageSource LargeImage
        {
            get
            {
                return this.m_imageSource?.LargeImage;
            }
            set
            {
                (this.m_imageSource ??= new RibbonImageSource()).LargeImage = value;
                this.NotifyPropertyChanged(LargeImagePropertyName);
            }
        }

        /// <summary>
        /// Width changes raise no PropertyChanged.
        /// </summary>
        public unsafe double Width
        {
            get
            {
                return acRibbonItemGetWidth(this.GetImpObj());
            }
            set
            {
                acRibbonItemSetWidth(this.GetImpObj(), value);
            }
        }

        public unsafe bool IsEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return acRibbonItemGetIsEnabled(this.GetImpObj());
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                acRibbonItemSetIsEnabled(this.GetImpObj(), value);
                this.NotifyPropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// True for every style except TextOnly. Setting true changes only TextOnly, to
        /// SmallWithText. Setting false turns any other style into TextOnly, dropping its size. A
        /// notification is raised only when the style actually changes.
        /// </summary>
        public unsafe bool ShowImage
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (acRibbonItemGetButtonStyle(this.GetImpObj()) != AcRibbonUtils.RibbonButtonStyle.ButtonStyleTextOnly);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                if (value)
                {
                    if (acRibbonItemGetButtonStyle(this.GetImpObj()) != AcRibbonUtils.RibbonButtonStyle.ButtonStyleTextOnly)
                    {
                        return;
                    }
                    acRibbonItemSetButtonStyle(this.GetImpObj(), AcRibbonUtils.RibbonButtonStyle.ButtonStyleSmallWithText);
                }
                else
                {
                    if (acRibbonItemGetButtonStyle(this.GetImpObj()) == AcRibbonUtils.RibbonButtonStyle.ButtonStyleTextOnly)
                    {
                        return;
                    }
                    acRibbonItemSetButtonStyle(this.GetImpObj(), AcRibbonUtils.RibbonButtonStyle.ButtonStyleTextOnly);
                }
                this.NotifyPropertyChanged(ShowImagePropertyName);
            }
        }

        /// <summary>
        /// True for LargeWithText, LargeWithHorizontalText, SmallWithText and TextOnly. Any other
        /// style reads false.
        /// </summary>
        public unsafe bool ShowText
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                AcRibbonUtils.RibbonButtonStyle style = acRibbonItemGetButtonStyle(this.GetImpObj());
                if (((style != AcRibbonUtils.RibbonButtonStyle.ButtonStyleLargeWithText) && (style != AcRibbonUtils.RibbonButtonStyle.ButtonStyleLargeWithHorizontalText)) && (style != AcRibbonUtils.RibbonButtonStyle.ButtonStyleSmallWithText))
                {
                    return (style == AcRibbonUtils.RibbonButtonStyle.ButtonStyleTextOnly);
                }
                return true;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                if (value)
                {
                    // SmallWithoutText becomes SmallWithText, and LargeWithoutText becomes
                    // LargeWithHorizontalText, not LargeWithText. Any other style, ImageOnly
                    // included, is left as it is and raises nothing.
                    switch (acRibbonItemGetButtonStyle(this.GetImpObj()))
                    {
                        case AcRibbonUtils.RibbonButtonStyle.ButtonStyleSmallWithoutText:
                            acRibbonItemSetButtonStyle(this.GetImpObj(), AcRibbonUtils.RibbonButtonStyle.ButtonStyleSmallWithText);
                            break;

                        case AcRibbonUtils.RibbonButtonStyle.ButtonStyleLargeWithoutText:
                            acRibbonItemSetButtonStyle(this.GetImpObj(), AcRibbonUtils.RibbonButtonStyle.ButtonStyleLargeWithHorizontalText);
                            break;

                        default:
                            return;
                    }
                }
                else
                {
                    // Both large text styles become LargeWithoutText, and SmallWithText becomes
                    // SmallWithoutText. TextOnly is left as it is, so ShowText still reads true
                    // afterwards.
                    AcRibbonUtils.RibbonButtonStyle style = acRibbonItemGetButtonStyle(this.GetImpObj());
                    switch (style)
                    {
                        case AcRibbonUtils.RibbonButtonStyle.ButtonStyleLargeWithText:
                            acRibbonItemSetButtonStyle(this.GetImpObj(), AcRibbonUtils.RibbonButtonStyle.ButtonStyleLargeWithoutText);
                            break;

                        case AcRibbonUtils.RibbonButtonStyle.ButtonStyleLargeWithHorizontalText:
                            acRibbonItemSetButtonStyle(this.GetImpObj(), AcRibbonUtils.RibbonButtonStyle.ButtonStyleLargeWithoutText);
                            break;

                        case AcRibbonUtils.RibbonButtonStyle.ButtonStyleSmallWithText:
                            acRibbonItemSetButtonStyle(this.GetImpObj(), AcRibbonUtils.RibbonButtonStyle.ButtonStyleSmallWithoutText);
                            break;

                        default:
                            return;
                    }
                }
                this.NotifyPropertyChanged(ShowTextPropertyName);
            }
        }
        #endregion
        /// <summary>
        /// An explicit dispose runs the native finalizer first, and base.Dispose(true) still runs
        /// if that throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.NativeDispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

    }
    /// <summary>
    /// Carries the ribbon item an event refers to. The item can be replaced after construction.
    /// </summary>
    public class RibbonItemEventArgs : EventArgs
    {
        private RibbonItem mRibbonItem;

        public RibbonItem Item
        {
            get
            {
                return this.mRibbonItem;
            }
            set
            {
                this.mRibbonItem = value;
            }
        }
        internal RibbonItemEventArgs(RibbonItem item)
        {
            this.mRibbonItem = item;
        }


    }
    /// <summary>
    /// Carries a property's old and new values as untyped objects.
    /// </summary>
    public class RibbonPropertyChangedEventArgs : EventArgs
    {
        private object mNewValue;
        private object mOldValue;

        public object NewValue
        {
            get
            {
                return this.mNewValue;
            }
        }

        public object OldValue
        {
            get
            {
                return this.mOldValue;
            }
        }

        internal RibbonPropertyChangedEventArgs(object oldValue, object newValue)
        {
            this.Init(oldValue, newValue);
        }
        /// <summary>
        /// Overwrites both values, so one instance can be refilled with a new pair.
        /// </summary>
        internal void Init(object oldValue, object newValue)
        {
            this.mOldValue = oldValue;
            this.mNewValue = newValue;
        }
    }
}
