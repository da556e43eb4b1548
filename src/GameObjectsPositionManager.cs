/*
 * Lays out the scene from the screen size, converting screen points with
 * Camera.main.ScreenToWorldPoint. Start places the menu buttons, background props, pause panel,
 * life and multiplier icons, and progress bar. placeBundries, called when a round starts, sets
 * four collider walls around a play area, pulls the area down if it would pass the screen top, and
 * passes its inner vertical span to ScoreManagerScript. It then sizes the touch strip between the
 * bottom wall and the menu base placed in Start, and positions the pause button and score labels.
 * tempPosition is scratch space shared by most methods.
 */
using UnityEngine;

public class GameObjectsPositionManager : MonoBehaviour {
	
	public Transform bottomBoundry;
	public Transform leftBoundry;
	public Transform rightBoundry;
	public Transform topBoundty;
	
	public GameObject touchManager;
	public GameObject touchManagerDisplayingLine;
	public GameObject lineObject_TopBoundry;
	
	public GameObject currentScore;
	public GameObject highScore;
	public GameObject clock;
	public GameObject board;
	public GameObject shelf;
	public GameObject mainMenuBottomBase;
	
	public ScoreManagerScript ScoreManagerScriptRef;
	
	public GameObject LeaderBoardButton;
	
	public GameObject settingButton;
	
	public GameObject pauseButton;
	public GameObject pausePanel;
	
	public GameObject lifeSprite;
	public GameObject scoreMultiplier;
	public GameObject touchheretoshoot;
	
	public GameObject progressBar;
	
	Vector3 tempPosition;
	float screenWidth;
	float screenHeight;
	/// <summary>
	/// Wall thickness. Walls are moved outward by half of it so their inner faces sit on the
	/// intended edge.
	/// </summary>
	float boxColliderSize = 0.2f;
	
	public GameObject instructionObject;
	void Start () {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		arrangeMainMenuSprite();
		setOtherBackGroundObjects();
		arrangePausePanel();	
		arrangePowerups();
	}
	
	public void placeBundries(){
		// Screen points are converted at a depth of 18 from the camera.
		tempPosition.z = 18;
		
		// The bottom wall's inner face sits 28% up from the bottom of the screen.
		bottomBoundry.position = Camera.main.ScreenToWorldPoint(new Vector3(screenWidth/2,screenHeight*0.28f,tempPosition.z));
		bottomBoundry.position -= new Vector3(0, boxColliderSize/2,0);
 
		leftBoundry.position = Camera.main.ScreenToWorldPoint(new Vector3(0,screenHeight/2,tempPosition.z));
		leftBoundry.position -= new Vector3(boxColliderSize/2,0,0);
		
		rightBoundry.position = Camera.main.ScreenToWorldPoint(new Vector3(screenWidth,screenHeight/2,tempPosition.z));
		rightBoundry.position += new Vector3(boxColliderSize/2,0,0);
		
		topBoundty.position = Camera.main.ScreenToWorldPoint(new Vector3(screenWidth/2,0,tempPosition.z));
		
		tempPosition = topBoundty.position;
		// The area is made as tall as the side walls are apart. Example: a bottom wall at -2 and
		// side walls at -3 and 3 give a top wall at -2 + 6 + 0.1 = 4.1.
		tempPosition.y = bottomBoundry.position.y + (rightBoundry.position.x - leftBoundry.position.x) + boxColliderSize/2;
		topBoundty.position = tempPosition;
		
		checkTopBoundryPosition();
		
		lineObject_TopBoundry.transform.position = new Vector3(0,topBoundty.transform.position.y - boxColliderSize/2,1.5f);
		
		// Passes the inner faces of the top and bottom walls.
		ScoreManagerScriptRef.setDifference(topBoundty.position.y - boxColliderSize/2,bottomBoundry.position.y + boxColliderSize/2);
		setTouchManager();
	}
	
	void checkTopBoundryPosition(){
		Vector3 intersectPosition = Camera.main.ScreenToWorldPoint(new Vector3(0,screenHeight,0));
		// If the top wall's inner face is above the screen top, both the top and bottom walls move
		// down by the overshoot, which keeps the area's height.
		if(intersectPosition.y < topBoundty.transform.position.y - boxColliderSize/2){
			float difference = topBoundty.transform.position.y - boxColliderSize/2 - intersectPosition.y ;
			topBoundty.transform.position -= new Vector3(0,difference,0);
			bottomBoundry.transform.position -= new Vector3(0,difference,0);
		}
	}
	
