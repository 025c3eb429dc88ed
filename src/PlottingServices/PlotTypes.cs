namespace Seltevel.PlottingServices {
public delegate void BeginDocumentEventHandler(object sender, BeginDocumentEventArgs e);
public delegate void BeginPageEventHandler(object sender, BeginPageEventArgs e);
public delegate void BeginPlotEventHandler(object sender, BeginPlotEventArgs e);
public delegate void EndDocumentEventHandler(object sender, EndDocumentEventArgs e);
public delegate void EndPageEventHandler(object sender, EndPageEventArgs e);
public delegate void EndPlotEventHandler(object sender, EndPlotEventArgs e);
public delegate void PageCancelledEventHandler(object sender, System.EventArgs e);
public delegate void PlotCancelledEventHandler(object sender, System.EventArgs e);

/// <summary>
/// Each enum below keeps the values of the native enum that it is cast from or to.
/// </summary>
public enum BRX_PlotType {
	Plot = 0
}
public enum PlotCancelStatus {
	Continue = 0,
	Cancelled = 1
}
public enum SheetCancelStatus {
	Continue = 0,
	Cancelled = 1
}
public enum SheetType {
	SingleDwf = 0,
	MultiDwf = 1
}
}
