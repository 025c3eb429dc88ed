using System;

using Teigha.Runtime;

namespace Seltevel.Ifc
{
  /// <summary>
  /// The host's project data of an export, as IFCExportReactor.AdjustProjectData receives it. The
  /// host owns it.
  /// </summary>
  public sealed class IfcProjectData : DisposableWrapper
  {
    internal IfcProjectData(IntPtr unmanagedPointer, bool autoDelete)
      : base(unmanagedPointer, autoDelete)
    {
    }
  }
}
