/*
 * Starts a round as soon as the scene loads: Start caches the AudioSource of the object named Win,
 * then asks GameManager to start gameplay and show the HUD.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gameplay : MonoBehaviour {
	
	public static Gameplay Instance;

	Touch touch;

	[HideInInspector]
	private List<ParticleSystem> particles = new List<ParticleSystem>();

	AudioSource winSound;

	void Awake()
	{
		Instance = this;
	}

	void Start () {
		// Throws if no active object named Win exists.
		winSound = GameObject.Find("Win").GetComponent<AudioSource>();

		StartGameplay();
	}
	
	void Update ()
	{
		for(int i = 0; i < Input.touchCount; ++i)
		{
			touch = Input.GetTouch(i);

			if (touch.phase == TouchPhase.Began)
			{
				if (GameManager.Instance.CurrentGameState == GameManager.GameState.INGAME)
				{
				}
			}
		}
	}

	public void StartGameplay()
	{
		GameManager.Instance.StartGameplay();
		GameManager.Instance.ShowHUD(true);
	}

	public void GameplayNextStep()
	{


	}
}
