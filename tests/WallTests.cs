/*
 * Builds a plateau or a pit from box colliders, runs WallBuilder or WallMeshBuilder, and checks
 * the mesh they leave on the wall object. WallMesh requires that one mesh is shared by the
 * MeshFilter and the MeshCollider and that no MeshRenderer is left, so the wall collides but isn't
 * drawn. Points takes the even-indexed vertices, the ground vertex of each pair, and turns them
 * into world positions. The assertions bound how far those points lie from the collider faces they
 * follow and where the ring starts and ends.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The two builders of hidden walls: around a plateau's rim, and around a pit.</summary>
public class WallTests : SceneTest
{
    /// <summary>
    /// The box spans y 0 to 10 and x, z −20 to 20, so the rim lies at ±20.
    /// </summary>
    private const string Plateau = "add BoxCollider to Plateau at 0 5 0 size=40,10,40";

    private static Mesh WallMesh(GameObject wall)
    {
        Mesh mesh = ((MeshFilter)wall.GetComponent(typeof(MeshFilter))).mesh;
        Assert.Same(mesh, ((MeshCollider)wall.GetComponent(typeof(MeshCollider))).sharedMesh);
        // One test adds a MeshRenderer before building, so this checks that the builder removes
        // it.
        Assert.Null(wall.GetComponent(typeof(MeshRenderer)));
        return mesh;
    }

    /// <summary>The wall's points: the ground vertex of each pair, in world space.</summary>
    private static Vector3[] Points(GameObject wall) => WallMesh(wall).vertices.Where((v, i) => i % 2 == 0)
        .Select(v => wall.transform.position + wall.transform.TransformDirection(v)).ToArray();

    [Fact]
    public void Wall_builder_walks_round_the_plateau_rim_and_closes_the_ring()
    {
        // The builder starts at (22, 9.5, 0), two units outside the rim's east edge.
        Run("scenes cliffs", Plateau, "add MeshRenderer to Wall", "add WallBuilder to Wall at 22 9.5 0 yaw 0", "wait 0.1");
        Vector3[] points = Points(Object("Wall"));
        // Each segment between consecutive points uses 24 triangle indices, which is eight
        // triangles.
        Assert.Equal((points.Length - 1) * 24, WallMesh(Object("Wall")).triangles.Length);
        // Every point stays within 2.5 of the rim square and keeps the start height of 9.5.
        Assert.All(points, p => Assert.InRange(Math.Max(Math.Abs(p.x), Math.Abs(p.z)), 17.5, 22.5));
        Assert.All(points, p => Assert.Equal(9.5, p.y, 3));
        // The points go beyond ±19 on all four sides, so the walk goes the whole way round.
        Assert.True(points.Min(p => p.x) < -19 && points.Max(p => p.x) > 19 && points.Min(p => p.z) < -19 && points.Max(p => p.z) > 19);
        // The last point repeats the first to close the ring, and the step before it is under 4.5
        // units.
        Assert.True(Vector3.Distance(points[0], points[^1]) < 0.01f);
        Assert.True(Vector3.Distance(points[0], points[^2]) < 4.5f);
    }

    [Fact]
    public void Wall_builder_ends_at_its_stopping_point()
    {
        Run("scenes cliffs", Plateau, "add Transform to Stop at -22 9.5 -10",
            "add WallBuilder to Wall at 22 9.5 0 go_stopping_point=Stop", "wait 0.1");
        Vector3[] points = Points(Object("Wall"));
        // The last point is within 4.5 of the stop at (−22, 9.5, −10), and no point goes below z
        // −15, so the walk stopped there instead of going on round.
        Assert.True(Vector3.Distance(new Vector3(-22, 9.5f, -10), points[^1]) < 4.5f);
        Assert.True(points.Min(p => p.z) > -15);
        // The stopping-point object is destroyed after use.
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Stop");
    }

    [Fact]
    public void Wall_builder_far_from_an_edge_logs_the_placement_error_and_builds_no_wall()
    {
        // Without a plateau collider there is no edge to follow: the error is logged and the mesh
        // has no triangles.
        Run("scenes cliffs", "add WallBuilder to Wall at 22 9.5 0", "wait 0.1");
        Assert.Contains("PLACEMENT ERROR", Printed);
        Assert.Empty(WallMesh(Object("Wall")).triangles);
    }

    [Fact]
    public void Wall_mesh_builder_puts_its_posts_on_the_pit_sides_evenly_round_the_circle()
    {
        // A pit open to the north, where the first ray hits nothing.
        Run("scenes pit", "add BoxCollider to East at 11 0 0 size=2,10,22", "add BoxCollider to West at -11 0 0 size=2,10,22",
            "add BoxCollider to South at 0 0 -11 size=22,10,2", "add WallMeshBuilder to Ring at 2 0 1 yaw 40 i_numberofraycasts=7");
        GameObject ring = Object("Ring");
        Vector3[] posts = Points(ring);
        // Seven raycasts give seven segments of 24 indices each.
        Assert.Equal(7 * 24, WallMesh(ring).triangles.Length);
        // The first ray, toward the open north, hits nothing, so its post stays at the ring's own
        // position.
        Assert.True(Vector3.Distance(ring.transform.position, posts[0]) < 0.35f);
        for (int i = 1; i < 7; i++)
        {
            // Each other post lies on an inner face of the pit, at x = ±10 or z = −10.
            Assert.True(Math.Abs(Math.Abs(posts[i].x) - 10) < 0.01 || Math.Abs(posts[i].z + 10) < 0.01);
            // Measured from the ring at (2, 1) as atan2(dx, dz), post i sits at i × 360/7 degrees
            // in world space, for example 51.4° for i = 1, regardless of the ring's 40° yaw.
            double yaw = Math.Atan2(posts[i].x - 2, posts[i].z - 1) * 180 / Math.PI;
            Assert.Equal(i * 360.0 / 7, (yaw + 360) % 360, 1);
        }
    }
}
