using UnityEngine;

public class s_PreFabTile : MonoBehaviour {
	
	public int type;
	/* type
	 *  0 : front sx
	 *  1 : front dx
	 *  2 : ground
	 *  3 : underground
	 *  4 : wall bottom
	 *  5 : wall middle
	 *  6 : wall top
	 *  7 : obstacle bottom sx
	 *  8 : obstacle bottom middle
	 *  9 : obstacle bottom dx
	 */
	
	public int color;
	/* color
	 * 0 : blu
	 * 1 : green
	 * 2 : red
	 * 3 : yellow
	 */
	
	private Animator animator;
	
	public bool isGround;
	// Use this for initialization
	void Start () {
	
		animator = GetComponent<Animator>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		animator.SetInteger("color", color);
		animator.SetFloat("type", type);
		
		
		// Tag and layer are reapplied every frame from color. Layer 10 + color matches
		// s_PgController's player + 9, so player 1 passes blue. Colours outside 0 to 3 keep the
		// prefab's own tag and layer.
		switch (color) {
			case 0 :
				tag = "blue";
				gameObject.layer = 10;
				break;
			case 1 :
				tag = "green";
				gameObject.layer = 11;
				break;
			case 2 :
				tag = "red";
				gameObject.layer = 12;
				break;
			case 3 :
				tag = "yellow";
				gameObject.layer = 13;
				break;
			default :
				break;
		}
		
		
		
		
		
	
	}
}
