/*
 * Rebuilds a four-faced mesh from the positions of tp1 to tp4, shifted by Zoffset on z. The edges
 * from p1 to p2 and from p1 to p3 are stretched far past their template points. CircleManager
 * moves tp2 and tp3 and calls UpdateMesh to see the change in the same frame.
 */
using UnityEngine;

public class Polygon2DTools : MonoBehaviour
{
    public float Zoffset = 0;

	MeshFilter 	meshFilter;
	GameObject 	m_SelfGameObject;
	Vector3 p1, p2, p3, p4;
	Vector3 dirP2, dirP3;

	public Transform tp1, tp2, tp3, tp4; // template points

    void Awake()
	{
        m_SelfGameObject = gameObject;
		meshFilter = GetComponent<MeshFilter>();

		if (meshFilter == null)
		{
			Debug.LogError ("MeshFilter not found!");
			return;
		}

		// A new Mesh per component means these edits never touch an imported mesh asset.
		meshFilter.sharedMesh = new Mesh();
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateMesh();
	}

	public void Show()
	{
		m_SelfGameObject.SetActive(true);
	}

	public void Hide()
	{
		m_SelfGameObject.SetActive(false);
	}

	public void UpdateMesh()
	{
		p1 = new Vector3(tp1.position.x, tp1.position.y, tp1.position.z + Zoffset);
		p2 = new Vector3(tp2.position.x, tp2.position.y, tp2.position.z + Zoffset);
		p3 = new Vector3(tp3.position.x, tp3.position.y, tp3.position.z + Zoffset);
		p4 = new Vector3(tp4.position.x, tp4.position.y, tp4.position.z + Zoffset);

		// p2 and p3 end up 31 times as far from p1: tp1 at (0,0) and tp2 at (1,0) give p2 at
		// (31,0).
		dirP2 = p2 - p1;
		dirP3 = p3 - p1;

		// extension
		p2 += 30 * dirP2;
		p3 += 30 * dirP3;

		Mesh m = meshFilter.sharedMesh;

		// Twelve separate vertices, three per face, so no two faces share normals.
		m.vertices = new Vector3[] {
			p1, p2, p3,
			p1, p3, p4,
			p3, p2, p4,
			p1, p4, p2
		};


		m.triangles = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11};

		m.RecalculateNormals();
		m.RecalculateBounds();
		m.Optimize();
	}
}
