/*
 * On enable, shows the high-score object sliding left at 8 units per second in camera space and
 * turns on the particles 0.7 s later. Twenty seconds after that it hides everything and destroys
 * this GameObject.
 */
using UnityEngine;

public class HighScoreAnimation : MonoBehaviour {
	public GameObject HighScoreObject;
	public GameObject[] ParticleArray;
	public bool EnabledObject;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(EnabledObject)
			HighScoreObject.transform.Translate(Vector3.left * Time.deltaTime * 8,Camera.main.transform);
	}
	void OnEnable()
	{
		EnabledObject = true;
		HighScoreObject.SetActive(true);
		Invoke("ShowParticle",0.7f);
	}
	void ShowParticle()
	{
		foreach(GameObject Obj in ParticleArray)
		{
			Obj.SetActive(true);
		}
		Invoke("HideParticle",20);
	}
	void HideParticle()
	{
		EnabledObject = false;
		foreach(GameObject Obj in ParticleArray)
		{
			Obj.SetActive(false);
		}
		HighScoreObject.SetActive(false);
		Destroy(this.gameObject);
	}
	
	
}
