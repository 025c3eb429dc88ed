// Stand-in for the CAD program's native plotting and publishing side: plot info, page info, config,
// settings and progress objects, the plot reactor manager and the notifications it sends each
// reactor, DSD data, entries and the entry array. PlotHost holds what the host itself does: validate
// a plot info, draw a page, run a plot, cancel a page or the plot, load a sheet set's strings.
using System;
using System.Collections.Generic;

internal struct AcPlPlotInfo
{
}

internal struct AcPlPlotPageInfo
{
}

internal struct AcPlPlotConfig
{
}

internal struct AcPlPlotProgress
{
}

internal struct AcPlPlotEngine
{
}

internal struct AcPlPlotReactorManager
{
}

internal struct AcDbPlotSettings
{
}

internal struct OdRxObject
{
}

internal struct AcPlDSDEntries
{
}

internal struct AcPlPlotReactor
{
  internal enum PlotType
  {
    Plot = 0
  }
  internal enum PlotCancelStatus
  {
    Continue = 0,
    Cancelled = 1
  }
  internal enum SheetCancelStatus
  {
    Continue = 0,
    Cancelled = 1
  }
}

internal struct AcPlDSDEntry
{
  internal enum SheetType
  {
    SingleDwf = 0,
    MultiDwf = 1
  }
}

/// <summary>
/// What the host calls on a plot reactor it notifies; the state of a reactor's block derives from it.
/// </summary>
internal abstract unsafe class AcPlPlotReactorCalls
{
  internal abstract void BeginPlot(AcPlPlotProgress* progress, AcPlPlotReactor.PlotType type);
  internal abstract void BeginDocument(AcPlPlotInfo* info, char* document, int copies, bool plotToFile, char* fileName);
  internal abstract void BeginPage(AcPlPlotPageInfo* page, AcPlPlotInfo* info, bool lastPage);
  internal abstract void EndPage(AcPlPlotReactor.SheetCancelStatus status);
  internal abstract void EndDocument(AcPlPlotReactor.PlotCancelStatus status);
  internal abstract void EndPlot(AcPlPlotReactor.PlotCancelStatus status);
  internal abstract void PageCancelled();
  internal abstract void PlotCancelled();
}

internal sealed unsafe class PlotInfoState
{
  internal AcPlPlotConfig* DeviceOverride, ValidatedConfig;
  internal AcDbPlotSettings* OverrideSettings, ValidatedSettings;
  internal bool Validated;
  internal uint MergeStatus;
}

internal sealed class PlotPageInfoState
{
  internal int Entities, Gradients, OleObjects, Rasters, ShavedViewportType;
}

internal sealed class DsdEntryState
{
  internal string DwgName, Layout, Title, Nps, NpsSourceDwg, OriginalSheetPath;

  internal DsdEntryState Clone()
  {
    return (DsdEntryState)MemberwiseClone();
  }
}

internal sealed class DsdDataState
{
  internal string LogFilePath, CategoryName, SelectionSetName, SheetSetName, Password, DestinationName, ProjectPath;
  internal bool PlotStampOn, IsHomogeneous, IsSheetSet;
  internal uint NoOfCopies, MinorVersion, MajorVersion;
  internal AcPlDSDEntry.SheetType SheetType;
  internal List<DsdEntryState> Entries = new List<DsdEntryState>();

  internal DsdDataState Clone()
  {
    DsdDataState copy = (DsdDataState)MemberwiseClone();
    copy.Entries = Entries.ConvertAll(e => e.Clone());
    return copy;
  }
}

