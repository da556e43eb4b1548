/*
 * A left click while the pointer is over this object's collider launches the missile if it is not
 * already active. The missile is placed at the click's x with y fixed at -7, and the first launch
 * also hides the instruction object.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour 
{
	/// <summary>
	/// Set to true on every launch and never cleared here.
	/// </summary>
	public static bool Missilelaunched = false;
	public GameObject missile;
	public GameObject touchManagerInstruction;
	private bool isFirstTimeClicked;
	// Use this for initialization
	void Start () 
	{

	}


	void OnMouseOver()
	{
		
		
		if(Input.GetMouseButtonDown(0) )
		{
			if(missile.activeSelf == false)
			{
				if(isFirstTimeClicked == false)
				{
					isFirstTimeClicked = true;
					touchManagerInstruction.SetActive(false);
				}
				Missilelaunched = true;
				missile.SetActive(true);
				SoundManagerScript.instance.playArrowThrowSound();
				Vector3 launchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				launchPosition.y = -7f;
				launchPosition.z = -3f;
				missile.transform.position = launchPosition;
			}
		}
	}
}
