/*
 * Unit tests for the geometry library: axis helpers, 3D boxes (Boundaries), circles in space and
 * in the plane, planar rectangles, lines, and the mesh topology types. Each fact builds small
 * values whose expected results can be worked out by hand. Vectors are compared with Near from
 * Scene, which allows an error below 1e-4, and Vector2 results reach it through the implicit
 * conversion to Vector3. Scalars are compared with xUnit's precision argument. Deriving from Scene
 * resets the engine before each test, so no test relies on another.
 */
using System;
using System.Linq;
using Data;
using Data.Geometry;
using Data.Geometry.Topology;
using Freya;
using UnityEngine;
using Xunit;
using Circle2 = Data.Geometry.Planar.Circle;
using Line2 = Data.Geometry.Planar.Line;
using Rectangle = Data.Geometry.Planar.Boundaries;

public class GeometryTests : Scene
{
    [Fact]
    public void AxesCycleSelectInterpolateRotateAndCompose()
    {
        Assert.Equal(Axis.Y, Axis.X.Next());
        Assert.Equal(Axis.X, Axis.Z.Next());
        Assert.Equal(Axis.Z, Axis.X.Previous());
        // Only the three defined axis values are accepted, so casting 3 to Axis makes Next throw.
        Assert.Throws<ArgumentOutOfRangeException>(() => ((Axis) 3).Next());
        Assert.Equal(2f, Axis.Y.Select(new Vector3(1, 2, 3)));
        Assert.Equal(6, Axis.Z.Select(new Index3(4, 5, 6)));
        // The box spans 0..4 on x, so t = 0.25 gives x = 1. The other axes stay at the box centre,
        // y = 1 and z = 3.
        Near(new Vector3(1, 1, 3), Axis.X.Interpolate(new Boundaries(Vector3.zero, new Vector3(4, 2, 6)), 0.25f));
        // A negative size still spans x from 0 to 4, so x sits at the centre, 2. With t = 0 the y
        // axis takes its minimum, 0.
        Near(new Vector3(2, 0, 3), Axis.Y.Interpolate(new Boundaries(new Vector3(4, 0, 0), new Vector3(-4, 2, 6)), 0));
        // The rotation for X turns forward to left, not right, and the rotation for Y turns it to
        // down. Z leaves forward unchanged.
        Near(Vector3.left, Axis.X.Rotation() * Vector3.forward);
        Near(Vector3.down, Axis.Y.Rotation() * Vector3.forward);
        Near(Vector3.forward, Axis.Z.Rotation() * Vector3.forward);
        // Both results fit an x + y·4 + z·12 flattening of a 4×3×2 grid, where the three
        // coordinates start along the given axis and follow Next. For Z that means x = 2, y = 1, z
        // = 1, which gives 18. For X it means x = 1, y = 2, z = 1, which gives 21.
        Assert.Equal(18, Axis.Z.Compose(new Index3(4, 3, 2), 1, 2, 1));
        Assert.Equal(21, Axis.X.Compose(new Index3(4, 3, 2), 1, 2, 1));
    }

    [Fact]
    public void BoxVerticesContainmentAndClosestPoints()
    {
        var box = new Boundaries(Vector3.zero, new Vector3(1, 2, 3));
        // Vertex 5 is binary 101, and the expected corner fits bit 0 choosing max x and bit 2
        // choosing max z. Indices run from 0 to 7.
        Near(new Vector3(1, 0, 3), box.GetVertex(5));
        Assert.Throws<IndexOutOfRangeException>(() => box.GetVertex(8));
        // Containment includes the maximum face.
        Assert.True(box.Contains(new Vector3(1, 2, 3)));
        Assert.False(box.Contains(new Vector3(1.1f, 0, 0)));
        Near(new Vector3(1, 0, 0), box.ClosestCorner(new Vector3(2, -1, 1)));
        // Clamping (2, -1, 1) into the box gives (1, 0, 1). The closest corner instead snaps z to
        // 0.
        Near(new Vector3(1, 0, 1), box.ClosestContainedPoint(new Vector3(2, -1, 1)));
        // The inner point is 0.2 from the z = 0 face, closer than it is to any other face, so it
        // is pushed onto that face.
        Near(new Vector3(0.5f, 1, 0), box.ClosestSurfacePoint(new Vector3(0.5f, 1, 0.2f)));
        // The second argument is a size, and a negative size is normalised into Minimum and
        // Maximum.
        var flipped = new Boundaries(new Vector3(5, 0, 0), new Vector3(-2, 1, 1));
        Near(new Vector3(3, 0, 0), flipped.Minimum);
        Near(new Vector3(5, 1, 1), flipped.Maximum);
        Near(new Vector3(5, 0, 0), flipped.ClosestCorner(new Vector3(6, 0, 0)));
        // 4.9 lies 0.1 from the x = 5 face, which is nearer than the faces of the other axes.
        Near(new Vector3(5, 0.5f, 0.5f), flipped.ClosestSurfacePoint(new Vector3(4.9f, 0.5f, 0.5f)));
    }

