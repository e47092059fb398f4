using UnityEngine;

/// <summary>
/// Keeps the score and the state of the game, and shows the HUD.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager Instance;

	public enum GameState { MENU, INGAME, GAMEOVER }

	public GameState CurrentGameState = GameState.MENU;

	public int CurrentScore = 0;

	public GameObject HUD;

	void Awake()
	{
		Instance = this;
	}

	public void AddScore(int score)
	{
		CurrentScore += score;
	}

	public void StartGameplay()
	{
		CurrentGameState = GameState.INGAME;
	}

	public void GameOver()
	{
		CurrentGameState = GameState.GAMEOVER;
	}

	public void ShowHUD(bool show)
	{
		HUD.SetActive(show);
	}
}
