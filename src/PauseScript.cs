using UnityEngine;

public class PauseScript : MonoBehaviour {
 
	Vector3 initialPosition = Vector3.zero;

	
	void Start () {
		initialPosition = new Vector3(0,
		Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height-Screen.height*0.15f,0)).y,-3);
	}
	
 
	
	/// <summary>
	/// Each enable adds another 5 to the stored start before animating toward the current position.
	/// </summary>
	void OnEnable(){
		transform.position = initialPosition = initialPosition + new Vector3(0,5,0);
		iTween.MoveTo(gameObject,transform.position,1);
	}
	
	void OnDisable(){
		iTween.Stop();	
	}
	
	void Update () {
		
	}
	
 
}
