// Stand-in for the CAD program's native civil API (CivApi): the slope formulas of each format, TIN
// surfaces with their vertices, edges, triangles and constraints, the infos of a drawing's civil
// objects and their conversion into plain entities; the opaque native types and enums.
using System;
using System.Collections.Generic;

using Teigha.DatabaseServices;

internal struct GradingRuleImp { }
internal struct GradingOffsetRuleImp { }
internal struct GradingSurfaceRuleImp { }
internal struct TinSurfaceImp { }
internal struct TinSurfaceVertexImp { }
internal struct TinSurfaceEdgeImp { }
internal struct TinSurfaceTriangleImp { }
internal struct TinSurfaceConstraintImp { }
internal struct TinSurfaceBoundaryImp { }
internal struct TinSurfaceBreaklineImp { }
internal struct TinSurfaceWallImp { }
internal struct CyvivikCivil3dEntityInfo { }

internal enum ETinSlopeFormat
{
  NoFormat = 0,
  Percent = 1,
  Degrees = 2
}

internal enum ETinIntersectionElevation
{
  None = 0,
  Average = 1
}

internal enum ETinWallSide
{
  Left = 0,
  Right = 1
}

internal static unsafe class CivApi
{
  #region Slopes

  /// <summary>
  /// A slope in the given format to its angle in radians; NoFormat is no slope format and is refused.
  /// </summary>
  internal static double ConvertSlopeToRad(ETinSlopeFormat format, double slope)
  {
    switch (format)
    {
      case ETinSlopeFormat.Percent:
        return Math.Atan(slope / 100);
      case ETinSlopeFormat.Degrees:
        return slope * Math.PI / 180;
    }
    throw new ArgumentOutOfRangeException("format");
  }

  internal static double ConvertRadToSlope(ETinSlopeFormat format, double angle)
  {
    switch (format)
    {
      case ETinSlopeFormat.Percent:
        return Math.Tan(angle) * 100;
      case ETinSlopeFormat.Degrees:
        return angle * 180 / Math.PI;
    }
    throw new ArgumentOutOfRangeException("format");
  }

  #endregion

  #region TIN surfaces

  private sealed class Tin
  {
    internal double[][] Points;
    internal int[][] Triangles;
    internal ulong LastId;
    internal readonly List<IntPtr> Owned = new List<IntPtr>();
  }

  /// <summary>
  /// A vertex or triangle: its surface's block and its index there (the 16 bytes the library
  /// allocates for a vertex). An edge is two vertices.
  /// </summary>
  private struct Ref
  {
    internal IntPtr Surface;
    internal long Index;
  }

  /// <summary>
  /// Hook: the host builds a TIN surface from points (x, y, z) and triangles (three point indices).
  /// </summary>
  internal static TinSurfaceImp* CreateSurface(double[][] points, int[][] triangles)
  {
    void* surface = NativeHeap.Alloc(0);
    NativeHeap.SetState(surface, new Tin { Points = points, Triangles = triangles });
    return (TinSurfaceImp*)surface;
  }

  /// <summary>
  /// Hook: the host hands out the edge from one point of a surface to another.
  /// </summary>
  internal static TinSurfaceEdgeImp* GetSurfaceEdge(TinSurfaceImp* surface, int from, int to)
  {
    Ref* edge = (Ref*)Own(surface, (ulong)(2 * sizeof(Ref)));
    edge[0] = new Ref { Surface = new IntPtr(surface), Index = from };
    edge[1] = new Ref { Surface = new IntPtr(surface), Index = to };
    return (TinSurfaceEdgeImp*)edge;
  }

  /// <summary>
  /// Hook: the host adds a constraint of a type and kind (its boundary, breakline or wall type) to a
  /// surface and hands it out; it is stored on the surface, so db-resident.
  /// </summary>
  internal static TinSurfaceConstraintImp* AddConstraint(TinSurfaceImp* surface, int type, int kind)
  {
    void* constraint = Own(surface, 0);
    NativeHeap.SetState(constraint, new Constraint { Type = type, Kind = kind, Id = ++NativeHeap.Find<Tin>(surface).LastId, DbResident = true });
    return (TinSurfaceConstraintImp*)constraint;
  }

