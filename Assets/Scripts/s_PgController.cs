/*
 * Drives the running character. Each frame it forces a constant rightward speed, and it switches
 * the active color when a tagged touch button is hit. The color is a player index (1 blue to 4
 * yellow, per IsSameColor) that maps to physics layer index + 9, the layers s_PreFabTile gives
 * colored tiles. ChangePlayer ignores collisions with that layer, so the character passes through
 * its own color. A frontal hit on another color runs ManageDeath, which saves scores, deactivates
 * the character and schedules the end scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class s_PgController : MonoBehaviour {
    public AudioSource onChangeSound;
    public AudioSource onJumpSound;
    public AudioSource onDeadSound;
    public int player = 1;
    public float speed = 10;
    private Animator animator;
    public TextMesh inGameScoreLabel;
    public Camera _camera;
    private int score;

    public GameObject deadEye;

    // Use this for initialization
    void Start () {

		animator = GetComponent<Animator>();
        // Clears any ignore left from an earlier run, so only the layer chosen by ChangePlayer is
        // passed through.
        Physics2D.IgnoreLayerCollision(8, 10, false);
        Physics2D.IgnoreLayerCollision(8, 11, false);
        Physics2D.IgnoreLayerCollision(8, 12, false);
        Physics2D.IgnoreLayerCollision(8, 13, false);
        ChangePlayer(player, player);
        score = 0;
        StartCoroutine("UpdateScore");

	}
	
	// Update is called once per frame
	void Update () {
		animator.SetFloat("player", player);
		animator.SetFloat("vSpeed", rigidbody2D.velocity.y);
		rigidbody2D.velocity = new Vector2(speed, rigidbody2D.velocity.y);
		
		TouchControllerUpdate();
        
	}

    private void TouchControllerUpdate()
    {


        //gestione touchscreen

        if (Input.touchCount > 0) {
            for (int i = 0; i < Input.touchCount; i++)
            {

                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    // Only the first frame of each touch counts, so holding a finger does not
                    // repeat the switch.
                    checkTouch(Input.GetTouch(i).position);
                }//fine if inizio tocco
            }
        }

        //gestione input da mouse

        if (Input.GetMouseButtonDown(0))
        {
            checkTouch(Input.mousePosition);
        }

    }

    /// <summary>
    /// Converts the screen point to world space through _camera and finds the collider there; only
    /// objects tagged "touchBotton" switch color, to the player value on their s_alertEye.
    /// </summary>
    private void checkTouch(Vector3 pos)
    {
        Vector3 posConv = _camera.ScreenToWorldPoint(pos);

        Vector2 posReal = new Vector2(posConv.x, posConv.y);
        Collider2D col = Physics2D.OverlapPoint(posReal);

        if (col)
        {
            GameObject button = col.transform.gameObject;

            if (button.tag.Equals("touchBotton"))
            {
                ChangePlayer(button.GetComponent<s_alertEye>().player,player);
            }
        }
    }

    /// <summary>
    /// The old layer is re-enabled before the new one is ignored, so when playerIn equals playerOut
    /// (as in Start) the layer still ends up ignored. Example: going from 2 to 3 re-enables layer
    /// 11 and ignores layer 12.
    /// </summary>
    private void ChangePlayer(int playerIn, int playerOut)
    {
            player = playerIn;
            Physics2D.IgnoreLayerCollision(8, playerOut + 9, false);
            Physics2D.IgnoreLayerCollision(8, playerIn + 9, true);
    }

    /// <summary>
    /// Shows 0 at once, then adds one point per second; the loop ends when ManageDeath deactivates
    /// the object, because coroutines stop on deactivation.
    /// </summary>
    IEnumerator UpdateScore()
    {

        inGameScoreLabel.text = score.ToString();

        while (true)
        {
            yield return new WaitForSeconds(1);
            score++;
            inGameScoreLabel.text = score.ToString();
        }

    }

    void OnCollisionEnter2D(Collision2D collision)
    {

        Vector3 normal = collision.contacts[0].normal;

        // Above 150 degrees the contact normal lies within 30 degrees of -x: a normal of (-1, 0)
        // gives 180 and kills, while a floor normal of (0, 1) gives 90 and does not.
        float angle = Vector2.Angle(new Vector2(normal.x, normal.y), new Vector2(1, 0));

        if (angle > 150 && !IsSameColor(player, collision.gameObject.tag))
        {
            onDeadSound.Play();
            collision.gameObject.collider2D.enabled = true;

            enableAllPillar(collision.gameObject.tag, collision.gameObject.transform.position);
            
            ManageDeath();
        }else if(IsSameColor(player, collision.gameObject.tag)){
            Physics2D.IgnoreCollision(collider2D, collision.collider, true);
        }

    }

    /// <summary>
    /// An unknown tag gives 0, which matches only a player value of 0.
    /// </summary>
    private bool IsSameColor(int p, String tile)
    {
        int color = 0;
        
            switch (tile)
            {
                case "blue":
                    color = 1;
                    break;
                case "green":
                    color = 2;
                    break;
                case "red":
                    color = 3;
                    break;
                case "yellow":
                    color = 4;
                    break;
            }
        

        return (p == color);
    }

    /// <summary>
    /// Enables colliders on same-tag objects within 1 unit of the hit tile's x; for a hit at x 12,
    /// a tile at 12.4 is enabled and one at 13.1 is not.
    /// </summary>
    private void enableAllPillar(String tagToSearch, Vector3 posToSearch)
    {

        GameObject[] colArray = GameObject.FindGameObjectsWithTag(tagToSearch);

        for (int i = 0; i < colArray.Length; ++i)
        {

            if (Math.Abs((colArray[i].transform.position.x - posToSearch.x)) < 1)
            {

                colArray[i].gameObject.collider2D.enabled = true;
                
            }
        }


    
    }

    //da richiamare in caso di morte del personaggio.
    public void ManageDeath()
    {
        //fadeout e in veloce per gestire l'urto
        CameraFade.StartFadeOutAndIn(Color.white, 0.6f, 0f);
        //aggiorno conteggio personaggi
        Settings.playerAlive--;
        //animazione di caduta in realta e la mascella di unity
        animator.SetTrigger("dead");
        //istanzio l'occhio per la scena di fine gioco
        GameObject dead = Instantiate(deadEye, transform.position + new Vector3(0.3f,0,0), Quaternion.identity) as GameObject;
        //setto occhi
        dead.GetComponent<s_DeadEye>().setDeadPlayer(player);
        //distruggo tutti impedendo di andare avanti da qualsiasi personaggio
        Destroy(gameObject.rigidbody2D);
        gameObject.SetActive(false);
        
        
        //gestisco punteggi memorizzando i punteggi
        int bestScore = score;
        // Example: with a stored best of 40 and a score of 25, BestScore stays 40 and LastScore
        // becomes 25.
        if (PlayerPrefs.HasKey("BestScore"))
            bestScore = Math.Max(bestScore, PlayerPrefs.GetInt("BestScore"));

        PlayerPrefs.SetInt("LastScore", score);
        PlayerPrefs.SetInt("BestScore", bestScore);
        PlayerPrefs.Save();
        
            //ferma la musica
            GameObject.FindGameObjectWithTag("Music").GetComponent<s_MusicPlayer>().StartFadeOut();
            //starta la scena di fine gioco
            Invoke("EndGame", 1.5f);

    }
    
    
    /// <summary>
    /// Invoked by name 1.5 s after death; it fades to black in 0.3 s and loads the "EndGame" scene
    /// in the fade callback.
    /// </summary>
    private void EndGame()
    {
        CameraFade.StartAlphaFade( Color.black, false, 0.3f, 0, () => { Application.LoadLevel("EndGame"); } );
    }

}
