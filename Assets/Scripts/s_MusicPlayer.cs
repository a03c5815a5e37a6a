using System;
using UnityEngine;

public class s_MusicPlayer : MonoBehaviour
{
	public String sceneName;//nome della scena a cui loadare

	public AudioClip toLoop;//clip da loopare
	private AudioSource _audio;	//audioSource attuale
	private bool fadeIn;
	private bool fadeOut;
	void Start()
	{
		fadeIn = false;
		fadeOut = false;
		_audio = GetComponent<AudioSource> ();
		// Any other object tagged "Music" means a player survived an earlier scene load, so this
		// one stops and only one keeps playing.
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
			//ridondanza per evitare effetto strano su unity editor
			_audio.Stop();
			DestroyObject(gameObject);
		}else{
		DontDestroyOnLoad (this);
		_audio.Play ();
		}
		
	}
	
	void Update()
	{
		
		//gestione exit
		if (Input.GetKeyDown(KeyCode.Escape)) {
			//ridondanza per evitare effetto strano su unity editor
			_audio.Stop();
			DestroyObject(gameObject);
			
			CameraFade.StartAlphaFade( Color.black, false, 0.3f, 0, () => { Application.LoadLevel(sceneName); } );
			
		} else {
			
			// Once the starting clip ends, toLoop replaces it and repeats from then on.
			if (!_audio.isPlaying){
				_audio.clip = toLoop;
				_audio.loop = true;
				_audio.Play();
			}
			if(fadeIn){
				FadeIn();
			}
			if(fadeOut){
				FadeOut();
			}
			
		}
	}
	
	
	void FadeOut(){
		// Volume drops by 0.5 per second to a floor of 0.2, so going from 1 takes about 1.6
		// seconds. FadeIn climbs back to 1 at the same rate.
		if (_audio.volume > 0.2) {
			
			_audio.volume -= 0.5f * Time.deltaTime;
			
		} else
		{
			_audio.volume = 0.2f;
			fadeOut = false;
		}
	}
	
	void FadeIn(){
		if (_audio.volume < 1) {
			
			_audio.volume += 0.5f * Time.deltaTime;
			
		} else
		{
			_audio.volume = 1f;
			fadeIn = false;
		}
	}
	
	//da chiamare al morire del pg per ottenere un senso di silenziamento
	public void StartFadeOut(){
		// Clearing the other flag keeps both fades from running in the same frame.
		fadeOut = true;
		fadeIn = false;
	}
	
	//da chiamare in caso di tasto tocco per ridare vita alla musica
	public void StartFadeIn(){
		fadeIn = true;
		fadeOut = false;
	}

}