  /// <summary>
  /// Frees the surface with everything it handed out.
  /// </summary>
  internal static void DeleteSurface(TinSurfaceImp* surface)
  {
    foreach (IntPtr block in NativeHeap.Find<Tin>(surface).Owned)
      NativeHeap.Free(block.ToPointer());
    NativeHeap.Free(surface);
  }

  private static void* Own(void* surface, ulong size)
  {
    void* block = NativeHeap.Alloc(size);
    NativeHeap.Find<Tin>(surface).Owned.Add(new IntPtr(block));
    return block;
  }

  private static Tin SurfaceOf(void* obj)
  {
    return NativeHeap.Find<Tin>(((Ref*)obj)->Surface.ToPointer());
  }

  private static double[] Point(TinSurfaceVertexImp* vertex)
  {
    return SurfaceOf(vertex).Points[((Ref*)vertex)->Index];
  }

  /// <summary>
  /// The triangles that use the vertex, in the surface's order.
  /// </summary>
  private static List<int> Around(TinSurfaceVertexImp* vertex)
  {
    Tin tin = SurfaceOf(vertex);
    List<int> around = new List<int>();
    for (int t = 0; t < tin.Triangles.Length; t++)
      if (Array.IndexOf(tin.Triangles[t], (int)((Ref*)vertex)->Index) >= 0)
        around.Add(t);
    return around;
  }

  internal static bool IsPointValid(TinSurfaceVertexImp* vertex)
  {
    Tin tin = SurfaceOf(vertex);
    long index = ((Ref*)vertex)->Index;
    return tin != null && index >= 0 && index < tin.Points.Length;
  }

  internal static TinSurfaceVertexImp* CopyPoint(TinSurfaceVertexImp* copy, TinSurfaceVertexImp* vertex)
  {
    *(Ref*)copy = *(Ref*)vertex;
    return copy;
  }

  /// <summary>
  /// Orders points by x, then y, then z.
  /// </summary>
  internal static int ComparePoints(TinSurfaceVertexImp* a, TinSurfaceVertexImp* b)
  {
    double[] p = Point(a), q = Point(b);
    for (int i = 0; i < 3; i++)
      if (p[i] != q[i])
        return p[i].CompareTo(q[i]);
    return 0;
  }

  internal static ulong GetPointHash(TinSurfaceVertexImp* vertex)
  {
    double[] p = Point(vertex);
    return (ulong)((p[0].GetHashCode() * 31 + p[1].GetHashCode()) * 31 + p[2].GetHashCode());
  }

  internal static int GetPointTriangleCount(TinSurfaceVertexImp* vertex)
  {
    return Around(vertex).Count;
  }

  internal static TinSurfaceTriangleImp* GetPointTriangle(TinSurfaceVertexImp* vertex, int index)
  {
    Ref* triangle = (Ref*)Own(((Ref*)vertex)->Surface.ToPointer(), (ulong)sizeof(Ref));
    *triangle = new Ref { Surface = ((Ref*)vertex)->Surface, Index = Around(vertex)[index] };
    return (TinSurfaceTriangleImp*)triangle;
  }

  internal static TinSurfaceVertexImp* GetEdgeFirstVertex(TinSurfaceEdgeImp* edge)
  {
    return (TinSurfaceVertexImp*)edge;
  }

  internal static TinSurfaceVertexImp* GetEdgeSecondVertex(TinSurfaceEdgeImp* edge)
  {
    return (TinSurfaceVertexImp*)((Ref*)edge + 1);
  }

  /// <summary>
  /// An edge is valid when both ends are points of the surface and a triangle has both.
  /// </summary>
  internal static bool IsEdgeValid(TinSurfaceEdgeImp* edge)
  {
    TinSurfaceVertexImp* a = GetEdgeFirstVertex(edge), b = GetEdgeSecondVertex(edge);
    return IsPointValid(a) && IsPointValid(b) && Around(a).Exists(Around(b).Contains);
  }

