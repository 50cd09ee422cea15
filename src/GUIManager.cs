/*
 * Drives the game's screens by turning GameObjects on and off in response to UI button callbacks,
 * and refreshes score, carrot, coin and health readouts on every frame. It keeps data between runs
 * in PlayerPrefs: the chosen character and climate, the carrot total, per-world unlock flags, the
 * high score and the sound setting. The flow runs from the main menu to environment select, then
 * character select, then gameplay. From gameplay it can go to pause and back, to game over, or to
 * restart. Going back to the main menu reloads the scene. Gameplay values come from the static
 * Controls fields, and the on-screen jump and stop buttons are published back through static
 * flags.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Acts as a scene-wide singleton. Instance is assigned in Awake, so it is null until this
/// component has woken, and it points at the most recent GUIManager to wake if more than one
/// exists.
/// </summary>
public class GUIManager : MonoBehaviour {
	/// <summary>
	/// Background sets for each world. Each world handler turns on the starting and playing set for
	/// its world and turns off the others; the Christmas handler turns off all three playing sets.
	/// </summary>
	public GameObject startingGreenValley,startingSnow,startingDesert,startingChristmas,playingGreen,playingSnow,playingDesert;
	public GameObject settingbg;
	public enum MainStates
	{
		Main = 0,
		Gameplay,
		Pause,
		Queit
	};

	public GameObject[] nextTile,nextTileICE,nextTileFireSmoke;
    public GameObject[] santa_tile;
	public GameObject[] Locks;
	public GameObject[] Locks1;
	/// <summary>
	/// Set true at start and when returning to the main menu, false once Play is pressed.
	/// </summary>
	static bool ismainmenu;
	/// <summary>
	/// Both flags are true only while the matching on-screen button is held. The press/release
	/// callbacks at the end of the class set them, and restart, reset and game over force them back
	/// to false so a button held during a transition does not stick.
	/// </summary>
	public static bool  holdbunny;
	public static bool  jumpbunny;
	/// <summary>
	/// True means the settings panel is closed, so the next OnSettingClick opens it.
	/// </summary>
	public static bool settingok;
	bool isadkey;
	/// <summary>
	/// While true, Update hides standingFloor on every frame, so the floor stays off even when a
	/// handler enables it.
	/// </summary>
	bool hideFloor;

	int count;

	private static GUIManager instance;
	private GUIManager(){}
	public static GUIManager Instance
	{
		get
		{
			return instance;
		}
	}
	
	/// <summary>
	/// Floor position captured once in Start; resetGame moves the floor back here.
	/// </summary>
	private Vector2 floorPos;
	/// <summary>
	/// Spawn point of whichever character PlayerPrefs named when the scene loaded. resetGame places
	/// the active character here.
	/// </summary>
	private Vector3 playPos;
	public GameObject GameplayScreen, MainScreen,EnvironmentScreen, pauseScreen,quietScreen,
	standingFloor, gamePlayTop, player,playerBunny,playerBenny,gameOver,selectCharacter,highscore,options,help;
	public Slider healthSlider;
	public Image healthColor;
	/// <summary>
	/// Screen marker used by the handlers: 0 on the main menu (the only value where Escape opens
	/// the quit screen), 1 in gameplay, 3 on environment select and game over.
	/// </summary>
	public int selscene;
	public Text gameOverBestScore, gameOverScore,carrotscore,carrotselectenv, score, bestScore, health, gameScore,envcoin,chrcoin,chrcrt;

	public string highScore;
	int intHighScore;
	string myHighScore;
	
	int myScore;
	public Text scoreH, bestScoreH;
	
	public GameObject soundOn, soundOff;
	
	public Button sound;

    public string abc = "empty";
    public string rateURL = string.Empty;
    public string moreURL = string.Empty;
	
	/// <summary>
	/// Assigning instance here, before any Start runs, lets other scripts call GUIManager.Instance
	/// from their own Start.
	/// </summary>
	void Awake ()
	{
		instance = this;
		// A character string containing "bunny" selects the bunny object; any other value,
		// including an empty one, selects Benny.
		if (PlayerPrefs.GetString("character").Contains ("bunny")) {
			playPos = player.transform.position;
		} else {
			playPos=playerBenny.transform.position;
		}
	}
	
	/// <summary>
	/// Time.timeScale and static fields survive the scene reload done by OnMainClicked, so they are
	/// reset here. This undoes a pause or a stale held button from the previous run.
	/// </summary>
	void Start () 
	{
		isadkey=true;
		ismainmenu = true;            
		selscene=0;
		settingbg.SetActive (false);
		settingok = true;
		Time.timeScale = 1;
		holdbunny = false;
		jumpbunny = false;
		// Seeds the in-game carrot counter from the saved total. Later world unlocks change the
		// saved value but not this counter.
		Controls.collectcarrot = PlayerPrefs.GetInt("highcarrot1");
		Application.targetFrameRate = 60;
		
		// A missing "sound" key counts as 1, so a first launch starts with sound on.
		if (PlayerPrefs.GetInt("sound",1) == 1) 
		{
			SoundOn ();
		} else 
		{
			SoundOff();
		}
		
		// Captured in Start rather than Awake, so floorPos is the floor's position after every
		// Awake has run.
		floorPos = standingFloor.transform.position;
		if (PlayerPrefs.GetString("character").Contains ("bunny")) {
			playPos = player.transform.position;
		} else {
			playPos=playerBenny.transform.position;
		}

			Debug.Log (player.transform.position.z);
	}

	/// <summary>
	/// The high score is saved as a string. "0" is returned when it has never been written.
	/// </summary>
	private string getHighScore()
	{
		return PlayerPrefs.GetString("highScore", "0");
	}
	
	private int getScore()
	{
		return Controls.score;
	}
	/// <summary>
	/// Polls input and rewrites every readout on each frame rather than on change, so values
	/// written by other scripts to Controls or PlayerPrefs appear within a frame.
	/// </summary>
	void Update ()
	{
		// Escape opens the quit screen only on the main menu (selscene 0); in other screens it
		// does nothing here.
		if(Input.GetKeyDown(KeyCode.Escape) && selscene==0)
		{
			OnQuietClicked();
		}


				// The environment and character screens show the saved carrot total, so a world
				// purchase shows up at once. carrotscore shows the running Controls counter
				// instead.
				carrotselectenv.text = "" + PlayerPrefs.GetInt("highcarrot1");
		envcoin.text=""+getHighScore();
		chrcrt.text = "" + PlayerPrefs.GetInt("highcarrot1");
		chrcoin.text=""+getHighScore();
		carrotscore.text =""+ Controls.collectcarrot;
		// The slider is driven straight from Controls.health; HealthBarUpdater then reads the
		// slider back to pick a colour.
		healthSlider.value = Controls.health;
			gameScore.text =""+ getScore();
			score.text = ""+getScore();

		
		// we are storing score in myScore so we can use it again and again when needed
		myScore = Controls.score;
		
		// The bar is recoloured only while the gameplay screen is shown.
		if(GameplayScreen.activeSelf)
		{
			HealthBarUpdater();
		}

		// This runs on every frame so the floor stays hidden in worlds that set hideFloor, even after
		// other handlers switch it back on.
		if(hideFloor){
			standingFloor.SetActive(false);
		}
	

	}
	
	/// <summary>
	/// Picks the fill colour from the slider value with three separate if checks. A value above 100
	/// matches none of them and keeps the previous colour. For example, 25.5 is above 25 and at
	/// most 50, so it turns yellow.
	/// </summary>
	void HealthBarUpdater()
	{
		// define various states and color it accordingly
		int RedZone = 25;
		int FullHealth = 100;
		int YellowZone = 50;


		float currentHealth = healthSlider.value;
		// Above 50 up to 100 is green, 26 to 50 is yellow, and 25 or less is red.
		if(currentHealth <= FullHealth && currentHealth>YellowZone)
		{
			healthColor.color = Color.green;
		}
		if(currentHealth <= RedZone )
		{
			healthColor.color = Color.red;
		}
		if(currentHealth > RedZone && currentHealth <= YellowZone)
		{
			healthColor.color = Color.yellow;
		}
	}
	
	
	void playButtonSound()
	{
		SoundManager.Instance.PlayButtonSound ();
	}

	///////////////////////// for leaderboard and acievment///////////////
	public void showleader ()
	{

	}
	public void showachiv()
	{
	}
	public bool CheckInternet()
	{ 
		if(Network.player.ipAddress.ToString()!="0.0.0.0")
		{
			return true;
		}
		else
		{
			return false;
		}
	}



	/// <summary>
	/// Pauses by setting timeScale to 0, which freezes physics and scaled-time updates while UI
	/// callbacks still run. OnResumeClicked or resetGame sets it back to 1.
	/// </summary>
	public void OnPauseClicked()
	{
		playButtonSound ();
		Time.timeScale = 0;
		GameplayScreen.SetActive (true);
		gamePlayTop.SetActive (false);
		MainScreen.SetActive (false);
		pauseScreen.SetActive (true);
		quietScreen.SetActive (false);
		standingFloor.SetActive (true);
		gameOver.SetActive (false);
		highscore.SetActive (false);
		options.SetActive (false);
		// Loads and then immediately requests an interstitial on every pause.
		admob.Admob.Instance ().loadInterstitial ();
		admob.Admob.Instance ().showInterstitial ();
	}
	
	/// <summary>
	/// The green valley is always open. It is also the only handler that clears hideFloor, which
	/// lets the floor show again.
	/// </summary>
	public void OnGreenValleyClicked()
	{
		playButtonSound ();
		// Climate is stored as a string: "0" green valley, "1" snow, "2" desert, "3" Christmas.
		PlayerPrefs.SetString("climate","0");
		startingGreenValley.SetActive (true);
		startingSnow.SetActive (false);
		startingDesert.SetActive (false);
		startingChristmas.SetActive (false);
		playingGreen.SetActive (true);
		playingSnow.SetActive (false);
		playingDesert.SetActive (false);
		selectCharacter.SetActive(true);
		EnvironmentScreen.SetActive (false);
		GameplayScreen.SetActive (false);
		gamePlayTop.SetActive (false);
		hideFloor=false;
		standingFloor.SetActive(true);
		MainScreen.SetActive (false);
		pauseScreen.SetActive (false);
		quietScreen.SetActive (false);
		gameOver.SetActive (false);
		highscore.SetActive (false);
		options.SetActive (false);
	}

	/// <summary>
	/// The first purchase needs 500 saved carrots and an unlock flag of 0. It sets the flag and
	/// subtracts the cost, so a total of 700 becomes 200. With a total of 300 and the flag still 0,
	/// neither branch runs and the click does nothing.
	/// </summary>
	public void OnSnowClicked()
	{	if ((PlayerPrefs.GetInt ("highcarrot1") >= 500)&&PlayerPrefs.GetInt("checklockvalue1")==0)
		{
			Debug.Log ("It's Fired Smoked-");
				PlayerPrefs.SetInt ("checklockvalue1",1);
				// The total is read again before subtracting, so the saved value changes by
				// exactly the cost of 500.
				int point = PlayerPrefs.GetInt("highcarrot1");
				PlayerPrefs.SetInt ("highcarrot1",point - 500);
				playButtonSound ();
				PlayerPrefs.SetString("climate","1");
				startingGreenValley.SetActive (false);
				startingSnow.SetActive (true);
				startingDesert.SetActive (false);
				startingChristmas.SetActive (false);
				playingGreen.SetActive (false);
				playingSnow.SetActive (true);
				playingDesert.SetActive (false);
				selectCharacter.SetActive(true);
				EnvironmentScreen.SetActive (false);
				GameplayScreen.SetActive (false);
				gamePlayTop.SetActive (false);
				// hideFloor makes Update hide standingFloor on every frame, not just once. Only the
				// green valley handler sets it back to false.
				hideFloor=true;
				standingFloor.SetActive(false);
				MainScreen.SetActive (false);
				pauseScreen.SetActive (false);
				quietScreen.SetActive (false);
				gameOver.SetActive (false);
				highscore.SetActive (false);
				options.SetActive (false);

		}
		else if(PlayerPrefs.GetInt("checklockvalue1")==1)
		{
			Debug.Log ("It's Fired Smoked-----------------");
			playButtonSound ();
			PlayerPrefs.SetString("climate","1");
			startingGreenValley.SetActive (false);
			startingSnow.SetActive (true);
			startingDesert.SetActive (false);
			startingChristmas.SetActive (false);
			playingGreen.SetActive (false);
			playingSnow.SetActive (true);
			playingDesert.SetActive (false);
			selectCharacter.SetActive(true);
			EnvironmentScreen.SetActive (false);
			GameplayScreen.SetActive (false);
			gamePlayTop.SetActive (false);
			hideFloor = true;
            standingFloor.SetActive(false);
			MainScreen.SetActive (false);
			pauseScreen.SetActive (false);
			quietScreen.SetActive (false);
			gameOver.SetActive (false);
			highscore.SetActive (false);
			options.SetActive (false);

		}
		
	}

	/// <summary>
	/// Same unlock pattern as the snow world, with a cost of 1000 and flag checklockvalue2. For
	/// example, a total of 1200 leaves 200.
	/// </summary>
	public void OnDesertClicked()
	{
		if ((PlayerPrefs.GetInt ("highcarrot1") >= 1000)&&PlayerPrefs.GetInt("checklockvalue2")==0)
		{
			PlayerPrefs.SetInt ("checklockvalue2",1);
			int point = PlayerPrefs.GetInt("highcarrot1");
			PlayerPrefs.SetInt ("highcarrot1",point - 1000);
			playButtonSound ();
			PlayerPrefs.SetString("climate","2");
			// The floor is hidden for the desert as well; hideFloor keeps it hidden until the
			// green valley is picked.
			hideFloor=true;
			startingGreenValley.SetActive (false);
			startingSnow.SetActive (false);
			startingDesert.SetActive (true);
			startingChristmas.SetActive (false);
			playingGreen.SetActive (false);
			playingSnow.SetActive (false);
			playingDesert.SetActive (true);
			selectCharacter.SetActive(true);
			EnvironmentScreen.SetActive (false);
			GameplayScreen.SetActive (false);
			gamePlayTop.SetActive (false);
            standingFloor.SetActive(false);
			MainScreen.SetActive (false);
			pauseScreen.SetActive (false);
			quietScreen.SetActive (false);
			gameOver.SetActive (false);
			highscore.SetActive (false);
			options.SetActive (false);

		}
		else if(PlayerPrefs.GetInt("checklockvalue2")==1)
		{
			playButtonSound ();
			PlayerPrefs.SetString("climate","2");
			hideFloor=true;
			startingGreenValley.SetActive (false);
			startingSnow.SetActive (false);
			startingDesert.SetActive (true);
			startingChristmas.SetActive (false);
			playingGreen.SetActive (false);
			playingSnow.SetActive (false);
			playingDesert.SetActive (true);
			selectCharacter.SetActive(true);
			EnvironmentScreen.SetActive (false);
			GameplayScreen.SetActive (false);
			gamePlayTop.SetActive (false);
			standingFloor.SetActive(false);
			MainScreen.SetActive (false);
			pauseScreen.SetActive (false);
			quietScreen.SetActive (false);
			gameOver.SetActive (false);
			highscore.SetActive (false);
			options.SetActive (false);

		}
	}

	/// <summary>
	/// Same unlock pattern with a cost of 1500 and flag checklockvalue3. For example, a total of
	/// 1500 leaves 0 and still unlocks.
	/// </summary>
	public void OnChristmasClicked()
	{
		if ((PlayerPrefs.GetInt ("highcarrot1") >= 1500)&&PlayerPrefs.GetInt("checklockvalue3")==0)
		{
			PlayerPrefs.SetInt ("checklockvalue3",1);
			int point = PlayerPrefs.GetInt("highcarrot1");
			PlayerPrefs.SetInt ("highcarrot1",point - 1500);
			Debug.Log ("It's Fired Smoked-----------------");
			playButtonSound ();
			PlayerPrefs.SetString("climate","3");
			startingGreenValley.SetActive (false);
			startingSnow.SetActive (false);
			startingDesert.SetActive (false);
			startingChristmas.SetActive (true);
			playingGreen.SetActive (false);
			playingSnow.SetActive (false);
			playingDesert.SetActive (false);
			selectCharacter.SetActive(true);
			EnvironmentScreen.SetActive (false);
			GameplayScreen.SetActive (false);
			gamePlayTop.SetActive (false);
			hideFloor =true;
            standingFloor.SetActive(false);
			MainScreen.SetActive (false);
			pauseScreen.SetActive (false);
			quietScreen.SetActive (false);
			gameOver.SetActive (false);
			highscore.SetActive (false);
			options.SetActive (false);

		}
		else if(PlayerPrefs.GetInt("checklockvalue3")==1)
		{
			Debug.Log ("It's Fired Smoked-----------------");
			playButtonSound ();
			PlayerPrefs.SetString("climate","3");
			startingGreenValley.SetActive (false);
			startingSnow.SetActive (false);
			startingDesert.SetActive (false);
			startingChristmas.SetActive (true);
			playingGreen.SetActive (false);
			playingSnow.SetActive (false);
			playingDesert.SetActive (false);
			selectCharacter.SetActive(true);
			EnvironmentScreen.SetActive (false);
			GameplayScreen.SetActive (false);
			gamePlayTop.SetActive (false);
			hideFloor =true;
			standingFloor.SetActive(false);
			MainScreen.SetActive (false);
			pauseScreen.SetActive (false);
			quietScreen.SetActive (false);
			gameOver.SetActive (false);
			highscore.SetActive (false);
			options.SetActive (false);

		}
	}

	/// <summary>
	/// The character must be saved before resetGame runs, because resetGame reads it to decide
	/// which player object to enable and reposition.
	/// </summary>
	public void OnBunnyClicked()
	{
		playButtonSound ();
		selscene=1;
		PlayerPrefs.SetString ("character", "bunny");
		resetGame ();
		selectCharacter.SetActive(false);
		GameplayScreen.SetActive (true);
		gamePlayTop.SetActive(true);
		MainScreen.SetActive (false);
		pauseScreen.SetActive (false);
		quietScreen.SetActive (false);
		gameOver.SetActive (false);
		highscore.SetActive (false);
		options.SetActive (false);
	}

	/// <summary>
	/// Toggles the settings panel and plays its opening animation only when the panel opens.
	/// </summary>
	public void OnSettingClick()
	{
		if(settingok)
		{  
			settingbg.SetActive (true);
			settingbg.GetComponent<Animator>().Play("settinganim");
			settingok = false;
		}
		else
		{
			settingok = true;
			settingbg.SetActive(false);
		}
	}
	/// <summary>
	/// Benny needs UnlockBenny to be 1. When the key is missing or any other value, the click does
	/// nothing, not even the button sound.
	/// </summary>
	public void OnBennyClicked()
	{
		if (PlayerPrefs.GetInt ("UnlockBenny") == 1)
		{
			playButtonSound ();
			selscene=1;
			PlayerPrefs.SetString ("character", "benny");
			resetGame ();
			selectCharacter.SetActive(false);
			GameplayScreen.SetActive (true);
			gamePlayTop.SetActive(true);
			MainScreen.SetActive (false);
			pauseScreen.SetActive (false);
			quietScreen.SetActive (false);
			gameOver.SetActive (false);
			highscore.SetActive (false);
			options.SetActive (false);
		}
	}

	/// <summary>
	/// Clears the saved character and climate to "0", so only world and character picks made after
	/// this point count. It shows environment select with no world backdrop and the floor visible.
	/// </summary>
	public void OnPlayClicked()
	{
		ismainmenu = false;
		playButtonSound ();
		selscene = 3;
		PlayerPrefs.SetString ("character", "0");
		PlayerPrefs.SetString ("climate", "0");
		EnvironmentScreen.SetActive (true);
		selectCharacter.SetActive(false);
		GameplayScreen.SetActive (true);
		gamePlayTop.SetActive(false);
		startingGreenValley.SetActive (false);
		startingChristmas.SetActive (false);
		startingDesert.SetActive (false);
		startingSnow.SetActive (false);
		standingFloor.SetActive(true);
		MainScreen.SetActive (false);
		pauseScreen.SetActive (false);
		quietScreen.SetActive (false);
		gameOver.SetActive (false);
		highscore.SetActive (false);
		options.SetActive (false);
		admob.Admob.Instance ().loadInterstitial ();
		admob.Admob.Instance ().showInterstitial ();
	}
	
	/// <summary>
	/// Restores normal time after a pause and shows the gameplay top bar again.
	/// </summary>
	public void OnResumeClicked()
	{
		playButtonSound ();
		Time.timeScale = 1;
		GameplayScreen.SetActive (true);
		gamePlayTop.SetActive (true);
		MainScreen.SetActive (false);
		pauseScreen.SetActive (false);
		quietScreen.SetActive (false);
		gameOver.SetActive (false);
		highscore.SetActive (false);
		options.SetActive (false);
		
	}
	
	/// <summary>
	/// Sets the screens for the main menu and then reloads the current scene, so Start runs again
	/// and every object returns to its scene state.
	/// </summary>
	public void OnMainClicked()
	{		
		ismainmenu = true;		
		selscene=0;
		playButtonSound ();	
		GameplayScreen.SetActive (false);
		selectCharacter.SetActive(false);
		gamePlayTop.SetActive(false);
		player.SetActive(false);
		playerBenny.SetActive (false);
		MainScreen.SetActive (true);
		pauseScreen.SetActive (false);
		quietScreen.SetActive (false);
		gameOver.SetActive (false);
		highscore.SetActive (false);
		options.SetActive (false);
		
		Application.LoadLevel(Application.loadedLevel);
		
	}
	
	/// <summary>
	/// The quit screen shows over the main screen; OnQuitClick is what actually ends the
	/// application.
	/// </summary>
	public void OnQuietClicked()
	{		
		GameplayScreen.SetActive (false);
		gamePlayTop.SetActive (false);
		MainScreen.SetActive (true);
		pauseScreen.SetActive (false);
		quietScreen.SetActive (true);
		gameOver.SetActive (false);
		highscore.SetActive (false);
		options.SetActive (false);
		 admob.Admob.Instance ().loadInterstitial ();
		 admob.Admob.Instance ().showInterstitial ();
	}
	
	/// <summary>
	/// resetGame restores state. The character is then activated again by the saved name, because
	/// OnGameOver disabled both player objects.
	/// </summary>
	public void OnRestartClicked()
	{
		selscene=1;
		resetGame ();
 		jumpbunny = false;
		holdbunny = false;
		playButtonSound ();
		GameplayScreen.SetActive (true);
		gamePlayTop.SetActive (true);
		if (PlayerPrefs.GetString("character").Contains ("bunny")) {
			player.SetActive (true);
		} else
			playerBenny.SetActive(true);
		MainScreen.SetActive (false);
		pauseScreen.SetActive (false);
		quietScreen.SetActive (false);
		gameOver.SetActive (false);
		highscore.SetActive (false);
		options.SetActive (false);
	}
	
	/// <summary>
	/// Resets a run without reloading the scene. It destroys the spawned tiles, zeroes the score,
	/// sets health to 100 and shows only the chosen character. It re-enables pickups rather than
	/// respawning them, then returns the floor and player to their captured positions and unpauses.
	/// </summary>
	private void resetGame()
	{
		// Destroy is deferred to the end of the frame, so the old tiles still exist for the rest
		// of this call.
		DestroyObjects("Tile");
		
		Controls.score =0;
		Controls.health = 100;
		if (PlayerPrefs.GetString("character").Contains ("bunny")) {
			player.SetActive(true);
			playerBenny.SetActive (false);
		} else {
			playerBenny.SetActive(true);
			player.SetActive(false);
		}
		// Collected pickups are hidden by disabling their renderer and collider. Turning both back
		// on makes every tagged worm, coin and carrot visible and collectible again.
		GameObject[] wormSpawn = GameObject.FindGameObjectsWithTag("Worm");
		foreach( GameObject w in wormSpawn)
		{
			w.GetComponent<SpriteRenderer>().enabled = true;
			w.GetComponent<Collider2D>().enabled = true;
		}
		
		GameObject[] coinSpawn = GameObject.FindGameObjectsWithTag("coin");
		foreach( GameObject c in coinSpawn)
		{

			c.GetComponent<SpriteRenderer>().enabled = true;
			c.GetComponent<Collider2D>().enabled = true;
		}
		GameObject[] carrotSpawn = GameObject.FindGameObjectsWithTag("Carrot");
		foreach( GameObject c in carrotSpawn)
		{
			
			c.GetComponent<SpriteRenderer>().enabled = true;
			c.GetComponent<Collider2D>().enabled = true;
		}
		// The object named Carrot2 must exist and be active, because GameObject.Find skips
		// inactive objects and the result is used without a null check.
		GameObject.Find ("Carrot2").GetComponent<SpriteRenderer>().enabled = true;
		GameObject.Find ("Carrot2").GetComponent<Collider2D>().enabled = true;
		
		if(standingFloor != null)
		{
			// The floor's z becomes 0 here, because floorPos keeps only x and y.
			standingFloor.transform.position = floorPos;
		}
		
		Time.timeScale = 1;

		// The same playPos is used for either character, so both share one spawn point.
		if (PlayerPrefs.GetString("character").Contains ("bunny")) {
			player.transform.position=playPos;
		} else {
			playerBenny.transform.position=playPos;
		}
		jumpbunny = false;
		holdbunny = false;
	}
	
	/// <summary>
	/// Destroys every active object with the given tag. An empty result does nothing.
	/// </summary>
	public void DestroyObjects(string tag)
	{
		GameObject[] gameObjects;
		
		gameObjects = GameObject.FindGameObjectsWithTag(tag);
		
		for(var i = 0 ; i < gameObjects.Length ; i ++)
		Destroy(gameObjects[i]);
	}
	
	/// <summary>
	/// Hides both characters and shows the game-over panel over the gameplay screen with selscene
	/// 3. It shows an interstitial without loading one first, so it relies on a load done earlier.
	/// </summary>
	public void OnGameOver()
	{
		isadkey = false;
		selscene = 3;
		playerBenny.SetActive (false);
		player.SetActive (false);
		gameOver.SetActive(true);
		GameplayScreen.SetActive (true);
		gamePlayTop.SetActive (false);
		MainScreen.SetActive (false);
		pauseScreen.SetActive (false);
		quietScreen.SetActive (false);
		highscore.SetActive (false);
		options.SetActive (false);
		jumpbunny = false;
		holdbunny = false;
		admob.Admob.Instance ().showInterstitial ();
	}

	
	// This function is where the high score is compared to the user's score 
	// and updates the high score if the user's score is higher.
	private void hightScorer()
	{
		// Compares the frame-cached myScore against the saved string score and writes the new
		// value only when it is strictly higher. For example, a saved "40" and a score of 55
		// stores "55".
		myHighScore = getHighScore();
		// int.Parse throws if the saved string is not a whole number.
		intHighScore = int.Parse(myHighScore);
		if(intHighScore < myScore)
		{
			PlayerPrefs.SetString("highScore",  myScore.ToString());
		}
	}
	
	
	
	
	/// <summary>
	/// Shows the latest run score, taken from Controls, on the high-score panel.
	/// </summary>
	public void OnHighScoreClicked(){
		playButtonSound ();
		scoreH.text = string.Empty + getScore();

		GameplayScreen.SetActive (false);
		gamePlayTop.SetActive (false);
		MainScreen.SetActive (false);
		pauseScreen.SetActive (false);
		quietScreen.SetActive (false);
		gameOver.SetActive (false);
		highscore.SetActive (true);
		options.SetActive (false);
	}
	
	/// <summary>
	/// Returns to the main menu without reloading the scene and turns the green valley backdrop
	/// back on.
	/// </summary>
	public void OnCancelClicked(){
		playButtonSound ();
		GameplayScreen.SetActive (false);
		gamePlayTop.SetActive (false);
		startingGreenValley.SetActive (true);
		MainScreen.SetActive (true);
		pauseScreen.SetActive (false);
		quietScreen.SetActive (false);
		gameOver.SetActive (false);
		highscore.SetActive (false);
		options.SetActive (false);
		help.SetActive (false);
	}
		
		/// <summary>
		/// Swaps which sound icon is visible based on their current states, then lets SoundManager
		/// toggle the music. The choice is not written to PlayerPrefs here, unlike SoundOn and
		/// SoundOff.
		/// </summary>
		public void OnSoundClicked()
		{
			playButtonSound ();
			
			Debug.Log ("Sound Button Clicked !");
			GameplayScreen.SetActive (false);
			gamePlayTop.SetActive (false);
			if((soundOff.activeSelf == false) && (soundOn.activeSelf == true))
		{
			soundOff.SetActive (true);
			soundOn.SetActive (false);
		}
		else
		{
			soundOff.SetActive (false);
			soundOn.SetActive (true);
		}
		SoundManager.Instance.MusicControl ();
		MainScreen.SetActive (false);
		pauseScreen.SetActive (false);
		quietScreen.SetActive (false);
		gameOver.SetActive (false);
		highscore.SetActive (false);
		options.SetActive (true);
	}
	
	/// <summary>
	/// Unmutes both audio sources and saves 1 at once. The visible icon is soundOff, so the button
	/// shown offers the opposite action. The button sound is requested before the unmute.
	/// </summary>
	public void SoundOn()
	{
		SoundManager.Instance.PlayButtonSound ();
		
		soundOff.SetActive (true);
		soundOn.SetActive (false);
		SoundManager.Instance.musicSource.mute=false;
		SoundManager.Instance.soundSource.mute=false;
		
		PlayerPrefs.SetInt ("sound", 1); 
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Mutes both sources, shows the soundOn icon and saves 0, which Start reads to choose the mute
	/// state on the next load.
	/// </summary>
	public void SoundOff()
	{
		SoundManager.Instance.PlayButtonSound ();
		
		soundOff.SetActive (false);
		soundOn.SetActive (true);
		SoundManager.Instance.musicSource.mute=true;
		SoundManager.Instance.soundSource.mute=true;
		PlayerPrefs.SetInt ("sound", 0); 
		PlayerPrefs.Save ();
	}
	public void OnOptionClick(){
		playButtonSound ();
		GameplayScreen.SetActive (false);
		gamePlayTop.SetActive (false);
		MainScreen.SetActive (false);
		pauseScreen.SetActive (false);
		quietScreen.SetActive (false);
		gameOver.SetActive (false);
		highscore.SetActive (false);
		options.SetActive (true);
	}
	/// <summary>
	/// Hides the options panel and shows help; OnOptionBackClick reverses this.
	/// </summary>
	public void OnHelpClick()
	{
		playButtonSound ();
		GameplayScreen.SetActive (false);
		gamePlayTop.SetActive (false);
		MainScreen.SetActive (false);
		pauseScreen.SetActive (false);
		quietScreen.SetActive (false);
		gameOver.SetActive (false);
		highscore.SetActive (false);
		options.SetActive (false);
		help.SetActive (true);
		
	}
	public void OnOptionBackClick(){
		playButtonSound ();
		GameplayScreen.SetActive (false);
		gamePlayTop.SetActive (false);
		MainScreen.SetActive (false);
		pauseScreen.SetActive (false);
		quietScreen.SetActive (false);
		gameOver.SetActive (false);
		highscore.SetActive (false);
		options.SetActive (true);
		help.SetActive (false);
	}
	public void OnQuitClick()
	{
		Application.Quit ();
	}

	/// <summary>
	/// Shares the rate link with a fixed title.
	/// </summary>
	public void ShareButton()
	{
		SocialNetworks.ShareURL("Super Bunny Jump!", rateURL);
	}
	public void RateButton()
	{
		Application.OpenURL (rateURL);
	}
	/// <summary>
	/// In the macOS editor a fixed store page opens; on any other platform the configurable moreURL
	/// opens.
	/// </summary>
	public void MoreGames()
	{ 
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
		else{
			Application.OpenURL (moreURL);
		}
	}


	/// <summary>
	/// Press and release set jumpbunny, and the stop pair sets holdbunny, so each flag mirrors
	/// whether its button is held.
	/// </summary>
	public void bunnyjumppress()
	{
		jumpbunny =true;
	


	}
	public void bunnyjumprelease()
	{
		jumpbunny =false;
	

	}
	public void bunnystoppress()
	{
		holdbunny=true;
	}
	public void bunnystoprelease()
	{
		holdbunny=false;
	}

	/// <summary>
	/// Goes back one step from character select to environment select and leaves the saved climate
	/// and backdrop as they are.
	/// </summary>
	public void backtoenveroement()
	{
		selectCharacter.SetActive (false);
		EnvironmentScreen.SetActive (true);
	}


}
