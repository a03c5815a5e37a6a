using UnityEngine;

public class s_DeadEye : MonoBehaviour {
	
	// Called right after Instantiate, before Start, so the Animator is read here.
	// Like s_MenuPg, "player" is a float parameter.
	public void setDeadPlayer (int player) {
		GetComponent<Animator>().SetFloat("player", player);
	}
}