internal static unsafe partial class Module1
{
  internal static void* sni(ulong size) { return NativeHeap.Alloc(size); }
  internal static void rjc(void* block) { NativeHeap.Free(block); }
  internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> dtor, void* obj) { dtor(obj); }
  internal static OdRxObject* rhh(OdRxObject* obj, bool flag) { return obj; }
  internal static AcDbPlotSettings* NewPlotSettings() { return (AcDbPlotSettings*)NativeHeap.Alloc(8); }

  internal static AcPlPlotInfo* snh(AcPlPlotInfo* info)
  {
    NativeHeap.SetState(info, new PlotInfoState());
    return info;
  }
  /// <summary>
  /// Destroys the plot info with the validated settings and config it made, and frees it.
  /// </summary>
  internal static void PlotInfo_delete(AcPlPlotInfo* info)
  {
    NativeHeap.Free(Info(info).ValidatedSettings);
    NativeHeap.Free(Info(info).ValidatedConfig);
    rjc(info);
  }
  internal static AcPlPlotConfig* sqn(AcPlPlotInfo* info) { return Info(info).DeviceOverride; }
  internal static void sqm(AcPlPlotInfo* info, AcPlPlotConfig* config) { Info(info).DeviceOverride = config; }
  internal static bool sql(AcPlPlotInfo* info) { return Info(info).Validated; }
  internal static uint sqh(AcPlPlotInfo* info) { return Info(info).MergeStatus; }
  internal static AcDbPlotSettings* sqg(AcPlPlotInfo* info) { return Info(info).OverrideSettings; }
  internal static void sqf(AcPlPlotInfo* info, AcDbPlotSettings* settings) { Info(info).OverrideSettings = settings; }
  internal static AcDbPlotSettings* sqe(AcPlPlotInfo* info) { return Info(info).ValidatedSettings; }
  internal static AcPlPlotConfig* sqd(AcPlPlotInfo* info) { return Info(info).ValidatedConfig; }

  internal static AcPlPlotPageInfo* sng(AcPlPlotPageInfo* page)
  {
    NativeHeap.SetState(page, new PlotPageInfoState());
    return page;
  }
  internal static void PlotPageInfo_delete(AcPlPlotPageInfo* page) { rjc(page); }
  internal static int srd(AcPlPlotPageInfo* page) { return Page(page).Entities; }
  internal static int srb(AcPlPlotPageInfo* page) { return Page(page).Gradients; }
  internal static int sra(AcPlPlotPageInfo* page) { return Page(page).OleObjects; }
  internal static int sqz(AcPlPlotPageInfo* page) { return Page(page).Rasters; }
  internal static int sqy(AcPlPlotPageInfo* page) { return Page(page).ShavedViewportType; }

  /// <summary>
  /// The host's one reactor manager; its state lists the added reactors in the order added.
  /// </summary>
  internal static AcPlPlotReactorManager* acplPlotReactorMgrPtr()
  {
    if (s_reactorMgr == null)
      s_reactorMgr = (AcPlPlotReactorManager*)NativeHeap.Alloc(8);
    return s_reactorMgr;
  }
  internal static void srf(AcPlPlotReactorManager* mgr, AcPlPlotReactor* reactor)
  {
    NativeHeap.State<List<IntPtr>>(mgr).Add(new IntPtr(reactor));
  }
  internal static void ReactorMgr_remove(AcPlPlotReactorManager* mgr, AcPlPlotReactor* reactor)
  {
    NativeHeap.State<List<IntPtr>>(mgr).Remove(new IntPtr(reactor));
  }

  internal static AcPlDSDData* DSDData_ctor(AcPlDSDData* data)
  {
    NativeHeap.SetState(data, new DsdDataState());
    return data;
  }
  internal static void spa(AcPlDSDData* to, AcPlDSDData* from) { NativeHeap.SetState(to, Data(from).Clone()); }
  internal static void soz(AcPlDSDData* to, AcPlDSDData* from) { NativeHeap.SetState(to, Data(from).Clone()); }
  internal static void sri(AcPlDSDData* data) { NativeHeap.Destroy(data); }
  internal static void soy(AcPlDSDData* data, AcPlDSDEntries* entries)
  {
    spu(entries, 0, sps(entries) - 1);
    foreach (DsdEntryState entry in Data(data).Entries)
    {
      AcPlDSDEntry* slot = DSDEntry_new();
      NativeHeap.SetState(slot, entry.Clone());
      Slots(entries).Add(new IntPtr(slot));
    }
  }
  internal static void sox(AcPlDSDData* data, AcPlDSDEntries* entries)
  {
    Data(data).Entries = Slots(entries).ConvertAll(slot => Entry((AcPlDSDEntry*)slot.ToPointer()).Clone());
  }
  internal static char* sot(AcPlDSDData* data) { return NativeHeap.Chars(data, Data(data).LogFilePath); }
  internal static char* sor(AcPlDSDData* data) { return NativeHeap.Chars(data, Data(data).CategoryName); }
  internal static char* sop(AcPlDSDData* data) { return NativeHeap.Chars(data, Data(data).SelectionSetName); }
  internal static char* son(AcPlDSDData* data) { return NativeHeap.Chars(data, Data(data).SheetSetName); }
  internal static char* sol(AcPlDSDData* data) { return NativeHeap.Chars(data, Data(data).Password); }
  internal static char* soj(AcPlDSDData* data) { return NativeHeap.Chars(data, Data(data).DestinationName); }
  internal static char* soh(AcPlDSDData* data) { return NativeHeap.Chars(data, Data(data).ProjectPath); }
  internal static bool sof(AcPlDSDData* data) { return Data(data).PlotStampOn; }
  internal static void soe(AcPlDSDData* data, bool value) { Data(data).PlotStampOn = value; }
  internal static bool sod(AcPlDSDData* data) { return Data(data).IsHomogeneous; }
  internal static void soc(AcPlDSDData* data, bool value) { Data(data).IsHomogeneous = value; }
  internal static bool sob(AcPlDSDData* data) { return Data(data).IsSheetSet; }
  internal static void soa(AcPlDSDData* data, bool value) { Data(data).IsSheetSet = value; }
  internal static uint snz(AcPlDSDData* data) { return Data(data).NoOfCopies; }
  internal static void sny(AcPlDSDData* data, uint value) { Data(data).NoOfCopies = value; }
  internal static uint snx(AcPlDSDData* data) { return Data(data).MinorVersion; }
  internal static void snw(AcPlDSDData* data, uint value) { Data(data).MinorVersion = value; }
  internal static uint snv(AcPlDSDData* data) { return Data(data).MajorVersion; }
  internal static void snu(AcPlDSDData* data, uint value) { Data(data).MajorVersion = value; }
  internal static AcPlDSDEntry.SheetType sns(AcPlDSDData* data) { return Data(data).SheetType; }
  internal static void snr(AcPlDSDData* data, AcPlDSDEntry.SheetType value) { Data(data).SheetType = value; }

  internal static AcPlDSDEntry* DSDEntry_new()
  {
    AcPlDSDEntry* entry = (AcPlDSDEntry*)NativeHeap.Alloc(8);
    NativeHeap.SetState(entry, new DsdEntryState());
    return entry;
  }
  internal static void DSDEntry_delete(AcPlDSDEntry* entry) { NativeHeap.Free(entry); }
  internal static void spm(AcPlDSDEntry* to, AcPlDSDEntry* from) { NativeHeap.SetState(to, Entry(from).Clone()); }
  internal static char* spl(AcPlDSDEntry* entry) { return NativeHeap.Chars(entry, Entry(entry).OriginalSheetPath); }
  internal static char* spk(AcPlDSDEntry* entry) { return NativeHeap.Chars(entry, Entry(entry).NpsSourceDwg); }
  internal static char* spi(AcPlDSDEntry* entry) { return NativeHeap.Chars(entry, Entry(entry).Nps); }
  internal static char* spg(AcPlDSDEntry* entry) { return NativeHeap.Chars(entry, Entry(entry).Title); }
  internal static char* spe(AcPlDSDEntry* entry) { return NativeHeap.Chars(entry, Entry(entry).Layout); }
  internal static char* spc(AcPlDSDEntry* entry) { return NativeHeap.Chars(entry, Entry(entry).DwgName); }

  /// <summary>
  /// The entry array holds its entries in blocks of their own; it inserts and stores copies.
  /// </summary>
  internal static AcPlDSDEntries* snj(AcPlDSDEntries* entries, int length, int growLength)
  {
    NativeHeap.SetState(entries, new List<IntPtr>(length));
    return entries;
  }
  internal static int sps(AcPlDSDEntries* entries) { return Slots(entries).Count; }
  internal static AcPlDSDEntry* spr(AcPlDSDEntries* entries, int index)
  {
    return (AcPlDSDEntry*)Slots(entries)[index].ToPointer();
  }
  internal static void spp(AcPlDSDEntries* entries, int index, AcPlDSDEntry* entry) { spm(spr(entries, index), entry); }
  internal static void spq(AcPlDSDEntries* entries, int index, AcPlDSDEntry* entry)
  {
    AcPlDSDEntry* slot = DSDEntry_new();
    spm(slot, entry);
    Slots(entries).Insert(index, new IntPtr(slot));
  }
  internal static void spt(AcPlDSDEntries* entries, int index) { spu(entries, index, index); }
  internal static void spu(AcPlDSDEntries* entries, int first, int last)
  {
    for (int i = first; i <= last; i++)
      DSDEntry_delete(spr(entries, i));
    Slots(entries).RemoveRange(first, last - first + 1);
  }
  internal static void spo(AcPlDSDEntries* entries)
  {
    spu(entries, 0, sps(entries) - 1);
    NativeHeap.Destroy(entries);
  }

  private static PlotInfoState Info(AcPlPlotInfo* info) { return NativeHeap.State<PlotInfoState>(info); }
  private static PlotPageInfoState Page(AcPlPlotPageInfo* page) { return NativeHeap.State<PlotPageInfoState>(page); }
  private static DsdDataState Data(AcPlDSDData* data) { return NativeHeap.State<DsdDataState>(data); }
  private static DsdEntryState Entry(AcPlDSDEntry* entry) { return NativeHeap.State<DsdEntryState>(entry); }
  private static List<IntPtr> Slots(AcPlDSDEntries* entries) { return NativeHeap.State<List<IntPtr>>(entries); }

  private static AcPlPlotReactorManager* s_reactorMgr;
}

