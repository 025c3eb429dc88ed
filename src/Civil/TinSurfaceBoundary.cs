/*
 * Wraps one boundary constraint of a TIN surface as a native clone that the wrapper owns, and
 * reads its boundary type through CivApi.
 */
using System;

using Teigha.Runtime;

namespace Seltevel.Civil
{
  /// <summary>
  /// Experimental; Can be changed or removed in any release
  /// </summary>
  public class TinSurfaceBoundary : TinSurfaceConstraint
  {
    #region Helper Methods

    internal unsafe TinSurfaceBoundaryImp* GetImpObj()
    {
      IntPtr ptr = UnmanagedObject;
      return (TinSurfaceBoundaryImp*)ptr.ToPointer();
    }
    /// <summary>
    /// The given native boundary is cloned and the wrapper owns the clone through autoDelete, so
    /// the caller's object stays with the caller.
    /// </summary>
    internal unsafe TinSurfaceBoundary(TinSurfaceBoundaryImp* imp) : base(CivApi.CloneConstraint(imp), true)
    {
    }

    #endregion

    public TinBoundaryType BoundaryType
    {
      get
      {
        unsafe
        {
          return (TinBoundaryType)CivApi.GetBoundaryType(GetImpObj());
        }
      }
    }

  }
}
