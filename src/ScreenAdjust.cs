using UnityEngine;

/// <summary>
/// Screen Adjust.
/// 
/// Adjust the camera and the arrays of objects in accordance with the adjusting ratio calculated according to screen's aspect ratio.
/// </summary>
public class ScreenAdjust : MonoBehaviour
{
	public Camera[] _CameraArray;			//Camera Array
	
	//Adjusts the object's position depending on whether they need to follow the upper boundary
	public GameObject[] _GameObjectArrayUp;
	
	//Adjusts the object's position depending on whether they need to follow the center
	public GameObject[] _GameObjectArrayCenter;
	
	//Adjusts the object's position depending on whether they need to follow the lower boundary
	public GameObject[] _GameObjectArrayDown;
	
	//Adjusts the object's position depending on whether they need to follow the left boundary
	public GameObject[] _GameObjectArrayLeft;
	
	//Adjusts the object's position depending on whether they need to follow the right boundary
	public GameObject[] _GameObjectArrayRight;
	
	//Adjusts the object's horizontal scale
	public GameObject[] _GameObjectScaleCenter;
	
	//Adjusts the object's vertical scale and UV tiles
	public GameObject[] _GameObjectScaleYAndSetTile;

	public Camera _ReferenceCamera;					//The Reference camera
	float RefYUpperBoundary	= 7.0f;  				//upper boundary of the camera
	float RefYLowerBoundary	= 7.0f; 				//lower boundary of the camera
	float RefXLeftBoundary	= 7.0f; 				//left boundary of the camera
	float RefXRightBoundary	= 7.0f; 				//right boundary of the camera

	float mfOriginalScreenRatio = 4.0f/3.0f;	//Original 
	float mfMultiplier = 1.0f;
	
	//------//
	
	void Start()
	{
		RefYUpperBoundary = _ReferenceCamera.orthographicSize;
		RefYLowerBoundary = -1 * RefYUpperBoundary;
		RefXLeftBoundary = -1 * RefYUpperBoundary;
		// The layout is built on a square reference box of ±orthographicSize before the horizontal
		// edges are widened.
		RefXRightBoundary = RefYUpperBoundary;

		//Calculate aspect ratio
		float ActualAspectRatio	= (float)Screen.width/(float)Screen.height;
		
		//Multiplier
		mfMultiplier = ActualAspectRatio / mfOriginalScreenRatio;
	
		RefXLeftBoundary = RefXLeftBoundary * mfMultiplier;
		RefXRightBoundary = RefXRightBoundary * mfMultiplier;
		
		//--------------------------------//
		
		//Adjust camera's size
		for(int j = 0; j < _CameraArray.Length; j++)
		{	
			Camera CurCam = _CameraArray[j];
			// Each ortho size is divided once per Start, so running this twice on the same camera
			// shrinks it again.
			CurCam.orthographicSize = CurCam.orthographicSize / mfMultiplier;
		}
		
		// ------ Up
		for(int i = 0 ; i < _GameObjectArrayUp.Length; i++)
		{	
			Vector3 posTemp = _GameObjectArrayUp[i].transform.localPosition;
			// Keeps the object's distance from the top edge. With top 7, multiplier 1.333 and y 5,
			// the new y is 5.25 - 2 = 3.25.
			float distTop = RefYUpperBoundary - posTemp.y;
      		float origBoundaryTop = RefYUpperBoundary / mfMultiplier;
			posTemp.y = origBoundaryTop-distTop;
			_GameObjectArrayUp[i].transform.localPosition = posTemp;
		}
		
		//	----  Down
		
		for(int i = 0 ; i <  _GameObjectArrayDown.Length ; i++)
		{	
			Vector3 posTemp = _GameObjectArrayDown[i].transform.localPosition;
      		float distBottom = posTemp.y - RefYLowerBoundary;
		    float origBoundaryBottom = RefYLowerBoundary / mfMultiplier;
		    posTemp.y = origBoundaryBottom+distBottom;
			_GameObjectArrayDown[i].transform.localPosition = posTemp;
		}

		// ---------- Left
		
		for(int i = 0 ; i <  _GameObjectArrayLeft.Length  ; i++)
		{	
			Vector3 posTemp = _GameObjectArrayLeft[i].transform.position;
      		float distLeft = posTemp.x - RefXLeftBoundary;
		    // The boundary is multiplied a second time here, on top of the earlier widening of
		    // RefXLeftBoundary.
		    float origBoundaryLeft = RefXLeftBoundary * mfMultiplier;
		    posTemp.x = origBoundaryLeft+distLeft;
			_GameObjectArrayLeft[i].transform.position = posTemp;
		}
		
		// ----------------  Right
		
		for(int i = 0 ; i <  _GameObjectArrayRight.Length ; i++)
		{	
			Vector3 posTemp = _GameObjectArrayRight[i].transform.position;
      		float distRight = RefXRightBoundary - posTemp.x;
		    float origBoundaryRight = RefXRightBoundary * mfMultiplier;
		    posTemp.x = origBoundaryRight-distRight;
			_GameObjectArrayRight[i].transform.position = posTemp;
		}
		
		//	--------------  Center
		
		for(int i = 0 ; i <  _GameObjectArrayCenter.Length ; i++)
		{	
			_GameObjectArrayCenter[i].transform.localPosition = _GameObjectArrayCenter[i].transform.localPosition / mfMultiplier;
		}
		
		//Scale center
		for(int i = 0 ; i < _GameObjectScaleCenter.Length ; i++)
		{	
			Vector3 ScaleTemp = _GameObjectScaleCenter[i].transform.localScale;
			ScaleTemp.x = ScaleTemp.x*mfMultiplier;
			_GameObjectScaleCenter[i].transform.localScale = ScaleTemp;
		}

		//Scale Y and Set Tile
		for(int i = 0; i < _GameObjectScaleYAndSetTile.Length; i++)
		{	
			Vector3 ScaleTemp = _GameObjectScaleYAndSetTile[i].transform.localScale;
			ScaleTemp.y = ScaleTemp.y / mfMultiplier;
			_GameObjectScaleYAndSetTile[i].transform.localScale = ScaleTemp;
			
			// Tiling is divided by the same factor as the height, so the texture keeps its density
			// on screen.
			Vector2 Tile = _GameObjectScaleYAndSetTile[i].renderer.material.mainTextureScale;
			Tile.y = Tile.y / mfMultiplier;
			_GameObjectScaleYAndSetTile[i].renderer.material.mainTextureScale = Tile;
		}
	}
}
