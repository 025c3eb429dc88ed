using System;

/// <summary>
/// The project's native plot reactor (48 bytes), built over a PlotReactorManager by Module1.pjw.
/// </summary>
internal struct CPlReactorImpl {
}

internal static unsafe partial class Module1 {
	internal static CPlReactorImpl* pjw(CPlReactorImpl* reactor, Seltevel.PlottingServices.PlotReactorManager manager) {
		NativeHeap.SetState(reactor, new Seltevel.PlottingServices.CPlReactorCalls(manager));
		return reactor;
	}
}

namespace Seltevel.PlottingServices {
/// <summary>
/// The native reactor's side: each host notification becomes event arguments over the host's
/// objects and goes to the manager's Fire* method.
/// </summary>
internal sealed unsafe class CPlReactorCalls : AcPlPlotReactorCalls {
	private PlotReactorManager m_manager;
	internal CPlReactorCalls(PlotReactorManager manager) {
		this.m_manager = manager;
	}
	internal override void BeginPlot(AcPlPlotProgress* progress, AcPlPlotReactor.PlotType type) {
		this.m_manager.FireBeginPlot(new BeginPlotEventArgs(new PlotProgress(progress), (BRX_PlotType)type));
	}
	internal override void BeginDocument(AcPlPlotInfo* info, char* document, int copies, bool plotToFile, char* fileName) {
		this.m_manager.FireBeginDocument(new BeginDocumentEventArgs(new PlotInfo(info), new string(document), copies, plotToFile, new string(fileName)));
	}
	internal override void BeginPage(AcPlPlotPageInfo* page, AcPlPlotInfo* info, bool lastPage) {
		this.m_manager.FireBeginPage(new BeginPageEventArgs(new PlotPageInfo(page), new PlotInfo(info), lastPage));
	}
	internal override void EndPage(AcPlPlotReactor.SheetCancelStatus status) {
		this.m_manager.FireEndPage(new EndPageEventArgs((SheetCancelStatus)status));
	}
	internal override void EndDocument(AcPlPlotReactor.PlotCancelStatus status) {
		this.m_manager.FireEndDocument(new EndDocumentEventArgs((PlotCancelStatus)status));
	}
	internal override void EndPlot(AcPlPlotReactor.PlotCancelStatus status) {
		this.m_manager.FireEndPlot(new EndPlotEventArgs((PlotCancelStatus)status));
	}
	internal override void PageCancelled() {
		this.m_manager.FirePageCancelled(EventArgs.Empty);
	}
	internal override void PlotCancelled() {
		this.m_manager.FirePlotCancelled(EventArgs.Empty);
	}
}

public partial class PlotReactorManager {
	/// <summary>
	/// The mirror of IncrementHandlerCount: when the last handler goes, the reactor is removed from
	/// the reactor manager and freed.
	/// </summary>
	unsafe private void DecrementHandlerCount() {
		this.m_handler--;
		if (this.m_handler == 0) {
			Module1.ReactorMgr_remove(Module1.acplPlotReactorMgrPtr(), (AcPlPlotReactor*)this.pPlSRct);
			Module1.delete(this.pPlSRct, 48uL);
			this.pPlSRct = null;
		}
	}
}
}
