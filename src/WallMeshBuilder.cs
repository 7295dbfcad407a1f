using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class WallMeshBuilder : MonoBehaviour
{
	/// <summary>
	/// Each ray adds a ground vertex and a raised vertex, so the vertex count is twice this value.
	/// </summary>
	public int i_numberofraycasts = 16;
	public int i_wallheight = 30;
	public int i_raycastlength = 50;
	private global::UnityEngine.Mesh ms_mesh;
	private global::UnityScript.Lang.Array aj_triangles = new global::UnityScript.Lang.Array();
	private global::UnityScript.Lang.Array aj_vertices = new global::UnityScript.Lang.Array();
	public virtual void Awake()
	{
		float f_fp0 = default(float);
		int i_fp1 = default(int);
		int i_fp2 = default(int);
		global::UnityEngine.MeshRenderer meshRenderer = default(global::UnityEngine.MeshRenderer);
		object obj = default(object);
		global::UnityEngine.Ray ray_fp0 = default(global::UnityEngine.Ray);
		global::UnityEngine.RaycastHit raycastHit_fp0 = default(global::UnityEngine.RaycastHit);
		global::UnityEngine.Vector3 vector_fp0 = default(global::UnityEngine.Vector3);
		// Every MeshRenderer on this object and its children is destroyed before the survey
		// starts.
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
		((Component)this).transform.localScale = new global::UnityEngine.Vector3((float)1, (float)1, (float)1);
		// The x, y and z Euler angles are zeroed one at a time, so the object ends with no
		// rotation and later rays stay horizontal.
		global::UnityEngine.Quaternion quaternion = ((Component)this).transform.rotation;
		global::UnityEngine.Vector3 vector = quaternion.eulerAngles;
		vector.x = 0;
		global::UnityEngine.Vector3 val = vector;
		quaternion.eulerAngles = val;
		((Component)this).transform.rotation = quaternion;
		global::UnityEngine.Quaternion rotation = default(global::UnityEngine.Quaternion);
		global::UnityEngine.Vector3 eulerAngles = default(global::UnityEngine.Vector3);
		rotation = ((Component)this).transform.rotation;
		eulerAngles = rotation.eulerAngles;
		eulerAngles.y = 0;
		global::UnityEngine.Vector3 val2 = eulerAngles;
		rotation.eulerAngles = val2;
		((Component)this).transform.rotation = rotation;
		global::UnityEngine.Quaternion rotation2 = default(global::UnityEngine.Quaternion);
		global::UnityEngine.Vector3 eulerAngles2 = default(global::UnityEngine.Vector3);
		rotation2 = ((Component)this).transform.rotation;
		eulerAngles2 = rotation2.eulerAngles;
		eulerAngles2.z = 0;
		global::UnityEngine.Vector3 val3 = eulerAngles2;
		rotation2.eulerAngles = val3;
		((Component)this).transform.rotation = rotation2;
		// A MeshFilter is added when none exists, so the mesh read below always has a component
		// behind it.
		if (((Component)this).GetComponent("MeshFilter") == null)
		{
			((Component)this).gameObject.AddComponent("MeshFilter");
		}
		ms_mesh = ((MeshFilter)((Component)this).GetComponent(typeof(MeshFilter))).mesh;
		i_fp2 = 0;
		i_fp1 = 0;
		while (i_fp1 < i_numberofraycasts)
		{
			// The rays are spread evenly round the full circle: with 16 rays the step is 22.5
			// degrees and the last ray is at 337.5.
			f_fp0 = i_fp1 * (360f / i_numberofraycasts);
			global::UnityEngine.Quaternion rotation3 = default(global::UnityEngine.Quaternion);
			global::UnityEngine.Vector3 eulerAngles3 = default(global::UnityEngine.Vector3);
			rotation3 = ((Component)this).transform.rotation;
			eulerAngles3 = rotation3.eulerAngles;
			eulerAngles3.y = f_fp0;
			global::UnityEngine.Vector3 val4 = eulerAngles3;
			rotation3.eulerAngles = val4;
			((Component)this).transform.rotation = rotation3;
			// Only yaw is set at this point, so the ray runs level along the rotated forward axis.
			ray_fp0 = new global::UnityEngine.Ray (((Component)this).transform.position, ((Component)this).transform.TransformDirection(global::UnityEngine.Vector3.forward));
			if (global::UnityEngine.Physics.Raycast(ray_fp0, out raycastHit_fp0, (float)i_raycastlength))
			{
				vector_fp0 = raycastHit_fp0.point;
				// The hit is stored as an offset from the object's position, in world directions;
				// the yaw is taken off the object once the ring is done.
				vector_fp0 -= ((Component)this).transform.position;
			}
			else
			{
				// A ray that hits nothing gives a point within 0.2 of the origin on each axis.
				vector_fp0 = new global::UnityEngine.Vector3(global::UnityEngine.Random.Range((float)0, 0.2f), global::UnityEngine.Random.Range((float)0, 0.2f), global::UnityEngine.Random.Range((float)0, 0.2f));
			}
			// Ray i owns vertex 2i on the ground and vertex 2i+1 raised by i_wallheight.
			aj_vertices[i_fp2] = (object)vector_fp0;
			i_fp2++;
			aj_vertices[i_fp2] = (object)(vector_fp0 + global::UnityEngine.Vector3.up * (float)i_wallheight);
			i_fp2++;
			i_fp1++;
		}
		i_fp1 = 0;
		while (i_fp1 < i_numberofraycasts - 1)
		{
			// Each call joins ray i to ray i+1 through their four vertices.
			doTriangles(i_fp1, i_fp1 * 2 + 0, i_fp1 * 2 + 1, i_fp1 * 2 + 2, i_fp1 * 2 + 3);
			i_fp1++;
		}
		i_fp1 = i_numberofraycasts - 1;
		// The last ray joins back to vertices 0 and 1, which closes the ring.
		doTriangles(i_fp1, i_fp1 * 2 + 0, i_fp1 * 2 + 1, 0, 1);
		rotation = ((Component)this).transform.rotation;
		eulerAngles = rotation.eulerAngles;
		eulerAngles.y = 0;
		rotation.eulerAngles = eulerAngles;
		((Component)this).transform.rotation = rotation;
		ms_mesh.vertices = (global::UnityEngine.Vector3[])aj_vertices.ToBuiltin(typeof(global::UnityEngine.Vector3));
		ms_mesh.triangles = (int[])aj_triangles.ToBuiltin(typeof(int));
		((MeshCollider)((Component)this).gameObject.AddComponent("MeshCollider")).sharedMesh = ms_mesh;
	}
	private void doTriangles(int i_index_fp, int i_1_fp, int i_2_fp, int i_3_fp, int i_4_fp)
	{
		int num = default(int);
		// Each quad takes 24 indices, or 8 triangles. Every triangle is written in both windings,
		// so the faces show from either side.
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
