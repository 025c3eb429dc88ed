/*
 * Wraps one triangle of a TIN surface as a native pointer tied to its surface. Ordering, equality
 * and hashing are handed to CivApi, so separate wrappers of the same native triangle compare equal
 * and hash alike. This is what lets TinSurfaceEdge intersect triangle lists from two vertices.
 */
using System;

using Teigha.Runtime;

namespace Seltevel.Civil
{
  /// <summary>
  /// Experimental; Can be changed or removed in any release
  /// </summary>
  #pragma warning disable 660,661 //define GetHasCode,Equals
  public class TinSurfaceTriangle : TinSurfaceObject,IComparable<TinSurfaceTriangle>
  {
    #region Helper Methods

    internal unsafe TinSurfaceTriangleImp* GetImpObj()
    {
      return m_imp;
    }
    /// <summary>
    /// Keeps the native triangle as handed in.
    /// </summary>
    internal unsafe TinSurfaceTriangle(TinSurfaceStatic surface, TinSurfaceTriangleImp* imp) : base(surface)
    {
      m_imp = imp;
    }

    public virtual int CompareTo(TinSurfaceTriangle rhs)
    {
      if (rhs == null)
        throw new System.ArgumentException();
      // Triangles from different surfaces compare as 0, so Equals reports them as equal without
      // calling the native comparison.
      if (Surface != rhs.Surface)
        return 0;
      unsafe
      {
        // Same-surface ordering is decided entirely by the native comparison, and its result is
        // returned as-is.
        return CivApi.CompareTriangles(m_imp, rhs.m_imp);
      }
    }
    public override bool Equals(object rhs)
    {
      if (rhs == null)
        return false;
      if (object.ReferenceEquals(this, rhs))
        return true;
      TinSurfaceTriangle triangle = rhs as TinSurfaceTriangle;
      if (triangle != null)
        return CompareTo(triangle) == 0;
      return false;
    }
    public unsafe override int GetHashCode()
    {
      // The native hash is cast to int so that hash-based sets, like the one Intersect builds,
      // group equal triangles together.
      return (int)CivApi.GetTriangleHash(m_imp);
    }
    #endregion

    public unsafe bool IsValid
    {
      get
      {
        if (m_imp == null)
          return false;
        // The surface check runs first, so no native call is made once the owning surface has been
        // disposed.
        if ((Surface != null) && !Surface.IsDisposed)
          return CivApi.IsTriangleValid(m_imp);
        return false;
      }
    }

    private unsafe TinSurfaceTriangleImp *m_imp;
  };
}