  /// <summary>
  /// Edges have no direction: each is ordered by its smaller end, then its larger.
  /// </summary>
  internal static int CompareEdges(TinSurfaceEdgeImp* a, TinSurfaceEdgeImp* b)
  {
    TinSurfaceVertexImp* a1 = GetEdgeFirstVertex(a), a2 = GetEdgeSecondVertex(a);
    TinSurfaceVertexImp* b1 = GetEdgeFirstVertex(b), b2 = GetEdgeSecondVertex(b);
    if (ComparePoints(a1, a2) > 0)
    {
      TinSurfaceVertexImp* t = a1; a1 = a2; a2 = t;
    }
    if (ComparePoints(b1, b2) > 0)
    {
      TinSurfaceVertexImp* t = b1; b1 = b2; b2 = t;
    }
    int c = ComparePoints(a1, b1);
    return c != 0 ? c : ComparePoints(a2, b2);
  }

  internal static ulong GetEdgeHash(TinSurfaceEdgeImp* edge)
  {
    return GetPointHash(GetEdgeFirstVertex(edge)) ^ GetPointHash(GetEdgeSecondVertex(edge));
  }

  internal static bool IsTriangleValid(TinSurfaceTriangleImp* triangle)
  {
    Tin tin = SurfaceOf(triangle);
    long index = ((Ref*)triangle)->Index;
    return tin != null && index >= 0 && index < tin.Triangles.Length;
  }

  internal static TinSurfaceTriangleImp* CopyTriangle(TinSurfaceTriangleImp* triangle)
  {
    Ref* copy = (Ref*)Own(((Ref*)triangle)->Surface.ToPointer(), (ulong)sizeof(Ref));
    *copy = *(Ref*)triangle;
    return (TinSurfaceTriangleImp*)copy;
  }

  internal static int CompareTriangles(TinSurfaceTriangleImp* a, TinSurfaceTriangleImp* b)
  {
    return ((Ref*)a)->Index.CompareTo(((Ref*)b)->Index);
  }

  internal static ulong GetTriangleHash(TinSurfaceTriangleImp* triangle)
  {
    return (ulong)((Ref*)triangle)->Index;
  }

  #endregion

  #region TIN constraints

  private sealed class Constraint
  {
    internal int Type;
    internal int Kind;
    internal ulong Id;
    internal bool DbResident;
    internal double MidOrdinateDistance;
    internal ETinIntersectionElevation IntersectionElevation;
    internal double Height;
    internal ETinWallSide Side;

    internal Constraint Clone()
    {
      Constraint clone = (Constraint)MemberwiseClone();
      clone.DbResident = false;
      return clone;
    }
  }

  private static Constraint Of(void* constraint)
  {
    return NativeHeap.Find<Constraint>(constraint);
  }

  /// <summary>
  /// A standalone copy of the constraint (not db-resident), which the caller frees.
  /// </summary>
  internal static IntPtr CloneConstraint(void* constraint)
  {
    void* clone = NativeHeap.Alloc(0);
    NativeHeap.SetState(clone, Of(constraint).Clone());
    return new IntPtr(clone);
  }

  internal static void DeleteConstraint(TinSurfaceConstraintImp* constraint)
  {
    NativeHeap.Free(constraint);
  }

  internal static int GetConstraintType(TinSurfaceConstraintImp* constraint)
  {
    return Of(constraint).Type;
  }

  internal static ulong GetConstraintId(TinSurfaceConstraintImp* constraint)
  {
    return Of(constraint).Id;
  }

  internal static double GetMidOrdinateDistance(TinSurfaceConstraintImp* constraint)
  {
    return Of(constraint).MidOrdinateDistance;
  }

  internal static void SetMidOrdinateDistance(TinSurfaceConstraintImp* constraint, double distance)
  {
    Of(constraint).MidOrdinateDistance = distance;
  }

  internal static bool IsConstraintDbResident(TinSurfaceConstraintImp* constraint)
  {
    return Of(constraint).DbResident;
  }

  internal static int GetBoundaryType(TinSurfaceBoundaryImp* boundary)
  {
    return Of(boundary).Kind;
  }

  internal static int GetBreaklineType(TinSurfaceBreaklineImp* breakline)
  {
    return Of(breakline).Kind;
  }

  internal static ETinIntersectionElevation GetIntersectionElevation(TinSurfaceBreaklineImp* breakline)
  {
    return Of(breakline).IntersectionElevation;
  }

  internal static void SetIntersectionElevation(TinSurfaceBreaklineImp* breakline, ETinIntersectionElevation elevation)
  {
    Of(breakline).IntersectionElevation = elevation;
  }

