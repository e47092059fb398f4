/*
 * Runs a circle-stacking round. Each step locks the current circle as inactive and spawns a new
 * one. The new circle matches the previous circle's rotation and spins at a rising speed. The game
 * ends if the locked circle's markers fall outside the zone spanned by Ldir and Rdir. Ldir and
 * Rdir are positions used as directions from the world origin. A passing step can narrow one edge
 * to the locked circle's marker, then sets a random target 90 to 270 degrees away, which Update
 * turns the zone toward. Update also redraws a zone polygon and a live-circle polygon and toggles
 * the tutorial hints.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CircleManager : MonoBehaviour {

	public static CircleManager Instance;

    /// <summary>
    /// One clip is picked at random for each scored step, so the list must not be empty.
    /// </summary>
    public List<AudioClip> ScoreSounds;
    public AudioClip GameOverSound;

    public Color GameOverColor;
    public Color ActiveCircleColor;
    public Color InactiveCircleColor;

    public List<Circle> InactiveCircles = new List<Circle>();
	public Circle PreviousCircle;
    public Circle CurrentCircle;
    
	public GameObject CircleToBeCloned;

    public Vector3 Center = Vector3.zero;

    public float MedianZ = 0;

    public Transform L;
    public Transform R;
    /// <summary>
    /// Edges of the allowed zone, stored as positions and compared as directions from the world
    /// origin.
    /// </summary>
    public Vector3 Ldir;
    public Vector3 Rdir;

    /// <summary>
    /// Where the zone edges should end up; Update turns Ldir and Rdir until Ldir is within 3 units
    /// of TargetLdir.
    /// </summary>
    public Vector3 TargetLdir;
    public Vector3 TargetRdir;
    public float ReduceSpeed = 5f;

	public Polygon2DTools RealTimePolygon;
	public Polygon2DTools CurrentMaxPolygon;

	public GameObject WaitTuto;
	public GameObject TapTuto;
    /// <summary>
    /// True while Update is still turning the zone; the tap hint for the clockwise case waits for
    /// this to clear.
    /// </summary>
    private bool rotating =false;
    private float currentPitch = 1;
    public float pitchStep = .1f;

    public float StartingRotationSpeed = 20f;
	public float FirstIncrementRotationSpeed = 30f;
    public float IncrementRotationSpeed = 5f;
	public float CircleReduction = .1f;

	public int TutoDisappearAtScore = 5;

	public float ZoneRotationSpeed = 5;

    void Awake()
	{
		Instance = this;
        // Found by name among direct children; if a child is missing, the field is left null.
        L = transform.Find("L Marker");
        R = transform.Find("R Marker");
	}

	void Start () {

		if (PromoManager.Instance != null)
			PromoManager.Instance.IncrementRetries ();

		// Both NextStepGameplay calls in Start add 1, so Start's net change to the score is zero.
		GameManager.Instance.AddScore(-2);

		// Called twice. The first call finds no circle, so it only spawns one and takes the branch
		// that adds FirstIncrementRotationSpeed. With defaults the speed goes 20, 50, 55, then 60
		// after the second call. The second call makes the first circle PreviousCircle, and a
		// failed check cannot end the game because only one circle is inactive.
		NextStepGameplay();

		CurrentMaxPolygon.Hide();

		// Puzzle Circle is persistent
		Rdir = CurrentCircle.R.position; 
		Ldir = CurrentCircle.L.position;

		RealTimePolygon.tp2.position = Ldir;
		RealTimePolygon.tp3.position = Rdir;
		RealTimePolygon.UpdateMesh();

		// ----------------------------------------------

		NextStepGameplay();
	}

	void Update () {

		// The zone turns at ZoneRotationSpeed degrees per second about z, always in the same
		// sense, so a 180 degree target at the default 5 takes about 36 seconds. Only Ldir's
		// distance is tested; Rdir turns by the same angle.
		if (Vector3.Distance(Ldir, TargetLdir) > 3)
        {
            rotating = true;
            Ldir = Quaternion.Euler(0.0f, 0.0f, Time.deltaTime * ZoneRotationSpeed) * Ldir;
            Rdir = Quaternion.Euler(0.0f, 0.0f, Time.deltaTime * ZoneRotationSpeed) * Rdir;
        }
        else
        {
            rotating = false;
        }

		// The max polygon follows the zone edges and the real-time one follows the live circle's
		// markers; UpdateMesh is called here so the new points show this frame.
		CurrentMaxPolygon.tp2.position = Ldir;
		CurrentMaxPolygon.tp3.position = Rdir;
		CurrentMaxPolygon.UpdateMesh();

		RealTimePolygon.tp2.position = CurrentCircle.L.position;
		RealTimePolygon.tp3.position = CurrentCircle.R.position;
		RealTimePolygon.UpdateMesh();

		// Shown every frame, then hidden again below while no circle has been locked.
		CurrentMaxPolygon.Show();

		// Before any circle is locked, the zone stays pinned to the live circle's markers.
		if (PreviousCircle == null)
		{
			CurrentMaxPolygon.Hide();

			// Puzzle Circle is persistent
			Rdir = CurrentCircle.R.position; 
			Ldir = CurrentCircle.L.position;

			RealTimePolygon.tp2.position = Ldir;
			RealTimePolygon.tp3.position = Rdir;
			RealTimePolygon.UpdateMesh();

		}
		else if (GameManager.Instance.CurrentScore < TutoDisappearAtScore)
		{
			// Up
			if (Vector3.Dot(CurrentCircle.Ldir.normalized, Ldir.normalized) >= 0)
			{
				 // upper left
				if (Vector3.Cross(CurrentCircle.Ldir.normalized, Ldir.normalized).z > 0)
				{
					// Reached when the zone's left edge is within 90 degrees of the live circle's
					// L direction and lies counterclockwise of it in the x-y plane (positive cross
					// z).
					Vector3 x,y;
					x = CurrentCircle.L.position.normalized - Ldir.normalized;
					y = CurrentCircle.L.position.normalized - Rdir.normalized;
					
					// x and y run from the zone's edge points to the marker on the unit circle. A
					// dot of zero or less means the marker sees the two edge points at 90 degrees
					// or more, which holds inside the circle whose diameter is the chord between
					// them.
					if (Vector3.Dot(x.normalized, y.normalized) <= 0)
					{
						WaitTuto.SetActive(false);
						if (GameManager.Instance.CurrentScore < TutoDisappearAtScore)
						{
							TapTuto.SetActive(true);
						}
					}
				}

				// Negative cross z on both markers means both zone edges lie clockwise of the
				// circle's markers.
				if (Vector3.Cross(CurrentCircle.Ldir.normalized, Ldir.normalized).z < 0)
				{
					if (Vector3.Cross(CurrentCircle.Rdir.normalized, Rdir.normalized).z < 0)
					{
						Vector3 x,y;
						x = CurrentCircle.R.position.normalized - Ldir.normalized;
						y = CurrentCircle.R.position.normalized - Rdir.normalized;
						
						if (Vector3.Dot(x.normalized, y.normalized) <= 0)
						{
							WaitTuto.SetActive(false);
							// Unlike the counterclockwise case, the tap hint here waits until the
							// zone has stopped turning.
							if (GameManager.Instance.CurrentScore < TutoDisappearAtScore && !rotating)
							{
								TapTuto.SetActive(true);
							}
						}
					}
				}
			}
			// Down
			else
			{
				if (GameManager.Instance.CurrentScore < TutoDisappearAtScore)
				{
					WaitTuto.SetActive(true);
				}

				TapTuto.SetActive(false);
			}
		}
		// Too high score for while
		else
		{
			WaitTuto.SetActive(false);
			TapTuto.SetActive(false);
		}
	}

	/// <summary>
	/// Locks and greys the current circle, spawns the next one and fades all inactive circles. It
	/// then tests the locked circle against the zone. Score, sound and a speed increase follow only
	/// if this step does not end the game.
	/// </summary>
	public void NextStepGameplay()
    {
        bool colliding = false;

        if (CurrentCircle != null)
        {
            InactiveCircles.Add(CurrentCircle);
            CurrentCircle.Lock();
            CurrentCircle.SetCircleColor(InactiveCircleColor);

            PreviousCircle = CurrentCircle;
        }

        // The new circle copies PreviousCircle's rotation in InitializeCircle, so PreviousCircle
        // must be updated first.
        CurrentCircle = SpawnCircle();
        InitializeCircle(CurrentCircle);

        foreach(Circle c in InactiveCircles)
        {
            c.ReduceVisiblity();
        }

        // A collision is assumed until one of the three accepted layouts below matches; a negative
        // dot leaves it colliding.
        if (PreviousCircle != null)
        {
            colliding = true;

            if (Vector3.Dot(PreviousCircle.Ldir.normalized, Ldir.normalized) >= 0)
            {
                bool settled = false;

                // Both edges counterclockwise of the circle's markers: the left edge is pulled in
                // to the locked circle's L marker, narrowing the zone.
                if (Vector3.Cross(PreviousCircle.Ldir.normalized, Ldir.normalized).z > 0)
                {
                    if (Vector3.Cross(PreviousCircle.Rdir.normalized, Rdir.normalized).z > 0)
                    {
                        Ldir = PreviousCircle.L.position;

                        colliding = false;
                        settled = true;
                    }
                }

                // settled stops later cases from re-testing against an edge that was just moved.
                if (!settled && Vector3.Cross(PreviousCircle.Ldir.normalized, Ldir.normalized).z < 0)
                {
                    if (Vector3.Cross(PreviousCircle.Rdir.normalized, Rdir.normalized).z < 0)
                    {
                        // Both edges clockwise: the right edge is pulled in to the locked circle's
                        // R marker.
                        Rdir = PreviousCircle.R.position;

                        colliding = false;
                        settled = true;
                    }
                }

                // Left edge clockwise and right edge counterclockwise: accepted without moving
                // either edge. Unnormalized vectors give the same cross sign here.
                if (!settled && Vector3.Cross(PreviousCircle.Ldir, Ldir).z < 0)
                {
                    if (Vector3.Cross(PreviousCircle.Rdir, Rdir).z > 0)
                    {
                        colliding = false;
                    }
                }
            }

            if (colliding)
            {
                // A collision ends the game only from the second locked circle on; the return also
                // skips the score and speed increase.
                if (InactiveCircles.Count > 1)
                {
                    SoundManager.Instance.Play(GameOverSound);

                    Camera.main.backgroundColor = GameOverColor;
                    GameManager.Instance.GameOver();

                    return;
                }
            }


            // Both edges are turned by the same random 90 to 270 degrees from their possibly
            // narrowed positions.
            float angle = UnityEngine.Random.Range(90f, 270f);
            this.TargetLdir = Quaternion.Euler(0.0f, 0.0f, angle) * this.Ldir;
            this.TargetRdir = Quaternion.Euler(0.0f, 0.0f, angle) * this.Rdir;
        }
        else
        {
			// Only the very first step gets here: it adds the one-off speed boost and puts the
			// manager's own markers on the first circle.
			StartingRotationSpeed += FirstIncrementRotationSpeed;

            this.L.position = CurrentCircle.L.position;
            this.R.position = CurrentCircle.R.position;
        }
        
        GameManager.Instance.AddScore(1);

        SoundManager.Instance.Play(ScoreSounds [UnityEngine.Random.Range(0, ScoreSounds.Count)]);

        // Raised after InitializeCircle, so the increase applies to the next spawned circle.
        StartingRotationSpeed += IncrementRotationSpeed;
    }

    public Circle SpawnCircle()
    {
		if (CircleToBeCloned == null)
		{
			Debug.LogError("[CircleManager] Circle to be cloned is null. Can't clone.");
			return null;
		}

		// Spawned at the manager's position and parented to it.
		GameObject c = Instantiate(CircleToBeCloned, transform.position, Quaternion.identity);

		c.transform.parent = transform;

		Circle circle = c.GetComponent<Circle>();

		return circle;
    }

	public void InitializeCircle(Circle c)
	{
		c.SetCircleColor(ActiveCircleColor);
		float zRotation = UnityEngine.Random.Range(0f, 360f);
		
		// Starting from the previous circle's current rotation lines the two up at the moment of
		// spawning.
		if (PreviousCircle != null)
		{
			c.SetRotationZ(PreviousCircle.GetCurrentRotationZ());
		}

		c.SetSpeed(StartingRotationSpeed);
	}

	public void DestroyCircle(Circle c) 
	{

	}
}
