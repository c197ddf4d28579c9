/*
 * Title screen: every frame it reads the two best scores that CameraScript.GameOver saves in
 * PlayerPrefs, so a new record shows without extra wiring. Escape reloads the current scene.
 */
using UnityEngine;

[System.Serializable]
public class TitleScript : MonoBehaviour {

	public GameObject camera;
	public bool touched;
	[System.NonSerialized]
	public static bool gameOver;
	public tk2dTextMesh arcadeScore;
	public tk2dTextMesh speedScore;
	[System.NonSerialized]
	public static int cubeCount;

	
	// Use this for initialization
	public void Start () 
	{	
		touched = false;
		// These statics belong to this class, not to CameraScript, and are set only here.
		cubeCount = 0;
		gameOver = false;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		arcadeScore.text = "" + PlayerPrefs.GetInt("PlayerArcadeScore");
		speedScore.text = "" + PlayerPrefs.GetInt("PlayerSpeedScore");
					
		if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) 
		{	
			MoveCameraUp();
			touched = true;
		}
						
		if (true == touched && gameOver == false) 
		{
		}
		
	
		if (Input.GetKey(KeyCode.Escape)) Application.LoadLevel(Application.loadedLevel);		
	
	}
	public void MoveCameraUp() {
		
	}	
}
