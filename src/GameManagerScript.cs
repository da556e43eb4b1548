/*
 * Runs a round: it plays the intro through timed Invoke calls (moon eyes open, the title animates
 * 0.64 s later, then startGame runs 1 s after that). It counts hits and points reported by other
 * scripts and raises MoonScript.forceValue as they build up. Every fifth hit spawns a red object
 * under a shared parent, and that parent receives each new speed. Points fill a progress bar
 * toward a target that grows by 60, and reaching the target grants a life or bonus points.
 * resetAllValues runs through MoonScript.resetGame when a round starts; it zeroes the counters and
 * destroys the red objects.
 */
using UnityEngine;

public class GameManagerScript : MonoBehaviour {

	/// <summary>
	/// Set in Start. MoonScript and PlaneScript reach the manager through this field.
	/// </summary>
	public static GameManagerScript instance;
	public GameObjectsPositionManager gameObjectPositionManagerRef;
	public GameObject progressBar;
	int TapCounter;
	int PointCounter;
	int lastSecondsCounter;
	int lastTapCounter;
	int lastPointCounter;
	int totalTapCounter;

	int targetScore;
	int startingPoint;
	int endPoint;
	
	public GameObject first;
	public GameObject second;
	public GameObject third;
	public GameObject fourth;
	
	public Sprite[] bgs;
	public GameObject BgObject;
	public GameObject title;
	public GameObject mainmenuPanel;
	public GameObject gamePlay;
	public GameObject moonobject;
	public GameObject redObjectPrefeb;
	public GameObject redObjectParentPrefeb;
	public PlaneScript arrowScriptRef;
	public GameObject lifeObject;
	
	int bgIndex;
	GameObject redObjectParent;
	
	void Start () {
		instance = this;
		redObjectParent = Instantiate(redObjectParentPrefeb) as GameObject;

		lifeObject.GetComponent<Animator> ().SetInteger ("AnimationNumber", 0);
		setScaleOfLifeAccordingly (0f);
	}

	void Update () {
		
	}
	 
	
	public void intialLizeGame(){
		playMainMenuHideAnimation();
	}
	
	public void playMainMenuHideAnimation(){
		MoonScript.instace.playEyesOpenAnimation();
		Invoke("animateTitle",0.64f);
	}
	
	void animateTitle(){
		title.GetComponent<Animator>().SetInteger("AnimationNumber", 1);
		Invoke("startGame",1f);
	}
	
	public void startGame(){
		mainmenuPanel.SetActive(false);
		gamePlay.SetActive(true);	
		gameObjectPositionManagerRef.placeBundries();
		
		MoonScript.instace.startGame();
		lastSecondsCounter = (int)Time.timeSinceLevelLoad;
		lastTapCounter = lastPointCounter = 0;
		
		// Instructions one and two appear only while the stored flag is unset, and
		// showSecInstruction is what sets it.
		if(!DataManagerScript.instance.isInitialInstructionSHown()){

			first.SetActive(true);
			Invoke("showSecInstruction",5f);
		}
	}
	
	void showSecInstruction(){
		// If the first panel is already hidden, the flag stays unset and the sequence stops here.
		if(!first.activeSelf){
			return ;
		}
		first.SetActive(false);
		second.SetActive(true);
		DataManagerScript.instance.setInitialInstructionSHown(true);
		Invoke("hideInstructions",5f);
	}
	
	public void hideInstructions(){
		first.SetActive(false);
		second.SetActive(false);
		third.SetActive(false);
		fourth.SetActive(false);
	}
	
	public bool incrementTapCounter(){
 
		totalTapCounter ++;
		TapCounter ++;
		checkForIncrement();
		// Every fifth hit spawns a red object. Returning true lets MoonScript play the spawn
		// animation in place of the hit sound.
		if(totalTapCounter %5 ==0){
			generateRedObject();
			MoonScript.instace.playAngryAnimation();
			return true;
		}
		return false;
	}

	public void incrementpointsCounter(int pointsToAdd){
		PointCounter += pointsToAdd;

		// Example: with a target of 60, points going from 50 to 65 grant a life. The bar's base
		// moves to 60 and the next target becomes 120, so the bar then shows (65-60)/60, about
		// 0.08.
		if(PointCounter >= targetScore){
			addExtraLife();
			startingPoint = targetScore;
			targetScore = targetScore+60;
			endPoint = targetScore;
		}
		setScaleOfLifeAccordingly(PointCounter);
		checkForIncrement();
	}
	