/// <summary>
/// What the host does in a user's session: the tests call these.
/// </summary>
internal static unsafe class PlotHost
{
  /// <summary>
  /// The host's validator: the plot info gets new validated settings and config, and the merge
  /// status found.
  /// </summary>
  internal static void Validate(IntPtr info, uint mergeStatus)
  {
    PlotInfoState state = NativeHeap.State<PlotInfoState>(info.ToPointer());
    NativeHeap.Free(state.ValidatedSettings);
    NativeHeap.Free(state.ValidatedConfig);
    state.ValidatedSettings = Module1.NewPlotSettings();
    state.ValidatedConfig = (AcPlPlotConfig*)NativeHeap.Alloc(8);
    state.Validated = true;
    state.MergeStatus = mergeStatus;
  }

  /// <summary>
  /// The host drew a page: the page info counts what it held.
  /// </summary>
  internal static void DrawPage(IntPtr page, int entities, int gradients, int oleObjects, int rasters, int shavedViewportType)
  {
    PlotPageInfoState state = NativeHeap.State<PlotPageInfoState>(page.ToPointer());
    state.Entities = entities;
    state.Gradients = gradients;
    state.OleObjects = oleObjects;
    state.Rasters = rasters;
    state.ShavedViewportType = shavedViewportType;
  }

