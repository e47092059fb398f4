using UnityEngine;

/// <summary>
/// Counts the retries: CircleManager counts one as each round starts.
/// </summary>
public class PromoManager : MonoBehaviour {

	public static PromoManager Instance;

	public int Retries = 0;

	void Awake()
	{
		Instance = this;
	}

	public void IncrementRetries()
	{
		Retries++;
	}
}
