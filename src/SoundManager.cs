using UnityEngine;

/// <summary>
/// Plays the games' clips through the AudioSource on its object.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;

	private AudioSource audioSource;

	void Awake()
	{
		Instance = this;

		audioSource = GetComponent<AudioSource>();
	}

	public void Play(AudioClip clip)
	{
		audioSource.PlayOneShot(clip);
	}
}