    [Fact]
    public void BoxExpandJoinSurfaceAndVolume()
    {
        var box = new Boundaries(Vector3.zero, new Vector3(1, 2, 3));
        // Expanding to include (2, -1, 1) gives a minimum of (0, -1, 0) and a maximum of (2, 2,
        // 3). The expected box is written as a position plus the size (2, 3, 3).
        Assert.Equal(new Boundaries(new Vector3(0, -1, 0), new Vector3(2, 3, 3)), box.Expand(new Vector3(2, -1, 1)));
        Assert.Equal(new Boundaries(Vector3.zero, new Vector3(3, 3, 3)), Boundaries.Join(box, new Boundaries(new Vector3(2, 2, 2), new Vector3(1, 1, 1))));
        // Joining nothing has no result and throws.
        Assert.Throws<InvalidOperationException>(() => Boundaries.Join());
        // The surface is 2(1·2 + 2·3 + 1·3) = 22. A negative size component gives the same area.
        Assert.Equal(22f, box.Surface);
        Assert.Equal(22f, new Boundaries(Vector3.zero, new Vector3(-1, 2, 3)).Surface);
        Assert.Equal(6f, box.Volume);
    }

    [Fact]
    public void CircleInSpaceProjectsAndIsBuiltFromPoints()
    {
        // With the normal along z, the point drops onto the plane as (3, 4, 0) and is scaled to
        // radius 2, giving (1.2, 1.6, 0).
        Near(new Vector3(1.2f, 1.6f, 0), new Circle(Vector3.zero, Vector3.forward, 2).Project(new Vector3(3, 4, 5)));
        var through = Circle.FromThreePoints(new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(-1, 0, 0));
        Near(Vector3.zero, through.Center);
        Assert.Equal(1f, through.Radius, 4);
        // The normal fits (b − a) × (c − a) = (0, 0, 2), normalised.
        Near(Vector3.forward, through.Normal);
        // Collinear points have no circumcircle, so the call throws.
        Assert.Throws<ArithmeticException>(() => Circle.FromThreePoints(Vector3.zero, new Vector3(1, 0, 0), new Vector3(2, 0, 0)));
        // The tangent is given at the first point. The centre lies on that point's perpendicular
        // to the tangent and is equally far from both points, which gives (1, -1, 0) and a radius
        // of √2.
        var tangent = Circle.FromPointTangentPoint(Vector3.zero, new Vector3(2, 0, 0), new Vector3(1, 1, 0).normalized);
        Assert.Equal(MathF.Sqrt(2), tangent.Radius, 4);
        Near(new Vector3(1, -1, 0), tangent.Center);
        // A tangent along the chord between the points admits no circle.
        Assert.Throws<ArithmeticException>(() => Circle.FromPointTangentPoint(Vector3.zero, new Vector3(2, 0, 0), new Vector3(1, 0, 0)));
    }

