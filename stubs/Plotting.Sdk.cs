// Stand-in for the parts of the CAD program's managed SDK that plotting uses: 2D points compared
// within a tolerance, the global tolerance, the plot settings wrapper and the wrapper attribute.
using System;

namespace Teigha.Geometry
{
  public struct Tolerance
  {
    internal Tolerance(double equalPoint)
    {
      m_equalPoint = equalPoint;
    }

    public static Tolerance Global
    {
      get { return new Tolerance(1e-10); }
    }

    internal double m_equalPoint;
  }

  public struct Point2d : IFormattable
  {
    public Point2d(double x, double y)
    {
      m_x = x;
      m_y = y;
    }

    /// <summary>
    /// Equal when the distance between the points is within the tolerance.
    /// </summary>
    public bool IsEqualTo(Point2d point, Tolerance tolerance)
    {
      double dx = m_x - point.m_x, dy = m_y - point.m_y;
      return Math.Sqrt(dx * dx + dy * dy) <= tolerance.m_equalPoint;
    }

    public override string ToString()
    {
      return ToString(null, null);
    }

    public string ToString(string format, IFormatProvider provider)
    {
      return string.Format(provider, "({0},{1})", m_x, m_y);
    }

    private double m_x;
    private double m_y;
  }
}

namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Wrapper of a native plot settings object; a new one owns its object.
  /// </summary>
  public class PlotSettings : Teigha.Runtime.DisposableWrapper
  {
    public unsafe PlotSettings() : base(new IntPtr(Module1.NewPlotSettings()), true)
    {
    }
    protected PlotSettings(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    protected override unsafe void DeleteUnmanagedObject()
    {
      NativeHeap.Free(UnmanagedObject.ToPointer());
    }
  }
}

namespace Teigha.Runtime
{
  /// <summary>
  /// Names the native class that a managed wrapper class wraps.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class WrapperAttribute : Attribute
  {
    public WrapperAttribute(string unmanagedClassName)
    {
    }
  }
}
