/*
 * Places an enemy beside the moon object and, one second later, makes sure it is inside the camera
 * view. It then hands the enemy to 2D physics and keeps it bouncing. A hit on a collider named
 * Bottom, Top, Left or Right sets a new velocity pointing away from that wall. A Missile-tagged
 * hit ends the animation loop and then either ends the game or calls
 * GameManagerScript.disableLife. The Animator's AnimationNumber alternates between 1 and 3 while
 * the enemy moves and becomes 2 after a missile hit.
 */
using UnityEngine;
using System.Collections;

public class RedObjectScript : MonoBehaviour 
{
	public Vector2 appliedForceVelocity;
	/// <summary>
	/// Base speed per axis. setNewSpeed replaces it, and every velocity below is built from it.
	/// </summary>
	private float forceValue= 1.7f;
	private int forceMultiplierX=1;
	private int forceMultiplierY=1;
	/// <summary>
	/// With the default speed, wall bounces draw the random axis from 1.7 - 0.4 = 1.3 up to 1.7 +
	/// 1.5 = 3.2.
	/// </summary>
	private float minMinus= 0.4f;
	private float maxPlus= 1.5f;
	// Use this for initialization
	void Start () 
	{
		setInitialAnimation();
	}

	void Update()
	{

	}

	private void setInitialAnimation()
	{
		// The integer overload of Random.Range excludes its upper bound, so this yields 1 or 2, an
		// even split between the two sides.
		if(Random.Range(1,3) == 2)
		{
			transform.eulerAngles = new Vector3(0f,0f,-45f);
			transform.position = MoonScript.instace.gameObject.transform.position + new Vector3(0.6247f,0.726f,0.9f);
		}
		else
		{
			transform.eulerAngles = new Vector3(0f,0f,45f);
			// Subtracting (0.6247, -0.726, -0.9) equals adding (-0.6247, 0.726, 0.9), so this
			// mirrors the other branch across the moon's x position.
			transform.position = MoonScript.instace.gameObject.transform.position - new Vector3(0.6247f,-0.726f,-0.9f);
		}
		Invoke("checkIfInBoundry",1f);
	}

