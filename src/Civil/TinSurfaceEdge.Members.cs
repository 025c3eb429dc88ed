/*
 * Wraps one native edge of a TIN surface. Ordering and hashing are passed to the native API, and
 * Vertex2 wraps the edge's second vertex on the same surface.
 */
namespace Seltevel.Civil
{
  public partial class TinSurfaceEdge
  {
    /// <summary>
    /// The edge keeps only the native pointer, and the surface goes to the base.
    /// </summary>
    internal unsafe TinSurfaceEdge(TinSurfaceStatic surface, TinSurfaceEdgeImp* imp) : base(surface)
    {
      m_imp = imp;
    }

    /// <summary>
    /// As with vertices and triangles, edges on different surfaces compare as 0; a null argument
    /// throws.
    /// </summary>
    public virtual int CompareTo(TinSurfaceEdge rhs)
    {
      if (rhs == null)
        throw new System.ArgumentException();
      // With this return, sorting treats edges from different surfaces as equal.
      if (Surface != rhs.Surface)
        return 0;
      unsafe
      {
        return CivApi.CompareEdges(m_imp, rhs.m_imp);
      }
    }
    public unsafe override int GetHashCode()
    {
      return (int)CivApi.GetEdgeHash(m_imp);
    }

    public unsafe TinSurfaceVertex Vertex2
    {
      get
      {
        // The validity check runs first, so the native pointer is never read for an invalid edge.
        if (!IsValid)
          throw new System.InvalidOperationException();
        return new TinSurfaceVertex(Surface, CivApi.GetEdgeSecondVertex(m_imp));
      }
    }
  }
}
