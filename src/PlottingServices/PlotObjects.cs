using System;

namespace Seltevel.PlottingServices {
public partial class PlotInfo {
	/// <summary>
	/// Destroys and frees the native plot info; a second call finds nothing to release.
	/// </summary>
	unsafe private void xxs() {
		if (this.p_AcPlPlotInfo != null) {
			Module1.PlotInfo_delete(this.p_AcPlPlotInfo);
			this.p_AcPlPlotInfo = null;
		}
	}
}

public partial class PlotPageInfo {
	unsafe private void xxt() {
		if (this.p_PltPagInfo != null) {
			Module1.PlotPageInfo_delete(this.p_PltPagInfo);
			this.p_PltPagInfo = null;
		}
	}
}

public sealed partial class PlotConfig {
	/// <summary>
	/// The native config belongs to the host (a plot info holds it); the wrapper only lets go of it.
	/// </summary>
	unsafe private void ReleaseUnmanagedObject() {
		this.p_AcPlConf = null;
	}
}

public sealed partial class DsdData {
	/// <summary>
	/// A new, empty native DSD data object that this wrapper owns.
	/// </summary>
	unsafe public DsdData() : base(new IntPtr(Module1.DSDData_ctor((AcPlDSDData*)Module1.@new(24uL))), true) {
	}
	unsafe protected override void DeleteUnmanagedObject() {
		AcPlDSDData* ptr = this.GetImpObj();
		AcPlDSDData.MarshalDestroy(ptr);
		Module1.delete(ptr, 24uL);
	}
}

public sealed partial class DsdEntry {
	/// <summary>
	/// A new, empty native entry that this wrapper owns.
	/// </summary>
	unsafe public DsdEntry() : base(new IntPtr(Module1.DSDEntry_new()), true) {
	}
	unsafe internal DsdEntry(AcPlDSDEntry* entry, bool autoDelete) : base(new IntPtr(entry), autoDelete) {
	}
	unsafe protected override void DeleteUnmanagedObject() {
		Module1.DSDEntry_delete(this.GetImpObj());
	}
}
}