	private void checkIfInBoundry()
	{
		// The left and bottom edges are taken as the negatives of the right and top ones. That
		// holds only while the camera is centred on world x = 0 and y = 0.
		float rightBoundry = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x;
		float topBoundry = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,0)).y;
		Vector3 goToPosition = transform.position;

		if(transform.position.x > rightBoundry)
		{
			goToPosition.x = rightBoundry;
		}
		else if(transform.position.x< rightBoundry * -1)
		{
			goToPosition.x = rightBoundry *-1;
		}

		if(transform.position.y >topBoundry)
		{
			goToPosition.y = topBoundry;
		}
		else if(transform.position.y < topBoundry * -1)
		{
			goToPosition.y = topBoundry * -1;
		}

		// An unchanged position means "already inside"; an axis that is in range, and z, keep
		// their values.
		if(goToPosition != transform.position)
		{
			Debug.Log("position was not proper");
			// The tween and the delayed startMoving both take one second, so physics takes over
			// only once the object has reached the clamped spot.
			iTween.MoveTo (gameObject,goToPosition,1f);
			Invoke("startMoving",1f);
		}
		else
		{
			Debug.Log("first moving to proper position");
			startMoving();
		}


	}
	public void startMoving()
	{
		transform.parent = GameManagerScript.instance.getRedObjectParent().transform;
		transform.eulerAngles = Vector3.zero;
		// Locking rotation keeps the upright pose just set through every bounce.
		rigidbody2D.fixedAngle = true;
		GetComponent<Animator>().SetInteger("AnimationNumber",1);
		// Turning off kinematic mode lets the velocity move the rigidbody; addRandomForce repeats
		// these three steps.
		rigidbody2D.isKinematic = false;
		rigidbody2D.WakeUp();
		rigidbody2D.velocity = Vector2.zero;
		// It is started by name so that the StopAllCoroutines on a missile hit ends this otherwise
		// endless loop.
		StartCoroutine("playAngryAnimation");
		addRandomForce();
	}

	private IEnumerator playAngryAnimation()
	{
		// This is the integer Random.Range again, so each wait is 1 or 2 seconds.
		yield return new WaitForSeconds(Random.Range(1,3));
		GetComponent<Animator>().SetInteger("AnimationNumber",3);
		yield return new WaitForSeconds(Random.Range(1,3));
		// playSimpleAnimation restarts this coroutine, so states 1 and 3 keep alternating until
		// coroutines are stopped.
		playSimpleAnimation();
	}

	private void playSimpleAnimation()
	{
		GetComponent<Animator>().SetInteger("AnimationNumber",1);
		StartCoroutine("playAngryAnimation");
	}

	private void addRandomForce()
	{
		rigidbody2D.isKinematic = false;
		rigidbody2D.WakeUp();
		rigidbody2D.velocity = Vector2.zero;
		// Range(1,4) gives 1, 2 or 3, so each axis turns negative one time in three. With the
		// default speed the launch is (±3.4, ±3.4).
		if(Random.Range(1,4) == 2)
		{
			forceMultiplierX = -2;
		}
		else
		{
			forceMultiplierX = 2;
		}

		if(Random.Range(1,4) == 2)
		{
			forceMultiplierY = -2;
		}
		else
		{
			forceMultiplierY = 2;
		}

		appliedForceVelocity = new Vector2(forceValue * forceMultiplierX,forceValue*forceMultiplierY);
		rigidbody2D.velocity = appliedForceVelocity;

	}

	void OnCollisionEnter2D(Collision2D collidingObject)
	{
		// This branch returns early so the wall logic below cannot overwrite the velocity.
		if(collidingObject.transform.CompareTag("Missile"))
		{
			transform.position = new Vector3(transform.position.x,transform.position.y,-4f);
			transform.localScale = new Vector3(0.1f,0.1f,1f);
			StopAllCoroutines();
			GetComponent<Animator>().SetInteger("AnimationNumber",2);
			SoundManagerScript.instance.playDevilLaughSound();
			// If the missile's PlaneScript life is 0, the game ends after 1.5 s. Otherwise the
			// life is zeroed, the missile hidden, and this enemy switches itself off after 1.5 s.
			if(collidingObject.gameObject.GetComponent<PlaneScript>().life == 0)
			{
				collidingObject.gameObject.SetActive(false);
				Invoke("performGameOver",1.5f);
			}
			else
			{
				collidingObject.gameObject.GetComponent<PlaneScript>().life = 0;
				collidingObject.gameObject.SetActive(false);
				GameManagerScript.instance.disableLife();
				Invoke("setRedObjectDisable",1.5f);
			}
			return;
		}
		if(collidingObject.transform.name.Equals("Bottom"))
		{
			// A zero x velocity falls to the else branch and goes left. Example: moving left into
			// Bottom gives (-1.7, r), with r between 1.3 and 3.2.
			if(rigidbody2D.velocity.x >0)
			{
				forceMultiplierX = 1;
				forceMultiplierY = 1;
			}
			else
			{
				forceMultiplierX = -1;
				forceMultiplierY = 1;
			}
			appliedForceVelocity = new Vector2(forceValue*forceMultiplierX,Random.Range(forceValue - minMinus,forceValue + maxPlus)*forceMultiplierY);
		}
		else if(collidingObject.transform.name.Equals("Top"))
		{
			if(rigidbody2D.velocity.x >0)
			{
				forceMultiplierX = 1;
				forceMultiplierY = -1;
			}
			else
			{
				forceMultiplierX = -1;
				forceMultiplierY = -1;
			}
			appliedForceVelocity = new Vector2(forceValue*forceMultiplierX,Random.Range(forceValue - minMinus,forceValue + maxPlus)*forceMultiplierY);
		}
		else if(collidingObject.transform.name.Equals("Left"))
		{
			if(rigidbody2D.velocity.y > 0)
			{
				forceMultiplierX = 1;
				forceMultiplierY = 1;
			}
			else
			{
				forceMultiplierX = 1;
				forceMultiplierY = -1;
			}
			appliedForceVelocity = new Vector2(Random.Range(forceValue - minMinus,forceValue + maxPlus)*forceMultiplierX,forceValue*forceMultiplierY);
		}
		else if(collidingObject.transform.name.Equals("Right"))
		{
			if(rigidbody2D.velocity.y >0)
			{
				forceMultiplierX = -1;
				forceMultiplierY = 1;
			}
			else
			{
				forceMultiplierX = -1;
				forceMultiplierY = -1;
			}
			appliedForceVelocity = new Vector2(Random.Range(forceValue - minMinus,forceValue + maxPlus)*forceMultiplierX,forceValue*forceMultiplierY);
		}
		// For any other collider name, appliedForceVelocity keeps its last value, so the previous
		// launch or bounce velocity is restored after the contact.
		rigidbody2D.velocity = appliedForceVelocity;
	}

	private void performGameOver()
	{
		// Stops input and hides this object before the game-over screen is shown.
		GameManagerScript.instance.arrowScriptRef.isTouchAllowed = false;
		gameObject.SetActive(false);
		UIMAnagerScript.instance.gameOver();
	}
	
	public void setNewSpeed(float newForceValue)
	{
		forceValue = newForceValue;
	}

	private void setRedObjectDisable()
	{
		gameObject.SetActive(false);
	}
}
