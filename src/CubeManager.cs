/*
 * Keeps four cubes in a row (CurrentCube, NextCube, NextNextCube, FutureCube) and advances the row
 * after each correct answer. Start schedules the first demonstration after 2.5 seconds.
 * ValidateGame, reached from the OK switch, either scores and advances or shows the failed cube's
 * sides and ends the game. Each advance tweens every cube one slot forward over 1 second, spawns a
 * new FutureCube from a random prefab and raises difficulty.
 */
using UnityEngine;
using System.Collections.Generic;

public class CubeManager : MonoBehaviour
{
    public static CubeManager Instance;

    public float MovementDuration;
    public Cube CurrentCube;
    public Cube NextCube;
    public Cube NextNextCube;
    public Cube FutureCube;

    public Transform DoneCubeSpot;
    public Transform SpawnSpot;

    public List<Cube> FreeCubes = new List<Cube>();

    public int SequenceLength = 3;
    public AudioClip MovingCubes;
    public AudioClip RotatingCube;
    public AudioClip GameOver;
    public AudioClip AddScore;

    private int level = 0;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // FutureCube must exist before the first advance, which moves it into NextNextCube's slot.
        FutureCube = SpawnCube();

        CurrentCube.MovementDuration = MovementDuration;
        CurrentCube.SequenceLength = SequenceLength;
        CurrentCube.InitializeMovementSet(2.5f);
    }

    void Update()
    {
		
    }

    public void Swipe(Movement.Direction direction)
    {
        // The cube ignores this unless its state is DONE.
        CurrentCube.PlayMovementInstantly(direction);
    }

    public void ValidateGame()
    {
        bool IsCubeValid = CurrentCube.IsValid();
        // Hidden first so the switch's Action does nothing during the next sequence or after a
        // loss.
        OKSwitch.Instance.Hide();

        if (IsCubeValid)
        {
            SoundManager.Instance.Play(AddScore);
            GameManager.Instance.AddScore(1);

            NextStepGameplay();
        }
        else
        {
            SoundManager.Instance.Play(GameOver);
            CurrentCube.ShowSides();
            GameManager.Instance.GameOver();
        }
    }

    public void NextStepGameplay()
    {
        SoundManager.Instance.Play(MovingCubes);

        // From SequenceLength 3 and MovementDuration 0.5, level 1 gives 3 moves at 0.45 s, level 2
        // gives 4 at 0.40 s, and level 4 gives 5 at 0.30 s. The duration stops dropping once it is
        // no longer above 0.2.
        level++;

        if (level > 1 && level % 2 == 0)
            SequenceLength++;
        if (MovementDuration > 0.2)
            MovementDuration -= 0.05f;

        // Each cube moves to where the cube ahead of it is now, so targets are read before the
        // references shift below.
        LeanTween.move(FutureCube.gameObject, NextNextCube.transform.position, 1);
        LeanTween.move(NextNextCube.gameObject, NextCube.transform.position, 1);
        LeanTween.move(NextCube.gameObject, CurrentCube.transform.position, 1);
        LeanTween.move(CurrentCube.gameObject, DoneCubeSpot.position, 1);

        CurrentCube = NextCube;
        NextCube = NextNextCube;
        NextNextCube = FutureCube;

        FutureCube = SpawnCube();

        // The promoted cube gets the new length and duration, and its sequence starts after 1
        // second, when the tweens finish.
        CurrentCube.transform.parent = transform;
        CurrentCube.MovementDuration = MovementDuration;
        CurrentCube.SequenceLength = SequenceLength;
        CurrentCube.InitializeMovementSet(1f);
    }

    public Cube SpawnCube()
    {
        // FreeCubes must not be empty; integer Range excludes the upper bound, so every index can
        // be picked.
        int i = UnityEngine.Random.Range(0, FreeCubes.Count);
        GameObject c = Instantiate(FreeCubes[i].gameObject, SpawnSpot.position, Quaternion.identity);

        return c.GetComponent<Cube>();
    }
}
