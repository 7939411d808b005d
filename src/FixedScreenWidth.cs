/*
 * Sets the orthographic size to h/(w*m), so the visible width is 2/widthMultiplier units (4 for
 * 0.5) at any aspect ratio.
 */
using UnityEngine;

public class FixedScreenWidth : MonoBehaviour {
	
	public float widthMultiplier = .5f;
	
	// Use this for initialization
	void Start () {

		Camera.main.orthographicSize = Camera.main.pixelHeight / ( Camera.main.pixelWidth * widthMultiplier);
	}	
}