	void setTouchManager(){
	
		float yIntersectPostion = mainMenuBottomBase.transform.position.y;
		float bottomBoundryYIntersect = bottomBoundry.transform.position.y - boxColliderSize/2;
		// The touch box is centred between the bottom wall's lower face and the menu base placed
		// by arrangeMainMenuSprite. It is 25 wide and exactly as tall as that gap.
		touchManager.transform.position = new Vector3(0,bottomBoundryYIntersect+ (yIntersectPostion-bottomBoundryYIntersect)/2,-1);
		touchManager.GetComponent<BoxCollider2D>().size = new Vector2(25f, Mathf.Abs(yIntersectPostion-bottomBoundryYIntersect));
		
		tempPosition = Camera.main.ScreenToWorldPoint(new Vector3(0,screenHeight,0));
		// Subtracting a negative x moves right, so the pause button's centre sits half its
		// collider in from the top-left corner.
		tempPosition -= new Vector3(-pauseButton.GetComponent<BoxCollider2D>().size.x/2,
		pauseButton.GetComponent<BoxCollider2D>().size.y/2,0);
		tempPosition.z = 1;
		pauseButton.transform.position = tempPosition;
		
		// The line sits above the top of the touch box by a third of the bottom wall collider's
		// height.
		touchManagerDisplayingLine.transform.position = new Vector3(0,
		touchManager.transform.position.y + touchManager.GetComponent<BoxCollider2D>().size.y/2 + bottomBoundry.GetComponent<BoxCollider2D>().size.y/3,-1);
		
		displayScoreLables();
		
		// Subtracting (0,0,-1) puts the hint one unit deeper in z than the touch box.
		touchheretoshoot.transform.position = touchManager.transform.position - new Vector3(0,0,-1);
	}
	
	void displayScoreLables(){
		// Both labels sit on the bottom screen edge, the current score at the left and the high
		// score at the right.
		tempPosition = Camera.main.ScreenToWorldPoint(new Vector3(0.01f,0,1));
		tempPosition.z = -3;
		currentScore.transform.position = tempPosition;
		
		tempPosition.x = Camera.main.ScreenToWorldPoint(new Vector3(screenWidth,0,1)).x;
		highScore.transform.position = tempPosition;
	}
 
	
	void setOtherBackGroundObjects(){
		Sprite spriteToPlace = clock.GetComponent<SpriteRenderer>().sprite;
		clock.transform.position = setSpriteAtPosition(spriteToPlace,0.75f,0.14f);
		// The z from the helper is replaced by 12 for each prop.
		clock.transform.position = new Vector3(clock.transform.position.x,clock.transform.position.y,12);
		
		spriteToPlace = board.GetComponent<SpriteRenderer>().sprite;
		board.transform.position = setSpriteAtRight(spriteToPlace);
		board.transform.position = new Vector3(board.transform.position.x,board.transform.position.y,12);
		
		spriteToPlace = shelf.GetComponent<SpriteRenderer>().sprite;
		shelf.transform.position = setSpriteAtLeft(spriteToPlace);
		shelf.transform.position = new Vector3(shelf.transform.position.x,shelf.transform.position.y,12);
		
	}
	
	
	Vector3 setSpriteAtPosition(Sprite spriteToArrange, float xPercent, float yPercent){
	
		// xPercent is measured from the left and yPercent down from the top. The clock at 0.75,
		// 0.14 lands three quarters across and 14% below the top.
		Vector3 positionToSet = new Vector3(screenWidth*xPercent,screenHeight-screenHeight*yPercent,20);
		
		Vector3 positionInWorldCoordinates  = Camera.main.ScreenToWorldPoint(positionToSet);
		positionInWorldCoordinates.z = 4;
		return positionInWorldCoordinates;
	
	}
	
	Vector3 setSpriteAtRight(Sprite spriteToPlace){
		
		// The pixel width times 0.01 is taken as the sprite's width. Half of it keeps the sprite
		// inside the screen edge.
		float spriteWidth = spriteToPlace.textureRect.width*0.01f;
		
		Vector3 positionToSet = new Vector3(screenWidth,screenHeight/2,20);
		Vector3 positionInWorldCoordinates  = Camera.main.ScreenToWorldPoint(positionToSet);
		// Against the right screen edge at mid-height.
		positionInWorldCoordinates.x -= spriteWidth/2;
 
		return positionInWorldCoordinates;
		
	}
	
