/*
 * Spins its transform each frame by rotationSpeed, read as degrees per second around x, y and z;
 * Cube.ShowSides enables it when a round is lost.
 */
using UnityEngine;

public class RotationScript : MonoBehaviour
{
	public Vector3 rotationSpeed;
	public float speedVariation = 0.2f;

	private float startingRotationSpeed;
	
	public float maxRotationSpeed;

	public bool speedUp;
	private bool speedDown;

	private Transform selfTransform;

	// Use this for initialization
	void Start()
	{
		selfTransform = this.transform;
	}
	
	// Update is called once per frame
	void Update()
	{
		selfTransform.Rotate(rotationSpeed.x * Time.deltaTime, rotationSpeed.y * Time.deltaTime, rotationSpeed.z * Time.deltaTime);
	}
}