	void checkForIncrement(){
		bool incrementSpeed = false;
		// A speed-up needs 5 new hits and 30 new points since the last one. After more than 7
		// seconds since the last timed speed-up, either condition alone is enough. Each branch
		// resets only the baselines it used.
		if(TapCounter-lastTapCounter >=5 && PointCounter-lastPointCounter >= 30){
			lastTapCounter = TapCounter;
			lastPointCounter = PointCounter;
			incrementSpeed = true;
		}else if(Time.timeSinceLevelLoad - lastSecondsCounter > 7 && TapCounter-lastTapCounter >= 5){
			lastSecondsCounter = (int)Time.timeSinceLevelLoad;
			lastTapCounter = TapCounter;
			incrementSpeed = true;
		}else if(Time.timeSinceLevelLoad - lastSecondsCounter > 7 && PointCounter-lastPointCounter >= 30){
			lastSecondsCounter = (int)Time.timeSinceLevelLoad;
			lastPointCounter = PointCounter;
			incrementSpeed = true;				
		}
 
		
		if(incrementSpeed){
			increaseSpeed();
		}
	}
	
	void generateRedObject(){
		if(!DataManagerScript.instance.isRedInstructionShown()){
			DataManagerScript.instance.setRedInstructionShown(true);
			fourth.SetActive(true);
			Invoke("hideInstructions",2f);
		}
		GameObject newRedObject =  Instantiate(redObjectPrefeb) as GameObject;
		// After resetAllValues destroys the parent, it compares equal to null, so it is rebuilt
		// here.
		if(redObjectParent == null){
			redObjectParent = Instantiate(redObjectParentPrefeb) as GameObject;
		}
		// Under redObjectParent from the start, so a reset removes it and speed-ups reach it.
		newRedObject.transform.parent = redObjectParent.transform;
	}
	
	void increaseSpeed(){
		Debug.Log("increase speed");
		MoonScript.instace.forceValue += 0.15f;
		if(redObjectParent != null){		
			// Every red object under the parent receives the new moon speed through setNewSpeed.
			redObjectParent.gameObject.BroadcastMessage("setNewSpeed",MoonScript.instace.forceValue);
		}
	}
	
	public int getCurrentScore(){
		return PointCounter;
	}
	
	public int getAverageScore(){
		if(TapCounter <=0){
			return 0;
		}
		
		// Integer division, so 50 points over 3 hits gives 16.
		return PointCounter/TapCounter;
	}

	public GameObject getRedObjectParent(){
		return redObjectParent;
	}
	
	//powerup methods
	void addExtraLife(){
		// At most one stored life. With none, grant it and step the background sprite while
		// sprites remain; toggling the object restarts it with that sprite. With a life already
		// held, award 30 points instead.
		if(arrowScriptRef.life == 0){
			arrowScriptRef.life = 1;
			lifeObject.GetComponent<Animator>().SetInteger("AnimationNumber", 1);
			if(bgIndex < bgs.Length){
				BgObject.GetComponent<SpriteRenderer>().sprite = bgs[bgIndex];
				BgObject.SetActive(false);
				BgObject.SetActive(true);
				bgIndex++;
			}
		}else{
			ScoreManagerScript.instance.addExtraThirtyPoints();
		}
	}
	
	public void resetAllValues(){
		lastSecondsCounter = (int)Time.timeSinceLevelLoad;
		TapCounter = 0;
		PointCounter = 0;
		lastTapCounter = 0;
		lastPointCounter = 0;
		totalTapCounter = 0;
		
		targetScore = 60;
		startingPoint = 0;
		endPoint = targetScore;
		setScaleOfLifeAccordingly(0f);
		
		bgIndex = 0;
 
		BgObject.SetActive(false);
		disableLife();
		lifeObject.GetComponent<Animator>().SetInteger("AnimationNumber", 0);
		
		Destroy(redObjectParent);
	}

	void setScaleOfLifeAccordingly(float currentScore){
		float scale = 0f;

		if(currentScore != 0){
			// The bar shows progress since the last target, one full unit per 60 points. A score
			// of 0 always gives an empty bar.
			scale = (currentScore - startingPoint) / 60;
 
		}

		iTween.ScaleTo (progressBar, new Vector3(1f, scale, 1f), 0.3f);
	}

	public void disableLife(){
		lifeObject.GetComponent<Animator>().SetInteger("AnimationNumber", 0);
	}	

	public int getTapCounter(){
		return TapCounter;
	}
}
