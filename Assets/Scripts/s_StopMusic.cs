/*
 * Keeps a single "Music" object across scene loads: if another one exists, this one stops and
 * destroys itself; otherwise it persists and plays.
 */
using UnityEngine;

public class s_StopMusic : MonoBehaviour
{
	private AudioSource source;
	void Start()
	{
		source = GetComponent<AudioSource> ();
		GameObject[] sources = GameObject.FindGameObjectsWithTag ("Music");
		bool checkthis = false;
		foreach(GameObject source in sources)
		{
			if(source != gameObject)
			{
				checkthis = true;
				break;
			}
		}
		
		if(checkthis)
		{
			StopMusic();
		}else{
			DontDestroyOnLoad (this);
			source.Play ();
		}
		
	}
	
	void StopMusic()
	{
		source.Stop ();
		DestroyObject(gameObject);
	}
}
