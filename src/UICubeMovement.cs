/*
 * Turns a drag on this UI element into one cube swipe by comparing where the pointer started and
 * ended.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UICubeMovement : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public GameObject ToBeRotated;
	private Vector3 localRotation;

	Vector2 dragInit;
	Vector2 dragEnd;

	public void OnBeginDrag(PointerEventData baseData)
	{
		Debug.Log("BEGIN DRAG");
		localRotation = ToBeRotated.transform.eulerAngles;
		dragInit = baseData.position;
	}

    public void OnDrag(PointerEventData pointerData)
    {
        localRotation -= new Vector3(0, pointerData.delta.x, pointerData.delta.y);
    }

    // The mouse stopped clicking
    public void OnEndDrag(PointerEventData baseData)
    {
		Debug.Log("END DRAG");
		dragEnd = baseData.position;

		// The larger screen displacement picks the axis, and ties count as vertical. For a drag
		// from (100,100) to (40,120), the x change of 60 beats 20 and x decreased, so it is LEFT.
		if (Mathf.Abs(dragInit.x - dragEnd.x) > Mathf.Abs(dragInit.y - dragEnd.y))
		{
			if (dragInit.x > dragEnd.x)
				CubeManager.Instance.Swipe(Movement.Direction.LEFT);
			else
				CubeManager.Instance.Swipe(Movement.Direction.RIGHT);
		}
		else // up / down
		{
			// Screen positions grow upward, so an end point higher than the start is UP.
			if (dragInit.y < dragEnd.y)
				CubeManager.Instance.Swipe(Movement.Direction.UP);
			else
				CubeManager.Instance.Swipe(Movement.Direction.DOWN);
		}
    }
}
