/*
 * Runs a play session from the camera: it reads the mode the menu stored, starts moving after the
 * first tap, shows the score and ends the round. Block scripts write the shared statics cubeCount,
 * cubesSinceBoost, gameOverType and gameOver, and Update turns them into speed boosts and the
 * GameOver coroutine. In mode 1 the camera climbs steadily and speeds up every ten cubes. In the
 * other mode it drifts toward where the player aims, and a 30 second timer ends the round.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraScript : MonoBehaviour {

	public GameObject camera;
	public bool touched;
	[System.NonSerialized]
	public static bool gameOver;
	public tk2dTextMesh score;
	public float cameraHeight;
	public float moveSpeed;
	public float speedCount;
	[System.NonSerialized]
	public static float cubesSinceBoost;
	public tk2dTextMesh hitWhiteText;
	public tk2dTextMesh boostText;
	public tk2dTextMesh tipArcadeText;
	public tk2dTextMesh tipSpeedText;
	public tk2dTextMesh timerText;

	public AudioClip errorClip;
	public bool errorSound;	
	
	
	public int adShow;
	[System.NonSerialized]
	public static int gameOverType;
	public float timer;
	[System.NonSerialized]
	public static int cubeCount;
	public int gameMode;
	

	// Use this for initialization
	public void Start () 
	{	
		// Static fields keep their values across scene loads, so each new round resets them here.
		touched = false;
		cubeCount = 0;
		gameOver = false;
		cameraHeight = this.transform.position.y;		
		hitWhiteText.text = "";
		speedCount = 0.5f;
		boostText.text = "";
		audio.pitch = 1;
		adShow = 0;
		cubesSinceBoost = 0;
		gameOverType = 0;
		timer = 30;		
		gameMode = PlayerPrefs.GetInt("GameMode");
		// Any stored mode other than 1, including 0 when the key was never set, gets the
		// speed-mode text layout.
		if(gameMode == 1)
		{
			tipSpeedText.text = "";	
			timerText.text = "";		
		}else{
			tipArcadeText.text = "";
			timerText.text = "30";
		}
		
	}
	
	// Update is called once per frame
	public void Update () 
	{	
		score.text = "" + cubeCount;
					
		if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) 
		{	
			touched = true;
			tipSpeedText.text = "";
			tipArcadeText.text = "";
		}
						
		if (true == touched && gameOver == false) 
		{		
				if(gameMode == 1)
				{
					gameObject.transform.Translate(Vector3.up * (moveSpeed * speedCount) * Time.deltaTime);						
				}else {
						
						
						
						Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);						
						RaycastHit hit = new RaycastHit();
						
						if (Physics.Raycast(ray, out hit, 14)) 
						{							
							// The hit only decides whether the camera moves. The target is the ray
							// origin pinned to x 0 and z -14 and raised 10 units. Lerp with factor
							// Time.deltaTime closes about 1.7% of the remaining gap per frame at
							// 60 frames per second.
							Vector3 origin = ray.origin;
							origin.x = 0;
							origin.z = -14;
							origin.y += 10;
							ray.origin = origin;
							this.transform.position = Vector3.Lerp(this.transform.position,ray.origin,Time.deltaTime*1);							
						}
						
						
						timer -= Time.deltaTime;
						timerText.text = "" + Mathf.Round(timer);				
				}	
		}
		
		if (Input.GetKey(KeyCode.Escape)) Application.LoadLevel(1);
		

		
		if (gameOver == true) StartCoroutine(GameOver());
		
		// SpeedBoost zeroes cubesSinceBoost before its first yield, so this check fails on the
		// next frame and the boost fires once per ten cubes.
		if (cubesSinceBoost == 10 && gameMode == 1) StartCoroutine(SpeedBoost());	
		
		if (timer <= 0 && gameMode == 2) {
			gameOver = true;
			gameOverType = 3;
			StartCoroutine(GameOver());
		}
	}	
	
	public IEnumerator GameOver() {
		
		//if this is the first time that the resoult has been triggerd, play the sound effect
		if (!errorSound){
			// GameOver is started again on every frame while gameOver stays true, and this flag
			// lets the error clip start only once.
			audio.Stop();
			audio.clip = errorClip;
			audio.loop = false;
			audio.Play();
			errorSound = true; //triggered is now true
		}			
		
		//game over result
		if (gameOverType == 1)
		{
			hitWhiteText.text = "You Hit White,\n Game Over";
		} else if (gameOverType == 2)
		{
			hitWhiteText.text = "Missed One, Game Over";
		} else if (gameOverType == 3)
		{
			hitWhiteText.text = "Time Up.\n Scored: " + cubeCount;
		}
		
		if(gameMode == 1)
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so the first round that ends with at
			// least one cube becomes the stored best.
			if (cubeCount > PlayerPrefs.GetInt("PlayerArcadeScore")) 
			{
				PlayerPrefs.SetInt("PlayerArcadeScore",cubeCount);
			}
		} else if (gameMode == 2)
		{
			if (cubeCount > PlayerPrefs.GetInt("PlayerSpeedScore")) 
			{
				PlayerPrefs.SetInt("PlayerSpeedScore",cubeCount);
			}
		}

		yield return new WaitForSeconds(3);	
		adShow = 1;
		yield return new WaitForSeconds(3);	
		Application.LoadLevel(1);	
		
	}
	
	public IEnumerator SpeedBoost() {
		speedCount += 0.5f;
		audio.pitch += 0.1f;
		cubesSinceBoost = 0;
		boostText.text = "Speed Boost!";
		yield return new WaitForSeconds(1);	
		boostText.text = "";
	}
		
}
