/*
 * Handles menu cubes with one play cube and one exit cube. A click or new touch casts a ray up to
 * 14 units, and only the cube that was hit reacts, chosen by its GameObject name. Play waits two
 * seconds and then loads scene 1 without storing a game mode. Exit quits at once. Touched cubes
 * spin about their x axis.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ZBlockTitleScript_Old : MonoBehaviour {

	public GameObject block;
	public bool touched;

	public Material touchMaterial;
	public Material hitMaterial;

	
	// Use this for initialization
	public void Start () 
	{	
		block = this.transform.gameObject;
		
		touched = false;
	}
	
	// Update is called once per frame
	public void Update () 
	{		
		if (true == touched) 
		{
			transform.Rotate(Vector3.right * (100 * Time.deltaTime));	
		}
			
		if (!Input.GetMouseButtonDown(0)
		&& (Input.touchCount <= 0 || Input.GetTouch(0).phase != TouchPhase.Began)) 
		{
			return;
		}
		Ray ray			= Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit	= new RaycastHit();		
					
		if (Physics.Raycast(ray, out hit, 14)) 
		{
				
						
			if (hit.transform == block.transform && hit.transform.name == "CubePlay")
			{								
				StartCoroutine(Play());				
				touched = true;
				audio.Play();
				renderer.material = touchMaterial;											
			}
			
			if (hit.transform == block.transform && hit.transform.name == "CubeExit")
			{
				renderer.material = hitMaterial;						
				touched = true;
				Quit();
			}
		}
			
	}
	
	
	/// <summary>
	/// The wait lets the touch sound and spin run before the scene changes.
	/// </summary>
	public IEnumerator Play() {
		yield return new WaitForSeconds(2);
		Application.LoadLevel(1);
	}
	
	public void Quit() {
		Application.Quit();
	}	
}
