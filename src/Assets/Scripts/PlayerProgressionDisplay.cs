/*
 * Tracks score, elapsed time and pause state, and draws the HUD and end menus. HeartHit and Lost
 * arrive as messages and switch gameMode to the win or lose state. Update advances the timer,
 * steps the bride meter image and toggles pause on Escape. OnGUI reads gameMode and isPaused on
 * each GUI pass to choose which text and buttons to show.
 */
using UnityEngine;

public class PlayerProgressionDisplay : MonoBehaviour
{
	
	//Describes the current game modality not in use
	enum GameStates : int
	{
		EnterScreen = 1,
		MainSearch = 2,
		GamePause = 3,
		GameWonned = 4,
		GameLost = 5,
	}

	
	/// <summary>
	/// Holds a GameStates value cast to int; OnGUI compares against the same casts.
	/// </summary>
	public int 		gameMode;
	public Rect 	rectScore, rectTime,rectCongrat;
	public int 		heartsCollected;
	public float 	timeElapsed;
	/// <summary>
	/// Win threshold: HeartHit sets the won state once heartsCollected reaches this.
	/// </summary>
	private int 	heartsTotal = 8;
	private const 	int brideFrames = 4;
	private const 	float maxTime = 200f;// 200 seconds of progress on bride meter
	public GUITexture brideScreen;
	public Texture2D[] brideArray;
	public Font 	scoreFont;
	public int 		brideIndex;
	public string 	scoreString;
	private string 	congratString = "You WON!-> Game developed for Global Game Jam 2013 by Sam Ortega sam.ortega@example.com, Leo Marin leo.marin@example.com, Tom Vidal tom.vidal@example.com and Ana Vidal ana.vidal@example.com";
	private string 	loserString = "   You lose. Try Again?-> Game developed for Global Game Jam 2013 by Sam Ortega sam.ortega@example.com, Leo Marin leo.marin@example.com, Tom Vidal tom.vidal@example.com and Ana Vidal ana.vidal@example.com";
	public GUITexture menuScreen;
	public bool isPaused = false;
	/// <summary>
	/// Arrives via SendMessage; the eighth call moves to the won state, and later calls keep it
	/// there.
	/// </summary>
	void HeartHit()
	{
		heartsCollected++;
		
		if(heartsCollected >= heartsTotal)
		{
			gameMode = (int)GameStates.GameWonned;		//win state
		}
	}
	
	void Start()
	{
		rectScore = new Rect(90f, 10f, 30f, 20f);
		rectTime = new Rect(900f, 10f, 45f, 20f);
		rectCongrat = new Rect(500f, 400f, 300f, 100f);
		menuScreen.enabled = false;
		gameMode = (int)GameStates.MainSearch;
		heartsCollected = 0;
		timeElapsed = 0f;
		brideIndex = 0;
	}
	
	void Update()
	{
		timeElapsed += Time.deltaTime;
		
		// Maps elapsed time onto frames 0..3: at 120 s, floor(4*120/200)=2; from 200 s on it stays
		// at frame 3.
		var idx = (timeElapsed < maxTime) ? Mathf.FloorToInt(brideFrames * timeElapsed / maxTime) : brideFrames-1;
		// The texture is swapped only when the frame changes, not every frame.
		if(brideIndex != idx)
		{
			brideIndex = idx;
			brideScreen.texture = brideArray[idx];
		}
		
		scoreString = heartsCollected.ToString() + "/" + heartsTotal;// updates score.
		
		// Escape toggles pause; a timeScale of 0 stops Time.deltaTime, so timeElapsed freezes too.
		if(Input.GetKeyDown("escape") && !isPaused)
		{
				print("paused");
				Time.timeScale=0f;// pauses the game
				isPaused = true;
				menuScreen.enabled = true;
		}
		else if(Input.GetKeyDown("escape") && isPaused)
		{
				Time.timeScale=1f;// resets game speed.
				isPaused = false;
				menuScreen.enabled = false;
		}
	}
	
	/// <summary>
	/// Received as a message; it only changes what OnGUI draws.
	/// </summary>
	void Lost()
	{
		gameMode=(int)GameStates.GameLost; // lose state
	}

	void OnGUI()
	{
		if(gameMode == (int)GameStates.MainSearch)
		{
			// draws pick count and timer
			GUI.TextField(rectScore, scoreString, 25);//-----------------------score
			// Shows remaining seconds, clamped at zero once timeElapsed passes maxTime.
			GUI.TextField(rectTime, Mathf.Max(0, ((int)(maxTime-timeElapsed))).ToString(), 25);
		}

		if(gameMode == (int)GameStates.GameWonned)
		{
			// draw a transparent screen to show the options menu
			menuScreen.enabled = true;
			GUI.TextField(rectCongrat, congratString, 35);//-----congrats text
			// Re-applied on every GUI pass in this state, so time stays frozen until Restart
			// resets it.
			Time.timeScale=0f;// pauses the game
					
			if(GUI.Button(new Rect(300, 230, maxTime, 20), "Restart"))// restart the game.
			{
				// timeScale and pause state are reset here so the reloaded scene does not start
				// frozen.
				Application.LoadLevel("ElGranDIaHall");
				Time.timeScale = 1f;
				isPaused = false;
				menuScreen.enabled = false;
			}
			if(GUI.Button(new Rect(300, 260, maxTime, 20), "Quit"))// quits the game (closes the app)
			{
				Application.Quit();
			}
		}
		
		if(gameMode == (int)GameStates.GameLost)
		{
			menuScreen.enabled = true;
			GUI.TextField(rectCongrat, loserString, 35);//----------losers
			Time.timeScale=0f;
					
			if(GUI.Button(new Rect(300, 230, maxTime, 20), "Restart"))
			{
				Application.LoadLevel("ElGranDIaHall");
				Time.timeScale = 1f;
				isPaused = false;
				menuScreen.enabled = false;
			}
			if(GUI.Button(new Rect(300, 260, maxTime, 20), "Quit"))
			{
				Application.Quit();
			}
		}
		
		if(isPaused)
		{
			// Continue undoes exactly what Escape set in Update.
			if(GUI.Button(new Rect(300,230 , maxTime, 20), "Continue"))// resumes the game play, unfreezes time.
			{
				Time.timeScale = 1f;
				isPaused = false;
				menuScreen.enabled = false;
			}
			if(GUI.Button(new Rect(300, 260,maxTime, 20), "Restart"))// loads the first level background scene again.
			{
				Application.LoadLevel("ElGranDIaHall");
				Time.timeScale = 1f;
				isPaused = false;
				menuScreen.enabled = false;
			}
			if(GUI.Button(new Rect(300, 290, maxTime, 20), "Quit"))// quits the game when the application is published.
			{
					Application.Quit();
			}
		}
	}	
}
