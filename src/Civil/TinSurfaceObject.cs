namespace Seltevel.Civil
{
  /// <summary>
  /// Experimental; Can be changed or removed in any release
  /// </summary>
  public abstract class TinSurfaceObject
  {
    /// <summary>
    /// Made with the surface the object belongs to; its validity follows that surface.
    /// </summary>
    internal TinSurfaceObject(TinSurfaceStatic surface)
    {
      m_surface = surface;
    }

    public TinSurfaceStatic Surface
    {
      get { return m_surface; }
    }

    private TinSurfaceStatic m_surface;
  }
}
