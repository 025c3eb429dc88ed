/*
 * Wraps one vertex of a TIN surface and keeps its own native copy of the point, so the wrapper
 * does not depend on the pointer it was given. Comparison, equality and hashing work on that copy
 * through CivApi. Triangles returns fresh triangle wrappers, which TinSurfaceEdge intersects to
 * find the triangles next to an edge.
 */
using System;
using System.Collections.Generic;

using Teigha.Runtime;

namespace Seltevel.Civil
{
  /// <summary>
  /// Experimental; Can be changed or removed in any release
  /// </summary>
#pragma warning disable 660,661 //define GetHasCode,Equals
  public class TinSurfaceVertex : TinSurfaceObject, IComparable<TinSurfaceVertex>
  {

    #region Helper Methods

    internal unsafe TinSurfaceVertexImp* GetImpObj()
    {
      return m_imp;
    }
    internal unsafe TinSurfaceVertex(TinSurfaceStatic surface, TinSurfaceVertexImp* imp) : base(surface)
    {
      // Space for the copy comes from RenmeFenRx.New. If that returns null, m_imp stays null and
      // IsValid then reports false.
      TinSurfaceVertexImp* copy = (TinSurfaceVertexImp*)RenmeFen.RenmeFenRx.New(16);
      m_imp = copy != null ? CivApi.CopyPoint(copy, imp) : null;
    }
    public virtual int CompareTo(TinSurfaceVertex rhs)
    {
      if (rhs == null)
        throw new System.ArgumentException();
      // Vertices from different surfaces compare as 0, which Equals reads as equal.
      if (Surface != rhs.Surface)
        return 0;
      unsafe
      {
        return CivApi.ComparePoints(m_imp, rhs.m_imp);
      }
    }
    public override bool Equals(object rhs)
    {
      if (rhs == null)
        return false;
      if (object.ReferenceEquals(this, rhs))
        return true;
      TinSurfaceVertex vertex = rhs as TinSurfaceVertex;
      if (vertex != null)
        return CompareTo(vertex) == 0;
      return false;
    }
    public unsafe override int GetHashCode()
    {
      return (int)CivApi.GetPointHash(m_imp);
    }

    #endregion

    public unsafe bool IsValid
    {
      get {
        if (m_imp == null)
          return false;
        if ((Surface != null) && !Surface.IsDisposed)
        {
          return CivApi.IsPointValid(m_imp);
        }
        return false;
      }
    }

    /// <summary>
    /// The triangles around this vertex in the surface's order, each a new wrapper; throws
    /// InvalidOperationException when the vertex is no longer valid.
    /// </summary>
    public unsafe IEnumerable<TinSurfaceTriangle> Triangles
    {
      get
      {
        if (!IsValid)
          throw new System.InvalidOperationException();
        // Each triangle is fetched by index from the native point. Every read of this property
        // builds new wrappers, so two reads give distinct objects that still compare equal.
        int count = CivApi.GetPointTriangleCount(m_imp);
        TinSurfaceTriangle[] triangles = new TinSurfaceTriangle[count];
        for (int i = 0; i < count; i++)
          triangles[i] = new TinSurfaceTriangle(Surface, CivApi.GetPointTriangle(m_imp, i));
        // The array is filled before it is returned, so the list reflects the surface at the
        // moment of the call, not at enumeration time.
        return triangles;
      }
    }

    private unsafe TinSurfaceVertexImp *m_imp;
  };
}
