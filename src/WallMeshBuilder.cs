/*
 * Builds a closed wall mesh around the object at startup by casting horizontal rays outward and
 * joining the hit points into vertical strips. Awake strips every MeshRenderer from the object and
 * its children, sets scale to one and rotation to identity, and adds a MeshFilter if none exists.
 * It then turns the object's yaw to each ray angle in turn, stores a bottom and top vertex per
 * ray, and has doTriangles fill the indices for each pair of neighbouring rays.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class WallMeshBuilder : MonoBehaviour
{
	/// <summary>
	/// The vertex count is twice this value and the index count is 24 times it; 16 rays give 32
	/// vertices and 384 indices.
	/// </summary>
	public int i_numberofraycasts = 16;
	/// <summary>
	/// Height in world units of each top vertex above its base vertex.
	/// </summary>
	public int i_wallheight = 30;
	/// <summary>
	/// Maximum ray distance; anything farther counts as a miss.
	/// </summary>
	public int i_raycastlength = 50;
	private global::UnityEngine.Mesh ms_mesh;
	private global::UnityScript.Lang.Array aj_triangles = new global::UnityScript.Lang.Array();
	private global::UnityScript.Lang.Array aj_vertices = new global::UnityScript.Lang.Array();
	public virtual void Awake()
	{
		float fl_angle;
		int i_ray;
		int i_vertex;
		global::UnityEngine.MeshRenderer meshRenderer = default(global::UnityEngine.MeshRenderer);
		object obj = default(object);
		Ray ray;
		RaycastHit hit;
		Vector3 v3_point;
		obj = ((Component)this).GetComponentsInChildren(typeof(MeshRenderer));
		global::System.Collections.IEnumerator enumerator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(obj);
		while (enumerator.MoveNext ())
		{
			object current = enumerator.Current;
			if (!(current is MeshRenderer))
			{
				current = (MeshRenderer)RuntimeServices.Coerce(current, typeof(MeshRenderer));
			}
			meshRenderer = (MeshRenderer)current;
			global::UnityEngine.Object.Destroy((UnityEngine.Object)meshRenderer);
			UnityRuntimeServices.Update(enumerator, meshRenderer);
		}
		((Component)this).transform.localScale = new global::UnityEngine.Vector3(1, 1, 1);
		// Rotation is cleared one Euler axis at a time, so the yaw set for each ray below is the
		// only rotation and every ray stays horizontal.
		global::UnityEngine.Quaternion quaternion = ((Component)this).transform.rotation;
		global::UnityEngine.Vector3 vector = quaternion.eulerAngles;
		vector.x = 0;
		quaternion.eulerAngles = vector;
		((Component)this).transform.rotation = quaternion;
		global::UnityEngine.Quaternion rotation = default(global::UnityEngine.Quaternion);
		global::UnityEngine.Vector3 eulerAngles = default(global::UnityEngine.Vector3);
		rotation = ((Component)this).transform.rotation;
		eulerAngles = rotation.eulerAngles;
		eulerAngles.y = 0;
		rotation.eulerAngles = eulerAngles;
		((Component)this).transform.rotation = rotation;
		global::UnityEngine.Quaternion rotation2 = default(global::UnityEngine.Quaternion);
		global::UnityEngine.Vector3 eulerAngles2 = default(global::UnityEngine.Vector3);
		rotation2 = ((Component)this).transform.rotation;
		eulerAngles2 = rotation2.eulerAngles;
		eulerAngles2.z = 0;
		rotation2.eulerAngles = eulerAngles2;
		((Component)this).transform.rotation = rotation2;
		if (((Component)this).GetComponent("MeshFilter") == null)
		{
			((Component)this).gameObject.AddComponent("MeshFilter");
		}
		ms_mesh = ((MeshFilter)((Component)this).GetComponent(typeof(MeshFilter))).mesh;
		i_vertex = 0;
		i_ray = 0;
		while (i_ray < i_numberofraycasts)
		{
			// The rays are spread evenly round the full circle: with 16 rays the step is 22.5
			// degrees and the last ray is at 337.5.
			fl_angle = i_ray * (360f / i_numberofraycasts);
			global::UnityEngine.Quaternion rotation3 = default(global::UnityEngine.Quaternion);
			global::UnityEngine.Vector3 eulerAngles3 = default(global::UnityEngine.Vector3);
			rotation3 = ((Component)this).transform.rotation;
			eulerAngles3 = rotation3.eulerAngles;
			eulerAngles3.y = fl_angle;
			rotation3.eulerAngles = eulerAngles3;
			((Component)this).transform.rotation = rotation3;
			// Forward is read after the yaw change, so the ray follows the current angle.
			ray = new Ray(transform.position, transform.TransformDirection(Vector3.forward));
			if (Physics.Raycast(ray, out hit, i_raycastlength))
			{
				v3_point = hit.point;
				// The hit is stored as an offset from the object's position, in world directions;
				// the yaw is taken off the object once the ring is done.
				v3_point -= transform.position;
			}
			else
			{
				// A miss puts this ray's vertices within 0.2 units of the centre, on the positive
				// side of each axis.
				v3_point = new Vector3(UnityEngine.Random.Range(0f, 0.2f), UnityEngine.Random.Range(0f, 0.2f), UnityEngine.Random.Range(0f, 0.2f));
			}
			// Ray r owns vertex 2r at the base and 2r+1 directly above it.
			aj_vertices[i_vertex] = v3_point;
			i_vertex++;
			aj_vertices[i_vertex] = v3_point + Vector3.up * i_wallheight;
			i_vertex++;
			i_ray++;
		}
		i_ray = 0;
		// Joins each ray's pair to the next ray's pair; ray 0 uses vertices 0, 1, 2 and 3.
		while (i_ray < i_numberofraycasts - 1)
		{
			doTriangles(i_ray, i_ray * 2 + 0, i_ray * 2 + 1, i_ray * 2 + 2, i_ray * 2 + 3);
			i_ray++;
		}
		i_ray = i_numberofraycasts - 1;
		// Closes the ring by joining the last pair back to vertices 0 and 1; with 16 rays this is
		// 30, 31, 0, 1.
		doTriangles(i_ray, i_ray * 2 + 0, i_ray * 2 + 1, 0, 1);
		// With yaw back at zero and scale one, local space matches the offsets stored above, so
		// the mesh sits where the rays hit.
		rotation = ((Component)this).transform.rotation;
		eulerAngles = rotation.eulerAngles;
		eulerAngles.y = 0;
		rotation.eulerAngles = eulerAngles;
		((Component)this).transform.rotation = rotation;
		ms_mesh.vertices = (global::UnityEngine.Vector3[])aj_vertices.ToBuiltin(typeof(global::UnityEngine.Vector3));
		ms_mesh.triangles = (int[])aj_triangles.ToBuiltin(typeof(int));
		((MeshCollider)((Component)this).gameObject.AddComponent("MeshCollider")).sharedMesh = ms_mesh;
	}
	/// <summary>
	/// Writes 24 indices starting at i_index_fp times 24: every three-vertex combination of the
	/// four given vertices, each in both windings, so faces point both ways. Index 2 fills slots 48
	/// to 71.
	/// </summary>
	private void doTriangles(int i_index_fp, int i_1_fp, int i_2_fp, int i_3_fp, int i_4_fp)
	{
		int num = default(int);
		num = i_index_fp * 24;
		aj_triangles[num + 0] = (object)i_1_fp;
		aj_triangles[num + 1] = (object)i_2_fp;
		aj_triangles[num + 2] = (object)i_3_fp;
		aj_triangles[num + 3] = (object)i_1_fp;
		aj_triangles[num + 4] = (object)i_3_fp;
		aj_triangles[num + 5] = (object)i_2_fp;
		aj_triangles[num + 6] = (object)i_1_fp;
		aj_triangles[num + 7] = (object)i_2_fp;
		aj_triangles[num + 8] = (object)i_4_fp;
		aj_triangles[num + 9] = (object)i_1_fp;
		aj_triangles[num + 10] = (object)i_4_fp;
		aj_triangles[num + 11] = (object)i_2_fp;
		aj_triangles[num + 12] = (object)i_1_fp;
		aj_triangles[num + 13] = (object)i_3_fp;
		aj_triangles[num + 14] = (object)i_4_fp;
		aj_triangles[num + 15] = (object)i_1_fp;
		aj_triangles[num + 16] = (object)i_4_fp;
		aj_triangles[num + 17] = (object)i_3_fp;
		aj_triangles[num + 18] = (object)i_2_fp;
		aj_triangles[num + 19] = (object)i_3_fp;
		aj_triangles[num + 20] = (object)i_4_fp;
		aj_triangles[num + 21] = (object)i_2_fp;
		aj_triangles[num + 22] = (object)i_4_fp;
		aj_triangles[num + 23] = (object)i_3_fp;
	}
}
