/*
 * On enable, turns emission off on all child particle systems, then a frame later turns it back on
 * and restarts them.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour {
    ParticleSystem[] systems;
	
	
	void OnEnable () 
	{
		systems = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in systems)
        {
            ps.enableEmission = false;
        }
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame()
    {
        // Yielding null resumes the coroutine on the next frame.
        yield return null;
		
        foreach (ParticleSystem ps in systems)
        {
            ps.enableEmission = true;
            ps.Play(true);
        }
    }
}
