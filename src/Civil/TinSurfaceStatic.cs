using System;

using Teigha.Runtime;

namespace Seltevel.Civil
{
  /// <summary>
  /// Experimental; Can be changed or removed in any release
  /// </summary>
  public class TinSurfaceStatic : DisposableWrapper
  {
    internal unsafe TinSurfaceImp* GetImpObj()
    {
      IntPtr ptr = UnmanagedObject;
      return (TinSurfaceImp*)ptr.ToPointer();
    }
    /// <summary>
    /// Wraps the host's native surface; once disposed, the edges, triangles and vertices made on it
    /// report IsValid false.
    /// </summary>
    internal TinSurfaceStatic(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    protected override unsafe void DeleteUnmanagedObject()
    {
      CivApi.DeleteSurface(GetImpObj());
    }
  }
}
