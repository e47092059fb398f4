/*
 * Describes one quarter-turn of a cube: a direction, a duration copied from the cube, and the
 * object to rotate. Action plays the turn with LeanTween and a sound. MovementDone either starts
 * NextMovement or reports back to the cube. It is not a MonoBehaviour; Cube creates instances with
 * new.
 */
using UnityEngine;

public class Movement
{
	public Cube ParentSet;
	public Direction MovementDirection;

	public State CurrentState;
	public enum Direction { LEFT, RIGHT, UP, DOWN }
	public enum State { PENDING, MOVING, DONE }
	public GameObject AffectedGameObject;

	public float Duration = .5f;
	public Movement NextMovement;

	public Movement(Cube parent)
	{
		this.ParentSet = parent;

		// Integer Range excludes 4, so 0 to 3 map to LEFT, RIGHT, UP, DOWN in declaration order.
		int direction = UnityEngine.Random.Range(0, 4);

		CurrentState = State.PENDING;
		MovementDirection = (Direction) direction;

		// Copied once, so later changes to the cube's duration do not affect an existing Movement.
		this.Duration = parent.MovementDuration;
		AffectedGameObject = parent.gameObject;
	}

	public Movement(Cube parent, Direction direction)
	{
		this.ParentSet = parent;

		CurrentState = State.PENDING;
		MovementDirection = direction;

		this.Duration = parent.MovementDuration;
		AffectedGameObject = parent.gameObject;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			MovementDirection = Direction.LEFT;
			Action();
		}

		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			MovementDirection = Direction.RIGHT;
			Action();
		}

		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			MovementDirection = Direction.UP;
			Action();
		}

		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			MovementDirection = Direction.DOWN;
			Action();
		}
	}

	public void Action()
	{
		CurrentState = State.MOVING;

		// LEFT and RIGHT turn 90 degrees either way about the up axis, UP and DOWN about the right
		// axis, each over Duration seconds.
		if (MovementDirection == Direction.LEFT)
		{
			SoundManager.Instance.Play(CubeManager.Instance.RotatingCube);
			LeanTween.rotateAround(AffectedGameObject, Vector3.up, 90, Duration);
		}
		else if (MovementDirection == Direction.RIGHT)
		{
			SoundManager.Instance.Play(CubeManager.Instance.RotatingCube);
			LeanTween.rotateAround(AffectedGameObject, Vector3.up, -90, Duration);
		}
		else if (MovementDirection == Direction.UP)
		{
			SoundManager.Instance.Play(CubeManager.Instance.RotatingCube);
			LeanTween.rotateAround(AffectedGameObject, Vector3.right, 90, Duration);
		}
		else if (MovementDirection == Direction.DOWN)
		{
			SoundManager.Instance.Play(CubeManager.Instance.RotatingCube);
			LeanTween.rotateAround(AffectedGameObject, Vector3.right, -90, Duration);
		}
	}

	public void MovementDone()
	{
		CurrentState = State.DONE;

		// With no NextMovement the chain ends and the cube clears its CurrentMovement.
		if (NextMovement != null)
		{
			Debug.Log("Not null");
			NextMovement.Action();
		}
		else
		{
			Debug.Log("null");
			ParentSet.MovementDone();
		}
	}
}
