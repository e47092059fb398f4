/*
 * A UI button that slides out of view while a cube demonstrates its sequence and slides back when
 * the player may answer. m_Hidden starts true, so Hide does nothing until Show has run. Action
 * forwards to CubeManager.ValidateGame only while the button is shown.
 */
using UnityEngine;

public class OKSwitch : MonoBehaviour {

	public static OKSwitch Instance;

	private Vector2 DefaultPosition;
	public Vector2 Offset;

	private bool m_Hidden = true;

	private RectTransform recttransform;

	public GameObject Shuffling;

	// Use this for initialization
	void Awake()
	{
		Instance = this;

		recttransform = GetComponent<RectTransform>();

		DefaultPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			Debug.Log("x");
			if (m_Hidden)
				Show();
			else
				Hide();
		}
	}

	public void Hide()
	{
		if (m_Hidden)
			return;
		m_Hidden = true;

		Debug.Log("Hiding");
		LeanTween.move(recttransform, Offset, 0.5f);

		Shuffling.SetActive(true);
	}

	public void Show()
	{
		if (!m_Hidden)
			return;
		m_Hidden = false;

		Debug.Log("Hiding");
		LeanTween.move(recttransform, Vector2.zero, 0.5f);

		Shuffling.SetActive(false);
	}

	public void Action()
	{
		if (m_Hidden)
			return;

		CubeManager.Instance.ValidateGame();
	}
}
