// Stand-in for the CAD program's native ribbon: its items, buttons, list buttons, combos, panels,
// panel sources and tabs (opaque types, with the state that the host keeps in each), the host calls
// of NativeMethods and BaseImpl, and what a user does in the ribbon (RibbonUser).
using System;
using System.Collections.Generic;

internal struct AcRibbonItem { }
internal struct AcRibbonCommandItem { }
internal struct AcRibbonButton { }
internal struct AcRibbonList { }
internal struct AcRibbonListButton { }
internal struct AcRibbonCombo { }
internal struct AcRibbonPanel { }
internal struct AcRibbonPanelSource { }
internal struct AcRibbonTab { }

internal static class AcRibbonUtils
{
  internal enum RibbonButtonStyle
  {
    ButtonStyleLargeWithText,
    ButtonStyleLargeWithHorizontalText,
    ButtonStyleSmallWithText,
    ButtonStyleSmallWithoutText,
    ButtonStyleLargeWithoutText,
    ButtonStyleTextOnly,
    ButtonStyleImageOnly
  }

  internal enum RibbonProperty
  {
    ribbonTitle,
    ribbonName,
    eId_title,
    eId_name,
    combo_iDropDownOpen,
    combo_iCurrent
  }

  internal enum RibbonItemType
  {
    Button,
    ListButton,
    Combo
  }

  internal struct RibbonPropertyHandle { }
  internal struct RibbonBoolPropertyHandle { }
  internal struct RibbonIntPropertyHandle { }
}

/// <summary>
/// The state of the native ribbon objects, and the property-change reports the host sends to the
/// handler registered on an object: (object, property handle), the handle living for the call.
/// </summary>
internal static unsafe class RibbonHost
{
  internal sealed class ItemState
  {
    internal AcRibbonUtils.RibbonItemType Type;
    internal string Text, Id, ToolTip, MacroId;
    internal bool IsVisible = true, IsEnabled = true;
    internal double Width;
    internal AcRibbonUtils.RibbonButtonStyle Style;
    internal IntPtr CommandHandler, BoolHandler, IntHandler, Current;
    internal readonly List<IntPtr> Items = new List<IntPtr>();
  }

  internal class TitledState
  {
    internal string Id, Title, Name;
    internal AcRibbonUtils.RibbonProperty TitleId, NameId;
    internal IntPtr Handler;
  }

  internal sealed class TabState : TitledState
  {
    internal bool IsEnabled = true, IsVisible = true;
    internal readonly List<IntPtr> Panels = new List<IntPtr>();
  }

  internal sealed class SourceState : TitledState
  {
    internal readonly List<IntPtr> Items = new List<IntPtr>();
  }

  internal sealed class PanelState
  {
    internal IntPtr Source, Tab;
    internal bool IsEnabled = true, IsVisible = true;
  }

  internal sealed class PropertyState
  {
    internal AcRibbonUtils.RibbonProperty Id;
    internal bool Value;
  }

  internal static void* Make(object state)
  {
    void* obj = NativeHeap.Alloc(8);
    NativeHeap.SetState(obj, state);
    return obj;
  }

  internal static ItemState Item(void* obj) => NativeHeap.Find<ItemState>(obj);
  internal static TabState Tab(void* obj) => NativeHeap.Find<TabState>(obj);
  internal static SourceState Source(void* obj) => NativeHeap.Find<SourceState>(obj);
  internal static PanelState Panel(void* obj) => NativeHeap.Find<PanelState>(obj);
  internal static PropertyState Property(void* handle) => NativeHeap.Find<PropertyState>(handle);

  internal static void Report(void* obj, IntPtr handler, AcRibbonUtils.RibbonProperty id, bool value)
  {
    if (handler == IntPtr.Zero)
      return;
    void* handle = Make(new PropertyState { Id = id, Value = value });
    try
    {
      ((delegate* unmanaged[Stdcall]<void*, void*, void>)handler)(obj, handle);
    }
    finally
    {
      NativeHeap.Free(handle);
    }
  }

  internal static void SetTitle(void* obj, string title)
  {
    TitledState state = NativeHeap.Find<TitledState>(obj);
    state.Title = title;
    Report(obj, state.Handler, state.TitleId, false);
  }

  internal static void SetName(void* obj, string name)
  {
    TitledState state = NativeHeap.Find<TitledState>(obj);
    state.Name = name;
    Report(obj, state.Handler, state.NameId, false);
  }

  internal static void SetCurrent(void* list, AcRibbonItem* item)
  {
    ItemState state = Item(list);
    state.Current = new IntPtr(item);
    Report(list, state.IntHandler, AcRibbonUtils.RibbonProperty.combo_iCurrent, false);
  }

