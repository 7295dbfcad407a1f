/*
 * Builds a wall collider along the edge of terrain by walking this object around that edge in
 * fixed-length steps. Start records the start point and sweeps left and right to learn which turn
 * leads toward the terrain. It then turns and steps repeatedly, storing a ground vertex and a
 * raised vertex at each stop, until the walk nears the start or the stopping object, or reaches a
 * limit. The points become a double-sided strip mesh on a MeshCollider, and mesh renderers are
 * destroyed. The turn fields and vertex arrays are filled in that order, so mesh building must
 * come last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class WallBuilder : MonoBehaviour
{
    /// <summary>
    /// Size of each turn while hunting for the edge; the sweep makes it positive and uses it for
    /// both turn fields.
    /// </summary>
    public float fl_rotation_degrees;

    /// <summary>
    /// Length of each step; it also sets how far ahead isAboveTerrain probes, and 0.9 of it is the
    /// arrival radius.
    /// </summary>
    public float fl_wall_segment_length;

    public int i_max_wall_segments;

    public int i_wall_height;

    /// <summary>
    /// Optional; only its x and z are kept, and the object is then destroyed.
    /// </summary>
    public GameObject go_stopping_point;

    /// <summary>
    /// Flat triangle index list, with 24 entries per quad written by doCreateTriangles.
    /// </summary>
    private Array aj_triangles;

    /// <summary>
    /// Vertex pairs in world space: even slots hold ground points, and odd slots hold the same
    /// point raised by i_wall_height.
    /// </summary>
    private Array aj_vertices;

    private bool b_reached_end;

    /// <summary>
    /// Signed turns set by the sweep and always opposite each other: one turns the probe away from
    /// the terrain, the other back toward it.
    /// </summary>
    private float fl_rotate_away_from_terrain;

    private float fl_rotate_towards_terrain;

    private int i_count_wall_sections;

    /// <summary>
    /// Next free slot in aj_vertices, always twice the number of stored points.
    /// </summary>
    private int i_vertices_index;

    private Quaternion q_starting_rotation;

    private Vector3 v3_starting_point;

    private Vector3 v3_stopping_point;

    public WallBuilder()
    {
        fl_rotation_degrees = 10;
        fl_wall_segment_length = 5;
        i_max_wall_segments = 1000;
        i_wall_height = 30;
        aj_triangles = new Array();
        aj_vertices = new Array();
    }

    public virtual void Start()
    {
        WallBuilder builder = this;
        builder.doSetupVariables();
        builder.doRemoveMyColliders();
        // The start position is the first wall point, stored before any step.
        builder.doAddPointToArray(gameObject.transform.position);
        // If the sweep fails it sets b_reached_end, so the loop never runs and the mesh gets one
        // point and no quads.
        builder.doFindIfTerrainIsLeftOrRight();
        while (b_reached_end == false)
        {
            doFindWallPoints();
            // isReachedEnd reads this count before it is raised, so with the default 1000 the
            // 1001st step is the last.
            i_count_wall_sections++;
        }
        builder.doConnectFirstAndLastWallPoints();
        builder.doCreateWallMesh();
        builder.doHideAll();
    }

    private void doAddPointToArray(Vector3 v3_point)
    {
        aj_vertices[i_vertices_index] = v3_point;
        i_vertices_index++;
        aj_vertices[i_vertices_index] = v3_point + (Vector3.up * i_wall_height);
        i_vertices_index++;
    }

    private void doCreateTriangles(int i_index, int i_1, int i_2, int i_3, int i_4)
    {
        int num;
        // Each quad owns 8 triangles of 3 indices, hence the stride of 24.
        num = i_index * 24;
        // These are the four triangles over every three of the four corners, each written in both
        // windings so the wall faces both ways; for quad 0 the corners are vertices 0, 1, 2 and 3.
        aj_triangles[num + 0] = i_1;
        aj_triangles[num + 1] = i_2;
        aj_triangles[num + 2] = i_3;
        aj_triangles[num + 3] = i_1;
        aj_triangles[num + 4] = i_3;
        aj_triangles[num + 5] = i_2;
        aj_triangles[num + 6] = i_1;
        aj_triangles[num + 7] = i_2;
        aj_triangles[num + 8] = i_4;
        aj_triangles[num + 9] = i_1;
        aj_triangles[num + 10] = i_4;
        aj_triangles[num + 11] = i_2;
        aj_triangles[num + 12] = i_1;
        aj_triangles[num + 13] = i_3;
        aj_triangles[num + 14] = i_4;
        aj_triangles[num + 15] = i_1;
        aj_triangles[num + 16] = i_4;
        aj_triangles[num + 17] = i_3;
        aj_triangles[num + 18] = i_2;
        aj_triangles[num + 19] = i_3;
        aj_triangles[num + 20] = i_4;
        aj_triangles[num + 21] = i_2;
        aj_triangles[num + 22] = i_4;
        aj_triangles[num + 23] = i_3;
    }

    private void doConnectFirstAndLastWallPoints()
    {
        WallBuilder builder = this;
        float fl_distance;
        Vector3 v3_closing_point;
        fl_distance = Vector3.Distance(v3_starting_point, builder.getX_and_Z_Only(gameObject.transform.position));
        // With length 5, a gap above 0.05 and below 4.5 adds one point at the start's x and z at
        // the current height; a smaller gap is left as is, and a walk that stopped elsewhere stays
        // open.
        if (fl_distance < fl_wall_segment_length * 0.9f && fl_distance > 0.05f)
        {
            v3_closing_point = new Vector3(v3_starting_point.x, gameObject.transform.position.y, v3_starting_point.z);
            builder.doAddPointToArray(v3_closing_point);
        }
    }

    /// <summary>
    /// Joins each pair of consecutive points into one quad and puts the wall into the MeshFilter's
    /// mesh and a MeshCollider. The points are world positions, so the object goes back to the
    /// origin with no rotation.
    /// </summary>
    private void doCreateWallMesh()
    {
        int i_quad = 0;
        // One quad per neighbouring pair of points: 3 points fill 6 slots, giving quads 0 and 1
        // over vertices 0–3 and 2–5.
        while (i_quad < i_vertices_index / 2 - 1)
        {
            doCreateTriangles(i_quad, i_quad * 2, i_quad * 2 + 1, i_quad * 2 + 2, i_quad * 2 + 3);
            i_quad++;
        }
        if (GetComponent("MeshFilter") == null)
        {
            gameObject.AddComponent("MeshFilter");
        }
        Mesh mesh;
        mesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
        mesh.vertices = (Vector3[])aj_vertices.ToBuiltin(typeof(Vector3));
        mesh.triangles = (int[])aj_triangles.ToBuiltin(typeof(int));
        ((MeshCollider)gameObject.AddComponent("MeshCollider")).sharedMesh = mesh;
        gameObject.transform.position = new Vector3(0, 0, 0);
        Quaternion rotation;
        rotation = gameObject.transform.rotation;
        rotation.eulerAngles = new Vector3(0, 0, 0);
        gameObject.transform.rotation = rotation;
    }

    private void doFindIfTerrainIsLeftOrRight()
    {
        WallBuilder builder = this;
        bool b_started_above_terrain;
        bool b_found_edge = false;
        float fl_step_size;
        float fl_step_sign = 1;
        float fl_step = 0;
        b_started_above_terrain = builder.isAboveTerrain();
        while (b_found_edge == false)
        {
            // Steps alternate in sign and grow by 10, so the headings tried are 0, +10, -10, +20,
            // -20 and so on from the start.
            fl_step_size = Mathf.Abs(fl_step) + 10;
            fl_step_sign = 0 - fl_step_sign;
            fl_step = 0 - (fl_step_size * fl_step_sign);
            // The first test repeats the starting test at the same heading, so at least one turn
            // is always made.
            if (builder.isAboveTerrain() == b_started_above_terrain)
            {
                builder.doRotateDegrees(fl_step);
            }
            else
            {
                b_found_edge = true;
                fl_rotation_degrees = Mathf.Abs(fl_rotation_degrees);
                // At this point fl_step is the next step, not yet applied, so its sign is opposite
                // to the turn that caused the change.
                if (builder.isAboveTerrain())
                {
                    // For example, when starting off the terrain and first seeing a change at -10,
                    // fl_step is +30, so away becomes +10 degrees and towards becomes -10.
                    if (fl_step > 0)
                    {
                        fl_rotate_away_from_terrain = fl_rotation_degrees;
                    }
                    else
                    {
                        fl_rotate_away_from_terrain = 0 - fl_rotation_degrees;
                    }
                }
                else if (fl_step > 0)
                {
                    fl_rotate_away_from_terrain = 0 - fl_rotation_degrees;
                }
                else
                {
                    fl_rotate_away_from_terrain = fl_rotation_degrees;
                }
                fl_rotate_towards_terrain = 0 - fl_rotate_away_from_terrain;
            }
            // Only positive steps are checked. Steps of 10, 30, …, 170 pass and 190 stops the
            // sweep, which happens after headings of about ±90 degrees from the start have been
            // tried. An edge found at the last heading, -90, still counts.
            if (b_found_edge == false && fl_step > 170)
            {
                Debug.Log("PLACEMENT ERROR:  can't find terrain edge!  Place prefab closer to the edge of the cliff and 1/2 unit below it.");
                b_found_edge = true;
                b_reached_end = true;
                break;
            }
        }
    }

    public virtual void doFindWallPoints()
    {
        WallBuilder builder = this;
        bool b_stepped = false;
        int i_turns = 0;
        int i_max_turns;
        // With 10 degrees the limit is 35 turns, just short of a full circle.
        i_max_turns = (int)(355 / fl_rotation_degrees);
        // The loop's first test repeats this one at the same heading, so every call turns at least
        // once before stepping.
        bool b_started_above_terrain = builder.isAboveTerrain();
        while (b_stepped == false)
        {
            // Turning continues one way until the probe gives the opposite answer to the start,
            // and then one step is taken along that heading: starting on terrain turns away,
            // starting off it turns toward.
            if (builder.isAboveTerrain())
            {
                if (b_started_above_terrain == true)
                {
                    builder.doRotateAwayFromTerrain();
                }
                else
                {
                    builder.doMoveForward();
                    builder.doAddPointToArray(gameObject.transform.position);
                    builder.doResetVariables();
                    b_reached_end = builder.isReachedEnd();
                    b_stepped = true;
                }
            }
            else if (b_started_above_terrain == true)
            {
                builder.doMoveForward();
                builder.doAddPointToArray(gameObject.transform.position);
                builder.doResetVariables();
                b_reached_end = builder.isReachedEnd();
                b_stepped = true;
            }
            else
            {
                builder.doRotateTowardsTerrain();
            }
            i_turns++;
            // The count also rises on the pass that steps, so a step taken on the 36th pass still
            // ends the wall.
            if (i_turns > i_max_turns)
            {
                Debug.Log("can't find terrain edge -- " + gameObject.name);
                b_reached_end = true;
                break;
            }
        }
    }

    private void doHideAll()
    {
        MeshRenderer meshRenderer;
        meshRenderer = default(MeshRenderer);
        object enumerator;
        // GetComponentsInChildren includes this object, so any renderer here goes too, leaving the
        // wall as a collider only.
        enumerator = gameObject.GetComponentsInChildren(typeof(MeshRenderer));
        IEnumerator enumerator2;
        enumerator2 = UnityRuntimeServices.GetEnumerator(enumerator);
        while (enumerator2.MoveNext())
        {
            object obj;
            obj = enumerator2.Current;
            if (obj is MeshRenderer)
            {
                meshRenderer = (MeshRenderer)obj;
            }
            else
            {
                meshRenderer = (MeshRenderer)RuntimeServices.Coerce(obj, typeof(MeshRenderer));
            }
            Destroy(meshRenderer);
            UnityRuntimeServices.Update(enumerator2, meshRenderer);
        }
    }

    private void doMoveForward()
    {
        WallBuilder builder = this;
        gameObject.transform.position = gameObject.transform.position + builder.getForward();
    }

    private void doRemoveMyColliders()
    {
        Component[] components;
        // Only this object's colliders are taken; children keep theirs.
        components = gameObject.GetComponents(typeof(Collider));
        Collider collider;
        collider = default(Collider);
        IEnumerator enumerator;
        enumerator = components.GetEnumerator();
        while (enumerator.MoveNext())
        {
            object obj;
            obj = enumerator.Current;
            if (obj is Collider)
            {
                collider = (Collider)obj;
            }
            else
            {
                collider = (Collider)RuntimeServices.Coerce(obj, typeof(Collider));
            }
            Destroy(collider);
        }
    }

    private void doResetVariables()
    {
    }

    private void doRotateAwayFromTerrain()
    {
        WallBuilder builder = this;
        builder.doRotateDegrees(fl_rotate_away_from_terrain);
    }

    private void doRotateDegrees(float fl_rotate)
    {
        float fl_heading = gameObject.transform.rotation.eulerAngles.y + fl_rotate;
        // Adding 720 before the modulo keeps the heading from 0 to 360 for turns down to -720:
        // 355+10 gives 5, and 5-20 gives 345.
        fl_heading = (fl_heading + 720) % 360;
        Quaternion rotation;
        Vector3 eulerAngles;
        rotation = gameObject.transform.rotation;
        eulerAngles = rotation.eulerAngles;
        // Only the yaw changes; pitch and roll are kept.
        eulerAngles.y = fl_heading;
        rotation.eulerAngles = eulerAngles;
        gameObject.transform.rotation = rotation;
    }

    private void doRotateTowardsTerrain()
    {
        WallBuilder builder = this;
        builder.doRotateDegrees(fl_rotate_towards_terrain);
    }

    private void doSetupVariables()
    {
        WallBuilder builder = this;
        q_starting_rotation = gameObject.transform.rotation;
        v3_starting_point = builder.getX_and_Z_Only(gameObject.transform.position);
        if (go_stopping_point != null)
        {
            v3_stopping_point = builder.getX_and_Z_Only(go_stopping_point.transform.position);
            Destroy(go_stopping_point);
        }
        else
        {
            // With y at 1000 while walk positions are flattened to y 0, the distance is at least
            // 1000, so this ends nothing unless the segment length exceeds about 1111.
            v3_stopping_point = new Vector3(1000, 1000, 1000);
        }
    }

    private Vector3 getForward()
    {
        // The probe point and every step both use this one segment-length vector.
        return gameObject.transform.forward.normalized * fl_wall_segment_length;
    }

    private Vector3 getX_and_Z_Only(Vector3 v3_vector)
    {
        return new Vector3(v3_vector.x, 0, v3_vector.z);
    }

    private bool isAboveTerrain()
    {
        WallBuilder builder = this;
        Vector3 origin;
        origin = default(Vector3);
        // The probe sits one segment ahead: the ray starts 2 units above that point and reaches 2
        // down, so it hits only a surface between the probe's height and 2 above it.
        origin = gameObject.transform.position + builder.getForward();
        origin += new Vector3(0, 2, 0);
        return Physics.Raycast(origin, -Vector3.up, 2);
    }

    private bool isReachedEnd()
    {
        WallBuilder builder = this;
        b_reached_end = false;
        // Only x and z count, with 0.9 of a segment as the radius (4.5 with the default length 5).
        if ((Vector3.Distance(v3_starting_point, builder.getX_and_Z_Only(gameObject.transform.position)) < fl_wall_segment_length * 0.9f))
        {
            b_reached_end = true;
        }
        if ((Vector3.Distance(v3_stopping_point, builder.getX_and_Z_Only(gameObject.transform.position)) < fl_wall_segment_length * 0.9f))
        {
            b_reached_end = true;
        }
        if (i_count_wall_sections >= i_max_wall_segments)
        {
            b_reached_end = true;
        }
        return b_reached_end;
    }
}