  internal static int GetWallType(TinSurfaceWallImp* wall)
  {
    return Of(wall).Kind;
  }

  internal static double GetWallHeight(TinSurfaceWallImp* wall)
  {
    return Of(wall).Height;
  }

  internal static void SetWallHeight(TinSurfaceWallImp* wall, double height)
  {
    Of(wall).Height = height;
  }

  internal static ETinWallSide GetWallSide(TinSurfaceWallImp* wall)
  {
    return Of(wall).Side;
  }

  internal static void SetWallSide(TinSurfaceWallImp* wall, ETinWallSide side)
  {
    Of(wall).Side = side;
  }

  #endregion

  #region Civil objects of a drawing

  private sealed class EntityInfo
  {
    internal Database.Entry Entry;
    internal List<IntPtr> Owned;
  }

  private static Database.Entry EntryOf(CyvivikCivil3dEntityInfo* info)
  {
    return NativeHeap.Find<EntityInfo>(info).Entry;
  }

  private static CyvivikCivil3dEntityInfo* Info(Database.Entry entry, List<IntPtr> owned)
  {
    void* info = NativeHeap.Alloc(0);
    NativeHeap.SetState(info, new EntityInfo { Entry = entry, Owned = owned });
    owned.Add(new IntPtr(info));
    return (CyvivikCivil3dEntityInfo*)info;
  }

  /// <summary>
  /// The infos of the civil objects an id holds: those in a block, else the object itself when it
  /// is civil. The array owns them and the relatives' infos made from them.
  /// </summary>
  internal static CyvivikCivil3dEntityInfo** GetCivil3dEntitiesInfo(ObjectId id, int* count)
  {
    Database.Entry entry = Database.Find(id);
    List<Database.Entry> found = (entry.Block ?? new List<Database.Entry> { entry }).FindAll(e => e.IsCivil);
    List<IntPtr> owned = new List<IntPtr>();
    CyvivikCivil3dEntityInfo** infos = (CyvivikCivil3dEntityInfo**)NativeHeap.Alloc((ulong)(found.Count * sizeof(void*)));
    NativeHeap.SetState(infos, owned);
    for (int i = 0; i < found.Count; i++)
      infos[i] = Info(found[i], owned);
    *count = found.Count;
    return infos;
  }

  internal static void DeleteCivil3dEntitiesInfo(CyvivikCivil3dEntityInfo** infos)
  {
    foreach (IntPtr info in NativeHeap.Find<List<IntPtr>>(infos))
      NativeHeap.Free(info.ToPointer());
    NativeHeap.Free(infos);
  }

  internal static ObjectId GetEntityInfoId(CyvivikCivil3dEntityInfo* info)
  {
    return EntryOf(info).Id;
  }

  internal static char* GetEntityInfoName(CyvivikCivil3dEntityInfo* info)
  {
    return NativeHeap.Chars(info, EntryOf(info).Name);
  }

  internal static char* GetEntityInfoDescription(CyvivikCivil3dEntityInfo* info)
  {
    return NativeHeap.Chars(info, EntryOf(info).Description);
  }

  internal static int GetEntityInfoRelativeCount(CyvivikCivil3dEntityInfo* info)
  {
    return EntryOf(info).Relatives.Count;
  }

  internal static CyvivikCivil3dEntityInfo* GetEntityInfoRelative(CyvivikCivil3dEntityInfo* info, int index)
  {
    EntityInfo state = NativeHeap.Find<EntityInfo>(info);
    return Info(state.Entry.Relatives[index], state.Owned);
  }

  /// <summary>
  /// Draws the plain entities a civil object turns into in its model space (the host has one
  /// conversion mode, so any options convert alike) and returns their ids in a block from
  /// RenmeFenRx.New, which the caller frees.
  /// </summary>
  internal static ObjectId* ConvertCivil3dEntity(ObjectId id, int options, int* count)
  {
    Database.Entry entry = Database.Find(id);
    ObjectId* ids = (ObjectId*)RenmeFen.RenmeFenRx.New((ulong)(entry.Pieces * sizeof(ObjectId)));
    for (int i = 0; i < entry.Pieces; i++)
      ids[i] = entry.Database.AddEntity().Id;
    *count = entry.Pieces;
    return ids;
  }

  #endregion
}
