using System.Runtime.InteropServices;
using Seltevel.Windows;

/// <summary>
/// The ribbon's native-side glue: it joins each wrapper to its native object (registry, callbacks)
/// and forwards the host's property changes to the wrappers' Notify methods.
/// </summary>
internal static unsafe partial class NativeMethods
{
    private delegate void PropertyHandler(void* sender, void* e);

    private static readonly PropertyHandler s_comboBoolChanged = (sender, e) =>
        (AcRxRibbonGetPtrFromNative((AcRibbonItem*)sender, false) as RibbonCombo)?.NotifyPropertyChangedBool((AcRibbonUtils.RibbonBoolPropertyHandle*)e);
    private static readonly PropertyHandler s_comboIntChanged = (sender, e) =>
        (AcRxRibbonGetPtrFromNative((AcRibbonItem*)sender, false) as RibbonCombo)?.NotifyPropertyChangedInt((AcRibbonUtils.RibbonIntPropertyHandle*)e);
    private static readonly PropertyHandler s_panelSourceChanged = (sender, e) =>
        RibbonPanelSource.getFromRegistry((AcRibbonPanelSource*)sender, false)?.NotifyPropertyChanged((AcRibbonUtils.RibbonPropertyHandle*)e);
    private static readonly PropertyHandler s_tabChanged = (sender, e) =>
        RibbonTab.getFromRegistry((AcRibbonTab*)sender, false)?.NotifyPropertyChanged((AcRibbonUtils.RibbonPropertyHandle*)e);

    internal static RibbonItem AcRxRibbonGetPtrFromNative(AcRibbonItem* pObj, bool create)
    {
        return RibbonItem.getFromRegistry(pObj, create);
    }

    /// <summary>
    /// Registers the new wrapper and, for a combo, the handlers of its native property changes.
    /// </summary>
    internal static void AcRibbonItemApplyDefaults(RibbonItem item)
    {
        RibbonRegistry<RibbonItem>.Instance.Add(item);
        RibbonCombo combo = item as RibbonCombo;
        if (combo != null)
        {
            acRibbonComboSetPropertyHandlers(combo.GetImpObj(), Marshal.GetFunctionPointerForDelegate(s_comboBoolChanged), Marshal.GetFunctionPointerForDelegate(s_comboIntChanged));
        }
    }

    /// <summary>
    /// A second call finds the wrapper already emptied and does nothing.
    /// </summary>
    internal static void AcRibbonItemFinalizer(RibbonItem item)
    {
        RibbonRegistry<RibbonItem>.Instance.Remove(item);
        acRibbonItemDelete(item.GetImpObj());
    }

    internal static void AcRibbonTabApplyDefaults(RibbonTab tab)
    {
        RibbonRegistry<RibbonTab>.Instance.Add(tab);
        Tab_SetPropertyHandler(tab.GetImpObj(), Marshal.GetFunctionPointerForDelegate(s_tabChanged));
    }

    internal static void AcRibbonTabFinalizer(RibbonTab tab)
    {
        RibbonRegistry<RibbonTab>.Instance.Remove(tab);
        Tab_Delete(tab.GetImpObj());
    }

    internal static void AcRibbonPanelSourceApplyDefaults(RibbonPanelSource source)
    {
        RibbonRegistry<RibbonPanelSource>.Instance.Add(source);
        BaseImpl.ribsour_SetPropertyHandler(source.GetImpObj(), Marshal.GetFunctionPointerForDelegate(s_panelSourceChanged));
    }
}
