using UnityEngine;

public class s_alertEye : MonoBehaviour {
	
	// The colour that this touch button gives: 1 blue, 2 green, 3 red, 4 yellow.
	public int player;
}
