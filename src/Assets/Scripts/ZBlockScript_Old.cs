using UnityEngine;

[System.Serializable]
public class ZBlockScript_Old : MonoBehaviour {

	public GameObject block;
	public GameObject cameraMain;
	public bool touched;
	public Transform lookAtObject;
	private Vector2 velocity;
	
	public float newHeight,smoothVert;
	
	public AudioClip hitSound; 				// Audio clips can be attached to any gameobjects, the game will checkout the "Scene object" to see any audio assigned to it
	public Transform lowerMark;

	public Material touchMaterial;
	public Material hitMaterial;

	
	// Use this for initialization
	public void Start () 
	{	
		block = transform.gameObject;
		touched = false;
		// cameraMain is not looked up here, so it must be set in the Inspector before Start runs.
		newHeight = cameraMain.transform.position.y;
	}
	
	// Update is called once per frame
	public void Update () 
	{		
		if (true == touched) 
		{
			transform.Rotate(Vector3.right * (100 * Time.deltaTime));
		}
	
		if (CameraScript.gameOver == false)
		{
			if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) 
			{						
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = new RaycastHit();
				if (Physics.Raycast(ray, out hit, 38)) 
				{
					if (hit.transform == block.transform && hit.transform.name == "CubeBlack")
					{
						
						// If we are about to hit the block
						if(touched == false)
						{
							CameraScript.cubeCount++;
							CameraScript.gameOverType = 1;
							CameraScript.cubesSinceBoost++;
							audio.Play();
							renderer.material = touchMaterial;									
						}
						touched = true;
						
					}
					if (hit.transform == block.transform && hit.transform.name == "CubeWhite")
					{
						CameraScript.gameOver = true;
						touched = true;
						renderer.material = hitMaterial;	
							
					}
				}
				
			}
			
			if(transform.name == "CubeBlack")
			{
				if (transform.position.y >= lowerMark.transform.position.y)
				{
				}else if (touched == false)
				{		
					// This is the resoult - the game ends
					CameraScript.gameOver = true;
					// Type 2 marks a missed black cube for the game-over message.
					CameraScript.gameOverType = 2;
					touched = true;
					renderer.material = hitMaterial;	
							
				}
			}		
		}
	}
}
