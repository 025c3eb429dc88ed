/*
 * Wraps one breakline constraint of a TIN surface as a native clone that the wrapper owns. The
 * breakline type and a read-write intersection elevation pass straight through to CivApi on that
 * clone.
 */
using System;

using Teigha.Runtime;

namespace Seltevel.Civil
{
  /// <summary>
  /// Experimental; Can be changed or removed in any release
  /// </summary>
  public class TinSurfaceBreakline : TinSurfaceConstraint
  {
    #region Helper Methods

    internal unsafe TinSurfaceBreaklineImp* GetImpObj()
    {
        IntPtr ptr = UnmanagedObject;
      return (TinSurfaceBreaklineImp*)ptr.ToPointer();
    }
    /// <summary>
    /// Clones the given native breakline, and the base class frees that clone when the wrapper is
    /// disposed.
    /// </summary>
    internal unsafe TinSurfaceBreakline(TinSurfaceBreaklineImp* imp) : base(CivApi.CloneConstraint(imp), true)
    {
    }
    #endregion

    public TinBreaklineType BreaklineType
    {
      get
      {
        unsafe
        {
          return (TinBreaklineType)CivApi.GetBreaklineType(GetImpObj());
        }
      }
    }
    public TinIntersectionElevation IntersectionElevation
    {
      get
      {
        unsafe
        {
          return (TinIntersectionElevation)CivApi.GetIntersectionElevation(GetImpObj());
        }
      }

      set
      {
        unsafe
        {
          // The managed enum is cast to the native one by number, so both enums must keep matching
          // values.
          CivApi.SetIntersectionElevation(GetImpObj(), (ETinIntersectionElevation)value);
        }
      }
    }
  }
}
