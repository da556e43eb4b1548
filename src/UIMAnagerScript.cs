/*
 * Drives the main menu, pause and game-over panels, the sound and animation toggles, and ad
 * display. On the first scene load, Start creates a persistent TrackSetter and reloads scene 0.
 * Game over fills in the final score, saves a new best and counts the displayed total up. Pause
 * slides its panel in and then freezes time.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;

public class UIMAnagerScript : MonoBehaviour 
{
	public static UIMAnagerScript instance= null;
	public GameObject MainMenu;
	public GameObject GamePlay;
	public GameObject Pause;
	public GameObject GameOver;
	public GameObject tracksetterPrefeb;
	private GameObject currentObject;
	public GameObject isHighScore;

	public GameObject soundOnSprite;
	public GameObject soundOffSprite;
	public GameObject animationOnSprite;
	public GameObject animaitionOffSprite;
	public GameObject instructionOnSprite;
	public GameObject instructionOffSprite;
	
	public PlaneScript arrowScriptRef;
	
	public TextMesh avgScore;
	public TextMesh yourScore;

	private int currentCounter;
	private int totalScore;


	// Media.
 	private static int InstanceUI = 0;  // Prevent duplicate calls on reload scene in device
	
	// Background media.
	UnityAndroid.MobilecoreAndroid mMobilecoreAndroid = null;
	
	// We count ad to display until to decide to display Background media or not.
	static int AdCount = 0;
	private void Awake()
	{
		// InstanceUI is static and survives scene reloads. The first load and the reload after
		// TrackSetter creation each see 1 here and pass the ad check in Start. Later reloads see 2
		// or more and skip the interstitial.
		InstanceUI += 1;
		instance = this;
	}

	private void ShowCB()
	{
		Debug.Log("Start");
        Chartboost.showInterstitial(CBLocation.Default);
	}
		
	void Start () 
	{
		// Media Initialization.
		if(mMobilecoreAndroid == null)
			mMobilecoreAndroid = new UnityAndroid.MobilecoreAndroid(gameObject);

		if(Application.internetReachability != NetworkReachability.NotReachable && InstanceUI < 2)
		{
			Chartboost.cacheInterstitial(CBLocation.Default);
			Invoke("ShowCB", 3.0f);
		}
		Application.targetFrameRate = 60;
		// Time.timeScale is global and survives scene loads, so it is reset to 1 in case the scene
		// was reloaded while paused. A sleepTimeout of -1 is SleepTimeout.NeverSleep.
		Time.timeScale = 1;
		Screen.sleepTimeout = -1;
		instance = this;
		showMainMenu();
		setSprites();
		// After the reload the persistent TrackSetter is found, so this reload happens only once
		// per app run.
		if(GameObject.Find("TrackSetter") == null)
		{
			GameObject trackSetter = (GameObject)(Instantiate(tracksetterPrefeb));
			trackSetter.name = "TrackSetter";
			DontDestroyOnLoad(trackSetter);
			Debug.Log("reloading scene coz no tracksetter");
			InstanceUI -= 1;
			Application.LoadLevel(0);
		}
		else
		{
			Debug.Log("not reseting scene coz of tracksetter");
		}
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("escape pressed");
			// Escape quits from the main menu and reloads scene 0 from the game-over screen;
			// anywhere else it does nothing.
			if(MainMenu.activeSelf)
			{
				Application.Quit();
			}
			else if(GameOver.activeSelf)
			{
				Application.LoadLevel(0);
			}
		}
	}

	public void showMainMenu()
	{
		if(currentObject)
		{
			currentObject.SetActive(false);
		}
		currentObject = MainMenu;
		currentObject.SetActive(true);
		if(DataManagerScript.instance.isInitialInstructionSHown())
		{
			instructionOnSprite.SetActive(false);
			instructionOffSprite.SetActive(true);
		}
	}

	public void startGame()
	{
		SoundManagerScript.instance.playGamePlayMusic();
		GameManagerScript.instance.intialLizeGame();
	}

	public void gameOver()
	{
		// AdCount is static and counts every game over, online or not. The second shows the
		// offerwall; the fourth shows an interstitial, caches the next one and restarts the cycle.
		AdCount ++;

		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if(AdCount == 2)
			{
				mMobilecoreAndroid.ShowOfferwall();
			}
			else if(AdCount == 4)
			{
			
				AdCount = 0;

				Chartboost.showInterstitial(CBLocation.Default);
				Chartboost.cacheInterstitial(CBLocation.Default);
			}
		}

		MoonScript.instace.applyGameOverAction();
		GameManagerScript.instance.hideInstructions();
		fillDataGameOver();
		ScoreManagerScript.instance.disableScoreMultiplier();
		GameOver.SetActive(true);
	}

	public void pauseGame()
	{
		if(Pause.activeSelf == false)
		{
			Pause.SetActive(true);
			// The panel starts 3 units above its resting spot and slides down by 3. Time is frozen
			// 0.6 s later, after the 0.5 s slide has finished.
			Pause.transform.position = Pause.transform.position + new Vector3(0f,3f,0f);
		}
		iTween.MoveAdd(Pause,new Vector3(0f,-3f,0f),0.5f);
		Invoke("setTimeScaleZero",0.6f);
	}

	private void setTimeScaleZero()
	{
		Time.timeScale = 0;
	}

	public void resumeGame()
	{
		// Cancelling the pending freeze keeps a resume within 0.6 s of pausing from being followed
		// by a frozen game.
		CancelInvoke("setTimeScaleZero");
		Time.timeScale = 1;
		iTween.MoveAdd(Pause,new Vector3(0f,3f,0f),0.5f);
		MoonScript.instace.checkForAnimationChangeOnResume();
	}

	public void fillDataGameOver()
	{
		currentCounter = GameManagerScript.instance.getCurrentScore();
		avgScore.text = string.Empty + GameManagerScript.instance.getAverageScore();
		// Example: a current score of 40 and an average of 15 give 55. The screen shows 40 at once
		// and, after 2 s, counts up to 55 at one point per 50 ms.
		totalScore = GameManagerScript.instance.getCurrentScore() + GameManagerScript.instance.getAverageScore();
		Invoke("startCoroutineToIncrementScore",2f);
		yourScore.text = string.Empty + currentCounter;
		// The saved best is compared with that sum, not with the current score alone.
		if(totalScore > DataManagerScript.instance.getHighScore())
		{
			DataManagerScript.instance.setHighScore(totalScore);
			isHighScore.SetActive(true);
		}
		else
		{
			isHighScore.SetActive(false);
		}
		GameOver.SetActive(true);
	}

	private void startCoroutineToIncrementScore()
	{
		StartCoroutine(coroutineToIncrementScore());
	}

	private IEnumerator coroutineToIncrementScore()
	{
		yield return new WaitForSeconds(50f/1000);
		if(currentCounter < totalScore )
		{
			currentCounter ++;
			yourScore.text = string.Empty + currentCounter;
			StartCoroutine(coroutineToIncrementScore());
		}
		else
		{
			currentCounter = totalScore;
			yourScore.text = string.Empty + totalScore;
		}
	}

	private void setSprites()
	{
		if(DataManagerScript.instance.getSoundValue())
		{
			soundOnSprite.SetActive(true);
			soundOffSprite.SetActive(false);
		}
		else
		{
			soundOffSprite.SetActive(true);
			soundOnSprite.SetActive(false);
		}
		
		if(DataManagerScript.instance.getSingingValue())
		{
			animationOnSprite.SetActive(true);
			animaitionOffSprite.SetActive(false);
		}
		else
		{
			animationOnSprite.SetActive(false);
			animaitionOffSprite.SetActive(true);
		}
	}

	public void switchSoundValue()
	{
		if(DataManagerScript.instance.getSoundValue())
		{
			DataManagerScript.instance.setSoundValue(false);
			SoundManagerScript.instance.setSoundValue(false);
		}
		else
		{
			DataManagerScript.instance.setSoundValue(true);
			SoundManagerScript.instance.setSoundValue(true);
		}
		Debug.Log("Here to set sound value");
		setSprites();
	}

	public void switchAnimationValue()
	{
		if(DataManagerScript.instance.getSingingValue())
		{
			DataManagerScript.instance.setSingingValue(false);
		}
		else
		{
			DataManagerScript.instance.setSingingValue(true);
		}
		setSprites();
	}

	public void replayGame()
	{
		// Slides the pause panel back up by 3 units only when it is open: paused, or about to be.
		if(Time.timeScale == 0 || IsInvoking("setTimeScaleZero"))
		{
			iTween.MoveAdd(Pause,new Vector3(0f,3f,0f),0.5f);
		}
		CancelInvoke("setTimeScaleZero");
		GameOver.SetActive(false);
		GameManagerScript.instance.resetAllValues();
		arrowScriptRef.resetArrow();
		MoonScript.instace.startGame();
		Time.timeScale = 1;
	}

	public void activateInstruction()
	{
		// Clears the saved instruction flags so the instructions can show again. showMainMenu
		// switches the sprites back once isInitialInstructionSHown reports true.
		DataManagerScript.instance.resetAllInstructionData();
		instructionOnSprite.SetActive(true);
		instructionOffSprite.SetActive(false);
	}
}
