using UnityEngine;

public class EyesFollowScript : MonoBehaviour {

    public static EyesFollowScript instance;

    //GameObjects
    public GameObject moonObject;
    public GameObject leftEye;
    public GameObject rightEye;
    public GameObject leftObjectInitial;
    public GameObject rightObjectInitial;

    //Positions
    Vector3 LeftInitialPosition;
    Vector3 RightInitialPosition;


    //Others
    float distance; //distance between initialPosition and finalPosition
    /// <summary>
    /// Distance each eye is offset from its anchor toward the target position.
    /// </summary>
    float radius = 0.07f;
    // Use this for initialization
	void Start () 
    {
        instance = this;
        RightInitialPosition = rightObjectInitial.transform.position;
        LeftInitialPosition = leftObjectInitial.transform.position;
	
	}
	
	// Update is called once per frame
	void Update () {

        // Anchors are re-read each frame so the eyes follow characters that move.
        RightInitialPosition = rightObjectInitial.transform.position;
        LeftInitialPosition = leftObjectInitial.transform.position;

	}

    public void MoveEyesWithPosition(Vector2 targetPosition)
    {
        // Only x and y take part below; each eye keeps its anchor's z.
        Vector3 finalPosition = targetPosition;
        finalPosition.z = -1;



        
        
        
        //Calculatation of Left Eye position
        
        distance =  Mathf.Sqrt((finalPosition.x - LeftInitialPosition.x) * (finalPosition.x - LeftInitialPosition.x) + (finalPosition.y - LeftInitialPosition.y) * (finalPosition.y - LeftInitialPosition.y));
        // The eye moves radius/distance of the way toward the target, so it always ends radius away
        // from its anchor. Anchor (0,0), target (0.7,0): fraction 0.1, eye at (0.07,0).
        float fraction = radius / distance;
        Vector3 position;
        position.x = fraction * finalPosition.x + (1 - fraction) * LeftInitialPosition.x;
        position.y = fraction * finalPosition.y + (1 - fraction) * LeftInitialPosition.y;
        position.z = LeftInitialPosition.z;
        leftEye.transform.position = position;




        //Cacluation for right eye position
        distance = Mathf.Sqrt((finalPosition.x - RightInitialPosition.x) * (finalPosition.x - RightInitialPosition.x) + (finalPosition.y - RightInitialPosition.y) * (finalPosition.y - RightInitialPosition.y));
        fraction = radius / distance;
        position.x = fraction * finalPosition.x + (1 - fraction) * RightInitialPosition.x;
        position.y = fraction * finalPosition.y + (1 - fraction) * RightInitialPosition.y;
        position.z = RightInitialPosition.z;
        rightEye.transform.position = position;
    }

    public void MoveEyeToCenter()
    {
        // Snaps both eyes back onto their anchors, undoing any offset.
        leftEye.transform.position = leftObjectInitial.transform.position;
        rightEye.transform.position = rightObjectInitial.transform.position;
    }

}
