/*
 * Abstract base for TIN surface constraint wrappers such as boundaries, breaklines and walls. Each
 * derived constructor passes this base a native clone with autoDelete set, and the base frees it
 * through CivApi.DeleteConstraint when the wrapper is disposed. The shared properties read or
 * write the constraint's type, id and mid-ordinate distance, and report whether it lives in a
 * database. Because each wrapper works on its own clone, changes made through the setters reach
 * only that clone.
 */
using System;

using Teigha.Runtime;

namespace Seltevel.Civil
{
  /// <summary>
  /// Experimental; Can be changed or removed in any release
  /// </summary>
  public abstract class TinSurfaceConstraint : DisposableWrapper
  {
    /// <summary>
    /// Each derived GetImpObj reads this same UnmanagedObject pointer as its own native constraint
    /// type.
    /// </summary>
    internal unsafe TinSurfaceConstraintImp* GetImpObj()
    {
      IntPtr ptr = UnmanagedObject;
      return (TinSurfaceConstraintImp*)ptr.ToPointer();
    }
    internal TinSurfaceConstraint(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }
    /// <summary>
    /// Frees the clone this wrapper owns.
    /// </summary>
    protected override unsafe void DeleteUnmanagedObject()
    {
      CivApi.DeleteConstraint(GetImpObj());
    }

    public TinConstraintType ConstraintType
    {
      get
      {
        unsafe
        {
          return (TinConstraintType)CivApi.GetConstraintType(GetImpObj());
        }
      }
    }
    public ulong ConstraintId
    {
      get
      {
        unsafe
        {
          return CivApi.GetConstraintId(GetImpObj());
        }
      }
    }
    public double MidOrdinateDistance
    {
      get
      {
        unsafe
        {
          return CivApi.GetMidOrdinateDistance(GetImpObj());
        }
      }

      set
      {
        unsafe
        {
          CivApi.SetMidOrdinateDistance(GetImpObj(), value);
        }
      }
    }
    public bool IsDbResident
    {
      get
      {
        unsafe
        {
          return CivApi.IsConstraintDbResident(GetImpObj());
        }
      }
    }
  }
}
