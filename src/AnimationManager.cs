/*
 * Plays a random idle animation on one of three animators, one every 11 to 14 seconds. A coroutine
 * waits, picks an animator, and sets its AnimationNumber to 0; one second later an Invoke sets a
 * random nonzero number.
 */
using UnityEngine;
using System.Collections;

public class AnimationManager : MonoBehaviour {

    public Animator[] animators;
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(playRandomAnimation());
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    IEnumerator playRandomAnimation()
    {

        // Integer Random.Range excludes the upper bound, so the wait is 11, 12, 13 or 14 whole
        // seconds.
        yield return new WaitForSeconds(Random.Range(11,15));

        int randomNumber = Random.Range(0, 3);
        if (randomNumber == 0)
        {
            playPinAnimation();
        }
        else if (randomNumber == 1)
        {
            playPaperAnimation();
        }
        else
        {
            playMailAnimation();
        }

        // Starting a new coroutine at the end repeats the cycle for as long as the object stays
        // active.
        StartCoroutine(playRandomAnimation());
    }

    void playPaperAnimation()
    {
        animators[0].SetInteger("AnimationNumber",0);
        // Invoke finds the method by its name string, so renaming a _Late method means this string
        // must change too.
        Invoke("playPaperAnimation_Late", 1);
    }

    void playPaperAnimation_Late()
    {
        animators[0].SetInteger("AnimationNumber", Random.Range(1, 4));
    }

    void playPinAnimation()
    {
        
        animators[2].SetInteger("AnimationNumber", 0);
        Invoke("playPinAnimation_Late", 1);
    }

    void playPinAnimation_Late()
    {
        animators[2].SetInteger("AnimationNumber", Random.Range(1, 4));
    }

    void playMailAnimation()
    {
        animators[1].SetInteger("AnimationNumber", 0);
        Invoke("playMainAnimation_Late", 1);
    }

    void playMainAnimation_Late()
    {
        // Because the upper bound is exclusive, this animator gets only 1 or 2, while the other
        // two get 1 to 3.
        animators[1].SetInteger("AnimationNumber", Random.Range(1, 3));
    }


}
