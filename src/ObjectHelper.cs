/*
 * Builds a textured quad GameObject with a MeshFilter and a MeshRenderer, for use as a plane in
 * the scene. The three methods differ only in vertex extents: CreateMesh spans -1 to 1 on X and Z,
 * CreateLazerPlane spans X -0.5 to 0.5 and Z 0 to 1, and CreateShadowPlane is a unit square
 * centred on the origin. Each assigns the passed material and turns shadow casting and receiving
 * off.
 */
using UnityEngine;

public class ObjectHelper {
	public static GameObject CreateMesh(string obj_name, Material target_material) {
		GameObject plane = new GameObject(obj_name);
		Mesh planeMesh = new Mesh();
		planeMesh.name = "mesh";
		// Vertices lie at y = 0, ordered top-left, top-right, bottom-left, bottom-right when seen
		// from above, which the UV and triangle arrays depend on.
		planeMesh.vertices = new Vector3[] {	new Vector3(-1, 0,  1),
												new Vector3( 1, 0,  1),		
												new Vector3(-1, 0, -1),
												new Vector3( 1, 0, -1)};					
		// These evaluate to minU = 0 and maxU = 1, so the full texture is mapped once across the
		// quad.
		float minU = (float)0 * 1;
		float maxU = (float)(0 + 1);
		// The vertices at z = +1 get V = 1 and those at z = -1 get V = 0.
		planeMesh.uv = new Vector2[] {			new Vector2(minU, 0 + 1),
											new Vector2(maxU, 0 + 1),
											new Vector2(minU, 0 + 0),											
											new Vector2(maxU, 0 + 0)};
		
		// Both triangles wind clockwise when seen from above, so the quad faces up (+Y) and the
		// recalculated normals point up.
		planeMesh.triangles = new int[] { 0,1,2, 2,1,3};

		// Bounds and normals are derived from the vertices and triangles already assigned, so they
		// must run after those arrays are set.
		planeMesh.RecalculateBounds();
		planeMesh.RecalculateNormals();
		
		planeMesh.Optimize();
		plane.AddComponent<MeshFilter>().mesh = planeMesh;
		
		MeshRenderer mr = plane.AddComponent<MeshRenderer>();		
		mr.material = target_material;
		mr.castShadows = false;
		mr.receiveShadows = false;
	
		return plane;
	}
	
	public static GameObject CreateLazerPlane(string obj_name, Material target_material) {
		GameObject plane = new GameObject(obj_name);
		Mesh planeMesh = new Mesh();
		planeMesh.name = "mesh";
		// Z runs from 0 to 1, so the pivot sits on the near edge and scaling Z stretches the quad
		// forward from the parent's origin only.
		planeMesh.vertices = new Vector3[] {	new Vector3(-0.5f, 0,  1),
												new Vector3( 0.5f, 0,  1),		
												new Vector3(-0.5f, 0,  0),
												new Vector3( 0.5f, 0,  0)};					
		float minU = (float)0 * 1;
		float maxU = (float)(0 + 1);
		planeMesh.uv = new Vector2[] {			new Vector2(minU, 0 + 1),
												new Vector2(maxU, 0 + 1),
												new Vector2(minU, 0 + 0),											
												new Vector2(maxU, 0 + 0)};
		
		planeMesh.triangles = new int[] { 0,1,2, 2,1,3};

		planeMesh.RecalculateBounds();
		planeMesh.RecalculateNormals();
		
		planeMesh.Optimize();
		plane.AddComponent<MeshFilter>().mesh = planeMesh;
		
		MeshRenderer mr = plane.AddComponent<MeshRenderer>();		
		mr.material = target_material;
		mr.castShadows = false;
		mr.receiveShadows = false;
	
		return plane;
	}
	
	public static GameObject CreateShadowPlane(string obj_name, Material target_material) {
		GameObject plane = new GameObject(obj_name);
		Mesh planeMesh = new Mesh();
		planeMesh.name = "mesh";
		// Unit square centred on the origin, half the size of CreateMesh's quad.
		planeMesh.vertices = new Vector3[] {	new Vector3(-0.5f, 0,  0.5f),
												new Vector3( 0.5f, 0,  0.5f),		
												new Vector3(-0.5f, 0,  -0.5f),
												new Vector3( 0.5f, 0,  -0.5f)};					
		float minU = (float)0 * 1;
		float maxU = (float)(0 + 1);
		planeMesh.uv = new Vector2[] {			new Vector2(minU, 0 + 1),
												new Vector2(maxU, 0 + 1),
												new Vector2(minU, 0 + 0),											
												new Vector2(maxU, 0 + 0)};
		
		planeMesh.triangles = new int[] { 0,1,2, 2,1,3};

		planeMesh.RecalculateBounds();
		planeMesh.RecalculateNormals();
		
		planeMesh.Optimize();
		plane.AddComponent<MeshFilter>().mesh = planeMesh;
		
		MeshRenderer mr = plane.AddComponent<MeshRenderer>();		
		mr.material = target_material;
		mr.castShadows = false;
		mr.receiveShadows = false;
	
		return plane;
	}
}
