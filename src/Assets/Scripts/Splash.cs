using UnityEngine;
using System.Collections;

[System.Serializable]
public class Splash : MonoBehaviour {
		
	// Use this for initialization
	public void Start () {
		StartCoroutine(Timer());
	}

	public IEnumerator Timer() {
		yield return new WaitForSeconds(4);	
		Application.LoadLevel(1);
	}

	// Update is called once per frame
	public void Update () 
	{	

		
	}
		
}
