/*
 * Wraps one wall constraint of a TIN surface as a native clone that the wrapper owns. Its wall
 * type can be read, and its height and side can be read and written, all through CivApi on that
 * clone.
 */
using System;

using Teigha.Runtime;

namespace Seltevel.Civil
{
  /// <summary>
  /// Experimental; Can be changed or removed in any release
  /// </summary>
  public class TinSurfaceWall : TinSurfaceConstraint
  {
    #region Helper Methods

    internal unsafe TinSurfaceWallImp* GetImpObj()
    {
        IntPtr ptr = UnmanagedObject;
      return (TinSurfaceWallImp*)ptr.ToPointer();
    }
    /// <summary>
    /// The given native wall is cloned, and the base class frees that clone when the wrapper is
    /// disposed.
    /// </summary>
    internal unsafe TinSurfaceWall(TinSurfaceWallImp* imp) : base(CivApi.CloneConstraint(imp), true)
    {
    }

    #endregion

    public TinWallType WallType
    {
      get
      {
        unsafe
        {
          return (TinWallType)CivApi.GetWallType(GetImpObj());
        }
      }
    }
    public double Height
    {
      get
      {
        unsafe
        {
          return CivApi.GetWallHeight(GetImpObj());
        }
      }
      set
      {
        unsafe
        {
          CivApi.SetWallHeight(GetImpObj(), value);
        }
      }
    }
    public TinWallSide WallSide 
    {
      get
      {
        unsafe
        {
          return (TinWallSide)CivApi.GetWallSide(GetImpObj());
        }
      }
      set
      {
        unsafe
        {
          // The managed side is cast to the native enum by number, so both enums must keep
          // matching values.
          CivApi.SetWallSide(GetImpObj(), (ETinWallSide)value);
        }
      }
    }
  }
}
