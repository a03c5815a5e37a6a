using UnityEngine;

public class s_SetScores : MonoBehaviour {
	//UI scores
	public GameObject BestValue;
	public GameObject LastValue;
	// Use this for initialization
	void Start () {
		
			//invoke for data set
			BestValue.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("BestScore").ToString();
			// GetInt returns 0 for a missing key, so both values read 0 before the first run ends.
			LastValue.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("LastScore").ToString();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