    [Fact]
    public void RectangleCornersContainmentPerimeterAndExpand()
    {
        var rectangle = new Rectangle(Vector2.zero, new Vector2(4, 2));
        // Planar vertices use bit 0 for max x, so index 1 is (4, 0). There are four corners, 0 to
        // 3.
        Near(new Vector2(4, 0), rectangle.GetVertex(1));
        Assert.Throws<IndexOutOfRangeException>(() => rectangle.GetVertex(4));
        Assert.True(rectangle.Contains(new Vector2(4, 2)));
        Assert.False(rectangle.Contains(new Vector2(4.1f, 0)));
        Near(new Vector2(4, 0), rectangle.ClosestCorner(new Vector2(5, 0)));
        Near(new Vector2(4, 0), rectangle.ClosestContainedPoint(new Vector2(5, -1)));
        // The point is 0.8 from the top edge and 1 from the right edge, so it lands on y = 2.
        Near(new Vector2(3, 2), rectangle.ClosestPerimeterPoint(new Vector2(3, 1.2f)));
        // The point is 0.5 from both the right edge and the top edge. The expected result shows
        // the tie going to the x = 4 edge.
        Near(new Vector2(4, 1.5f), rectangle.ClosestPerimeterPoint(new Vector2(3.5f, 1.5f)));
        Assert.Equal(new Rectangle(new Vector2(-1, 0), new Vector2(5, 3)), rectangle.Expand(new Vector2(-1, 3)));
        Assert.Equal(12f, rectangle.Perimeter);
        Assert.Equal(8f, rectangle.Area);
    }

    /// <summary>
    /// A half-line from the origin along +x. ContainsT keeps only t ≥ 0, which filters the
    /// intersection parameters.
    /// </summary>
    private class Ray : ILinear2D
    {
        public Vector2 Origin => Vector2.zero;
        public Vector2 Dir => new Vector2(1, 0);
        public bool ContainsT(float t) => t >= 0;
    }

    [Fact]
    public void CircleMeetsLinesInTwoOneOrNoPoints()
    {
        var circle = new Circle2(Vector2.zero, 1);
        // The points are ordered by line parameter, t = 1 then t = 3.
        var two = circle.Intersection(new Line2(new Vector2(-2, 0), new Vector2(1, 0)));
        Assert.Equal(2, two.count);
        Near(new Vector2(-1, 0), two.a);
        Near(new Vector2(1, 0), two.b);
        var one = circle.Intersection(new Line2(new Vector2(-2, 1), new Vector2(1, 0)));
        Assert.Equal(1, one.count);
        Near(new Vector2(0, 1), one.a);
        Assert.Equal(0, circle.Intersection(new Line2(new Vector2(-2, 2), new Vector2(1, 0))).count);
        Assert.False(circle.Intersects(new Line2(new Vector2(-2, 2), new Vector2(1, 0))));
        // The line meets the circle at t = -1 and t = 1. The ray rejects the negative t, leaving
        // only (1, 0).
        var ray = circle.Intersection(new Ray());
        Assert.Equal(1, ray.count);
        Near(new Vector2(1, 0), ray.a);
    }

    [Fact]
    public void CirclesOverlapTouchOrMiss()
    {
        var circle = new Circle2(Vector2.zero, 1);
        var overlap = circle.Intersection(new Circle2(new Vector2(1, 0), 1));
        Assert.Equal(2, overlap.count);
        // Two unit circles whose centres are 1 apart cross at x = 0.5, y = ±√0.75. The negative-y
        // point comes first.
        Near(new Vector2(0.5f, -MathF.Sqrt(0.75f)), overlap.a);
        Near(new Vector2(0.5f, MathF.Sqrt(0.75f)), overlap.b);
        var touch = circle.Intersection(new Circle2(new Vector2(2, 0), 1));
        Assert.Equal(1, touch.count);
        Near(new Vector2(1, 0), touch.a);
        // Touching from outside counts as intersecting.
        Assert.True(circle.Intersects(new Circle2(new Vector2(2, 0), 1)));
        Assert.False(circle.Intersects(new Circle2(new Vector2(3, 0), 1)));
        // Intersects is about boundaries, so a circle that lies wholly inside another does not
        // intersect it. The zero-count case further down confirms this.
        Assert.False(new Circle2(Vector2.zero, 5).Intersects(new Circle2(new Vector2(1, 0), 1)));
        Assert.Equal(0, circle.Intersection(new Circle2(new Vector2(3, 0), 1)).count);
        Assert.Equal(0, circle.Intersection(new Circle2(new Vector2(0.2f, 0), 0.5f)).count);
    }