  /// <summary>
  /// The first item with this id; fullSearch also looks inside the items of lists.
  /// </summary>
  internal static AcRibbonItem* Find(List<IntPtr> items, string id, bool fullSearch)
  {
    foreach (IntPtr obj in items)
    {
      ItemState state = Item(obj.ToPointer());
      if (state.Id == id)
        return (AcRibbonItem*)obj.ToPointer();
      AcRibbonItem* found = fullSearch ? Find(state.Items, id, true) : null;
      if (found != null)
        return found;
    }
    return null;
  }

  internal static AcRibbonItem* FindInPanel(void* panel, string id, bool fullSearch)
  {
    IntPtr source = Panel(panel).Source;
    return source == IntPtr.Zero ? null : Find(Source(source.ToPointer()).Items, id, fullSearch);
  }
}

internal static unsafe partial class NativeMethods
{
  internal static AcRibbonItem* acRibbonItemCreate(AcRibbonUtils.RibbonItemType type) => (AcRibbonItem*)RibbonHost.Make(new RibbonHost.ItemState { Type = type });
  internal static void acRibbonItemDelete(AcRibbonItem* item) => NativeHeap.Free(item);
  internal static AcRibbonUtils.RibbonItemType acRibbonItemGetType(AcRibbonItem* item) => RibbonHost.Item(item).Type;
  internal static char* acRibbonItemGetText(AcRibbonItem* item) => NativeHeap.Chars(item, RibbonHost.Item(item).Text);
  internal static void acRibbonItemSetText(AcRibbonItem* item, string text) => RibbonHost.Item(item).Text = text;
  internal static char* acRibbonItemGetId(AcRibbonItem* item) => NativeHeap.Chars(item, RibbonHost.Item(item).Id);
  internal static void acRibbonItemSetId(AcRibbonItem* item, string id) => RibbonHost.Item(item).Id = id;
  internal static char* acRibbonItemGetToolTip(AcRibbonItem* item) => NativeHeap.Chars(item, RibbonHost.Item(item).ToolTip);
  internal static void acRibbonItemSetToolTip(AcRibbonItem* item, string toolTip) => RibbonHost.Item(item).ToolTip = toolTip;
  internal static bool acRibbonItemGetIsVisible(AcRibbonItem* item) => RibbonHost.Item(item).IsVisible;
  internal static void acRibbonItemSetIsVisible(AcRibbonItem* item, bool value) => RibbonHost.Item(item).IsVisible = value;
  internal static bool acRibbonItemGetIsEnabled(AcRibbonItem* item) => RibbonHost.Item(item).IsEnabled;
  internal static void acRibbonItemSetIsEnabled(AcRibbonItem* item, bool value) => RibbonHost.Item(item).IsEnabled = value;
  internal static double acRibbonItemGetWidth(AcRibbonItem* item) => RibbonHost.Item(item).Width;
  internal static void acRibbonItemSetWidth(AcRibbonItem* item, double value) => RibbonHost.Item(item).Width = value;
  internal static AcRibbonUtils.RibbonButtonStyle acRibbonItemGetButtonStyle(AcRibbonItem* item) => RibbonHost.Item(item).Style;
  internal static void acRibbonItemSetButtonStyle(AcRibbonItem* item, AcRibbonUtils.RibbonButtonStyle style) => RibbonHost.Item(item).Style = style;
  internal static char* acRibbonButtonGetMacroId(AcRibbonButton* button) => NativeHeap.Chars(button, RibbonHost.Item(button).MacroId);
  internal static void acRibbonButtonSetMacroId(AcRibbonButton* button, string macroId) => RibbonHost.Item(button).MacroId = macroId;

  /// <summary>
  /// The host calls the handler as (item, null) when the user clicks the item.
  /// </summary>
  internal static void acRibbonCommandItemSetCommandHandler(AcRibbonCommandItem* item, IntPtr handler) => RibbonHost.Item(item).CommandHandler = handler;

  internal static void acRibbonComboSetPropertyHandlers(AcRibbonCombo* combo, IntPtr boolHandler, IntPtr intHandler)
  {
    RibbonHost.Item(combo).BoolHandler = boolHandler;
    RibbonHost.Item(combo).IntHandler = intHandler;
  }

