// Stand-in for 2D Toolkit's tk2dTextMesh, which can't be had here: a component that holds its text. Nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
}
