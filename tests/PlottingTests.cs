/*
 * Tests the plotting wrappers. It checks media bounds equality and formatting, and the plot info
 * and page info objects that mirror native state. It also checks the reactor manager's events
 * during driven plots, and the sheet-set data with its entry collection. PlotHost plays the host's
 * part: it writes values into native objects and runs plot sequences. NativeHeap exposes native
 * state, so a test can see whether that state was released or registered. The reactor tests detach
 * every handler they add, because the registration test counts the native reactors held by the
 * single manager pointer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Seltevel.PlottingServices;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Xunit;

namespace Seltevel.Tests
{
  public unsafe class PlottingTests
  {
    [Fact]
    public void MediaBoundsAreEqualWithinTheGlobalToleranceAndPrintEachPoint()
    {
      var a = new MediaBounds(new Point2d(210, 297), new Point2d(5, 5), new Point2d(205, 292.5));
      // Differs from a by 1e-12 in the media height, well inside the tolerance, so both the
      // operator and Equals must report equality.
      var b = new MediaBounds(new Point2d(210, 297 + 1e-12), new Point2d(5, 5), new Point2d(205, 292.5));
      // Differs from a by 0.001 in the last y coordinate, outside the tolerance, so != is true and
      // Equals is false.
      var c = new MediaBounds(new Point2d(210, 297), new Point2d(5, 5), new Point2d(205, 292.501));
      Assert.True(a == b);
      Assert.True(a.Equals(b));
      Assert.True(a != c);
      Assert.False(a.Equals(c));
      // Comparing an instance with null through the operator must not throw and gives false, while
      // a null left operand equals null.
      Assert.False(a == null);
      Assert.True((MediaBounds)null == null);
      // With the invariant culture the three points print as nested pairs with no spaces, and
      // 292.5 keeps its fraction.
      Assert.Equal("((210,297),(5,5),(205,292.5))", a.ToString(CultureInfo.InvariantCulture));
    }

    [Fact]
    public void PlotInfoPageInfoAndConfigKeepWhatIsSetAndReleaseOnDispose()
    {
      var info = new PlotInfo();
      // The native pointer is kept so that, after Dispose, the heap lookup can confirm the state
      // behind it was freed.
      IntPtr native = new IntPtr(info.GetImpObj());
      // A fresh info is not validated, and ValidatedSettings stays null until the host validates
      // it.
      Assert.False(info.IsValidated);
      Assert.Null(info.ValidatedSettings);
      var settings = new PlotSettings();
      info.OverrideSettings = settings;
      // The getter may hand back a different wrapper, so sameness is checked through the unmanaged
      // pointer it wraps.
      Assert.Equal(settings.UnmanagedObject, info.OverrideSettings.UnmanagedObject);

      // Host validation with merge status 3 must set IsValidated, MergeStatus, the validated
      // settings and a config that has a native object.
      PlotHost.Validate(native, 3);
      Assert.True(info.IsValidated);
      Assert.Equal(3, info.MergeStatus);
      Assert.NotNull(info.ValidatedSettings);
      PlotConfig config = info.ValidatedConfig;
      Assert.True(config.GetImpObj() != null);
      // Reading DeviceOverride back gives a wrapper of the same native config. Disposing that
      // wrapper nulls only its own pointer, so a fresh read still reaches the config.
      info.DeviceOverride = config;
      PlotConfig deviceOverride = info.DeviceOverride;
      Assert.True(deviceOverride.GetImpObj() == config.GetImpObj());
      deviceOverride.Dispose();
      Assert.True(deviceOverride.GetImpObj() == null);
      Assert.True(info.DeviceOverride.GetImpObj() == config.GetImpObj());

      // The first Dispose removes the native state from the heap, and the second checks that
      // repeated disposal does not throw.
      info.Dispose();
      Assert.Null(NativeHeap.Find<PlotInfoState>(native.ToPointer()));
      info.Dispose();
      settings.Dispose();

      var page = new PlotPageInfo();
      // The host draws one page with five counts, and each property must return the value from its
      // own argument position: 120 entities, 2 gradients and so on.
      PlotHost.DrawPage(new IntPtr(page.GetImpObj()), 120, 2, 1, 3, 4);
      Assert.Equal(new[] { 120, 2, 1, 3, 4 },
        new[] { page.EntityCount, page.GradientCount, page.OleObjectCount, page.RasterCount, page.ShavedViewportType });
      page.Dispose();
      Assert.True(page.GetImpObj() == null);
    }

    [Fact]
    public void EachHandlerGetsItsArgumentsWhenTheHostPlotsOrCancels()
    {
      var manager = new PlotReactorManager();
      var log = new List<string>();
      IntPtr documentInfo = IntPtr.Zero;
      // Holds the host action to run on the first page that is not the last; BeginPage clears it
      // afterwards so later pages proceed normally.
      Action onFirstPage = PlotHost.CancelPage;
      // The trailing True in this entry means both that the sender is the manager and that a
      // progress object was supplied.
      BeginPlotEventHandler beginPlot = (s, e) => log.Add("BeginPlot " + e.BRX_PlotType + " " + (s == manager && e.PlotProgress != null));
      BeginDocumentEventHandler beginDocument = (s, e) =>
      {
        // Saved so that BeginPage can check it receives the same native plot info that
        // BeginDocument got.
        documentInfo = new IntPtr(e.PlotInfo.GetImpObj());
        log.Add("BeginDocument " + e.DocumentName + " " + e.Copies + " " + e.PlotToFile + " " + e.FileName);
      };
      BeginPageEventHandler beginPage = (s, e) =>
      {
        // At BeginPage nothing has been drawn yet, so the page info must report zero entities.
        log.Add("BeginPage " + e.LastPage + " " + (new IntPtr(e.PlotInfo.GetImpObj()) == documentInfo && e.PlotPageInfo.EntityCount == 0));
        if (!e.LastPage && onFirstPage != null)
          onFirstPage();
        onFirstPage = null;
      };
      EndPageEventHandler endPage = (s, e) => log.Add("EndPage " + e.Status);
      EndDocumentEventHandler endDocument = (s, e) => log.Add("EndDocument " + e.Status);
      EndPlotEventHandler endPlot = (s, e) => log.Add("EndPlot " + e.Status);
      PageCancelledEventHandler pageCancelled = (s, e) => log.Add("PageCancelled");
      PlotCancelledEventHandler plotCancelled = (s, e) => log.Add("PlotCancelled");
      manager.BeginPlot += beginPlot;
      manager.BeginDocument += beginDocument;
      manager.BeginPage += beginPage;
      manager.EndPage += endPage;
      manager.EndDocument += endDocument;
      manager.EndPlot += endPlot;
      manager.PageCancelled += pageCancelled;
      manager.PlotCancelled += plotCancelled;

      // Plots two pages to a file with two copies. Cancelling the first page gives PageCancelled
      // and a Cancelled EndPage, but the second page, the document and the plot still end with
      // Continue.
      PlotHost.Plot("Sheet1", 2, true, "out.pdf", 2);
      Assert.Equal(new[] { "BeginPlot Plot True", "BeginDocument Sheet1 2 True out.pdf", "BeginPage False True", "PageCancelled",
        "EndPage Cancelled", "BeginPage True True", "EndPage Continue", "EndDocument Continue", "EndPlot Continue" }, log);

      log.Clear();
      // Cancelling the whole plot on the first of three pages stops the sequence: no further page
      // begins, and page, document and plot all end Cancelled. The null file name shows as empty
      // in the log.
      onFirstPage = PlotHost.CancelPlot;
      PlotHost.Plot("Sheet2", 1, false, null, 3);
      Assert.Equal(new[] { "BeginPlot Plot True", "BeginDocument Sheet2 1 False ", "BeginPage False True", "PlotCancelled",
        "EndPage Cancelled", "EndDocument Cancelled", "EndPlot Cancelled" }, log);

      // Every handler is removed so that the native reactor registered for this manager is dropped
      // before another test counts reactors.
      manager.BeginPlot -= beginPlot;
      manager.BeginDocument -= beginDocument;
      manager.BeginPage -= beginPage;
      manager.EndPage -= endPage;
      manager.EndDocument -= endDocument;
      manager.EndPlot -= endPlot;
      manager.PageCancelled -= pageCancelled;
      manager.PlotCancelled -= plotCancelled;
    }

    [Fact]
    public void TheNativeReactorIsRegisteredWithTheFirstHandlerAndRemovedAfterTheLast()
    {
      // The native reactors held by the plot reactor manager. Counts are compared with the value
      // before this test, because reactors from other managers may already be in the list.
      List<IntPtr> reactors = NativeHeap.State<List<IntPtr>>(Module1.acplPlotReactorMgrPtr());
      int before = reactors.Count;
      var manager = new PlotReactorManager();
      int ends = 0;
      EndPlotEventHandler endPlot = (s, e) => ends++;
      PageCancelledEventHandler pageCancelled = (s, e) => { };
      // Removing a handler that was never added must neither fail nor unregister anything.
      manager.EndPlot -= endPlot;
      // The first subscription registers exactly one native reactor for this manager.
      manager.EndPlot += endPlot;
      Assert.Equal(before + 1, reactors.Count);
      // Later subscriptions, including the same EndPlot delegate a second time, reuse that one
      // reactor.
      manager.PageCancelled += pageCancelled;
      manager.EndPlot += endPlot;
      Assert.Equal(before + 1, reactors.Count);
      PlotHost.Plot("Sheet1", 1, false, null, 1);
      // EndPlot is subscribed twice, so one plot calls it twice.
      Assert.Equal(2, ends);

      // Removing subscriptions one by one keeps the reactor while any remain; only removing the
      // last EndPlot subscription unregisters it.
      manager.EndPlot -= endPlot;
      manager.PageCancelled -= pageCancelled;
      Assert.Equal(before + 1, reactors.Count);
      manager.EndPlot -= endPlot;
      Assert.Equal(before, reactors.Count);
      // With no handler left the plot no longer reaches the counter, which stays at 2.
      PlotHost.Plot("Sheet1", 1, false, null, 1);
      Assert.Equal(2, ends);
    }

    [Fact]
    public void DsdDataKeepsItsPropertiesAndEntriesAndCopiesThem()
    {
      using var data = new DsdData();
      // The string properties of a new DsdData are null until the host loads a sheet set.
      Assert.Null(data.SheetSetName);
      // The host writes seven strings, in the same order in which they are later read back from
      // the copy.
      PlotHost.LoadSheetSet(data.UnmanagedObject, "Set", "C:\\Project", "Category", "Selection", "C:\\Out", "C:\\log.txt", "secret");
      data.PlotStampOn = true;
      data.IsHomogeneous = true;
      data.IsSheetSet = true;
      data.NoOfCopies = 3;
      data.MinorVersion = 1;
      data.MajorVersion = 2;
      data.SheetType = SheetType.MultiDwf;

      using var entry = new DsdEntry();
      Assert.Null(entry.DwgName);
      PlotHost.LoadSheet(entry.UnmanagedObject, "A.dwg", "Layout1", "Plan", "Nps", "Source.dwg", "C:\\A.dwg");
      // The copy carries all six strings. It is disposed on its own, and the original entry is
      // still added to the collection afterwards.
      using (DsdEntry copy = entry.Copy())
        Assert.Equal(new[] { "A.dwg", "Layout1", "Plan", "Nps", "Source.dwg", "C:\\A.dwg" },
          new[] { copy.DwgName, copy.Layout, copy.Title, copy.Nps, copy.NpsSourceDwg, copy.OriginalSheetPath });
      // Changes to the returned collection are written back through SetDsdEntryCollection before
      // the collection is disposed.
      using (DsdEntryCollection entries = data.GetDsdEntryCollection())
      {
        entries.Add(entry);
        data.SetDsdEntryCollection(entries);
      }

      using DsdData copied = data.Copy();
      // Changing the copy count and emptying the entries of data afterwards shows that the copy
      // holds its own values and entries.
      data.NoOfCopies = 9;
      using (DsdEntryCollection entries = data.GetDsdEntryCollection())
      {
        entries.Clear();
        data.SetDsdEntryCollection(entries);
      }
      Assert.Equal(new[] { "Set", "C:\\Project", "Category", "Selection", "C:\\Out", "C:\\log.txt", "secret" },
        new[] { copied.SheetSetName, copied.ProjectPath, copied.CategoryName, copied.SelectionSetName, copied.DestinationName, copied.LogFilePath, copied.Password });
      Assert.True(copied.PlotStampOn && copied.IsHomogeneous && copied.IsSheetSet);
      Assert.Equal(new[] { 3, 1, 2 }, new[] { copied.NoOfCopies, copied.MinorVersion, copied.MajorVersion });
      Assert.Equal(SheetType.MultiDwf, copied.SheetType);
      using (DsdEntryCollection entries = copied.GetDsdEntryCollection())
        Assert.Equal("Layout1", Assert.Single(entries.Cast<DsdEntry>()).Layout);
      using (DsdEntryCollection entries = data.GetDsdEntryCollection())
        Assert.Empty(entries);
    }

    [Fact]
    public void DsdEntryCollectionEditsWithinItsRange()
    {
      using var data = new DsdData();
      using DsdEntryCollection entries = data.GetDsdEntryCollection();
      using var entry = new DsdEntry();
      // Reloads the same entry object with a new drawing name. The collection ends up with
      // distinct names, which shows it keeps each entry as it was when added.
      DsdEntry Sheet(string name)
      {
        PlotHost.LoadSheet(entry.UnmanagedObject, name, null, null, null, null, null);
        return entry;
      }
      // Add returns the new index. B goes to 0, A is inserted before it, D is added at 2 to give A
      // B D, and C is inserted at 2 to give A B C D. Index 3 is then replaced by E, and removing
      // index 1 leaves A C E.
      Assert.Equal(0, entries.Add(Sheet("B")));
      entries.Insert(0, Sheet("A"));
      Assert.Equal(2, entries.Add(Sheet("D")));
      entries.Insert(2, Sheet("C"));
      entries[3] = Sheet("E");
      entries.RemoveAt(1);
      Assert.Equal("C", entries[1].DwgName);
      Assert.Equal(new[] { "A", "C", "E" }, entries.Cast<DsdEntry>().Select(e => e.DwgName));
      var array = new DsdEntry[4];
      // Copying three entries from slot 1 of a four-slot array fills slots 1 to 3 and leaves slot
      // 0 null.
      entries.CopyTo(array, 1);
      Assert.Equal(new[] { null, "A", "C", "E" }, array.Select(e => e?.DwgName));

      // With three entries, Insert accepts 0 to 3, while RemoveAt and the indexer accept only 0 to
      // 2.
      Assert.Throws<ArgumentOutOfRangeException>(() => entries.Insert(-1, entry));
      Assert.Throws<ArgumentOutOfRangeException>(() => entries.Insert(4, entry));
      Assert.Throws<ArgumentOutOfRangeException>(() => entries.RemoveAt(3));
      Assert.Throws<ArgumentOutOfRangeException>(() => entries.RemoveAt(-1));
      Assert.Throws<ArgumentOutOfRangeException>(() => entries[3]);
      Assert.Throws<ArgumentOutOfRangeException>(() => entries[3] = entry);
      Assert.Throws<ArgumentOutOfRangeException>(() => entries[-1] = entry);
      // CopyTo rejects a null array, a start index at the array length, too little room (three
      // entries from slot 1 of three slots) and, through ICollection, a multidimensional array.
      Assert.Throws<ArgumentNullException>(() => entries.CopyTo(null, 0));
      Assert.Throws<ArgumentOutOfRangeException>(() => entries.CopyTo(new DsdEntry[3], 3));
      Assert.Throws<ArgumentException>(() => entries.CopyTo(new DsdEntry[3], 1));
      Assert.Throws<ArgumentException>(() => ((ICollection)entries).CopyTo(new DsdEntry[3, 3], 0));
      // Current throws both before the first MoveNext and after MoveNext has returned false, and
      // enumerating leaves the count unchanged.
      IEnumerator enumerator = entries.GetEnumerator();
      Assert.Throws<InvalidOperationException>(() => enumerator.Current);
      while (enumerator.MoveNext())
      {
      }
      Assert.Throws<InvalidOperationException>(() => enumerator.Current);
      Assert.Equal(3, entries.Count);

      entries.Clear();
      Assert.Empty(entries);
      // Clearing an already empty collection must not throw.
      entries.Clear();
    }
  }
}
