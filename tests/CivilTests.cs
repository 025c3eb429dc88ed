/*
 * Tests the civil layer on a small native TIN surface and on a drawing database. Most tests build
 * the unit square of Square and wrap it in a TinSurfaceStatic with autoDelete true, so the wrapper
 * frees the native surface. They then hand raw CivApi pointers to the constraint, edge, vertex and
 * triangle wrappers under test. Edge wrappers keep the surface wrapper they were given, and the
 * tests expect them and their vertices and triangles to turn invalid once it is disposed. The
 * converter tests check that listing and converting keep the order in which entities were added.
 */
using System;
using System.Linq;
using Seltevel.Civil;
using Teigha.DatabaseServices;
using Xunit;

namespace Seltevel.Tests
{
  public unsafe class CivilTests
  {
    // A unit square split by its diagonal 0-2: triangles (0, 1, 2) and (0, 2, 3).
    private static TinSurfaceImp* Square()
    {
      // Only vertex 2, at (1, 1), is raised to z = 1. Edge 0-2 borders both triangles, and 0-1,
      // 1-2, 2-3 and 3-0 border one each. Edge 1-3 lies in no triangle, and the edge tests rely on
      // that.
      return CivApi.CreateSurface(
        new[] { new[] { 0.0, 0, 0 }, new[] { 1.0, 0, 0 }, new[] { 1.0, 1, 1 }, new[] { 0.0, 1, 0 } },
        new[] { new[] { 0, 1, 2 }, new[] { 0, 2, 3 } });
    }

    /// <summary>
    /// A 100 percent slope rises 1 per 1 of run, so its angle is atan(1) = π/4, and 90 degrees is
    /// π/2; both directions are checked to 12 decimal places.
    /// </summary>
    [Fact]
    public void SlopesConvertToAnglesAndBackWhileNoFormatPassesThrough()
    {
      Assert.Equal(Math.PI / 4, GradingRule.ConvertSlopeToRad(GradingFormat.Percent, 100), 12);
      Assert.Equal(100, GradingRule.ConvertRadToSlope(GradingFormat.Percent, Math.PI / 4), 12);
      Assert.Equal(Math.PI / 2, GradingRule.ConvertSlopeToRad(GradingFormat.Degrees, 90), 12);
      Assert.Equal(90, GradingRule.ConvertRadToSlope(GradingFormat.Degrees, Math.PI / 2), 12);
      // NoFormat passes the value through unchanged, so equality is exact.
      Assert.Equal(3.5, GradingRule.ConvertSlopeToRad(GradingFormat.NoFormat, 3.5));
      Assert.Equal(3.5, GradingRule.ConvertRadToSlope(GradingFormat.NoFormat, 3.5));
    }

    [Fact]
    public void ConstraintPropertiesAreReadAndWritten()
    {
      TinSurfaceImp* imp = Square();
      using var surface = new TinSurfaceStatic(new IntPtr(imp), true);
      // AddConstraint takes the constraint type and its subtype as plain ints and returns an
      // untyped pointer, which is cast to the matching constraint struct.
      var boundary = new TinSurfaceBoundary((TinSurfaceBoundaryImp*)CivApi.AddConstraint(imp, (int)TinConstraintType.Boundary, (int)TinBoundaryType.Hide));
      var breakline = new TinSurfaceBreakline((TinSurfaceBreaklineImp*)CivApi.AddConstraint(imp, (int)TinConstraintType.Breakline, (int)TinBreaklineType.NonDestructive));
      var wall = new TinSurfaceWall((TinSurfaceWallImp*)CivApi.AddConstraint(imp, (int)TinConstraintType.Wall, (int)TinWallType.Projected));

      Assert.Equal(TinConstraintType.Boundary, boundary.ConstraintType);
      Assert.Equal(TinBoundaryType.Hide, boundary.BoundaryType);
      Assert.Equal(TinConstraintType.Breakline, breakline.ConstraintType);
      Assert.Equal(TinBreaklineType.NonDestructive, breakline.BreaklineType);
      Assert.Equal(TinConstraintType.Wall, wall.ConstraintType);
      Assert.Equal(TinWallType.Projected, wall.WallType);
      // On a fresh surface the ids are expected to run 1, 2, 3 in the order of adding.
      Assert.Equal(new ulong[] { 1, 2, 3 }, new[] { boundary.ConstraintId, breakline.ConstraintId, wall.ConstraintId });
      Assert.False(wall.IsDbResident);

      boundary.MidOrdinateDistance = 0.25;
      breakline.IntersectionElevation = TinIntersectionElevation.Average;
      wall.Height = 2.5;
      wall.WallSide = TinWallSide.Right;
      Assert.Equal(0.25, boundary.MidOrdinateDistance);
      Assert.Equal(TinIntersectionElevation.Average, breakline.IntersectionElevation);
      Assert.Equal(2.5, wall.Height);
      Assert.Equal(TinWallSide.Right, wall.WallSide);
      boundary.Dispose();
      breakline.Dispose();
      wall.Dispose();
    }

