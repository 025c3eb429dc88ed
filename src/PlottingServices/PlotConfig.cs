/*
 * Describes the extents of paper media and wraps a native plot configuration. MediaBounds holds a
 * page size and the lower-left and upper-right corners of the printable area. It compares all
 * three points within a tolerance and prints them as one parenthesised group. PlotConfig keeps the
 * native pointer it is given and, on Dispose, runs ReleaseUnmanagedObject using the standard
 * dispose pattern.
 */
using System;
using Teigha.DatabaseServices;
using Teigha.Geometry;

using Teigha.Runtime;

using RenmeFen;

namespace Seltevel.PlottingServices
{
  public class MediaBounds 
  {
   private Point2d m_pgSz;

   public Point2d PageSize
   {
     get { return m_pgSz; }
     set { m_pgSz = value; }
   }
   private Point2d m_printableAreaLF;
   private Point2d m_printableAreaUR;

   public Point2d LowerLeftPrintableArea
   {
     get { return m_printableAreaLF; }
     set { m_printableAreaLF = value; }
   }
   public Point2d UpperRightPrintableArea
   {
     get { return m_printableAreaUR; }
     set { m_printableAreaUR = value; }
   }

   /// <summary>
   /// MediaBounds class constructor
   /// </summary>
   /// <param name="pageSize">Page size</param>
   /// <param name="lowerLeftPrintableArea"> Lower left corner of printable area size</param>
   /// <param name="upperRightPrintableArea">Upper right corner of printable area size</param>
   public MediaBounds(Point2d pageSize, Point2d lowerLeftPrintableArea, Point2d upperRightPrintableArea)
   {
     m_pgSz = pageSize;
     m_printableAreaLF = lowerLeftPrintableArea;
     m_printableAreaUR = upperRightPrintableArea;
   }

   public string ToString(IFormatProvider fProvider)
   {
     // Each point is formatted using fProvider. A null provider, which the parameterless ToString
     // passes, falls back to the current culture.
     return string.Format(fProvider, "({0},{1},{2})", m_pgSz, m_printableAreaLF, m_printableAreaUR);
   }
   public sealed override string ToString()
   {
     return ToString(null);
   }

   public sealed override bool Equals(object obj)
   {
     MediaBounds other = obj as MediaBounds;
     // A null argument, or an object that is not a MediaBounds, is never equal.
     if (object.ReferenceEquals(other, null))
       return false;
     // Uses Tolerance.Global, so two bounds whose points differ by less than the global tolerance
     // count as equal.
     return IsEqualTo(other, Tolerance.Global);
   }

   public bool IsEqualTo(MediaBounds a)
   {
     return IsEqualTo(a, Tolerance.Global);
   }
   public bool IsEqualTo(MediaBounds a, Tolerance tol)
   {
     if (object.ReferenceEquals(a, null))
       return false;
     // All three points must match within tol, so one mismatch makes the bounds unequal.
     return m_pgSz.IsEqualTo(a.m_pgSz, tol) &&
            m_printableAreaLF.IsEqualTo(a.m_printableAreaLF, tol) &&
            m_printableAreaUR.IsEqualTo(a.m_printableAreaUR, tol);
   }
   public static bool operator ==(MediaBounds a, MediaBounds b)
   {
     // Two nulls are equal. A null and a non-null are not, because IsEqualTo returns false when
     // its argument is null.
     if (object.ReferenceEquals(a, null))
       return object.ReferenceEquals(b, null);
     return a.IsEqualTo(b, Tolerance.Global);
   }
   public static bool operator !=(MediaBounds a, MediaBounds b)
   {
     return !(a == b);
   }

  }
  public sealed partial class PlotConfig: IDisposable
  {
    unsafe internal PlotConfig(AcPlPlotConfig* p_AcPlCnf)
   {
     // The pointer is stored as given; this constructor neither copies nor allocates anything.
     p_AcPlConf = p_AcPlCnf;
   }

   unsafe internal AcPlPlotConfig* GetImpObj()
   {
     return p_AcPlConf;
   }

   private void Dispose(bool disposing)
   {
     // ReleaseUnmanagedObject runs only when disposing is true, which the public Dispose always
     // passes.
     if (disposing)
     {
       ReleaseUnmanagedObject();
     }
    }
    public  void Dispose()
    {
      Dispose(true);
      // SuppressFinalize stops the runtime from finalizing an instance that has already been
      // disposed.
      GC.SuppressFinalize(this);
    }
    unsafe private  AcPlPlotConfig *p_AcPlConf = null;
  };
}