  internal static AcRibbonTab* Tab_Create() => (AcRibbonTab*)RibbonHost.Make(new RibbonHost.TabState { TitleId = AcRibbonUtils.RibbonProperty.ribbonTitle, NameId = AcRibbonUtils.RibbonProperty.ribbonName });
  internal static void Tab_Delete(AcRibbonTab* tab) => NativeHeap.Free(tab);
  internal static void Tab_SetPropertyHandler(AcRibbonTab* tab, IntPtr handler) => RibbonHost.Tab(tab).Handler = handler;
  internal static char* Tab_GetId(AcRibbonTab* tab) => NativeHeap.Chars(tab, RibbonHost.Tab(tab).Id);
  internal static void Tab_SetId(AcRibbonTab* tab, string id) => RibbonHost.Tab(tab).Id = id;
  internal static char* Tab_GetTitle(AcRibbonTab* tab) => NativeHeap.Chars(tab, RibbonHost.Tab(tab).Title);
  internal static void Tab_SetTitle(AcRibbonTab* tab, string title) => RibbonHost.SetTitle(tab, title);
  internal static char* Tab_GetName(AcRibbonTab* tab) => NativeHeap.Chars(tab, RibbonHost.Tab(tab).Name);
  internal static void Tab_SetName(AcRibbonTab* tab, string name) => RibbonHost.SetName(tab, name);
  internal static bool Tab_GetIsEnabled(AcRibbonTab* tab) => RibbonHost.Tab(tab).IsEnabled;
  internal static void Tab_SetIsEnabled(AcRibbonTab* tab, bool value) => RibbonHost.Tab(tab).IsEnabled = value;
  internal static bool Tab_GetIsVisible(AcRibbonTab* tab) => RibbonHost.Tab(tab).IsVisible;
  internal static void Tab_SetIsVisible(AcRibbonTab* tab, bool value) => RibbonHost.Tab(tab).IsVisible = value;
  internal static AcRibbonUtils.RibbonProperty GetRibbonProperty(AcRibbonUtils.RibbonPropertyHandle* handle) => RibbonHost.Property(handle).Id;

  internal static void TAcRibbonTabAddPanel(AcRibbonTab* tab, AcRibbonPanel* panel)
  {
    RibbonHost.Tab(tab).Panels.Add(new IntPtr(panel));
    RibbonHost.Panel(panel).Tab = new IntPtr(tab);
  }

  internal static void TAcRibbonTabRemovePanel(AcRibbonTab* tab, AcRibbonPanel* panel)
  {
    RibbonHost.Tab(tab).Panels.Remove(new IntPtr(panel));
    RibbonHost.Panel(panel).Tab = IntPtr.Zero;
  }

  internal static AcRibbonItem* Tab_FindItem(AcRibbonTab* tab, string id, bool fullSearch)
  {
    foreach (IntPtr panel in RibbonHost.Tab(tab).Panels)
    {
      AcRibbonItem* found = RibbonHost.FindInPanel(panel.ToPointer(), id, fullSearch);
      if (found != null)
        return found;
    }
    return null;
  }
}

internal static unsafe class BaseImpl
{
  internal static AcRibbonPanelSource* ribsour_Create() => (AcRibbonPanelSource*)RibbonHost.Make(new RibbonHost.SourceState { TitleId = AcRibbonUtils.RibbonProperty.eId_title, NameId = AcRibbonUtils.RibbonProperty.eId_name });
  internal static void ribsour_Delete(AcRibbonPanelSource* source) => NativeHeap.Free(source);
  internal static void ribsour_SetPropertyHandler(AcRibbonPanelSource* source, IntPtr handler) => RibbonHost.Source(source).Handler = handler;
  internal static char* ribsour_GetId(AcRibbonPanelSource* source) => NativeHeap.Chars(source, RibbonHost.Source(source).Id);
  internal static void ribsour_SetId(AcRibbonPanelSource* source, string id) => RibbonHost.Source(source).Id = id;
  internal static char* ribsour_GetTitle(AcRibbonPanelSource* source) => NativeHeap.Chars(source, RibbonHost.Source(source).Title);
  internal static void ribsour_SetTitle(AcRibbonPanelSource* source, string title) => RibbonHost.SetTitle(source, title);
  internal static char* ribsour_GetName(AcRibbonPanelSource* source) => NativeHeap.Chars(source, RibbonHost.Source(source).Name);
  internal static void ribsour_SetName(AcRibbonPanelSource* source, string name) => RibbonHost.SetName(source, name);
  internal static void ribsour_AddItem(AcRibbonPanelSource* source, AcRibbonItem* item) => RibbonHost.Source(source).Items.Add(new IntPtr(item));
  internal static void ribsour_RemoveItem(AcRibbonPanelSource* source, AcRibbonItem* item) => RibbonHost.Source(source).Items.Remove(new IntPtr(item));
  internal static AcRibbonUtils.RibbonProperty ribpansourProp_getId(AcRibbonUtils.RibbonPropertyHandle* handle) => RibbonHost.Property(handle).Id;

