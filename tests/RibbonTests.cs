/*
 * Tests the ribbon wrappers over native ribbon items. It covers property storage and change
 * notification, how a button style maps to text and image display, and command execution on click.
 * It also covers combo and list-button items and events, lookup by Id, panel-source cloning,
 * collection reset events and themed image paths. RibbonUser acts as the host's user, clicking,
 * choosing and renaming through native pointers, and RibbonHost reads native state back. Nested
 * helpers expose the themed-URI method, put a command into a button and record command runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Input;
using Seltevel.Private.Windows;
using Seltevel.Windows;
using Xunit;

namespace Seltevel.Tests
{
  public unsafe class RibbonTests
  {
    [Fact]
    public void ButtonKeepsItsPropertiesAndReportsTheirChanges()
    {
      var button = new RibbonButton();
      var changed = new List<string>();
      button.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

      button.Text = "Open";
      button.Id = "ID_OPEN";
      button.ToolTip = "Opens a drawing";
      button.IsVisible = false;
      button.IsEnabled = false;
      button.Width = 40;
      button.MacroId = "^C^C_OPEN";

      // After the setters IsInitialized is true, and every value reads back as set.
      Assert.True(button.IsInitialized);
      Assert.Equal(("Open", "ID_OPEN", "Opens a drawing", false, false, 40.0, "^C^C_OPEN"),
        (button.Text, button.Id, button.ToolTip, button.IsVisible, button.IsEnabled, button.Width, button.MacroId));
      // Only Text, Id, ToolTip, IsVisible and IsEnabled raise PropertyChanged. Width and MacroId
      // are kept without any notification.
      Assert.Equal(new[] { "Text", "Id", "ToolTip", "IsVisible", "IsEnabled" }, changed);
    }

    /// <summary>
    /// Each style fixes both flags: styles with text show text, TextOnly alone hides the image, and
    /// every other style shows it.
    /// </summary>
    [Theory]
    [InlineData(RibbonButtonStyle.LargeWithText, true, true)]
    [InlineData(RibbonButtonStyle.LargeWithHorizontalText, true, true)]
    [InlineData(RibbonButtonStyle.SmallWithText, true, true)]
    [InlineData(RibbonButtonStyle.SmallWithoutText, false, true)]
    [InlineData(RibbonButtonStyle.LargeWithoutText, false, true)]
    [InlineData(RibbonButtonStyle.ImageOnly, false, true)]
    [InlineData(RibbonButtonStyle.TextOnly, true, false)]
    public void ButtonStyleIsKeptAndGivesShowTextAndShowImage(RibbonButtonStyle style, bool showText, bool showImage)
    {
      var button = new RibbonButton();
      button.ButtonStyle = style;
      Assert.Equal((style, showText, showImage), (button.ButtonStyle, button.ShowText, button.ShowImage));
    }

    [Fact]
    public void ShowTextAndShowImageSwitchTheStyleAndReportOnlyRealChanges()
    {
      var button = new RibbonButton();
      button.ButtonStyle = RibbonButtonStyle.LargeWithoutText;
      var changed = new List<string>();
      button.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

      // Turning text on from LargeWithoutText keeps the large size and gives
      // LargeWithHorizontalText.
      button.ShowText = true;
      Assert.Equal(RibbonButtonStyle.LargeWithHorizontalText, button.ButtonStyle);
      // ShowImage is already true here, so this call changes nothing and raises no event; turning
      // the image off next raises one.
      button.ShowImage = true;
      button.ShowImage = false;
      // On TextOnly, turning text off leaves the style TextOnly and raises nothing, as the change
      // list shows.
      button.ShowText = false;
      Assert.Equal(RibbonButtonStyle.TextOnly, button.ButtonStyle);
      // Showing the image again from TextOnly gives SmallWithText and raises the second ShowImage.
      button.ShowImage = true;
      Assert.Equal(RibbonButtonStyle.SmallWithText, button.ButtonStyle);
      Assert.Equal(new[] { "ShowText", "ShowImage", "ShowImage" }, changed);
    }

    [Fact]
    public void ClickRunsTheCommandHandlerWithTheItem()
    {
      // The first command allows execution, while the second keeps CanRun false and so refuses.
      var command = new RecordingCommand { CanRun = true };
      var button = new CommandButton(command);
      var refused = new CommandButton(new RecordingCommand());

      // A click through the native pointer runs the command only when CanExecute allows it,
      // passing the clicked button as the parameter.
      RibbonUser.Click(button.UnmanagedObject);
      RibbonUser.Click(refused.UnmanagedObject);

      Assert.Equal(new object[] { button }, command.Runs);
      Assert.Empty(((RecordingCommand)refused.CommandHandler).Runs);
    }

    [Fact]
    public void ComboMirrorsItsItemsAndRaisesItsEventsFromTheHost()
    {
      // Passing true to getFromRegistry builds a managed combo for the natively created item.
      var combo = (RibbonCombo)RibbonItem.getFromRegistry(NativeMethods.acRibbonItemCreate(AcRibbonUtils.RibbonItemType.Combo), true);
      var first = new RibbonButton();
      var second = new RibbonButton();
      combo.Items.Add(first);
      combo.Items.Add(second);
      // After first is removed, second sits at index 0, which the host then chooses as current.
      combo.Items.Remove(first);
      var events = new List<string>();
      combo.DropDownOpened += (s, e) => events.Add("opened");
      combo.CurrentChanged += (s, e) => events.Add("current");
      combo.DropDownClosed += (s, e) => events.Add("closed");

      // Host actions raise opened, current and closed in the order in which they happen.
      RibbonUser.OpenDropDown(combo.UnmanagedObject, true);
      RibbonUser.ChooseCurrent(combo.UnmanagedObject, 0);
      RibbonUser.OpenDropDown(combo.UnmanagedObject, false);

      Assert.Same(second, combo.Current);
      Assert.Equal(new[] { "opened", "current", "closed" }, events);
      combo.Items.Clear();
      // Clearing the managed items also empties the item list held on the native side.
      Assert.Empty(RibbonHost.Item(combo.UnmanagedObject.ToPointer()).Items);
    }

    [Fact]
    public void ListButtonKeepsItsCurrentAndUnknownNativeItemsGetWrappersOfTheirClass()
    {
      var list = new RibbonListButton();
      var item = new RibbonButton();
      list.Items.Add(item);
      list.Current = item;

      Assert.Same(item, list.Current);
      // For a native item with no wrapper, passing true builds one of the matching class, while
      // false returns null.
      Assert.IsType<RibbonListButton>(RibbonItem.getFromRegistry(NativeMethods.acRibbonItemCreate(AcRibbonUtils.RibbonItemType.ListButton), true));
      Assert.Null(RibbonItem.getFromRegistry(NativeMethods.acRibbonItemCreate(AcRibbonUtils.RibbonItemType.Button), false));
    }

    [Fact]
    public void TabAndPanelSourceKeepTheirNamesAndReportChanges()
    {
      var tab = new RibbonTab();
      var source = new RibbonPanelSource();
      var changed = new List<string>();
      tab.PropertyChanged += (s, e) => changed.Add("tab " + e.PropertyName);
      source.PropertyChanged += (s, e) => changed.Add("source " + e.PropertyName);

      // Host renames and the managed Name and Title setters all raise PropertyChanged. Setting Id
      // raises nothing, nor does setting IsEnabled to true, while setting IsVisible to false does.
      RibbonUser.ChangeTitle(tab.UnmanagedObject, "Home");
      RibbonUser.ChangeName(source.UnmanagedObject, "Draw");
      tab.Name = "HOME";
      source.Title = "Draw tools";
      tab.Id = "ID_HOME";
      source.Id = "ID_DRAW";
      tab.IsEnabled = true;
      tab.IsVisible = false;

      Assert.Equal(("ID_HOME", "Home", "HOME"), (tab.Id, tab.Title, tab.Name));
      Assert.Equal(("ID_DRAW", "Draw tools", "Draw"), (source.Id, source.Title, source.Name));
      Assert.Equal(new[] { "tab Title", "source Name", "tab Name", "source Title", "tab IsVisible" }, changed);
    }

    [Fact]
    public void TabFindsTheItemsOfItsPanelSourcesAndInsideListsOnlyOnFullSearch()
    {
      var tab = new RibbonTab();
      var source = new RibbonPanelSource();
      var open = new RibbonButton { Id = "OPEN" };
      var list = new RibbonListButton { Id = "LIST" };
      var inner = new RibbonButton { Id = "INNER" };
      list.Items.Add(inner);
      source.Items.Add(open);
      source.Items.Add(list);
      // A panel that the host made from its own menu.
      AcRibbonPanel* panel = BaseImpl.ribpan_Create();
      // The tab reaches the source only through this native panel.
      BaseImpl.ribpan_Setsource(panel, source.GetImpObj());
      NativeMethods.TAcRibbonTabAddPanel(tab.GetImpObj(), panel);

      // A plain search covers the source's direct items, and the button inside the list is found
      // only when the second argument is true.
      Assert.Same(open, tab.FindItem("OPEN"));
      Assert.Null(tab.FindItem("INNER"));
      Assert.Same(inner, tab.FindItem("INNER", true));
      // Removing items from the source or from the list shows in the very next search.
      source.Items.Remove(open);
      Assert.Null(tab.FindItem("OPEN"));
      list.Items.Clear();
      Assert.Null(tab.FindItem("INNER", true));
      source.Items.Clear();
      Assert.Null(tab.FindItem("LIST"));
    }

    [Fact]
    public void FindMatchesTheFirstExactIdAndNeverAnEmptyOne()
    {
      var items = new RibbonItemCollection();
      var unnamed = new RibbonButton();
      var first = new RibbonButton { Id = "A" };
      items.Add(unnamed);
      items.Add(new RibbonButton { Id = "a" });
      items.Add(first);
      items.Add(new RibbonButton { Id = "A" });

      // Find matches Ids case-sensitively and returns the first match, skipping the lower-case a
      // and the later duplicate. An empty or null Id never matches the unnamed button.
      Assert.Same(first, items.Find("A"));
      Assert.Null(items.Find("b"));
      Assert.Null(items.Find(""));
      Assert.Null(items.Find(null));
    }

    [Fact]
    public void ClonedPanelSourcesAreNewCopiesWithoutTheirIds()
    {
      var sources = new RibbonPanelSourceCollection();
      foreach (string title in new[] { "Draw", "Modify" })
        sources.Add(new RibbonPanelSource { Id = "ID_" + title, Title = title, Name = title.ToUpperInvariant() });

      // Each clone is a new object with the same Title and Name and an empty Id.
      RibbonPanelSourceCollection copy = sources.Clone();

      Assert.Equal(2, copy.Count);
      for (int i = 0; i < 2; i++)
      {
        Assert.NotSame(sources[i], copy[i]);
        Assert.Equal((sources[i].Title, sources[i].Name, ""), (copy[i].Title, copy[i].Name, copy[i].Id));
      }
    }

    [Fact]
    public void ClearRaisesOneResetCarryingTheClearedItems()
    {
      var items = new RibbonItemCollection();
      var first = new RibbonButton();
      var second = new RibbonButton();
      items.Add(first);
      items.Add(second);
      var raised = new List<NotifyCollectionChangedEventArgs>();
      items.CollectionChanged += (s, e) => raised.Add(e);

      // Clear raises exactly one Reset, and its arguments, cast to the ribbon type, carry the
      // removed items in their order.
      items.Clear();

      Assert.Empty(items);
      NotifyCollectionChangedEventArgs reset = Assert.Single(raised);
      Assert.Equal(NotifyCollectionChangedAction.Reset, reset.Action);
      Assert.Equal(new object[] { first, second }, ((RibbonNotifyCollectionChangedEventArgs)reset).ResetItems);
    }

    [Fact]
    public void ThemedUriPutsTheSuffixBeforeTheExtensionOrAppendsIt()
    {
      // Creates empty files for the lookups to find: themed names with and without an extension,
      // for an image and for a resource module.
      string dir = Directory.CreateTempSubdirectory().FullName;
      foreach (string name in new[] { "open_dark.png", "open_dark", "icons_dark.dll", "icons_dark" })
        File.WriteAllText(Path.Combine(dir, name), "");

      // The theme name is added with an underscore before the extension, or at the end when there
      // is none, and a missing themed file gives null.
      Assert.Equal(Path.Combine(dir, "open_dark.png"), ThemedCache.Themed(Path.Combine(dir, "open.png")).OriginalString);
      Assert.Equal(Path.Combine(dir, "open_dark"), ThemedCache.Themed(Path.Combine(dir, "open")).OriginalString);
      Assert.Null(ThemedCache.Themed(Path.Combine(dir, "save.png")));
      string relative = Path.GetRelativePath(Environment.CurrentDirectory, dir);
      // A relative URI keeps its relative form in the themed result.
      Assert.Equal(Path.Combine(relative, "open_dark.png"), ThemedCache.Themed(Path.Combine(relative, "open.png"), UriKind.Relative).OriginalString);
      // For res URIs the suffix goes on the module part, before the resource path that follows it.
      Assert.Equal("res://" + dir + "/icons_dark.dll/PNG/OPEN", ThemedCache.Themed("res://" + dir + "/icons.dll/PNG/OPEN").OriginalString);
      Assert.Equal("res://" + dir + "/icons_dark/PNG/OPEN", ThemedCache.Themed("res://" + dir + "/icons/PNG/OPEN").OriginalString);
    }

    /// <summary>
    /// Makes the themed-URI lookup callable for a single URI with a preferred size of 16.
    /// </summary>
    private sealed class ThemedCache : ThemedImageCache
    {
      private ThemedCache(Uri uri) : base(neutralUri: uri, preferredSize: 16)
      {
      }

      internal static Uri Themed(string uri, UriKind kind = UriKind.Absolute)
      {
        return new ThemedCache(new Uri(uri, kind)).GetThemedUri("dark");
      }
    }

    /// <summary>
    /// Sets the command handler field directly, so a click runs the test command.
    /// </summary>
    private sealed class CommandButton : RibbonButton
    {
      public CommandButton(ICommand command)
      {
        m_commandHandler = command;
      }
    }

    /// <summary>
    /// Records the parameter of each Execute and answers CanExecute with CanRun. CanExecuteChanged
    /// keeps no handlers.
    /// </summary>
    private sealed class RecordingCommand : ICommand
    {
      internal bool CanRun;
      internal readonly List<object> Runs = new List<object>();
      public event EventHandler CanExecuteChanged { add { } remove { } }
      public bool CanExecute(object parameter) => CanRun;
      public void Execute(object parameter) => Runs.Add(parameter);
    }
  }
}
