using UnityEngine;

/// <summary>
/// One half ring of the circle game. It spins about z until CircleManager locks it.
/// </summary>
public class Circle : MonoBehaviour {

	public Transform L;
	public Transform R;

	public float VisibilityStep = .1f;

	private float speed;

	private MeshRenderer meshRenderer;

	void Awake()
	{
		L = transform.Find("L Marker");
		R = transform.Find("R Marker");
		meshRenderer = GetComponent<MeshRenderer>();
	}

	void Update()
	{
		transform.Rotate(0, 0, speed * Time.deltaTime);
	}

	public Vector3 Ldir
	{
		get { return L.position - transform.position; }
	}

	public Vector3 Rdir
	{
		get { return R.position - transform.position; }
	}

	/// <summary>
	/// The spin in degrees a second about z.
	/// </summary>
	public void SetSpeed(float newSpeed)
	{
		speed = newSpeed;
	}

	public void Lock()
	{
		speed = 0;
	}

	public void SetRotationZ(float z)
	{
		transform.rotation = Quaternion.Euler(0, 0, z);
	}

	public float GetCurrentRotationZ()
	{
		return transform.eulerAngles.z;
	}

	public void SetCircleColor(Color color)
	{
		meshRenderer.material.color = color;
	}

	public void ReduceVisiblity()
	{
		Color color = meshRenderer.material.color;
		color.a -= VisibilityStep;
		meshRenderer.material.color = color;
	}
}
