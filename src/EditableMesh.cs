/*
 * Collects quads into vertex and index lists, then writes them into a Unity Mesh. Callers Reset,
 * add quads with AddQuad, then call RefreshMesh, which replaces the mesh contents and recalculates
 * normals.
 */
using UnityEngine;
using System.Collections.Generic;

public class EditableMesh {

	private Mesh mesh;
	public int quadCount;
	List<Vector3> newVertices = new List<Vector3>();
	List<int> newTriangles = new List<int>();

	public EditableMesh(Mesh aMesh) {
		Initialise(aMesh);
	}

	public EditableMesh(GameObject go) {
		Initialise(go.GetComponent<MeshFilter>().mesh);
	}

	public EditableMesh(Transform t) {
		Initialise(t.gameObject.GetComponent<MeshFilter>().mesh);
	}

	private void Initialise(Mesh aMesh) {
		mesh = aMesh;
		if (aMesh == null) {
			Debug.Log("Warning: EditableMesh created with no mesh");
		}
	}
	
	public void Reset() {
		quadCount = 0;
		newVertices.Clear();
		newTriangles.Clear();
	}

	public void RefreshMesh() {
		// Clearing first stops old triangle indices from pointing past a shorter new vertex array.
		mesh.Clear();
		mesh.vertices = newVertices.ToArray();
		mesh.triangles = newTriangles.ToArray();
		mesh.RecalculateNormals();
	}
	
	public void AddQuad(Vector3 A, Vector3 B, Vector3 C, Vector3 D) {
		// Each quad owns four consecutive vertices, so quad 3 starts at vertex 12. quadCount must
		// stay in step with newVertices.
		int v = quadCount * 4;
		
		newVertices.Add(A); //v
		newVertices.Add(B); //v+1
		newVertices.Add(C); //v+2
		newVertices.Add(D); //v+3

		// The quad becomes triangles A-B-D and B-C-D, which share the B-D diagonal.
		newTriangles.Add(v);
		newTriangles.Add(v + 1);
		newTriangles.Add(v + 3);

		newTriangles.Add(v + 1);
		newTriangles.Add(v + 2);
		newTriangles.Add(v + 3);
		
		quadCount++;
	}

}