  /// <summary>
  /// Runs a plot of one document with its own progress, plot info and page infos, notifying each
  /// added reactor in the order added: begin plot, begin document, begin and end of each page, end
  /// document, end plot. A cancelled page ends cancelled; a cancelled plot ends its page, the
  /// document and the plot cancelled and plots no further page.
  /// </summary>
  internal static void Plot(string document, int copies, bool plotToFile, string fileName, int pages)
  {
    AcPlPlotProgress* progress = (AcPlPlotProgress*)Module1.@new(8);
    AcPlPlotInfo* info = Module1.snh((AcPlPlotInfo*)Module1.sni(16));
    s_pageCancelled = s_plotCancelled = false;
    Notify(r => r.BeginPlot(progress, AcPlPlotReactor.PlotType.Plot));
    Notify(r => r.BeginDocument(info, NativeHeap.Chars(info, document), copies, plotToFile, NativeHeap.Chars(info, fileName)));
    for (int i = 0; i < pages && !s_plotCancelled; i++)
    {
      AcPlPlotPageInfo* page = Module1.sng((AcPlPlotPageInfo*)Module1.sni(16));
      Notify(r => r.BeginPage(page, info, i == pages - 1));
      AcPlPlotReactor.SheetCancelStatus sheet = s_pageCancelled || s_plotCancelled ?
        AcPlPlotReactor.SheetCancelStatus.Cancelled : AcPlPlotReactor.SheetCancelStatus.Continue;
      s_pageCancelled = false;
      Notify(r => r.EndPage(sheet));
      Module1.PlotPageInfo_delete(page);
    }
    AcPlPlotReactor.PlotCancelStatus status = s_plotCancelled ?
      AcPlPlotReactor.PlotCancelStatus.Cancelled : AcPlPlotReactor.PlotCancelStatus.Continue;
    Notify(r => r.EndDocument(status));
    Notify(r => r.EndPlot(status));
    Module1.PlotInfo_delete(info);
    Module1.delete(progress, 8);
  }

  internal static void CancelPage()
  {
    s_pageCancelled = true;
    Notify(r => r.PageCancelled());
  }

  internal static void CancelPlot()
  {
    s_plotCancelled = true;
    Notify(r => r.PlotCancelled());
  }

  /// <summary>
  /// A loaded sheet set fills the strings of DSD data.
  /// </summary>
  internal static void LoadSheetSet(IntPtr data, string sheetSetName, string projectPath, string categoryName,
    string selectionSetName, string destinationName, string logFilePath, string password)
  {
    DsdDataState state = NativeHeap.State<DsdDataState>(data.ToPointer());
    state.SheetSetName = sheetSetName;
    state.ProjectPath = projectPath;
    state.CategoryName = categoryName;
    state.SelectionSetName = selectionSetName;
    state.DestinationName = destinationName;
    state.LogFilePath = logFilePath;
    state.Password = password;
  }

  /// <summary>
  /// A loaded sheet fills the strings of a DSD entry.
  /// </summary>
  internal static void LoadSheet(IntPtr entry, string dwgName, string layout, string title, string nps,
    string npsSourceDwg, string originalSheetPath)
  {
    DsdEntryState state = NativeHeap.State<DsdEntryState>(entry.ToPointer());
    state.DwgName = dwgName;
    state.Layout = layout;
    state.Title = title;
    state.Nps = nps;
    state.NpsSourceDwg = npsSourceDwg;
    state.OriginalSheetPath = originalSheetPath;
  }

  private static void Notify(Action<AcPlPlotReactorCalls> call)
  {
    foreach (IntPtr reactor in NativeHeap.State<List<IntPtr>>(Module1.acplPlotReactorMgrPtr()).ToArray())
      call(NativeHeap.Find<AcPlPlotReactorCalls>(reactor.ToPointer()));
  }

  private static bool s_pageCancelled, s_plotCancelled;
}
