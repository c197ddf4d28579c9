using UnityEngine;

[System.Serializable]
public class BlockScript : MonoBehaviour {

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
	public Material compareMaterial;

	public bool oneBelow;
	public GameObject[] cube;
	// Use this for initialization
	public void Start () 
	{	
		block = transform.gameObject;
		touched = false;
		cameraMain = GameObject.FindGameObjectWithTag("MainCamera");
		newHeight = cameraMain.transform.position.y;
		oneBelow = false;
		cube = GameObject.FindGameObjectsWithTag("CubeBlack");
	}
	
	// Update is called once per frame
	public void Update () 
	{	
		// Rotate the cube
		if (true == touched) 
		{
			transform.Rotate(Vector3.right * (100 * Time.deltaTime));
		}
	
		if (CameraScript.gameOver == false)
		{
			// If we (the player) hit Cube Black via touch/mouse
			if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) 
			{	
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);						
				RaycastHit hit = new RaycastHit();
				
				// Only hits within 14 units of the camera count.
				if (Physics.Raycast(ray, out hit, 14)) 
				{	
					
					if (hit.transform == block.transform && hit.transform.name == "CubeBlack")
					{				
						
						// A black cube only scores when no untouched black cube sits lower. The
						// first such cube found sets oneBelow and stops the scan.
						foreach (var c in cube) 
						{
							BlockScript c_Script = (BlockScript)c.GetComponent(typeof(BlockScript));
							if (c_Script.touched == false) 
							{
								// This cube is also in the list. A height difference of 0 is not
								// "below", so it never blocks itself.
								if(!( c.transform.position.y - this.transform.position.y >= 0) )
								{
									print("One Below");
									oneBelow = true;
									break;
								}
							}
							// Cleared for each cube that does not block, so a value left from an
							// earlier tap is dropped.
							oneBelow = false;
						}
						// BOOST
						if(touched == false && oneBelow == false)
						{
							CameraScript.cubeCount++;
							// The white-cube branch leaves gameOverType unchanged, so GameOver
							// reads the value set here.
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
			// If we did NOT hit cube black via touch/mouse
			if(transform.name == "CubeBlack")
			{
				if (transform.position.y >= lowerMark.transform.position.y)
				{
				}else if (touched == false)
				{		
					CameraScript.gameOverType = 2;
					CameraScript.gameOver = true;
					touched = true;
					renderer.material = hitMaterial;							
				}
			}		
		}
	}
}