    [Fact]
    public void PlanarCircleContainsProjectsConvertsScalesAndIsBuilt()
    {
        var circle = new Circle2(Vector2.zero, 2);
        // Points on the boundary are contained.
        Assert.True(circle.Contains(new Vector2(2, 0)));
        Assert.False(circle.Contains(new Vector2(2, 0.1f)));
        Near(new Vector2(1.2f, 1.6f), circle.Project(new Vector2(3, 4)));
        // Two points are taken as the ends of a diameter, so the centre is their midpoint and the
        // radius is half their distance.
        Assert.Equal(new Circle2(new Vector2(2, 0), 2), Circle2.FromTwoPoints(Vector2.zero, new Vector2(4, 0)));
        var through = Circle2.FromThreePoints(new Vector2(1, 0), new Vector2(0, 1), new Vector2(-1, 0));
        Near(Vector2.zero, through.Center);
        Assert.Equal(1f, through.Radius, 4);
        Assert.Throws<ArithmeticException>(() => Circle2.FromThreePoints(Vector2.zero, new Vector2(1, 0), new Vector2(2, 0)));
        var tangent = Circle2.FromPointTangentPoint(Vector2.zero, new Vector2(2, 0), new Vector2(1, 1));
        Near(new Vector2(1, -1), tangent.Center);
        Assert.Throws<ArithmeticException>(() => Circle2.FromPointTangentPoint(Vector2.zero, new Vector2(2, 0), new Vector2(1, 0)));
        Assert.Equal(1f, Circle2.CircumferenceToRadius(2 * MathF.PI), 4);
        Assert.Equal(MathF.PI, Circle2.CircumferenceToArea(2 * MathF.PI), 4);
        Assert.Equal(1f, Circle2.AreaToRadius(MathF.PI), 4);
        Assert.Equal(2 * MathF.PI, Circle2.AreaToCircumference(MathF.PI), 4);
        Assert.Equal(4 * MathF.PI, circle.Area, 4);
        // Scaling moves the centre as well as the radius, and works from either side of the
        // multiplication.
        Assert.Equal(new Circle2(new Vector2(2, 0), 2), new Circle2(new Vector2(1, 0), 1) * 2);
        Assert.Equal(new Circle2(new Vector2(2, 0), 2), 2 * new Circle2(new Vector2(1, 0), 1));
    }

    [Fact]
    public void LineDistancesProjectionsAndIntersection()
    {
        var line = new Line2(Vector2.zero, new Vector2(2, 0));
        // The direction (2, 0) is not unit length, yet the distance is 5, so the distance is
        // measured in world units. The sign is positive on the +y side.
        Assert.Equal(5f, line.DistanceOnLine(new Vector2(3, 5)), 4);
        Assert.Equal(-5f, line.DistanceOnLine(new Vector2(3, -5)), 4);
        // The t value is measured in direction lengths: 3 / 2 = 1.5.
        Assert.Equal(1.5f, Line2.ProjectPointToLineTValue(Vector2.zero, new Vector2(2, 0), new Vector2(3, 5)));
        Near(new Vector2(3, 0), Line2.ProjectPointToLine(line, new Vector2(3, 5)));
        // The second argument is the plane normal. The signed distance is negative behind the
        // normal.
        Assert.Equal(-5f, Line2.PointToPlaneSignedDistance(Vector2.zero, new Vector2(0, 1), new Vector2(3, -5)));
        Assert.Equal(5f, Line2.PointToPlaneDistance(Vector2.zero, new Vector2(0, 1), new Vector2(3, -5)));
        Near(new Vector2(0.6f, 0.8f), new Line2(Vector2.zero, new Vector2(3, 4)).Normalized.Dir);
        Assert.True(line.Intersect(new Line2(new Vector2(2, -1), new Vector2(0, 1)), out var point));
        Near(new Vector2(2, 0), point);
        // Parallel lines report no intersection.
        Assert.False(line.Intersect(new Line2(new Vector2(0, 1), new Vector2(-1, 0)), out _));
    }