	Vector3 setSpriteAtLeft(Sprite spriteToPlace){
		
		float spriteWidth = spriteToPlace.textureRect.width*0.01f;
		
		// Against the left edge, about 23% down from the top.
		Vector3 positionToSet = new Vector3(0,screenHeight/1.3f,20);
		
		Vector3 positionInWorldCoordinates  = Camera.main.ScreenToWorldPoint(positionToSet);
 
		positionInWorldCoordinates.x += spriteWidth/2;
		
		return positionInWorldCoordinates;
		
	}
	
	void arrangeMainMenuSprite(){
	
		//set leader board button position
		tempPosition = Camera.main.ScreenToWorldPoint(Vector3.zero);
		tempPosition.z = -2;
		LeaderBoardButton.transform.position = tempPosition;
		// The leaderboard button sits at the bottom-left corner, moved in by half its collider
		// plus 0.1 and up by half its height.
		LeaderBoardButton.transform.position += new Vector3(	LeaderBoardButton.GetComponent<BoxCollider2D>().size.x/2 +0.1f,
		LeaderBoardButton.GetComponent<BoxCollider2D>().size.y/2,0);
		
		//set setting button position
		
		tempPosition = Camera.main.ScreenToWorldPoint(new Vector3(screenWidth,0,0));
		tempPosition.z = -2;
		settingButton.transform.position = tempPosition;
		// The settings button mirrors it at the bottom-right. The negated y raises it by half the
		// leaderboard button's height.
		settingButton.transform.position -= new Vector3(	settingButton.GetComponent<BoxCollider2D>().size.x/2 + 0.1f,
		-LeaderBoardButton.GetComponent<BoxCollider2D>().size.y/2,0);
 
		tempPosition = Camera.main.ScreenToWorldPoint(new Vector3(screenWidth/2,0,0));
		tempPosition.z = -1;
		// The menu base sits one leaderboard-button height plus 0.2 above the bottom centre.
		// setTouchManager uses its y as the top of the touch strip.
		tempPosition +=  new Vector3(0,
LeaderBoardButton.GetComponent<BoxCollider2D>().size.y+0.2f,0);
		mainMenuBottomBase.transform.position = tempPosition;		
		
		
		//arrantge instrucation button
		tempPosition = Camera.main.ScreenToWorldPoint(new Vector3(screenWidth,0,0));
		// The instruction object's centre sits half its collider in from the bottom-right corner.
		tempPosition.x -= instructionObject.GetComponent<BoxCollider2D>().size.x/2;
		tempPosition.y += instructionObject.GetComponent<BoxCollider2D>().size.y/2;
		tempPosition.z = -5;
		instructionObject.transform.position = tempPosition;

	}
	
		
	void arrangePausePanel(){
		// The panel sits 15% below the top and is centred horizontally, the same height
		// PauseScript computes.
		Vector3 intersectingPoint = new Vector3(0,
		screenHeight-screenHeight*0.15f,0);
		Vector3 positionToSet = Camera.main.ScreenToWorldPoint(intersectingPoint);
		positionToSet.x = 0;
		positionToSet.z = -3;
		pausePanel.transform.position = positionToSet;
	}
	
	void arrangePowerups(){
 
		tempPosition = Camera.main.ScreenToWorldPoint(new Vector3(screenWidth,screenHeight,0));
		// The life icon is placed from the top-right corner, moved left by its full width and down
		// by half its height. The multiplier then goes one of its own widths further left.
		tempPosition -= new Vector3(lifeSprite.GetComponent<SpriteRenderer>().sprite.textureRect.width * 0.01f,
		lifeSprite.GetComponent<SpriteRenderer>().sprite.textureRect.height*0.01f/2,0);
		tempPosition.z = 1;
		lifeSprite.transform.position = tempPosition;
		
		tempPosition -= new Vector3(scoreMultiplier.GetComponent<SpriteRenderer>().sprite.textureRect.width * 0.01f,0,0);
		tempPosition.z =  1;
		scoreMultiplier.transform.position = tempPosition;

		tempPosition = Camera.main.ScreenToWorldPoint(Vector3.zero);
		// The progress bar sits 0.5 in from the left screen edge, at y 0.
		tempPosition.x += 0.5f;
		tempPosition.y = 0;
		tempPosition.z = 1;
		progressBar.transform.position = tempPosition;
	}
	
	
}
