/*
 * Wraps native plotting objects in managed classes. PlotInfo and PlotPageInfo hold a raw native
 * pointer and forward each property through a Module1 call, while DsdData, DsdEntry,
 * DsdEntryCollection, PlotProgress and PlotEngine derive from DisposableWrapper and read their
 * pointer from UnmanagedObject. PlotReactorManager keeps one delegate per plot event and counts
 * subscriptions, so a native reactor is built and registered with the reactor manager on the first
 * add; its internal Fire methods raise the events with the EventArgs classes defined here.
 * DsdEntryCollection gives an ICollection view over native entries, with bounds checks and an
 * index-based enumerator. Each string getter turns an empty native string into null.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Seltevel.PlottingServices {
public partial class PlotInfo : System.IDisposable {
	/// <summary>
	/// Set only by the constructors here; every property passes this pointer straight to a Module1
	/// call.
	/// </summary>
	unsafe private AcPlPlotInfo* p_AcPlPlotInfo;
	/// <summary>
	/// Wraps an existing native pointer without allocating anything. Dispose(true) still calls xxs
	/// for a wrapper built this way.
	/// </summary>
	unsafe internal PlotInfo(AcPlPlotInfo* p_PltInf) {
		this.p_AcPlPlotInfo = p_PltInf;
	}
	unsafe public PlotInfo() {
		// The native object is constructed into a 16-byte block from sni. If its constructor
		// throws, success stays false and the block is released through the unwind helper.
		AcPlPlotInfo* newPtr = (AcPlPlotInfo*)Module1.sni(16uL);
		// success is set at the end of each branch, so the finally block can tell a throwing snh
		// from a normal exit. The exception itself is not caught and still reaches the caller.
		bool success = false;
		AcPlPlotInfo* value;
		try {
			if (newPtr != null) {
				value = Module1.snh(newPtr);
				success = true;
			}
			else {
				value = null;
				success = true;
			}
		}
		finally {
			if (!success) {
				Module1.___CxxCallUnwindDelDtor((delegate*<void*, void>)(&Module1.rjc), newPtr);
			}
		}
		this.p_AcPlPlotInfo = value;
	}
	/// <summary>
	/// Lets other types in the assembly reach the native object, in the same way the DeviceOverride
	/// setter reaches PlotConfig's object through its GetImpObj.
	/// </summary>
	unsafe internal AcPlPlotInfo* GetImpObj() {
		return this.p_AcPlPlotInfo;
	}
	/// <summary>
	/// The getter builds a new PlotConfig around the pointer from sqn on every read, so two reads
	/// give two distinct wrapper objects. The setter hands the value's native pointer to sqm; a
	/// null value throws NullReferenceException at GetImpObj, before any native call.
	/// </summary>
	unsafe public PlotConfig DeviceOverride {
		get {
			return new PlotConfig(Module1.sqn(this.p_AcPlPlotInfo));
		}
		set {
			AcPlPlotInfo* plotInfo = this.p_AcPlPlotInfo;
			AcPlPlotConfig* deviceOverride = value.GetImpObj();
			Module1.sqm(plotInfo, deviceOverride);
		}
	}
	public bool IsValidated {
		[return: MarshalAs(UnmanagedType.U1)]
		get {
			unsafe {
				return Module1.sql(this.p_AcPlPlotInfo);
			}
		}
	}
	/// <summary>
	/// The native status is cast to int unchanged. No mapping to an enum takes place.
	/// </summary>
	public int MergeStatus {
		get {
			unsafe {
				return (int)Module1.sqh(this.p_AcPlPlotInfo);
			}
		}
	}
	/// <summary>
	/// Each read wraps the pointer from sqg in a new PlotSettings through DisposableWrapper.Create
	/// with false as the last argument. The setter does not pass the raw pointer on: it first
	/// converts the value's UnmanagedObject with rhh(…, true) and then hands the result to sqf. A
	/// null value throws when UnmanagedObject is read.
	/// </summary>
	unsafe public Teigha.DatabaseServices.PlotSettings OverrideSettings {
		get {
			IntPtr unmanagedPointer = new IntPtr(Module1.sqg(this.p_AcPlPlotInfo));
			return (Teigha.DatabaseServices.PlotSettings)Teigha.Runtime.DisposableWrapper.Create(typeof(Teigha.DatabaseServices.PlotSettings), unmanagedPointer, false);
		}
		set {
			IntPtr unmanagedObject = value.UnmanagedObject;
			AcDbPlotSettings* settings = (AcDbPlotSettings*)Module1.rhh((OdRxObject*)unmanagedObject.ToPointer(), true);
			Module1.sqf(this.p_AcPlPlotInfo, settings);
		}
	}
	/// <summary>
	/// Read-only. Like OverrideSettings, each read creates a fresh PlotSettings wrapper, here
	/// around the pointer from sqe.
	/// </summary>
	unsafe public Teigha.DatabaseServices.PlotSettings ValidatedSettings {
		get {
			IntPtr unmanagedPointer = new IntPtr(Module1.sqe(this.p_AcPlPlotInfo));
			return (Teigha.DatabaseServices.PlotSettings)Teigha.Runtime.DisposableWrapper.Create(typeof(Teigha.DatabaseServices.PlotSettings), unmanagedPointer, false);
		}
	}
	unsafe public PlotConfig ValidatedConfig {
		get {
			return new PlotConfig(Module1.sqd(this.p_AcPlPlotInfo));
		}
	}
	/// <summary>
	/// Only the disposing path does any work, by calling xxs. With disposing false nothing is
	/// released.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
		if (disposing) {
			this.xxs();
		}
	}
	/// <summary>
	/// SuppressFinalize runs after the cleanup, so any finalizer on this type does not repeat it.
	/// </summary>
	public void Dispose() {
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}
}
}

namespace Seltevel.PlottingServices {
public partial class PlotPageInfo : System.IDisposable {
	unsafe private AcPlPlotPageInfo* p_PltPagInfo;
	unsafe internal PlotPageInfo(AcPlPlotPageInfo* p_PltPagInf) {
		this.p_PltPagInfo = p_PltPagInf;
	}
	/// <summary>
	/// Follows the same pattern as the PlotInfo constructor: a 16-byte block from sni is built by
	/// sng and handed to the unwind helper with rjc only if sng throws. A null block leaves
	/// p_PltPagInfo null.
	/// </summary>
	unsafe public PlotPageInfo() {
		AcPlPlotPageInfo* newPtr = (AcPlPlotPageInfo*)Module1.sni(16uL);
		bool success = false;
		AcPlPlotPageInfo* value;
		try {
			if (newPtr != null) {
				value = Module1.sng(newPtr);
				success = true;
			}
			else {
				value = null;
				success = true;
			}
		}
		finally {
			if (!success) {
				Module1.___CxxCallUnwindDelDtor((delegate*<void*, void>)(&Module1.rjc), newPtr);
			}
		}
		this.p_PltPagInfo = value;
	}
	unsafe internal AcPlPlotPageInfo* GetImpObj() {
		return this.p_PltPagInfo;
	}
	/// <summary>
	/// This getter and the count getters after it return the native int unchanged. Nothing is
	/// cached, so every read calls into native code again.
	/// </summary>
	public int EntityCount {
		get {
			unsafe {
				return Module1.srd(this.p_PltPagInfo);
			}
		}
	}
	public int GradientCount {
		get {
			unsafe {
				return Module1.srb(this.p_PltPagInfo);
			}
		}
	}
	public int OleObjectCount {
		get {
			unsafe {
				return Module1.sra(this.p_PltPagInfo);
			}
		}
	}
	public int RasterCount {
		get {
			unsafe {
				return Module1.sqz(this.p_PltPagInfo);
			}
		}
	}
	/// <summary>
	/// Returned as a plain int. It is not converted to an enum type.
	/// </summary>
	public int ShavedViewportType {
		get {
			unsafe {
				return Module1.sqy(this.p_PltPagInfo);
			}
		}
	}
	/// <summary>
	/// Mirrors PlotInfo.Dispose, but calls xxt, and only when disposing is true.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
		if (disposing) {
			this.xxt();
		}
	}
	public void Dispose() {
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}
}
}

namespace Seltevel.PlottingServices {
/// <summary>
/// Two pointers are involved. The base UnmanagedObject is set by the IntPtr constructor and
/// returned by GetImpObj. p_PltPrg is set by the pointer constructor and is the one
/// DeleteNativeProgress frees.
/// </summary>
public class PlotProgress : Teigha.Runtime.DisposableWrapper {
	unsafe private AcPlPlotProgress* p_PltPrg;
	internal PlotProgress(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete) {
	}
	/// <summary>
	/// If the assignment inside the try throws, success stays false and base.Dispose(true) runs
	/// before the exception leaves the constructor.
	/// </summary>
	unsafe internal PlotProgress(AcPlPlotProgress* p_PltPrgs) {
		bool success = false;
		try {
			this.p_PltPrg = p_PltPrgs;
			success = true;
		}
		finally {
			if (!success) {
				base.Dispose(true);
			}
		}
	}
	/// <summary>
	/// Frees p_PltPrg as an 8-byte block through Module1.delete. Dispose(true) is the only caller.
	/// </summary>
	unsafe private void DeleteNativeProgress() {
		Module1.delete(this.p_PltPrg, 8uL);
	}
	public int LowerSheetProgressRange {
		get {
			return 0;
		}
		set {
		}
	}
	public int LowerPlotProgressRange {
		get {
			return 0;
		}
		set {
		}
	}
	/// <summary>
	/// Virtual, and reads the base UnmanagedObject rather than p_PltPrg.
	/// </summary>
	unsafe virtual internal AcPlPlotProgress* GetImpObj() {
		IntPtr unmanagedObject = base.UnmanagedObject;
		return (AcPlPlotProgress*)unmanagedObject.ToPointer();
	}
	/// <summary>
	/// Overridden as empty, so this base-class hook frees nothing. The only native release in this
	/// class is DeleteNativeProgress.
	/// </summary>
	protected override void DeleteUnmanagedObject() {
	}
	/// <summary>
	/// With disposing true, the native progress object is deleted first, and base.Dispose(true)
	/// still runs in the finally block if that delete throws. With false, only the base runs and
	/// p_PltPrg is left alone.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
		if (disposing) {
			try {
				this.DeleteNativeProgress();
			}
			finally {
				base.Dispose(true);
			}
		}
		else {
			base.Dispose(false);
		}
	}
}
}

namespace Seltevel.PlottingServices {
public partial class PlotReactorManager {
	/// <summary>
	/// One backing delegate per public event. Each field stays null until a handler is added.
	/// </summary>
	private PlotCancelledEventHandler plotCancelled;
	private PageCancelledEventHandler pageCancelled;
	private EndPlotEventHandler endPlot;
	private EndPageEventHandler endPage;
	private EndDocumentEventHandler endDocument;
	private BeginPlotEventHandler beginPlot;
	private BeginPageEventHandler beginPage;
	private BeginDocumentEventHandler beginDocument;
	/// <summary>
	/// Counts added handlers across all eight events together, not per event. IncrementHandlerCount
	/// builds the reactor only while the count is 0.
	/// </summary>
	private int m_handler;
	/// <summary>
	/// Native reactor, null until the first subscription. pjw receives this manager, so the reactor
	/// is tied to this instance.
	/// </summary>
	unsafe private CPlReactorImpl* pPlSRct;
	/// <summary>
	/// Construction allocates nothing native. The reactor waits until some event gets its first
	/// handler.
	/// </summary>
	unsafe public PlotReactorManager() {
		this.plotCancelled = null;
		this.pageCancelled = null;
		this.endPlot = null;
		this.endPage = null;
		this.endDocument = null;
		this.beginPlot = null;
		this.beginPage = null;
		this.beginDocument = null;
		this.m_handler = 0;
		this.pPlSRct = null;
	}
	unsafe private void IncrementHandlerCount() {
		// Only the first handler, when m_handler is 0, allocates and constructs the 48-byte
		// reactor and registers it with the reactor manager.
		if (this.m_handler != 0) {
			this.m_handler++;
			return;
		}
		// The 48-byte block comes from Module1.@new. If pjw throws, it is freed with delete using
		// the same size, rather than through the unwind helper that the PlotInfo constructors use.
		CPlReactorImpl* newPtr = (CPlReactorImpl*)Module1.@new(48uL);
		bool success = false;
		CPlReactorImpl* value;
		try {
			if (newPtr != null) {
				value = Module1.pjw(newPtr, this);
				success = true;
			}
			else {
				value = null;
				success = true;
			}
		}
		finally {
			if (!success) {
				Module1.delete(newPtr, 48uL);
			}
		}
		this.pPlSRct = value;
		// m_handler is still 0 at this point, so registration with the manager from
		// acplPlotReactorMgrPtr happens once, before the count rises to 1.
		if (this.m_handler == 0) {
			Module1.srf(Module1.acplPlotReactorMgrPtr(), (AcPlPlotReactor*)this.pPlSRct);
		}
		this.m_handler++;
	}
	/// <summary>
	/// The count rises on every add, before Combine. Adding the same handler twice counts twice and
	/// takes two removals, because each Delegate.Remove takes out one occurrence and changes the
	/// field.
	/// </summary>
	public event BeginDocumentEventHandler BeginDocument {
		add {
			this.IncrementHandlerCount();
			this.beginDocument = (BeginDocumentEventHandler)Delegate.Combine(this.beginDocument, value);
		}
		remove {
			BeginDocumentEventHandler handler = this.beginDocument;
			this.beginDocument = (BeginDocumentEventHandler)Delegate.Remove(this.beginDocument, value);
			// Only a removal that finds the delegate counts down, so a remove without an earlier
			// add does not make the shared count drift.
			if (this.beginDocument != handler) {
				this.DecrementHandlerCount();
			}
		}
	}
	/// <summary>
	/// This event and the six after it repeat the BeginDocument add and remove pattern, each
	/// against its own field and the shared m_handler.
	/// </summary>
	public event BeginPageEventHandler BeginPage {
		add {
			this.IncrementHandlerCount();
			this.beginPage = (BeginPageEventHandler)Delegate.Combine(this.beginPage, value);
		}
		remove {
			BeginPageEventHandler handler = this.beginPage;
			this.beginPage = (BeginPageEventHandler)Delegate.Remove(this.beginPage, value);
			if (this.beginPage != handler) {
				this.DecrementHandlerCount();
			}
		}
	}
	public event BeginPlotEventHandler BeginPlot {
		add {
			this.IncrementHandlerCount();
			this.beginPlot = (BeginPlotEventHandler)Delegate.Combine(this.beginPlot, value);
		}
		remove {
			BeginPlotEventHandler handler = this.beginPlot;
			this.beginPlot = (BeginPlotEventHandler)Delegate.Remove(this.beginPlot, value);
			if (this.beginPlot != handler) {
				this.DecrementHandlerCount();
			}
		}
	}
	public event EndDocumentEventHandler EndDocument {
		add {
			this.IncrementHandlerCount();
			this.endDocument = (EndDocumentEventHandler)Delegate.Combine(this.endDocument, value);
		}
		remove {
			EndDocumentEventHandler handler = this.endDocument;
			this.endDocument = (EndDocumentEventHandler)Delegate.Remove(this.endDocument, value);
			if (this.endDocument != handler) {
				this.DecrementHandlerCount();
			}
		}
	}
	public event EndPageEventHandler EndPage {
		add {
			this.IncrementHandlerCount();
			this.endPage = (EndPageEventHandler)Delegate.Combine(this.endPage, value);
		}
		remove {
			EndPageEventHandler handler = this.endPage;
			this.endPage = (EndPageEventHandler)Delegate.Remove(this.endPage, value);
			if (this.endPage != handler) {
				this.DecrementHandlerCount();
			}
		}
	}
	public event EndPlotEventHandler EndPlot {
		add {
			this.IncrementHandlerCount();
			this.endPlot = (EndPlotEventHandler)Delegate.Combine(this.endPlot, value);
		}
		remove {
			EndPlotEventHandler handler = this.endPlot;
			this.endPlot = (EndPlotEventHandler)Delegate.Remove(this.endPlot, value);
			if (this.endPlot != handler) {
				this.DecrementHandlerCount();
			}
		}
	}
	public event PageCancelledEventHandler PageCancelled {
		add {
			this.IncrementHandlerCount();
			this.pageCancelled = (PageCancelledEventHandler)Delegate.Combine(this.pageCancelled, value);
		}
		remove {
			PageCancelledEventHandler handler = this.pageCancelled;
			this.pageCancelled = (PageCancelledEventHandler)Delegate.Remove(this.pageCancelled, value);
			if (this.pageCancelled != handler) {
				this.DecrementHandlerCount();
			}
		}
	}
	public event PlotCancelledEventHandler PlotCancelled {
		add {
			this.IncrementHandlerCount();
			this.plotCancelled = (PlotCancelledEventHandler)Delegate.Combine(this.plotCancelled, value);
		}
		remove {
			PlotCancelledEventHandler handler = this.plotCancelled;
			this.plotCancelled = (PlotCancelledEventHandler)Delegate.Remove(this.plotCancelled, value);
			if (this.plotCancelled != handler) {
				this.DecrementHandlerCount();
			}
		}
	}
	/// <summary>
	/// This method and the seven On methods after it skip a null field and otherwise invoke with
	/// this as sender. The multicast delegate calls handlers in order of subscription, and an
	/// exception from one handler stops the rest.
	/// </summary>
	internal void OnBeginDocumentEvent(BeginDocumentEventArgs e) {
		if (this.beginDocument != null) {
			this.beginDocument(this, e);
		}
	}
	internal void OnBeginPageEvent(BeginPageEventArgs e) {
		if (this.beginPage != null) {
			this.beginPage(this, e);
		}
	}
	internal void OnBeginPlotEvent(BeginPlotEventArgs e) {
		if (this.beginPlot != null) {
			this.beginPlot(this, e);
		}
	}
	internal void OnEndDocumentEvent(EndDocumentEventArgs e) {
		if (this.endDocument != null) {
			this.endDocument(this, e);
		}
	}
	internal void OnEndPageEvent(EndPageEventArgs e) {
		if (this.endPage != null) {
			this.endPage(this, e);
		}
	}
	internal void OnEndPlotEvent(EndPlotEventArgs e) {
		if (this.endPlot != null) {
			this.endPlot(this, e);
		}
	}
	internal void OnPageCancelledEvent(EventArgs e) {
		if (this.pageCancelled != null) {
			this.pageCancelled(this, e);
		}
	}
	internal void OnPlotCancelledEvent(EventArgs e) {
		if (this.plotCancelled != null) {
			this.plotCancelled(this, e);
		}
	}
	/// <summary>
	/// The Fire methods are internal entry points that only forward to the matching On method. They
	/// add no checks of their own.
	/// </summary>
	internal void FireBeginDocument(BeginDocumentEventArgs e) {
		this.OnBeginDocumentEvent(e);
	}
	internal void FireBeginPage(BeginPageEventArgs e) {
		this.OnBeginPageEvent(e);
	}
	internal void FireBeginPlot(BeginPlotEventArgs e) {
		this.OnBeginPlotEvent(e);
	}
	internal void FireEndDocument(EndDocumentEventArgs e) {
		this.OnEndDocumentEvent(e);
	}
	internal void FireEndPage(EndPageEventArgs e) {
		this.OnEndPageEvent(e);
	}
	internal void FireEndPlot(EndPlotEventArgs e) {
		this.OnEndPlotEvent(e);
	}
	internal void FirePageCancelled(EventArgs e) {
		this.OnPageCancelledEvent(e);
	}
	internal void FirePlotCancelled(EventArgs e) {
		this.OnPlotCancelledEvent(e);
	}
}
}

namespace Seltevel.PlottingServices {
/// <summary>
/// Stores the values exactly as given, with no validation. PlotInfo is kept by reference, so
/// handlers see the same wrapper the caller passed in.
/// </summary>
public class BeginDocumentEventArgs : EventArgs {
	private bool m_PlotToFile;
	private int m_Copies;
	private string m_hDocNm;
	private string m_hFileNm;
	private PlotInfo m_hPlotInfo;
	public BeginDocumentEventArgs(PlotInfo plotInfo, string docNm, int copies, [MarshalAs(UnmanagedType.U1)] bool plotToFile, string fileNm) {
		this.m_hPlotInfo = plotInfo;
		this.m_hDocNm = docNm;
		this.m_Copies = copies;
		this.m_PlotToFile = plotToFile;
		this.m_hFileNm = fileNm;
	}
	/// <summary>
	/// Private, so code outside the class cannot create an instance whose fields are all defaults.
	/// </summary>
	private BeginDocumentEventArgs() {
	}
	public int Copies {
		get {
			return this.m_Copies;
		}
	}
	public string DocumentName {
		get {
			return this.m_hDocNm;
		}
	}
	public string FileName {
		get {
			return this.m_hFileNm;
		}
	}
	public PlotInfo PlotInfo {
		get {
			return this.m_hPlotInfo;
		}
	}
	public bool PlotToFile {
		[return: MarshalAs(UnmanagedType.U1)]
		get {
			return this.m_PlotToFile;
		}
	}
}
}

namespace Seltevel.PlottingServices {
/// <summary>
/// The constructor takes the page info first and the plot info second, in the opposite order from
/// the field assignments below.
/// </summary>
public class BeginPageEventArgs : EventArgs {
	private bool m_bLastPg;
	private PlotInfo m_hPlotInfo;
	private PlotPageInfo m_hPlotPageInfo;
	public BeginPageEventArgs(PlotPageInfo plotPageInf, PlotInfo plotInf, [MarshalAs(UnmanagedType.U1)] bool lastPg) {
		this.m_hPlotInfo = plotInf;
		this.m_hPlotPageInfo = plotPageInf;
		this.m_bLastPg = lastPg;
	}
	private BeginPageEventArgs() {
	}
	public bool LastPage {
		[return: MarshalAs(UnmanagedType.U1)]
		get {
			return this.m_bLastPg;
		}
	}
	public PlotInfo PlotInfo {
		get {
			return this.m_hPlotInfo;
		}
	}
	public PlotPageInfo PlotPageInfo {
		get {
			return this.m_hPlotPageInfo;
		}
	}
}
}

namespace Seltevel.PlottingServices {
/// <summary>
/// Carries the progress wrapper and the plot type into BeginPlot handlers, unchanged.
/// </summary>
public class BeginPlotEventArgs : EventArgs {
	private BRX_PlotType m_plotType;
	private PlotProgress m_hProgress;
	public BeginPlotEventArgs(PlotProgress prg, BRX_PlotType plotType) {
		this.m_hProgress = prg;
		this.m_plotType = plotType;
	}
	private BeginPlotEventArgs() {
	}
	public PlotProgress PlotProgress {
		get {
			return this.m_hProgress;
		}
	}
	public BRX_PlotType BRX_PlotType {
		get {
			return this.m_plotType;
		}
	}
}
}

namespace Seltevel.PlottingServices {
/// <summary>
/// EndDocument and EndPlot carry a PlotCancelStatus, while EndPage carries a SheetCancelStatus.
/// </summary>
public class EndDocumentEventArgs : EventArgs {
	private PlotCancelStatus m_st;
	public EndDocumentEventArgs(PlotCancelStatus st) {
		this.m_st = st;
	}
	private EndDocumentEventArgs() {
	}
	public PlotCancelStatus Status {
		get {
			return this.m_st;
		}
	}
}
}

namespace Seltevel.PlottingServices {
public class EndPageEventArgs : EventArgs {
	private SheetCancelStatus m_st;
	public EndPageEventArgs(SheetCancelStatus st) {
		this.m_st = st;
	}
	private EndPageEventArgs() {
	}
	public SheetCancelStatus Status {
		get {
			return this.m_st;
		}
	}
}
}

namespace Seltevel.PlottingServices {
public class EndPlotEventArgs : EventArgs {
	private PlotCancelStatus m_st;
	public EndPlotEventArgs(PlotCancelStatus st) {
		this.m_st = st;
	}
	private EndPlotEventArgs() {
	}
	public PlotCancelStatus Status {
		get {
			return this.m_st;
		}
	}
}
}

namespace Seltevel.PlottingServices {
[Teigha.Runtime.Wrapper("AcPlDSDData")]
public sealed partial class DsdData : Teigha.Runtime.DisposableWrapper {
	/// <summary>
	/// Creates a new DsdData with the parameterless constructor, then calls soz with the new
	/// object's pointer first and this object's pointer second.
	/// </summary>
	unsafe public DsdData Copy() {
		DsdData dsdData = new DsdData();
		Module1.soz(dsdData.GetImpObj(), this.GetImpObj());
		return dsdData;
	}
	/// <summary>
	/// Each call allocates a new 24-byte native entries list built by snj and has soy fill it from
	/// this DsdData. The list is returned with autoDelete true, and its release goes through
	/// DsdEntryCollection.DeleteUnmanagedObject, which frees the same 24 bytes.
	/// </summary>
	unsafe public DsdEntryCollection GetDsdEntryCollection() {
		AcPlDSDEntries* ptr = (AcPlDSDEntries*)Module1.@new(24uL);
		bool success = false;
		AcPlDSDEntries* entries;
		try {
			if (ptr != null) {
				entries = Module1.snj(ptr, 0, 8);
				success = true;
			}
			else {
				entries = null;
				success = true;
			}
		}
		finally {
			// success stays false only if the native constructor threw. In that case the raw block
			// is freed so the allocation does not leak.
			if (!success) {
				Module1.delete(ptr, 24uL);
			}
		}
		Module1.soy(this.GetImpObj(), entries);
		IntPtr unmanagedPointer = new IntPtr(entries);
		return new DsdEntryCollection(unmanagedPointer, true);
	}
	/// <summary>
	/// Passes the collection's native pointer to sox. A null argument throws NullReferenceException
	/// at GetImpObj.
	/// </summary>
	unsafe public void SetDsdEntryCollection(DsdEntryCollection entries) {
		Module1.sox(this.GetImpObj(), entries.GetImpObj());
	}
	/// <summary>
	/// Returns a new Dwf3dOptions on every read, each holding this DsdData by reference.
	/// </summary>
	public Dwf3dOptions Dwf3dOptions {
		get {
			return new Dwf3dOptions(this);
		}
	}
	/// <summary>
	/// new string reads the native characters up to the first null character. An empty result
	/// becomes null, and a null native pointer also gives an empty string and so comes back as
	/// null. The other string getters here and in DsdEntry follow the same rule.
	/// </summary>
	unsafe public string LogFilePath {
		get {
			string text = new string(Module1.sot(this.GetImpObj()));
			if (string.IsNullOrEmpty(text)) {
				return null;
			}
			return text;
		}
	}
	unsafe public string CategoryName {
		get {
			string text = new string(Module1.sor(this.GetImpObj()));
			if (string.IsNullOrEmpty(text)) {
				return null;
			}
			return text;
		}
	}
	unsafe public string SelectionSetName {
		get {
			string text = new string(Module1.sop(this.GetImpObj()));
			if (string.IsNullOrEmpty(text)) {
				return null;
			}
			return text;
		}
	}
	unsafe public string SheetSetName {
		get {
			string text = new string(Module1.son(this.GetImpObj()));
			if (string.IsNullOrEmpty(text)) {
				return null;
			}
			return text;
		}
	}
	unsafe public string Password {
		get {
			string text = new string(Module1.sol(this.GetImpObj()));
			if (string.IsNullOrEmpty(text)) {
				return null;
			}
			return text;
		}
	}
	unsafe public string DestinationName {
		get {
			string text = new string(Module1.soj(this.GetImpObj()));
			if (string.IsNullOrEmpty(text)) {
				return null;
			}
			return text;
		}
	}
	unsafe public string ProjectPath {
		get {
			string text = new string(Module1.soh(this.GetImpObj()));
			if (string.IsNullOrEmpty(text)) {
				return null;
			}
			return text;
		}
	}
	/// <summary>
	/// This bool property and the two after it are marshalled as one byte and forwarded directly to
	/// the native getter and setter pair.
	/// </summary>
	public bool PlotStampOn {
		[return: MarshalAs(UnmanagedType.U1)]
		get {
			unsafe {
				return Module1.sof(this.GetImpObj());
			}
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set {
			unsafe {
				Module1.soe(this.GetImpObj(), value);
			}
		}
	}
	public bool IsHomogeneous {
		[return: MarshalAs(UnmanagedType.U1)]
		get {
			unsafe {
				return Module1.sod(this.GetImpObj());
			}
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set {
			unsafe {
				Module1.soc(this.GetImpObj(), value);
			}
		}
	}
	public bool IsSheetSet {
		[return: MarshalAs(UnmanagedType.U1)]
		get {
			unsafe {
				return Module1.sob(this.GetImpObj());
			}
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set {
			unsafe {
				Module1.soa(this.GetImpObj(), value);
			}
		}
	}
	/// <summary>
	/// Converts between int and uint with unchecked casts. Setting -1 passes 4294967295, and a
	/// native value above int.MaxValue reads back as negative. MinorVersion and MajorVersion behave
	/// the same way.
	/// </summary>
	public int NoOfCopies {
		get {
			unsafe {
				return (int)Module1.snz(this.GetImpObj());
			}
		}
		set {
			unsafe {
				Module1.sny(this.GetImpObj(), (uint)value);
			}
		}
	}
	public int MinorVersion {
		get {
			unsafe {
				return (int)Module1.snx(this.GetImpObj());
			}
		}
		set {
			unsafe {
				Module1.snw(this.GetImpObj(), (uint)value);
			}
		}
	}
	public int MajorVersion {
		get {
			unsafe {
				return (int)Module1.snv(this.GetImpObj());
			}
		}
		set {
			unsafe {
				Module1.snu(this.GetImpObj(), (uint)value);
			}
		}
	}
	/// <summary>
	/// Casts between the managed SheetType and AcPlDSDEntry.SheetType by underlying value. No range
	/// check is made, so any integer value passes through.
	/// </summary>
	public SheetType SheetType {
		get {
			unsafe {
				return (SheetType)Module1.sns(this.GetImpObj());
			}
		}
		set {
			unsafe {
				Module1.snr(this.GetImpObj(), (AcPlDSDEntry.SheetType)value);
			}
		}
	}
	public bool PromptForDwfName {
		[return: MarshalAs(UnmanagedType.U1)]
		get {
			throw new global::System.Exception("Not implemented yet!");
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set {
			throw new global::System.Exception("Not implemented yet!");
		}
	}
	/// <summary>
	/// Reads base UnmanagedObject on every call instead of caching the pointer.
	/// </summary>
	unsafe internal AcPlDSDData* GetImpObj() {
		IntPtr unmanagedObject = base.UnmanagedObject;
		return (AcPlDSDData*)unmanagedObject.ToPointer();
	}
}
}

/// <summary>
/// Size=24 fixes the struct at 24 bytes even though only one long field is declared. MarshalCopy
/// forwards to spa and MarshalDestroy to sri.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=24)]
[NativeCppClass]
internal struct AcPlDSDData {
	private long storage;
	unsafe public static void MarshalCopy(AcPlDSDData* destination, AcPlDSDData* source) {
		Module1.spa(destination, source);
	}
	unsafe public static void MarshalDestroy(AcPlDSDData* data) {
		Module1.sri(data);
	}
}
namespace Seltevel.PlottingServices {
[Teigha.Runtime.Wrapper("AcPlDSDEntry")]
public sealed partial class DsdEntry : Teigha.Runtime.DisposableWrapper {
	/// <summary>
	/// Follows the same shape as DsdData.Copy: a new DsdEntry first, then spm with the new pointer
	/// ahead of this one.
	/// </summary>
	unsafe public DsdEntry Copy() {
		DsdEntry dsdEntry = new DsdEntry();
		Module1.spm(dsdEntry.GetImpObj(), this.GetImpObj());
		return dsdEntry;
	}
	unsafe public string OriginalSheetPath {
		get {
			string text = new string(Module1.spl(this.GetImpObj()));
			if (string.IsNullOrEmpty(text)) {
				return null;
			}
			return text;
		}
	}
	unsafe public string NpsSourceDwg {
		get {
			string text = new string(Module1.spk(this.GetImpObj()));
			if (string.IsNullOrEmpty(text)) {
				return null;
			}
			return text;
		}
	}
	unsafe public string Nps {
		get {
			string text = new string(Module1.spi(this.GetImpObj()));
			if (string.IsNullOrEmpty(text)) {
				return null;
			}
			return text;
		}
	}
	unsafe public string Title {
		get {
			string text = new string(Module1.spg(this.GetImpObj()));
			if (string.IsNullOrEmpty(text)) {
				return null;
			}
			return text;
		}
	}
	unsafe public string Layout {
		get {
			string text = new string(Module1.spe(this.GetImpObj()));
			if (string.IsNullOrEmpty(text)) {
				return null;
			}
			return text;
		}
	}
	unsafe public string DwgName {
		get {
			string text = new string(Module1.spc(this.GetImpObj()));
			if (string.IsNullOrEmpty(text)) {
				return null;
			}
			return text;
		}
	}
	/// <summary>
	/// Like the other wrappers, converts UnmanagedObject to the native entry pointer on every call.
	/// </summary>
	unsafe internal AcPlDSDEntry* GetImpObj() {
		IntPtr unmanagedObject = base.UnmanagedObject;
		return (AcPlDSDEntry*)unmanagedObject.ToPointer();
	}
}
}

namespace Seltevel.PlottingServices {
[Teigha.Runtime.Wrapper("AcPlDSDEntries")]
public sealed class DsdEntryCollection : Teigha.Runtime.DisposableWrapper, System.Collections.ICollection {
	/// <summary>
	/// autoDelete decides whether DeleteUnmanagedObject frees the list. GetDsdEntryCollection
	/// passes true.
	/// </summary>
	internal DsdEntryCollection(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete) {
	}
	/// <summary>Adds an object to the end of the entries collection.</summary>
	/// <returns>The index of a newly added entry.</returns>
	/// <param name="value">The <see cref="T:Seltevel.PlottingServices.DsdEntry"></see> object to be added.</param>
	unsafe public int Add(DsdEntry value) {
		// Inserts at the current count, then reads the count again. With 3 entries the insert
		// position is 3, and once the entry is added, 4 - 1 = 3 is returned.
		AcPlDSDEntry* newObj = value.GetImpObj();
		AcPlDSDEntries* ptr = this.GetImpObj();
		Module1.spq(ptr, Module1.sps(ptr), newObj);
		return Module1.sps(ptr) - 1;
	}
	/// <summary>
	/// The typed overload shares ICollectionCopyTo with the ICollection form, so both apply the
	/// same checks.
	/// </summary>
	public void CopyTo(DsdEntry[] array, int index) {
		this.ICollectionCopyTo(array, index);
	}
	/// <summary>Inserts an entry at a specified position.</summary>
	/// <param name="index">The position at which to insert the item.</param>
	/// <param name="value">The <see cref="T:Seltevel.PlottingServices.DsdEntry"></see> object to be inserted.</param>
	/// <exception cref="T:System.ArgumentOutOfRangeException">index is not a valid index in the entries collection.</exception>
	unsafe public void Insert(int index, DsdEntry value) {
		// Unlike RemoveAt, index may equal the count, which appends. With 5 entries, 0 through 5
		// are accepted and 6 throws.
		AcPlDSDEntries* ptr = this.GetImpObj();
		if (index >= 0) {
			int count = Module1.sps(ptr);
			if (index <= count) {
				Module1.spq(ptr, index, value.GetImpObj());
				return;
			}
		}
		throw new ArgumentOutOfRangeException();
	}
	/// <summary>Removes all of the entries in the entries collection.</summary>
	unsafe public void Clear() {
		AcPlDSDEntries* ptr = this.GetImpObj();
		int count = Module1.sps(ptr);
		// An empty collection is left alone, since count - 1 would be -1. Otherwise positions 0
		// through count - 1 are passed as the inclusive range to remove. With 5 entries that is
		// 0..4.
		if (count != 0) {
			Module1.spu(ptr, 0, count - 1);
		}
	}
	/// <summary>Gets an <see cref="T:System.Collections.IEnumerator"></see> interface that iterates through the entries in the collection.</summary>
	/// <returns>A collection enumerator.</returns>
	public System.Collections.IEnumerator GetEnumerator() {
		// Each call returns a new enumerator, positioned before the first entry.
		return new DsdEntryCollectionEnumerator(this);
	}
	/// <summary>Removes an item from the entries collection.</summary>
	/// <param name="index">The index of the item to be removed.</param>
	/// <exception cref="T:System.ArgumentOutOfRangeException">index is not a valid index in the entries collection.</exception>
	unsafe public void RemoveAt(int index) {
		// The valid range is 0 through count - 1. With 5 entries, index 5 throws.
		AcPlDSDEntries* ptr = this.GetImpObj();
		if (index >= 0) {
			int count = Module1.sps(ptr);
			if (index < count) {
				Module1.spt(ptr, index);
				return;
			}
		}
		throw new ArgumentOutOfRangeException();
	}
	/// <summary>Gets the number of entries contained in the entries collection.</summary>
	/// <returns>The number of entries contained in the entries collection.</returns>
	unsafe public int Count {
		get {
			return Module1.sps(this.GetImpObj());
		}
	}
	/// <summary>Returns a value indicating whether the collection is synchronized (thread-safe).</summary>
	/// <returns>This method always returns <b>false</b>.</returns>
	internal bool IsSynchronized {
		[return: MarshalAs(UnmanagedType.U1)]
		get {
			return false;
		}
	}
	internal object SyncRoot {
		get {
			return null;
		}
	}
	/// <summary>
	/// The getter wraps the native entry from spr in a new DsdEntry with autoDelete false, so that
	/// wrapper does not delete the entry. The setter checks the same range and then passes the
	/// value's pointer to spp.
	/// </summary>
	unsafe public DsdEntry this[int index] {
		get {
			AcPlDSDEntries* ptr = this.GetImpObj();
			if (index >= 0) {
				int count = Module1.sps(ptr);
				if (index < count) {
					return new DsdEntry(Module1.spr(ptr, index), false);
				}
			}
			throw new ArgumentOutOfRangeException();
		}
		set {
			AcPlDSDEntries* ptr = this.GetImpObj();
			if (index >= 0) {
				int count = Module1.sps(ptr);
				if (index < count) {
					AcPlDSDEntry* obj = value.GetImpObj();
					Module1.spp(ptr, index, obj);
				}
				else {
					throw new ArgumentOutOfRangeException();
				}
			}
			else {
				throw new ArgumentOutOfRangeException();
			}
		}
	}
	unsafe internal AcPlDSDEntries* GetImpObj() {
		IntPtr unmanagedObject = base.UnmanagedObject;
		return (AcPlDSDEntries*)unmanagedObject.ToPointer();
	}
	bool System.Collections.ICollection.IsSynchronized {
		get {
			return this.IsSynchronized;
		}
	}
	object System.Collections.ICollection.SyncRoot {
		get {
			return this.SyncRoot;
		}
	}
	/// <summary>
	/// Checks run in order: a null array throws ArgumentNullException, and an index below 0 or at
	/// least Length throws ArgumentOutOfRangeException, so an empty array is rejected even when
	/// there is nothing to copy. After that, a rank other than 1, or Count + index greater than
	/// Length, throws ArgumentException. With Count 3 and Length 5, index 2 fits and index 3 fails.
	/// </summary>
	internal void ICollectionCopyTo(Array array, int index) {
		if (array == null) {
			throw new ArgumentNullException();
		}
		if (index < 0 || index >= array.Length) {
			throw new ArgumentOutOfRangeException();
		}
		if (array.Rank != 1 || this.Count + index > array.Length) {
			throw new ArgumentException();
		}
		System.Collections.IEnumerator enumerator = this.GetEnumerator();
		try {
			while (enumerator.MoveNext()) {
				DsdEntry value = (DsdEntry)enumerator.Current;
				// Each element is a new non-owning DsdEntry taken from the enumerator.
				// Array.SetValue throws InvalidCastException if the array's element type cannot
				// hold it.
				array.SetValue(value, index++);
			}
		}
		finally {
			IDisposable disposable = enumerator as IDisposable;
			if (disposable != null) {
				disposable.Dispose();
			}
		}
	}
	void System.Collections.ICollection.CopyTo(Array array, int index) {
		this.ICollectionCopyTo(array, index);
	}
	/// <summary>
	/// Calls spo on the list and then frees the 24-byte block. A null pointer skips both steps.
	/// </summary>
	unsafe protected override void DeleteUnmanagedObject() {
		AcPlDSDEntries* ptr = this.GetImpObj();
		if (ptr != null) {
			Module1.spo(ptr);
			Module1.delete(ptr, 24uL);
		}
	}
}
}

namespace Seltevel.PlottingServices {
/// <summary>
/// Keeps a reference to the DsdData it was built from and does not copy or dispose it.
/// </summary>
public class Dwf3dOptions {
	private DsdData m_dsdData;
	internal Dwf3dOptions(DsdData value) {
		this.m_dsdData = value;
	}
}
}

namespace Seltevel.PlottingServices {
public sealed class PlotEngine : Teigha.Runtime.DisposableWrapper {
	unsafe internal AcPlPlotEngine* GetImpObj() {
		IntPtr unmanagedObject = base.UnmanagedObject;
		return (AcPlPlotEngine*)unmanagedObject.ToPointer();
	}
	/// <summary>
	/// Another name for Dispose on this wrapper.
	/// </summary>
	public void Destroy() {
		this.Dispose();
	}
}
}

namespace Seltevel.PlottingServices {
/// <summary>
/// Walks the collection by index, starting at -1. MoveNext compares against the live Count, so
/// entries added during the walk are reached.
/// </summary>
internal class DsdEntryCollectionEnumerator : IEnumerator {
	private DsdEntryCollection m_Col;
	private int m_I;
	internal DsdEntryCollectionEnumerator(DsdEntryCollection collection) {
		this.m_Col = collection;
		this.m_I = -1;
	}
	/// <summary>
	/// Bounds are checked again on every access. With 2 entries, Current works at 0 and 1 and
	/// throws InvalidOperationException before the first MoveNext or once the index reaches 2.
	/// </summary>
	unsafe public virtual object Current {
		get {
			AcPlDSDEntries* ptr = this.m_Col.GetImpObj();
			int count = this.m_Col.Count;
			int i = this.m_I;
			if (i >= 0 && count > i) {
				return new DsdEntry(Module1.spr(ptr, i), false);
			}
			throw new InvalidOperationException();
		}
	}
	/// <summary>
	/// Increments first, then tests. With 2 entries the calls return true, true, false, and later
	/// calls keep raising m_I and return false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool MoveNext() {
		this.m_I++;
		return this.m_I < this.m_Col.Count;
	}
	public virtual void Reset() {
		this.m_I = -1;
	}
}
}

namespace Seltevel.PlottingServices {
/// <summary>
/// Sealed, with a private constructor, so code outside the class can neither create nor derive from
/// it.
/// </summary>
public sealed class PlotConfigManager {
	private PlotConfigManager() {
	}
}
}
