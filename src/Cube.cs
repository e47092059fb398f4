/*
 * Drives one cube through a random demonstration sequence, then lets the player replay single
 * turns. InitializeMovementSet builds SequenceLength random Movements and schedules
 * PlayMovementSet. Invoke fires one Action every MovementDuration + 0.1 seconds while
 * m_CurrentState goes PENDING, MOVING, then DONE. The OK switch is hidden during the demonstration
 * and shown again by EndMovement.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cube : MonoBehaviour {

	public Movement CurrentMovement;
	public List<Movement> MovementList = new List<Movement>();
	public float MovementDuration = .5f;
	public int SequenceLength = 0;
	private GameObject ToBeAffected;

	public GameObject Sides;

	private Transform MiddleFront;
	private Transform Front;

	public RotationScript rotation;

	Movement.State m_CurrentState;

	Movement previous, current;

	int CurrentMovementIndex = 0;

	// Use this for initialization
	void Start ()
	{
			// Start must run before IsValid, which reads these child transforms.
			MiddleFront = transform.Find("Middle Front");
			Front = transform.Find("Front");
			ToBeAffected = this.gameObject;
	}

	public bool IsValid()
	{
			// Valid when Front is more than 0.5 below MiddleFront on z: with MiddleFront at 0,
			// Front at -1 passes and Front at -0.4 fails.
			if (Front.position.z < MiddleFront.position.z - 0.5f)
				return true;
			return false;
	}

	public Movement.State CurrentState
	{
		get
		{
			return m_CurrentState;
		}
	}

	public void MovementDone()
	{
		CurrentMovement = null;
	}

	public void InitializeMovementSet(float timer)
	{
		if (SequenceLength <= 0)
		{
			Debug.LogError("[MovementSet] MovementSet length must be greater than zero.");
			return;
		}

		MovementList.Clear();
		// PENDING makes PlayMovementInstantly ignore swipes until the sequence has played.
		this.m_CurrentState = Movement.State.PENDING;

		for (int i = 0; i < SequenceLength; ++i)
		{
			// Each Movement picks a random direction and copies the current MovementDuration.
			current = new Movement(this);
			MovementList.Add(current);

			if (previous != null)
			{
				previous.NextMovement = current;
			}

			previous = current;
		}

		// Playback starts timer seconds later, called by method name.
		Invoke("PlayMovementSet", timer);
	}

	public void PlayMovementSet()
	{
		if (MovementList.Count > 0)
		{
			OKSwitch.Instance.Hide();
			this.m_CurrentState = Movement.State.MOVING;
			MovementList[0].Action();
			// With 3 movements at 0.5 s, Actions fire at 0, 0.6 and 1.2 s and EndMovement at 1.8
			// s.
			Invoke("PlayNextMovement", MovementDuration + 0.1f);

			// Set before the scheduled PlayNextMovement runs, which raises it to 1.
			CurrentMovementIndex = 0;
		}
		else
		{
			EndMovement();
		}
	}

	public void PlayNextMovement()
	{
		CurrentMovementIndex++;
		if (CurrentMovementIndex < MovementList.Count)
		{
			MovementList[CurrentMovementIndex].Action();
			Invoke("PlayNextMovement", MovementDuration + 0.1f);
		}
		else
		{
			EndMovement();
		}
	}

	public void EndMovement()
	{
		this.m_CurrentState = Movement.State.DONE;
		OKSwitch.Instance.Show();
	}

	public void PlayMovementInstantly(Movement.Direction direction)
	{
			// Swipes are ignored until the demo sequence has played, and while a single move is
			// playing.
			if (CurrentState != Movement.State.DONE)
				return;
			this.m_CurrentState = Movement.State.MOVING;
			Movement m = new Movement(this, direction);
			m.Action();
			// A single swipe returns to DONE after MovementDuration, without the 0.1 s gap used in
			// playback.
			Invoke("EndMovement", MovementDuration);
	}

	public void ShowSides()
	{
			// Called on a failed check: shows the sides and starts RotationScript spinning the
			// cube.
			Sides.SetActive(true);
			rotation.enabled = true;
	}
}
