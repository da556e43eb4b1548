/*
 * Moves a launched missile up 0.15 units per frame with the moon's eyes following it, but only
 * while touch is allowed and the time scale is 1.
 */
using UnityEngine;

public class PlaneScript : MonoBehaviour {

    internal bool isTouchAllowed;
	public int life;
	public GameObject PlaneParticle;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        
		if(!(isTouchAllowed) || (Time.timeScale != 1))
			return;
		
		if(gameObject.activeSelf){
			if(transform.position.y < 8){
				// The launch flag is consumed here, so the trail particle spawns once per launch.
				if(TouchManager.Missilelaunched)
			    {
			    	TouchManager.Missilelaunched = false;
			    	GameObject newPlaneParticle = Instantiate(PlaneParticle,new Vector3(transform.position.x,transform.position.y-1f,transform.position.z),transform.rotation) as GameObject;
			    	newPlaneParticle.transform.parent = transform;
			    }
				EyesFollowScript.instance.MoveEyesWithPosition(transform.position);
				transform.Translate(0,0.15f,0);
			}else{

				// Past y 8 the missile has missed. With no life the round ends; with one, the life
				// is used up and only the missile is disabled.
				if(life == 0){
				    SoundManagerScript.instance.stopPlyingSound();
					SoundManagerScript.instance.playMissLaughSound();
					gameObject.SetActive(false);
					UIMAnagerScript.instance.gameOver();
					gameObject.SetActive(false);
					isTouchAllowed = false;
				}else if(life == 1){
                    Debug.Log("You Have A life");
					GameManagerScript.instance.disableLife();
					gameObject.SetActive(false);
					life = 0; 
				}
				
			}
		}
	}
	
	public void resetArrow(){
		gameObject.SetActive(false);
		life = 0;
        isTouchAllowed =true;
	}
	
	void OnDisable(){
		EyesFollowScript.instance.MoveEyeToCenter();
	}
}
