/*
 * Drives the moon the player shoots at. Update overwrites the rigidbody's velocity every frame
 * with appliedForceVelocity, or zero while kinematic, so collisions with the boundaries named Top,
 * Bottom, Left and Right steer it only by rewriting that vector. startGame resets the moon and the
 * round, then starts it moving 1.5 s later in a random diagonal. A Missile hit freezes it for 1 s,
 * scores by its height, reports the hit to GameManagerScript and restarts it in a new direction.
 * Animator states are chosen through the integer AnimationNumber.
 */
using UnityEngine;

public class MoonScript : MonoBehaviour {
	
	
	public static MoonScript instace;
	
	public GameObject particle;
	/// <summary>
	/// Speed per axis. resetGame sets it to 1.9, each speed-up adds 0.15, and game over drops it to
	/// 0.1.
	/// </summary>
	public float forceValue = 250f;
	
	public Vector2 appliedForceVelocity;
	
	int forceMultiplierX = 1;
	int forceMultiplierY = 1;
	
	public Sprite opendEyeMoonSprite;
	
	/// <summary>
	/// A bounce sets the speed on the reversed axis to a random value from forceValue-0.4 to
	/// forceValue+1.
	/// </summary>
	float minMinus = 0.4f;
	float maxPlus  =  1f;
	
	public Animator moonAnimator; 
	
	public  GameObject touchmanagerobject;
	
	public PlaneScript missileScriptRef;
	
	public GameObject SmokeParticle;
	
	// Use this for initialization
	void Start () {
		instace = this;
	}

	// Update is called once per frame
	void Update () {
		
		 if(!rigidbody2D.isKinematic){
			rigidbody2D.velocity = appliedForceVelocity;
		}else{
			rigidbody2D.velocity = Vector2.zero;
		}
		
	}
	
	
	public void startGame(){
		resetGame();
		moonAnimator.SetInteger("AnimationNumber", 2);
		Invoke("startMoving",1.5f);
	}
	
	void startMoving(){
		GetComponent<SpriteRenderer>().sprite = opendEyeMoonSprite;
		 
		Debug.Log("start moving called and rigidbody made kinamatic false");
		missileScriptRef.isTouchAllowed = true;
	   addRandomForce();
	}
	
	void addRandomForce(){
		Debug.Log("add random force");
		// Random.Range(1,4) returns 1, 2 or 3, so each axis goes negative with a one-in-three
		// chance.
		if(Random.Range(1,4)==2){
			forceMultiplierX = -1;
		}else{
			forceMultiplierX = 1;
		}
		
		if(Random.Range(1,4)==2){
			forceMultiplierY = -1;
		}else{
			forceMultiplierY = 1;
		}
		
		
		rigidbody2D.isKinematic = false;
		rigidbody2D.WakeUp();
		// Both axes get the same magnitude, so forceValue 1.9 gives (±1.9, ±1.9).
		appliedForceVelocity = new Vector2(forceValue*forceMultiplierX,forceValue*forceMultiplierY);
		playBossSingingAnimation();
		
	}
	 
