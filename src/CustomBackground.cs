/*
 * Shows a texture as a 10 by 10 tiled background on this object's MeshRenderer and switches it to
 * a mobile unlit shader. Hiding only disables the renderer, so the material settings stay for the
 * next apply.
 */
using UnityEngine;

public class CustomBackground : MonoBehaviour {

	public static CustomBackground Instance;

	private Texture currentTexture;

	private MeshRenderer meshRenderer;

	// Use this for initialization
	void Awake()
	{
		Instance = this;

		meshRenderer = transform.GetComponent<MeshRenderer>();
	}
	
	void Start()
	{

	}

	public void ApplyCustomBackground(Texture newTexture)
	{
		Debug.Log("Using Background item");

		currentTexture = newTexture;

		meshRenderer.material.mainTexture = newTexture;
		meshRenderer.material.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
		meshRenderer.material.mainTextureScale = new Vector2(10, 10);
		meshRenderer.enabled = true;
	}

	public void HideCustomBackground()
	{
		meshRenderer.enabled = false;
	}
}
