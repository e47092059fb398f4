// Replacement of the LeanTween tween library (not its code), written from its callers in src/:
// each tween advances with the engine's frames and ends exactly on its target.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
	static readonly List<Func<bool>> tweens = new List<Func<bool>>();

	public static void move(GameObject gameObject, Vector3 to, float time)
	{
		Transform transform = gameObject.transform;
		Vector3 from = transform.position;
		Add(time, t => transform.position = t < 1 ? from + (to - from) * t : to);
	}

	/// <summary>
	/// Moves the anchoredPosition.
	/// </summary>
	public static void move(RectTransform rectTransform, Vector2 to, float time)
	{
		Vector3 from = rectTransform.anchoredPosition;
		Add(time, t => rectTransform.anchoredPosition = t < 1 ? from + ((Vector3)to - from) * t : (Vector3)to);
	}

	/// <summary>
	/// Turns the object by degrees about the world axis through its own position.
	/// </summary>
	public static void rotateAround(GameObject gameObject, Vector3 axis, float degrees, float time)
	{
		Transform transform = gameObject.transform;
		Quaternion from = transform.rotation;
		Add(time, t => transform.rotation = Quaternion.AngleAxis(degrees * t, axis) * from);
	}

	static void Add(float time, Action<float> apply)
	{
		float start = Time.time, end = start + time;
		tweens.Add(() =>
		{
			apply(Time.time >= end ? 1 : (Time.time - start) / time);
			return Time.time >= end;
		});
	}

	internal static void Update()
	{
		tweens.RemoveAll(step => step());
	}

	internal static void Clear()
	{
		tweens.Clear();
	}
}