  internal static void ribliLs_AddItem(AcRibbonList* list, AcRibbonItem* item) => RibbonHost.Item(list).Items.Add(new IntPtr(item));
  internal static void ribliLs_RemoveItem(AcRibbonList* list, AcRibbonItem* item) => RibbonHost.Item(list).Items.Remove(new IntPtr(item));
  internal static AcRibbonItem* ribliLs_GetCurrent(AcRibbonList* list) => (AcRibbonItem*)RibbonHost.Item(list).Current.ToPointer();
  internal static void ribliLs_SetCurrent(AcRibbonList* list, AcRibbonItem* item) => RibbonHost.SetCurrent(list, item);
  internal static void ribliLsBut_AddItem(AcRibbonListButton* list, AcRibbonItem* item) => RibbonHost.Item(list).Items.Add(new IntPtr(item));
  internal static void ribliLsBut_RemoveItem(AcRibbonListButton* list, AcRibbonItem* item) => RibbonHost.Item(list).Items.Remove(new IntPtr(item));
  internal static AcRibbonItem* ribliLsBut_GetCurrent(AcRibbonListButton* list) => (AcRibbonItem*)RibbonHost.Item(list).Current.ToPointer();
  internal static void ribliLsBut_SetCurrent(AcRibbonListButton* list, AcRibbonItem* item) => RibbonHost.SetCurrent(list, item);
  internal static AcRibbonUtils.RibbonProperty ribcomboProp_getId(AcRibbonUtils.RibbonBoolPropertyHandle* handle) => RibbonHost.Property(handle).Id;
  internal static AcRibbonUtils.RibbonProperty ribcomboProp_getId(AcRibbonUtils.RibbonIntPropertyHandle* handle) => RibbonHost.Property(handle).Id;
  internal static bool ribcomboProp_getValue(AcRibbonUtils.RibbonBoolPropertyHandle* handle) => RibbonHost.Property(handle).Value;

  internal static AcRibbonPanel* ribpan_Create() => (AcRibbonPanel*)RibbonHost.Make(new RibbonHost.PanelState());
  internal static void ribpan_Delete(AcRibbonPanel* panel) => NativeHeap.Free(panel);
  internal static AcRibbonPanelSource* ribpan_Getsource(AcRibbonPanel* panel) => (AcRibbonPanelSource*)RibbonHost.Panel(panel).Source.ToPointer();
  internal static AcRibbonTab* ribpan_Gettab(AcRibbonPanel* panel) => (AcRibbonTab*)RibbonHost.Panel(panel).Tab.ToPointer();
  internal static bool ribpan_isEnabled(AcRibbonPanel* panel) => RibbonHost.Panel(panel).IsEnabled;
  internal static void ribpan_setEnabled(AcRibbonPanel* panel, bool value) => RibbonHost.Panel(panel).IsEnabled = value;
  internal static bool ribpan_isVisible(AcRibbonPanel* panel) => RibbonHost.Panel(panel).IsVisible;
  internal static void ribpan_setVisible(AcRibbonPanel* panel, bool value) => RibbonHost.Panel(panel).IsVisible = value;
  internal static AcRibbonItem* ribpan_FindItem(AcRibbonPanel* panel, string id, bool fullSearch) => RibbonHost.FindInPanel(panel, id, fullSearch);

  /// <summary>
  /// True when the panel now shows another source.
  /// </summary>
  internal static bool ribpan_Setsource(AcRibbonPanel* panel, AcRibbonPanelSource* source)
  {
    RibbonHost.PanelState state = RibbonHost.Panel(panel);
    bool changed = state.Source != new IntPtr(source);
    state.Source = new IntPtr(source);
    return changed;
  }
}

/// <summary>
/// What a user does in the ribbon; each takes the native object of a wrapper (UnmanagedObject).
/// </summary>
internal static unsafe class RibbonUser
{
  internal static void Click(IntPtr item)
  {
    IntPtr handler = RibbonHost.Item(item.ToPointer()).CommandHandler;
    if (handler != IntPtr.Zero)
      ((delegate* unmanaged[Stdcall]<AcRibbonItem*, void*, void>)handler)((AcRibbonItem*)item.ToPointer(), null);
  }

  internal static void OpenDropDown(IntPtr combo, bool open)
  {
    RibbonHost.Report(combo.ToPointer(), RibbonHost.Item(combo.ToPointer()).BoolHandler, AcRibbonUtils.RibbonProperty.combo_iDropDownOpen, open);
  }

  internal static void ChooseCurrent(IntPtr list, int index)
  {
    RibbonHost.SetCurrent(list.ToPointer(), (AcRibbonItem*)RibbonHost.Item(list.ToPointer()).Items[index].ToPointer());
  }

  internal static void ChangeTitle(IntPtr obj, string title)
  {
    RibbonHost.SetTitle(obj.ToPointer(), title);
  }

  internal static void ChangeName(IntPtr obj, string name)
  {
    RibbonHost.SetName(obj.ToPointer(), name);
  }
}