	void OnCollisionEnter2D(Collision2D collidingObject){
		
		
		if(collidingObject.transform.CompareTag("Missile")){
		
			GameObject smokeParticle= Instantiate(SmokeParticle,new Vector3(transform.position.x,transform.position.y-1f,transform.position.z),transform.rotation) as GameObject;
			smokeParticle.transform.parent = transform;
			collidingObject.gameObject.SetActive(false);
			stopMovingOnHit();
			// True on every fifth hit, when a red object has just spawned.
			if(GameManagerScript.instance.incrementTapCounter()){
				playRedObjectGenerationAnimation();
			}else{
                SoundManagerScript.instance.playBossHitSound();
				playRandomBossAnnoyedAniamation();
			}

		}else if(collidingObject.transform.name.Equals("Bottom")){
			// Bottom keeps the horizontal direction, sends the moon upward and varies the vertical
			// speed. Top, Left and Right mirror this for their own axes.
			if(appliedForceVelocity.x >0)
				forceMultiplierX = 1;
			else
				forceMultiplierX = -1;
			
		
			forceMultiplierY = 1;
			appliedForceVelocity = new Vector2(forceValue*forceMultiplierX,Random.Range(forceValue-minMinus,forceValue+maxPlus)*forceMultiplierY);
		}else if(collidingObject.transform.name.Equals("Top")){

				if(appliedForceVelocity.x >0)
					forceMultiplierX = 1;
				else
					forceMultiplierX = -1;
				
			
				
				forceMultiplierY = -1;
				appliedForceVelocity = new Vector2(forceValue*forceMultiplierX,Random.Range(forceValue-minMinus,forceValue+maxPlus)*forceMultiplierY);

		}else if(collidingObject.transform.name.Equals("Left")){
			if(appliedForceVelocity.y >0)
				forceMultiplierY = 1;
			else
				forceMultiplierY = -1;
			
					
				forceMultiplierX = 1;
				
				appliedForceVelocity = new Vector2(Random.Range(forceValue-minMinus,forceValue+maxPlus)*forceMultiplierX,forceValue*forceMultiplierY);

		}else if(collidingObject.transform.name.Equals("Right")){
				if(appliedForceVelocity.y >0)
					forceMultiplierY = 1;
				else
					forceMultiplierY = -1;
				
						
					forceMultiplierX = -1;
					
					appliedForceVelocity = new Vector2(Random.Range(forceValue-minMinus,forceValue+maxPlus)*forceMultiplierX,forceValue*forceMultiplierY);

		}
		
	}
	
	
	public void applyGameOverAction(){
	  forceValue = 0.1f;
	  playBossTeasingAnimation();	
	}
	
	void stopMovingOnHit(){
		particle.SetActive(false);
		particle.SetActive(true);	
	
		// The score depends on the moon's height at the moment of the hit.
		ScoreManagerScript.instance.calculateScore(transform.position.y); 
		 
		touchmanagerobject.SetActive(false);
		// While kinematic, Update holds the velocity at zero. moveAgain restarts motion 1 s later,
		// and the touch area stays off until then.
		rigidbody2D.isKinematic = true;
		Invoke("moveAgain",1);
	}

	void moveAgain(){
		Debug.Log("move again called and rigidbody made kinamatic false");
	  rigidbody2D.isKinematic = false;	
	  rigidbody2D.WakeUp();
	  addRandomForce();
	  touchmanagerobject.SetActive(true);
	  playBossSingingAnimation();
	}
	
	public void checkForAnimationChangeOnResume(){
		// 3 and 7 are the two singing states, and replaying picks the one that matches the current
		// setting.
		if((moonAnimator.GetInteger("AnimationNumber") == 3) || (moonAnimator.GetInteger("AnimationNumber") == 7)){
			playBossSingingAnimation();
		}
	}
	
	public void playEyesOpenAnimation(){
		moonAnimator.SetInteger("AnimationNumber", 1);
	}
	
	
    public void playScaleDownAnimation(){
        moonAnimator.SetInteger("AnimationNumber", 2);
    }
	
	
	public void playBossSingingAnimation(){
	
		if(DataManagerScript.instance.getSingingValue() == true){
		    moonAnimator.SetInteger("AnimationNumber", 3);
		}else{
		    moonAnimator.SetInteger("AnimationNumber", 7);
		}
	}
	 
	void playRandomBossAnnoyedAniamation(){
		// Hit counts divisible by 7 show anger and the rest show the annoyed state; this runs only
		// on hits that spawned no red object.
		if(GameManagerScript.instance.getTapCounter() % 7 != 0){
			playAnnoyedAnimation1();
		}else{
			playAngryAnimation();
		}
	}
	
	void playRedObjectGenerationAnimation(){
        SoundManagerScript.instance.playDevilPopupSound();
		moonAnimator.SetInteger("AnimationNumber", 8);
	}
	
	public void playAngryAnimation(){
		moonAnimator.SetInteger("AnimationNumber", 4);
	}
	
	void playAnnoyedAnimation1(){
		moonAnimator.SetInteger("AnimationNumber", 6);
	}

	public void playBossTeasingAnimation(){
		moonAnimator.SetInteger("AnimationNumber", 5);
	}	
	
	public void resetGame(){
		
		rigidbody2D.isKinematic = true;
		transform.position = new Vector3(0,1.163489f,-1);
		forceValue = 1.9f;
		// This also zeroes GameManagerScript's counters and destroys its red objects.
		// ScoreManagerScript is reset only if its instance exists.
		GameManagerScript.instance.resetAllValues();
		if(ScoreManagerScript.instance){
		ScoreManagerScript.instance.resetScoreaAndLabels();
		}
	}
}
