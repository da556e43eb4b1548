using UnityEngine;

public class PauseScript : MonoBehaviour {
 
	Vector3 initialPosition = Vector3.zero;

	
	void Start () {
		initialPosition = new Vector3(0,
		Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height-Screen.height*0.15f,0)).y,-3);
	}
	
 
	
	/// <summary>
	/// Each enable starts 5 above the stored start and animates down to it.
	/// </summary>
	void OnEnable(){
		transform.position = initialPosition + new Vector3(0,5,0);
		iTween.MoveTo(gameObject,initialPosition,1);
	}
	
	void OnDisable(){
		iTween.Stop(gameObject);	
	}
	
	void Update () {
		
	}
	
 
}
