/*
 * Builds a flat ribbon mesh along a closed curve, taken from a SplineDef or else a unit circle, in
 * edit mode as well. RefreshMesh replaces the MeshFilter's mesh, samples the curve segments times
 * and emits one quad per segment.
 */
using UnityEngine;


[ExecuteInEditMode]
public class SplineMesh : MonoBehaviour {
	
	EditableMesh editableMesh;
	public SplineDef splineDef;
	public int segments = 512;
	public float thickness = 0.1f;
	
	
	Vector3 SplineFunc(float u) {
		if (splineDef == null) {   //Circle
			// u in [0,1) covers one full turn, so u = 0.25 gives (0,1,0).
			float func = u * Mathf.PI * 2;
			return new Vector3(Mathf.Cos(func), Mathf.Sin(func), 0);
		} else {
			return splineDef.SplineFunc(u);
		}
	}
	
		
	void Start () {
	    RefreshMesh();
	}
	
	public void RefreshMesh() {
		splineDef = GetComponent<SplineDef>();
		
		Mesh mesh = new Mesh();
	    MeshFilter mf = GetComponent<MeshFilter>();
	    // Destroys the previous shared mesh so repeated refreshes leave no old meshes behind.
	    DestroyImmediate(mf.sharedMesh);
		mf.mesh = mesh;
		
		editableMesh = new EditableMesh(mesh);
		editableMesh.Reset();
		
		for (int i=0; i<segments; i++) {
			float u = i * 1.0f / segments;
			Vector3 B = SplineFunc(u);
			Vector3 C = SplineFunc(u + 1.0f / segments); 
			Vector3 D = SplineFunc(u + 2.0f / segments);
			
			//Offset perpendicular to B-C, scaled by the thickness
			Vector3 BC = (C - B).normalized;
			// The offset is 0.8×thickness on each side, so the ribbon is 1.6×thickness wide.
			Vector3 parallelBC = new Vector3(-BC.y, BC.x, 0) * thickness * 0.8f;
			
			Vector3 CD = (D - C).normalized;
			Vector3 parallelCD = new Vector3(-CD.y, CD.x, 0) * thickness * 0.8f;
			
			Vector3 q4 = B + parallelBC;
			Vector3 q3 = B - parallelBC;
			
			Vector3 q1 = C + parallelCD;
			Vector3 q2 = C - parallelCD;
			
			// The C edge uses the C-D normal, which the next segment reuses at its B, so
			// neighbouring quads meet edge to edge.
			editableMesh.AddQuad(q1, q2, q3, q4);
		}
		editableMesh.RefreshMesh();
	}
}
