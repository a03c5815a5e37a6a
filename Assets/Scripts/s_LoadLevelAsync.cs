using UnityEngine;

public class s_LoadLevelAsync : MonoBehaviour {
	// Use this for initialization
	//this script load the first scene asyncronous. While the user waits the graphics will be loaded and the first scene will be immediate
	void Start () {
		
		// "MHE" must be a scene in the build list. Loading begins at once and switches scenes when
		// done.
		Application.LoadLevelAsync("MHE");
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