    [Fact]
    public void EachConstraintWrapperOwnsItsOwnCopy()
    {
      TinSurfaceImp* imp = Square();
      using var surface = new TinSurfaceStatic(new IntPtr(imp), true);
      // Both wrappers are built over the same native wall. The second still reads height 0 and
      // side Left after the first set height 4 and was disposed, so each wrapper is expected to
      // hold its own copy.
      var native = (TinSurfaceWallImp*)CivApi.AddConstraint(imp, (int)TinConstraintType.Wall, (int)TinWallType.Normal);
      var first = new TinSurfaceWall(native);
      first.Height = 4;
      first.Dispose();
      using var second = new TinSurfaceWall(native);
      Assert.Equal(0, second.Height);
      Assert.Equal(TinWallSide.Left, second.WallSide);
    }

    [Fact]
    public void EdgesReachVerticesAndTrianglesUntilTheSurfaceIsDisposed()
    {
      TinSurfaceImp* imp = Square();
      // No using here, because the test disposes the surface midway.
      var surface = new TinSurfaceStatic(new IntPtr(imp), true);
      var diagonal = new TinSurfaceEdge(surface, CivApi.GetSurfaceEdge(imp, 0, 2));
      var side = new TinSurfaceEdge(surface, CivApi.GetSurfaceEdge(imp, 0, 1));

      Assert.True(diagonal.IsValid);
      // Vertex 0 lies in (0, 1, 2) and (0, 2, 3), so it lists two triangles; vertex 1, the far end
      // of edge 0-1, lies only in (0, 1, 2).
      Assert.Equal(2, diagonal.Vertex1.Triangles.Count());
      Assert.Single(side.Vertex2.Triangles);
      Assert.NotNull(diagonal.Triangle2);
      Assert.NotEqual(diagonal.Triangle1, diagonal.Triangle2);
      // Wrappers reached through different edges over one native triangle or vertex compare equal
      // and hash alike; edge 0-1 is on the border, so it has no second triangle.
      Assert.Equal(diagonal.Triangle1, side.Triangle1);
      Assert.Equal(diagonal.Triangle1.GetHashCode(), side.Triangle1.GetHashCode());
      Assert.Null(side.Triangle2);
      Assert.Equal(diagonal.Vertex1, side.Vertex1);
      Assert.Equal(diagonal.Vertex1.GetHashCode(), side.Vertex1.GetHashCode());
      Assert.NotEqual(diagonal.Vertex2, side.Vertex2);

      var reversed = new TinSurfaceEdge(surface, CivApi.GetSurfaceEdge(imp, 2, 0));
      // Edge 2-0 equals 0-2, and edge 0-1 is expected to order before 0-2.
      Assert.Equal(diagonal, reversed);
      Assert.Equal(diagonal.GetHashCode(), reversed.GetHashCode());
      Assert.True(side.CompareTo(diagonal) < 0);
      Assert.True(diagonal.CompareTo(side) > 0);

      TinSurfaceVertex vertex = side.Vertex1;
      TinSurfaceTriangle triangle = side.Triangle1;
      surface.Dispose();
      Assert.False(side.IsValid);
      Assert.False(vertex.IsValid);
      Assert.False(triangle.IsValid);
      Assert.Throws<InvalidOperationException>(() => side.Vertex2);
      Assert.Throws<InvalidOperationException>(() => side.Triangle1);
    }

