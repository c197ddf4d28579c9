/*
 * Single-mode camera controller. After the first tap it climbs at moveSpeed times speedCount and
 * shows the shared cubeCount. When gameOver is set it runs GameOver, which plays the error clip,
 * shows a message, saves the best score under one key and returns to scene 0 after six seconds.
 * Every ten counted cubes, SpeedBoost raises the climb speed and the audio pitch.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ZCameraScript_Old : MonoBehaviour {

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
	public tk2dTextMesh tipText;
	
	public AudioClip errorClip;
	public bool errorSound;	
	
	
	public int adShow;
	[System.NonSerialized]
	public static int gameOverType;
	[System.NonSerialized]
	public static int cubeCount;
	

	// Use this for initialization
	public void Start () 
	{	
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
	}
	
	// Update is called once per frame
	public void Update () 
	{	
		score.text = "" + cubeCount;
					
		if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) 
		{	
			touched = true;
			tipText.text = "";
		}
						
		if (true == touched && gameOver == false) 
		{		
			// With speedCount starting at 0.5 and a moveSpeed of 4, the camera climbs 2 units per
			// second; one boost makes it 4 and two make it 6.
			gameObject.transform.Translate(Vector3.up * (moveSpeed * speedCount) * Time.deltaTime);
		}
	
		if (Input.GetKey(KeyCode.Escape)) Application.LoadLevel(0);
		

		
		if (gameOver == true) StartCoroutine(GameOver());
		
		// SpeedBoost zeroes cubesSinceBoost before yielding, so the boost applies once and not on
		// every frame.
		if (cubesSinceBoost == 10) StartCoroutine(SpeedBoost());	
	}	
	
	public IEnumerator GameOver() {
		
		//if this is the first time that the resoult has been triggerd, play the sound effect
		if (!errorSound){
			audio.Stop();
			audio.clip = errorClip;
			audio.loop = false;
			audio.Play();
			errorSound = true; //triggered is now true
		}			
		
		//game over result
		if (gameOverType == 1)
		{
			hitWhiteText.text = "Hit White, Game Over";
		} else if (gameOverType == 2)
		{
			hitWhiteText.text = "Missed One, Game Over";
		}
		
		if (cubeCount > PlayerPrefs.GetInt("PlayerScore")) 
		{
			PlayerPrefs.SetInt("PlayerScore",cubeCount);
		}

		// adShow changes to 1 halfway through the six second pause before the scene loads.
		yield return new WaitForSeconds(3);	
		adShow = 1;
		yield return new WaitForSeconds(3);	
		Application.LoadLevel(0);	
		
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
