/*
 * Wraps native ribbon command items, buttons and tabs behind managed objects whose properties read
 * and write the native object. A command item registers a managed callback with its native item.
 * When the native side invokes it, the callback maps the native pointer back to the managed item
 * and runs that item's ICommand if it can execute. A button maps managed button styles to native
 * ones and updates ShowText and ShowImage along the way. A tab mirrors panel collection changes
 * onto the native tab, raises PropertyChanged for enabled, visible, title and name changes, and
 * clones by creating an instance of the same runtime type and copying into it. Button and tab
 * constructors dispose the wrapper when initialization throws.
 */
namespace Seltevel.Windows
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using Teigha.Runtime;
    using static NativeMethods;

    public class RibbonCommandItem : RibbonItem
    {
        /// <summary>
        /// Handler consulted by ExecuteCommand. While it is null, native invocations do nothing.
        /// </summary>
        protected System.Windows.Input.ICommand m_commandHandler;
        protected object m_commandParam;
        /// <summary>
        /// The delegate is kept in a field for the item's lifetime. Only the function pointer goes
        /// to native code, and the garbage collector could otherwise collect the delegate while the
        /// native side still calls through that pointer.
        /// </summary>
        private CommandHandlerDelegate m_commandHandlerDelegate;
        private protected unsafe RibbonCommandItem(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
            // The delegate is stored before its pointer is handed over so that it is already
            // rooted when the native side receives it.
            this.m_commandHandlerDelegate = ExecuteCommand;
            acRibbonCommandItemSetCommandHandler(this.GetImpObj(), Marshal.GetFunctionPointerForDelegate(this.m_commandHandlerDelegate));
        }
        /// <summary>
        /// The base copy covers text, tooltip, images and native style. The command handler is not
        /// copied.
        /// </summary>
        public override void CopyFrom(RibbonItem source)
        {
            base.CopyFrom(source);
            RibbonCommandItem item = source as RibbonCommandItem;
            if (item != null)
            {
                this.CommandParameter = item.CommandParameter;
            }
        }


        internal unsafe AcRibbonCommandItem* GetImpObj()
        {
            IntPtr unmanagedObject = base.UnmanagedObject;
            return (AcRibbonCommandItem*)(void*)unmanagedObject;
        }

        public virtual System.Windows.Input.ICommand CommandHandler
        {
            get
            {
                return this.m_commandHandler;
            }
        }

        public virtual object CommandParameter
        {
            get
            {
                return this.m_commandParam;
            }
            set
            {
                this.m_commandParam = value;
            }
        }

        /// <summary>
        /// The native param argument is ignored. The handler receives the item itself for both
        /// CanExecute and Execute, not CommandParameter.
        /// </summary>
        private static unsafe void ExecuteCommand(AcRibbonItem* sender, void* param)
        {
            // Senders that map to no wrapper, or to a wrapper that is not a command item, are
            // silently ignored.
            RibbonCommandItem item = AcRxRibbonGetPtrFromNative(sender, false) as RibbonCommandItem;
            if ((item != null) && (item.CommandHandler != null))
            {
                if (item.CommandHandler.CanExecute(item))
                {
                    item.CommandHandler.Execute(item);
                }
            }
        }


        #region native
        /// <summary>
        /// This signature must match the callback the native command item calls, because it is
        /// marshalled as a raw function pointer.
        /// </summary>
        private unsafe delegate void CommandHandlerDelegate(AcRibbonItem* sender, void* param);
        #endregion
    }

    public partial class RibbonButton : RibbonCommandItem
    {
        /// <summary>
        /// When Init throws, the wrapper is disposed before the exception leaves the constructor.
        /// </summary>
        private protected RibbonButton(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
            bool success = false;
            try
            {
                Init();
                success = true;
            }
            finally
            {
                if (!success)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Besides the command parameter, this also carries over MacroId.
        /// </summary>
        public override void CopyFrom(RibbonItem source)
        {
            base.CopyFrom(source);
            RibbonButton button = source as RibbonButton;
            if (button != null)
            {
                this.CommandParameter = button.CommandParameter;
                this.MacroId = button.MacroId;
            }
        }

        /// <summary>
        /// Reading the native style and writing it back runs the setter's side effects. For
        /// example, a native SmallWithoutText style sets ShowText false and ShowImage true, then
        /// writes the same style again.
        /// </summary>
        private void Init()
        {
            this.ButtonStyle = this.ButtonStyle;
        }

        internal unsafe AcRibbonButton* GetImpObj()
        {
            IntPtr unmanagedObject = base.UnmanagedObject;
            return (AcRibbonButton*)(void*)unmanagedObject;
        }

        public virtual unsafe RibbonButtonStyle ButtonStyle
        {
            get
            {
                AcRibbonUtils.RibbonButtonStyle style = acRibbonItemGetButtonStyle((AcRibbonItem*)this.GetImpObj());
                switch (style)
                {
                    case AcRibbonUtils.RibbonButtonStyle.ButtonStyleLargeWithText:
                        return RibbonButtonStyle.LargeWithText;

                    case AcRibbonUtils.RibbonButtonStyle.ButtonStyleLargeWithHorizontalText:
                        return RibbonButtonStyle.LargeWithHorizontalText;

                    case AcRibbonUtils.RibbonButtonStyle.ButtonStyleSmallWithText:
                        return RibbonButtonStyle.SmallWithText;

                    case AcRibbonUtils.RibbonButtonStyle.ButtonStyleSmallWithoutText:
                        return RibbonButtonStyle.SmallWithoutText;

                    case AcRibbonUtils.RibbonButtonStyle.ButtonStyleLargeWithoutText:
                        return RibbonButtonStyle.LargeWithoutText;

                    case AcRibbonUtils.RibbonButtonStyle.ButtonStyleTextOnly:
                        return RibbonButtonStyle.TextOnly;
                }
                // The image-only style and any unmapped native style read back as ImageOnly.
                return RibbonButtonStyle.ImageOnly;
            }
            // ShowText and ShowImage may change the native style and raise their own
            // notifications. The final native write always decides the result. For example, going
            // from LargeWithText to TextOnly, ShowImage = false first writes TextOnly, and the
            // last line writes it again.
            set
            {
                AcRibbonUtils.RibbonButtonStyle style;
                switch (value)
                {
                    case RibbonButtonStyle.LargeWithText:
                        style = AcRibbonUtils.RibbonButtonStyle.ButtonStyleLargeWithText;
                        this.ShowText = true;
                        this.ShowImage = true;
                        break;

                    case RibbonButtonStyle.LargeWithHorizontalText:
                        style = AcRibbonUtils.RibbonButtonStyle.ButtonStyleLargeWithHorizontalText;
                        this.ShowText = true;
                        this.ShowImage = true;
                        break;

                    case RibbonButtonStyle.SmallWithText:
                        this.ShowText = true;
                        this.ShowImage = true;
                        style = AcRibbonUtils.RibbonButtonStyle.ButtonStyleSmallWithText;
                        break;

                    case RibbonButtonStyle.SmallWithoutText:
                        style = AcRibbonUtils.RibbonButtonStyle.ButtonStyleSmallWithoutText;
                        this.ShowText = false;
                        this.ShowImage = true;
                        break;

                    case RibbonButtonStyle.LargeWithoutText:
                        style = AcRibbonUtils.RibbonButtonStyle.ButtonStyleLargeWithoutText;
                        this.ShowText = false;
                        this.ShowImage = true;
                        break;

                    case RibbonButtonStyle.TextOnly:
                        style = AcRibbonUtils.RibbonButtonStyle.ButtonStyleTextOnly;
                        this.ShowText = true;
                        this.ShowImage = false;
                        break;

                    // Catches ImageOnly and any value not listed above.
                    default:
                        style = AcRibbonUtils.RibbonButtonStyle.ButtonStyleImageOnly;
                        this.ShowText = false;
                        this.ShowImage = true;
                        break;
                }
                acRibbonItemSetButtonStyle((AcRibbonItem*)this.GetImpObj(), style);
            }
        }
    }

    public sealed partial class RibbonTab : DisposableWrapper, ICloneable
    {
        private RibbonPanelCollection m_panels;
        /// <summary>
        /// Native defaults are applied to the wrapper. If that throws, the tab is disposed before
        /// the exception propagates.
        /// </summary>
        internal RibbonTab(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
            bool success = false;
            try
            {
                AcRibbonTabApplyDefaults(this);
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

        public RibbonItem FindItem(string id)
        {
            return this.FindItem(id, false);
        }

        public RibbonTab Clone()
        {
            return (RibbonTab)((ICloneable)this).Clone();
        }

        /// <summary>
        /// Copies Id, Title and Name, then replaces the panels with clones of the source's non-null
        /// panels in the same order. IsEnabled and IsVisible are not copied.
        /// </summary>
        public void CopyFrom(RibbonTab source)
        {
            this.Id = source.Id;
            this.Title = source.Title;
            this.Name = source.Name;
            this.Panels.Clear();
            foreach (ICloneable cloneable in source.Panels)
            {
                if (cloneable != null)
                {
                    RibbonPanel item = (RibbonPanel)cloneable.Clone();
                    this.Panels.Add(item);
                }
            }
        }

        private unsafe void OnCollectionChanged(object obj, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Mirrors collection changes onto the native tab one panel at a time. Move and Replace
            // are not forwarded to the native tab.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    {
                        foreach (RibbonPanel panel in e.NewItems)
                        {
                            AcRibbonTab* pObj = this.GetImpObj();
                            AcRibbonPanel* pNativePanel = panel.GetImpObj();
                            TAcRibbonTabAddPanel(pObj, pNativePanel);
                        }
                        return;
                    }
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    {
                        foreach (RibbonPanel panel in e.OldItems)
                        {
                            AcRibbonTab* pObj = this.GetImpObj();
                            AcRibbonPanel* pNativePanel = panel.GetImpObj();
                            TAcRibbonTabRemovePanel(pObj, pNativePanel);
                        }
                        return;
                    }
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    {
                        // A standard Reset carries no OldItems, so the removed panels come from
                        // the custom args subtype. Any other args type here throws
                        // InvalidCastException.
                        foreach (RibbonPanel panel in ((RibbonNotifyCollectionChangedEventArgs)e).ResetItems)
                        {
                            TAcRibbonTabRemovePanel(this.GetImpObj(), panel.GetImpObj());
                        }
                        return;
                    }
                default:
                    return;
            }
        }

        /// <summary>
        /// Activator.CreateInstance(Type) needs a public parameterless constructor on the runtime
        /// type, and the copy then fills in the new instance.
        /// </summary>
        object ICloneable.Clone()
        {
            RibbonTab tab = (RibbonTab)Activator.CreateInstance(base.GetType());
            tab.CopyFrom(this);
            return tab;
        }

        /// <summary>
        /// Native release happens in NativeDispose during Dispose(true), not here.
        /// </summary>
        protected sealed override void DeleteUnmanagedObject()
        {
        }

        protected void OnPropertyChangedEvent(RibbonProperty propertyName)
        {
        }

        private void NativeDispose()
        {
            AcRibbonTabFinalizer(this);
        }

        internal unsafe AcRibbonTab* GetImpObj()
        {
            IntPtr unmanagedObject = base.UnmanagedObject;
            return (AcRibbonTab*)(void*)unmanagedObject;
        }

        public unsafe bool IsEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Tab_GetIsEnabled(this.GetImpObj());
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // The setter reads the native state first and writes and notifies only on a real
                // change, so setting the current value raises no PropertyChanged.
                bool isEnabled = Tab_GetIsEnabled(this.GetImpObj());
                if (value != isEnabled)
                {
                    Tab_SetIsEnabled(this.GetImpObj(), value);
                    this.NotifyPropertyChanged(IsEnabledPropertyName);
                }
            }
        }

        public unsafe bool IsVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Tab_GetIsVisible(this.GetImpObj());
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                bool isVisible = Tab_GetIsVisible(this.GetImpObj());
                if (value != isVisible)
                {
                    Tab_SetIsVisible(this.GetImpObj(), value);
                    this.NotifyPropertyChanged(IsVisiblePropertyName);
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void raise_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        /// <summary>
        /// Only title and name changes from the native side are turned into PropertyChanged. All
        /// other native properties are ignored.
        /// </summary>
        internal unsafe void NotifyPropertyChanged(AcRibbonUtils.RibbonPropertyHandle* e)
        {
            if (GetRibbonProperty(e) == AcRibbonUtils.RibbonProperty.ribbonTitle)
            {
                this.NotifyPropertyChanged(TitlePropertyName);
            }
            else if (GetRibbonProperty(e) == AcRibbonUtils.RibbonProperty.ribbonName)
            {
                this.NotifyPropertyChanged(NamePropertyName);
            }
        }

        internal void NotifyPropertyChanged(string propertyName)
        {
            this.raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// An explicit dispose runs the native finalizer, and base.Dispose(true) still runs if it
        /// throws. The finalizer path skips the native call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected sealed override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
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

        #region constant
        /// <summary>
        /// These strings are the property names reported in PropertyChangedEventArgs.
        /// </summary>
        private static readonly string IdPropertyName = "Id";
        private static readonly string IsActivePropertyName = "IsActive";
        private static readonly string IsEnabledPropertyName = "IsEnabled";
        private static readonly string IsVisiblePropertyName = "IsVisible";
        private static readonly string NamePropertyName = "Name";
        private static readonly string TitlePropertyName = "Title";
        #endregion
    }
}
