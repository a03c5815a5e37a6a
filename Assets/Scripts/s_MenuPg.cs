using UnityEngine;

public class s_MenuPg : MonoBehaviour {

    private Animator animator;

    public int player;
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        // The int converts implicitly, so "player" must be a float parameter.
        animator.SetFloat("player", player);
        animator.SetBool("active", true);
	}
}
