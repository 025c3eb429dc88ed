/*
 * Wraps one edge of a TIN surface held as a native pointer, and finds the triangles on either side
 * of the edge from its two end vertices. An edge is valid only if the pointer is non-null, its
 * surface is still live, and the native check passes. Vertex1 and both triangle properties throw
 * InvalidOperationException when the edge is not valid. Equals relies on CompareTo, so it compares
 * native edges rather than wrapper instances.
 */
using System;

using Teigha.Runtime;
using System.Linq;
using System.Collections.Generic;

namespace Seltevel.Civil
{
  /// <summary>
  /// Experimental; Can be changed or removed in any release
  /// </summary>
  #pragma warning disable 660,661 //define GetHasCode,Equals
  public partial class TinSurfaceEdge : TinSurfaceObject,IComparable<TinSurfaceEdge>
  {
    #region Helper Methods

    internal unsafe TinSurfaceEdgeImp* GetImpObj()
    {
      return m_imp;
    }
    public override bool Equals(object rhs)
    {
      if (rhs == null)
        return false;
      if (object.ReferenceEquals(this, rhs))
        return true;
      TinSurfaceEdge edge = rhs as TinSurfaceEdge;
      if (edge != null)
        return CompareTo(edge) == 0;
      return false;
    }

    #endregion

    public unsafe bool IsValid
    {
      get
      {
        if (m_imp == null)
          return false;
        // The surface is checked first, so the native pointer is never queried after the surface
        // that owns it has been disposed.
        if ((Surface != null) && !Surface.IsDisposed)
        {
          return CivApi.IsEdgeValid(m_imp);
        }
        return false;
      }
    }

    public unsafe TinSurfaceVertex Vertex1
    {
      get
      {
        if (!IsValid)
          throw new System.InvalidOperationException();
        return new TinSurfaceVertex(Surface, CivApi.GetEdgeFirstVertex(m_imp));
      }
    }
  
    public unsafe TinSurfaceTriangle Triangle1
    {
      get
      {
        TinSurfaceTriangle tr = null;
        if (!IsValid)
          throw new System.InvalidOperationException();
        // The triangles that contain both end vertices are the ones bordering this edge. Intersect
        // matches them through the triangle wrappers' Equals and GetHashCode, which compare native
        // triangles, so separate wrappers from each vertex still match.
        IEnumerable<TinSurfaceTriangle> sharedTris = Vertex1.Triangles.Intersect(Vertex2.Triangles);
        // With one shared triangle, Triangle1 returns it and Triangle2 returns null. With none,
        // both return null.
        if (sharedTris.Count() >= 1)
        {
          TinSurfaceTriangle s = sharedTris.ElementAt(0);
          // Returns a new wrapper over a native copy of the triangle, not the wrapper found by the
          // intersection.
          tr = new TinSurfaceTriangle(Surface, CivApi.CopyTriangle(s.GetImpObj()));
        }
        return tr;
      }
    }

    public unsafe TinSurfaceTriangle Triangle2
    {
      get
      {
        TinSurfaceTriangle tr = null;
        if (!IsValid)
          throw new System.InvalidOperationException();

        IEnumerable<Seltevel.Civil.TinSurfaceTriangle> sharedTris = Vertex1.Triangles.Intersect(Vertex2.Triangles);
        if (sharedTris.Count() >= 2)
        {
          // Intersect keeps the order of Vertex1's triangle list, so that order decides which
          // triangle is first and which is second. sharedTris is evaluated lazily, so Count and
          // ElementAt each run the intersection again.
          TinSurfaceTriangle s = sharedTris.ElementAt(1);
          tr = new TinSurfaceTriangle(Surface, CivApi.CopyTriangle(s.GetImpObj()));
        }
        return tr;
      }
    }

    private unsafe TinSurfaceEdgeImp *m_imp;
  };
}