    [Fact]
    public void AnEdgeNoTriangleHasIsInvalidAndEdgesCompareOnlyWithinASurface()
    {
      TinSurfaceImp* imp = Square();
      using var surface = new TinSurfaceStatic(new IntPtr(imp), true);
      using var other = new TinSurfaceStatic(new IntPtr(Square()), true);
      var across = new TinSurfaceEdge(surface, CivApi.GetSurfaceEdge(imp, 1, 3));
      var side = new TinSurfaceEdge(surface, CivApi.GetSurfaceEdge(imp, 0, 1));

      // Edge 1-3 is in neither triangle, so it is invalid and reading its vertices throws.
      Assert.False(across.IsValid);
      Assert.Throws<InvalidOperationException>(() => across.Vertex1);
      // Comparing with null throws, while an edge of another surface compares as 0 even though 0-1
      // orders before 0-2 within one surface.
      Assert.Throws<ArgumentException>(() => side.CompareTo(null));
      Assert.Equal(0, side.CompareTo(new TinSurfaceEdge(other, CivApi.GetSurfaceEdge(other.GetImpObj(), 0, 2))));
      Assert.False(new TinSurfaceEdge(null, CivApi.GetSurfaceEdge(imp, 0, 1)).IsValid);
    }

    [Fact]
    public void TheConverterListsAndConvertsTheCivilObjectsOfADrawing()
    {
      var db = new Database();
      // The last argument matches the number of entities the test expects Convert to yield for
      // that object: 2 for the alignment, 1 for the profile.
      ObjectId alignment = db.AddCivil3dEntity("Alignment - (1)", "Centerline", 2);
      ObjectId profile = db.AddCivil3dEntity("Profile - (1)", "Existing ground", 1);
      // Relating both ways makes each object list the other; the profile's relative must be the
      // very alignment object the listing returned.
      Database.Relate(alignment, profile);
      Database.Relate(profile, alignment);
      var converter = new Civil3DConverter(db);

      var objects = converter.GetCivil3DObjects().ToList();
      Assert.Equal(new[] { alignment, profile }, objects.Select(o => o.Id));
      Assert.Equal("Alignment - (1)", objects[0].Name);
      Assert.Equal("Existing ground", objects[1].Description);
      Civil3DObject related = Assert.Single(objects[0].Relatives);
      Assert.Equal(profile, related.Id);
      Assert.Same(objects[0], Assert.Single(related.Relatives));

      var conversions = converter.Convert().ToList();
      Assert.Equal(new[] { alignment, profile }, conversions.Select(c => c.Source.Id));
      Assert.Equal(2, conversions[0].Result.Count);
      Assert.Equal(1, conversions[1].Result.Count);
      Assert.NotEqual(conversions[0].Result[0], conversions[0].Result[1]);
      // The plain entities now in model space are no civil objects.
      Assert.Equal(2, converter.GetCivil3DObjects().Count());
      // A converter over one converted plain entity lists null rather than an empty sequence, but
      // converts to an empty sequence.
      Assert.Null(new Civil3DConverter(conversions[0].Result[0]).GetCivil3DObjects());
      Assert.Empty(new Civil3DConverter(conversions[0].Result[0]).Convert());
    }

    [Fact]
    public void TheConverterFollowsTheCallersCollectionAndOneEntity()
    {
      var db = new Database();
      ObjectId profile = db.AddCivil3dEntity("Profile - (1)", "Existing ground", 3);
      var sources = new ObjectIdCollection();
      // The converter reads the caller's collection on each call, so the id added after
      // construction is found.
      var converter = new Civil3DConverter(sources);
      Assert.Null(converter.GetCivil3DObjects());
      sources.Add(profile);
      Assert.Equal(profile, Assert.Single(converter.GetCivil3DObjects()).Id);

      Civil3DConversion conversion = Assert.Single(new Civil3DConverter(profile).Convert());
      Assert.Equal(profile, conversion.Source.Id);
      Assert.Equal(3, conversion.Result.Count);
    }
  }
}