    [Fact]
    public void MeshesAreBuiltFromEachTopology()
    {
        var graph = new Graph(new[] {Vector3.zero, Vector3.up}, new[] {new Color32(1, 2, 3, 4), new Color32(5, 6, 7, 8)}, new[] {0, 1}).Mesh();
        Assert.Equal(MeshTopology.Lines, graph.GetTopology(0));
        Assert.Equal(new[] {0, 1}, graph.GetIndices(0));
        Assert.Equal(5, graph.colors32[1].r);
        // The mesh is built with 32-bit indices.
        Assert.Equal(UnityEngine.Rendering.IndexFormat.UInt32, graph.indexFormat);
        Vector3[] triangle = {Vector3.zero, Vector3.up, new Vector3(1, 0, 0)};
        var hull = new Hull(triangle, new[] {Vector3.forward, Vector3.forward, Vector3.forward}, new[] {0, 1, 2});
        Assert.Equal(MeshTopology.Triangles, hull.Mesh().GetTopology(0));
        Assert.Equal(Vector3.forward, hull.Mesh().normals[2]);
        var model = hull.Color(new Color32(9, 9, 9, 255));
        Assert.All(model.Mesh().colors32, color => Assert.Equal(9, color.g));
        var rebuilt = new Model(triangle, new Vector3[0], model.Colors, new[] {0, 1, 2}).Mesh();
        // With an empty normals array the normals are computed. (b − a) × (c − a) for this
        // triangle is (0, 0, -1).
        Assert.All(rebuilt.normals, normal => Near(new Vector3(0, 0, -1), normal));
        var wire = new Wire(triangle, new[] {0, 1, 1, 2}).Mesh();
        Assert.Equal(MeshTopology.Lines, wire.GetTopology(0));
        Assert.Equal(3, wire.vertices.Length);
    }

    [Fact]
    public void JoinedMeshesShiftTheSecondPartsIndices()
    {
        Vector3[] three = {Vector3.zero, Vector3.up, Vector3.forward};
        Color32[] colors = {new Color32(), new Color32(), new Color32(1, 0, 0, 0)};
        var graph = Graph.Join(new Graph(three, colors, new[] {0, 1}), new Graph(three, colors, new[] {0, 2}));
        // Each second part's indices are shifted by the first part's vertex count, 3, so {0, 2}
        // becomes {3, 5}. Colours are appended in the same order, so index 5 holds the second
        // part's third colour.
        Assert.Equal(new[] {0, 1, 3, 5}, graph.Indices);
        Assert.Equal(1, graph.Colors[5].r);
        Assert.Equal(new[] {0, 1, 2, 3, 4, 5}, Hull.Join(new Hull(three, three, new[] {0, 1, 2}), new Hull(three, three, new[] {0, 1, 2})).Indices);
        var model = Model.Join(new Model(three, three, colors, new[] {2, 1, 0}), new Model(three, three, colors, new[] {2, 1, 0}));
        Assert.Equal(new[] {2, 1, 0, 5, 4, 3}, model.Indices);
        // Normals are concatenated alongside the vertices.
        Assert.Equal(6, model.Normals.Length);
        Assert.Equal(new[] {0, 2, 3, 5}, Wire.Join(new Wire(three, new[] {0, 2}), new Wire(three, new[] {0, 2})).Indices);
    }

    [Fact]
    public void WalkNormalsSegmentsAndSkewer()
    {
        var walk = new Walk(new[] {Vector3.zero, new Vector3(3, 0, 0), new Vector3(1, 1, 0)});
        // The expected first normal is (2, -1, 0) normalised, for the corner at the origin.
        Near(new Vector3(2, -1, 0).normalized, walk.Normals.First());
        var segments = walk.Segments.ToArray();
        Assert.Equal(3, segments.Length);
        // The walk is closed, so a third segment runs from the last point back to the first.
        Assert.Equal(new Segment(new Vector3(1, 1, 0), Vector3.zero), segments[2]);
        var skewer = walk.Skewer;
        // The extent of 3 matches the longest segment, from the origin to (3, 0, 0).
        Assert.Equal(3f, skewer.Extent.magnitude);
        Assert.Contains(Vector3.zero, new[] {skewer.Start, skewer.End});
        // A walk with a single point has no neighbours for a normal, and enumerating its normals
        // throws.
        Assert.Throws<IndexOutOfRangeException>(() => new Walk(new[] {Vector3.zero}).Normals.ToArray());
    }
}
