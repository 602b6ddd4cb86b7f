/*
 * Coordinates run start, restart, pause, resume and the return to menu by changing Master's static
 * state and switching panels through UIManager. StartGame picks its path from static flags: first
 * load or back-to-menu opens through UIManager.StartGame, while a pending restart runs
 * RestartGame. RestartGame and ResumeGameThread hold the state at Resume during a 0.5 s pause and
 * a 3 s countdown, then set Running.
 */
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// These static flags keep their values across scene loads; StartGame reads them and clears
	/// each one it acts on.
	/// </summary>
	public static bool backMenu;

	public static bool restart;

	public static GameManager self;

	public static bool firstLoad = true;

	private bool isPause;

	private void Awake()
	{
		self = this;
	}

	private void OnApplicationPause()
	{
		// Pausing happens only mid-run with the run UI showing and both the start UI and main UI
		// hidden; the run UI is swapped for the pause UI and the music pauses.
		if (!UIManager.self.StartGameUI.activeSelf && Master.gameState == GameState.Running && UIManager.self.GameRunUI.activeSelf && !UIManager.self.MainUI.activeSelf)
		{
			Master.gameState = GameState.Pause;
			UIManager.self.ShowPanel(UIManager.self.GameRunUI, false);
			UIManager.self.ShowPanel(UIManager.self.PauseUI, true);
			MusicManager.self.PauseBackMusic();
		}
	}

	public void StartGame()
	{
		Master.gameState = GameState.Start;
		Master.gameMode = GameMode.NormalRun;
		// If no flag is set, only the state and mode change.
		if (firstLoad || backMenu)
		{
			firstLoad = false;
			backMenu = false;
			UIManager.self.StartGame();
		}
		else if (restart)
		{
			restart = false;
			StartCoroutine("RestartGame");
		}
	}

	private void Start()
	{
	}

	public void OnMenu()
	{
		// Tears down the map, player, props, puzzle and boss state, then goes back to the house
		// music with the state at Start.
		UIManager.self.House.SetActive(true);
		UIManager.self.ShowPanel(UIManager.self.MainUI, true);
		MapManager.self.DestroyAll();
		PlayerControl.self.DestroyAll();
		PropManager.self.DisableAll();
		CameraFollow.self.Init();
		PlayerData.self.Init();
		PuzzleManager.self.ClearData();
		BossManager.self.EndBoss();
		MusicManager.self.PlayHouseMusic();
		Master.gameState = GameState.Start;
	}

	public void OnRestart()
	{
		// Runs the same teardown as OnMenu, except that the map is reinitialized and play restarts
		// directly without touching the flags.
		MapManager.self.DestroyAll();
		PlayerControl.self.DestroyAll();
		PropManager.self.DisableAll();
		PlayerData.self.Init();
		MapManager.self.Init();
		CameraFollow.self.Init();
		BossManager.self.EndBoss();
		PuzzleManager.self.ClearData();
		StartCoroutine("RestartGame");
	}

	private void Update()
	{
	}

	public void ResumeGame()
	{
		// Play returns to Running at once, with no countdown; BossFly mode is restored from
		// preGameMode.
		UIManager.self.ShowPanel(UIManager.self.GameRunUI, true);
		Master.gameState = GameState.Running;
		if (Master.preGameMode == GameMode.BossFly)
		{
			Master.gameMode = Master.preGameMode;
		}
		MusicManager.self.ContinueBackMusic();
	}

	private IEnumerator RestartGame()
	{
		// The player starts first; Running is set 3.5 s after this call.
		PlayerControl.self.StartGame();
		Master.gameState = GameState.Resume;
		UIManager.self.ShowPanel(UIManager.self.GameRunUI, true);
		yield return new WaitForSeconds(0.5f);
		GameRunUI.self.ShowCountTime();
		yield return new WaitForSeconds(3f);
		Master.gameState = GameState.Running;
		MusicManager.self.ContinueBackMusic();
	}

	private IEnumerator ResumeGameThread()
	{
		Master.gameState = GameState.Resume;
		UIManager.self.ShowPanel(UIManager.self.GameRunUI, true);
		yield return new WaitForSeconds(0.5f);
		GameRunUI.self.ShowCountTime();
		yield return new WaitForSeconds(3f);
		Master.gameState = GameState.Running;
		if (Master.preGameMode == GameMode.BossFly)
		{
			Master.gameMode = Master.preGameMode;
		}
		MusicManager.self.ContinueBackMusic();
	}
}
