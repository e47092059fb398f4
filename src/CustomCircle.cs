/*
 * Puts a chosen texture on this object's MeshRenderer and enables it, keeping the material's
 * shader and tiling; Awake must run first to cache the renderer.
 */
using UnityEngine;

public class CustomCircle : MonoBehaviour {

	public static CustomCircle Instance;

	private Texture currentTexture;

	private MeshRenderer meshRenderer;

	// Use this for initialization
	void Awake()
	{
		Instance = this;

		meshRenderer = transform.GetComponent<MeshRenderer>();
	}

	public void ApplyCustomCircle(Texture newTexture)
	{
		Debug.Log("Using Circle item");

		currentTexture = newTexture;

		meshRenderer.material.mainTexture = newTexture;
		meshRenderer.enabled = true;
	}

	public void HideCustomBackground()
	{
	}
}
